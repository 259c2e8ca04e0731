/*
 * Shows a popup form for adding or editing one group record (GruplarModel) with a type, a code and
 * a name. OnInitialized loads the selectable types once from the API. A caller then calls Init,
 * which either prepares a new record with a suggested code or loads an existing one by id, and
 * opens the popup. Save decides between update and insert from grup.id, then closes the popup,
 * shows a toast and raises Callback. Closing the popup routes to Dispose, which resets grup and
 * DisableCombo so the next Init starts from a blank form.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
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


namespace Client.Pages.SistemAraclari
{
    /// <summary>
    /// Hosted by a parent that keeps a reference to it and calls Init. The popup and toast
    /// references exist only after the first render.
    /// </summary>
    public class OzelKod : ComponentBase
    {
        /// <summary>
        /// Raised only after a successful insert or update, so the owner can reload its data.
        /// InvokeAsync is started without being awaited.
        /// </summary>
        [Parameter] public EventCallback Callback { get; set; }
        /// <summary>
        /// Narrows the type list in OnInitialized: 3 keeps only the entry whose id is 3, while null
        /// or 0 keeps every type. It is read only once, so changing it later does not filter again.
        /// </summary>
        [Parameter] public int? GrupTur { get; set; }

        #region Servisler
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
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
        [Inject] private IKTTheme KTTheme { get; set; }
        #endregion

        #region Degiskenler
        // Liste Formunun Acılıs Kapanısının Kontrolü
        ToastProvider Toast {get; set;}
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree. It stays null before the first
        /// render, which is why Init and Save call it through ?.
        /// </summary>
        Popup popup { get; set; }

        //Combobox un elemanları
        List<GrupTurModel> turList { get; set; } = new List<GrupTurModel>();

        //Kullanıcının Ekleyeceği Yada Guncelleyeceği Veriler
        GruplarModel grup = new GruplarModel();

        /// <summary>
        /// Set to true when Init loads an existing record, so the type cannot be changed while
        /// editing. It goes back to false for new records and in Dispose.
        /// </summary>
        bool DisableCombo { get; set; }
        #endregion

        #region Görünüm
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            // Closing the popup, whether by Save or by the user, clears the form through Dispose.
            builder.AddAttribute(1, "Closed", EventCallback.Factory.Create<DevExpress.Blazor.PopupClosedEventArgs>(this, Dispose));
            builder.AddAttribute(2, "Body", (RenderFragment<DevExpress.Blazor.IPopupElementInfo>)(context => body =>
            {
                body.OpenComponent<ComboBoxInput<GrupTurModel, int?>>(3);
                body.AddAttribute(4, "InfoTooltip", (string)Localizer["tooltip_grup_tur"]);
                body.AddAttribute(5, "Label", (string)Localizer["tur"]);
                body.AddAttribute(6, "ReadOnly", DisableCombo);
                body.AddAttribute(7, "AllowSearch", false);
                body.AddAttribute(8, "TextFieldName", "adi");
                body.AddAttribute(9, "ValueFieldName", "id");
                body.AddAttribute(10, "Data", (IEnumerable<GrupTurModel>)turList);
                body.AddAttribute(11, "Value", grup.grup_tur);
                // Writes the chosen type straight into grup, so Save sends whatever the combo
                // currently shows.
                body.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => { grup.grup_tur = value; }));
                body.AddAttribute(13, "ValueExpression", (Expression<Func<int?>>)(() => grup.grup_tur));
                body.CloseComponent();

                body.OpenComponent<QUAVINEXInput<string>>(15);
                body.AddAttribute(16, "InfoTooltip", (string)Localizer["tooltip_grup_kodu"]);
                body.AddAttribute(17, "Label", (string)Localizer["kodu"]);
                body.AddAttribute(18, "InputGroupType", InputGroupType.Default);
                body.AddAttribute(19, "ShortcutKeys", new List<string> { "F5" });
                // Pressing F5 in the code field asks for the next number from the gruplar table's
                // a_id column, the same call Init uses for a new record.
                body.AddAttribute(20, "OnShortcut", EventCallback.Factory.Create<KeyboardEventArgs>(this, () => { grup.kod = ApiManager.GetMaxSayiTablo(Api, "gruplar", "a_id"); }));
                body.AddAttribute(21, "Value", grup.kod);
                body.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { grup.kod = value; }));
                body.AddAttribute(23, "ValueExpression", (Expression<Func<string>>)(() => grup.kod));
                body.CloseComponent();

                body.OpenComponent<QUAVINEXInput<string>>(25);
                body.AddAttribute(26, "InfoTooltip", (string)Localizer["tooltip_grup_adi"]);
                body.AddAttribute(27, "Label", (string)Localizer["adi"]);
                body.AddAttribute(28, "InputGroupType", InputGroupType.Default);
                body.AddAttribute(29, "Value", grup.adi);
                body.AddAttribute(30, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { grup.adi = value; }));
                body.AddAttribute(31, "ValueExpression", (Expression<Func<string>>)(() => grup.adi));
                body.CloseComponent();
            }));
            builder.AddAttribute(32, "FooterTemplate", (RenderFragment<DevExpress.Blazor.IPopupElementInfo>)(context => footer =>
            {
                footer.OpenComponent<QuavinexTooltipButton>(33);
                footer.AddAttribute(34, "Text", (string)Localizer["kaydet"]);
                // The footer button is the only path to Save.
                footer.AddAttribute(35, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                footer.CloseComponent();
            }));
            // Keeps the Popup instance so Init can Show it and Save can Close it.
            builder.AddComponentReferenceCapture(36, value => popup = (Popup)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(38);
            // The toast host sits outside the popup, so messages stay visible after the popup
            // closes.
            builder.AddComponentReferenceCapture(39, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }
        #endregion

        #region All Methods

        protected override void OnInitialized() 
        {
           // Called synchronously with no parameters. A failed call leaves turList as the empty
           // list it was initialised with.
           var resultTur = Api.Send<List<GrupTurModel>>(EndPoints.OzelKodTurGetList, null);
            if (resultTur.Status == HttpStatusCode.OK)
            {
                // Counts as success only when the HTTP status is 200 and DURUM equals the Basarili
                // message. Otherwise the combo has no items.
                if (resultTur.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    turList = resultTur.Response.ICERIK ?? new List<GrupTurModel>();
                    // The two nested checks together skip filtering when GrupTur is 0 or null.
                    if (GrupTur != 0)
                    {
                        if (GrupTur != null)
                        {
                            turList = turList.Where(l => l.id == GrupTur).ToList();
                        }
                    }
                }
            }
            base.OnInitialized();
        }

        /// <summary>
        /// Entry point for callers. A null id starts a new record of type tur, and any id loads
        /// that record and ignores tur.
        /// </summary>
        public void Init(int tur, int? id = null)
        {
            //Eğer Idi null gelirse Ekleme Yapıyorum
            if (id == null)
            {
                grup.grup_tur = tur;
                // Prefills the code with the next value from the gruplar table. The user can still
                // edit it or press F5 to fetch it again.
                grup.kod = ApiManager.GetMaxSayiTablo(Api, "gruplar", "a_id");
                DisableCombo = false;
            }
            else
            {
                // The id travels as a ("id", value) string pair.
                var result = Api.Send<GruplarModel>(EndPoints.OzelKodGet, new (string, string)[] { ("id", id.ToString()) });
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        // On success the loaded record replaces grup. A null ICERIK gives a fresh
                        // model, and a failed request leaves grup unchanged.
                        grup = result.Response.ICERIK ?? new GruplarModel();
                    }
                }
                // Locked even if loading failed.
                DisableCombo = true;
            }
            // Shows nothing when Init runs before the component has rendered, because popup is
            // still null then.
            popup?.Show();
        }

        /// <summary>
        /// Private reset handler for the popup's Closed event. It is not IDisposable.Dispose and
        /// releases nothing.
        /// </summary>
        private void Dispose() 
        {
            grup = new GruplarModel();
            DisableCombo = false;
        }


        /// <summary>
        /// A non-zero grup.id means the record already exists, so it is sent to OzelKodUpdate (bool
        /// result); otherwise it goes to OzelKodInsert (int result). The popup stays open on any
        /// failure, and the error toast shows the server's MESAJ or a localized fallback.
        /// </summary>
        private void Save()
        {
            // Eğer Grid IDsi 0 Değilse Guncelleme Yapılır
            if (grup.id != 0)
            {
                var result = Api.Send<bool>(EndPoints.OzelKodUpdate, grup);
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        popup?.Close();
                        Toast?.ShowSuccess(Localizer["basariylakaydedildi"]);
                        // Fires only when a handler is attached.
                        if (Callback.HasDelegate)
                            Callback.InvokeAsync();
                    }
                    else
                    {
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["kaydedilirkenbirhataolustu"]);
                    }
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["kaydedilirkenbirhataolustu"]);
                }
            }
            else
            {
                // The int returned by the insert is not copied back into grup. The popup closes on
                // success, and its Closed handler resets grup anyway.
                var result = Api.Send<int>(EndPoints.OzelKodInsert, grup);
                if (result.Status == HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        popup?.Close();
                        Toast?.ShowSuccess(Localizer["basariylakaydedildi"]);
                        if (Callback.HasDelegate)
                            Callback.InvokeAsync();
                    }
                    else
                    {
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["kaydedilirkenbirhataolustu"]);
                    }
                }
                else
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["kaydedilirkenbirhataolustu"]);
                }
            }
        }
        #endregion
    }
}
