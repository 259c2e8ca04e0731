using QUAVINEXModels.Attributes;
using System.Reflection;

namespace QUAVINEXModels.Interfaces;

/// <summary>
/// A model the select box pages can list and pick from.
/// </summary>
public interface IBYMApiModel
{
}

public static class BYMApiModelExtensions
{
    /// <summary>
    /// The record id: the property marked SelectBoxIdentity, else the property "id".
    /// </summary>
    public static int? GetIdentityColumnValue(this IBYMApiModel model)
    {
        if (model is null)
            return null;
        var properties = model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
        var property = properties.FirstOrDefault(p => p.GetCustomAttribute<SelectBoxIdentityAttribute>() is not null)
            ?? properties.FirstOrDefault(p => p.Name == "id");
        var value = property?.GetValue(model);
        return value is null ? null : Convert.ToInt32(value);
    }
}
