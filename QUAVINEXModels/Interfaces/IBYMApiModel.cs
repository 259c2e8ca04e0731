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
    /// The record id: the property marked SelectBoxIdentity, else the first of id, a_id, Id, sid.
    /// Null when there is none or it is not a whole number.
    /// </summary>
    public static int? GetIdentityColumnValue(this IBYMApiModel model)
    {
        if (model is null)
            return null;
        var type = model.GetType();
        var property = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => p.GetCustomAttribute<SelectBoxIdentityAttribute>() is not null)
            ?? type.GetProperty("id") ?? type.GetProperty("a_id") ?? type.GetProperty("Id") ?? type.GetProperty("sid");
        var value = property?.GetValue(model);
        return int.TryParse(value?.ToString(), out var id) ? id : null;
    }
}
