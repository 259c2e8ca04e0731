/*
 * Reads selection-box metadata from models by reflection. Columns and the input identity come from
 * attributes, while the id and display text are found by trying a fixed list of property names in
 * order. PageSelectBoxBase uses GetIntId and GetText to match and show records.
 */
using System.Reflection;
using QUAVINEXModels.Attributes;

namespace Client.Components.Utilities
{
    public static class SelectBoxHelper
    {
        /// <summary>
        /// Pairs each public property's name, held in the first element, with its
        /// SelectBoxColumnAttribute, including inherited ones, and drops properties that lack it.
        /// </summary>
        public static List<(string NameSpace, SelectBoxColumnAttribute Attribute)> GetColumns(Type modelType)
            => modelType.GetProperties()
                .Select(p => (p.Name, p.GetCustomAttribute<SelectBoxColumnAttribute>(true)))
                .Where(x => x.Item2 != null)
                .ToList();

        public static PropertyInfo GetInputIdentityColumn(Type modelType)
            => modelType.GetProperties().FirstOrDefault(p => p.GetCustomAttribute<SelectBoxInputIdentityAttribute>(true) != null);

        public static object GetId(object model)
        {
            if (model == null) return null;
            var tur = model.GetType();
            // The first match wins, in the order id, a_id, Id, sid, Key. The lookups are
            // case-sensitive, so a property named ID is not found and the result is null.
            var prop = tur.GetProperty("id") ?? tur.GetProperty("a_id") ?? tur.GetProperty("Id") ?? tur.GetProperty("sid") ?? tur.GetProperty("Key");
            return prop?.GetValue(model);
        }

        public static int? GetIntId(object model)
        {
            var id = GetId(model);
            if (id == null) return null;
            // Parses the id's text, so the string "42" gives 42, while a Guid or a number outside
            // int range gives null.
            return int.TryParse(id.ToString(), out var sayi) ? sayi : null;
        }

        public static string GetText(object model, string textFieldName = null)
        {
            if (model == null) return "";
            var tur = model.GetType();
            if (!string.IsNullOrEmpty(textFieldName))
                return tur.GetProperty(textFieldName)?.GetValue(model)?.ToString() ?? "";
            var kod = (tur.GetProperty("kod") ?? tur.GetProperty("a_kod") ?? tur.GetProperty("cari_kod") ?? tur.GetProperty("Kod"))?.GetValue(model)?.ToString();
            var ad = (tur.GetProperty("adi") ?? tur.GetProperty("a_adi") ?? tur.GetProperty("cari_adi") ?? tur.GetProperty("ad") ?? tur.GetProperty("aciklama") ?? tur.GetProperty("Adi") ?? tur.GetProperty("Value"))?.GetValue(model)?.ToString();
            // When both are found the result is "kod - adi", for example "120.01 - Ankara"; with
            // only one, that one is returned; with neither, the model's ToString. A given
            // textFieldName skips all of this and returns empty if that property is missing.
            if (!string.IsNullOrEmpty(kod) && !string.IsNullOrEmpty(ad)) return $"{kod} - {ad}";
            return kod ?? ad ?? model.ToString();
        }
    }
}
