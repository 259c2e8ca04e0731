namespace QUAVINEXModels.Attributes;

/// <summary>
/// On an EndPoints property: the route searches records of the model type by the named column.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public abstract class SelectBoxSearchAttribute : Attribute
{
    private readonly string columnName;

    protected SelectBoxSearchAttribute(string columnName)
    {
        this.columnName = columnName;
    }

    public abstract Type GetSearchType();

    public string GetColumnName() => columnName;
}

public sealed class SelectBoxSearchAttribute<TModel> : SelectBoxSearchAttribute
{
    public SelectBoxSearchAttribute(string columnName) : base(columnName)
    {
    }

    public override Type GetSearchType() => typeof(TModel);
}
