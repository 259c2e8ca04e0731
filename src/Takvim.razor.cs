/*
 * Shows production operations in a DevExpress scheduler, grouped by station or by machine, and
 * lets the user drag or resize them before sending the new start and end times to the API. The
 * render tree is built by hand: a toolbar with two combo boxes and a date input drives the static
 * display type and display mode, and below it the scheduler reads from a DxSchedulerDataStorage.
 * That storage is null until the first OnAfterRenderAsync pass loads the current month through
 * GetAppointments and renders again. Changing the display type, or a successful Save, calls
 * OnAfterRenderAsync(true) again to rebuild the storage. UpdatedAppointment edits the in-memory
 * operation list after each drag or resize, and the footer's save button posts that list through
 * Save.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using Client.Components.General;
using QUAVINEXModels.Enums;
using DevExpress.Blazor;
using DevExpress.XtraReports.UI;

namespace Client.Pages;

/// <summary>
/// Implements ITabLayoutPage, so it can be opened as a tab and closed through TabLayoutManager, as
/// the footer's close button does.
/// </summary>
public class Takvim : ComponentBase, ITabLayoutPage, IDisposable
{

    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private PermissionManager permissionManager { get; set; }
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private MessageBoxManager messageBoxManager { get; set; }
    [Inject] AuthenticationStateProvider authProvider { get; set; }
    [Inject] HttpClient HttpClient { get; set; }
    [Inject] private TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] IJSRuntime JsRuntime { get; set; }
    [Inject] AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] private ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private ShortcutManager ShortcutManager { get; set; }
    [Inject] ApiService Api { get; set; }
    [Inject] LoadingManager LoadingManager { get; set; }
    [Inject] IKTTheme KTTheme { get; set; } = default!;

    /// <summary>
    /// Passed to SetKey on the scheduler. When this value changes, Blazor discards the scheduler
    /// instance and creates a new one instead of updating it.
    /// </summary>
    protected string schedulerKey { get; set; }
    public string Title { get; set; } = "Üretim Planlama Yönetimi";
    public string Id { get; set; } = "uretimyonetimi_planlamayonetimi";

    protected int CalismaSaati = 13;
    protected int MesaiBaslangicSaati = 8;


    public ITabLayoutPage? Parent { get; set; }


    public Guid GUID { get; set; }




    public bool SinglePage { get { return true; } }

    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

    public Dictionary<string, object> PageParameters { get; set; }


    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.External;
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }

    public bool FromPopup { get; set; }

    public void Dispose()
    {
    }

    /// <summary>
    /// These are static, so the chosen values are shared by every instance of this page and outlive
    /// it. GosterimTuru is 1 for station-based and 2 for machine-based. GosterimSekli is 1 for
    /// month, 2 for week and 3 for timeline. These match the combo box data in BuildRenderTree.
    /// </summary>
    public static int GosterimTuru = 1;
    public static int GosterimSekli = 1;

    /// <summary>
    /// Calls OnAfterRenderAsync with true to rerun the first-render load. GetAppointments then
    /// sends the new type as the tur parameter, and the storage is rebuilt with ResourceId mapped
    /// to istasyon_id or makine_id.
    /// </summary>
    private async Task GosterimTuruChanged(int val)
    {
        GosterimTuru = val;
        await OnAfterRenderAsync(true);
    }
    /// <summary>
    /// Maps the combo value onto the scheduler view: 1 is month, 2 is week, and any other value is
    /// the timeline. ActiveTypeChanged maps views back to the same numbers.
    /// </summary>
    private async Task GosterimSekliChanged(int val)
    {
        GosterimSekli = val;
        if (val == 1)
        {
            Scheduler.ActiveViewType = SchedulerViewType.Month;
        }
        else if (val == 2)
        {
            Scheduler.ActiveViewType = SchedulerViewType.Week;
        }
        else
        {
            Scheduler.ActiveViewType = SchedulerViewType.Timeline;
        }
    }
    /// <summary>
    /// Keeps the page's StartDate, which is bound to the scheduler's StartDate parameter, in step
    /// with the live scheduler. It then renders again so the date input, which reads
    /// Scheduler.StartDate, shows the new value.
    /// </summary>
    private void SchedulerDateChanged(DateTime x)
    {
        StartDate = x;
        Scheduler.StartDate = x;
        StateHasChanged();
    }

    /// <summary>
    /// Row type for the scheduler's resources, built per station or machine in OnAfterRenderAsync
    /// and read through ResourceMappings. Equality and hash use Id only, so two instances with the
    /// same Id count as the same resource whatever their name or CSS.
    /// </summary>
    public class Resource
    {
        public int Id { get; set; }
        public int? GroupId { get; set; }
        public string Name { get; set; }
        public bool IsGroup { get; set; }
        public string TextCss { get; set; }
        public string BackgroundCss { get; set; }
        public override bool Equals(object obj)
        {
            Resource resource = obj as Resource;
            return resource is not null && resource.Id == Id;
        }
        public override int GetHashCode()
        {
            return Id;
        }
    }
    DxScheduler Scheduler { get; set; }
    ToastProvider Toast { get; set; }
    DxSchedulerDataStorage DataStorage { get; set; }

    /// <summary>
    /// Sequence numbers are fixed at each call site so Blazor can match frames between renders. The
    /// output is a card holding the toolbar and the scheduler, followed by the toast provider.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "card mb-2");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "d-flex");

        builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(4);
        // The string cast takes the text of the LocalizedString returned by the localizer.
        builder.AddComponentParameter(5, "Label", (string)Localizer["gosterimturu"]);
        builder.AddComponentParameter(6, "InfoTooltip", (string)Localizer["tooltip_takvim_gosterimturu"]);
        builder.AddComponentParameter(7, "ValueFieldName", "Key");
        builder.AddComponentParameter(8, "TextFieldName", "Value");
        builder.AddComponentParameter(9, "AllowUserInput", false);
        builder.AddComponentParameter(10, "Value", GosterimTuru);
        builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<int>(this, GosterimTuruChanged));
        // Keys 1 and 2 are the GosterimTuru values tested elsewhere: 1 groups by istasyon_id, 2 by
        // makine_id.
        builder.AddComponentParameter(12, "Data", new Dictionary<int, string> { { 1, "İstasyon Bazlı" }, { 2, "Makine Bazlı" } });
        builder.AddComponentParameter(13, "AllowSearch", false);
        builder.CloseComponent();

        builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(14);
        builder.AddComponentParameter(15, "Label", (string)Localizer["gosterimsekli"]);
        builder.AddComponentParameter(16, "InfoTooltip", (string)Localizer["tooltip_takvim_gosterimsekli"]);
        builder.AddComponentParameter(17, "Value", GosterimSekli);
        builder.AddComponentParameter(18, "ValueFieldName", "Key");
        builder.AddComponentParameter(19, "TextFieldName", "Value");
        builder.AddComponentParameter(20, "AllowUserInput", false);
        builder.AddComponentParameter(21, "ValueChanged", EventCallback.Factory.Create<int>(this, GosterimSekliChanged));
        builder.AddComponentParameter(22, "Data", new Dictionary<int, string> { { 1, "Aylık" }, { 2, "Haftalık" }, { 3, "Zaman Çizelgesi" } });
        builder.AddComponentParameter(23, "AllowSearch", false);
        builder.CloseComponent();

        builder.OpenComponent<QUAVINEXInput<DateTime>>(24);
        builder.AddComponentParameter(25, "Label", (string)Localizer["tarih"]);
        builder.AddComponentParameter(26, "InfoTooltip", (string)Localizer["tooltip_takvim_gosterimtarih"]);
        builder.AddComponentParameter(27, "InputGroupType", InputGroupType.Date);
        // On the first render Scheduler has not been captured yet, so the input falls back to the
        // current time.
        builder.AddComponentParameter(28, "Value", Scheduler?.StartDate ?? DateTime.Now);
        builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, SchedulerDateChanged));
        builder.CloseComponent();

        builder.CloseElement();

        // DataStorage is still null here on the first render; the scheduler gets the loaded
        // storage on the render that OnAfterRenderAsync triggers.
        builder.OpenComponent<DxScheduler>(30);
        builder.AddComponentParameter(31, "ActiveViewTypeChanged", EventCallback.Factory.Create<SchedulerViewType>(this, ActiveTypeChanged));
        builder.AddComponentParameter(32, "DataStorage", DataStorage);
        // Users can only move and resize existing operations. A drag cannot change the station or
        // machine, so ResourceId stays as loaded, and each accepted change reaches
        // UpdatedAppointment.
        builder.AddComponentParameter(33, "AllowCreateAppointment", false);
        builder.AddComponentParameter(34, "AllowDeleteAppointment", false);
        builder.AddComponentParameter(35, "AllowDragAppointment", true);
        builder.AddComponentParameter(36, "AllowDragAppointmentBetweenResources", false);
        builder.AddComponentParameter(37, "AllowResizeAppointment", true);
        builder.AddComponentParameter(38, "AppointmentFormMode", SchedulerAppointmentFormMode.CompactForm);
        builder.AddComponentParameter(39, "AppointmentUpdated", EventCallback.Factory.Create<DxSchedulerAppointmentItem>(this, UpdatedAppointment));
        builder.AddComponentParameter(40, "style", "height: 70vh;");
        builder.AddComponentParameter(41, "StartDate", StartDate);
        // Only stores the value. Unlike SchedulerDateChanged, it neither sets Scheduler.StartDate
        // nor renders again.
        builder.AddComponentParameter(42, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime value) => { StartDate = value; }));
        builder.AddAttribute(43, "Views", new RenderFragment(RenderViews));
        // The tooltip and the compact edit form share RenderHeader and RenderAppointmentDetails,
        // so both show the same read-only fields. The full form's header and layout are empty
        // fragments.
        builder.AddAttribute(44, "AppointmentTooltipHeaderTemplate", new RenderFragment<SchedulerAppointmentTooltipInfo>(context => header => RenderHeader(header, context.Appointment.Subject)));
        builder.AddAttribute(45, "AppointmentTooltipTemplate", new RenderFragment<SchedulerAppointmentTooltipInfo>(context => details => RenderAppointmentDetails(details, context.Appointment)));
        builder.AddAttribute(46, "AppointmentFormHeaderTemplate", new RenderFragment<SchedulerAppointmentFormInfo>(context => empty => { }));
        builder.AddAttribute(47, "AppointmentFormLayout", new RenderFragment<SchedulerAppointmentFormInfo>(context => empty => { }));
        builder.AddAttribute(48, "AppointmentCompactFormHeaderTemplate", new RenderFragment<SchedulerAppointmentFormInfo>(context => header => RenderHeader(header, context.SourceAppointment.Subject)));
        builder.AddAttribute(49, "AppointmentCompactFormLayout", new RenderFragment<SchedulerAppointmentFormInfo>(context => details => RenderAppointmentDetails(details, context.SourceAppointment)));
        builder.SetKey(schedulerKey);
        // Captures the instance that the view and date handlers use. It stays null until this
        // render completes, which is why the date input above checks it for null.
        builder.AddComponentReferenceCapture(50, value => Scheduler = (DxScheduler)value);
        builder.CloseComponent();

        builder.CloseElement();

        // Save reports its result through this provider. The calls use ?. because the reference is
        // only set after a render.
        builder.OpenComponent<ToastProvider>(51);
        builder.AddComponentReferenceCapture(52, value => Toast = (ToastProvider)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Declares the three views that the display-mode combo switches between. The month and week
    /// views share the same cell and appointment templates, so double-clicking in either one opens
    /// the timeline.
    /// </summary>
    private void RenderViews(RenderTreeBuilder views)
    {
        views.OpenComponent<DxSchedulerMonthView>(0);
        views.AddComponentParameter(1, "CellMinWidth", 120);
        views.AddAttribute(2, "TimeCellTemplate", new RenderFragment<SchedulerTimeCellInfo>(TimeCellTemplate));
        views.AddAttribute(3, "HorizontalAppointmentTemplate", new RenderFragment<DxSchedulerAppointmentView>(HorizontalAppointmentTemplate));
        views.CloseComponent();

        views.OpenComponent<DxSchedulerWeekView>(4);
        views.AddComponentParameter(5, "CellMinWidth", 120);
        views.AddAttribute(6, "TimeCellTemplate", new RenderFragment<SchedulerTimeCellInfo>(TimeCellTemplate));
        views.AddAttribute(7, "HorizontalAppointmentTemplate", new RenderFragment<DxSchedulerAppointmentView>(HorizontalAppointmentTemplate));
        views.CloseComponent();

        views.OpenComponent<DxSchedulerTimelineView>(8);
        views.AddComponentParameter(9, "CellMinWidth", 80);
        // The timeline always has a one-hour scale. A second scale of minuteUnitCount minutes is
        // added only when that value is non-zero; for example, 30 splits each hour into two slots.
        views.AddAttribute(10, "Scales", new RenderFragment(scales =>
        {
            scales.OpenComponent<DxSchedulerTimeScale>(0);
            scales.AddComponentParameter(1, "Unit", SchedulerTimeScaleUnit.Hour);
            scales.AddComponentParameter(2, "UnitCount", 1);
            scales.CloseComponent();
            if (minuteUnitCount != 0)
            {
                scales.OpenComponent<DxSchedulerTimeScale>(3);
                scales.AddComponentParameter(4, "Unit", SchedulerTimeScaleUnit.Minute);
                scales.AddComponentParameter(5, "UnitCount", minuteUnitCount);
                scales.CloseComponent();
            }
        }));
        views.CloseComponent();
    }

    /// <summary>
    /// Fills each month or week cell with a block whose double-click passes that cell's interval to
    /// ShowTimeline.
    /// </summary>
    private RenderFragment TimeCellTemplate(SchedulerTimeCellInfo context) => cell =>
    {
        DxSchedulerDateTimeRange interval = context.Interval;
        cell.OpenElement(0, "div");
        cell.AddAttribute(1, "class", "w-100 bg-hover-gray-300");
        cell.AddAttribute(2, "style", "height: 90%;");
        cell.AddAttribute(3, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowTimeline(interval)));
        cell.CloseElement();
    };

    /// <summary>
    /// Replaces the default bar with two divs. The first is a background coloured by the label's
    /// CSS class, which comes from renk_id through the LabelId mapping. The second holds the
    /// subject, and double-clicking it opens the timeline at the operation's interval.
    /// </summary>
    private RenderFragment HorizontalAppointmentTemplate(DxSchedulerAppointmentView context) => appointment =>
    {
        appointment.OpenElement(0, "div");
        appointment.AddAttribute(1, "class", "dxbl-apt-bg " + context?.Label.BackgroundCssClass);
        appointment.AddAttribute(2, "style", "width: 100%;");
        appointment.CloseElement();
        appointment.OpenElement(3, "div");
        appointment.AddAttribute(4, "class", "dxbl-apt-content");
        appointment.AddAttribute(5, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowTimeline(context.Appointment.Interval)));
        appointment.OpenElement(6, "div");
        appointment.AddAttribute(7, "class", "dxbl-sc-content-wrapper");
        appointment.AddContent(8, context.Appointment.Subject);
        appointment.CloseElement();
        appointment.CloseElement();
    };

    private static void RenderHeader(RenderTreeBuilder header, string subject)
    {
        header.OpenElement(0, "div");
        header.AddAttribute(1, "class", "tooltip-text-header");
        header.AddContent(2, subject);
        header.CloseElement();
    }

    /// <summary>
    /// Abbreviated month, two-digit day and weekday name, then the long time; both parts follow the
    /// current culture's names and time pattern.
    /// </summary>
    private static string FormatAppointmentDate(DateTime date)
    {
        return date.ToString("MMM dd dddd") + ", " + date.ToLongTimeString();
    }

    /// <summary>
    /// Renders five rows: the subject with no caption, then the production order (Description), the
    /// station (Location), the start and the end. Each row gets a distinct sequence inside the
    /// container.
    /// </summary>
    private static void RenderAppointmentDetails(RenderTreeBuilder details, DxSchedulerAppointmentItem appointment)
    {
        string start = FormatAppointmentDate(appointment.Start);
        string end = FormatAppointmentDate(appointment.End);
        details.OpenElement(0, "div");
        details.AddAttribute(1, "class", "container");
        RenderDetailRow(details, 2, null, appointment.Subject);
        RenderDetailRow(details, 3, "Üretim Emri: ", appointment.Description);
        RenderDetailRow(details, 4, "İstasyon: ", appointment.Location);
        RenderDetailRow(details, 5, "Başlangıç Tarihi: ", start);
        RenderDetailRow(details, 6, "Bitiş Tarihi: ", end);
        details.CloseElement();
    }

    /// <summary>
    /// Wraps the row in a region so its own sequence numbers can start from 0 without clashing with
    /// other rows. The caption is left out when null, as it is for the subject row.
    /// </summary>
    private static void RenderDetailRow(RenderTreeBuilder details, int sequence, string caption, string value)
    {
        details.OpenRegion(sequence);
        details.OpenElement(0, "div");
        details.AddAttribute(1, "class", "row mb-3");
        details.OpenElement(2, "div");
        details.AddAttribute(3, "class", "col ps-0");
        details.OpenElement(4, "span");
        details.AddAttribute(5, "class", "dxbl-sc-subject");
        details.AddAttribute(6, "style", "vertical-align: middle;");
        if (caption != null)
        {
            details.AddContent(7, caption);
        }
        details.AddContent(8, value);
        details.CloseElement();
        details.CloseElement();
        details.CloseElement();
        details.CloseRegion();
    }

    /// <summary>
    /// Builds the footer before the first render. Save is wired to the save button. The close
    /// button asks TabPageManager for the current tab layout and closes this page, or does nothing
    /// if there is no layout.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _footerFragment = external_context => footer =>
        {
            footer.OpenElement(0, "div");
            footer.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
            footer.OpenComponent<QuavinexTooltipButton>(2);
            footer.AddComponentParameter(3, "TooltipText", "Kaydet");
            footer.AddComponentParameter(4, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            footer.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
            footer.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
            footer.CloseComponent();
            footer.OpenComponent<QuavinexTooltipButton>(7);
            footer.AddComponentParameter(8, "TooltipText", "Kapat");
            footer.AddComponentParameter(9, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            footer.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
            footer.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var Layout = TabPageManager.GetTabLayout(); if (Layout != null) await Layout.ClosePage(this, true); }));
            footer.CloseComponent();
            footer.CloseElement();
        };
        await base.OnInitializedAsync();
    }
    protected async Task Save()
    {
        // Requires the first load to have finished, since DataStorage is null before it. Every
        // assignment to AppointmentsSource in this class stores a
        // List<OperasyonTimelineListModel>.
        List<OperasyonTimelineListModel> list = (List<OperasyonTimelineListModel>)DataStorage.AppointmentsSource;
        List<TimelineUpdateModel> models = new List<TimelineUpdateModel>();
        // Only operations that have both a start and an end go into the request; those missing
        // either date are left out.
        list.ForEach(l =>
        {
            if (l.baslama_tarihi.HasValue)
            {
                if (l.bitis_tarihi.HasValue)
                {
                    models.Add(new()
                    {
                        a_bastarih = l.baslama_tarihi.Value,
                        a_bittarih = l.bitis_tarihi.Value,
                        istasyon_id = l.istasyon_id,
                        a_durum = l.durum,
                        operasyon_id = l.operasyon_id,
                        uretim_emri_id = l.uretim_emri_id,
                        rota_id = l.rota,
                        id = l.id
                    });
                }
            }
        });
        // The whole scheduled list is posted each time, not only the operations that changed.
        var Request = Api.Send<bool>(EndPoints.OperasyonUpdateTimelineList, models);
        // Success needs all three conditions: HTTP 200, a DURUM equal to the success message, and
        // ICERIK true. Afterwards the data is reloaded from the server into a new storage.
        if (Request.Status == HttpStatusCode.OK && Request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && Request.Response.ICERIK)
        {
            Toast?.ShowSuccess("Operasyonlar güncellendi.");
            await OnAfterRenderAsync(true);
        }
        else
        {
            // Shows the server's MESAJ when a response body came back, and a generic message
            // otherwise.
            Toast?.ShowError(Request.Response?.MESAJ ?? "Güncelleme işleminde hata oluştu.");
        }
    }
    /// <summary>
    /// Runs after a drag or resize. In the station view it pushes back dependent operations of the
    /// same production order. In the machine view it copies the new times onto every entry that
    /// shares the moved entry's id.
    /// </summary>
    protected async Task UpdatedAppointment(DxSchedulerAppointmentItem item)
    {
        if (GosterimTuru == 1)
        {
            //toplu güncelleme
            List<OperasyonTimelineListModel> datas = (List<OperasyonTimelineListModel>)DataStorage.AppointmentsSource;
            // Collects every operation of the moved operation's production order; rules are
            // resolved only within this set.
            List<OperasyonTimelineListModel> containeds = datas.Where(l => l.uretim_emri_id == ((OperasyonTimelineListModel)item.SourceObject).uretim_emri_id).ToList();
            // Without a rule group, the station view changes no data and only renders again.
            if (((OperasyonTimelineListModel)item.SourceObject).kural_grup_id != null)
            {
                OperasyonTimelineListModel o = (OperasyonTimelineListModel)item.SourceObject;
                if (o.kural != null)
                {
                    // Each master rule names an operation that must not start before all of its
                    // detail operations end. Example: details ending at 10:00 and 12:00 give a
                    // maxBitisTarih of 12:00. A master starting at 11:00 moves to 12:00, while one
                    // starting at 13:00 stays.
                    foreach (OperasyonKuralMasterModel masterKural in o.kural.kural_master_list)
                    {
                        // Rules whose operation is not in this production order are skipped.
                        var item1 = containeds.FirstOrDefault(op => op.operasyon_id == masterKural.operasyon_id);
                        if (item1 != null)
                        {
                            DateTime? maxBitisTarih = null;
                            // Master rules are handled once each, in list order. An operation
                            // moved earlier in the loop therefore counts with its new end date
                            // when it is a detail of a later master.
                            foreach (OperasyonKuralDetayModel detayKural in masterKural.kural_detay_list)
                            {
                                // Detail operations that are not in the order, or that have no end
                                // date, do not count toward the maximum.
                                OperasyonTimelineListModel model0 = containeds.FirstOrDefault(op => op.operasyon_id == detayKural.operasyon_id);
                                if (model0 != null)
                                {
                                    if (model0.bitis_tarihi != null)
                                    {
                                        if (maxBitisTarih != null)
                                        {
                                            if (model0.bitis_tarihi > maxBitisTarih)
                                            {
                                                maxBitisTarih = model0.bitis_tarihi;
                                            }
                                        }
                                        else
                                        {
                                            maxBitisTarih = model0.bitis_tarihi;
                                        }
                                    }
                                }
                            }
                            // If no detail has an end date, the master operation is left
                            // untouched.
                            if (maxBitisTarih != null)
                            {
                                if (item1.baslama_tarihi == null || item1.baslama_tarihi < maxBitisTarih)
                                {
                                    item1.baslama_tarihi = (DateTime)maxBitisTarih;
                                    // The end becomes the new start plus sure read as a tick
                                    // count, so the duration is kept; for example, a sure of
                                    // 36,000,000,000 ticks keeps a one-hour length.
                                    item1.bitis_tarihi = item1.baslama_tarihi?.AddTicks(Convert.ToInt64(item1.sure));
                                }
                            }
                        }
                    }
                }
                // Removes the order's entries, appends the same now-updated objects, and hands the
                // storage this new list.
                datas = datas.Where(l => l.uretim_emri_id != ((OperasyonTimelineListModel)item.SourceObject).uretim_emri_id).ToList();
                datas.AddRange(containeds);
                DataStorage.AppointmentsSource = datas;
            }
        }
        else
        {
            //tekil güncelleme
            List<OperasyonTimelineListModel> datas = (List<OperasyonTimelineListModel>)DataStorage.AppointmentsSource;
            OperasyonTimelineListModel itemObject = (OperasyonTimelineListModel)item.SourceObject;
            // Every entry whose id equals the dragged entry's id receives that entry's start, end
            // and sure.
            List<OperasyonTimelineListModel> containeds = datas.Where(l => l.id == itemObject.id).ToList();
            containeds.ForEach(l =>
            {
                l.baslama_tarihi = itemObject.baslama_tarihi;
                l.bitis_tarihi = itemObject.bitis_tarihi;
                l.sure = itemObject.sure;
            });
            // Puts those entries at the end of a new list and gives that list to the storage.
            datas = datas.Where(l => l.id != itemObject.id).ToList();
            datas.AddRange(containeds);
            DataStorage.AppointmentsSource = datas;
        }
        // Renders again so the scheduler reads the replaced AppointmentsSource.
        StateHasChanged();
    }
    /// <summary>
    /// Keeps GosterimSekli in step with view changes made on the scheduler itself, so the combo
    /// shows the right mode. Only the timeline groups by date; the month and week views are
    /// ungrouped.
    /// </summary>
    protected void ActiveTypeChanged(SchedulerViewType type)
    {
        if (type == SchedulerViewType.Timeline)
        {
            GosterimSekli = 3;
            Scheduler.GroupType = SchedulerGroupType.Date;
        }
        else if (type == SchedulerViewType.Week)
        {
            GosterimSekli = 2;
            Scheduler.GroupType = SchedulerGroupType.None;
        }
        else
        {
            GosterimSekli = 1;
            Scheduler.GroupType = SchedulerGroupType.None;
        }
    }
    /// <summary>
    /// Bound to the scheduler's StartDate; it starts at midnight today.
    /// </summary>
    private DateTime StartDate { get; set; } = DateTime.Today;

    /// <summary>
    /// Data is loaded here rather than in OnInitializedAsync. GosterimTuruChanged and Save call
    /// this with true to reload.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // GetAppointments returns an empty list on any failed request, so the storage is still
            // built when loading fails.
            List<OperasyonTimelineListModel> datas = await GetAppointments();
            // A new storage is built on each load, so unsaved edits are dropped. ResourceId
            // follows the display type so each bar lands in its station's or machine's row. One
            // resource is made per distinct station id, or per machine id with null treated as 0.
            // Its name comes from the group's first entry, falling back to İSTASYONSUZ or
            // MAKİNESİZ. Its background is that entry's renk_id label on a fresh default storage,
            // or label 1 when there is none.
            DataStorage = new DxSchedulerDataStorage
            {
                AppointmentsSource = datas,
                AppointmentMappings = new()
                {
                    Start = "baslama_tarihi",
                    End = "bitis_tarihi",
                    Subject = "operasyon_aciklama",
                    Location = "istasyon_aciklama",
                    Description = "uretim_emri_aciklama",
                    ResourceId = GosterimTuru == 1 ? "istasyon_id" : "makine_id",
                    LabelId = "renk_id",
                    StatusId = "durum",
                    CustomFieldMappings = new List<DxSchedulerCustomFieldMapping> { new() { Name = "Surec", Mapping = "surec" } }
                },
                ResourcesSource = datas.GroupBy(l => GosterimTuru == 1 ? l.istasyon_id : (l.makine_id ?? 0),
                    (key, group) => new { Key = key, Items = group.ToList() }).Select(l => new Resource()
                    {
                        Id = l.Key,
                        Name = GosterimTuru == 1 ? (l.Items.FirstOrDefault()?.istasyon_aciklama ?? "İSTASYONSUZ") : (l.Items.FirstOrDefault()?.makine_aciklama ?? "MAKİNESİZ"),
                        GroupId = l.Key,
                        BackgroundCss = new DxSchedulerDataStorage().GetLabelItemById(l.Items.FirstOrDefault()?.renk_id ?? 1).BackgroundCssClass,
                        TextCss = "text-white",
                    }),
                ResourceMappings = new()
                {
                    Id = "Id",
                    Caption = "Name",
                    BackgroundCssClass = "BackgroundCss",
                    TextCssClass = "TextCss",

                }
            };
            // Goes through InvokeAsync so the render runs on the component's dispatcher. This
            // second render hands the new storage to the scheduler.
            await InvokeAsync(StateHasChanged);
        }
        await base.OnAfterRenderAsync(firstRender);
    }
    /// <summary>
    /// Asks for the current calendar month by the clock, not by StartDate. The range runs from the
    /// first day to the first day plus one month minus one day, for example the 30th in a 30-day
    /// month, both as yyyy-MM-dd, with tur set to GosterimTuru. A non-200 status, a non-success
    /// DURUM or a null ICERIK gives an empty list.
    /// </summary>
    public async Task<List<OperasyonTimelineListModel>> GetAppointments()
    {
        var Request = Api.Send<List<OperasyonTimelineListModel>>(EndPoints.OperasyonGetTimelineList, ("startDate", new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd")),
           ("endDate", new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd")), ("tur", GosterimTuru.ToString()));
        if (Request.Status == HttpStatusCode.OK && Request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && Request.Response.ICERIK != null)
            return Request.Response.ICERIK.ToList();
        else return new List<OperasyonTimelineListModel>();
    }
    /// <summary>
    /// Used by the double-click handlers. It moves the scheduler to the clicked range's start,
    /// passed through GetDate, renders again, then switches the view to the timeline.
    /// </summary>
    public void ShowTimeline(DxSchedulerDateTimeRange range)
    {
        StartDate = range.Start;
        StartDate = StartDate.GetDate();
        StateHasChanged();
        Scheduler.ActiveViewType = SchedulerViewType.Timeline;
    }
    /// <summary>
    /// Minutes per slot on the timeline's second scale; 0 leaves only the hour scale.
    /// </summary>
    protected int minuteUnitCount = 30;
}
