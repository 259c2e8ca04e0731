/*
 * A filter over Items that registers once with the cascading FilterComponent and reports its
 * selection as a Filtre. Values and labels are read by reflection from the properties named
 * ValueFieldName and TextFieldName, which default to Key and Value and so fit KeyValuePair items;
 * when no such property exists, the item itself is used. Checkbox and single-select changes
 * rewrite the selection, raise OnSelectionChanged and ask the parent to refresh. GetFilter joins
 * the selected values with commas.
 */
using Microsoft.AspNetCore.Components;
using QUAVINEXModels.Models.Api;

namespace Client.Components.FilterComponent
{
    public partial class CustomFilterComponent<TItem> : ComponentBase
    {
        private List<TItem> secililer = new();
        private bool baslatildi;
        private bool varsayilanVar;

        [CascadingParameter] public FilterComponent Parent { get; set; }
        [Parameter] public string Caption { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public IEnumerable<TItem> Items { get; set; }
        [Parameter] public string TextFieldName { get; set; }
        [Parameter] public string ValueFieldName { get; set; }
        [Parameter] public TItem DefaultValue { get; set; }
        [Parameter] public List<TItem> DefaultValues { get; set; }
        [Parameter] public bool MultipleSelect { get; set; } = true;
        [Parameter] public bool UseHeaderText { get; set; }
        [Parameter] public string HeaderText { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public EventCallback<IEnumerable<TItem>> OnSelectionChanged { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

        protected override void OnParametersSet()
        {
            // Runs only on the first parameter set, so later parent renders keep the user's
            // selection instead of resetting it to the defaults.
            if (baslatildi) return;
            baslatildi = true;
            Reset();
            Parent?.Register(this);
        }

        public void Reset()
        {
            secililer = new();
            // A DefaultValue equal to default(TItem), such as 0 or a zeroed struct, counts as no
            // default.
            varsayilanVar = DefaultValue != null && !EqualityComparer<TItem>.Default.Equals(DefaultValue, default);
            // DefaultValues, when given, replaces DefaultValue as the starting selection.
            if (DefaultValues != null) secililer.AddRange(DefaultValues);
            else if (varsayilanVar) secililer.Add(DefaultValue);
        }

        private object Deger(TItem item) => Alan(item, ValueFieldName ?? "Key");
        private string Metin(TItem item) => Alan(item, TextFieldName ?? "Value")?.ToString();

        private static object Alan(TItem item, string alan)
        {
            if (item == null) return null;
            var prop = item.GetType().GetProperty(alan);
            // A missing property falls back to the item itself, so a list of strings uses each
            // string as both value and label.
            return prop != null ? prop.GetValue(item) : item;
        }

        /// <summary>
        /// Compares by value field, so a different instance with the same key still counts as the
        /// default.
        /// </summary>
        private bool VarsayilanMi(TItem item) => varsayilanVar && Equals(Deger(item), Deger(DefaultValue));

        public Filtre GetFilter()
        {
            // In multiple select the default is left out, e.g. default 0 plus 3 and 5 gives "3,5";
            // in single select it stays. FilterActive is false when nothing is left.
            var gecerli = secililer.Where(s => !MultipleSelect || !VarsayilanMi(s)).ToList();
            return new Filtre
            {
                FilterName = Name,
                FilterValue1 = string.Join(",", gecerli.Select(s => Deger(s)?.ToString())),
                FilterActive = gecerli.Count > 0
            };
        }

        private async Task SecimDegisti(TItem item, bool secili)
        {
            // Removing by value first means reselecting an item never duplicates it, and
            // unchecking removes every copy.
            secililer.RemoveAll(s => Equals(Deger(s), Deger(item)));
            if (secili) secililer.Add(item);
            // The handler receives the live list, not a copy.
            await OnSelectionChanged.InvokeAsync(secililer);
            Parent?.Refresh();
        }

        private async Task TekSecimDegisti(ChangeEventArgs e)
        {
            var anahtar = e.Value?.ToString();
            // At most the first item whose value text matches is kept; no match gives an empty
            // selection.
            secililer = (Items ?? Enumerable.Empty<TItem>()).Where(i => Deger(i)?.ToString() == anahtar).Take(1).ToList();
            await OnSelectionChanged.InvokeAsync(secililer);
            Parent?.Refresh();
        }

        /// <summary>
        /// Takes this filter out of the parent's registrations.
        /// </summary>
        public void Dispose() => Parent?.Unregister(this);
    }
}
