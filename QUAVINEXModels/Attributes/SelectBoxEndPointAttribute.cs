namespace QUAVINEXModels.Attributes;

/// <summary>
/// On an EndPoints property: the route lists the records of the model type for select boxes.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public abstract class SelectBoxEndPointAttribute : Attribute
{
    public abstract Type GetEndPointType();
}

public sealed class SelectBoxEndPointAttribute<TModel> : SelectBoxEndPointAttribute
{
    public override Type GetEndPointType() => typeof(TModel);
}
