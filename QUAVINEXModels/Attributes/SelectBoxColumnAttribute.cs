namespace QUAVINEXModels.Attributes;

/// <summary>
/// On a model property: the property is a column of the select box grids. The generic form names
/// the model whose select box shows the column's value.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public class SelectBoxColumnAttribute : Attribute
{
    public SelectBoxColumnAttribute(string caption, string width = null, int minWidth = 0, bool visable = true)
    {
        this.caption = caption;
        this.width = width;
        this.minWidth = minWidth;
        this.visable = visable;
    }

    public string caption { get; }
    public string width { get; }
    public int minWidth { get; }
    public bool visable { get; }

    public virtual Type GetSelectBoxType() => null;
}

public sealed class SelectBoxColumnAttribute<TModel> : SelectBoxColumnAttribute
{
    public SelectBoxColumnAttribute(string caption, string width = null, int minWidth = 0, bool visable = true)
        : base(caption, width, minWidth, visable)
    {
    }

    public override Type GetSelectBoxType() => typeof(TModel);
}
