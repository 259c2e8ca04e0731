/*
 * Generic grid wrapper that drives a GridView (GridRef) from GridConfig and GridColumnConfig, with
 * null-tolerant pass-through methods. Those methods return null, -1, false, an empty list or a
 * completed task while GridRef is unset. Per-column editors write straight into the grid's edit
 * model through GridColumnConfig.WriteField, and DegisiklikBildir then records the field for
 * FocusedColumn, runs the column's ChangeAction and re-renders. On save, KayitKaydediliyor lets
 * the page handler run first. It then adds a new item to a list DataSource, or copies the edited
 * values back onto the original item. Row deletion, the Insert key and the double-click path are
 * routed to the page's own callbacks.
 */
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.General.Y_Grid.Configuration;
using Client.Components.Models;
using Client.Components.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Components.Grid
{
    public partial class YGrid<TItem> : ComponentBase
    {
        [Parameter] public GridConfig Config { get; set; }
        [Parameter] public List<GridColumnConfig> Columns { get; set; }
        [Parameter] public bool IsReadOnly { get; set; }
        [Parameter] public IEnumerable<TItem> DataSource { get; set; }
        [Parameter] public GridDevExtremeDataSource<TItem> DevExtremeDataSource { get; set; }
        [Parameter] public string KeyFieldName { get; set; }
        private object seciliSatir;
        /// <summary>
        /// Once GridRef exists, the getter returns the last selected row from the grid and ignores
        /// the assigned value. The stored value is returned only before the grid is set.
        /// </summary>
        [Parameter] public object SelectedDataItem { get => GridRef != null ? GridRef.GetSelectedDataItems().LastOrDefault() : seciliSatir; set => seciliSatir = value; }
        [Parameter] public EventCallback<object> SelectedDataItemChanged { get; set; }
        [Parameter] public EventCallback<IReadOnlyList<object>> SelectedDataItemsChanged { get; set; }
        [Parameter] public EventCallback<GridRowClickEventArgs> RowDoubleClick { get; set; }
        [Parameter] public EventCallback<RowContextMenuArgs> OnRowContextMenu { get; set; }
        [Parameter] public EventCallback<GridEditModelSavingEventArgs> EditModelSaving { get; set; }
        [Parameter] public EventCallback<GridCustomizeEditModelEventArgs> CustomizeEditModel { get; set; }
        [Parameter] public Action<GridCustomizeElementEventArgs> CustomizeElement { get; set; }
        [Parameter] public EventCallback<GridRowDeleteEventArgs> RowDelete { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

        public GridView GridRef { get; set; }

        /// <summary>
        /// When both sources are given, DevExtremeDataSource takes precedence over DataSource.
        /// </summary>
        private object VeriKaynagi => DevExtremeDataSource != null ? DevExtremeDataSource : DataSource;

        public object GetDataItem(int visibleIndex) => GridRef?.GetDataItem(visibleIndex);
        /// <summary>
        /// Falls back to SelectedDataItem when no row is focused or GridRef is unset.
        /// </summary>
        public object GetDataItem() => GridRef?.GetFocusedDataItem() ?? SelectedDataItem;
        public object GetFocusedDataItem() => GridRef?.GetFocusedDataItem();
        /// <summary>
        /// Never null, and an empty array while GridRef is unset.
        /// </summary>
        public IReadOnlyList<object> SelectedDataItems => GridRef?.GetSelectedDataItems() ?? Array.Empty<object>();
        public List<T> GetSelectedDatas<T>() => GridRef?.GetSelectedDatas<T>();
        public GridView GetGrid() => GridRef;
        public void Reload() => GridRef?.Reload();
        /// <summary>
        /// Reload is synchronous, so the returned task has already completed.
        /// </summary>
        public Task RefreshGrid()
        {
            GridRef?.Reload();
            return Task.CompletedTask;
        }
        public void SelectRow(int visibleIndex, bool selected = true) => GridRef?.SelectRow(visibleIndex, selected);
        public void DeselectDataItem(object dataItem) => GridRef?.DeselectDataItem(dataItem);
        public Task DeselectAllAsync() => GridRef?.DeselectAllAsync() ?? Task.CompletedTask;
        public Task SelectAllAsync() => GridRef?.SelectAllAsync() ?? Task.CompletedTask;
        public bool IsEditing() => GridRef?.IsEditing() ?? false;
        public bool IsEditingNewRow() => GridRef?.IsEditingNewRow() ?? false;
        public Task SaveChangesAsync() => GridRef?.SaveChangesAsync() ?? Task.CompletedTask;
        public Task StartEditNewRowAsync() => GridRef?.StartEditNewRowAsync() ?? Task.CompletedTask;
        public Task CancelEditAsync() => GridRef?.CancelEditAsync() ?? Task.CompletedTask;
        public EditContext GetEditContext() => GridRef?.GetEditContext();
        /// <summary>
        /// Read from Config rather than the grid, and None without a config, unlike
        /// GridView.GetEditMode.
        /// </summary>
        public GridEditMode GetEditMode() => Config?.EditMode ?? GridEditMode.None;
        public IReadOnlyList<object> GetSelectedDataItems() => SelectedDataItems;
        public Task AddNewRow() => StartEditNewRowAsync();
        public Task StartEditDataItemAsync(object dataItem) => GridRef?.StartEditDataItemAsync(dataItem) ?? Task.CompletedTask;
        public void BeginUpdate() => GridRef?.BeginUpdate();
        public void EndUpdate() => GridRef?.EndUpdate();
        public int FocusedRowVisibleIndex => GridRef?.FocusedRowVisibleIndex ?? -1;
        public T GetEditModel<T>() => GridRef?.GetEditModel() is T model ? model : default;

        // Odaklı satırda düzenlenen sütun (son değişen düzenleyici).
        public GridFocusedColumn FocusedColumn => odakliAlan == null ? null : new GridFocusedColumn(odakliAlan, () => GridColumnConfig.ReadField(GridRef?.GetEditModel(), odakliAlan)?.ToString());
        /// <summary>
        /// Set only by DegisiklikBildir, so it stays null until an editor built here reports a
        /// change.
        /// </summary>
        private string odakliAlan;

        /// <summary>
        /// Editors here write values immediately, so posting an editor only needs a re-render.
        /// </summary>
        public void PostEditor() => StateHasChanged();
        public Task ApplyCellTextToEditorAsync()
        {
            StateHasChanged();
            return Task.CompletedTask;
        }

        public Task SetEditorValueAsync(string fieldName, object value)
        {
            // The target is the grid's current edit model, or null when no row is being edited.
            GridColumnConfig.WriteField(GridRef?.GetEditModel(), fieldName, value);
            StateHasChanged();
            return Task.CompletedTask;
        }

        public Task SetEditorTextAsync(string text, string fieldName) => SetEditorValueAsync(fieldName, text);

        public Task SetCellValueAsync(int visibleIndex, string fieldName, object value)
        {
            // For the row being edited, the value goes into the edit model. For any other row, it
            // is written directly onto the bound data item.
            var hedef = GridRef?.IsEditingRow(visibleIndex) == true ? GridRef.GetEditModel() : GetDataItem(visibleIndex);
            GridColumnConfig.WriteField(hedef, fieldName, value);
            StateHasChanged();
            return Task.CompletedTask;
        }

        // Satırın alanlarını verilen modelin değerleriyle günceller.
        public void SetRowValue(int visibleIndex, object model)
        {
            var satir = GridRef?.IsEditingRow(visibleIndex) == true ? GridRef.GetEditModel() : GetDataItem(visibleIndex);
            // The source and target being the same object is skipped, since copying it onto itself
            // would change nothing.
            if (satir == null || model == null || ReferenceEquals(satir, model)) return;
            foreach (var prop in model.GetType().GetProperties().Where(p => p.CanRead))
                GridColumnConfig.WriteField(satir, prop.Name, prop.GetValue(model));
            StateHasChanged();
        }

        public async Task RemoveRowAsync(object row)
        {
            // Any open edit is cancelled before the item is removed.
            if (GridRef?.IsEditing() == true) await GridRef.CancelEditAsync();
            // An item is removed only when DataSource is a list of TItem and the row is a TItem,
            // and in every case the grid is then reloaded.
            if (DataSource is IList<TItem> liste && row is TItem satir) liste.Remove(satir);
            GridRef?.Reload();
            StateHasChanged();
        }

        // Seçili satırlar (yoksa tüm satırlar) üzerinde işlem yapılır, sonra grid yenilenir.
        public async Task<TResult> ExecuteOperationAsync<TResult>(Func<IEnumerable<object>, Task<TResult>> operation)
        {
            // Both branches are copied with ToList, so the operation gets a fixed snapshot. When
            // only DevExtremeDataSource is set and nothing is selected, it receives an empty list.
            IEnumerable<object> satirlar = SelectedDataItems.Count > 0 ? SelectedDataItems.ToList() : (DataSource?.Cast<object>().ToList() ?? new List<object>());
            var sonuc = await operation(satirlar);
            GridRef?.Reload();
            StateHasChanged();
            return sonuc;
        }

        // Sayfanın kaydetme olayından sonra düzenlenen kopya satıra yazılır; yeni satır listeye eklenir.
        private async Task KayitKaydediliyor(GridEditModelSavingEventArgs e)
        {
            // The page handler runs first and can set Cancel, which skips all of the list and item
            // updates below.
            await EditModelSaving.InvokeAsync(e);
            if (e.Cancel || e.EditModel == null) return;
            if (e.IsNew)
            {
                // The Contains check keeps a new item from being added twice when the page handler
                // already added it.
                if (DataSource is IList<TItem> liste && e.EditModel is TItem yeni && !liste.Contains(yeni)) liste.Add(yeni);
            }
            else if (e.DataItem != null && !ReferenceEquals(e.DataItem, e.EditModel))
            {
                // Copies every readable, writable, non-indexer property value from the edited copy
                // onto the original row. For example, if the copy holds Amount 12 and the original
                // holds 10, the original ends with 12.
                foreach (var prop in e.EditModel.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
                    prop.SetValue(e.DataItem, prop.GetValue(e.EditModel));
            }
        }

        private async Task TusBasildi(KeyboardEventArgs e)
        {
            // Insert starts a new row only when Config enables InsertKey, the grid is not
            // read-only, GridRef is set and no edit is already open.
            if (e.Key == "Insert" && Config?.InsertKey == true && !IsReadOnly && GridRef != null && !GridRef.IsEditing())
                await GridRef.StartEditNewRowAsync();
        }

        private async Task SatirSiliniyor(GridDataItemDeletingEventArgs e)
        {
            if (!RowDelete.HasDelegate) return;
            // The visible index is found by searching references, and it is -1 when the grid shows
            // no rows or the item is not visible.
            var args = new GridRowDeleteEventArgs { DataItem = e.DataItem, VisibleIndex = GridRef?.GetVisibleRowCount() > 0 ? IndexOf(e.DataItem) : -1 };
            await RowDelete.InvokeAsync(args);
            // The handler's Cancel is passed back, so a page can stop the delete.
            e.Cancel = args.Cancel;
        }

        private int IndexOf(object dataItem)
        {
            // A linear scan by reference over all visible rows, so two equal but distinct objects
            // never match.
            var adet = GridRef?.GetVisibleRowCount() ?? 0;
            for (int i = 0; i < adet; i++)
                if (ReferenceEquals(GridRef.GetDataItem(i), dataItem)) return i;
            return -1;
        }

        private async Task BelgeAc(int visibleIndex)
        {
            if (RowDoubleClick.HasDelegate)
                await RowDoubleClick.InvokeAsync(new GridRowClickEventArgs(GridRef, visibleIndex, null, new MouseEventArgs()));
        }

        /// <summary>
        /// Only the exact lowercase values match, and anything else gives the default alignment.
        /// </summary>
        private static GridTextAlignment Hizalama(GridColumnConfig kolon) => kolon.Alignment switch
        {
            "right" => GridTextAlignment.Right,
            "center" => GridTextAlignment.Center,
            "left" => GridTextAlignment.Left,
            _ => default
        };

        /// <summary>
        /// Returns a boxed sort order, or null when the column is unsorted or the text is not
        /// exactly "asc" or "desc".
        /// </summary>
        private static Enum SiralamaYonu(GridColumnConfig kolon) => kolon.ColumnSortOrder switch
        {
            "desc" => DevExpress.Blazor.GridColumnSortOrder.Descending,
            "asc" => DevExpress.Blazor.GridColumnSortOrder.Ascending,
            _ => null
        };

        /// <summary>
        /// The choice is made in order: DisplayTemplate, then checkbox, then text from
        /// ValueProvider or the page select box. Null leaves the grid's own cell rendering in
        /// place.
        /// </summary>
        private RenderFragment<GridDataColumnCellDisplayTemplateContext> HucreGorunumu(GridColumnConfig kolon)
        {
            if (kolon.DisplayTemplate != null)
                return context => kolon.DisplayTemplate(context.DataItem);
            if (kolon.ColumnType == GridColumnType.Checkbox)
                return context => builder =>
                {
                    builder.OpenElement(0, "input");
                    builder.AddAttribute(1, "type", "checkbox");
                    builder.AddAttribute(2, "class", "form-check-input");
                    // The display checkbox is disabled, so it cannot change the value, and editing
                    // happens only through the edit template.
                    builder.AddAttribute(3, "disabled", true);
                    builder.AddAttribute(4, "checked", DegerDogruMu(kolon.GetValue(context.DataItem)));
                    builder.CloseElement();
                };
            if (kolon.ValueProvider != null || kolon.ColumnType == GridColumnType.PageSelectBox)
                return context => builder => builder.AddContent(0, kolon.GetDisplayText(context.DataItem));
            return null;
        }

        private RenderFragment<GridDataColumnCellEditTemplateContext> HucreDuzenleyici(GridColumnConfig kolon)
        {
            // No editor template is produced for a read-only grid or column, so those cells cannot
            // be edited.
            if (IsReadOnly || kolon.ReadOnly) return null;
            if (kolon.EditTemplate != null)
                return context => kolon.EditTemplate(context.EditModel);
            return context => builder => DuzenleyiciCiz(builder, kolon, context.EditModel);
        }

        private void DuzenleyiciCiz(RenderTreeBuilder builder, GridColumnConfig kolon, object model)
        {
            // The page select box is used only when both ModelType and PageType are known, and
            // otherwise the column gets a plain text input.
            if (kolon.ColumnType == GridColumnType.PageSelectBox && kolon.ModelType != null && kolon.PageType != null)
            {
                SeciciCiz(builder, kolon, model);
                return;
            }
            // The value is read once at render time, and later changes show after the next
            // re-render.
            var deger = GridColumnConfig.ReadField(model, kolon.FieldName);
            builder.OpenElement(0, "input");
            switch (kolon.ColumnType)
            {
                case GridColumnType.Checkbox:
                    builder.AddAttribute(1, "type", "checkbox");
                    builder.AddAttribute(2, "class", "form-check-input");
                    builder.AddAttribute(3, "checked", DegerDogruMu(deger));
                    builder.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, async e =>
                    {
                        var secili = e.Value is bool b && b;
                        var tur = model?.GetType().GetProperty(kolon.FieldName)?.PropertyType;
                        var hedef = tur == null ? null : Nullable.GetUnderlyingType(tur) ?? tur;
                        // A bool or bool? property receives true or false, and any other property
                        // receives 1 or 0. For example, checking an int IsActive column writes 1,
                        // and an unresolvable property type also writes 1 or 0.
                        GridColumnConfig.WriteField(model, kolon.FieldName, hedef == typeof(bool) ? secili : (secili ? 1 : 0));
                        await DegisiklikBildir(kolon, model);
                    }));
                    break;
                case GridColumnType.Date:
                    builder.AddAttribute(1, "type", "date");
                    builder.AddAttribute(2, "class", "form-control form-control-sm");
                    // A date input takes yyyy-MM-dd text, and any non-DateTime value shows as
                    // empty.
                    builder.AddAttribute(3, "value", deger is DateTime dt ? dt.ToString("yyyy-MM-dd") : "");
                    builder.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, async e =>
                    {
                        // Unparseable input leaves the field unchanged, but the change is still
                        // reported.
                        if (DateTime.TryParse(e.Value?.ToString(), out var tarih)) GridColumnConfig.WriteField(model, kolon.FieldName, tarih);
                        await DegisiklikBildir(kolon, model);
                    }));
                    break;
                default:
                    var sayisal = kolon.ColumnType is GridColumnType.Double or GridColumnType.Int;
                    builder.AddAttribute(1, "type", sayisal ? "number" : "text");
                    builder.AddAttribute(2, "class", "form-control form-control-sm" + (sayisal ? " text-end" : ""));
                    // Numbers are formatted with the invariant culture, so 1234.5 becomes "1234.5"
                    // whatever the UI culture is, which the number input can read.
                    builder.AddAttribute(3, "value", deger is IFormattable f && sayisal ? f.ToString(null, System.Globalization.CultureInfo.InvariantCulture) : deger?.ToString());
                    if (sayisal) builder.AddAttribute(4, "step", kolon.ColumnType == GridColumnType.Int ? "1" : "any");
                    if (kolon.ColumnMaxValue.HasValue) builder.AddAttribute(5, "max", kolon.ColumnMaxValue.Value);
                    builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, async e =>
                    {
                        var metin = e.Value?.ToString();
                        if (sayisal)
                        {
                            // Parsing also uses the invariant culture, so "3.5" parses as 3.5, and
                            // a value that fails to parse is not written.
                            if (double.TryParse(metin, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var sayi))
                            {
                                // Only the upper bound is enforced. For example, with
                                // ColumnMaxValue 100, typing 150 stores 100.
                                if (kolon.ColumnMaxValue.HasValue && sayi > kolon.ColumnMaxValue.Value) sayi = kolon.ColumnMaxValue.Value;
                                GridColumnConfig.WriteField(model, kolon.FieldName, sayi);
                            }
                        }
                        else
                            GridColumnConfig.WriteField(model, kolon.FieldName, metin);
                        await DegisiklikBildir(kolon, model);
                    }));
                    if (kolon.KeyDownAction != null)
                        builder.AddAttribute(7, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => kolon.KeyDownAction(model, e)));
                    break;
            }
            builder.CloseElement();
        }

        // Sayfa seçim sütunu: hücrede liste sayfasını açan seçim kutusu; seçilen kaydın kimliği ValueField'a, metni sütun alanına yazılır.
        private void SeciciCiz(RenderTreeBuilder builder, GridColumnConfig kolon, object model)
        {
            // Açılır listesi olan sütun (ModernPageSelectBoxDevExtremeDataSource) modern kutuyla çizilir: liste veri kaynağından, Seç düğmesi sayfayı açar.
            var kaynakTuru = kolon.SelectBoxDataSource?.GetType();
            // Walks up the base types until it finds the three-argument generic select box data
            // source. Its second type argument is then used as the extra type argument of the
            // modern input.
            while (kaynakTuru != null && !(kaynakTuru.IsGenericType && kaynakTuru.GetGenericTypeDefinition() == typeof(BymSelectBoxGridDataSource<,,>)))
                kaynakTuru = kaynakTuru.BaseType;
            // Component choice: a data source derived from that generic type gives the
            // three-type-argument modern input, any other data source gives the two-type-argument
            // modern input, and no data source gives QuavinexPageSelectBox.
            var tur = kaynakTuru != null
                ? typeof(Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput_1<,,>).MakeGenericType(kolon.ModelType, kaynakTuru.GetGenericArguments()[1], kolon.PageType)
                : kolon.SelectBoxDataSource != null
                    ? typeof(Client.Components.InputGroups.QUAVINEXModernPageSelectBoxInput<,>).MakeGenericType(kolon.ModelType, kolon.PageType)
                    : typeof(QuavinexPageSelectBox<,>).MakeGenericType(kolon.ModelType, kolon.PageType);
            // The selected id is kept in ValueFieldName when one is given, and otherwise in the
            // column's own field.
            var degerAlani = kolon.ValueFieldName ?? kolon.FieldName;
            var mevcut = GridColumnConfig.ReadField(model, degerAlani);
            // The current value is passed as an int id. For example, "42" becomes 42, while null
            // or non-integer text gives no selection.
            int? id = mevcut == null ? null : int.TryParse(mevcut.ToString(), out var sayi) ? sayi : null;
            builder.OpenComponent(0, tur);
            builder.AddComponentParameter(1, "Value", id);
            builder.AddComponentParameter(2, "InGrid", true);
            builder.AddComponentParameter(3, "CurrentPage", Config?.Page as Client.Components.Interface.ITabLayoutPage);
            builder.AddComponentParameter(4, "PageFunctions", Config?.SelectBoxPageFunctions);
            builder.AddComponentParameter(5, "IsMultipleSelect", kolon.MultipleSelect);
            if (kolon.CustomGetAction != null)
                builder.AddComponentParameter(6, "CustomGetItem", Delegate.CreateDelegate(typeof(Func<,>).MakeGenericType(typeof(int), kolon.ModelType), new ModelGetirici(kolon.CustomGetAction), typeof(ModelGetirici).GetMethod(nameof(ModelGetirici.Getir)).MakeGenericMethod(kolon.ModelType)));
            // Returning false rejects the selection. Otherwise the id is written, the display text
            // is written when it has its own field, SelectedAction runs, the change is reported
            // and true is returned.
            builder.AddComponentParameter(7, "SatirSecildi", (Func<object, Task<bool>>)(async secilen =>
            {
                if (kolon.SelectingAction != null)
                {
                    var args = new SelectBoxSelectingEventArgs<object>(secilen);
                    kolon.SelectingAction(model, args);
                    // SelectingAction can set Cancel, and the row is then left unchanged.
                    if (args.Cancel) return false;
                }
                GridColumnConfig.WriteField(model, degerAlani, SelectBoxHelper.GetId(secilen));
                if (kolon.ValueFieldName != null)
                    GridColumnConfig.WriteField(model, kolon.FieldName, kolon.TextFieldFunc?.Invoke(secilen) ?? SelectBoxHelper.GetText(secilen));
                kolon.SelectedAction?.Invoke(model, secilen);
                await DegisiklikBildir(kolon, model);
                return true;
            }));
            if (kolon.MultipleSelectedAction != null)
                builder.AddComponentParameter(8, "MultipleSelected", Delegate.CreateDelegate(typeof(Action<>).MakeGenericType(typeof(List<>).MakeGenericType(kolon.ModelType)), new CokluSecim(model, kolon), typeof(CokluSecim).GetMethod(nameof(CokluSecim.Secildi)).MakeGenericMethod(kolon.ModelType)));
            if (kolon.SelectBoxDataSource != null)
            {
                builder.AddComponentParameter(9, "DevExtremeDataSource", kolon.SelectBoxDataSource);
                builder.AddComponentParameter(10, "GridColumns", kolon.SelectBoxGridColumns);
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// Adapts the column's untyped getter to the typed signature the component needs, returning
        /// default when the result is not a TModel.
        /// </summary>
        private sealed class ModelGetirici
        {
            private readonly Func<int?, object> getir;
            public ModelGetirici(Func<int?, object> getir) => this.getir = getir;
            public TModel Getir<TModel>(int id) => getir(id) is TModel m ? m : default;
        }

        /// <summary>
        /// Holds the row and column, so the typed list passed back by the component reaches
        /// MultipleSelectedAction together with its row.
        /// </summary>
        private sealed class CokluSecim
        {
            private readonly object satir;
            private readonly GridColumnConfig kolon;
            public CokluSecim(object satir, GridColumnConfig kolon) { this.satir = satir; this.kolon = kolon; }
            public void Secildi<TModel>(List<TModel> liste) => kolon.MultipleSelectedAction?.Invoke(satir, liste);
        }

        private async Task DegisiklikBildir(GridColumnConfig kolon, object model)
        {
            // Records the edited field first, so a ChangeAction that reads FocusedColumn sees this
            // column.
            odakliAlan = kolon.FieldName;
            // The column's ChangeAction is awaited before the re-render, so changes it makes to
            // the model show in the same render.
            if (kolon.ChangeAction != null) await kolon.ChangeAction(model);
            StateHasChanged();
        }

        private static bool DegerDogruMu(object deger) => deger switch
        {
            bool b => b,
            null => false,
            string s => s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase),
            _ => Convert.ToDouble(deger) != 0
        };
    }
}
