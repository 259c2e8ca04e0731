namespace QUAVINEXModels.Attributes;

/// <summary>
/// On an EndPoints property: the route gets one record of the model type by its id.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public abstract class SelectBoxSingleGetAttribute : Attribute
{
    public abstract Type GetModelType();
}

public sealed class SelectBoxSingleGetAttribute<TModel> : SelectBoxSingleGetAttribute
{
    public override Type GetModelType() => typeof(TModel);
}
