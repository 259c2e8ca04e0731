/*
 * Shows the stock record's group fields 1 to 4 as a cascade of combo boxes, where picking a group
 * at one level narrows the next level to that group's sub-groups. All seven group levels are
 * loaded from the API in parallel background tasks into full lists (the New… lists). The displayed
 * lists start as those full lists and are then narrowed by StokGrupChange. The chosen group names
 * are written straight into the Stok model's a_grupN text fields. A popup opened by F5 or the plus
 * button can add a group, and when it reports a save every list is reloaded and the filter from
 * the level above is applied again.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Models;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net;

namespace Client.Pages.Stok.StokKart.MarkaModel
{
    /// <summary>
    /// Component for the group levels of a stock card; it is rendered by hand in BuildRenderTree
    /// rather than from markup.
    /// </summary>
    public class Stok_EkGruplar : ComponentBase
    {
        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private System.Net.Http.HttpClient HttpClient { get; set; }
        [Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private EnumService EnumService { get; set; }
        [Inject]
        private DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Parent page whose CloseLoader is called on first render, so it must be set before then.
        /// </summary>
        [Parameter]
        public Stok StokPage { get; set; }
        /// <summary>
        /// Record being edited; the combo boxes store a group's name (adi), not its id, in a_grup1
        /// to a_grup7, which is why lookups after a popup save match by name.
        /// </summary>
        [Parameter]
        public StokModel Stok { get; set; } = new();
        /// <summary>
        /// Lists shown for levels 2 to 7; StokGrupChange replaces them with filtered copies or
        /// resets them to the full New… list of the same level.
        /// </summary>
        List<StokGrupModel> StokGrup2List { get; set; } = new();
        List<StokGrupModel> StokGrup3List { get; set; } = new();
        List<StokGrupModel> StokGrup4List { get; set; } = new();
        List<StokGrupModel> StokGrup5List { get; set; } = new();
        List<StokGrupModel> StokGrup6List { get; set; } = new();
        List<StokGrupModel> StokGrup7List { get; set; } = new();
        /// <summary>
        /// Full, unfiltered lists per level as last received from the API; level 1 has no parent,
        /// so its combo box binds to NewStokGrup1List directly.
        /// </summary>
        List<StokGrupModel> NewStokGrup1List { get; set; } = new();
        List<StokGrupModel> NewStokGrup2List { get; set; } = new();
        List<StokGrupModel> NewStokGrup3List { get; set; } = new();
        List<StokGrupModel> NewStokGrup4List { get; set; } = new();
        List<StokGrupModel> NewStokGrup5List { get; set; } = new();
        List<StokGrupModel> NewStokGrup6List { get; set; } = new();
        List<StokGrupModel> NewStokGrup7List { get; set; } = new();
        /// <summary>
        /// Captured on render through the reference capture below; it is null before the first
        /// render, so every call goes through ?.
        /// </summary>
        private StokGrupPopupComponent grupComp { get; set; }
        /// <summary>
        /// Tasks of the latest reload batch only; StokGrupGetir() swaps in a new list, so
        /// StokGrupComponentClosed waits for that batch and not for older ones.
        /// </summary>
        private List<Task> grupYuklemeleri = new();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "w-100 overflow-hidden");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mx-0");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row mt-4 mx-2");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-flex flex-column flex-md-row gap-10");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row w-100");
            builder.OpenComponent<QuavinexTreeContent>(13);
            builder.AddComponentParameter(14, "Title", "Gruplar");
            builder.AddComponentParameter(15, "TreeViewOpened", true);
            builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(content =>
            {
                // Each call passes a getter-free setter and an expression for the same field, so
                // the combo box can both write the name back and bind validation to it.
                BuildGrupComboBox(content, 1, NewStokGrup1List, Stok.a_grup1, value => Stok.a_grup1 = value, () => Stok.a_grup1);
                BuildGrupComboBox(content, 2, StokGrup2List, Stok.a_grup2, value => Stok.a_grup2 = value, () => Stok.a_grup2);
                BuildGrupComboBox(content, 3, StokGrup3List, Stok.a_grup3, value => Stok.a_grup3 = value, () => Stok.a_grup3);
                BuildGrupComboBox(content, 4, StokGrup4List, Stok.a_grup4, value => Stok.a_grup4 = value, () => Stok.a_grup4);
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(17, "<div class=\"row w-100\"></div>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // The popup sits outside the layout divs but inside this component, so one instance
            // serves all four levels and is told the level through Init(sira).
            builder.OpenComponent<StokGrupPopupComponent>(18);
            // The int the popup reports is handled as the level it was opened for; see
            // StokGrupComponentClosed.
            builder.AddComponentParameter(19, "ItemSaved", EventCallback.Factory.Create<int>(this, StokGrupComponentClosed));
            builder.AddComponentReferenceCapture(20, value => grupComp = (StokGrupPopupComponent)value);
            builder.CloseComponent();
        }

        private void BuildGrupComboBox(RenderTreeBuilder builder, int sira, IEnumerable<StokGrupModel> data, string text, Action<string> textChanged, Expression<Func<string>> textExpression)
        {
            // A region per level gives each combo box its own sequence-number scope, so the
            // numbers 0 to 20 below can repeat across the four calls without confusing the diff.
            builder.OpenRegion(sira);
            builder.OpenComponent<ComboBoxInput<StokGrupModel, int>>(0);
            // Tooltip key is built from the level, e.g. sira 3 gives
            // "tooltip_stok_ekgruplar_grup3"; the label becomes the localized "grup" plus " 3".
            builder.AddComponentParameter(1, "InfoTooltip", Localizer["tooltip_stok_ekgruplar_grup" + sira].Value);
            builder.AddComponentParameter(2, "Label", Localizer["grup"].Value + " " + sira);
            builder.AddComponentParameter(3, "TextFieldName", "adi");
            builder.AddComponentParameter(4, "ValueFieldName", "id");
            builder.AddComponentParameter(5, "Data", data);
            builder.AddComponentParameter(6, "FilteringMode", DevExpress.Blazor.DataGridFilteringMode.Contains);
            // Picking an item passes its id to StokGrupChange, which narrows the next level and
            // clears the deeper fields.
            builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<int>(this, id => StokGrupChange(sira, id)));
            builder.AddComponentParameter(8, "LabelCssClass", "quavinex-default-input-text col-2 me-3 text-start");
            builder.AddComponentParameter(9, "DivCssClass", "align-items-center d-flex p-2");
            builder.AddComponentParameter(10, "CssClass", "w-100 p-1 d-flex");
            builder.AddComponentParameter(11, "Shortcuts", new List<string>() { "F5" });
            // F5 inside the box opens the add-group popup for this level, the same as the plus
            // button.
            builder.AddComponentParameter(12, "ShortcutPressed", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => { grupComp?.Init(sira); }));
            // Text is the bound group name; TextChanged writes it back through the setter handed
            // in by the caller.
            builder.AddComponentParameter(13, "Text", text);
            builder.AddComponentParameter(14, "TextChanged", EventCallback.Factory.Create<string>(this, textChanged));
            builder.AddComponentParameter(15, "TextExpression", textExpression);
            builder.AddComponentParameter(16, "Buttons", (RenderFragment)(buttons =>
            {
                buttons.OpenComponent<DevExpress.Blazor.DxEditorButton>(17);
                buttons.AddComponentParameter(18, "IconCssClass", "fas fa-plus");
                buttons.AddComponentParameter(19, "Tooltip", "Yeni grup ekle");
                buttons.AddComponentParameter(20, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, _ => grupComp?.Init(sira)));
                buttons.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Loading starts after the first render, not in OnInitialized, and is not awaited; the
        /// lists fill in as each background task finishes and re-renders.
        /// </summary>
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                StokGrupGetir();
                // The parent page's loader is closed right away, before the group lists have
                // arrived.
                StokPage.CloseLoader();

                this.StateHasChanged();
            }

            return base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// Runs after the popup saves. It reloads every level, waits for the batch, then re-applies
        /// the parent level's filter. For example a save on level 3 gives sira 2, finds the level-2
        /// item whose name equals Stok.a_grup2, and calls StokGrupChange(2, id).
        /// </summary>
        protected virtual async void StokGrupComponentClosed(int sira)
        {
            StokGrupGetir();
            // The empty continuation completes even if a load task faults, so a failed load does
            // not throw here and the method goes on with whatever lists it has.
            await Task.WhenAll(grupYuklemeleri).ContinueWith(_ => { });
            // Reloading reset the filtered lists to the full ones, so the filter that feeds the
            // saved level comes from the level above it.
            sira--;
            switch (sira)
            {
                // Level 1 has no parent, so there is nothing to narrow.
                case 0:
                    break;
                case 1:
                    // If no item has this name, id 0 is used, and StokGrupChange then finds no
                    // match and leaves the next level empty.
                    var grupitem1 = this.NewStokGrup1List?.FirstOrDefault(l => l.adi == Stok.a_grup1);
                    StokGrupChange(sira, grupitem1?.id ?? 0);
                    break;
                case 2:
                    var grupitem2 = this.NewStokGrup2List?.FirstOrDefault(l => l.adi == Stok.a_grup2);
                    StokGrupChange(sira, grupitem2?.id ?? 0);
                    break;
                case 3:
                    var grupitem3 = this.NewStokGrup3List?.FirstOrDefault(l => l.adi == Stok.a_grup3);
                    StokGrupChange(sira, grupitem3?.id ?? 0);
                    break;
                case 4:
                    var grupitem4 = this.NewStokGrup4List?.FirstOrDefault(l => l.adi == Stok.a_grup4);
                    StokGrupChange(sira, grupitem4?.id ?? 0);
                    break;
                case 5:
                    var grupitem5 = this.NewStokGrup5List?.FirstOrDefault(l => l.adi == Stok.a_grup5);
                    StokGrupChange(sira, grupitem5?.id ?? 0);
                    break;
                case 6:
                    var grupitem6 = this.NewStokGrup6List?.FirstOrDefault(l => l.adi == Stok.a_grup6);
                    StokGrupChange(sira, grupitem6?.id ?? 0);
                    break;
                case 7:
                    var grupitem7 = this.NewStokGrup7List?.FirstOrDefault(l => l.adi == Stok.a_grup7);
                    StokGrupChange(sira, grupitem7?.id ?? 0);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Narrows the list of level siraid + 1 to the sub-groups of the item chosen at siraid.
        /// Every deeper list goes back to its full list and every deeper name field is cleared.
        /// Level 7 and unknown levels change nothing but still re-render.
        /// </summary>
        protected virtual void StokGrupChange(int siraid, int grupid)
        {
            switch (siraid)
            {
                case 1:
                    // If the id is not found or the item has no alt_gruplari, the id set is empty,
                    // so the next list becomes empty; e.g. grupid 0 normally gives an empty
                    // StokGrup2List.
                    var alt_gruplari1 = NewStokGrup1List?.FirstOrDefault(l => l.id == grupid)?.alt_gruplari?.Select(l => l.id) ?? new List<int>().AsEnumerable();
                    // Contains is applied to a lazy Select over the parent's sub-groups for each
                    // candidate, so the sub-group list is walked once per item of the next level.
                    this.StokGrup2List = NewStokGrup2List.Where(l => alt_gruplari1.Contains(l.id))?.ToList();
                    // Deeper levels lose their narrowing because their parent choice is being
                    // cleared below.
                    this.StokGrup3List = NewStokGrup3List;
                    this.StokGrup4List = NewStokGrup4List;
                    this.StokGrup5List = NewStokGrup5List;
                    this.StokGrup6List = NewStokGrup6List;
                    this.StokGrup7List = NewStokGrup7List;
                    // Fields 5 to 7 are cleared too, although this component only renders boxes
                    // for levels 1 to 4.
                    Stok.a_grup2 = "";
                    Stok.a_grup3 = "";
                    Stok.a_grup4 = "";
                    Stok.a_grup5 = "";
                    Stok.a_grup6 = "";
                    Stok.a_grup7 = "";
                    break;
                case 2:
                    var alt_gruplari2 = NewStokGrup2List?.FirstOrDefault(l => l.id == grupid)?.alt_gruplari?.Select(l => l.id) ?? new List<int>().AsEnumerable();
                    this.StokGrup3List = NewStokGrup3List.Where(l => alt_gruplari2.Contains(l.id))?.ToList();
                    this.StokGrup4List = NewStokGrup4List;
                    this.StokGrup5List = NewStokGrup5List;
                    this.StokGrup6List = NewStokGrup6List;
                    this.StokGrup7List = NewStokGrup7List;
                    Stok.a_grup3 = "";
                    Stok.a_grup4 = "";
                    Stok.a_grup5 = "";
                    Stok.a_grup6 = "";
                    Stok.a_grup7 = "";
                    break;
                case 3:
                    var alt_gruplari3 = NewStokGrup3List?.FirstOrDefault(l => l.id == grupid)?.alt_gruplari?.Select(l => l.id) ?? new List<int>().AsEnumerable();
                    this.StokGrup4List = NewStokGrup4List.Where(l => alt_gruplari3.Contains(l.id))?.ToList();
                    this.StokGrup5List = NewStokGrup5List;
                    this.StokGrup6List = NewStokGrup6List;
                    this.StokGrup7List = NewStokGrup7List;
                    Stok.a_grup4 = "";
                    Stok.a_grup5 = "";
                    Stok.a_grup6 = "";
                    Stok.a_grup7 = "";
                    break;
                case 4:
                    var alt_gruplari4 = NewStokGrup4List?.FirstOrDefault(l => l.id == grupid)?.alt_gruplari?.Select(l => l.id) ?? new List<int>().AsEnumerable();
                    this.StokGrup5List = NewStokGrup5List.Where(l => alt_gruplari4.Contains(l.id))?.ToList();
                    this.StokGrup6List = NewStokGrup6List;
                    this.StokGrup7List = NewStokGrup7List;
                    Stok.a_grup5 = "";
                    Stok.a_grup6 = "";
                    Stok.a_grup7 = "";
                    break;
                case 5:
                    var alt_gruplari5 = NewStokGrup5List?.FirstOrDefault(l => l.id == grupid)?.alt_gruplari?.Select(l => l.id) ?? new List<int>().AsEnumerable();
                    this.StokGrup6List = NewStokGrup6List.Where(l => alt_gruplari5.Contains(l.id))?.ToList();
                    this.StokGrup7List = NewStokGrup7List;
                    Stok.a_grup6 = "";
                    Stok.a_grup7 = "";
                    break;
                // Level 6 narrows level 7, the last one, so nothing deeper is reset.
                case 6:
                    var alt_gruplari6 = NewStokGrup6List?.FirstOrDefault(l => l.id == grupid)?.alt_gruplari?.Select(l => l.id) ?? new List<int>().AsEnumerable();
                    this.StokGrup7List = NewStokGrup7List.Where(l => alt_gruplari6.Contains(l.id))?.ToList();
                    Stok.a_grup7 = "";
                    break;
                default:
                    break;
            }

            // Needed because this is also called from StokGrupComponentClosed, outside a component
            // event callback.
            StateHasChanged();
        }
        /// <summary>
        /// With no id, starts a fresh batch that loads all seven levels. With an id, queues one
        /// background load for that level. Results replace the lists only on HTTP 200, the success
        /// status text and a non-null content; otherwise the old lists stay.
        /// </summary>
        protected virtual void StokGrupGetir(int? id = null)
        {
            if (id == null)
            {
                // A new list is made before queueing, so tasks from an earlier batch are no longer
                // awaited.
                grupYuklemeleri = new List<Task>();
                StokGrupGetir(1);
                StokGrupGetir(2);
                StokGrupGetir(3);
                StokGrupGetir(4);
                StokGrupGetir(5);
                StokGrupGetir(6);
                StokGrupGetir(7);

                // Renders at once with the current lists; each task renders again when its data
                // lands.
                StateHasChanged();
                return;
            }

            // Api.Send is used synchronously here, so each level's request is run on its own task
            // to keep the loads parallel and off the render path.
            grupYuklemeleri.Add(Task.Run(() =>
            {
                switch (id)
                {
                    case 1:
                        var stokgrup1 = Api.Send<List<StokGrupModel>>(EndPoints.StokGrupGetList, ("sira", "1"));
                        if (stokgrup1.Status == HttpStatusCode.OK)
                        {
                            // Besides the HTTP status, the body's DURUM must equal the text of the
                            // ISLEM_TAMAM enum value.
                            if (stokgrup1.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEM_TAMAM))
                            {
                                if (stokgrup1.Response.ICERIK != null)
                                {
                                    // Level 1 has no displayed copy because its combo box reads
                                    // NewStokGrup1List itself.
                                    NewStokGrup1List = stokgrup1.Response.ICERIK;
                                }
                            }
                        }
                        break;
                    case 2:
                        var stokgrup2 = Api.Send<List<StokGrupModel>>(EndPoints.StokGrupGetList, ("sira", "2"));
                        if (stokgrup2.Status == HttpStatusCode.OK)
                        {
                            if (stokgrup2.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEM_TAMAM))
                            {
                                if (stokgrup2.Response.ICERIK != null)
                                {
                                    NewStokGrup2List = stokgrup2.Response.ICERIK;
                                    // The displayed list is set to the same full list, which drops
                                    // any narrowing from level 1 until StokGrupChange runs again.
                                    StokGrup2List = NewStokGrup2List;
                                }
                            }
                        }
                        break;
                    case 3:
                        var stokgrup3 = Api.Send<List<StokGrupModel>>(EndPoints.StokGrupGetList, ("sira", "3"));
                        if (stokgrup3.Status == HttpStatusCode.OK)
                        {
                            if (stokgrup3.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEM_TAMAM))
                            {
                                if (stokgrup3.Response.ICERIK != null)
                                {
                                    NewStokGrup3List = stokgrup3.Response.ICERIK;
                                    StokGrup3List = NewStokGrup3List;
                                }
                            }
                        }
                        break;
                    case 4:
                        var stokgrup4 = Api.Send<List<StokGrupModel>>(EndPoints.StokGrupGetList, ("sira", "4"));
                        if (stokgrup4.Status == HttpStatusCode.OK)
                        {
                            if (stokgrup4.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEM_TAMAM))
                            {
                                if (stokgrup4.Response.ICERIK != null)
                                {
                                    NewStokGrup4List = stokgrup4.Response.ICERIK;
                                    StokGrup4List = NewStokGrup4List;
                                }
                            }
                        }
                        break;
                    case 5:
                        var stokgrup5 = Api.Send<List<StokGrupModel>>(EndPoints.StokGrupGetList, ("sira", "5"));
                        if (stokgrup5.Status == HttpStatusCode.OK)
                        {
                            if (stokgrup5.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEM_TAMAM))
                            {
                                if (stokgrup5.Response.ICERIK != null)
                                {
                                    NewStokGrup5List = stokgrup5.Response.ICERIK;
                                    StokGrup5List = NewStokGrup5List;
                                }
                            }
                        }
                        break;
                    case 6:
                        var stokgrup6 = Api.Send<List<StokGrupModel>>(EndPoints.StokGrupGetList, ("sira", "6"));
                        if (stokgrup6.Status == HttpStatusCode.OK)
                        {
                            if (stokgrup6.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEM_TAMAM))
                            {
                                if (stokgrup6.Response.ICERIK != null)
                                {
                                    NewStokGrup6List = stokgrup6.Response.ICERIK;
                                    StokGrup6List = NewStokGrup6List;
                                }
                            }
                        }
                        break;
                    case 7:
                        var stokgrup7 = Api.Send<List<StokGrupModel>>(EndPoints.StokGrupGetList, ("sira", "7"));
                        if (stokgrup7.Status == HttpStatusCode.OK)
                        {
                            if (stokgrup7.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.ISLEM_TAMAM))
                            {
                                if (stokgrup7.Response.ICERIK != null)
                                {
                                    NewStokGrup7List = stokgrup7.Response.ICERIK;
                                    StokGrup7List = NewStokGrup7List;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }

                // The task runs off the renderer's context, so the re-render is marshalled back
                // through InvokeAsync.
                InvokeAsync(StateHasChanged);
            }));
        }
    }
}
