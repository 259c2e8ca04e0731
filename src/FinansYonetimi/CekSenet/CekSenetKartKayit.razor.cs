/*
 * Builds a tab page by hand through RenderTreeBuilder: a card of labelled select-box inputs above
 * a GridView whose rows are ReceteDetModel items held in CekSenetBordroDetDataSource. It also
 * gives the hosting tab layout a footer of tooltip buttons through FooterFragment.
 * OnInitializedAsync sets the localized title, stores that footer fragment and then awaits
 * LoadGridData. The render tree captures the GridView instance into Grid, which DeleteBelgeDet and
 * the keyboard handler use to reach rows and editing state. The data and event methods are
 * virtual, so a derived page can replace how rows are loaded, saved and removed.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Xpo.DB.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading.Tasks;
using static Client.Components.Utilities.ShortcutManager;
using QUAVINEXModels.Models.Parametreler;
using QUAVINEXModels.Models;
using System.Timers;

namespace Client.Pages.FinansYonetimi.CekSenet
{
    /// <summary>
    /// Implements ITabLayoutPage so the page can be hosted as a tab and closed through
    /// TabPageLayout.ClosePage, which the footer's close button does.
    /// </summary>
    public class CekSenetKartKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Title/GUID
        /// <summary>
        /// This default is replaced in OnInitializedAsync by the localized value of the
        /// "ceksenetkartikayit" key before the first render.
        /// </summary>
        public string Title { get; set; } = "Çek Senet Kartı Kayıt";
        /// <summary>
        /// Fixed identifier string for this page, kept separate from the per-instance GUID below.
        /// </summary>
        public string Id { get; set; } = "finansyonetimi_ceksenet_ceksenetpage";
        public ITabLayoutPage Parent { get; set; } = null!;
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true for this page; the getter has no setter and no condition.
        /// </summary>
        public bool SinglePage => true;
        /// <summary>
        /// The footer type is Save by default, but the buttons actually drawn come from the
        /// fragment built in OnInitializedAsync.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Save;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; } = null!;
        #endregion Title/GUID

        #region Localizer | Manager

        /// <summary>
        /// Every label, tooltip and column caption in BuildRenderTree and in the footer is looked
        /// up through this localizer by key.
        /// </summary>
        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;

        /// <summary>
        ///  Yetkilendirme Kontrolü 
        /// </summary>
        [Inject]
        private PermissionManager permissionManager { get; set; } = null!;
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; } = null!;

        #endregion Localizer | Manager

        #region Servisler

        /// <summary>
        ///  Auth Servisi
        /// </summary>
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; } = null!;
        /// <summary>
        /// Uygulamanın HTTP istemcisi.
        /// </summary>
        [Inject]
        private HttpClient HttpClient { get; set; } = null!;

        /// <summary>
        /// Tabpage(Datagrid sayfası) arasında geçerken kullanılan servis
        /// </summary>
        [Inject]
        private TabLayoutManager TabPageManager { get; set; } = null!;

        [Inject]
        private EnumService EnumService { get; set; } = null!;

        [Inject]
        private DateTimeService DateTimeService { get; set; } = null!;

        [Inject]
        private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = null!;

        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject]
        private ParametreService parametreler { get; set; } = null!;
        [Inject]
        private NavigationManager Navigation { get; set; } = null!;
        [Inject]
        private ShortcutManager ShortcutManager { get; set; } = null!;

        [Inject]
        private ApiService Api { get; set; } = null!;

        [Inject]
        private LoadingManager LoadingManager { get; set; } = null!;

        #endregion Servisler

        #region Colors, Props, Parameters

        /// <summary>
        /// The grid receives this same list instance as its Data, so Remove calls on it (as in
        /// DeleteBelgeDet and Grid_KeyUp) change what the grid shows on its next render. Assigning
        /// a new list here would need a re-render before the grid sees it.
        /// </summary>
        protected List<ReceteDetModel> CekSenetBordroDetDataSource = new List<ReceteDetModel>();
        /// <summary>
        /// Set only by the component reference capture in BuildRenderTree, which runs after the
        /// grid is rendered. Until then it is null, which is why DeleteBelgeDet uses Grid?.
        /// </summary>
        protected GridView Grid = null!;
        private string TextValue = "";
        /// <summary>
        /// Captured once when the component instance is constructed, not when the page is shown.
        /// </summary>
        private DateTime DateTimeValue = DateTime.Now;
        #endregion Colors, Props, Parameters

        #region Layout

        /// <summary>
        /// Sequence numbers passed to the builder must stay constant literals for each position so
        /// Blazor's diff can match elements and attributes between renders. Give a new element or
        /// attribute its own number rather than renumbering existing ones. The tree is an outer
        /// card div holding a row of inputs and a currency group, then an hr, then four nested divs
        /// around the grid. The five CloseElement calls at the end close those four divs and the
        /// card.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row mt-4 mx-2");

            // Only InfoTooltip and Label are passed to each of these inputs, so no value or change
            // callback is bound between them and fields of this class.
            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(4);
            builder.AddAttribute(5, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_kartturu"]);
            builder.AddAttribute(6, "Label", Localizer["kartturu"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(7);
            builder.AddAttribute(8, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_vadetarihi"]);
            builder.AddAttribute(9, "Label", Localizer["vadetarihi"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(10);
            builder.AddAttribute(11, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_tanzimtarihi"]);
            builder.AddAttribute(12, "Label", Localizer["tanzimtarihi"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(13);
            builder.AddAttribute(14, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_portfoyno"]);
            builder.AddAttribute(15, "Label", Localizer["portfoyno"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(16);
            builder.AddAttribute(17, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_odemeyeri"]);
            builder.AddAttribute(18, "Label", Localizer["odemeyeri"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(19);
            builder.AddAttribute(20, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_serino"]);
            builder.AddAttribute(21, "Label", Localizer["serino"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(22);
            builder.AddAttribute(23, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_borclusu"]);
            builder.AddAttribute(24, "Label", Localizer["borclusu"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(25);
            builder.AddAttribute(26, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_tcnosu"]);
            builder.AddAttribute(27, "Label", Localizer["tcnosu"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(28);
            builder.AddAttribute(29, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_verginosu"]);
            builder.AddAttribute(30, "Label", Localizer["verginosu"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(31);
            builder.AddAttribute(32, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_vergidairesi"]);
            builder.AddAttribute(33, "Label", Localizer["vergidairesi"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(34);
            builder.AddAttribute(35, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_kefil1"]);
            // The two guarantor inputs share one localized word, and the appended " 1" and " 2"
            // tell them apart on screen.
            builder.AddAttribute(36, "Label", Localizer["kefil"] + " 1");
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(37);
            builder.AddAttribute(38, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_kefil2"]);
            builder.AddAttribute(39, "Label", Localizer["kefil"] + " 2");
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(40);
            builder.AddAttribute(41, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_puladeti"]);
            builder.AddAttribute(42, "Label", Localizer["puladeti"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(43);
            builder.AddAttribute(44, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_kednibankahes"]);
            builder.AddAttribute(45, "Label", Localizer["kendibankahes"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(46);
            builder.AddAttribute(47, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_bankasi"]);
            builder.AddAttribute(48, "Label", Localizer["bankasi"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(49);
            builder.AddAttribute(50, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_subesi"]);
            builder.AddAttribute(51, "Label", Localizer["subesi"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(52);
            builder.AddAttribute(53, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_hesapnosu"]);
            builder.AddAttribute(54, "Label", Localizer["hesapnosu"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(55);
            builder.AddAttribute(56, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_ibannosu"]);
            builder.AddAttribute(57, "Label", Localizer["ibannosu"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(58);
            builder.AddAttribute(59, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_evrakturu"]);
            builder.AddAttribute(60, "Label", Localizer["evrakturu"]);
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(61);
            builder.AddAttribute(62, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_durumu"]);
            builder.AddAttribute(63, "Label", Localizer["durumu"]);
            builder.CloseComponent();

            // Groups the three currency inputs into one col-3 cell. Their Width classes (w-40,
            // w-30, w-30) add up to the full cell.
            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "col-3 align-items-center d-flex p-2 pe-0");

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(66);
            // The first two inputs get right padding pe-2 to space them apart; the last one passes
            // an empty class so no gap trails at the cell's edge.
            builder.AddAttribute(67, "DivCssClass", "pe-2");
            builder.AddAttribute(68, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_dovizcinsi"]);
            builder.AddAttribute(69, "Label", Localizer["dovizcinsi"]);
            builder.AddAttribute(70, "Width", "w-40");
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(71);
            builder.AddAttribute(72, "DivCssClass", "pe-2");
            builder.AddAttribute(73, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_dovizkuru"]);
            builder.AddAttribute(74, "Label", Localizer["dovizkuru"]);
            builder.AddAttribute(75, "Width", "w-30");
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<StokMamulResultModel>>(76);
            builder.AddAttribute(77, "DivCssClass", "");
            builder.AddAttribute(78, "InfoTooltip", Localizer["tooltip_finans_cari_ceksenetkartkayit_doviztutar"]);
            builder.AddAttribute(79, "Label", Localizer["doviztutar"]);
            builder.AddAttribute(80, "Width", "w-30");
            builder.CloseComponent();

            // The first close ends the col-3 currency group and the second ends the input row, so
            // the hr below is a direct child of the card.
            builder.CloseElement();
            builder.CloseElement();

            // Inserted as raw markup rather than an element, so it takes no attributes or
            // children.
            builder.AddMarkupContent(81, "<hr>");

            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(84, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(85, "div");
            builder.AddAttribute(86, "class", "w-100 overflow-hidden");
            builder.OpenElement(87, "div");
            builder.AddAttribute(88, "class", "row mx-0");
            builder.OpenElement(89, "div");
            builder.AddAttribute(90, "class", "col-12");

            builder.OpenComponent<GridView>(91);
            // The list is passed as object so it goes into the grid's Data parameter as this same
            // instance.
            builder.AddAttribute(92, "Data", (object)CekSenetBordroDetDataSource);
            builder.AddAttribute(93, "CustomCellColumns", true);
            builder.AddAttribute(94, "VirtualScrollingEnabled", true);
            builder.AddAttribute(95, "Pager", false);
            builder.AddAttribute(96, "style", "height: 50vh;");
            // Passing this as receiver makes Blazor re-render this component once the callback's
            // task completes, because ComponentBase handles events through IHandleEvent.
            builder.AddAttribute(97, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
            // A new row opens at the bottom of the grid and is edited inline in its row.
            // Grid_KeyUp relies on this when it calls StartEditNewRowAsync.
            builder.AddAttribute(98, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            builder.AddAttribute(99, "EditMode", GridEditMode.EditRow);
            // Columns are added in this order, and the first two are hidden (Visible false), so id
            // values stay in the column set without being shown.
            builder.AddAttribute(100, "Columns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<DxGridDataColumn>(101);
                columns.AddAttribute(102, "Caption", "@a_id");
                columns.AddAttribute(103, "FieldName", "id");
                columns.AddAttribute(104, "Width", "50");
                columns.AddAttribute(105, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(106);
                columns.AddAttribute(107, "Caption", "@Bordro Id");
                columns.AddAttribute(108, "FieldName", "id");
                columns.AddAttribute(109, "Width", "50");
                columns.AddAttribute(110, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(111);
                columns.AddAttribute(112, "Caption", Localizer["islemadi"]);
                columns.AddAttribute(113, "FieldName", "islemi");
                // Unlike the columns after it, this column sets only MinWidth and no "auto" Width.
                columns.AddAttribute(114, "MinWidth", 90);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(115);
                columns.AddAttribute(116, "Caption", Localizer["durumu"]);
                columns.AddAttribute(117, "FieldName", "durumu");
                columns.AddAttribute(118, "Width", "auto");
                columns.AddAttribute(119, "MinWidth", 90);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(120);
                columns.AddAttribute(121, "Caption", Localizer["bordrono"]);
                columns.AddAttribute(122, "FieldName", "bordro_numarasi");
                columns.AddAttribute(123, "Width", "auto");
                columns.AddAttribute(124, "MinWidth", 90);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(125);
                columns.AddAttribute(126, "Caption", Localizer["bordroturu"]);
                columns.AddAttribute(127, "FieldName", "bordro_adi");
                columns.AddAttribute(128, "Width", "auto");
                columns.AddAttribute(129, "MinWidth", 90);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(130);
                columns.AddAttribute(131, "Caption", Localizer["bordroaciklamasi"]);
                columns.AddAttribute(132, "FieldName", "bordro_aciklamasi");
                columns.AddAttribute(133, "Width", "auto");
                columns.AddAttribute(134, "MinWidth", 90);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(135);
                columns.AddAttribute(136, "Caption", Localizer["carikodu"]);
                columns.AddAttribute(137, "FieldName", "cari_kodu");
                columns.AddAttribute(138, "Width", "auto");
                columns.AddAttribute(139, "MinWidth", 90);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(140);
                columns.AddAttribute(141, "Caption", Localizer["cariadi"]);
                columns.AddAttribute(142, "FieldName", "cari_adi");
                columns.AddAttribute(143, "Width", "auto");
                columns.AddAttribute(144, "MinWidth", 90);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(145);
                columns.AddAttribute(146, "Caption", Localizer["ekleyenkullanici"]);
                columns.AddAttribute(147, "FieldName", "kayit_kullanici");
                columns.AddAttribute(148, "Width", "auto");
                columns.AddAttribute(149, "MinWidth", 90);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(150);
                columns.AddAttribute(151, "Caption", Localizer["eklemetarihi"]);
                columns.AddAttribute(152, "FieldName", "kayit_tarihi");
                columns.AddAttribute(153, "Width", "auto");
                columns.AddAttribute(154, "MinWidth", 90);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(155);
                columns.AddAttribute(156, "Caption", Localizer["bankakodu"]);
                columns.AddAttribute(157, "FieldName", "banka_kodu");
                columns.AddAttribute(158, "Width", "auto");
                columns.AddAttribute(159, "MinWidth", 90);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(160);
                columns.AddAttribute(161, "Caption", Localizer["bankaadi"]);
                columns.AddAttribute(162, "FieldName", "banka_adi");
                columns.AddAttribute(163, "Width", "auto");
                columns.AddAttribute(164, "MinWidth", 90);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(165);
                columns.AddAttribute(166, "Caption", Localizer["islemaciklamasi"]);
                columns.AddAttribute(167, "FieldName", "aciklama");
                columns.AddAttribute(168, "Width", "auto");
                columns.AddAttribute(169, "MinWidth", 90);
                columns.CloseComponent();
            }));
            // The same edit template is used for every data column. Whatever cell is edited, it
            // renders a DxTextBox over the edit model's stok_adi. The cast uses as, so any
            // EditModel that is not a ReceteDetModel gives null here.
            builder.AddAttribute(170, "DataColumnCellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)(context => editor =>
            {
                ReceteDetModel model = context.EditModel as ReceteDetModel;
                editor.OpenComponent<DxTextBox>(171);
                editor.AddAttribute(172, "Text", model.stok_adi);
                // Writes each typed value straight into the edit model. Grid_EditModelSaving then
                // receives that model through its event args when the row is saved.
                editor.AddAttribute(173, "TextChanged", EventCallback.Factory.Create<string>(this, value => model.stok_adi = value));
                // The expression gives the textbox the model property it edits, which Blazor forms
                // use to identify the field for validation.
                editor.AddAttribute(174, "TextExpression", (Expression<Func<string>>)(() => model.stok_adi));
                editor.CloseComponent();
            }));
            // Runs after the grid renders and stores its instance in Grid for the methods below.
            builder.AddComponentReferenceCapture(175, value => Grid = (GridView)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        #endregion Layout

        #region Initialize

        /// <summary>
        /// Backing field for FooterFragment. The tab layout reads it through the public property,
        /// while OnInitializedAsync assigns the field directly.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment { get; set; } = null!;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            set => _footerFragment = value;
            get => _footerFragment;
        }
        public bool FromPopup { get; set; } = false;

        /// <summary>
        /// The title and the footer fragment are assigned before the first await. They are
        /// therefore already in place while LoadGridData is still running, when ComponentBase
        /// renders once for the incomplete task.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            this.Title = Localizer["ceksenetkartikayit"];
            #region set footerFragment
            // The footer draws four tooltip buttons in one flex row. The first three are created
            // with Enabled false and get no Click handler; only the close button reacts to clicks.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                builder.OpenComponent<QuavinexTooltipButton>(19);
                builder.AddAttribute(20, "TooltipText", Localizer["bordroyuac"]);
                builder.AddAttribute(21, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(22, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddAttribute(23, "Enabled", false);
                builder.CloseComponent();
                builder.OpenComponent<QuavinexTooltipButton>(15);
                builder.AddAttribute(16, "TooltipText", Localizer["emniyetbilgisi"]);
                builder.AddAttribute(17, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(18, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddAttribute(23, "Enabled", false);
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(11);
                builder.AddAttribute(12, "TooltipText", Localizer["parcalitahsilat"]);
                builder.AddAttribute(13, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(14, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddAttribute(23, "Enabled", false);
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddAttribute(8, "TooltipText", Localizer["kapat"]);
                builder.AddAttribute(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(10, "IconCssClass", "fas fa-times fs-4");
                builder.AddAttribute(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // GetTabLayout can return null. In that case the click does nothing and the
                    // page stays open.
                    TabPageLayout tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    await tabLayout.ClosePage(this, true);
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
            #endregion set footerFragment

            await LoadGridData(); // Veri Grid'e yükle
        }
        /// <summary>
        /// Only forwards to the base class and adds no behaviour after render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
        }

        #endregion Initialize

        #region Methods
        /// <summary>
        /// Awaited by OnInitializedAsync. The body here adds nothing to
        /// CekSenetBordroDetDataSource, so the grid starts with the empty list unless a derived
        /// page overrides this method.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
        }

        /// <summary>
        /// Wired as the grid's EditModelSaving callback. As written it only awaits a 1 ms delay and
        /// leaves e untouched, so a derived page decides how the edited ReceteDetModel reaches the
        /// data source.
        /// </summary>
        protected virtual async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            await Task.Delay(1);
        }

        /// <summary>
        /// index is passed to the grid's GetDataItem to pick the row, and the matching object is
        /// removed from the bound list. If Grid is still null, the cast yields null and
        /// List.Remove(null) returns false with no change. The grid shows the removal on its next
        /// render.
        /// </summary>
        protected virtual void DeleteBelgeDet(int index)
        {
            this.CekSenetBordroDetDataSource.Remove((ReceteDetModel)Grid?.GetDataItem(index));
        }
        /// <summary>
        /// Returns an already completed task; a derived page can override it to carry out the save.
        /// </summary>
        protected virtual async Task ClickedSaveButton()
        {
            await Task.Delay(0);
        }
        #endregion Methods

        #region EventMethods
       
        /// <summary>
        /// Shift+Enter or Insert commits any pending edit, drops unsaved rows and opens a fresh new
        /// row at the bottom. BeginUpdate and EndUpdate bracket the steps so the grid updates once.
        /// The pending edit is saved first so the typed values go through EditModelSaving before
        /// rows with id 0 are cleared. Example: ids [5, 0, 7, 0] become [5, 7], and then a new edit
        /// row starts.
        /// </summary>
        protected virtual async Task Grid_KeyUp<TList>(KeyboardEventArgs e, List<TList> dataSource, GridView grid, string idPropertyName)
        {
            // Awaits a short delay before reading the key, so the handler always yields once
            // before doing its work.
            await Task.Delay(1);
            if ((e.Key == "Enter" && e.ShiftKey) || e.Key == "Insert")
            {
                if (grid != null)
                {
                    grid.BeginUpdate();
                    if (grid.IsEditingNewRow() || grid.IsEditing())
                    {
                        await grid.SaveChangesAsync();
                    }

                    // GetProperty matches a public instance property by exact, case-sensitive
                    // name. If nothing matches it returns null, and the removal step is skipped.
                    PropertyInfo idProperty = typeof(TList).GetProperty(idPropertyName);
                    if (idProperty != null)
                    {
                        // The cast unboxes the property value as int, so the named property must
                        // hold an int. ToArray snapshots the matches first, because removing from
                        // a List while enumerating it throws InvalidOperationException.
                        foreach (TList item in dataSource.Where(p1 => (int)idProperty.GetValue(p1) == 0).ToArray())
                        {
                            dataSource.Remove(item);
                        }
                    }
                    // Starts the new row after the cleanup, so the only row with id 0 left is the
                    // one now being edited.
                    await grid.StartEditNewRowAsync();
                    grid.EndUpdate();
                }
            }
        }

        #endregion EventMethods

        #region Dispose Pattern
        /// <summary>
        /// Meets the IDisposable contract for the tab host; this class holds no subscriptions or
        /// timers to release here.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
