namespace QUAVINEXModels.Attributes;

/// <summary>
/// On an EndPoints property: the route gets one record of the model type by the code typed into
/// the select box (the property marked with SelectBoxInputIdentity, else "kod").
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public abstract class SelectBoxInputIdentityGetAttribute : Attribute
{
    public abstract Type GetModelType();
}

public sealed class SelectBoxInputIdentityGetAttribute<TModel> : SelectBoxInputIdentityGetAttribute
{
    public override Type GetModelType() => typeof(TModel);
}

/// <summary>
/// On a model property: the code a select box input is looked up by.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public sealed class SelectBoxInputIdentityAttribute : Attribute
{
}

/// <summary>
/// On a model property: the record id a select box stores (default: the property "id").
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public sealed class SelectBoxIdentityAttribute : Attribute
{
}
