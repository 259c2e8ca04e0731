/*
 * Builds the whole render tree of a document-entry page by hand with RenderTreeBuilder rather than
 * Razor markup. The page is an EditForm bound to editContext, which wraps a loading panel. Inside
 * it are a header of inputs, a Bootstrap tab strip, six tab panes and a totals card. After the
 * form come five dialog and helper components, whose references are captured into fields. Every
 * builder method reads state kept on the component at render time: the Irsaliye model, the
 * BelgeKilit lock flag, IrsaliyeCari, EBelge and the total fields. Bound inputs get Value,
 * ValueChanged and ValueExpression through AddQuavinexInput and AddSelectBoxParameters. Each
 * helper opens its own region so that its sequence numbers can restart at 0.
 */
#pragma warning disable BL0005 // Component parameter should not be set outside of its component.
using QUAVINEXModels.Models.Api;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Pages.FinansYonetimi.Cari;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using System.Linq.Expressions;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.InputGroups;
using Client.Components.General.Y_Grid;
using Microsoft.AspNetCore.Components.Web;
using Client.Pages.Stok.Depo;
using Microsoft.Extensions.FileSystemGlobbing;
using Client.Pages.SatisDagitim.İrsaliye;
using DevExpress.Blazor.DataAnnotations.Sample;
using Client.Pages.FinansYonetimi.Personel;
using Client.Pages.SatisDagitim.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.Data.SqlClient;
using System.Transactions;
using QUAVINEXModels.ViewModels;
using Client.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Client.Pages.SatinAlma.İrsaliye
{
    public partial class AlisIrsaliyesiYeni : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Passed as DivCssClass to inputs and select boxes inside tree panels so they share the
        /// same flex alignment and padding; header inputs omit it and keep the component default.
        /// </summary>
        private const string InputDivCssClass = "align-items-center d-flex p-2";

        /// <summary>
        /// Casts Localizer to the non-generic IStringLocalizer and indexes it by key; every label,
        /// tooltip, tab title and total caption on the page goes through this, and the cast throws
        /// if Localizer does not implement that interface.
        /// </summary>
        private string Loc(string key) => ((IStringLocalizer)Localizer)[key];

        /// <summary>
        /// Sequence numbers here are literals fixed per call site so Blazor's diff can match frames
        /// between renders; they must stay unique and ascending within this method. The form comes
        /// first, then the five sibling components, which sit outside the EditForm and so get no
        /// cascaded EditContext.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(0);
            // Passing EditContext rather than Model means validation state lives in the
            // editContext field, and that field must be set before the first render.
            builder.AddComponentParameter(1, "EditContext", editContext);
            // EditForm invokes this fragment with its context and cascades that context to
            // everything inside, so the inputs built below take part in its validation.
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment<EditContext>)(formContext => formBuilder =>
            {
                formBuilder.OpenComponent<LoadingPanelComponent>(3);
                formBuilder.AddComponentParameter(4, "Visible", LoadingPanelVisible);
                // Two-way binding of the panel's visibility; because the callback is created with
                // this as receiver, Blazor re-renders this component after LoadingPanelVisible is
                // written.
                formBuilder.AddComponentParameter(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
                // The method group becomes a RenderFragment that is invoked on every render of the
                // panel, so all values read in the page content are current at that moment.
                formBuilder.AddComponentParameter(6, "ChildContent", (RenderFragment)BuildPageContent);
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<SatisDagitim.İrsaliye.SiparisBagla>(10);
            // The binding dialog reports its choice as a list of integer triples, which
            // SiparisAktar_Submit receives.
            builder.AddComponentParameter(11, "OnSubmit", EventCallback.Factory.Create<List<(int, int, int)>>(this, SiparisAktar_Submit));
            // Reference captures are assigned only after the frame is rendered, so SiparisBagla is
            // null until the first render has completed and must not be used earlier, for example
            // in OnInitialized.
            builder.AddComponentReferenceCapture(12, component => SiparisBagla = (SatisDagitim.İrsaliye.SiparisBagla)component);
            builder.CloseComponent();

            // KayitBilgisi, EkNotlar, MessageBox and Toast receive no parameters; they are driven
            // only through the captured references, which follow the same after-render rule.
            builder.OpenComponent<SatisDagitim.Components.KayitBilgisi>(13);
            builder.AddComponentReferenceCapture(14, component => KayitBilgisi = (SatisDagitim.Components.KayitBilgisi)component);
            builder.CloseComponent();

            builder.OpenComponent<SatisDagitim.Siparis.EkNotlar>(15);
            builder.AddComponentReferenceCapture(16, component => EkNotlar = (SatisDagitim.Siparis.EkNotlar)component);
            builder.CloseComponent();

            builder.OpenComponent<MessageBox>(17);
            builder.AddComponentReferenceCapture(18, component => MessageBox = (MessageBox)component);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(19);
            builder.AddComponentReferenceCapture(20, component => Toast = (ToastProvider)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// Each section is wrapped in its own region so every Build method can number its frames
        /// from 0 without clashing with its neighbours; the order of the regions is the visual
        /// order on the page.
        /// </summary>
        private void BuildPageContent(RenderTreeBuilder builder)
        {
            builder.OpenRegion(0);
            BuildHeader(builder);
            builder.CloseRegion();

            builder.OpenRegion(1);
            BuildTabHeaders(builder);
            builder.CloseRegion();

            builder.OpenRegion(2);
            BuildTabContents(builder);
            builder.CloseRegion();

            builder.OpenRegion(3);
            BuildTotals(builder);
            builder.CloseRegion();
        }

        /// <summary>
        /// Lays out the header card in three columns: code and document number, then the cari and
        /// branch pickers, then the warehouse, the date and time, and the currency with its rate.
        /// Every editable control is read-only while BelgeKilit is true.
        /// </summary>
        private void BuildHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row mt-1 mx-2");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex flex-column-fluid flex-md-nowrap flex-wrap gap-0 gap-md-3");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "w-100");
            // Pressing F5 in this field regenerates a_kod from the API using the current a_tur, so
            // the result depends on the type that is set at the moment of the key press.
            AddQuavinexInput(builder, 8, Irsaliye.a_kod, () => Irsaliye.a_kod, value => Irsaliye.a_kod = value,
                label: Loc("islemno"), infoTooltip: Loc("tooltip_satinalma_alisirsaliyesikayit_islemno"),
                type: InputGroupType.IslemNo, readOnly: BelgeKilit, shortcutKeys: new List<string> { "F5" },
                shortcutPressed: EventCallback.Factory.Create<KeyboardEventArgs>(this, e =>
                {
                    Irsaliye.a_kod = ApiManager.GetFaturaKod(Api, Irsaliye.a_tur);
                }));
            // F5 here calls BelgeNoGetir, which is the same refresh that runs after a cari, branch
            // or warehouse selection.
            AddQuavinexInput(builder, 9, Irsaliye.a_bno, () => Irsaliye.a_bno, value => Irsaliye.a_bno = value,
                label: Loc("belgeno"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_belgeno"),
                type: InputGroupType.BelgeNo, readOnly: BelgeKilit, shortcutKeys: new List<string> { "F5" },
                shortcutPressed: EventCallback.Factory.Create<KeyboardEventArgs>(this, e => BelgeNoGetir()));
            builder.CloseElement();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "w-100");

            // Each select box is opened at sequence 0 inside its own region because
            // AddSelectBoxParameters writes fixed sequences 1 to 11. Any extra parameter added
            // afterwards must use 12 or higher, in ascending order.
            builder.OpenRegion(12);
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput_1<CariModel, CariListModel, FinansYonetimi.Cari.CariKart.Cari>>(0);
            AddSelectBoxParameters(builder, Loc("cari"), Loc("tooltip_satinalma_alisirsaliye_cari"), Loc("cari"), Loc("cariseciniz"),
                BelgeKilit, () => Irsaliye.a_cari_id, ModernSelectBoxGridColumns.Cari(), Irsaliye.a_cari_id, value => Irsaliye.a_cari_id = value);
            // Tells the cari select box that its popup page does not return the same model type as
            // the box itself.
            builder.AddComponentParameter(12, "PopupModelIsTModel", false);
            builder.AddComponentParameter(13, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<CariModel>>(this, cari =>
            {
                // A null model is replaced by an empty CariModel so later reads such as
                // IrsaliyeCari.id do not throw. The cari fields are then filled before the
                // document number is refreshed.
                IrsaliyeCari = cari.Model ?? new CariModel();
                CariBilgisiDoldur();
                BelgeNoGetir();
            }));
            builder.AddComponentParameter(14, "SelectedItemChanged", EventCallback.Factory.Create<CariModel>(this, e =>
            {
                // Unlike Selecting, this handler fills no cari fields and fetches no number; it
                // only keeps IrsaliyeCari in step with the selected item, and a null item becomes
                // an empty model.
                IrsaliyeCari = e ?? new CariModel();
            }));
            builder.AddComponentParameter(15, "DevExtremeDataSource", _cariDataSource);
            builder.CloseComponent();
            builder.CloseRegion();

            builder.OpenRegion(13);
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<SubeModel, SistemAraclari.SubeListesi>>(0);
            AddSelectBoxParameters(builder, Loc("islemsubesi"), Loc("tooltip_satinalma_alisirsaliye_islemsubesi"), Loc("islemsubesi"), Loc("subeseciniz"),
                BelgeKilit, () => Irsaliye.a_sube_id, ModernSelectBoxGridColumns.Sube(), Irsaliye.a_sube_id, value => Irsaliye.a_sube_id = value);
            builder.AddComponentParameter(12, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<SubeModel>>(this, sube =>
            {
                IrsaliyeSube = sube.Model ?? new SubeModel();
                // a_sube_id is written here as well as through ValueChanged; clearing the
                // selection sets it to null.
                Irsaliye.a_sube_id = sube.Model?.id;
                BelgeNoGetir();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "w-100");

            builder.OpenRegion(16);
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<AmbarModel, Stok.Depo.Depo>>(0);
            AddSelectBoxParameters(builder, Loc("depo"), Loc("tooltip_satinalma_alisirsaliye_depo"), Loc("depo"), Loc("deposeciniz"),
                BelgeKilit, () => Irsaliye.a_ambar_id, ModernSelectBoxGridColumns.Ambar(), Irsaliye.a_ambar_id, value => Irsaliye.a_ambar_id = value);
            // Item changes go to Ambar_SelectedItemChanged, while an explicit selection only
            // refreshes the document number.
            builder.AddComponentParameter(12, "SelectedItemChanged", EventCallback.Factory.Create<AmbarModel>(this, Ambar_SelectedItemChanged));
            builder.AddComponentParameter(13, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<AmbarModel>>(this, ambar =>
            {
                BelgeNoGetir();
            }));
            builder.AddComponentParameter(14, "DevExtremeDataSource", _ambarDataSource);
            builder.CloseComponent();
            builder.CloseRegion();

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "align-items-center justify-content-between d-flex w-100");
            // Date and time sit in one flex row justified to both ends; the time field uses the
            // short-time mask.
            AddQuavinexInput(builder, 19, Irsaliye.a_tarih, () => Irsaliye.a_tarih, value => Irsaliye.a_tarih = value,
                label: Loc("belgetarihi"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_tarih"),
                type: InputGroupType.Date, readOnly: BelgeKilit);
            AddQuavinexInput(builder, 20, Irsaliye.a_saat, () => Irsaliye.a_saat, value => Irsaliye.a_saat = value,
                label: Loc("saat"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_saat"),
                type: InputGroupType.Time, mask: DateTimeMask.ShortTime, readOnly: BelgeKilit);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "w-100");

            builder.OpenRegion(23);
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<DovizResultModel, SistemAraclari.DovizTanimlari>>(0);
            AddSelectBoxParameters(builder, Loc("dovizturu"), Loc("tooltip_satisdagitim_satisirsaliyesiyeni_dovizturu"), Loc("dovizturu"), Loc("dovizturu"),
                BelgeKilit, () => Irsaliye.a_did, ModernSelectBoxGridColumns.Doviz(), Irsaliye.a_did, value => Irsaliye.a_did = value);
            builder.AddComponentParameter(12, "SelectedItemChanged", EventCallback.Factory.Create<DovizResultModel>(this, e =>
            {
                // Choosing a currency stores the model and copies its id and its mbsatis value
                // into a_did and a_dkur; clearing the selection sets all three to null.
                Doviz = e;
                Irsaliye.a_did = e?.id;
                Irsaliye.a_dkur = e?.mbsatis;
            }));
            builder.CloseComponent();
            builder.CloseRegion();

            // Every edit of the rate writes a_dkur and then calls ToplamHesapla(null), so the
            // totals card reflects the new rate on the re-render that follows.
            AddQuavinexInput(builder, 24, Irsaliye.a_dkur, () => Irsaliye.a_dkur, value =>
                {
                    Irsaliye.a_dkur = value;
                    ToplamHesapla(null);
                },
                label: Loc("dovizkuru"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_dovizkuru"),
                type: InputGroupType.Decimal, maxLength: 5, readOnly: BelgeKilit || Irsaliye.a_did == 0);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds six tab headers. Their tab indices 1 to 6 are the numbers looked up in
        /// InvalidTabs, and only the first header starts active.
        /// </summary>
        private void BuildTabHeaders(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-0");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "mb-0");
            builder.OpenElement(4, "ul");
            builder.AddAttribute(5, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");
            // Switching tabs is done in the browser by Bootstrap through data-bs-toggle and the
            // href; the active flag only sets the initial state and is not tracked by the
            // component.
            AddTabHeader(builder, 6, 1, TabGuid_Irsaliye, "irsaliye", true);
            AddTabHeader(builder, 7, 2, TabGuid_Detay, "irsaliyedetaylari", false);
            AddTabHeader(builder, 8, 3, TabGuid_EDonusum, "edonusum", false);
            AddTabHeader(builder, 9, 4, TabGuid_Tahsilat, "tahsilat", false);
            AddTabHeader(builder, 10, 5, TabGuid_IrsaliyeCari, "irsaliyecari", false);
            AddTabHeader(builder, 11, 6, TabGuid_Arac, "aracbilgileri", false);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void AddTabHeader(RenderTreeBuilder builder, int sequence, int tabIndex, string tabGuid, string textKey, bool active)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            // A tab whose index is in InvalidTabs gets the invalid-tab class; otherwise the class
            // ends in a harmless trailing space.
            builder.AddAttribute(1, "class", "nav-item " + (InvalidTabs.Contains(tabIndex) ? "invalid-tab" : ""));
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0" + (active ? " active" : ""));
            builder.AddAttribute(4, "data-bs-toggle", "tab");
            // The href must be "#" plus the same guid that AddTabPane uses as the pane id, or the
            // header will not open its pane.
            builder.AddAttribute(5, "href", "#" + tabGuid);
            builder.AddContent(6, Loc(textKey));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds the fixed-height, scrolling card that holds all tab panes and routes key presses
        /// inside it to HandleGridKeyDown.
        /// </summary>
        private void BuildTabContents(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2 overflow-y-scroll");
            builder.AddAttribute(2, "style", "min-height: 38.7vh; height: 38.7vh;");
            builder.AddAttribute(3, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleGridKeyDown));
            // Whether preventDefault applies is fixed by the value of shouldPreventDefault at
            // render time, so a change to that field affects key events only after the next
            // render.
            builder.AddEventPreventDefaultAttribute(4, "onkeydown", shouldPreventDefault);
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "tab-content");
            builder.AddAttribute(7, "id", "myTabContent");

            // The line grid is placed directly in its pane, while the other tabs are first wrapped
            // in AddFormRow with their own flex layout classes.
            AddTabPane(builder, 8, TabGuid_Irsaliye, true, BuildIrsaliyeTab);
            AddTabPane(builder, 9, TabGuid_Detay, false,
                pane => AddFormRow(pane, 0, "d-flex gap-10 flex-column flex-md-row", BuildDetayTab));
            AddTabPane(builder, 10, TabGuid_EDonusum, false,
                pane => AddFormRow(pane, 0, "d-flex flex-row-fluid gap-10", BuildEDonusumTab));
            AddTabPane(builder, 11, TabGuid_Tahsilat, false, BuildTahsilatTab);
            AddTabPane(builder, 12, TabGuid_IrsaliyeCari, false,
                pane => AddFormRow(pane, 0, "d-flex flex-row-fluid gap-10", BuildIrsaliyeCariTab));
            AddTabPane(builder, 13, TabGuid_Arac, false,
                pane => AddFormRow(pane, 0, "d-flex col-6", BuildAracTab));

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps content in the pane markup inside a region. The pane id is the tab guid that the
        /// matching header links to, and the active pane also gets "show active" so it is visible
        /// before Bootstrap runs.
        /// </summary>
        private void AddTabPane(RenderTreeBuilder builder, int sequence, string tabGuid, bool active, RenderFragment content)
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
        /// Adds the spaced outer row and an inner div carrying the caller's flex classes around the
        /// given content, numbered inside its own region.
        /// </summary>
        private void AddFormRow(RenderTreeBuilder builder, int sequence, string innerCssClass, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-4 mx-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", innerCssClass);
            builder.AddContent(4, content);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shows content in a QuavinexTreeContent under a localized title and requests that it
        /// start opened.
        /// </summary>
        private void AddTreeContent(RenderTreeBuilder builder, int sequence, string titleKey, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QuavinexTreeContent>(0);
            builder.AddComponentParameter(1, "Title", Loc(titleKey));
            builder.AddComponentParameter(2, "TreeViewOpened", true);
            builder.AddComponentParameter(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Hosts the editable grid of detail lines. Saving, edit-model setup and the row context
        /// menu are handed to OnGridEditModelSaving, OnGridCustomizeEditModel and
        /// OnGridContextMenu, and the grid becomes read-only while BelgeKilit is true.
        /// </summary>
        private void BuildIrsaliyeTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12");
            builder.OpenComponent<YGrid<AlisIrsaliyesiDetayModel>>(2);
            builder.AddComponentParameter(3, "Config", FaturaGridConfig);
            builder.AddComponentParameter(4, "Columns", FaturaGridColumns);
            builder.AddComponentParameter(5, "DataSource", IrsaliyeDetDataSource);
            builder.AddComponentParameter(6, "IsReadOnly", BelgeKilit);
            builder.AddComponentParameter(7, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, OnGridEditModelSaving));
            builder.AddComponentParameter(8, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, OnGridCustomizeEditModel));
            builder.AddComponentParameter(9, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, OnGridContextMenu));
            // IrsaliyeGrid is assigned after render, so it is null before the first render.
            builder.AddComponentReferenceCapture(10, component => IrsaliyeGrid = (YGrid<AlisIrsaliyesiDetayModel>)component);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// The details tab has three columns: general information, then the type and date trees,
        /// then the four special-code pickers.
        /// </summary>
        private void BuildDetayTab(RenderTreeBuilder builder)
        {
            AddTreeContent(builder, 0, "genelbilgiler", BuildDetayGenelBilgiler);

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "column w-100 my-5");
            AddTreeContent(builder, 3, "faturaturbilgileri", tree =>
            {
                // Built during render, so it always reflects MaxId and a_id. For example, Id 5,
                // Adi "X" and a_id 12 give "5 - X (12)", and an a_id of 0 or less drops the
                // bracket and gives "5 - X".
                string ftur = MaxId.Id.ToString() + " - " + MaxId.Adi + (Irsaliye.a_id > 0 ? $" ({Irsaliye.a_id})" : "");
                // No setter is passed, so the component gets no ValueChanged and the text is
                // display-only; the expression points at the local string.
                AddQuavinexInput(tree, 0, ftur, () => ftur,
                    label: Loc("faturaturu"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_faturaturu"),
                    type: InputGroupType.Text, maxLength: 99, readOnly: true, divCssClass: InputDivCssClass);
            });
            AddTreeContent(builder, 4, "tarihbilgileri", tree =>
            {
                AddQuavinexInput(tree, 0, Irsaliye.a_irsaliyetar, () => Irsaliye.a_irsaliyetar, value => Irsaliye.a_irsaliyetar = value,
                    label: Loc("irsaliyetarihi"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_irsaliyetarihi"),
                    type: InputGroupType.Date, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
                AddQuavinexInput(tree, 1, Irsaliye.a_vadetarihi, () => Irsaliye.a_vadetarihi, value => Irsaliye.a_vadetarihi = value,
                    label: Loc("vadetarihi"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_vadetarihi"),
                    type: InputGroupType.Date, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
            });
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "column w-100 my-5");
            AddTreeContent(builder, 7, "ozelkodbilgisi", tree =>
            {
                // The four boxes differ only in index 1 to 4, which picks the label suffix and
                // tooltip key, and in the tur value 40 to 43, which is passed through to the page
                // and to the list lookup; each writes its own ozelkod field.
                AddOzelKodSelectBox(tree, 0, 1, 40, () => Irsaliye.ozelkod1, Irsaliye.ozelkod1, value => Irsaliye.ozelkod1 = value);
                AddOzelKodSelectBox(tree, 1, 2, 41, () => Irsaliye.ozelkod2, Irsaliye.ozelkod2, value => Irsaliye.ozelkod2 = value);
                AddOzelKodSelectBox(tree, 2, 3, 42, () => Irsaliye.ozelkod3, Irsaliye.ozelkod3, value => Irsaliye.ozelkod3 = value);
                AddOzelKodSelectBox(tree, 3, 4, 43, () => Irsaliye.ozelkod4, Irsaliye.ozelkod4, value => Irsaliye.ozelkod4 = value);
            });
            builder.CloseElement();
        }

        /// <summary>
        /// Fills the general-information tree with the type, staff, description, delivery address,
        /// price list, project and number fields.
        /// </summary>
        private void BuildDetayGenelBilgiler(RenderTreeBuilder builder)
        {
            builder.OpenRegion(0);
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<FaturaTurModel, SistemAraclari.FaturaTurTanimlari>>(0);
            AddSelectBoxParameters(builder, Loc("irsaliyegrubu"), Loc("tooltip_satinalma_alisirsaliye_irsaliyegrubu"), Loc("irsaliyegrubu"), Loc("irsaliyegrubu"),
                BelgeKilit, () => Irsaliye.a_fattur, ModernSelectBoxGridColumns.FaturaTur(), Irsaliye.a_fattur, value => Irsaliye.a_fattur = value, InputDivCssClass);
            builder.AddComponentParameter(12, "SelectedItemChanged", EventCallback.Factory.Create<FaturaTurModel>(this, e =>
            {
                // The chosen type model is kept in IrsaliyeFaturaTur and its id is written to
                // a_fattur; clearing the selection sets both to null.
                IrsaliyeFaturaTur = e;
                Irsaliye.a_fattur = e?.id;
            }));
            builder.CloseComponent();
            builder.CloseRegion();

            builder.OpenRegion(1);
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<PersonelModel, FinansYonetimi.Personel.PersonelAra>>(0);
            AddSelectBoxParameters(builder, Loc("personel"), Loc("tooltip_satinalma_alisirsaliye_personel"), Loc("personelsecimi"), Loc("personelseciniz"),
                BelgeKilit, () => Irsaliye.a_personel, ModernSelectBoxGridColumns.Personel(), Irsaliye.a_personel, value => Irsaliye.a_personel = value, InputDivCssClass);
            builder.AddComponentParameter(12, "DevExtremeDataSource", _personelDataSource);
            builder.AddComponentParameter(13, "SelectedItemChanged", EventCallback.Factory.Create<PersonelModel>(this, e =>
            {
                Personel = e;
                // The staff link is taken from the model's a_id, not from an id field.
                Irsaliye.a_personel = e?.a_id;
            }));
            builder.CloseComponent();
            builder.CloseRegion();

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "align-items-center d-flex form-floating pb-2 w-100");
            builder.OpenComponent<QUAVINEXMemo>(4);
            builder.AddComponentParameter(5, "InfoTooltip", Loc("tooltip_satinalma_alisirsaliye_aciklama"));
            builder.AddComponentParameter(6, "Label", Loc("aciklama"));
            builder.AddComponentParameter(7, "ReadOnly", BelgeKilit);
            builder.AddComponentParameter(8, "CssClass", "w-100 form-control h-100");
            builder.AddComponentParameter(9, "TextAreaCssClass", "hover-scroll-y");
            builder.AddComponentParameter(10, "ResizeMode", MemoResizeMode.Disabled);
            builder.AddComponentParameter(11, "Rows", 5);
            // The memo binds Text, TextChanged and TextExpression to a_ack in the same way as
            // AddQuavinexInput.
            builder.AddComponentParameter(12, "Text", Irsaliye.a_ack);
            builder.AddComponentParameter(13, "TextChanged", EventCallback.Factory.Create<string>(this, value => Irsaliye.a_ack = value));
            builder.AddComponentParameter(14, "TextExpression", (Expression<Func<string>>)(() => Irsaliye.a_ack));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenRegion(15);
            // This address picker and the next one both read and write a_adresid, so a choice made
            // in either shows in the other after re-render. This one is read-only while the
            // current cari has no id.
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariAdresModel, FinansYonetimi.Cari.CariSevkAdresi>>(0);
            AddSelectBoxParameters(builder, Loc("sevkadres"), Loc("tooltip_satisdagitim_satisirsaliyesiyeni_sevkadres"), Loc("sevkadresisecimi"), Loc("sevkadresiseciniz"),
                !IrsaliyeCari.id.HasValue || BelgeKilit, () => Irsaliye.a_adresid, ModernSelectBoxGridColumns.CariAdres(), Irsaliye.a_adresid, value => Irsaliye.a_adresid = value);
            // The cari id goes to the popup page as the "cariid" parameter, and the list and
            // single-item lookups come from GetCariAdresList and GetCariAdres instead of a remote
            // source.
            builder.AddComponentParameter(12, "PageParameters", new (string, object)[] { ("cariid", IrsaliyeCari.id) });
            builder.AddComponentParameter(13, "CustomDataSource", new Func<List<CariAdresModel>>(GetCariAdresList));
            builder.AddComponentParameter(14, "CustomGetItem", new Func<int, CariAdresModel>(GetCariAdres));
            builder.AddComponentParameter(15, "SelectedItemChanged", EventCallback.Factory.Create<CariAdresModel>(this, e =>
            {
                // The address is stored by its a_sira value, not by an id.
                Irsaliye.a_adresid = e?.a_sira;
            }));
            builder.CloseComponent();
            builder.CloseRegion();

            builder.OpenRegion(16);
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<CariAdresModel, FinansYonetimi.Cari.CariSevkAdresi>>(0);
            AddSelectBoxParameters(builder, Loc("sevkadres"), Loc("tooltip_satinalma_alisirsaliye_sevkadres"), Loc("sevkadresisecimi"), Loc("sevkadresiseciniz"),
                IrsaliyeCari == null || BelgeKilit, () => Irsaliye.a_adresid, ModernSelectBoxGridColumns.CariAdres(), Irsaliye.a_adresid, value => Irsaliye.a_adresid = value, InputDivCssClass);
            builder.AddComponentParameter(12, "PageParameters", new (string, object)[] { ("cariid", IrsaliyeCari.id) });
            builder.AddComponentParameter(13, "CustomDataSource", new Func<List<CariAdresModel>>(GetCariAdresList));
            builder.AddComponentParameter(14, "CustomGetItem", new Func<int, CariAdresModel>(GetCariAdres));
            builder.AddComponentParameter(15, "SelectedItemChanged", EventCallback.Factory.Create<CariAdresModel>(this, e =>
            {
                Irsaliye.a_adresid = e?.a_sira;
                // This picker additionally refills the cari fields from the chosen address, and it
                // does so only when an address was actually chosen.
                if (e != null)
                    CariBilgisiDoldur(e);
            }));
            builder.CloseComponent();
            builder.CloseRegion();

            builder.OpenRegion(17);
            // A plain select box with no popup page, so withPageFunctions is false and no
            // PageFunctions parameter is sent; FiyatListesiChanged runs when a list is chosen.
            builder.OpenComponent<QuavinexModernSelectBoxInput<FListemModel>>(0);
            AddSelectBoxParameters(builder, Loc("fiyatlistesi"), Loc("tooltip_satinalma_alisirsaliye_fiyatlistesi"), Loc("fiyatlistesi"), Loc("fiyatlistesi"),
                BelgeKilit, () => Irsaliye.a_fl_id, ModernSelectBoxGridColumns.FiyatListesi(), Irsaliye.a_fl_id, value => Irsaliye.a_fl_id = value, InputDivCssClass, withPageFunctions: false);
            builder.AddComponentParameter(12, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<FListemModel>>(this, FiyatListesiChanged));
            builder.CloseComponent();
            builder.CloseRegion();

            builder.OpenRegion(18);
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<ProjeModel, ProjeYonetimi.List>>(0);
            AddSelectBoxParameters(builder, Loc("proje"), Loc("tooltip_satinalma_alisirsaliye_proje"), Loc("projesecimi"), Loc("projeseciniz"),
                BelgeKilit, () => Irsaliye.a_proje, ModernSelectBoxGridColumns.Proje(), Irsaliye.a_proje, value => Irsaliye.a_proje = value, InputDivCssClass);
            // Choosing a project runs MasterProjeChanged.
            builder.AddComponentParameter(12, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<ProjeModel>>(this, MasterProjeChanged));
            builder.CloseComponent();
            builder.CloseRegion();

            // The invoice number is always read-only, whatever the lock state, even though a
            // setter is supplied.
            AddQuavinexInput(builder, 19, Irsaliye.fatura_no, () => Irsaliye.fatura_no, value => Irsaliye.fatura_no = value,
                label: Loc("faturanumarasi"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_faturanumarasi"),
                type: InputGroupType.Text, maxLength: 50, readOnly: true, divCssClass: InputDivCssClass);
            AddQuavinexInput(builder, 20, Irsaliye.a_sipno, () => Irsaliye.a_sipno, value => Irsaliye.a_sipno = value,
                label: Loc("siparisnumarasi"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_siparisnumarasi"),
                type: InputGroupType.Text, maxLength: 50, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
        }

        /// <summary>
        /// Renders one special-code picker in its own region. The tur value is passed both to the
        /// popup page and to the list lookup.
        /// </summary>
        private void AddOzelKodSelectBox(RenderTreeBuilder builder, int sequence, int index, int tur,
            Expression<Func<int?>> forExpression, int? value, Action<int?> setValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXModernPageSelectBoxInput<GruplarModel, SistemAraclari.OzelKodTanimlari>>(0);
            AddSelectBoxParameters(builder, Loc("ozelkod") + " " + index, Loc("tooltip_satinalma_alisirsaliye_ozelkod" + index), Loc("ozelkodsecimi"), Loc("ozelkodseciniz"),
                BelgeKilit, forExpression, ModernSelectBoxGridColumns.OzelKod(), value, setValue, InputDivCssClass);
            builder.AddComponentParameter(12, "PageParameters", new (string, object)[] { ("tur", tur) });
            // The lambda captures this call's tur, so each of the four pickers lists only the
            // codes returned for its own value.
            builder.AddComponentParameter(13, "CustomDataSource", new Func<List<GruplarModel>>(() => SelectBox_GetOzelKodList(tur)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Fills the e-document tab: a fixed document-type label and four combo boxes bound to
        /// fields of EBelge.
        /// </summary>
        private void BuildEDonusumTab(RenderTreeBuilder builder)
        {
            AddTreeContent(builder, 0, "genelbilgiler", tree =>
            {
                string belgetur = "E-İrsaliye";
                // The literal is shown as the value and the expression points at a local copy;
                // with no setter the field is display-only.
                AddQuavinexInput(tree, 0, "E-İrsaliye", () => belgetur,
                    label: Loc("belgeturu"), infoTooltip: Loc("tooltip_satisdagitim_satisirsaliyesiyeni_belgeturu"),
                    type: InputGroupType.Text, maxLength: 30, readOnly: true);

                int ebelgeTur = EBelge.ebelge == 0 ? 3 : EBelge.ebelge;

                tree.OpenComponent<ComboBoxInput<AzureEBelgeSenaryoModel, int>>(1);
                tree.AddComponentParameter(2, "InfoTooltip", Loc("tooltip_satisdagitim_satisirsaliyesiyeni_senaryo"));
                tree.AddComponentParameter(3, "AllowSearch", false);
                tree.AddComponentParameter(4, "Label", Loc("senaryo"));
                tree.AddComponentParameter(5, "AllowNull", false);
                // The combo can be edited only while the document is unlocked and EBelgeDurum is
                // true; the tip and xslt combos below follow the same rule.
                tree.AddComponentParameter(6, "ReadOnly", BelgeKilit || !EBelgeDurum);
                tree.AddComponentParameter(7, "TextFieldName", "adi");
                tree.AddComponentParameter(8, "ValueFieldName", "id");
                // Only scenarios whose etur matches EBelge.ebelge are offered, with 3 used when
                // ebelge is 0. For example, ebelge 0 lists the etur 3 entries, and ebelge 2 lists
                // the etur 2 entries.
                tree.AddComponentParameter(9, "Data", EBelgeList.ebelge_senaryo_list.Where(l => l.etur == (EBelge.ebelge == 0 ? 3 : EBelge.ebelge)));
                tree.AddComponentParameter(10, "Value", EBelge.ebelge_senaryo);
                tree.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<int>(this, value => EBelge.ebelge_senaryo = value));
                tree.AddComponentParameter(12, "ValueExpression", (Expression<Func<int>>)(() => EBelge.ebelge_senaryo));
                tree.CloseComponent();

                tree.OpenComponent<ComboBoxInput<AzureEBelgeTipModel, int>>(13);
                tree.AddComponentParameter(14, "InfoTooltip", Loc("tooltip_satisdagitim_satisirsaliyesiyeni_tip"));
                tree.AddComponentParameter(15, "AllowSearch", false);
                tree.AddComponentParameter(16, "Label", Loc("tip"));
                tree.AddComponentParameter(17, "AllowNull", false);
                tree.AddComponentParameter(18, "ReadOnly", BelgeKilit || !EBelgeDurum);
                tree.AddComponentParameter(19, "TextFieldName", "adi");
                tree.AddComponentParameter(20, "ValueFieldName", "id");
                // Filtered by the same etur rule as the scenario list above.
                tree.AddComponentParameter(21, "Data", EBelgeList.ebelge_tip_list.Where(l => l.etur == (EBelge.ebelge == 0 ? 3 : EBelge.ebelge)));
                tree.AddComponentParameter(22, "Value", EBelge.ebelge_tip);
                tree.AddComponentParameter(23, "ValueChanged", EventCallback.Factory.Create<int>(this, value => EBelge.ebelge_tip = value));
                tree.AddComponentParameter(24, "ValueExpression", (Expression<Func<int>>)(() => EBelge.ebelge_tip));
                tree.CloseComponent();

                tree.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(25);
                tree.AddComponentParameter(26, "InfoTooltip", Loc("tooltip_satisdagitim_satisirsaliyesiyeni_gonderimsekli"));
                tree.AddComponentParameter(27, "AllowSearch", false);
                tree.AddComponentParameter(28, "Label", Loc("gonderimsekli"));
                tree.AddComponentParameter(29, "AllowNull", false);
                // Always read-only. The two fixed options come from a dictionary whose
                // KeyValuePair items expose Key as the stored value and Value as the shown text.
                tree.AddComponentParameter(30, "ReadOnly", true);
                tree.AddComponentParameter(31, "TextFieldName", "Value");
                tree.AddComponentParameter(32, "ValueFieldName", "Key");
                tree.AddComponentParameter(33, "Data", new Dictionary<int, string> { { 1, "E-Posta" }, { 2, "Kağıt" } });
                tree.AddComponentParameter(34, "Value", EBelge.ebelge_sekli);
                tree.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<int>(this, value => EBelge.ebelge_sekli = value));
                tree.AddComponentParameter(36, "ValueExpression", (Expression<Func<int>>)(() => EBelge.ebelge_sekli));
                tree.CloseComponent();

                tree.OpenComponent<ComboBoxInput<XsltPayloadList, string>>(37);
                tree.AddComponentParameter(38, "InfoTooltip", Loc("tooltip_satisdagitim_satisirsaliyesiyeni_xsltasarimi"));
                tree.AddComponentParameter(39, "AllowSearch", false);
                tree.AddComponentParameter(40, "Label", Loc("xslttasarimi"));
                tree.AddComponentParameter(41, "AllowNull", false);
                tree.AddComponentParameter(42, "ReadOnly", BelgeKilit || !EBelgeDurum);
                tree.AddComponentParameter(43, "TextFieldName", "xsltName");
                // The name is both the shown text and the stored value, so EBelge.xslt holds the
                // design name itself.
                tree.AddComponentParameter(44, "ValueFieldName", "xsltName");
                tree.AddComponentParameter(45, "Data", XsltList);
                tree.AddComponentParameter(46, "Value", EBelge.xslt);
                tree.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<string>(this, value => EBelge.xslt = value));
                tree.AddComponentParameter(48, "ValueExpression", (Expression<Func<string>>)(() => EBelge.xslt));
                tree.CloseComponent();
            });
        }

        /// <summary>
        /// Renders a caption bar over a grid of payment rows. Rows are edited inline, new rows
        /// appear at the bottom, and saves go to Grid_EditModelSaving.
        /// </summary>
        private void BuildTahsilatTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12");
            builder.OpenElement(2, "span");
            builder.AddAttribute(3, "class", "bg-gray-300i bg-opacity-25 d-block fs-3 py-1 rounded-2 rounded-bottom-0 text-center w-100");
            builder.AddContent(4, Loc("tahsilat"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-12");
            builder.OpenComponent<GridView>(7);
            builder.AddComponentParameter(8, "Data", TahsilatDataSource);
            builder.AddComponentParameter(9, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(10, "style", "height: 50vh;");
            builder.AddComponentParameter(11, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
            builder.AddComponentParameter(12, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            builder.AddComponentParameter(13, "EditMode", GridEditMode.EditRow);
            builder.AddComponentParameter(14, "Columns", (RenderFragment)BuildTahsilatColumns);
            // TahsilatGrid is null until the first render completes, and the command column
            // handlers below read it.
            builder.AddComponentReferenceCapture(15, component => TahsilatGrid = (GridView)component);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// The command column puts an add icon in its header and a delete icon in each row, and
        /// data columns follow with their later entries hidden.
        /// </summary>
        private void BuildTahsilatColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridCommandColumn>(0);
            builder.AddComponentParameter(1, "Width", "65px");
            builder.AddComponentParameter(2, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => header =>
                AddGridIconLink(header, "fa-plus", EventCallback.Factory.Create<MouseEventArgs>(this,
                    () => Grid_KeyUp<ReceteDetModel>(new KeyboardEventArgs { Key = "Insert" }, TahsilatDataSource, TahsilatGrid, "sid", typeof(int?))))));
            builder.AddComponentParameter(3, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
                AddGridIconLink(cell, "fa-trash-alt", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    // The row's visible index is passed, so deletion targets the row as it is
                    // currently displayed.
                    DeleteTahsilatDet(context.VisibleIndex);
                }))));
            builder.AddComponentParameter(4, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => cell =>
                AddGridIconLink(cell, "fa-trash-alt", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // A row with no data item is an unsaved new row, so its edit is cancelled
                    // instead of deleting a stored entry.
                    if (context.DataItem == null)
                        await TahsilatGrid?.CancelEditAsync();
                    else
                        DeleteTahsilatDet(context.VisibleIndex);
                }))));
            builder.CloseComponent();

            // Each call passes a caption key, the bound field name and a minimum width; the rows
            // from evrakaciklamasi onward are rendered hidden.
            AddDataColumn(builder, 5, "sirano", "stok_kod", 100);
            AddDataColumn(builder, 6, "evrakadi", "stok_adi", 100);
            AddDataColumn(builder, 7, "belgeno", "birim_maliyet", 90);
            AddDataColumn(builder, 8, "kodu", "stok_kod", 100);
            AddDataColumn(builder, 9, "adi", "stok_birim_miktari", 90);
            AddDataColumn(builder, 10, "tarih", "stok_birim", 100);
            AddDataColumn(builder, 11, "cekimturu", "tutar", 90);
            AddDataColumn(builder, 12, "cekimtaksit", "tutar", 90);
            AddDataColumn(builder, 13, "evrakaciklamasi", "stok_id", 100, visible: false);
            AddDataColumn(builder, 14, "tutar", "miktar", 90, visible: false, textAlignment: GridTextAlignment.Right);
            AddDataColumn(builder, 15, "faturaturu", "stok_birim_carpani", 90, visible: false);
            AddDataColumn(builder, 16, "faturaid", "stok_birim_carpani", 90, visible: false);
            AddDataColumn(builder, 17, "evrakid", "stok_birim_carpani", 90, visible: false);
            AddDataColumn(builder, 18, "evraktur", "stok_birim_carpani", 90, visible: false);
            AddDataColumn(builder, 19, "evrakid", "stok_birim_carpani", 90, visible: false);
        }

        /// <summary>
        /// Renders a Font Awesome icon link. BelgeKilit changes only the cursor class and the icon
        /// colour; the onclick handler is attached in both states.
        /// </summary>
        private void AddGridIconLink(RenderTreeBuilder builder, string iconCssClass, EventCallback<MouseEventArgs> onClick)
        {
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "style", "text-decoration: none;");
            builder.AddAttribute(2, "class", BelgeKilit ? "" : "cursor-pointer");
            builder.AddAttribute(3, "onclick", onClick);
            builder.OpenElement(4, "i");
            builder.AddAttribute(5, "class", (BelgeKilit ? "text-muted" : "text-primary") + " fas " + iconCssClass + " user-select-none fs-2");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Width is always "auto" with the given minimum. Visible and TextAlignment are sent only
        /// when they differ from the defaults, so the DevExpress column keeps its own defaults
        /// otherwise.
        /// </summary>
        private void AddDataColumn(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName, int minWidth,
            bool visible = true, GridTextAlignment? textAlignment = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", Loc(captionKey));
            builder.AddComponentParameter(2, "FieldName", fieldName);
            builder.AddComponentParameter(3, "Width", "auto");
            builder.AddComponentParameter(4, "MinWidth", minWidth);
            if (!visible)
                builder.AddComponentParameter(5, "Visible", false);
            if (textAlignment.HasValue)
                builder.AddComponentParameter(6, "TextAlignment", textAlignment.Value);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Splits the cari copy fields into two trees, general and address; each input pairs the
        /// HTML maxlength text with the MaxLength parameter of the same number.
        /// </summary>
        private void BuildIrsaliyeCariTab(RenderTreeBuilder builder)
        {
            AddTreeContent(builder, 0, "carigenelbilgileri", tree =>
            {
                AddQuavinexInput(tree, 0, Irsaliye.a_fcari, () => Irsaliye.a_fcari, value => Irsaliye.a_fcari = value,
                    label: Loc("cariadi"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_cariadi"), type: InputGroupType.Text,
                    maxLengthText: "99", maxLength: 99, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
                AddQuavinexInput(tree, 1, Irsaliye.a_femail, () => Irsaliye.a_femail, value => Irsaliye.a_femail = value,
                    label: Loc("eposta"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_eposta"), type: InputGroupType.Text,
                    maxLengthText: "99", maxLength: 99, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
                AddQuavinexInput(tree, 2, Irsaliye.a_ftel, () => Irsaliye.a_ftel, value => Irsaliye.a_ftel = value,
                    label: Loc("telefon"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_telefon"), type: InputGroupType.Telefon,
                    maxLengthText: "99", maxLength: 99, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
                AddQuavinexInput(tree, 3, Irsaliye.a_fvno, () => Irsaliye.a_fvno, value => Irsaliye.a_fvno = value,
                    label: Loc("vnosu"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_vnosu"), type: InputGroupType.VergiNo,
                    maxLengthText: "11", maxLength: 11, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
                AddQuavinexInput(tree, 4, Irsaliye.a_fpkod, () => Irsaliye.a_fpkod, value => Irsaliye.a_fpkod = value,
                    label: Loc("postakodu"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_postakodu"), type: InputGroupType.PostaKodu,
                    maxLengthText: "50", maxLength: 50, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
                AddQuavinexInput(tree, 5, Irsaliye.a_fvda, () => Irsaliye.a_fvda, value => Irsaliye.a_fvda = value,
                    label: Loc("vdairesi"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_vdairesi"), type: InputGroupType.Text,
                    maxLengthText: "50", maxLength: 50, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
                AddQuavinexInput(tree, 6, Irsaliye.a_ilgili, () => Irsaliye.a_ilgili, value => Irsaliye.a_ilgili = value,
                    label: Loc("cilgili"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_cilgili"), type: InputGroupType.Text,
                    maxLengthText: "99", maxLength: 99, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
            });

            AddTreeContent(builder, 1, "cariadresbilgileri", tree =>
            {
                AddQuavinexInput(tree, 0, Irsaliye.a_fadres1, () => Irsaliye.a_fadres1, value => Irsaliye.a_fadres1 = value,
                    label: Loc("adres") + " 1", infoTooltip: Loc("tooltip_satinalma_alisirsaliye_adres1"), type: InputGroupType.Text,
                    maxLengthText: "249", maxLength: 249, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
                AddQuavinexInput(tree, 1, Irsaliye.a_fadres2, () => Irsaliye.a_fadres2, value => Irsaliye.a_fadres2 = value,
                    label: Loc("adres") + " 2", infoTooltip: Loc("tooltip_satinalma_alisirsaliye_adres2"), type: InputGroupType.Text,
                    maxLengthText: "249", maxLength: 249, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
                AddQuavinexInput(tree, 2, Irsaliye.a_fsehir, () => Irsaliye.a_fsehir, value => Irsaliye.a_fsehir = value,
                    label: Loc("il"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_il"), type: InputGroupType.Text,
                    maxLengthText: "50", maxLength: 50, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
                AddQuavinexInput(tree, 3, Irsaliye.a_filce, () => Irsaliye.a_filce, value => Irsaliye.a_filce = value,
                    label: Loc("ilce"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_ilce"), type: InputGroupType.Text,
                    maxLengthText: "50", maxLength: 50, readOnly: BelgeKilit, divCssClass: InputDivCssClass);

                tree.OpenComponent<QuavinexTooltipButton>(4);
                tree.AddComponentParameter(5, "Text", Loc("caridenal"));
                // The cast to Action selects the parameterless CariBilgisiDoldur overload; the
                // method also exists with an address argument, so the bare method group would be
                // ambiguous here.
                tree.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, (Action)CariBilgisiDoldur));
                tree.AddComponentParameter(7, "CssClass", "float-end");
                // Disabled while the document is locked.
                tree.AddComponentParameter(8, "Enabled", !BelgeKilit);
                tree.CloseComponent();
            });
        }

        private void BuildAracTab(RenderTreeBuilder builder)
        {
            AddTreeContent(builder, 0, "tasimabilgisi", BuildTasimaBilgisi);
        }

        /// <summary>
        /// sevkBilgi is read once, at the start of the render, for the displayed values, while
        /// setters and expressions go through Irsaliye.irsaliyeSevkBilgi each time. Both point to
        /// the same object unless irsaliyeSevkBilgi is replaced between a render and an event.
        /// </summary>
        private void BuildTasimaBilgisi(RenderTreeBuilder builder)
        {
            var sevkBilgi = Irsaliye.irsaliyeSevkBilgi;

            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(0);
            builder.AddComponentParameter(1, "InfoTooltip", Loc("tooltip_satinalma_alisirsaliye_tasimaturu"));
            builder.AddComponentParameter(2, "Label", Loc("tasimaturu"));
            builder.AddComponentParameter(3, "AllowSearch", false);
            builder.AddComponentParameter(4, "ReadOnly", BelgeKilit);
            // Option 0 is labelled Arac and option 1 Kargo. Changing the value re-renders this
            // component, which switches the branch below.
            builder.AddComponentParameter(5, "Data", new Dictionary<int, string> { { 0, "Arac" }, { 1, "Kargo" } });
            builder.AddComponentParameter(6, "TextFieldName", "Value");
            builder.AddComponentParameter(7, "ValueFieldName", "Key");
            builder.AddComponentParameter(8, "Value", Irsaliye.irsaliyeSevkBilgi.a_sevktur);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Irsaliye.irsaliyeSevkBilgi.a_sevktur = value));
            builder.AddComponentParameter(10, "ValueExpression", (Expression<Func<int>>)(() => Irsaliye.irsaliyeSevkBilgi.a_sevktur));
            builder.CloseComponent();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "align-items-center justify-content-between d-flex w-100");
            AddQuavinexInput(builder, 13, sevkBilgi.a_gontar, () => Irsaliye.irsaliyeSevkBilgi.a_gontar, value => Irsaliye.irsaliyeSevkBilgi.a_gontar = value,
                label: Loc("tarih"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_tarih"),
                type: InputGroupType.DateTime, mask: DateTimeMask.ShortDate, readOnly: BelgeKilit);
            AddQuavinexInput(builder, 14, sevkBilgi.a_gonsaat, () => Irsaliye.irsaliyeSevkBilgi.a_gonsaat, value => Irsaliye.irsaliyeSevkBilgi.a_gonsaat = value,
                label: Loc("saat"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_saat"),
                type: InputGroupType.Time, mask: DateTimeMask.ShortTime, readOnly: BelgeKilit);
            builder.CloseElement();

            // A transport type of 0 renders the vehicle and driver fields and returns early. Any
            // other value, for example 1, renders only the carrier fields at sequences 34 to 38.
            if (sevkBilgi.a_sevktur == 0)
            {
                builder.OpenComponent<QuavinexPageSelectBox<AraclarModel, SatisDagitim.İrsaliye.Araclar>>(15);
                builder.AddComponentParameter(16, "InfoTooltip", Loc("tooltip_satinalma_alisirsaliye_arac"));
                builder.AddComponentParameter(17, "Label", Loc("arac"));
                builder.AddComponentParameter(18, "ReadOnly", BelgeKilit);
                // The page passes itself as the tab page so the popup page can be opened from this
                // component.
                builder.AddComponentParameter(19, "CurrentPage", (ITabLayoutPage)this);
                builder.AddComponentParameter(20, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                builder.AddComponentParameter(21, "Value", sevkBilgi.a_arac);
                builder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Irsaliye.irsaliyeSevkBilgi.a_arac = value));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexPageSelectBox<PersonelModel, FinansYonetimi.Personel.PersonelAra>>(23);
                // A list-only staff picker that serves as a popup source. Its Selecting copies the
                // driver's name, identity number and phone, or nulls all three when nothing was
                // chosen, and then calls StateHasChanged so the inputs below show the new values.
                builder.AddComponentParameter(24, "ListOnly", true);
                builder.AddComponentParameter(25, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<PersonelModel>>(this, e =>
                {
                    PersonelModel surucu = e.Model;
                    Irsaliye.irsaliyeSevkBilgi.a_suradi = surucu?.a_adi;
                    Irsaliye.irsaliyeSevkBilgi.a_surkimlik = surucu?.a_tckimlik;
                    Irsaliye.irsaliyeSevkBilgi.a_surtel = surucu?.a_tel;
                    StateHasChanged();
                }));
                builder.AddComponentParameter(26, "Label", Loc("personel"));
                builder.AddComponentParameter(27, "ReadOnly", BelgeKilit);
                builder.AddComponentParameter(28, "CurrentPage", (ITabLayoutPage)this);
                builder.AddComponentParameter(29, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                // Temp_Personel is set after render, and the editor button in the driver-name
                // field uses it to open the staff popup.
                builder.AddComponentReferenceCapture(30, component => Temp_Personel = (QuavinexPageSelectBox<PersonelModel, FinansYonetimi.Personel.PersonelAra>)component);
                builder.CloseComponent();

                AddQuavinexInput(builder, 31, sevkBilgi.a_suradi, () => Irsaliye.irsaliyeSevkBilgi.a_suradi, value => Irsaliye.irsaliyeSevkBilgi.a_suradi = value,
                    label: Loc("surucuadi"), readOnly: BelgeKilit,
                    buttons: buttons =>
                    {
                        buttons.OpenComponent<DxEditorButton>(0);
                        buttons.AddComponentParameter(1, "IconCssClass", "editor-icon editor-icon-more");
                        buttons.AddComponentParameter(2, "CssClass", "p-2");
                        buttons.AddComponentParameter(3, "Tooltip", Loc("personelsec"));
                        buttons.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async _ =>
                        {
                            // The null-conditional call skips opening when the picker has not been
                            // captured yet.
                            await Temp_Personel?.OpenPopupPage();
                        }));
                        buttons.CloseComponent();
                    });
                AddQuavinexInput(builder, 32, sevkBilgi.a_surkimlik, () => Irsaliye.irsaliyeSevkBilgi.a_surkimlik, value => Irsaliye.irsaliyeSevkBilgi.a_surkimlik = value,
                    label: Loc("kimlikno"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_kimlikno"), type: InputGroupType.KimlikNo,
                    maxLengthText: "11", maxLength: 11, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
                AddQuavinexInput(builder, 33, sevkBilgi.a_surtel, () => Irsaliye.irsaliyeSevkBilgi.a_surtel, value => Irsaliye.irsaliyeSevkBilgi.a_surtel = value,
                    label: Loc("telefon"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_telefon"), type: InputGroupType.Telefon,
                    maxLength: 99, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
                return;
            }

            // Carrier fields are shown only for non-zero transport types and are all limited to 99
            // characters.
            AddQuavinexInput(builder, 34, sevkBilgi.a_cari, () => Irsaliye.irsaliyeSevkBilgi.a_cari, value => Irsaliye.irsaliyeSevkBilgi.a_cari = value,
                label: Loc("tasiyicifirma"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_tasiyicifirma"), type: InputGroupType.Text,
                maxLength: 99, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
            AddQuavinexInput(builder, 35, sevkBilgi.a_tasiyicivkn, () => Irsaliye.irsaliyeSevkBilgi.a_tasiyicivkn, value => Irsaliye.irsaliyeSevkBilgi.a_tasiyicivkn = value,
                label: Loc("tasiyicifirmavkn"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_tasiyicifirmavkn"), type: InputGroupType.KimlikNo,
                maxLength: 99, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
            AddQuavinexInput(builder, 36, sevkBilgi.a_gonno, () => Irsaliye.irsaliyeSevkBilgi.a_gonno, value => Irsaliye.irsaliyeSevkBilgi.a_gonno = value,
                label: Loc("gonderino"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_gonderino"), type: InputGroupType.Text,
                maxLength: 99, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
            AddQuavinexInput(builder, 37, sevkBilgi.a_tasiyici, () => Irsaliye.irsaliyeSevkBilgi.a_tasiyici, value => Irsaliye.irsaliyeSevkBilgi.a_tasiyici = value,
                label: Loc("tasiyiciadi"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_tasiyiciadi"), type: InputGroupType.Text,
                maxLength: 99, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
            AddQuavinexInput(builder, 38, sevkBilgi.a_pplaka, () => Irsaliye.irsaliyeSevkBilgi.a_pplaka, value => Irsaliye.irsaliyeSevkBilgi.a_pplaka = value,
                label: Loc("plaka"), infoTooltip: Loc("tooltip_satinalma_alisirsaliye_plaka"), type: InputGroupType.Text,
                maxLength: 99, readOnly: BelgeKilit, divCssClass: InputDivCssClass);
        }

        /// <summary>
        /// Renders the discount controls on the left and a two-column summary card on the right.
        /// Every amount is formatted with "N2", which uses the current culture's separators and two
        /// decimals; for example, 1234.5 becomes "1,234.50" under an English culture.
        /// </summary>
        private void BuildTotals(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-12 d-flex flex-column flex-md-row justify-content-between");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex flex-column flex-start text-nowrap");
            builder.AddAttribute(6, "style", "flex: 0 0 auto;");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "d-flex flex-row align-items-end");
            // No readOnly value is passed, so the component's own default applies.
            AddQuavinexInput(builder, 9, Irsaliye.a_giskonto, () => Irsaliye.a_giskonto, value => Irsaliye.a_giskonto = value,
                label: Loc("geneliskonto"), infoTooltip: Loc("tooltip_satinalma_alisfaturasikayit_geneliskonto"), type: InputGroupType.Decimal);

            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(10);
            builder.AddComponentParameter(11, "AllowSearch", false);
            builder.AddComponentParameter(12, "TextFieldName", "Value");
            builder.AddComponentParameter(13, "ValueFieldName", "Key");
            // Discount types 1 to 3 map to localized keys, and the chosen key is kept in
            // GenelIskontoTur.
            builder.AddComponentParameter(14, "Data", new Dictionary<int, string>
            {
                { 1, Loc("yuzdelik") },
                { 2, Loc("fiyat") },
                { 3, Loc("fiyatkdvli") }
            });
            builder.AddComponentParameter(15, "DivCssClass", "align-items-center d-flex form-floating p-2");
            builder.AddComponentParameter(16, "Value", GenelIskontoTur);
            builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<int>(this, value => GenelIskontoTur = value));
            builder.AddComponentParameter(18, "ValueExpression", (Expression<Func<int>>)(() => GenelIskontoTur));
            builder.CloseComponent();

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "align-items-center d-flex p-2 mb-4");
            builder.AddAttribute(21, "style", "height: 40px;");
            builder.OpenComponent<QuavinexTooltipButton>(22);
            builder.AddComponentParameter(23, "Enabled", !BelgeKilit);
            builder.AddComponentParameter(24, "Text", Loc("iskuygula"));
            builder.AddComponentParameter(25, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                // A null discount is applied as 0, and the type comes from the combo above; the
                // button is enabled only while the document is unlocked.
                GenelIskontoUygula(Irsaliye.a_giskonto.GetValueOrDefault(), GenelIskontoTur);
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "d-flex flex-row");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "card card-flush border shadow-sm mt-4");
            builder.AddAttribute(30, "style", "min-width: 550px;");
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "card-body p-4");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "row g-0");

            // Shared class strings for the summary rows. The last row of each column uses a class
            // without border-bottom, and the grand total row gets a highlighted background
            // instead.
            const string row = "d-flex align-items-center justify-content-between px-4 py-1 border-bottom";
            const string label = "text-muted fw-semibold fs-6";
            const string amount = "fw-bold fs-5 text-gray-800";
            const string discount = "fw-bold fs-5 text-danger";

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "col-6 border-end");
            // Amounts are read from the total fields at render time, so they change on screen only
            // after those fields are recomputed and the component renders again.
            AddTotalRow(builder, 37, row, label, amount, "toplam", toplam.ToString("N2"));
            AddTotalRow(builder, 38, row, label, discount, "kiskontotoplam", kiskontotoplam.ToString("N2"));
            AddTotalRow(builder, 39, row, label, discount, "giskontotoplam", giskontotoplam.ToString("N2"));
            AddTotalRow(builder, 40, row, label, amount, "aratoplam", aratoplam.ToString("N2"));
            AddTotalRow(builder, 41, row, label, amount, "gnvertop", genelvergitoplam.ToString("N2"));
            AddTotalRow(builder, 42, "d-flex align-items-center justify-content-between px-4 py-1", label, amount, "tevkifattutari", tevkifattutari.ToString("N2"));
            builder.CloseElement();

            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "col-6");
            AddTotalRow(builder, 45, row, label, amount, "otvtoplami", otvtoplami.ToString("N2"));
            AddTotalRow(builder, 46, row, label, amount, "kdvtoplami", kdvtoplami.ToString("N2"));
            AddTotalRow(builder, 47, row, label, amount, "oivtoplami", oivtoplami.ToString("N2"));
            AddTotalRow(builder, 48, row, label, amount, "stopajtoplami", stopajtoplami.ToString("N2"));
            AddTotalRow(builder, 49, row, label, amount, "doviztop", doviztop.ToString("N2"));
            AddTotalRow(builder, 50, "d-flex align-items-center justify-content-between px-4 py-1 bg-primary rounded-bottom-end",
                "text-white fw-bold fs-6", "fw-bolder fs-4 text-white", "geneltoplam", geneltoplam.ToString("N2"));
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one label/value line in its own region; the value arrives already formatted, and
        /// only the label is localized here.
        /// </summary>
        private void AddTotalRow(RenderTreeBuilder builder, int sequence, string rowCssClass, string labelCssClass, string valueCssClass, string labelKey, string value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", rowCssClass);
            builder.OpenElement(2, "span");
            builder.AddAttribute(3, "class", labelCssClass);
            builder.AddContent(4, Loc(labelKey));
            builder.CloseElement();
            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "class", valueCssClass);
            builder.AddContent(7, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Writes the shared parameters at fixed sequences 1 to 11 onto a component the caller has
        /// already opened at sequence 0 inside a region. The caller adds any extra parameters from
        /// 12 upward and then closes the component.
        /// </summary>
        private void AddSelectBoxParameters(RenderTreeBuilder builder, string label, string infoTooltip, string headerText, string nullText,
            bool isReadOnly, Expression<Func<int?>> forExpression, List<GridColumnConfig> gridColumns, int? value, Action<int?> setValue,
            string divCssClass = null, bool withPageFunctions = true)
        {
            // PageFunctions is skipped for boxes without a popup page, and DivCssClass only when
            // the caller gives none, so the component default applies.
            if (withPageFunctions)
                builder.AddComponentParameter(1, "PageFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(2, "For", forExpression);
            builder.AddComponentParameter(3, "IsReadOnly", isReadOnly);
            builder.AddComponentParameter(4, "Label", label);
            builder.AddComponentParameter(5, "InfoTooltip", infoTooltip);
            builder.AddComponentParameter(6, "HeaderText", headerText);
            builder.AddComponentParameter(7, "NullText", nullText);
            if (divCssClass != null)
                builder.AddComponentParameter(8, "DivCssClass", divCssClass);
            builder.AddComponentParameter(9, "GridColumns", gridColumns);
            builder.AddComponentParameter(10, "Value", value);
            // Because the callback is created with this as receiver, a selection writes through
            // setValue and then re-renders this component.
            builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
        }

        /// <summary>
        /// Adds a QUAVINEXInput bound through Value, ValueChanged and ValueExpression. Optional
        /// parameters are added only when given, so the component's own defaults apply otherwise.
        /// It must be called with its own sequence because everything inside is numbered from 0 in
        /// a region.
        /// </summary>
        private void AddQuavinexInput<TValue>(RenderTreeBuilder builder, int sequence, TValue value, Expression<Func<TValue>> valueExpression,
            Action<TValue> setValue = null, string label = null, string infoTooltip = null, InputGroupType? type = null,
            bool? readOnly = null, int? maxLength = null, string maxLengthText = null, string mask = null, string divCssClass = null,
            List<string> shortcutKeys = null, EventCallback<KeyboardEventArgs>? shortcutPressed = null, RenderFragment buttons = null)
        {
            builder.OpenRegion(sequence);
            // TValue is inferred from the value argument and must match the type of
            // valueExpression, for example int? for the id fields or string for text fields.
            builder.OpenComponent<QUAVINEXInput<TValue>>(0);
            if (infoTooltip != null)
                builder.AddComponentParameter(1, "InfoTooltip", infoTooltip);
            if (type.HasValue)
                builder.AddComponentParameter(2, "Type", type.Value);
            if (maxLengthText != null)
                builder.AddAttribute(3, "maxlength", maxLengthText);
            if (maxLength.HasValue)
                builder.AddComponentParameter(4, "MaxLength", maxLength);
            if (mask != null)
                builder.AddComponentParameter(5, "Mask", mask);
            if (label != null)
                builder.AddComponentParameter(6, "Label", label);
            if (readOnly.HasValue)
                builder.AddComponentParameter(7, "ReadOnly", readOnly.Value);
            if (divCssClass != null)
                builder.AddComponentParameter(8, "DivCssClass", divCssClass);
            if (shortcutKeys != null)
                builder.AddComponentParameter(9, "ShortcutKeys", shortcutKeys);
            if (shortcutPressed.HasValue)
                builder.AddComponentParameter(10, "ShortcutKeyPressed", shortcutPressed.Value);
            builder.AddComponentParameter(11, "Value", value);
            // Without a setter no ValueChanged is sent, which makes inputs such as the type label
            // and the document-type text display-only.
            if (setValue != null)
                builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
            // ValueExpression is always supplied, because it identifies the bound field to the
            // cascaded EditContext for validation.
            builder.AddComponentParameter(13, "ValueExpression", valueExpression);
            if (buttons != null)
                builder.AddComponentParameter(14, "Buttons", buttons);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
