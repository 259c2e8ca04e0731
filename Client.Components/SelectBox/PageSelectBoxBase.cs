/*
 * Holds the shared logic for selection boxes bound to a nullable integer id. The record for that
 * id is resolved into SeciliModel. A record can be chosen from the inline list, by keyboard, from
 * a grid row, or from a TPage page opened in the tab layout. Every path ends in SecimYap, which
 * lets Selecting veto or swap the record, stores it, and raises the callbacks in a fixed order.
 * Lookups try the custom delegates first and SelectBoxManager last, and Donustur turns rows of
 * other types into TModel.
 */
using System.Collections;
using System.Linq.Expressions;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Components.General
{
    // Liste sayfasını FromPopup ile açıp seçilen satırı SendPopupData üzerinden alan seçim kutularının ortak kısmı.
    public abstract class PageSelectBoxBase<TModel, TPage> : ComponentBase, ISelectBoxSource
    {
        [Inject] protected TabLayoutManager TabLayoutManager { get; set; }
        [Inject] protected SelectBoxManager SelectBoxManager { get; set; }

        [Parameter] public int? Value { get; set; }
        [Parameter] public EventCallback<int?> ValueChanged { get; set; }
        [Parameter] public Expression<Func<int?>> ValueExpression { get; set; }
        [Parameter] public Expression<Func<int?>> For { get; set; }
        [Parameter] public string Label { get; set; }
        [Parameter] public string InfoTooltip { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public string DivCssClass { get; set; }
        [Parameter] public string LabelCssClass { get; set; }
        [Parameter] public string NullText { get; set; }
        [Parameter] public string HeaderText { get; set; }
        [Parameter] public string TextFieldName { get; set; }
        [Parameter] public bool ReadOnly { get; set; }
        [Parameter] public bool IsReadOnly { get; set; }
        [Parameter] public bool InGrid { get; set; }
        [Parameter] public bool ListOnly { get; set; }
        [Parameter] public bool? ShowValidationIcon { get; set; }
        [Parameter] public ITabLayoutPage CurrentPage { get; set; }
        [Parameter] public List<Func<object, Task>> PageFunctions { get; set; }
        [Parameter] public (string, object)[] PageParameters { get; set; }
        [Parameter] public EventCallback<SelectBoxSelectingEventArgs<TModel>> Selecting { get; set; }
        [Parameter] public EventCallback<TModel> Selected { get; set; }
        [Parameter] public EventCallback<TModel> SelectedItemChanged { get; set; }
        [Parameter] public bool IsMultipleSelect { get; set; }
        [Parameter] public Action<List<TModel>> MultipleSelected { get; set; }
        [Parameter] public List<int> MultipleValues { get; set; }
        [Parameter] public string Text { get; set; }
        [Parameter] public EventCallback<string> TextChanged { get; set; }
        [Parameter] public Expression<Func<string>> TextExpression { get; set; }
        [Parameter] public Func<List<TModel>> CustomDataSource { get; set; }
        [Parameter] public Func<int, TModel> CustomGetItem { get; set; }
        [Parameter] public List<GridColumnConfig> GridColumns { get; set; }
        [Parameter] public bool PopupModelIsTModel { get; set; } = true;
        [Parameter] public bool? TooltipForInput { get; set; }
        [Parameter] public string TooltipForInputText { get; set; }
        [Parameter] public Func<List<TModel>> CustomListAction { get; set; }
        [Parameter] public Func<object> SearchValue { get; set; }
        [Parameter] public Func<object, Task<bool>> SatirSecildi { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

        protected TModel SeciliModel;
        protected string AramaMetni;
        protected bool ListeAcik;
        protected List<TModel> ListeVerisi = new();
        /// <summary>
        /// Holds the id that SeciliModel was last resolved for. OnParametersSetAsync reloads only
        /// when Value differs from it, and SecimYap sets it before raising ValueChanged, so the
        /// echoed Value does not trigger a second lookup.
        /// </summary>
        private int? yuklenenDeger;

        public bool gridLoading { get; set; }
        public ISelectBoxSource textBox => this;
        string ISelectBoxSource.Text => AramaMetni;
        public string DisplayText => SeciliModel != null ? MetinAl(SeciliModel) : AramaMetni;
        public void RefreshState() => InvokeAsync(StateHasChanged);

        /// <summary>
        /// Subclasses return their paged grid source here; when it is non-null, typing opens the
        /// list without any local filtering.
        /// </summary>
        protected virtual object VeriKaynagi => null;
        protected bool Kilitli => KilitliMi;
        protected virtual bool KilitliMi => ReadOnly || IsReadOnly;
        /// <summary>
        /// A TPage of object marks a box that has no page; OpenPopupPage then returns at once.
        /// </summary>
        protected bool SayfaVar => typeof(TPage) != typeof(object);
        protected virtual string GorunenMetin(TModel model) => MetinAl(model);
        protected virtual Task SecildiSonrasi(TModel model) => Task.CompletedTask;
        protected virtual Task ModelYuklendi(TModel model) => Task.CompletedTask;

        protected override async Task OnParametersSetAsync()
        {
            // Each time parameters are set, the box writes itself into the data source's SelectBox
            // property if one of type ISelectBoxSource exists; a null source, or one without that
            // property, is left alone.
            if (VeriKaynagi?.GetType().GetProperty(nameof(QuavinexSelectBoxGridDataSource<TModel, TPage>.SelectBox)) is { } prop
                && prop.PropertyType == typeof(ISelectBoxSource))
                prop.SetValue(VeriKaynagi, this);
            if (Value != yuklenenDeger)
            {
                yuklenenDeger = Value;
                SeciliModel = Value.HasValue ? ModelGetir(Value.Value) : default;
                if (SeciliModel != null) await ModelYuklendi(SeciliModel);
            }
        }

        protected virtual TModel ModelGetir(int id)
        {
            if (CustomGetItem != null) return CustomGetItem(id);
            // Lookup order is CustomGetItem, then a custom list, then the manager's get delegate,
            // then the manager's full list. A custom list ends the search: if it has no row with
            // id 7, the result is default and the manager is never asked.
            var liste = CustomDataSource?.Invoke() ?? CustomListAction?.Invoke();
            if (liste != null) return liste.FirstOrDefault(m => SelectBoxHelper.GetIntId(m) == id);
            var model = SelectBoxManager != null ? SelectBoxManager.Get<TModel>(id) : default;
            if (model != null) return model;
            return SelectBoxManager != null ? SelectBoxManager.GetList<TModel>().FirstOrDefault(m => SelectBoxHelper.GetIntId(m) == id) : default;
        }

        protected string MetinAl(TModel model) => model == null ? "" : SelectBoxHelper.GetText(model, TextFieldName);

        protected virtual List<TModel> ListeGetir()
        {
            var liste = CustomDataSource?.Invoke() ?? CustomListAction?.Invoke() ?? SelectBoxManager?.GetList<TModel>() ?? new List<TModel>();
            if (string.IsNullOrWhiteSpace(AramaMetni)) return liste;
            // Matches a case-insensitive substring of the display text under the current culture,
            // so "ank" matches "06 - Ankara"; a blank or whitespace-only search returns the whole
            // list.
            return liste.Where(m => MetinAl(m).Contains(AramaMetni, StringComparison.CurrentCultureIgnoreCase)).ToList();
        }

        public PageSelectBoxBase<TModel, TPage> SelectBox => this;

        /// <summary>
        /// Reloads the list and re-resolves SeciliModel from Value, but does not update
        /// yuklenenDeger or call ModelYuklendi.
        /// </summary>
        public Task LoadData()
        {
            ListeVerisi = ListeGetir();
            if (Value.HasValue) SeciliModel = ModelGetir(Value.Value);
            StateHasChanged();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Pending result of SelectFromList. SecimYap completes it with the chosen record; Escape,
        /// or a later call that replaces it, completes it with default.
        /// </summary>
        private TaskCompletionSource<TModel> listeSecimi;

        // Listeyi açar ve kullanıcının seçtiği kaydı döndürür; liste kapanırsa varsayılan döner.
        public Task<TModel> SelectFromList()
        {
            // Resolving the earlier task first means a caller still awaiting the previous opening
            // gets default instead of waiting indefinitely.
            listeSecimi?.TrySetResult(default);
            listeSecimi = new TaskCompletionSource<TModel>();
            ListeVerisi = ListeGetir();
            ListeAcik = true;
            StateHasChanged();
            return listeSecimi.Task;
        }

        public void TriggerButtonClick() => _ = OpenPopupPage();

        public async Task OpenPopupPage()
        {
            if (Kilitli || !SayfaVar) return;
            // The handler list is cleared and given only PopupVerisiGeldi, so rows the page sends
            // back reach this box and not a box registered earlier.
            var fonksiyonlar = PageFunctions ?? CurrentPage?.PageSelectBox_PopupSelectFunctions;
            if (fonksiyonlar != null)
            {
                fonksiyonlar.Clear();
                fonksiyonlar.Add(PopupVerisiGeldi);
            }
            var layout = TabLayoutManager?.GetTabLayout();
            if (layout == null) return;
            var parametreler = PageParameters ?? Array.Empty<(string, object)>();
            // With a current page, OpenPage receives CurrentPage and true along with the
            // parameters. Otherwise FromPopup = true is appended into a new array, and
            // PageParameters itself is left unchanged.
            if (CurrentPage != null)
                await layout.OpenPage<TPage>(CurrentPage, true, parametreler);
            else
                await layout.OpenPage<TPage>(parametreler.Append(("FromPopup", true)).ToArray());
        }

        /// <summary>
        /// Strings are kept out of the sequence case because a string is itself an enumerable of
        /// chars. In multiple mode a sequence goes whole to MultipleSelected; otherwise only its
        /// first convertible item is selected, and items that cannot be converted are dropped.
        /// </summary>
        protected virtual async Task PopupVerisiGeldi(object veri)
        {
            switch (veri)
            {
                case TModel model:
                    await SecimYap(model);
                    break;
                case IEnumerable liste when veri is not string:
                    var modeller = liste.Cast<object>().Select(Donustur).Where(m => m != null).ToList();
                    if (IsMultipleSelect && MultipleSelected != null)
                        MultipleSelected(modeller);
                    else if (modeller.Count > 0)
                        await SecimYap(modeller[0]);
                    break;
                default:
                    var donusen = Donustur(veri);
                    if (donusen != null) await SecimYap(donusen);
                    break;
            }
            // InvokeAsync dispatches the re-render onto this component's renderer context,
            // whatever context the page's callback ran on.
            await InvokeAsync(StateHasChanged);
        }

        // Sayfa TModel dışında bir satır gönderdiğinde (liste modeli) kaydı kimliğinden okur.
        protected TModel Donustur(object veri)
        {
            if (veri is TModel m) return m;
            // After a direct cast fails, an id found on the row is looked up through ModelGetir,
            // so a list row with id 5 becomes ModelGetir(5). Failing that, a JSON round trip
            // copies properties with matching names. A null row or any serialization error yields
            // default.
            var id = SelectBoxHelper.GetIntId(veri);
            if (id.HasValue)
            {
                var model = ModelGetir(id.Value);
                if (model != null) return model;
            }
            try
            {
                var json = System.Text.Json.JsonSerializer.Serialize(veri, veri.GetType());
                return System.Text.Json.JsonSerializer.Deserialize<TModel>(json);
            }
            catch
            {
                return default;
            }
        }

        public async Task SecimYap(TModel model)
        {
            var args = new SelectBoxSelectingEventArgs<TModel>(model);
            // Handlers may set Cancel or replace Model. SatirSecildi returning false also stops
            // the selection, and it sees the possibly replaced model.
            await Selecting.InvokeAsync(args);
            if (args.Cancel) return;
            if (SatirSecildi != null && !await SatirSecildi(args.Model)) return;
            model = args.Model;
            listeSecimi?.TrySetResult(model);
            listeSecimi = null;
            SeciliModel = model;
            // A model without a parsable int id stores null here, so ValueChanged reports null
            // even though SeciliModel is set.
            yuklenenDeger = SelectBoxHelper.GetIntId(model);
            AramaMetni = null;
            ListeAcik = false;
            // Callbacks run in this order: ValueChanged, Selected, SelectedItemChanged, then
            // TextChanged only when it is bound, and finally SecildiSonrasi for subclasses.
            await ValueChanged.InvokeAsync(yuklenenDeger);
            await Selected.InvokeAsync(model);
            await SelectedItemChanged.InvokeAsync(model);
            if (TextChanged.HasDelegate) await TextChanged.InvokeAsync(MetinAl(model));
            await SecildiSonrasi(model);
        }

        /// <summary>
        /// A locked box ignores clearing. Only ValueChanged and SelectedItemChanged fire; Selected
        /// and TextChanged do not.
        /// </summary>
        public async Task Temizle()
        {
            if (Kilitli) return;
            SeciliModel = default;
            yuklenenDeger = null;
            AramaMetni = null;
            await ValueChanged.InvokeAsync(null);
            await SelectedItemChanged.InvokeAsync(default);
        }

        protected void ListeyiAcKapat()
        {
            if (Kilitli) return;
            ListeAcik = !ListeAcik;
            if (ListeAcik) ListeVerisi = ListeGetir();
        }

        protected async Task GridSatirSecildi(object satir)
        {
            var model = Donustur(satir);
            if (model != null) await SecimYap(model);
        }

        protected void AramaDegisti(ChangeEventArgs e)
        {
            AramaMetni = e.Value?.ToString();
            if (VeriKaynagi != null)
            {
                ListeAcik = true;
                return;
            }
            ListeVerisi = ListeGetir();
            ListeAcik = true;
        }

        protected async Task TusBasildi(KeyboardEventArgs e)
        {
            // Enter takes the first listed row, but only while the list is open and non-empty. F2
            // or Insert opens the page, which does nothing when the box is locked or has no page.
            // Escape closes the list and resolves any pending SelectFromList with default.
            if (e.Key == "Enter" && ListeVerisi.Count > 0 && ListeAcik)
                await SecimYap(ListeVerisi[0]);
            else if (e.Key == "F2" || e.Key == "Insert")
                await OpenPopupPage();
            else if (e.Key == "Escape")
            {
                ListeAcik = false;
                listeSecimi?.TrySetResult(default);
                listeSecimi = null;
            }
        }
    }
}
