/*
 * Fills in and saves an output control form inside a tab. OnCreatingPage picks the mode from the
 * page parameters. A positive "id" loads a saved form; otherwise the form id and type are copied
 * into the fresh model, and its name is taken from the form definition. Save is wired to the
 * single footer button. It requires a production order and copies that order's number into the
 * model. It then updates or inserts depending on model.id, and after success it refreshes a parent
 * form list, if any, and closes the tab.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace Client.Pages.Uretim.Form
{
    /// <summary>
    /// Fills in an output (packing/shipment) control form: a new one from the definition chosen in
    /// the list ("formid", "formtur"), or a saved one ("id").
    /// </summary>
    public partial class CikisSevkForm
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private ApiService Api { get; set; }

        private MessageBox MessageBox;
        private ToastProvider Toast;
        /// <summary>
        /// A new form starts dated today with sonuc 1; loading a saved form replaces the whole
        /// object.
        /// </summary>
        private UretimCikisFormModel model = new UretimCikisFormModel() { tarih = DateTime.Today, sonuc = 1 };

        public string Title { get; set; } = "Çıkış Kontrol Formu";
        public string Id { get; set; } = "uretim_cikis_sevk_form";
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => false;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.FloatingMenuBar;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public bool FromPopup { get; set; }

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        protected override void OnInitialized()
        {
            Title = Localizer["cikiskontrolformu"];

            // The footer holds one button, wired to Save.
            _footerFragment = context => __builder =>
            {
                __builder.OpenComponent<QuavinexTooltipButton>(0);
                __builder.AddComponentParameter(1, "TooltipText", Localizer["kaydet"].Value);
                __builder.AddComponentParameter(2, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(3, "IconCssClass", "fas fa-save fs-4");
                __builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                __builder.CloseComponent();
            };
        }

        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // TryParse leaves id at 0 when the parameter is missing, null or not a number, which
            // selects the new-form branch. Example: "12" loads form 12; "abc" or no key prepares a
            // new one.
            int.TryParse(PageParameters?.GetValueOrDefault("id")?.ToString(), out int id);
            if (id > 0)
            {
                var request = Api.Send<UretimCikisFormModel>(EndPoints.UretimCikisFormGet, ("id", id.ToString()));
                // Success is judged on DURUM alone, plus a non-null ICERIK; on failure model keeps
                // its new-form defaults.
                if (request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && request.Response.ICERIK != null)
                {
                    model = request.Response.ICERIK;
                }
                else
                {
                    Toast?.ShowError(Localizer["verilergetirilemedi lutfensonradantekrardeneyiniz"] + " " + request.Response?.MESAJ);
                }
            }
            else
            {
                // Missing or unparsable values become 0, so form_id and tur can both be 0.
                int.TryParse(PageParameters?.GetValueOrDefault("formid")?.ToString(), out int formid);
                int.TryParse(PageParameters?.GetValueOrDefault("formtur")?.ToString(), out int formtur);
                model.form_id = formid;
                model.tur = formtur;

                var tanim = Api.Send<CikisFormTanimlariModel>(EndPoints.UretimCikisFormTanimlariGet, ("id", formid.ToString()));
                // A failed definition fetch leaves form_adi unset and shows no message.
                if (tanim.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    model.form_adi = tanim.Response.ICERIK?.aciklama;
                }
            }

            // Needed because model may have been replaced or changed outside a UI event.
            StateHasChanged();
            // The method has no await of its own; this line only keeps it async.
            await Task.CompletedTask;
        }

        protected virtual async Task Save()
        {
            // uretim_id is nullable; a form without a production order is never sent.
            if (model.uretim_id == null)
            {
                Toast?.ShowError(Localizer["uretimemriseciniz"]);
                return;
            }

            // The order is fetched only for its number; if that fetch fails, the current
            // uretim_adi is kept.
            var uretim = Api.Send<UretimEmriModel>(EndPoints.UretimEmriGet, ("id", model.uretim_id.ToString()));
            model.uretim_adi = uretim.Response?.ICERIK?.uretim_no ?? model.uretim_adi;

            // A positive id means the form was loaded or already inserted, so it is updated; 0
            // inserts.
            if (model.id > 0)
            {
                var result = Api.Send<bool>(EndPoints.UretimCikisFormUpdate, model);
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    Toast?.ShowSuccess(Localizer["kayitguncellendi"]);
                }
                else
                {
                    Toast?.ShowError(Localizer["kayitsirasindabirhataolustu"] + " " + result.Response?.MESAJ);
                    // On failure the tab stays open with the entered data.
                    return;
                }
            }
            else
            {
                var result = Api.Send<int>(EndPoints.UretimCikisFormInsert, model);
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    // The returned id is stored, so a second Save updates instead of inserting
                    // again.
                    model.id = result.Response.ICERIK;
                    Toast?.ShowSuccess(Localizer["kayitbasarili"]);
                }
                else
                {
                    Toast?.ShowError(Localizer["kayitsirasindabirhataolustu"] + " " + result.Response?.MESAJ);
                    return;
                }
            }

            // When the parent is the form list, its OnSinglePageAlreadyOpenOpened is called with
            // null before the tab closes.
            if (Parent is CikisSevkFormList list)
            {
                await list.OnSinglePageAlreadyOpenOpened(null);
            }
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                await layout.ClosePage(this);
            }
        }

        public void Dispose()
        {
        }
    }
}
