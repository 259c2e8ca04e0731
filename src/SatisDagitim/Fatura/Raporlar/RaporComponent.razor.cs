/*
 * Code-behind for a Blazor report component that keeps the selected report and lets the user save
 * the current Model's values as named filters and apply them again. When ReportId changes, the
 * page's default report is loaded from the API; the user can also pick another report through the
 * select popup. Saved filters are kept as detail rows built by reflection over every public
 * property of Model, and applying a filter writes those rows back into matching properties. The
 * methods share rapor, FilterList, SelectedFilter and Model. Every API call is used without await,
 * and its result is read only after an OK status and a success DURUM message.
 */
using BYMModels.Enums;
using BYMModels.Extensions;
using BYMModels.Models.Api;
using BYMModels.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.SatisDagitim.Fatura.Raporlar
{
    using Components = global::Client.Components;
    using Comps = global::Client.Comps;
    using FiltreModel = QUAVINEXModels.Models.Api.FiltreModel;
    using FiltreMasModel = QUAVINEXModels.Models.Api.FiltreMasModel;
    using FiltreDetModel = QUAVINEXModels.Models.Api.FiltreDetModel;
    using RaporModel = QUAVINEXModels.Models.Api.RaporModel;
    public partial class RaporComponent
    {
        [Inject]
        IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }

        [Inject]
        PermissionManager permissionManager { get; set; }
        [Inject]
        ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        AuthenticationStateProvider authProvider { get; set; }

        [Inject]
        HttpClient HttpClient { get; set; }

        [Inject]
        TabLayoutManager TabPageManager { get; set; }

        [Inject]
        EnumService EnumService { get; set; }

        [Inject]
        DateTimeService DateTimeService { get; set; }

        [Inject]
        IKTTheme KTTheme { get; set; }

        [Inject]
        IJSRuntime JsRuntime { get; set; }

        [Inject]
        AuthStateMonitorService AuthMonitor { get; set; }

        [Inject]
        ParametreService parametreler { get; set; }

        [Inject]
        NavigationManager Navigation { get; set; }

        [Inject]
        ShortcutManager ShortcutManager { get; set; }

        [Inject]
        ApiService Api { get; set; }

        [Inject]
        LoadingManager LoadingManager { get; set; }

        [Parameter] public RenderFragment ChildContent { get; set; }
        /// <summary>
        /// By default only key 1 (PDF) is offered; a parent can pass its own map.
        /// </summary>
        [Parameter] public Dictionary<int, string> ExportTypes { get; set; } = new()
        {
            { 1, "PDF" }
        };
        [Parameter]
        public int ReportId { get; set; }
        [Parameter] public object Model { get; set; }
        [Parameter] public string PageName { get; set; }
        public Client.Components.FilterComponent.FilterContextModel FilterContext { get; set; } = new();
        public List<FiltreModel> FilterList { get; set; } = new();
        /// <summary>
        /// The placeholder with master id -1 means no saved filter is selected, and both
        /// ItemChanged and ClickOpenPopup test for that id; its empty detayList leaves Model
        /// untouched if it is ever applied.
        /// </summary>
        public FiltreModel SelectedFilter { get; set; } = new FiltreModel()
        {
            master = new FiltreMasModel() { id = -1 },
            detayList = new List<FiltreDetModel>()
        };
        /// <summary>
        /// Bound to the name entered in KaydetPopup, and SaveFilterClick sends it as master.kod of
        /// the new filter.
        /// </summary>
        public string FiltreAdi { get; set; } = "";

        private Components.General.ToastProvider Toast { get; set; }
        private Components.General.MessageBox MessageBox { get; set; }
        private Comps.RaporSelectComponent raporSelectComponent { get; set; }
        public bool LoadingPanelVisible { get; set; } = false;
        protected Components.General.Popup KaydetPopup { get; set; }
        /// <summary>
        /// Blazor calls this on every parameter update, so the id check in LoadDefaultReport is
        /// what stops a repeated fetch.
        /// </summary>
        protected override void OnParametersSet()
        {
            LoadDefaultReport();
        }
        private void LoadDefaultReport()
        {
            // The lookup runs only when the current rapor's id differs from ReportId.
            if (rapor.id != ReportId)
            {
                var getresult = Api.Send<List<RaporModel>>(EndPoints.RaporList, ("id", ReportId.ToString()));
                if (getresult.Status == System.Net.HttpStatusCode.OK)
                {
                    if (getresult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI))
                    {
                        // Only the first entry flagged default_rapor is used; if there is none, or
                        // any check fails, rapor keeps its previous value.
                        var report = getresult.Response.ICERIK?.FirstOrDefault(l => l.default_rapor);
                        if (report != null)
                        {
                            // A null rapor_id becomes 0 in both id and report_id.
                            rapor = new() { id = report.rapor_id ?? 0, default_report = true, report_id = report.rapor_id ?? 0, report_name = report.adi };
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Saved filters are loaded once, keyed by PageName, which must be set because ToString on
        /// a null PageName throws.
        /// </summary>
        protected override void OnInitialized()
        {
            var Request = Api.Get<List<FiltreModel>>("filtre", "getlist", ("sayfa", PageName.ToString()));
            if (Request.Status == System.Net.HttpStatusCode.OK)
            {
                if (Request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI))
                {
                    // A success with a null ICERIK gives an empty list rather than null.
                    FilterList = Request.Response?.ICERIK ?? new();
                }
            }
            LoadingPanelVisible = false;
            base.OnInitialized();
        }
        protected async Task ClickedChangeReport()
        {
            var result = await raporSelectComponent?.Init(ReportId);
            // A null result leaves the current report as it was.
            if (result == null) return;
            rapor = result;
        }
        /// <summary>
        /// Lets the parent read the report currently chosen.
        /// </summary>
        public Comps.RaporSelectComponent.ReportSelectPopupResult SelectedReport()
        {
            return rapor;
        }
        /// <summary>
        /// SelectedFilter is set before the null check, so a null item clears the selection without
        /// a re-render.
        /// </summary>
        private void ItemChanged(FiltreModel item, bool apply = true)
        {
            SelectedFilter = item;
            if (item == null) return;
            // With apply true the placeholder returns at once and leaves Model as it is; with
            // apply false it goes on to the row loop.
            if (item.master.id == -1)
            {
                if (apply)
                {
                    return;
                }
            }
            // The ?. skips the whole loop when CloneObject returns null.
            item.detayList.CloneObject<List<FiltreDetModel>>()?.ForEach(l =>
            {
                // Type 1 rows hold scalar values as strings; Nullable<T> is unwrapped first, so
                // "5" for an int? property becomes the int 5 before SetValue.
                if (l.filtre_tur == 1)
                {
                    // Properties match by exact name, and rows naming a missing or read-only
                    // property, or with a null deger1, are skipped, so a saved null never clears a
                    // property.
                    var prop = Model.GetType()
                       .GetProperties()
                       .FirstOrDefault(l2 => l2.Name == l.adi);

                    if (prop != null && prop.CanWrite && l.deger1 != null)
                    {
                        try
                        {
                            var targetType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                            var convertedValue = Convert.ChangeType(l.deger1, targetType);
                            prop.SetValue(Model, convertedValue);
                        }
                        catch (Exception ex)
                        {
                            // A conversion failure is only written to the console, and the
                            // remaining rows are still applied.
                            Console.WriteLine($"Hata: {prop.Name} - {ex.Message}");
                        }
                    }
                }
                else if (l.filtre_tur == 2)
                {
                    // Type 2 rows hold JSON written for list properties and are deserialized into
                    // the property's type; rows with any other filtre_tur are ignored.
                    var prop = Model.GetType()
                     .GetProperties()
                     .FirstOrDefault(l2 => l2.Name == l.adi);
                    if (prop != null && prop.CanWrite && l.deger1 != null)
                    {
                        try
                        {
                            var targetType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                            var convertedValue = Newtonsoft.Json.JsonConvert.DeserializeObject(l.deger1, targetType);
                            prop.SetValue(Model, convertedValue);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"Hata: {prop.Name} - {ex.Message}");
                        }
                    }
                }
            });
            // Needed so inputs bound to Model show the newly applied values.
            StateHasChanged();
        }

        protected async Task ClickOpenPopup()
        {
            // With no saved filter selected, the only choice is saving a new one through the
            // popup.
            if (SelectedFilter == null || SelectedFilter.master.id == -1)
                KaydetPopup?.Show();
            else
            {
                // For an existing filter the user chooses between saving it as new (Yes) and
                // overwriting it (any other answer).
                var dialog = await MessageBox?.ShowQuestion(Localizer["filtreyenifiltreolarakkaydedilsinmi"].Value, "Soru");
                if (dialog == Components.Utilities.DialogResult.Yes)
                {
                    KaydetPopup?.Show();
                }
                else
                {
                    List<FiltreDetModel> detlist = new();
                    var H = Model.GetType()
                       .GetProperties();
                    foreach (var h in H)
                    {
                        // Values default to type 1; any IList, such as a List<int> { 1, 2 }, is
                        // stored as the JSON "[1,2]" with type 2, which is how ItemChanged reads
                        // it back. Strings are not IList and stay type 1.
                        var tip = 1;
                        var value = h.GetValue(Model);
                        if (value != null && value is System.Collections.IList)
                        {
                            value = Newtonsoft.Json.JsonConvert.SerializeObject(value);
                            tip = 2;
                        }
                        detlist.Add(new FiltreDetModel()
                        {
                            adi = h.Name,
                            deger1 = value != null ? value.ToString() : null,
                            filtre_tur = tip
                        });
                    }
                    // The overwrite keeps the selected filter's id and kod, so the server can
                    // address the existing record; tur 2 matches SaveFilterClick.
                    var req = new FiltreModel()
                    {
                        master = new FiltreMasModel()
                        {
                            id = SelectedFilter.master.id,
                            kod = SelectedFilter.master.kod,
                            sayfaadi = PageName,
                            tur = 2,
                        },
                        detayList = detlist
                    };
                    // After a successful Put the list is reloaded and the selection is looked up
                    // again by id, so SelectedFilter points at the fresh instance instead of the
                    // old one.
                    var result = Api.Put<bool>("filtre", "", req);
                    if (result.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI))
                        {
                            var Request = Api.Get<List<FiltreModel>>("filtre", "getlist", ("sayfa", PageName.ToString()));
                            if (Request.Status == System.Net.HttpStatusCode.OK)
                            {
                                if (Request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI))
                                {
                                    FilterList = Request.Response?.ICERIK ?? new();
                                    // If the id is no longer in the list, SelectedFilter becomes a
                                    // new FiltreModel instead of null.
                                    SelectedFilter = FilterList.Where(l => l.master.id == req.master.id).FirstOrDefault() ?? new();
                                    StateHasChanged();
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Closes the popup first, then takes the same property snapshot as the overwrite path and
        /// posts it as a new filter named FiltreAdi, with no id set.
        /// </summary>
        private void SaveFilterClick()
        {
            KaydetPopup?.Close();
            List<FiltreDetModel> detlist = new();
            var H = Model.GetType()
               .GetProperties();
            foreach (var h in H)
            {
                var tip = 1;
                var value = h.GetValue(Model);
                if (value != null && value is System.Collections.IList)
                {
                    value = Newtonsoft.Json.JsonConvert.SerializeObject(value);
                    tip = 2;
                }
                detlist.Add(new FiltreDetModel()
                {
                    adi = h.Name,
                    deger1 = value != null ? value.ToString() : null,
                    filtre_tur = tip
                });
            }

            var req = new FiltreModel()
            {
                master = new FiltreMasModel()
                {
                    kod = FiltreAdi,
                    sayfaadi = PageName,
                    tur = 2,
                },
                detayList = detlist
            };

            var postResult = Api.Post<int>("filtre", "", req);
            if (postResult.Status == System.Net.HttpStatusCode.OK)
            {
                if (postResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI))
                {
                    var Request = Api.Get<List<FiltreModel>>("filtre", "getlist", ("sayfa", PageName.ToString()));
                    if (Request.Status == System.Net.HttpStatusCode.OK)
                    {
                        if (Request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEM_BASARILI))
                        {
                            FilterList = Request.Response?.ICERIK ?? new();
                            // ICERIK of the post result is read as the new filter's id, so the
                            // filter just created becomes the selection.
                            SelectedFilter = FilterList.Where(l => l.master.id == postResult.Response.ICERIK).FirstOrDefault() ?? new();
                            // Returning here skips the error toast that follows.
                            return;
                        }
                    }
                }
            }
            // Reached on any failure in the chain, including a failed reload after a successful
            // post; it shows the post's MESAJ, or the localized generic error when there is none.
            Toast?.ShowError(postResult.Response?.MESAJ ?? Localizer["birhataolustu"]);

        }

        /// <summary>
        /// Starts with report_id 0 and default_report true until LoadDefaultReport or
        /// ClickedChangeReport replaces it, and SelectedReport returns this object.
        /// </summary>
        public Comps.RaporSelectComponent.ReportSelectPopupResult rapor { get; set; } = new Comps.RaporSelectComponent.ReportSelectPopupResult()
        {
            report_id = 0,
            default_report = true
        };
        /// <summary>
        /// The default of 1 matches the key of the only entry in the default ExportTypes map.
        /// </summary>
        public int ciktitipi { get; set; } = 1;
        public bool tarayicidaac { get; set; } = true;
        public int sayfaboyut { get; set; } = 1;
    }
}
