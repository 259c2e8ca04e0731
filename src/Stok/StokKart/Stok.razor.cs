/*
 * Code-behind for a stock card tab page. It loads or initialises a StokModel, validates it through
 * a Blazor EditContext, and saves, copies or deletes it through the ApiService. OnInitializedAsync
 * first fetches the required-field list for form "STOK". OnCreatingPage then either loads an
 * existing record by its "id" parameter, takes a passed "ModelObject", or fills defaults and a
 * generated code. Validation and new-record initialisation share that list: each entry's control
 * name is turned into a StokModel property name by ZorunluAlanlar_R1InputToModelProp, and the
 * property is reached by reflection. Tabs render lazily, and after a successful save or delete the
 * page closes its own tab through the TabLayoutManager.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Components;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.Stok.StokKartıMobil;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components.Web;
using QUAVINEXModels.Models;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;

namespace Client.Pages.Stok.StokKart
{
    public partial class Stok
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        /// <summary>
        /// Placeholder only. OnInitializedAsync replaces it with localized text, and OnAfterRender
        /// then adds the stock code in brackets.
        /// </summary>
        public string Title { get; set; } = "Stok ";
        public string Id { get; set; } = "stok_stokpage";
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
        [Inject] private ApiService Api { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }
        public EditContext editContext;
        /// <summary>
        /// Holds the custom messages added by the OnValidationRequested handler. The handler clears
        /// it at the start of every run, so messages from earlier validations never pile up.
        /// </summary>
        private ValidationMessageStore? messageStore;
        /// <summary>
        /// Result of the last editContext.Validate() call made in ValidateForm.
        /// </summary>
        private bool isFormValid;
        /// <summary>
        /// The record being edited. OnCreatingPage replaces it when loading by id or when a
        /// ModelObject is passed, and ClickedDeleteButton replaces it with an empty model.
        /// </summary>
        protected virtual QUAVINEXModels.Models.Api.StokModel StokData { get; set; } = new QUAVINEXModels.Models.Api.StokModel();
        /// <summary>
        /// Request body for both insert and update. ClickedSaveButton fills its stok, resim and
        /// birim_listesi members from the current state just before sending.
        /// </summary>
        protected virtual QUAVINEXModels.Models.Api.StokInsertModel StokInsertModel { get; set; } = new QUAVINEXModels.Models.Api.StokInsertModel();
        /// <summary>
        /// Required-field definitions for form "STOK". In each entry, obje names an input control,
        /// deger marks it as required, metin goes into the validation message and ilkleme is the
        /// initial value for new cards. The list stays empty if the fetch does not succeed.
        /// </summary>
        protected List<QUAVINEXModels.Models.Api.ZorunluAlanlarModel> ZorunluAlanlarData { get; set; } = new List<QUAVINEXModels.Models.Api.ZorunluAlanlarModel>();
        private StokKartMobil stokKartMobil;
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        private MessageBox MessageBox;

        private ToastProvider Toast;
        private FirmaListPopup selectCompany;
        protected KayitBilgisi KayitBilgisi;
        private HizmetAraMobil.HizmetAraMobil hizmetAraMobil;


        public bool isMobile { get; set; } = false;

        protected override void OnInitialized()
        {
            editContext = new EditContext(StokData);
            messageStore = new ValidationMessageStore(editContext);
            editContext.SetFieldCssClassProvider(new CustomFieldCssClassProvider());
            // Runs on every editContext.Validate(). kod and adi are always checked, and then every
            // required entry with deger true is checked too. For example, an entry with obje
            // "TextBox41", deger true and metin "Barkod" maps to a_barkod; if a_barkod is blank,
            // "Barkod boş olamaz!" is attached to that field.
            editContext.OnValidationRequested += (sender, args) =>
            {
                messageStore.Clear(); // Clear previous messages

                if (string.IsNullOrWhiteSpace(StokData.kod))
                {
                    var fieldIdentifier = new FieldIdentifier(StokData, nameof(StokData.kod));
                    messageStore.Add(fieldIdentifier, "Kod boş olamaz.");
                }
                if (string.IsNullOrWhiteSpace(StokData.adi))
                {
                    var fieldIdentifier = new FieldIdentifier(StokData, nameof(StokData.adi));
                    messageStore.Add(fieldIdentifier, "Ad boş olamaz.");
                }

                // An entry is skipped silently if its obje has no case in the mapping, or if the
                // mapped name is not a property of StokModel.
                ZorunluAlanlarData.ForEach(item =>
                {
                    if (item.deger == true)
                    {
                        var modelProp = ZorunluAlanlar_R1InputToModelProp(item.obje);
                        if (modelProp != null)
                        {
                            var prop = StokData.GetType().GetProperty(modelProp.Value.prop);
                            if (prop != null)
                            {
                                // The test runs on the value's string form, so a numeric property
                                // holding 0 yields "0" and counts as filled. Only null or
                                // whitespace values fail.
                                if (string.IsNullOrWhiteSpace(prop.GetValue(StokData)?.ToString()))
                                {
                                    var fieldIdentifier = new FieldIdentifier(StokData, prop.Name);
                                    messageStore.Add(fieldIdentifier, $"{item.metin} boş olamaz!");
                                }
                            }
                        }
                    }

                });
            };
            // Every field edit re-runs the whole validation and refreshes the tab layout through
            // ValidateForm.
            editContext.OnFieldChanged += async (sender, args) =>
            {
                await ValidateForm();
            };
            base.OnInitialized();
        }
        /// <summary>
        /// Validate raises the OnValidationRequested handler above, and its result is stored. The
        /// page then re-renders, and ChangeState lets the hosting tab layout re-read this page.
        /// </summary>
        private async Task ValidateForm()
        {
            isFormValid = editContext.Validate();
            StateHasChanged();
            await ChangeState();
        }

        /// <summary>
        /// Asks the hosting layout to refresh this page. When GetTabLayout returns null, only the
        /// local re-render happens.
        /// </summary>
        public virtual async Task ChangeState()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                await layout.RefreshPage(this);
            }
            StateHasChanged();
        }

        private bool LoadingPanelVisible { get; set; }


        private FirmaListPopup popupx { get; set; }

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => false;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.CustomButtons;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        public bool FromPopup { get; set; }
        /// <summary>
        /// Callbacks registered by select boxes on this page that wait for a popup selection.
        /// OnPopupItemSelected runs them and then empties the list, so each registration serves
        /// only one selection.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        /// <summary>
        /// Dispatches on the exact runtime type of the selection. The four group models write their
        /// a_adi into a_grup1 to a_grup4, using an empty string when a_adi is null. Because GetType
        /// is compared for exact equality, a subclass of one of these models takes the callback
        /// path instead.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            if (data.GetType() == typeof(QUAVINEXModels.Models.Api.StokturModel))
            {
                StokData.a_grup1 = (data as QUAVINEXModels.Models.Api.StokturModel)?.a_adi ?? "";
                StateHasChanged();
            }
            else if (data.GetType() == typeof(QUAVINEXModels.Models.Api.Stoktur1Model))
            {
                StokData.a_grup2 = (data as QUAVINEXModels.Models.Api.Stoktur1Model)?.a_adi ?? "";
                StateHasChanged();
            }
            else if (data.GetType() == typeof(QUAVINEXModels.Models.Api.Stoktur2Model))
            {
                StokData.a_grup3 = (data as QUAVINEXModels.Models.Api.Stoktur2Model)?.a_adi ?? "";
                StateHasChanged();
            }
            else if (data.GetType() == typeof(QUAVINEXModels.Models.Api.Stoktur3Model))
            {
                StokData.a_grup4 = (data as QUAVINEXModels.Models.Api.Stoktur3Model)?.a_adi ?? "";
                StateHasChanged();
            }
            else
            {
                // Callbacks are awaited one at a time, in registration order. The list is cleared
                // only after every callback has run.
                foreach (var pageSelectBox_PopupSelectFunction in PageSelectBox_PopupSelectFunctions)
                {
                    await pageSelectBox_PopupSelectFunction(data);
                }
                PageSelectBox_PopupSelectFunctions.Clear();
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// False only when a_reftip is exactly "T", compared case-sensitively. Any other value,
        /// including null, gives true.
        /// </summary>
        public bool Kilit
        {
            get
            {
                if (StokData.a_reftip == "T")
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Stok_Resim and Stok_Birim are sent as resim and birim_listesi with each save, exactly as
        /// they are at click time, null included.
        /// </summary>
        public List<QUAVINEXModels.Models.Api.StokResimModel> Stok_Resim { get; set; }
        public List<QUAVINEXModels.Models.Api.StokBirimListModel> Stok_Birim { get; set; }
        /// <summary>
        /// Runs once per page instance. It sets the localized title, makes the general tab the
        /// active one, and loads the required-field list that both validation and OnCreatingPage
        /// read.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            Title = Localizer["stok"] + " ";
            // The general tab is activated directly, not through changeActiveGuid, so its content
            // renders on first display without showing the loader.
            activeGuid = TabGuid_GenelTanimlar;
            TabActive_GenelTanimlar = true;

            // The result of Send is used directly, without await.
            var res = Api.Send<List<QUAVINEXModels.Models.Api.ZorunluAlanlarModel>>(EndPoints.ZorunluAlanlarGetList, ("form", "STOK"));
            if (res.Status == System.Net.HttpStatusCode.OK)
            {
                // The list is replaced only when three things hold: HTTP status OK, DURUM equal to
                // the OK message text, and non-null ICERIK. Otherwise ZorunluAlanlarData stays
                // empty and only kod and adi are validated.
                if (res.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                {
                    if (res.Response.ICERIK != null)
                    {
                        ZorunluAlanlarData = res.Response.ICERIK;
                    }
                }
            }
            await base.OnInitializedAsync();
        }
        protected override void OnAfterRender(bool firstRender)
        {
            // Rebuilt on every render from the localized "stok" text and the current code. For
            // example, kod "ST001" gives the localized word followed by " [ST001]".
            var _title = Localizer["stok"].Value + $" [{StokData.kod}]";
            // Comparing first means RefreshPage is called only on renders where the title actually
            // changed, such as after the code loads or is regenerated.
            if (Title != _title)
            {
                Title = _title;
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {
                    layout.RefreshPage(this);
                }
            }

            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Validating on the first render shows which required fields of a new or freshly opened
        /// card are empty before the user edits anything.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                await ValidateForm();
            }

            await base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// Picks one of three start paths. A non-empty "id" parameter loads the record in a
        /// background task. A "ModelObject" parameter supplies the model directly. Without either,
        /// a code is generated in the background. Background work schedules its re-render through
        /// InvokeAsync, so StateHasChanged reaches the component's renderer from outside it.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // When Parameters is null or contains no "id" key, this yields null: FirstOrDefault
            // returns a default pair whose Value is null.
            var id = e.Parameters?.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(id))
            {
                Task.Run(() =>
                {
                    var res = Api.Send<QUAVINEXModels.Models.Api.StokModel>(EndPoints.StokGet, ("id", id));
                    if (res.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (res.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                        {
                            // A successful response with null content still replaces the data,
                            // using an empty StokModel. On any failure StokData keeps the model it
                            // had before.
                            var stok = res.Response.ICERIK ?? new();
                            StokData = stok;
                            // StokInsertModel.stok is set to the same instance that StokData now
                            // refers to.
                            StokInsertModel.stok = stok;
                            InvokeAsync(StateHasChanged);
                        }
                    }
                });
            }
            else
            {
                if (e.Parameters?.Any(l => l.Key == "ModelObject") == true)
                {
                    // If the "ModelObject" value is not a StokModel, the as-cast gives null, and a
                    // fresh empty model is used instead.
                    StokData = e.Parameters.FirstOrDefault(p => p.Key == "ModelObject").Value as QUAVINEXModels.Models.Api.StokModel ?? new();
                }
                else
                {
                    Task.Run(() =>
                    {
                        // Only kod is written, whenever Numarator returns. The defaults below may
                        // already have been applied by then.
                        StokData.kod = Utilities.ApiManager.Numarator(Api, "2", "F");
                        InvokeAsync(StateHasChanged);
                    });
                }
                // These defaults run in both branches without an id, so they also overwrite the
                // matching fields of a passed ModelObject.
                StokData._akpas = 1;
                StokData._atur = 1;
                StokData.a_akdvdh = "D";
                StokData.a_kdvdh = "D";
                StokData.a_alkdvor = 0;
                StokData.a_sakdvor = 0;
                StokData.a_afkurid = 0;
                StokData.a_sfkurid = 0;
                StokData.a_son = 0;
                StokData.a_aon = 1;
                StokData.a_sfiyat = 0;
                StokData.a_afiyat = 0;


                // Applies each required entry's ilkleme as a starting value, converted to the
                // property's type. For example, for an int? property, "5" becomes 5. "abc" fails
                // TryParse, so convertedValue stays null and null is written.
                ZorunluAlanlarData.ForEach(item =>
                {
                    if (item.deger == true)
                    {
                        var modelProp = ZorunluAlanlar_R1InputToModelProp(item.obje);
                        if (modelProp != null)
                        {
                            var prop = StokData.GetType().GetProperty(modelProp.Value.prop);
                            if (prop != null && item.ilkleme != null)
                            {
                                // Nullable types are unwrapped, so int? and double? properties
                                // take the int and double branches.
                                var underlyingType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                                object? convertedValue = null;

                                if (underlyingType == typeof(int))
                                {
                                    if (int.TryParse(item.ilkleme.ToString(), out var intVal))
                                        convertedValue = intVal;
                                }
                                else if (underlyingType == typeof(double))
                                {
                                    // double.TryParse uses the current culture, so whether "1,5"
                                    // or "1.5" parses depends on the client's culture settings.
                                    if (double.TryParse(item.ilkleme.ToString(), out var dVal))
                                        convertedValue = dVal;
                                }
                                else if (underlyingType == typeof(string))
                                {
                                    convertedValue = item.ilkleme.ToString();
                                }
                                else
                                {
                                    // fallback
                                    convertedValue = Convert.ChangeType(item.ilkleme, underlyingType);
                                }

                                // A converted int or double fits its nullable property, because
                                // typeof(int?).IsAssignableFrom(typeof(int)) is true. A null value
                                // skips the type check and is written as it stands.
                                if (convertedValue == null || prop.PropertyType.IsAssignableFrom(convertedValue.GetType()))
                                    prop.SetValue(StokData, convertedValue);

                            }

                        }
                    }

                });
                StateHasChanged();
            }
            await InvokeAsync(StateHasChanged);
        }


        // Back button method
        protected virtual async Task ClickedBackBotton()
        {
            // Does nothing when no tab layout is available.
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.ClosePage(this);
        }

        // Delete button method
        protected virtual async Task ClickedDeleteButton()
        {
            // Requires PageParameters to be non-null. A card with no "id" parameter, such as a new
            // unsaved one, makes the method do nothing.
            var id = PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            if (!string.IsNullOrEmpty(id))
            {
                // Nothing is sent unless the user confirms with Yes.
                if (await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru") == DialogResult.Yes)
                {
                    var response = Api.Send<bool>(EndPoints.StokDelete, ("id", id));
                    if (response.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                        {
                            // The server must report success in all three places: HTTP OK, DURUM
                            // equal to the OK text, and ICERIK true. Every other outcome shows the
                            // generic localized error followed by the server's MESAJ.
                            if (response.Response?.ICERIK == true)
                            {
                                StokData = new QUAVINEXModels.Models.Api.StokModel();
                                // PageParameters is emptied along with the data, so a later delete
                                // or save on this instance finds no id and acts as a new card.
                                PageParameters = new();
                                await InvokeAsync(StateHasChanged);
                                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                                var layout = TabPageManager.GetTabLayout();
                                if (layout != null)
                                    await layout.ClosePage(this, false);
                            }
                            else
                            {
                                Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value + " " + response.Response?.MESAJ);
                            }
                        }
                        else
                        {
                            Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value + " " + response.Response?.MESAJ);
                        }
                    }
                    else
                    {
                        Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value + " " + response?.Response?.MESAJ);
                    }
                }
            }
        }

        // Save button method
        protected virtual async Task ClickedSaveButton(bool Kopyala = false)
        {

            // The presence of an id decides between update and insert; a copy is always inserted,
            // without the id of the card it was loaded from. The request is rebuilt from the
            // current state on every click.
            if (Kopyala) StokData.id = 0;
            var id = Kopyala ? null : PageParameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
            StokInsertModel.stok = StokData;
            StokInsertModel.resim = Stok_Resim;
            StokInsertModel.birim_listesi = Stok_Birim;
            if (!string.IsNullOrEmpty(id))
            {
                // Update checks only for null. An empty string for kod or adi passes here, even
                // though the EditContext validation would flag it.
                if (StokData.kod != null && StokData.adi != null && StokData.a_tur != null && StokData.a_birim != null)
                {
                    // The update counts as successful only when ICERIK is true. The insert below
                    // instead accepts any non-zero int.
                    var response = Api.Send<bool>(EndPoints.StokUpdate, StokInsertModel);
                    if (response.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                        {
                            if (response.Response.ICERIK == true)
                            {
                                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                                var layout = TabPageManager.GetTabLayout();
                                if (layout != null)
                                {
                                    // An open StokAra page has its grid reloaded before this tab
                                    // closes, so the list reflects the saved record.
                                    if (await layout.IsOpen<StokAra>())
                                    {
                                        if (layout.GetOpenPageInstance<StokAra>() is StokAra page)
                                            page.LoadGridData();
                                    }
                                    await layout.ClosePage(this, false);
                                }
                            }
                            else
                            {
                                // The error toast shows the server's MESAJ when there is one, and
                                // the localized generic text otherwise.
                                Toast?.ShowError(response.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                            }
                        }
                        else
                        {
                            Toast?.ShowError(response.Response?.MESAJ ?? $"{Localizer["islemtamamlanirkenhataolustu"]} {response.Response?.MESAJ}");
                        }
                    }
                    else
                    {
                        Toast?.ShowError(response.Response?.MESAJ ?? $"{Localizer["islemtamamlanirkenhataolustu"]}");
                    }
                }
                else
                {
                    Toast?.ShowError(Localizer["stokkoduturuadianabirimibosolamaz"]);
                }
            }
            else
            {
                // Insert additionally requires both KDV rate fields to be non-null. New cards pass
                // this check because OnCreatingPage sets a_sakdvor and a_alkdvor to 0.
                if (StokData.kod != null && StokData.adi != null && StokData.a_tur != null && StokData.a_birim != null && StokData.a_sakdvor is not null && StokData.a_alkdvor is not null)
                {
                    var response = Api.Send<int>(EndPoints.StokInsert, StokInsertModel);
                    if (response.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (response.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.OK))
                        {
                            if (response.Response.ICERIK != 0)
                            {
                                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                                var layout = TabPageManager.GetTabLayout();
                                if (layout != null)
                                {
                                    if (await layout.IsOpen<StokAra>())
                                    {
                                        if (layout.GetOpenPageInstance<StokAra>() is StokAra page)
                                            page.LoadGridData();
                                    }
                                    await layout.ClosePage(this, false);
                                }
                            }
                            else
                            {
                                Toast?.ShowError(response.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                            }
                        }
                        else
                        {
                            Toast?.ShowError(response.Response?.MESAJ ?? $"{Localizer["islemtamamlanirkenhataolustu"]}");
                        }
                    }
                    else
                    {
                        Toast?.ShowError(response.Response?.MESAJ ?? $"{Localizer["islemtamamlanirkenhataolustu"]}");
                    }
                }
                else
                {
                    Toast?.ShowError(Localizer["stokkoduturuadianabirimibosolamaz"]);
                }
            }
        }

        protected virtual void BelgeKodGetir()
        {
            // Asks the numbering service for a new code with the same arguments OnCreatingPage
            // uses for new cards.
            StokData.kod = Utilities.ApiManager.Numarator(Api, "2", "F");
            StateHasChanged();
            // Notifying a change to kod raises OnFieldChanged, which runs ValidateForm. The direct
            // Validate call that follows runs validation once more.
            editContext.NotifyFieldChanged(FieldIdentifier.Create(() => StokData.kod));
            editContext.Validate();
        }



        /// <summary>
        /// Translates a required-field control name into a StokModel property name paired with a
        /// type. Names with no case return null. For example, "TextBox60" gives ("a_otvid",
        /// typeof(int)), and "ComboBox3" gives ("a_grup1", typeof(string)). Both callers read only
        /// the prop element and then find the property by that name.
        /// </summary>
        private (string prop, Type type)? ZorunluAlanlar_R1InputToModelProp(string prop)
        {
            (string prop, Type type)? dönüMModel = null;
            switch (prop)
            {
                case "TextBoxt40":
                    dönüMModel = ("a_aadi", typeof(string));
                    break;
                case "TextBox5":
                    dönüMModel = ("a_okod", typeof(string));
                    break;
                case "TextBox79":
                    dönüMModel = ("a_raf", typeof(string));
                    break;
                case "TnSayi1":
                    dönüMModel = ("a_opsgun", typeof(string));
                    break;
                case "TextBox10":
                    dönüMModel = ("_alKdvOran", typeof(string));
                    break;
                case "TextBox11":
                    dönüMModel = ("_saKdvOran", typeof(string));
                    break;
                case "TextBox39":
                    dönüMModel = ("a_aisk", typeof(string));
                    break;
                case "TextBox38":
                    dönüMModel = ("a_sisk", typeof(string));
                    break;
                case "TextBox59":
                    dönüMModel = ("a_oivy", typeof(string));
                    break;
                case "TextBox41":
                    dönüMModel = ("a_barkod", typeof(string));
                    break;
                case "TextBox16":
                    dönüMModel = ("a_sfiyat", typeof(string));
                    break;
                case "TextBox17":
                    dönüMModel = ("a_afiyat", typeof(string));
                    break;
                case "TextBox67":
                    dönüMModel = ("a_ofiyat1", typeof(string));
                    break;
                case "TextBox68":
                    dönüMModel = ("a_ofiyat2", typeof(string));
                    break;
                case "TextBox69":
                    dönüMModel = ("a_ofiyat3", typeof(string));
                    break;
                case "TextBox70":
                    dönüMModel = ("a_ofiyat4", typeof(string));
                    break;
                case "TextBox71":
                    dönüMModel = ("a_ofiyat5", typeof(string));
                    break;
                case "TextBox72":
                    dönüMModel = ("a_ofiyat6", typeof(string));
                    break;
                case "TextBox43":
                    dönüMModel = ("a_intpfiyat", typeof(string));
                    break;
                case "TextBox44":
                    dönüMModel = ("a_intvfiyat", typeof(string));
                    break;
                case "TextBox75":
                    dönüMModel = ("a_tplu", typeof(string));
                    break;
                case "TextBox76":
                    dönüMModel = ("a_ykasa", typeof(string));
                    break;
                case "TextBox60":
                    dönüMModel = ("a_otvid", typeof(int));
                    break;
                case "TSayi3":
                    dönüMModel = ("a_xen", typeof(string));
                    break;
                case "TSayi4":
                    dönüMModel = ("a_xboy", typeof(string));
                    break;
                case "TSayi5":
                    dönüMModel = ("a_xyuk", typeof(string));
                    break;
                case "TSayi6":
                    dönüMModel = ("a_xagir", typeof(string));
                    break;
                case "TSayi7":
                    dönüMModel = ("a_xrenk", typeof(string));
                    break;
                case "TSayi8":
                    dönüMModel = ("a_xursur", typeof(string));
                    break;
                case "ComboBox3":
                    dönüMModel = ("a_grup1", typeof(string));
                    break;
                case "ComboBox16":
                    dönüMModel = ("a_grup2", typeof(string));
                    break;
                case "ComboBox17":
                    dönüMModel = ("a_grup3", typeof(string));
                    break;
                case "ComboBox20":
                    dönüMModel = ("a_grup4", typeof(string));
                    break;
                case "TextBox81":
                    dönüMModel = ("a_grup5", typeof(string));
                    break;
                case "TextBox82":
                    dönüMModel = ("a_grup6", typeof(string));
                    break;
                case "Txt_Grup7":
                    dönüMModel = ("a_grup7", typeof(string));
                    break;
            }
            return dönüMModel;
        }

        protected bool loader { get; set; } = false;
        /// <summary>
        /// Switching shows the loader, renders it, and yields for 1 ms so the spinner can paint
        /// before activeGuid changes. On a tab's first visit, its TabActive_ flag is set and the
        /// loader stays on until CloseLoader is called. On a revisit, the content already exists,
        /// so the loader is cleared at once. A GUID matching no tab changes activeGuid but leaves
        /// the loader on.
        /// </summary>
        private async Task changeActiveGuid(string guid)
        {
            // Selecting the tab that is already active skips everything and only re-renders.
            if (guid != activeGuid)
            {
                loader = true;
                StateHasChanged();
                await Task.Delay(1);
                activeGuid = guid;

                if (guid == TabGuid_GenelTanimlar)
                {
                    if (TabActive_GenelTanimlar)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_GenelTanimlar = true;
                    }
                }
                else if (guid == TabGuid_FiyatBilgisi)
                {
                    if (TabActive_FiyatBilgisi)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_FiyatBilgisi = true;
                    }
                }
                else if (guid == TabGuid_HareketBilgisi)
                {
                    if (TabActive_HareketBilgisi)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_HareketBilgisi = true;
                    }
                }
                else if (guid == TabGuid_Detaylar)
                {
                    if (TabActive_Detaylar)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_Detaylar = true;
                    }
                }
                else if (guid == TabGuid_B2bB2c)
                {
                    if (TabActive_B2bB2c)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_B2bB2c = true;
                    }
                }
                else if (guid == TabGuid_MuhasebeKodlari)
                {
                    if (TabActive_MuhasebeKodlari)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_MuhasebeKodlari = true;
                    }
                }
                else if (guid == TabGuid_Resim)
                {
                    if (TabActive_Resim)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_Resim = true;
                    }
                }
                else if (guid == TabGuid_OzelKod)
                {
                    if (TabActive_OzelKod)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_OzelKod = true;
                    }
                }
                else if (guid == TabGuid_EkGruplar)
                {
                    if (TabActive_EkGruplar)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_EkGruplar = true;
                    }
                }
                else if (guid == TabGuid_Birimler)
                {
                    if (TabActive_Birimler)
                    {
                        loader = false;
                    }
                    else
                    {
                        TabActive_Birimler = true;
                    }
                }
            }
            StateHasChanged();
        }

        /// <summary>
        /// Public counterpart to changeActiveGuid: a tab's first visit leaves loader true, and this
        /// clears it and re-renders.
        /// </summary>
        public void CloseLoader()
        {
            loader = false;
            StateHasChanged();
        }

        //Değişkenler
        protected string TabGuid_GenelTanimlar = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_FiyatBilgisi = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_HareketBilgisi = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Detaylar = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_B2bB2c = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_MuhasebeKodlari = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Resim = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_OzelKod = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_EkGruplar = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Birimler = Utilities.Extensions.GenerateGuid();


        /// <summary>
        /// A flag turns true on its tab's first visit and is never reset here, so visited tab
        /// content is kept for the life of the page.
        /// </summary>
        protected bool TabActive_GenelTanimlar = false;
        protected bool TabActive_FiyatBilgisi = false;
        protected bool TabActive_HareketBilgisi = false;
        protected bool TabActive_Detaylar = false;
        protected bool TabActive_B2bB2c = false;
        protected bool TabActive_MuhasebeKodlari = false;
        protected bool TabActive_Resim = false;
        protected bool TabActive_OzelKod = false;
        protected bool TabActive_EkGruplar = false;
        protected bool TabActive_Birimler = false;

        // Active tab ID
        protected string activeGuid = "";

        /// <summary>
        /// Dispatches action strings sent with a stock model. "info" fills KayitBilgisi from the
        /// stok carried by the event, not from StokData. Unknown actions show an error toast that
        /// names the action.
        /// </summary>
        private async Task HandleItemClick((string type, QUAVINEXModels.Models.Api.StokModel stok) e)
        {
            switch (e.type)
            {
                case "save":
                    await ClickedSaveButton();
                    break;

                case "info":
                    KayitBilgisi?.Init(e.stok.kayit_kullanici, e.stok.degistiren_kullanici, e.stok.kayit_tarihi, e.stok.kayit_saati, e.stok.degistirilme_tarihi, e.stok.degistirilme_saati);
                    break;
                case "close":
                    var closelayout = TabPageManager.GetTabLayout();
                    // Unlike delete and save, this close call passes no second argument to
                    // ClosePage.
                    if (closelayout != null)
                        await closelayout.ClosePage(this);
                    break;
                case "delete":
                    await ClickedDeleteButton();
                    break;

                default:
                    Toast?.ShowError($"Bilinmeyen işlem: {e.type}");
                    break;
            }
        }

    }
}
