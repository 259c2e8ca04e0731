/*
 * Builds this component's whole UI by hand in BuildRenderTree. An EditForm bound to editContext
 * wraps a loading panel that holds, in order, the header fields, five Bootstrap tab headers and
 * their panes, and the totals card. Two popups and nine referenced child components follow outside
 * the form. Nearly every control reads from the Siparis record and writes back to it through
 * EventCallbacks whose receiver is this component, so each change re-renders the page. Small
 * helpers such as AddInput, RenderOzelKod, RenderEvetHayirSecimi and RenderToplamSatiri put each
 * repeated block in its own region, so the block's sequence numbers restart at 0. Totals, document
 * numbers and grid editing are done by handlers such as ToplamHesapla and BelgeNoGetir, which are
 * only wired up here.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using QUAVINEXModels.Models.Api;
using Client.Components;
using Client.Components.General.Y_Grid;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.SatinAlma.Siparis
{
    public partial class VerilenSiparislerYeni
    {
        /// <summary>
        /// Wrapper class for single-row inputs. It is passed as DivCssClass to most pickers and
        /// text inputs in the tabs and to the fields of the document-creation popup.
        /// </summary>
        private const string SatirCssClass = "align-items-center d-flex p-2";
        /// <summary>
        /// Row and caption classes for every totals line except the grand total, which passes its
        /// own highlighted classes to RenderToplamSatiri.
        /// </summary>
        private const string ToplamSatiriCssClass = "d-flex align-items-center justify-content-between px-4 py-1 border-bottom";
        private const string ToplamBaslikCssClass = "text-muted fw-semibold fs-6";

        /// <summary>
        /// Sequence numbers here must stay constant for each source position, because Blazor's diff
        /// matches frames by them. They jump (7, 120, 174, 845, 963, 1020) to leave room for the
        /// helpers, whose frames sit inside regions. The four Render calls inside the panel give
        /// the visual order. The popups and referenced components are emitted after the form
        /// closes, so they sit outside the EditForm and don't receive its cascaded EditContext.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(0);
            // EditContext is supplied instead of Model, so validation state lives in the
            // editContext field. The formContext argument of ChildContent isn't used by the body.
            builder.AddComponentParameter(1, nameof(EditForm.EditContext), editContext);
            builder.AddComponentParameter(2, nameof(EditForm.ChildContent), (RenderFragment<EditContext>)(formContext => formBuilder =>
            {
                formBuilder.OpenComponent<LoadingPanelComponent>(3);
                // Two-way binding: when the panel changes its own visibility it reports it through
                // VisibleChanged. That writes LoadingPanelVisible back, so the next render passes
                // the same value instead of reverting it.
                formBuilder.AddComponentParameter(4, "Visible", LoadingPanelVisible);
                formBuilder.AddComponentParameter(5, "VisibleChanged", Callback<bool>(value => LoadingPanelVisible = value));
                formBuilder.AddComponentParameter(6, "ChildContent", (RenderFragment)(panelBuilder =>
                {
                    // All four sections are the panel's child content, so the loading overlay
                    // covers header, tabs and totals together.
                    RenderBelgeBasligi(panelBuilder);
                    RenderSekmeBasliklari(panelBuilder);
                    RenderSekmeIcerikleri(panelBuilder);
                    RenderToplamlar(panelBuilder);
                }));
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // Both popups are emitted on every render. They are shown and hidden through the
            // captured BelgeOlusturPopup and FaturaKapatPopup references, not by adding them
            // conditionally.
            RenderBelgeOlusturPopup(builder);
            RenderFaturaKapatPopup(builder);

            // Each call adds one component with no parameters and stores the instance in a field
            // once Blazor assigns the reference after rendering. These fields are null until the
            // first render has finished. Outer sequences step by 3 (1020, 1023, …) while each
            // region only uses 0 and 1.
            AddReferencedComponent<Client.Components.General.MessageBox>(builder, 1020, component => MessageBox = component);
            AddReferencedComponent<ToastProvider>(builder, 1023, component => Toast = component);
            AddReferencedComponent<Client.Pages.SatisDagitim.Components.KayitBilgisi>(builder, 1026, component => KayitBilgisi = component);
            AddReferencedComponent<Client.Pages.SatisDagitim.Teklifler.StokBazliFaturaList>(builder, 1029, component => StokBazliFaturaList = component);
            AddReferencedComponent<Client.Pages.SatisDagitim.Siparis.SiparisStokBazliList>(builder, 1032, component => SiparisStokBazliList = component);
            AddReferencedComponent<Client.Pages.SatisDagitim.Components.StokHareketKayitlariPopup>(builder, 1035, component => StokHareketKayitlariPopup = component);
            AddReferencedComponent<Client.Pages.SatisDagitim.Siparis.EkNotlar>(builder, 1038, component => EkNotlar = component);
            AddReferencedComponent<Client.Pages.SatisDagitim.Siparis.TeklifBagla>(builder, 1041, component => TeklifBagla = component);
            AddReferencedComponent<Client.Pages.SatisDagitim.Teklifler.RevizyonDialog>(builder, 1044, component => RevizyonDialog = component);
        }

        #region Belge Başlığı

        /// <summary>
        /// Renders the header card that is always visible: transaction and document numbers, then
        /// account and branch, then date and warehouse, then currency and rate, in four full-width
        /// columns. Each field turns read-only while BelgeKilit is true. The card, the row and the
        /// flex container opened here are closed by the three CloseElement calls at the end, so a
        /// new column needs its own open/close pair inside the flex container.
        /// </summary>
        private void RenderBelgeBasligi(RenderTreeBuilder builder)
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "card mb-2");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "row mt-4 mx-2");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "d-flex flex-column-fluid flex-md-nowrap flex-wrap gap-0 gap-md-5");

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "w-100");
            // Pressing F5 in the transaction-number box overwrites a_kod synchronously with what
            // ApiManager.GetFaturaKod returns for the current a_tur. This path doesn't go through
            // BelgeNoGetir.
            AddInput(builder, 15, InputGroupType.TransactionNo, Loc("islemno"), Loc("tooltip_satinalma_verilensiparis_islemno"),
                Siparis.a_kod, value => Siparis.a_kod = value, () => Siparis.a_kod,
                isReadOnly: BelgeKilit,
                shortcutKeys: new List<string> { "F5" },
                shortcutKeyPressed: e => Siparis.a_kod = ApiManager.GetFaturaKod(Api, Siparis.a_tur));
            // F5 here runs BelgeNoGetir, the same routine that runs after a branch or warehouse is
            // picked, so all three paths refresh the document number the same way.
            AddInput(builder, 26, InputGroupType.DocumentNo, Loc("belgeno"), Loc("tooltip_satinalma_verilensiparis_belgeno"),
                Siparis.a_bno, value => Siparis.a_bno = value, () => Siparis.a_bno,
                isReadOnly: BelgeKilit,
                shortcutKeys: new List<string> { "F5" },
                shortcutKeyPressed: e => BelgeNoGetir());
            builder.CloseElement();

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "w-100");
            // The account picker takes its rows from _cariDataSource and reports a choice twice:
            // Selecting goes to CariSelected, and SelectedItemChanged keeps SiparisCari in step. A
            // cleared selection becomes an empty CariModel, so this path never sets SiparisCari to
            // null.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput_1<CariModel, CariListModel, Client.Pages.FinansYonetimi.Cari.CariKart.Cari>>(39);
            builder.AddComponentParameter(40, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(41, "For", (Expression<Func<int?>>)(() => Siparis.a_cari_id));
            builder.AddComponentParameter(42, "IsReadOnly", BelgeKilit);
            builder.AddComponentParameter(43, "Label", Loc("cari"));
            builder.AddComponentParameter(44, "InfoTooltip", Loc("tooltip_satinalma_verilensiparis_cari"));
            builder.AddComponentParameter(45, "HeaderText", Loc("cari"));
            builder.AddComponentParameter(46, "NullText", Loc("cariseciniz"));
            builder.AddComponentParameter(47, "PopupModelIsTModel", false);
            builder.AddComponentParameter(48, "Selecting", Callback<SelectBoxSelectingEventArgs<CariModel>>(CariSelected));
            builder.AddComponentParameter(49, "SelectedItemChanged", Callback<CariModel>(e => SiparisCari = e ?? new CariModel()));
            builder.AddComponentParameter(50, "GridColumns", ModernSelectBoxGridColumns.Cari());
            builder.AddComponentParameter(51, "DevExtremeDataSource", _cariDataSource);
            builder.AddComponentParameter(52, "Value", Siparis.a_cari_id);
            builder.AddComponentParameter(53, "ValueChanged", Callback<int?>(value => Siparis.a_cari_id = value));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<SubeModel, Client.Pages.SistemAraclari.SubeListesi>>(55);
            builder.AddComponentParameter(56, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(57, "For", (Expression<Func<int?>>)(() => Siparis.a_sube_id));
            builder.AddComponentParameter(58, "IsReadOnly", BelgeKilit);
            builder.AddComponentParameter(59, "Label", Loc("islemsubesi"));
            builder.AddComponentParameter(60, "InfoTooltip", Loc("tooltip_satinalma_verilensiparis_islemsubesi"));
            builder.AddComponentParameter(61, "HeaderText", Loc("islemsubesi"));
            builder.AddComponentParameter(62, "NullText", Loc("subeseciniz"));
            // Order matters here. The branch id is written to Siparis before BelgeNoGetir runs, so
            // the number lookup sees the new branch. Clearing the selection leaves SiparisSube as
            // a fresh SubeModel but sets a_sube_id to null.
            builder.AddComponentParameter(63, "Selecting", Callback<SelectBoxSelectingEventArgs<SubeModel>>(sube =>
            {
                SiparisSube = sube.Model ?? new SubeModel();
                Siparis.a_sube_id = sube.Model?.id;
                BelgeNoGetir();
            }));
            builder.AddComponentParameter(64, "GridColumns", ModernSelectBoxGridColumns.Sube());
            builder.AddComponentParameter(65, "Value", Siparis.a_sube_id);
            builder.AddComponentParameter(66, "ValueChanged", Callback<int?>(value => Siparis.a_sube_id = value));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(68, "div");
            builder.AddAttribute(69, "class", "w-100");
            AddInput(builder, 70, InputGroupType.Date, Loc("belgetarihi"), Loc("tooltip_satinalma_verilensiparis_belgetarihi"),
                Siparis.a_tarih, value => Siparis.a_tarih = value, () => Siparis.a_tarih,
                isReadOnly: BelgeKilit, divCssClass: "align-items-center col-12 d-flex p-2");

            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<AmbarModel, Client.Pages.Stok.Depo.Depo>>(80);
            builder.AddComponentParameter(81, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(82, "For", (Expression<Func<int?>>)(() => Siparis.a_ambar_id));
            builder.AddComponentParameter(83, "IsReadOnly", BelgeKilit);
            builder.AddComponentParameter(84, "Label", Loc("depo"));
            builder.AddComponentParameter(85, "InfoTooltip", Loc("tooltip_satinalma_verilensiparis_depo"));
            builder.AddComponentParameter(86, "HeaderText", Loc("depo"));
            builder.AddComponentParameter(87, "NullText", Loc("deposeciniz"));
            // The warehouse box reports through both events: AmbarSelected handles
            // SelectedItemChanged and the lambda below handles Selecting.
            builder.AddComponentParameter(88, "SelectedItemChanged", Callback<AmbarModel>(AmbarSelected));
            // The id is read from SiparisAmbar after the null fallback. So unlike the branch
            // handler, clearing stores the id of a new AmbarModel rather than null. As with
            // branches, BelgeNoGetir runs only after the id is set.
            builder.AddComponentParameter(89, "Selecting", Callback<SelectBoxSelectingEventArgs<AmbarModel>>(ambar =>
            {
                SiparisAmbar = ambar.Model ?? new AmbarModel();
                Siparis.a_ambar_id = SiparisAmbar.id;
                BelgeNoGetir();
            }));
            builder.AddComponentParameter(90, "GridColumns", ModernSelectBoxGridColumns.Ambar());
            builder.AddComponentParameter(91, "DevExtremeDataSource", _ambarDataSource);
            builder.AddComponentParameter(92, "Value", Siparis.a_ambar_id);
            builder.AddComponentParameter(93, "ValueChanged", Callback<int?>(value => Siparis.a_ambar_id = value));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(95, "div");
            builder.AddAttribute(96, "class", "w-100");
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<DovizResultModel, Client.Pages.SistemAraclari.DovizTanimlari>>(97);
            builder.AddComponentParameter(98, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(99, "For", (Expression<Func<int?>>)(() => Siparis.a_did));
            builder.AddComponentParameter(100, "IsReadOnly", BelgeKilit);
            builder.AddComponentParameter(101, "Label", Loc("dovizturu"));
            builder.AddComponentParameter(102, "InfoTooltip", Loc("tooltip_satinalma_verilensiparis_dovizturu"));
            builder.AddComponentParameter(103, "HeaderText", Loc("dovizturu"));
            builder.AddComponentParameter(104, "NullText", Loc("dovizturu"));
            // Picking a currency copies its id into a_did and its mbsatis value into a_dkur.
            // Clearing sets Doviz, a_did and a_dkur all to null.
            builder.AddComponentParameter(105, "SelectedItemChanged", Callback<DovizResultModel>(e =>
            {
                Doviz = e;
                Siparis.a_did = e?.id;
                Siparis.a_dkur = e?.mbsatis;
            }));
            builder.AddComponentParameter(106, "GridColumns", ModernSelectBoxGridColumns.Doviz());
            builder.AddComponentParameter(107, "Value", Siparis.a_did);
            builder.AddComponentParameter(108, "ValueChanged", Callback<int?>(value => Siparis.a_did = value));
            builder.CloseComponent();

            // Editing the rate by hand writes a_dkur and then calls ToplamHesapla(null), so the
            // totals reflect the new rate in the same render. The box is locked while the document
            // is locked or while a_did is exactly 0. Rates show five decimal places.
            AddInput(builder, 110, InputGroupType.Decimal, Loc("dovizkuru"), Loc("tooltip_satinalma_verilensiparis_dovizkuru"),
                Siparis.a_dkur,
                value =>
                {
                    Siparis.a_dkur = value;
                    ToplamHesapla(null);
                },
                () => Siparis.a_dkur,
                isReadOnly: BelgeKilit || Siparis.a_did == 0,
                decimals: 5);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        #endregion

        #region Sekmeler

        /// <summary>
        /// Tab headers use Bootstrap's data-bs-toggle="tab", so tab switching happens in the
        /// browser and no tab index is kept in component state. Only the first header is rendered
        /// with the active class. That attribute value never changes between renders, so Blazor's
        /// diff doesn't touch it and leaves the classes Bootstrap set in place.
        /// </summary>
        private void RenderSekmeBasliklari(RenderTreeBuilder builder)
        {
            builder.OpenElement(120, "div");
            builder.AddAttribute(121, "class", "card mb-0");
            builder.OpenElement(122, "div");
            builder.AddAttribute(123, "class", "mb-0 d-flex align-items-center justify-content-between");
            builder.OpenElement(124, "ul");
            builder.AddAttribute(125, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");
            // Tab numbers 1 to 5 are checked against InvalidTabs to flag a header. Each GUID must
            // match the pane id given to RenderSekme, or the header opens nothing.
            RenderSekmeBasligi(builder, 126, 1, TabGuid_Siparis, "siparis", true);
            RenderSekmeBasligi(builder, 134, 2, TabGuid_Detay, "siparisdetaylari", false);
            RenderSekmeBasligi(builder, 142, 3, TabGuid_Cari, "sipariscari", false);
            RenderSekmeBasligi(builder, 150, 4, TabGuid_Sevkiyat, "odemesevkiyat", false);
            RenderSekmeBasligi(builder, 158, 5, TabGuid_BelgeBag, "baglibelgeler", false);
            builder.CloseElement();

            // Help icon that opens an external page in a new browser tab. Its tooltip text comes
            // from the localizer.
            builder.OpenElement(166, "a");
            builder.AddAttribute(167, "href", "https://videos.example/channel/yardim");
            builder.AddAttribute(168, "target", "_blank");
            builder.AddAttribute(169, "class", "me-5 text-muted text-hover-primary");
            builder.AddAttribute(170, "data-bs-toggle", "tooltip");
            builder.AddAttribute(171, "title", Loc("yardim"));
            builder.AddMarkupContent(172, "<i class=\"fas fa-circle-question fs-1\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one tab header in its own region. Example: sekmeNo 3 with 3 in InvalidTabs gives
        /// the li class "nav-item invalid-tab"; otherwise the class is "nav-item " with a trailing
        /// space. The anchor's href is "#" plus tabGuid, which is how Bootstrap finds the matching
        /// pane.
        /// </summary>
        private void RenderSekmeBasligi(RenderTreeBuilder builder, int sequence, int sekmeNo, string tabGuid, string captionKey, bool active)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item " + (InvalidTabs.Contains(sekmeNo) ? "invalid-tab" : ""));
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0" + (active ? " active" : ""));
            builder.AddAttribute(4, "data-bs-toggle", "tab");
            builder.AddAttribute(5, "href", "#" + tabGuid);
            builder.AddContent(6, Loc(captionKey));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// All five panes are rendered on every pass and only hidden by CSS. Every grid and input
        /// in them therefore exists in the tree and captures its reference even while its tab is
        /// closed. The fixed 38.7vh height with vertical scrolling keeps the layout steady when the
        /// user switches tabs.
        /// </summary>
        private void RenderSekmeIcerikleri(RenderTreeBuilder builder)
        {
            builder.OpenElement(174, "div");
            builder.AddAttribute(175, "class", "card mb-2 overflow-y-scroll");
            builder.AddAttribute(176, "style", "min-height: 38.7vh; height: 38.7vh;");
            // Key presses bubbling up from any pane go to HandleGridKeyDown. Whether the browser
            // default is cancelled depends on shouldPreventDefault as it stood at the last render,
            // not on each press, because Blazor sends that flag to the browser as a rendered
            // attribute.
            builder.AddAttribute(177, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleGridKeyDown));
            builder.AddEventPreventDefaultAttribute(178, "onkeydown", shouldPreventDefault);
            builder.OpenElement(179, "div");
            builder.AddAttribute(180, "class", "tab-content");
            // Pane sequences (181, 204, 475, 669, 732) are spaced apart. RenderSekme opens a
            // region at each one, and the content method passed in uses its own numbers inside it.
            RenderSekme(builder, 181, TabGuid_Siparis, true, RenderSiparisSekmesi);
            RenderSekme(builder, 204, TabGuid_Detay, false, RenderDetaySekmesi);
            RenderSekme(builder, 475, TabGuid_Cari, false, RenderCariSekmesi);
            RenderSekme(builder, 669, TabGuid_Sevkiyat, false, RenderSevkiyatSekmesi);
            RenderSekme(builder, 732, TabGuid_BelgeBag, false, RenderBagliBelgelerSekmesi);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps one tab body in pane and layout divs inside a region, so all five calls can reuse
        /// the inner numbers 0 to 11. The pane id must equal the header's href target. The active
        /// flag picks the classes for the pane shown first.
        /// </summary>
        private static void RenderSekme(RenderTreeBuilder builder, int sequence, string tabGuid, bool active, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", active ? "tab-pane fade show active" : "tab-pane fade");
            builder.AddAttribute(2, "id", tabGuid);
            builder.AddAttribute(3, "role", "tabpanel");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(6, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "w-100 overflow-hidden");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "row mx-0");
            builder.AddContent(11, content);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Line grid of the document, read-only while BelgeKilit is true. Saving an edited row goes
        /// to OnGridEditModelSaving, edit models pass through OnGridCustomizeEditModel, and
        /// right-clicks go to OnGridContextMenu. The instance is stored in SiparisGrid once
        /// rendered.
        /// </summary>
        private void RenderSiparisSekmesi(RenderTreeBuilder builder)
        {
            builder.OpenElement(192, "div");
            builder.AddAttribute(193, "class", "col-12");
            builder.OpenComponent<Client.Components.Grid.YGrid<AlinanSiparisDetayResultModel>>(194);
            builder.AddComponentParameter(195, "Config", FaturaGridConfig);
            builder.AddComponentParameter(196, "Columns", FaturaGridColumns);
            builder.AddComponentParameter(197, "DataSource", SiparisDetDataSource);
            builder.AddComponentParameter(198, "IsReadOnly", BelgeKilit);
            builder.AddComponentParameter(199, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, OnGridEditModelSaving));
            builder.AddComponentParameter(200, "CustomizeEditModel", Callback<GridCustomizeEditModelEventArgs>(OnGridCustomizeEditModel));
            builder.AddComponentParameter(201, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, OnGridContextMenu));
            builder.AddComponentReferenceCapture(202, value => SiparisGrid = (Client.Components.Grid.YGrid<AlinanSiparisDetayResultModel>)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Detail tab with three parts side by side. First a general-info section, then a column
        /// holding document type, dates and withholding, then a column with four special-code
        /// pickers. Each section is a QuavinexTreeContent that starts expanded.
        /// </summary>
        private void RenderDetaySekmesi(RenderTreeBuilder builder)
        {
            builder.OpenElement(215, "div");
            builder.AddAttribute(216, "class", "row mt-4 mx-2");
            builder.OpenElement(217, "div");
            builder.AddAttribute(218, "class", "d-flex gap-10 flex-column flex-md-row");

            builder.OpenComponent<QuavinexTreeContent>(219);
            builder.AddComponentParameter(220, "Title", Loc("genelbilgiler"));
            builder.AddComponentParameter(221, "TreeViewOpened", true);
            builder.AddComponentParameter(222, "ChildContent", (RenderFragment)RenderGenelBilgiler);
            builder.CloseComponent();

            builder.OpenElement(356, "div");
            builder.AddAttribute(357, "class", "column w-100 my-5");

            builder.OpenComponent<QuavinexTreeContent>(358);
            builder.AddComponentParameter(359, "Title", Loc("belgeturbilgisi"));
            builder.AddComponentParameter(360, "TreeViewOpened", true);
            builder.AddComponentParameter(361, "ChildContent", (RenderFragment)(treeBuilder =>
            {
                // Read-only caption built fresh on each render. Example: MaxId.Id 7, MaxId.Adi "A"
                // and a_id 42 give "7 - A (42)"; with a_id 0 the bracket part is left out. The
                // setter only changes this local copy, which is rebuilt on the next render, so
                // nothing here reaches Siparis.
                string ftur = MaxId.Id.ToString() + " - " + MaxId.Adi + (Siparis.a_id > 0 ? $" ({Siparis.a_id})" : "");
                AddInput(treeBuilder, 362, InputGroupType.Text, Loc("faturaturu"), Loc("tooltip_satinalma_verilensiparis_faturaturu"),
                    ftur, value => ftur = value, () => ftur,
                    isReadOnly: true, maxLength: 99);
            }));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTreeContent>(372);
            builder.AddComponentParameter(373, "Title", Loc("tarihbilgileri"));
            builder.AddComponentParameter(374, "TreeViewOpened", true);
            builder.AddComponentParameter(375, "ChildContent", (RenderFragment)(treeBuilder =>
            {
                AddInput(treeBuilder, 376, InputGroupType.Date, Loc("vadetarihi"), Loc("tooltip_satinalma_verilensiparis_vadetarihi"),
                    Siparis.a_vadetarihi, value => Siparis.a_vadetarihi = value, () => Siparis.a_vadetarihi,
                    isReadOnly: BelgeKilit);
                AddInput(treeBuilder, 385, InputGroupType.Date, Loc("teslimtarihi"), Loc("tooltip_satinalma_verilensiparis_teslimtarihi"),
                    Siparis.a_teslim, value => Siparis.a_teslim = value, () => Siparis.a_teslim,
                    isReadOnly: BelgeKilit);
            }));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTreeContent>(394);
            builder.AddComponentParameter(395, "Title", Loc("tevkifatbilgileri"));
            builder.AddComponentParameter(396, "TreeViewOpened", true);
            builder.AddComponentParameter(397, "ChildContent", (RenderFragment)(treeBuilder =>
            {
                treeBuilder.OpenComponent<ComboBoxInput<TevkifatModel, TevkifatModel>>(398);
                treeBuilder.AddComponentParameter(399, "InfoTooltip", Loc("tooltip_satisdagitim_alinansiparisleryeni_tevkifat"));
                treeBuilder.AddComponentParameter(400, "Label", Loc("tevkifat"));
                treeBuilder.AddComponentParameter(401, "AllowNull", false);
                treeBuilder.AddComponentParameter(402, "ReadOnly", BelgeKilit);
                treeBuilder.AddComponentParameter(403, "TextFieldName", "aciklama");
                treeBuilder.AddComponentParameter(404, "Data", TevkifatList);
                treeBuilder.AddComponentParameter(405, "Value", Tevkifat);
                // Tevkifat is assigned before the await, so MasterTevkifatSelected already sees
                // the new value when it runs. The callback's receiver makes the page re-render
                // after the task completes.
                treeBuilder.AddComponentParameter(406, "ValueChanged", EventCallback.Factory.Create<TevkifatModel>(this, async value =>
                {
                    Tevkifat = value;
                    await MasterTevkifatSelected();
                }));
                treeBuilder.AddComponentParameter(407, "ValueExpression", (Expression<Func<TevkifatModel>>)(() => Tevkifat));
                treeBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(409, "div");
            builder.AddAttribute(410, "class", "column w-100 my-5");
            builder.OpenComponent<QuavinexTreeContent>(411);
            builder.AddComponentParameter(412, "Title", Loc("ozelkodbilgisi"));
            builder.AddComponentParameter(413, "TreeViewOpened", true);
            builder.AddComponentParameter(414, "ChildContent", (RenderFragment)(treeBuilder =>
            {
                // Each special code gets a 15-number sequence slot and its own tur value.
                // RenderOzelKod passes tur both to the picker page and to
                // SelectBox_GetOzelKodList.
                RenderOzelKod(treeBuilder, 415, 36, 1, Siparis.ozelkod1, value => Siparis.ozelkod1 = value, () => Siparis.ozelkod1);
                RenderOzelKod(treeBuilder, 430, 37, 2, Siparis.ozelkod2, value => Siparis.ozelkod2 = value, () => Siparis.ozelkod2);
                RenderOzelKod(treeBuilder, 445, 38, 3, Siparis.ozelkod3, value => Siparis.ozelkod3 = value, () => Siparis.ozelkod3);
                RenderOzelKod(treeBuilder, 460, 39, 4, Siparis.ozelkod4, value => Siparis.ozelkod4 = value, () => Siparis.ozelkod4);
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Left section of the detail tab: staff, reference number, note, two E/H flags, contact
        /// type, shipping address, reservation warehouse, price list and project. As in the header,
        /// each control is disabled or read-only while BelgeKilit is true.
        /// </summary>
        private void RenderGenelBilgiler(RenderTreeBuilder builder)
        {
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<PersonelModel, Client.Pages.FinansYonetimi.Personel.PersonelAra>>(223);
            builder.AddComponentParameter(224, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(225, "IsReadOnly", BelgeKilit);
            builder.AddComponentParameter(226, "Label", Loc("personel"));
            builder.AddComponentParameter(227, "InfoTooltip", Loc("tooltip_satinalma_verilensiparis_personeş"));
            builder.AddComponentParameter(228, "HeaderText", Loc("personelsecimi"));
            builder.AddComponentParameter(229, "NullText", Loc("personelseciniz"));
            builder.AddComponentParameter(230, "DivCssClass", SatirCssClass);
            builder.AddComponentParameter(231, "For", (Expression<Func<int?>>)(() => Siparis.a_personel));
            builder.AddComponentParameter(232, "GridColumns", ModernSelectBoxGridColumns.Personel());
            builder.AddComponentParameter(233, "DevExtremeDataSource", _personelDataSource);
            // Stores the picked PersonelModel in Personel and copies its a_id into a_personel.
            // Clearing sets both to null.
            builder.AddComponentParameter(234, "SelectedItemChanged", Callback<PersonelModel>(e =>
            {
                Personel = e;
                Siparis.a_personel = e?.a_id;
            }));
            builder.AddComponentParameter(235, "Value", Siparis.a_personel);
            builder.AddComponentParameter(236, "ValueChanged", Callback<int?>(value => Siparis.a_personel = value));
            builder.CloseComponent();

            // Reference number is free text of up to 50 characters, stored in a_msipno.
            AddInput(builder, 238, InputGroupType.Text, Loc("referanssiparisno"), Loc("tooltip_satinalma_verilensiparis_referanssiparisno"),
                Siparis.a_msipno, value => Siparis.a_msipno = value, () => Siparis.a_msipno,
                isReadOnly: BelgeKilit, maxLength: 50);

            builder.OpenElement(248, "div");
            builder.AddAttribute(249, "class", "align-items-center d-flex form-floating pb-2 w-100");
            builder.OpenComponent<QUAVINEXMemo>(250);
            builder.AddComponentParameter(251, "ReadOnly", BelgeKilit);
            builder.AddComponentParameter(252, "CssClass", "w-100 form-control h-100");
            builder.AddComponentParameter(253, "TextAreaCssClass", "hover-scroll-y");
            builder.AddComponentParameter(254, "ResizeMode", MemoResizeMode.Disabled);
            builder.AddComponentParameter(255, "Rows", 5);
            builder.AddComponentParameter(256, "Label", Loc("aciklama"));
            builder.AddComponentParameter(257, "InfoTooltip", Loc("tooltip_satinalma_verilensiparis_aciklama"));
            // The memo binds Text, TextChanged and TextExpression to a_ack, the same three-part
            // pattern the inputs use for Value.
            builder.AddComponentParameter(258, "Text", Siparis.a_ack);
            builder.AddComponentParameter(259, "TextChanged", Callback<string>(value => Siparis.a_ack = value));
            builder.AddComponentParameter(260, "TextExpression", (Expression<Func<string>>)(() => Siparis.a_ack));
            builder.CloseComponent();
            builder.CloseElement();

            // Both flags store a single letter, "E" or "H", in Siparis through
            // RenderEvetHayirSecimi.
            RenderEvetHayirSecimi(builder, 262, "tooltip_satinalma_verilensiparis_cariyeyansit", "cariyeyansit",
                Siparis.a_cyansit, value => Siparis.a_cyansit = value, () => Siparis.a_cyansit);
            RenderEvetHayirSecimi(builder, 274, "tooltip_satinalma_verilensiparis_stokrezerve", "stokrezerve",
                Siparis.a_syansit, value => Siparis.a_syansit = value, () => Siparis.a_syansit);

            builder.OpenComponent<ComboBoxInput<SipAlturModel, int>>(286);
            builder.AddComponentParameter(287, "InfoTooltip", Loc("tooltip_satinalma_verilensiparis_iletisimturu"));
            builder.AddComponentParameter(288, "Label", Loc("iletisimturu"));
            builder.AddComponentParameter(289, "AllowSearch", false);
            // Options are loaded on demand through GetIletisimTurList; the combo box's
            // cancellation token isn't passed on. The chosen id is written to Siparis._sipaltur.
            builder.AddComponentParameter(290, "DataAsync", (Func<CancellationToken, Task<IEnumerable<SipAlturModel>>>)(async token => await GetIletisimTurList()));
            builder.AddComponentParameter(291, "TextFieldName", "adi");
            builder.AddComponentParameter(292, "ValueFieldName", "id");
            builder.AddComponentParameter(293, "Enabled", !BelgeKilit);
            builder.AddComponentParameter(294, "Value", Siparis._sipaltur);
            builder.AddComponentParameter(295, "ValueChanged", Callback<int>(value => Siparis._sipaltur = value));
            builder.AddComponentParameter(296, "ValueExpression", (Expression<Func<int>>)(() => Siparis._sipaltur));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariAdresModel, Client.Pages.FinansYonetimi.Cari.CariSevkAdresi>>(298);
            builder.AddComponentParameter(299, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            // The picker page receives the current account id under "cariid". Address rows come
            // from GetCariAdresList, and a stored value is turned back into a row through
            // GetCariAdres.
            builder.AddComponentParameter(300, "PageParameters", new (string, object)[] { ("cariid", SiparisCari.id) });
            builder.AddComponentParameter(301, "IsReadOnly", SiparisCari == null || BelgeKilit);
            builder.AddComponentParameter(302, "Label", Loc("sevkadres"));
            builder.AddComponentParameter(303, "InfoTooltip", Loc("tooltip_satinalma_verilensiparis_sevkadres"));
            builder.AddComponentParameter(304, "HeaderText", Loc("sevkadresisecimi"));
            builder.AddComponentParameter(305, "NullText", Loc("sevkadresiseciniz"));
            builder.AddComponentParameter(306, "DivCssClass", SatirCssClass);
            builder.AddComponentParameter(307, "For", (Expression<Func<int?>>)(() => Siparis.a_adresid));
            builder.AddComponentParameter(308, "CustomDataSource", new Func<List<CariAdresModel>>(GetCariAdresList));
            builder.AddComponentParameter(309, "CustomGetItem", new Func<int, CariAdresModel>(GetCariAdres));
            builder.AddComponentParameter(310, "GridColumns", ModernSelectBoxGridColumns.CariAdres());
            // The value stored in a_adresid is the address's a_sira. Clearing sets both a_adresid
            // and CariAdres to null.
            builder.AddComponentParameter(311, "SelectedItemChanged", Callback<CariAdresModel>(e =>
            {
                CariAdres = e;
                Siparis.a_adresid = e?.a_sira;
            }));
            builder.AddComponentParameter(312, "Value", Siparis.a_adresid);
            builder.AddComponentParameter(313, "ValueChanged", Callback<int?>(value => Siparis.a_adresid = value));
            builder.CloseComponent();

            // Second warehouse picker, bound to a_cambar_id rather than a_ambar_id. It shares
            // _ambarDataSource with the header picker but has no selection handler, so it never
            // triggers BelgeNoGetir.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<AmbarModel, Client.Pages.Stok.Depo.Depo>>(315);
            builder.AddComponentParameter(316, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(317, "For", (Expression<Func<int?>>)(() => Siparis.a_cambar_id));
            builder.AddComponentParameter(318, "IsReadOnly", BelgeKilit);
            builder.AddComponentParameter(319, "Label", Loc("depo"));
            builder.AddComponentParameter(320, "InfoTooltip", Loc("tooltip_satinalma_verilensiparis_rezcikdepo"));
            builder.AddComponentParameter(321, "HeaderText", Loc("depo"));
            builder.AddComponentParameter(322, "NullText", Loc("rezcikdepo"));
            builder.AddComponentParameter(323, "DivCssClass", "align-items-center col-12 d-flex p-2");
            builder.AddComponentParameter(324, "GridColumns", ModernSelectBoxGridColumns.Ambar());
            builder.AddComponentParameter(325, "DevExtremeDataSource", _ambarDataSource);
            builder.AddComponentParameter(326, "Value", Siparis.a_cambar_id);
            builder.AddComponentParameter(327, "ValueChanged", Callback<int?>(value => Siparis.a_cambar_id = value));
            builder.CloseComponent();

            // Price-list picker without a page popup or data-source parameter. A selection is also
            // handed to FiyatListesiChanged, besides the plain a_fl_id binding.
            builder.OpenComponent<QuavinexModernSelectBoxInput<FListemModel>>(329);
            builder.AddComponentParameter(330, "For", (Expression<Func<int?>>)(() => Siparis.a_fl_id));
            builder.AddComponentParameter(331, "IsReadOnly", BelgeKilit);
            builder.AddComponentParameter(332, "Label", Loc("fiyatlistesi"));
            builder.AddComponentParameter(333, "InfoTooltip", Loc("tooltip_satinalma_verilensiparis_fiyatlistesi"));
            builder.AddComponentParameter(334, "HeaderText", Loc("fiyatlistesi"));
            builder.AddComponentParameter(335, "NullText", Loc("fiyatlistesi"));
            builder.AddComponentParameter(336, "DivCssClass", SatirCssClass);
            builder.AddComponentParameter(337, "GridColumns", ModernSelectBoxGridColumns.FiyatListesi());
            builder.AddComponentParameter(338, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<FListemModel>>(this, FiyatListesiChanged));
            builder.AddComponentParameter(339, "Value", Siparis.a_fl_id);
            builder.AddComponentParameter(340, "ValueChanged", Callback<int?>(value => Siparis.a_fl_id = value));
            builder.CloseComponent();

            // Project selection also goes to MasterProjeChanged, besides the plain a_proje
            // binding.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<ProjeModel, Client.Pages.ProjeYonetimi.List>>(342);
            builder.AddComponentParameter(343, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(344, "IsReadOnly", BelgeKilit);
            builder.AddComponentParameter(345, "Label", Loc("proje"));
            builder.AddComponentParameter(346, "InfoTooltip", Loc("tooltip_satisdagitim_alinansiparisleryeni_proje"));
            builder.AddComponentParameter(347, "HeaderText", Loc("projesecimi"));
            builder.AddComponentParameter(348, "NullText", Loc("projeseciniz"));
            builder.AddComponentParameter(349, "DivCssClass", SatirCssClass);
            builder.AddComponentParameter(350, "For", (Expression<Func<int?>>)(() => Siparis.a_proje));
            builder.AddComponentParameter(351, "GridColumns", ModernSelectBoxGridColumns.Proje());
            builder.AddComponentParameter(352, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<ProjeModel>>(this, MasterProjeChanged));
            builder.AddComponentParameter(353, "Value", Siparis.a_proje);
            builder.AddComponentParameter(354, "ValueChanged", Callback<int?>(value => Siparis.a_proje = value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders one special-code picker in a region. Example: no 2 with tur 37 gives the label
        /// Loc("ozelkod") plus " 2", the tooltip key ending in "ozelkod2", and list rows from
        /// SelectBox_GetOzelKodList(37). The lambda captures tur for each call, so each picker
        /// keeps its own list.
        /// </summary>
        private void RenderOzelKod(RenderTreeBuilder builder, int sequence, int tur, int no, int? value, Action<int?> setValue, Expression<Func<int?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<GruplarModel, Client.Pages.SistemAraclari.OzelKodTanimlari>>(0);
            builder.AddComponentParameter(1, "PageParameters", new (string, object)[] { ("tur", tur) });
            builder.AddComponentParameter(2, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(3, "IsReadOnly", BelgeKilit);
            builder.AddComponentParameter(4, "Label", Loc("ozelkod") + " " + no);
            builder.AddComponentParameter(5, "InfoTooltip", Loc("tooltip_satinalma_verilensiparis_ozelkod" + no));
            builder.AddComponentParameter(6, "HeaderText", Loc("ozelkodsecimi"));
            builder.AddComponentParameter(7, "NullText", Loc("ozelkodseciniz"));
            builder.AddComponentParameter(8, "DivCssClass", SatirCssClass);
            builder.AddComponentParameter(9, "For", valueExpression);
            builder.AddComponentParameter(10, "GridColumns", ModernSelectBoxGridColumns.OzelKod());
            builder.AddComponentParameter(11, "CustomDataSource", new Func<List<GruplarModel>>(() => SelectBox_GetOzelKodList(tur)));
            builder.AddComponentParameter(12, "Value", value);
            // Callback(setValue) infers int? from the Action. value, setValue and valueExpression
            // must all point at the same Siparis property for the binding to stay consistent.
            builder.AddComponentParameter(13, "ValueChanged", Callback(setValue));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a yes/no combo box whose stored values are the keys "E" and "H". The texts shown
        /// come straight from the dictionary, not from the localizer.
        /// </summary>
        private void RenderEvetHayirSecimi(RenderTreeBuilder builder, int sequence, string tooltipKey, string labelKey, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<ComboBoxInput<KeyValuePair<string, string>, string>>(0);
            builder.AddComponentParameter(1, "InfoTooltip", Loc(tooltipKey));
            builder.AddComponentParameter(2, "Label", Loc(labelKey));
            builder.AddComponentParameter(3, "AllowSearch", false);
            // A new dictionary is built on each render. The combo box receives KeyValuePair items,
            // so TextFieldName and ValueFieldName name the pair's Value and Key properties.
            builder.AddComponentParameter(4, "Data", new Dictionary<string, string> { { "E", "Evet" }, { "H", "Hayır" } });
            builder.AddComponentParameter(5, "TextFieldName", "Value");
            builder.AddComponentParameter(6, "ValueFieldName", "Key");
            builder.AddComponentParameter(7, "Enabled", !BelgeKilit);
            builder.AddComponentParameter(8, "Value", value);
            builder.AddComponentParameter(9, "ValueChanged", Callback(setValue));
            builder.AddComponentParameter(10, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Account tab with two sections side by side: billing data in the a_f fields and shipping
        /// data in the a_s fields. Both are plain strings on Siparis and are locked with
        /// BelgeKilit.
        /// </summary>
        private void RenderCariSekmesi(RenderTreeBuilder builder)
        {
            builder.OpenElement(486, "div");
            builder.AddAttribute(487, "class", "row mt-4 mx-2");
            builder.OpenElement(488, "div");
            builder.AddAttribute(489, "class", "d-flex flex-row-fluid gap-10");

            builder.OpenComponent<QuavinexTreeContent>(490);
            builder.AddComponentParameter(491, "Title", Loc("faturabilgileri"));
            builder.AddComponentParameter(492, "TreeViewOpened", true);
            builder.AddComponentParameter(493, "ChildContent", (RenderFragment)(treeBuilder =>
            {
                AddInput(treeBuilder, 494, InputGroupType.Text, Loc("cariadi"), Loc("tooltip_satinalma_verilensiparis_cariadi"),
                    Siparis.a_fcari, value => Siparis.a_fcari = value, () => Siparis.a_fcari,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 505, InputGroupType.Text, Loc("adres") + " 1", Loc("tooltip_satinalma_verilensiparis_adres1"),
                    Siparis.a_fadres1, value => Siparis.a_fadres1 = value, () => Siparis.a_fadres1,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 516, InputGroupType.Text, Loc("adres") + " 2", Loc("tooltip_satinalma_verilensiparis_adres2"),
                    Siparis.a_fadres2, value => Siparis.a_fadres2 = value, () => Siparis.a_fadres2,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 527, InputGroupType.Text, Loc("il"), Loc("tooltip_satinalma_verilensiparis_il"),
                    Siparis.a_fsehir, value => Siparis.a_fsehir = value, () => Siparis.a_fsehir,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 538, InputGroupType.Text, Loc("ilce"), Loc("tooltip_satinalma_verilensiparis_ilce"),
                    Siparis.a_filce, value => Siparis.a_filce = value, () => Siparis.a_filce,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 549, InputGroupType.Text, Loc("eposta"), Loc("tooltip_satinalma_verilensiparis_eposta"),
                    Siparis.a_femail, value => Siparis.a_femail = value, () => Siparis.a_femail,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                // Postal code has its own input type and a 50-character limit; the other fields in
                // this section allow 99.
                AddInput(treeBuilder, 560, InputGroupType.PostalCode, Loc("postakodu"), Loc("tooltip_satinalma_verilensiparis_postakodu"),
                    Siparis.a_fpkod, value => Siparis.a_fpkod = value, () => Siparis.a_fpkod,
                    isReadOnly: BelgeKilit, maxLength: 50, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 571, InputGroupType.Phone, Loc("telefon"), Loc("tooltip_satinalma_verilensiparis_telefon"),
                    Siparis.a_ftel, value => Siparis.a_ftel = value, () => Siparis.a_ftel,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 582, InputGroupType.TaxNumber, Loc("vergino"), Loc("tooltip_satinalma_verilensiparis_vergino"),
                    Siparis.a_fvno, value => Siparis.a_fvno = value, () => Siparis.a_fvno,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 593, InputGroupType.Text, Loc("vergidairesi"), Loc("tooltip_satinalma_verilensiparis_vergidairesi"),
                    Siparis.a_fvda, value => Siparis.a_fvda = value, () => Siparis.a_fvda,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
            }));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTreeContent>(604);
            builder.AddComponentParameter(605, "Title", Loc("sevkiyatbilgileri"));
            builder.AddComponentParameter(606, "TreeViewOpened", true);
            builder.AddComponentParameter(607, "ChildContent", (RenderFragment)(treeBuilder =>
            {
                // The shipping section reuses the account-name label and tooltip but binds a_scari
                // instead of a_fcari.
                AddInput(treeBuilder, 608, InputGroupType.Text, Loc("cariadi"), Loc("tooltip_satinalma_verilensiparis_cariadi"),
                    Siparis.a_scari, value => Siparis.a_scari = value, () => Siparis.a_scari,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 619, InputGroupType.Text, Loc("sevkadres") + " 1", Loc("tooltip_satinalma_verilensiparis_sevkadresi1"),
                    Siparis.a_sadres1, value => Siparis.a_sadres1 = value, () => Siparis.a_sadres1,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 630, InputGroupType.Text, Loc("sevkadres") + " 2", Loc("tooltip_satinalma_verilensiparis_sevkadres2"),
                    Siparis.a_sadres2, value => Siparis.a_sadres2 = value, () => Siparis.a_sadres2,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 641, InputGroupType.Text, Loc("vergino"), Loc("tooltip_satinalma_verilensiparis_vergino"),
                    Siparis.a_svno, value => Siparis.a_svno = value, () => Siparis.a_svno,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 652, InputGroupType.Text, Loc("vergidairesi"), Loc("tooltip_satinalma_verilensiparis_vergidairesi"),
                    Siparis.a_svda, value => Siparis.a_svda = value, () => Siparis.a_svda,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);

                // Button that runs CariBilgisiDoldur. It floats right under the shipping fields
                // and is disabled while the document is locked.
                treeBuilder.OpenComponent<QuavinexTooltipButton>(663);
                treeBuilder.AddComponentParameter(664, "Text", Loc("caridenal"));
                treeBuilder.AddComponentParameter(665, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, CariBilgisiDoldur));
                treeBuilder.AddComponentParameter(666, "CssClass", "float-end");
                treeBuilder.AddComponentParameter(667, "Enabled", !BelgeKilit);
                treeBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Payment and shipment tab: four free-text fields (a_is_odesek, a_is_sevsek, a_is_ambsek,
        /// a_is_naksek), each up to 99 characters and locked with BelgeKilit.
        /// </summary>
        private void RenderSevkiyatSekmesi(RenderTreeBuilder builder)
        {
            builder.OpenElement(680, "div");
            builder.AddAttribute(681, "class", "row mt-4 mx-2");
            builder.OpenElement(682, "div");
            builder.AddAttribute(683, "class", "d-flex flex-row-fluid gap-10");

            builder.OpenComponent<QuavinexTreeContent>(684);
            builder.AddComponentParameter(685, "Title", Loc("odemesevkiyatbilgileri"));
            builder.AddComponentParameter(686, "TreeViewOpened", true);
            builder.AddComponentParameter(687, "ChildContent", (RenderFragment)(treeBuilder =>
            {
                AddInput(treeBuilder, 688, InputGroupType.Text, Loc("odemesekli"), Loc("tooltip_satinalma_verilensiparis_odemesekli"),
                    Siparis.a_is_odesek, value => Siparis.a_is_odesek = value, () => Siparis.a_is_odesek,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 699, InputGroupType.Text, Loc("sevkiyatveteslim"), Loc("tooltip_satinalma_verilensiparis_sevkiyatveteslim"),
                    Siparis.a_is_sevsek, value => Siparis.a_is_sevsek = value, () => Siparis.a_is_sevsek,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 710, InputGroupType.Text, Loc("ambalaj"), Loc("tooltip_satinalma_verilensiparis_ambalaj"),
                    Siparis.a_is_ambsek, value => Siparis.a_is_ambsek = value, () => Siparis.a_is_ambsek,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
                AddInput(treeBuilder, 721, InputGroupType.Text, Loc("nakliye"), Loc("tooltip_satinalma_verilensiparis_nakliye"),
                    Siparis.a_is_naksek, value => Siparis.a_is_naksek = value, () => Siparis.a_is_naksek,
                    isReadOnly: BelgeKilit, maxLength: 99, divCssClass: SatirCssClass);
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Linked-documents tab: a grid over SiparisBagliBelgeler that shows every row through
        /// virtual scrolling, with paging and sorting turned off. Double-clicking a row and the row
        /// menu's single item both call BagliBelgeGrid_ContextMenu_BelgeyeGitClick with the row's
        /// visible index, so the two paths behave the same.
        /// </summary>
        private void RenderBagliBelgelerSekmesi(RenderTreeBuilder builder)
        {
            builder.OpenElement(743, "div");
            builder.AddAttribute(744, "class", "col-12");
            builder.OpenComponent<GridView>(745);
            builder.AddComponentParameter(746, "Data", (object)SiparisBagliBelgeler);
            builder.AddComponentParameter(747, "style", "height: 45vh;");
            builder.AddComponentParameter(748, "TextWrapEnabled", false);
            builder.AddComponentParameter(749, "Pager", false);
            builder.AddComponentParameter(750, "ShowAllRows", true);
            builder.AddComponentParameter(751, "AllowSort", false);
            builder.AddComponentParameter(752, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(753, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(754, "ShowRowContextMenu", true);
            builder.AddComponentParameter(755, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, e => BagliBelgeGrid_ContextMenu_BelgeyeGitClick(e.VisibleIndex)));
            builder.AddComponentParameter(756, "RowContextMenuItemTemplate", (RenderFragment<RowContextMenuItemTemplateContext>)(context => menuBuilder =>
            {
                menuBuilder.OpenComponent<QuavinexRowContextMenuItem>(757);
                menuBuilder.AddComponentParameter(758, "Text", Loc("belgeyiac"));
                menuBuilder.AddComponentParameter(759, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, e => BagliBelgeGrid_ContextMenu_BelgeyeGitClick(context.VisibleIndex)));
                menuBuilder.CloseComponent();
            }));
            builder.AddComponentParameter(760, "Columns", (RenderFragment)(columnBuilder =>
            {
                columnBuilder.OpenComponent<DxGridCommandColumn>(761);
                columnBuilder.AddComponentParameter(762, "Width", "65px");
                columnBuilder.AddComponentParameter(763, "ShowInColumnChooser", false);
                // The command column header holds the grid's add action: a plus icon that calls
                // BelgeOlusturPopup1Ac. BelgeOnay changes only the icon's colour and cursor; the
                // click handler is bound in both states.
                columnBuilder.AddComponentParameter(764, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => headerBuilder =>
                {
                    headerBuilder.OpenElement(765, "a");
                    headerBuilder.AddAttribute(766, "style", "text-decoration: none;");
                    headerBuilder.AddAttribute(767, "class", BelgeOnay ? "cursor-pointer" : "");
                    headerBuilder.AddAttribute(768, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => BelgeOlusturPopup1Ac()));
                    headerBuilder.OpenElement(769, "i");
                    headerBuilder.AddAttribute(770, "class", (BelgeOnay ? "text-primary" : "text-muted") + " fas fa-plus user-select-none fs-2");
                    headerBuilder.CloseElement();
                    headerBuilder.CloseElement();
                }));
                // Empty cell template keeps the command column blank on data rows, so no per-row
                // buttons appear.
                columnBuilder.AddComponentParameter(771, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cellBuilder => { }));
                columnBuilder.CloseComponent();

                // Id, type, row number, date and stock id are loaded as hidden columns; the rest
                // are shown. Outer sequences step by 6 or 7, while each region keeps its own
                // numbers within 0 to 5.
                AddBagliBelgeKolonu(columnBuilder, 773, "id", "belge_id", false);
                AddBagliBelgeKolonu(columnBuilder, 780, "tur", "belge_tur", false);
                AddBagliBelgeKolonu(columnBuilder, 787, "sira", "sira", false);
                AddBagliBelgeKolonu(columnBuilder, 794, "stokadi", "stok_adi");
                AddBagliBelgeKolonu(columnBuilder, 800, "islemno", "islem_no");
                AddBagliBelgeKolonu(columnBuilder, 806, "belgeno", "belge_no");
                AddBagliBelgeKolonu(columnBuilder, 812, "tarih", "tarih", false);
                AddBagliBelgeKolonu(columnBuilder, 819, "evrakadi", "evrak_adi");
                AddBagliBelgeKolonu(columnBuilder, 825, "miktar", "miktar");
                AddBagliBelgeKolonu(columnBuilder, 831, "kalanmiktar", "siparis_satir_kalan_miktar");
                AddBagliBelgeKolonu(columnBuilder, 837, "stokid", "stok_id", false);
            }));
            // The grid instance is stored in BagliBelgeGrid once it has rendered.
            builder.AddComponentReferenceCapture(843, value => BagliBelgeGrid = (GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Visible is sent only when false, so visible columns keep the grid's default. Its fixed
        /// number 5 keeps the diff stable whether or not the line is emitted.
        /// </summary>
        private void AddBagliBelgeKolonu(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName, bool visible = true)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", Loc(captionKey));
            builder.AddComponentParameter(2, "FieldName", fieldName);
            builder.AddComponentParameter(3, "Width", "auto");
            builder.AddComponentParameter(4, "MinWidth", 90);
            if (!visible)
                builder.AddComponentParameter(5, "Visible", false);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        #endregion

        #region Toplamlar

        /// <summary>
        /// Footer card. On the left are the general-discount amount, its type and an apply button;
        /// on the right is a summary of seven totals. The totals are read from fields at render
        /// time and only formatted here.
        /// </summary>
        private void RenderToplamlar(RenderTreeBuilder builder)
        {
            builder.OpenElement(845, "div");
            builder.AddAttribute(846, "class", "card mb-2");
            builder.OpenElement(847, "div");
            builder.AddAttribute(848, "class", "col-12 d-flex flex-column flex-md-row justify-content-between");

            builder.OpenElement(849, "div");
            builder.AddAttribute(850, "class", "d-flex flex-column flex-start text-nowrap");
            builder.AddAttribute(851, "style", "flex: 0 0 auto;");
            builder.OpenElement(852, "div");
            builder.AddAttribute(853, "class", "d-flex flex-row align-items-end");
            // Typing an amount only stores a_giskonto. Nothing is recalculated until the apply
            // button is pressed.
            AddInput(builder, 854, InputGroupType.Decimal, Loc("geneliskonto"), Loc("tooltip_satinalma_alisfaturasikayit_geneliskonto"),
                Siparis.a_giskonto, value => Siparis.a_giskonto = value, () => Siparis.a_giskonto);

            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(862);
            builder.AddComponentParameter(863, "AllowSearch", false);
            builder.AddComponentParameter(864, "TextFieldName", "Value");
            builder.AddComponentParameter(865, "ValueFieldName", "Key");
            // Discount types 1, 2 and 3 have localized labels. The chosen type is held in
            // GenelIskontoTur, a component field rather than a Siparis property.
            builder.AddComponentParameter(866, "Data", new Dictionary<int, string> { { 1, Loc("yuzdelik") }, { 2, Loc("fiyat") }, { 3, Loc("fiyatkdvli") } });
            builder.AddComponentParameter(867, "DivCssClass", "align-items-center d-flex form-floating p-2");
            builder.AddComponentParameter(868, "Value", GenelIskontoTur);
            builder.AddComponentParameter(869, "ValueChanged", Callback<int>(value => GenelIskontoTur = value));
            builder.AddComponentParameter(870, "ValueExpression", (Expression<Func<int>>)(() => GenelIskontoTur));
            builder.CloseComponent();

            builder.OpenElement(872, "div");
            builder.AddAttribute(873, "class", "align-items-center d-flex p-2 mb-4");
            builder.AddAttribute(874, "style", "height: 40px;");
            builder.OpenComponent<QuavinexTooltipButton>(875);
            builder.AddComponentParameter(876, "Enabled", !BelgeKilit);
            builder.AddComponentParameter(877, "Text", Loc("iskuygula"));
            builder.AddComponentParameter(878, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                // A null amount is sent as 0 through GetValueOrDefault, together with the type
                // currently selected.
                GenelIskontoUygula(Siparis.a_giskonto.GetValueOrDefault(), GenelIskontoTur);
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(880, "div");
            builder.AddAttribute(881, "class", "d-flex flex-row");
            builder.OpenElement(882, "div");
            builder.AddAttribute(883, "class", "card card-flush border shadow-sm mt-4");
            builder.AddAttribute(884, "style", "min-width: 550px;");
            builder.OpenElement(885, "div");
            builder.AddAttribute(886, "class", "card-body p-4");
            builder.OpenElement(887, "div");
            builder.AddAttribute(888, "class", "row g-0");

            builder.OpenElement(889, "div");
            builder.AddAttribute(890, "class", "col-6 border-end");
            // N2 gives two decimals with the current culture's separators, for example 1234.5
            // becomes 1,234.50 under an English culture.
            RenderToplamSatiri(builder, 891, Loc("toplam"), toplam.ToString("N2"), ToplamSatiriCssClass, ToplamBaslikCssClass, "fw-bold fs-5 text-gray-800");
            RenderToplamSatiri(builder, 901, Loc("kiskontotoplam"), kiskontotoplam.ToString("N2"), ToplamSatiriCssClass, ToplamBaslikCssClass, "fw-bold fs-5 text-danger");
            RenderToplamSatiri(builder, 911, Loc("giskontotoplam"), giskontotoplam.ToString("N2"), ToplamSatiriCssClass, ToplamBaslikCssClass, "fw-bold fs-5 text-danger");
            RenderToplamSatiri(builder, 921, Loc("aratoplam"), aratoplam.ToString("N2"), ToplamSatiriCssClass, ToplamBaslikCssClass, "fw-bold fs-5 text-gray-800");
            builder.CloseElement();

            builder.OpenElement(931, "div");
            builder.AddAttribute(932, "class", "col-6");
            RenderToplamSatiri(builder, 933, Loc("kdvtoplami"), kdvtoplami.ToString("N2"), ToplamSatiriCssClass, ToplamBaslikCssClass, "fw-bold fs-5 text-gray-800");
            RenderToplamSatiri(builder, 943, Loc("doviztop"), doviztop.ToString("N2"), ToplamSatiriCssClass, ToplamBaslikCssClass, "fw-bold fs-5 text-gray-800");
            // The grand total row replaces the shared row, caption and value classes with
            // highlighted ones.
            RenderToplamSatiri(builder, 953, Loc("geneltoplam"), geneltoplam.ToString("N2"),
                "d-flex align-items-center justify-content-between px-4 py-1 bg-primary rounded-bottom-end", "text-white fw-bold fs-6", "fw-bolder fs-4 text-white");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one caption/value pair in a region with fixed inner numbers 0 to 7. The value
        /// arrives already formatted as text.
        /// </summary>
        private static void RenderToplamSatiri(RenderTreeBuilder builder, int sequence, string caption, string value, string rowCssClass, string captionCssClass, string valueCssClass)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", rowCssClass);
            builder.OpenElement(2, "span");
            builder.AddAttribute(3, "class", captionCssClass);
            builder.AddContent(4, caption);
            builder.CloseElement();
            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "class", valueCssClass);
            builder.AddContent(7, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        #endregion

        #region Popuplar

        /// <summary>
        /// Two-step popup driven by BelgeOlusturPopup_Sira. On step 1 the body shows only the
        /// document-type choice and returns early. On any other step it shows the date, due-date
        /// and document-number fields. The footer button calls BelgeOlustur whatever the step is.
        /// </summary>
        private void RenderBelgeOlusturPopup(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(963);
            builder.AddComponentParameter(964, "HeaderText", Loc("faturabilgileri"));
            builder.AddComponentParameter(965, "Body", (RenderFragment<IPopupElementInfo>)(context => bodyBuilder =>
            {
                if (BelgeOlusturPopup_Sira == 1)
                {
                    bodyBuilder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(966);
                    bodyBuilder.AddComponentParameter(967, "InfoTooltip", Loc("tooltip_satinalma_verilensiparis_belgeturu"));
                    bodyBuilder.AddComponentParameter(968, "Label", Loc("belgeturu"));
                    bodyBuilder.AddComponentParameter(969, "AllowSearch", false);
                    // The key 1, 2 or 3 is stored in BagliBelgeler_SeciliBelge. The labels are
                    // fixed texts, not localizer output.
                    bodyBuilder.AddComponentParameter(970, "Data", new Dictionary<int, string> { { 1, "Fatura" }, { 2, "İrsaliye" }, { 3, "Fiş" } });
                    bodyBuilder.AddComponentParameter(971, "TextFieldName", "Value");
                    bodyBuilder.AddComponentParameter(972, "ValueFieldName", "Key");
                    bodyBuilder.AddComponentParameter(973, "Value", BagliBelgeler_SeciliBelge);
                    bodyBuilder.AddComponentParameter(974, "ValueChanged", Callback<int?>(value => BagliBelgeler_SeciliBelge = value));
                    bodyBuilder.AddComponentParameter(975, "ValueExpression", (Expression<Func<int?>>)(() => BagliBelgeler_SeciliBelge));
                    bodyBuilder.CloseComponent();
                    return;
                }

                // These three values live in BelgeOlusturPopup_ fields, not in Siparis. No lock
                // flag is passed, so they stay editable whatever BelgeKilit holds.
                AddInput(bodyBuilder, 976, InputGroupType.Date, Loc("faturairstarihi"), Loc("tooltip_satinalma_verilensiparis_faturairstarihi"),
                    BelgeOlusturPopup_FaturaTarihi, value => BelgeOlusturPopup_FaturaTarihi = value, () => BelgeOlusturPopup_FaturaTarihi,
                    divCssClass: SatirCssClass);
                AddInput(bodyBuilder, 985, InputGroupType.Date, Loc("faturairsvade"), Loc("tooltip_satinalma_verilensiparis_faturairsvade"),
                    BelgeOlusturPopup_FaturaVade, value => BelgeOlusturPopup_FaturaVade = value, () => BelgeOlusturPopup_FaturaVade,
                    divCssClass: SatirCssClass);
                AddInput(bodyBuilder, 994, InputGroupType.Text, Loc("faturairsbelgenosu"), Loc("tooltip_satinalma_verilensiparis_faturairsbelgenosu"),
                    BelgeOlusturPopup_FaturaBNO, value => BelgeOlusturPopup_FaturaBNO = value, () => BelgeOlusturPopup_FaturaBNO,
                    maxLength: 99, divCssClass: SatirCssClass);
            }));
            builder.AddComponentParameter(1003, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footerBuilder =>
            {
                footerBuilder.OpenComponent<DxButton>(1004);
                footerBuilder.AddComponentParameter(1005, "Text", Loc("faturaolustur"));
                footerBuilder.AddComponentParameter(1006, "CssClass", "btn btn-primary");
                footerBuilder.AddComponentParameter(1007, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => BelgeOlustur()));
                footerBuilder.CloseComponent();
            }));
            // The popup is stored in BelgeOlusturPopup so other handlers can show or hide it.
            builder.AddComponentReferenceCapture(1008, value => BelgeOlusturPopup = (Popup)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Popup that hosts the FaturaKapat component. Each time it is shown, Init receives the
        /// document id, the type, the document number, the MaxId name and the account name, with
        /// null strings replaced by empty ones. The null-conditional call skips Init while no
        /// FaturaKapat instance has been captured.
        /// </summary>
        private void RenderFaturaKapatPopup(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(1010);
            builder.AddComponentParameter(1011, "HeaderText", Loc("faturakapama"));
            builder.AddComponentParameter(1012, "Shown", EventCallback.Factory.Create<PopupShownEventArgs>(this, () =>
            {
                FaturaKapat?.Init(Siparis.a_id, Siparis.a_tur, Siparis.a_bno ?? "", MaxId.Adi ?? "", SiparisCari.adi ?? "");
            }));
            builder.AddComponentParameter(1013, "MinWidth", "70vw");
            builder.AddComponentParameter(1014, "MinHeight", "40vh");
            builder.AddComponentParameter(1015, "Body", (RenderFragment<IPopupElementInfo>)(context => bodyBuilder =>
            {
                // The body component's instance is stored in FaturaKapat; the Shown handler above
                // depends on this capture.
                bodyBuilder.OpenComponent<Client.Pages.SatisDagitim.Components.FaturaKapat>(1016);
                bodyBuilder.AddComponentReferenceCapture(1017, value => FaturaKapat = (Client.Pages.SatisDagitim.Components.FaturaKapat)value);
                bodyBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(1018, value => FaturaKapatPopup = (Popup)value);
            builder.CloseComponent();
        }

        #endregion

        #region Yardımcılar

        /// <summary>
        /// Shorthand for the localizer indexer used by every label and tooltip; the result is
        /// returned as a string.
        /// </summary>
        private string Loc(string key) => Localizer[key];

        /// <summary>
        /// Wraps an Action in an EventCallback whose receiver is this component, so Blazor
        /// re-renders the page after the action runs. That is why handlers that only assign a field
        /// still refresh the UI.
        /// </summary>
        private EventCallback<T> Callback<T>(Action<T> action) => EventCallback.Factory.Create(this, action);

        /// <summary>
        /// Adds one QUAVINEXInput&lt;T&gt; inside its own region, so the numbers 0–12 used here
        /// never clash with the caller's. Each optional parameter keeps a fixed sequence number and
        /// is emitted only when supplied. An omitted one leaves the component's own default in
        /// place instead of sending null. The gaps callers leave between sequence arguments (15,
        /// 26, 37, …) are therefore a convention, not a requirement.
        /// </summary>
        private void AddInput<T>(RenderTreeBuilder builder, int sequence, InputGroupType inputType, string label, string infoTooltip,
            T value, Action<T> setValue, Expression<Func<T>> valueExpression,
            bool? isReadOnly = null, int? maxLength = null, int? decimals = null, string divCssClass = null,
            List<string> shortcutKeys = null, Action<KeyboardEventArgs> shortcutKeyPressed = null)
        {
            // The region keeps the fixed inner numbers apart from the caller's numbers; the
            // caller's sequence only marks where the region starts.
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<T>>(0);
            builder.AddComponentParameter(1, "InfoTooltip", infoTooltip);
            builder.AddComponentParameter(2, "InputType", inputType);
            if (maxLength != null)
                builder.AddComponentParameter(3, "MaxLength", maxLength.Value);
            if (decimals != null)
                builder.AddComponentParameter(4, "Decimals", decimals.Value);
            builder.AddComponentParameter(5, "Label", label);
            if (isReadOnly != null)
                builder.AddComponentParameter(6, "IsReadOnly", isReadOnly.Value);
            if (divCssClass != null)
                builder.AddComponentParameter(7, "DivCssClass", divCssClass);
            if (shortcutKeys != null)
                builder.AddComponentParameter(8, "ShortcutKeys", shortcutKeys);
            if (shortcutKeyPressed != null)
                builder.AddComponentParameter(9, "ShortcutKeyPressed", Callback(shortcutKeyPressed));
            // Value, ValueChanged and ValueExpression must describe the same property. The
            // expression lets the input tell which field it edits.
            builder.AddComponentParameter(10, "Value", value);
            builder.AddComponentParameter(11, "ValueChanged", Callback(setValue));
            builder.AddComponentParameter(12, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Generic helper for components that take no parameters and whose only link to the page is
        /// a stored reference. The cast matches the component type opened just above, and the
        /// capture runs once Blazor assigns the instance.
        /// </summary>
        private static void AddReferencedComponent<TComponent>(RenderTreeBuilder builder, int sequence, Action<TComponent> capture) where TComponent : IComponent
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TComponent>(0);
            builder.AddComponentReferenceCapture(1, value => capture((TComponent)value));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        #endregion
    }
}
