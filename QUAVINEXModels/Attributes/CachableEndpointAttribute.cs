namespace QUAVINEXModels.Attributes;

/// <summary>
/// On an EndPoints property: the answer of the route may be served from the cache.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public sealed class CachableEndpointAttribute : Attribute
{
}
