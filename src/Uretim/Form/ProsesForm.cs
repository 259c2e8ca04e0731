/*
 * Shows and saves one process/quality-control form as a tab page, with the markup built by hand in
 * BuildRenderTree. The header binds a production order, a read-only form id and a pass/fail
 * result, and the body renders one row per entry in model.alan_list, with the control picked by
 * that entry's tanim.tur. On first render a "formid" page parameter loads a form definition and
 * seeds a new model with one field per definition field, while an "id" parameter loads a saved
 * model instead. The footer built in OnInitializedAsync saves with insert or update, chosen again
 * by the same "formid" parameter, then opens ProsesFormListesi and closes this tab.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Components;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using DevExpress.XtraReports.Web.Extensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;

namespace Client.Pages.Uretim.Form
{
    /// <summary>
    /// Implements ITabLayoutPage, so the Page Interface region plus Title, Id and FooterType are
    /// the members the tab layout works with; PageParameters decides whether the page loads a
    /// definition or a saved record.
    /// </summary>
    public class ProsesForm : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        /// <summary>
        /// MessageBox and Toast are assigned by reference captures at the end of BuildRenderTree,
        /// so they are null until the first render finishes; every use goes through Toast?. for
        /// that reason.
        /// </summary>
        private MessageBox MessageBox;
        private ToastProvider Toast;
        /// <summary>
        /// Holds the loaded definition only in the "formid" mode; in the "id" mode it stays an
        /// empty instance.
        /// </summary>
        private ProsesFormTanimlariModel FormTanim = new ProsesFormTanimlariModel();
        /// <summary>
        /// The single piece of state shared by rendering, loading and saving; the "id" load
        /// replaces the whole object, and every input's ValueChanged writes straight back into it.
        /// </summary>
        private UretimProsesFormModel model = new UretimProsesFormModel();
        /// <summary>
        /// Overwritten with the localized title in OnInitializedAsync.
        /// </summary>
        public string Title { get; set; } = "Proses/Kalite Kontrol Formu";
        public string Id { get; set; } = "uretim_proses_form";
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.FloatingMenuBar;
        /// <summary>
        /// Captured during rendering and filled by the record-info footer button through Init.
        /// </summary>
        protected KayitBilgisi KayitBilgisi;

        /// <summary>
        /// Sequence numbers are fixed per source position; inside the field loop the same numbers
        /// repeat for every item, so the renderer matches rows by order, and the numbering ranges
        /// are spaced so that no two call sites overlap.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row mt-4 mx-2");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex flex-column-fluid flex-md-nowrap flex-wrap gap-0 gap-md-5");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "w-100");
            // The production order chosen here goes straight into model.uretim_id;
            // ClickedSaveButton refuses to save while it is null or 0.
            builder.OpenComponent<QUAVINEXSelectBoxInput<UretimEmriModel>>(8);
            builder.AddComponentParameter(9, "InfoTooltip", Localizer["tooltip_finans_uretim_prosesform_uretimemri"].Value);
            builder.AddComponentParameter(10, "Label", Localizer["uretimemri"].Value);
            builder.AddComponentParameter(11, "DivCssClass", "align-items-center col-12 d-flex p-2");
            builder.AddComponentParameter(12, "Value", model.uretim_id);
            builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { model.uretim_id = value; }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "w-100");
            // Read-only because form_id comes from the "formid" page parameter or from the loaded
            // record, not from the user.
            builder.OpenComponent<QUAVINEXSelectBoxInput<ProsesFormTanimlariModel>>(16);
            builder.AddComponentParameter(17, "InfoTooltip", Localizer["tooltip_finans_uretim_prosesform_form"].Value);
            builder.AddComponentParameter(18, "Label", Localizer["form"].Value);
            builder.AddComponentParameter(19, "ReadOnly", true);
            builder.AddComponentParameter(20, "DivCssClass", "align-items-center col-12 d-flex p-2");
            builder.AddComponentParameter(21, "Value", model.form_id);
            builder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { model.form_id = value; }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "w-100");
            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(25);
            builder.AddComponentParameter(26, "InfoTooltip", Localizer["tooltip_finans_uretim_prosesform_sonuc"].Value);
            builder.AddComponentParameter(27, "Label", Localizer["sonuc"].Value);
            builder.AddComponentParameter(28, "AllowNull", false);
            builder.AddComponentParameter(29, "DivCssClass", "align-items-center d-flex flex-nowrap p-2 ");
            builder.AddComponentParameter(30, "TextFieldName", "Value");
            builder.AddComponentParameter(31, "ValueFieldName", "Key");
            // Result choices: key 0 shows "Başarısız" and key 1 shows "Başarılı"; AllowNull false
            // and the 0 set for new forms mean model.sonuc normally holds one of these two keys.
            builder.AddComponentParameter(32, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string>() { { 0, "Başarısız" }, { 1, "Başarılı" } });
            builder.AddComponentParameter(33, "CssClass", "quavinex-text-input p-2 w-100");
            builder.AddComponentParameter(34, "Value", model.sonuc);
            builder.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { model.sonuc = value; }));
            builder.AddComponentParameter(36, "ValueExpression", (Expression<Func<int?>>)(() => model.sonuc));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(37, "<hr>");

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "tab-pane fade show active");
            builder.AddAttribute(40, "id", "fatura_tab_panel");
            builder.AddAttribute(41, "role", "tabpanel");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(44, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "w-100 overflow-hidden");
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "row mx-0");
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "col-12");

            // Each field's tur picks its control: 1 text, 2 number, 3 decimal, 4 checkbox, 5 date,
            // 6 a heading showing the value; any other tur renders no control and only the
            // optional extra rows below. Every control stores its value as a string in item.deger.
            foreach (UretimProsesFormAlanModel item in model.alan_list)
            {
                builder.OpenElement(51, "div");
                builder.AddAttribute(52, "class", "d-flex flex-row gap-2 my-4");

                if (item.tanim.tur == 1)
                {
                    // Base sequences 53, 63 and 73 are ten apart because RenderInput uses its base
                    // plus up to 8 more numbers.
                    RenderInput(builder, 53, Localizer["tooltip_finans_uretim_prosesform_aciklama"], item.tanim.aciklama, false, InputGroupType.Text, item.deger, value => item.deger = value, () => item.deger);
                }
                else if (item.tanim.tur == 2)
                {
                    RenderInput(builder, 63, Localizer["tooltip_finans_uretim_prosesform_aciklama"], item.tanim.aciklama, false, InputGroupType.Number, item.deger, value => item.deger = value, () => item.deger);
                }
                else if (item.tanim.tur == 3)
                {
                    RenderInput(builder, 73, Localizer["tooltip_finans_uretim_prosesform_aciklama"], item.tanim.aciklama, false, InputGroupType.Decimal, item.deger, value => item.deger = value, () => item.deger);
                }
                else if (item.tanim.tur == 4)
                {
                    builder.OpenComponent<QUAVINEXCheckboxInput>(83);
                    builder.AddComponentParameter(84, "InfoTooltip", Localizer["tooltip_finans_uretim_prosesform_aciklama"].Value);
                    builder.AddComponentParameter(85, "Label", item.tanim.aciklama);
                    // The checkbox takes an int, so an empty deger is read as "0"; any other
                    // content must be integer text, for example "1" becomes 1.
                    builder.AddComponentParameter(86, "CheckboxValueInt", (int?)Convert.ToInt32(string.IsNullOrEmpty(item.deger) ? "0" : item.deger));
                    builder.AddComponentParameter(87, "CheckboxValueIntChanged", EventCallback.Factory.Create<int?>(this, newValue =>
                    {
                        // A null from the checkbox is stored as "0", so after a toggle deger holds
                        // the integer as text.
                        item.deger = (newValue ?? 0).ToString();
                    }));
                    builder.CloseComponent();
                }
                else if (item.tanim.tur == 5)
                {
                    // If parsing fails, date stays DateTime.MinValue and the picker shows today
                    // instead. An empty item.deger takes that shown date; otherwise it is only
                    // written when the picker raises ValueChanged.
                    DateTime.TryParse(item.deger, out DateTime date);

                    if (date == DateTime.MinValue)
                    {
                        date = DateTime.Today;

                        if (string.IsNullOrEmpty(item.deger))
                            item.deger = date.ToString("yyyy-MM-dd");
                    }

                    // The picker gets the parsed or substituted date and never a raw string.
                    builder.OpenComponent<QuavinexDateEdit>(88);
                    builder.AddComponentParameter(89, "InfoTooltip", Localizer["tooltip_finans_uretim_prosesform_aciklama"].Value);
                    builder.AddComponentParameter(90, "Label", item.tanim.aciklama);
                    builder.AddComponentParameter(91, "Value", date);
                    builder.AddComponentParameter(92, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, newDate =>
                    {
                        // Only updates the captured local; the value that is kept and saved is
                        // item.deger on the next line.
                        date = newDate;
                        // Uses the same yyyy-MM-dd format as the default written above, so a
                        // stored value parses back to the same day on the next render.
                        item.deger = newDate.ToString("yyyy-MM-dd");
                    }));
                    builder.AddComponentParameter(93, "CssClass", "col-md-3 col-12");
                    builder.AddComponentParameter(94, "LabelCssClass", "col-4 text-start quavinex-default-input-text me-3");
                    builder.CloseComponent();
                }
                else if (item.tanim.tur == 6)
                {
                    // Type 6 is display only: deger is shown as heading text with no input, and
                    // for a new form it comes from the definition's varsayilan.
                    builder.OpenElement(95, "h2");
                    builder.AddAttribute(96, "class", "my-3");
                    builder.AddContent(97, item.deger);
                    builder.CloseElement();
                }

                // Start and end values appear as read-only text rows beside the field, and only
                // for types other than checkbox (4) and heading (6); an empty or null value hides
                // the row.
                if (!string.IsNullOrEmpty(item.tanim.baslangic_deger) && item.tanim.tur != 4 && item.tanim.tur != 6)
                {
                    RenderInput(builder, 98, Localizer["tooltip_finans_uretim_prosesform_baslangicdegeri"], "Başlangıç Değer", true, InputGroupType.Text, item.tanim.baslangic_deger, value => item.tanim.baslangic_deger = value, () => item.tanim.baslangic_deger);
                }

                if (!string.IsNullOrEmpty(item.tanim.bitis_deger) && item.tanim.tur != 4 && item.tanim.tur != 6)
                {
                    RenderInput(builder, 108, Localizer["tooltip_finans_uretim_prosesform_bitisdegeri"], "Bitiş Değer", true, InputGroupType.Text, item.tanim.bitis_deger, value => item.tanim.bitis_deger = value, () => item.tanim.bitis_deger);
                }

                // The extra description row has no type filter, so it appears under headings and
                // checkboxes as well whenever ek_aciklama is not empty.
                if (!string.IsNullOrEmpty(item.tanim.ek_aciklama))
                {
                    RenderInput(builder, 118, Localizer["tooltip_finans_uretim_prosesform_ekaciklama"], "Ek Açıklama", true, InputGroupType.Text, item.tanim.ek_aciklama, value => item.tanim.ek_aciklama = value, () => item.tanim.ek_aciklama);
                }

                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Numbering continues at 128 because the last RenderInput call starts at 118 and may
            // use up to 126.
            builder.OpenComponent<MessageBox>(128);
            builder.AddComponentReferenceCapture(129, reference => MessageBox = (MessageBox)reference);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(130);
            builder.AddComponentReferenceCapture(131, reference => Toast = (ToastProvider)reference);
            builder.CloseComponent();

            builder.OpenComponent<KayitBilgisi>(132);
            builder.AddComponentReferenceCapture(133, reference => KayitBilgisi = (KayitBilgisi)reference);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders one QUAVINEXInput&lt;string&gt; using sequence through sequence+8; when readOnly
        /// is false, sequence+3 is skipped, which is allowed because sequence numbers only need to
        /// increase, not be contiguous. The Action is wrapped in an EventCallback tied to this
        /// component, so the page re-renders after each change.
        /// </summary>
        private void RenderInput(RenderTreeBuilder builder, int sequence, string tooltip, string label, bool readOnly, InputGroupType type, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression)
        {
            builder.OpenComponent<QUAVINEXInput<string>>(sequence);
            builder.AddComponentParameter(sequence + 1, "InfoTooltip", tooltip);
            builder.AddComponentParameter(sequence + 2, "Label", label);

            if (readOnly)
                builder.AddComponentParameter(sequence + 3, "ReadOnly", true);

            builder.AddComponentParameter(sequence + 4, "InputType", type);
            builder.AddComponentParameter(sequence + 5, "LabelWidth", (int?)45);
            builder.AddComponentParameter(sequence + 6, "Value", value);
            builder.AddComponentParameter(sequence + 7, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.AddComponentParameter(sequence + 8, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Loading runs after the first render, when the Toast reference has already been captured,
        /// so load errors can be shown; the page first appears with the empty model and then
        /// updates.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // A missing "formid" key gives a default pair whose Value is null, so TryParse
                // fails and the "id" branch runs; for example formid 7 sets form_id to 7 and
                // fetches definition 7.
                if (int.TryParse(PageParameters.FirstOrDefault(p => p.Key == "formid").Value?.ToString(), out int formid))
                {
                    model.form_id = formid;
                    model.sonuc = 0;
                    
                    // Api.Send is called without await and returns its result directly; success
                    // needs both HTTP 200 and a DURUM equal to the message for NUMARATOR.BASARILI.
                    RequestResultModel<ProsesFormTanimlariModel> request = Api.Send<ProsesFormTanimlariModel>(EndPoints.UretimProsesFormTanimlariGet, ("id", formid.ToString()));

                    if (request.Status == HttpStatusCode.OK)
                    {
                        if (request.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                        {
                            // A successful response with no ICERIK falls back to an empty
                            // definition instead of null.
                            FormTanim = request.Response.ICERIK ?? new();

                            FormTanim.alanlar.ForEach(tanim =>
                            {
                                // Each definition field becomes one form field: deger starts from
                                // varsayilan, tanim keeps the definition entry for rendering, and
                                // master copies model.id as it stands at this point.
                                model.alan_list.Add(new UretimProsesFormAlanModel()
                                {
                                    alan_id = tanim.id,
                                    deger = tanim.varsaylan,
                                    master = model.id,
                                    tanim = tanim
                                });
                            });

                            // Needed because the data arrives after rendering, and nothing else
                            // would trigger another render here.
                            StateHasChanged();

                            return;
                        }
                    }

                    // Reached on a non-200 status or on a response whose DURUM is not the success
                    // message.
                    Toast?.ShowError(Localizer["verilergetirilemedilutfendahasonratekrartryiniz"]);
                }
                else
                {
                    // If "id" is missing or not numeric, id stays 0 and the request is still sent
                    // with "0".
                    int.TryParse(PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out int id);

                    RequestResultModel<UretimProsesFormModel> request = Api.Send<UretimProsesFormModel>(EndPoints.UretimProsesFormGet, ("id", id.ToString()));

                    if (request.Status == HttpStatusCode.OK)
                    {
                        if (request.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI) && request.Response != null)
                        {
                            // The loaded model brings its own alan_list with tanim entries, which
                            // is why FormTanim is not needed in this mode.
                            model = request.Response.ICERIK ?? new();

                            StateHasChanged();

                            return;
                        }
                    }

                    Toast?.ShowError(Localizer["verilergetirilemedilutfendahasonratekrartryiniz"]);
                }
            }

            // Only reached when loading failed or on later renders; the success paths return
            // before it.
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Sets the title and builds the footer fragment once; the method contains no awaited work.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["proseskalitekontrolformu"];

            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", Localizer["kaydet"].Value);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedSaveButton));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddComponentParameter(8, "TooltipText", Localizer["kayitbilgisi"].Value);
                builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(10, "IconCssClass", "fas fa-circle-info fs-4");
                builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    // Hands the model's created-by and modified-by users, dates and times to the
                    // record-info component; nothing happens while it is still null.
                    KayitBilgisi?.Init(model.kayit_kullanici, model.degistiren_kullanici, model.kayit_tarihi, model.kayit_saati, model.degistirilme_tarihi, model.degistirilme_saati);
                }));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(12);
                builder.AddComponentParameter(13, "TooltipText", Localizer["kapat"].Value);
                builder.AddComponentParameter(14, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(15, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Closes through the current tab layout; if none is found, the click does
                    // nothing.
                    TabPageLayout? layout = TabPageManager.GetTabLayout();

                    if (layout != null)
                        await layout.ClosePage(this, true);
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
        }

        protected async Task ClickedSaveButton()
        {
            // A missing or zero production order stops the save before any request is sent.
            if ((model.uretim_id == null) || (model.uretim_id == 0))
            {
                Toast?.ShowError(Localizer["gecerlibiruretimemrigiriniz"]);

                return;
            }

            // The mode follows the page parameter, not model.id: with "formid" the model is
            // inserted and the reply carries an int, and otherwise it is updated and the reply
            // carries a bool.
            if (int.TryParse(PageParameters.FirstOrDefault(p => p.Key == "formid").Value?.ToString(), out int formid))
            {
                RequestResultModel<int> request = Api.Send<int>(EndPoints.UretimProsesFormInsert, model);

                if (request.Status == HttpStatusCode.OK)
                {
                    if (request.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        Toast?.ShowSuccess(Localizer["basariylakaydedildi"]);

                        TabPageLayout? layout = TabPageManager.GetTabLayout();

                        if (layout != null)
                        {
                            // The list page is opened first and this page is closed afterwards,
                            // both through the same layout.
                            await layout.OpenPage<ProsesFormListesi>();

                            await layout.ClosePage(this, false);
                        }

                        return;
                    }
                }

                // Shows the server's MESAJ when there is one, otherwise the generic localized save
                // error.
                Toast?.ShowError(request.Response?.MESAJ ?? Localizer["kaydedilirkenhataolustu"]);
            }
            else
            {
                RequestResultModel<bool> request = Api.Send<bool>(EndPoints.UretimProsesFormUpdate, model);

                if (request.Status == HttpStatusCode.OK)
                {
                    if (request.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI))
                    {
                        Toast?.ShowSuccess(Localizer["basariylakaydedildi"]);

                        TabPageLayout? layout = TabPageManager.GetTabLayout();

                        if (layout != null)
                        {
                            await layout.OpenPage<ProsesFormListesi>();

                            await layout.ClosePage(this, false);
                        }

                        return;
                    }
                }

                // Same failure handling as the insert branch, covering both a non-200 status and a
                // non-success DURUM.
                Toast?.ShowError(request.Response?.MESAJ ?? Localizer["kaydedilirkenhataolustu"]);
            }
        }

        #region Page Interface Variables
        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }
        /// <summary>
        /// Always true for this page.
        /// </summary>
        public bool SinglePage => true;
        /// <summary>
        /// Read by OnAfterRenderAsync and ClickedSaveButton, which look only at the keys "formid"
        /// and "id".
        /// </summary>
        public Dictionary<string, object>? PageParameters { get; set; }


        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Backed by _footerFragment, which OnInitializedAsync assigns; before that it is null.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get ; set ; }
        #endregion

        #region IDisposable
        /// <summary>
        /// Releases nothing; the component holds no subscriptions or handles to free.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }
}
