/*
 * Shows the user's agenda notes in a DevExpress scheduler inside a tab page, with a combo box for
 * the view and a date range picker above it. After the first render, UpdateData fetches notes
 * through GetModelClasss, turns each into a MyAppt row and swaps in a new DataStorage built from
 * those rows. Scheduler inserts and edits go to UpdateAppointment and removals to
 * RemoveAppointment; each sends the change to the API and reloads on success. Picking a start date
 * or changing the view runs FixStartEndEndDate, which snaps StartDate and EndDate to the view and
 * reloads by calling OnAfterRenderAsync(true) again. Data holds the last fetched notes so edits
 * can be matched to them by id.
 */
using QUAVINEXModels.Models.Api;
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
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
using System.Linq.Expressions;
using System.Net;
using System.Security.Cryptography;
namespace Client.Pages.TestPages
{
    /// <summary>
    /// Builds its markup in code instead of a .razor template, and plugs into the tab layout
    /// through ITabLayoutPage so the layout can close it and show its footer.
    /// </summary>
    public class TestPage : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Set once in OnInitialized and handed to the tab layout through FooterFragment.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public static int GosterimTuru = 1;
        /// <summary>
        /// Static, so every instance of this page reads and writes the same view choice: 1, 2 and 3
        /// are the combo box keys built in BuildRenderTree.
        /// </summary>
        public static int GosterimSekli = 1;

        /// <summary>
        /// Used only to look up the tooltip text of the footer close button.
        /// </summary>
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        /// <summary>
        /// Gives the footer button the current tab layout, which closes this page.
        /// </summary>
        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        /// <summary>
        /// Send returns its result directly rather than a Task, so each handler has the reply
        /// before it picks a toast and decides whether to reload.
        /// </summary>
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Filled by the reference capture at the end of BuildRenderTree, so it is null until the
        /// first render; every call uses ?. and does nothing before then.
        /// </summary>
        public ToastProvider Toast { get; set; }
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public string Id { get; set; }
        public bool SinglePage { get; }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public bool FromPopup { get; set; }
        public string Title { get; set; } = "Ajanda";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        public void Dispose()
        {

        }
        /// <summary>
        /// Captured during rendering, so it stays null until the first render finishes;
        /// FixStartEndEndDate and ActiveTypeChanged check for that.
        /// </summary>
        private DevExpress.Blazor.DxScheduler Scheduler { get; set; }
        // Temel takvim šzelliūi için baūlangżń ve bitiű zaman aral»¤» sŁrast»yla
        private DateTime StartDate { get; set; } = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        /// <summary>
        /// Last day of the current month, from DaysInMonth: in a 31-day month this is the 31st.
        /// GetModelClasss does not read it; the request range comes from StartDate alone.
        /// </summary>
        private DateTime EndDate { get; set; } = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
        /// <summary>
        /// Starts with no appointment source and is replaced as a whole by UpdateData rather than
        /// edited in place, so the scheduler receives a new parameter value on each reload.
        /// </summary>
        private DevExpress.Blazor.DxSchedulerDataStorage DataStorage { get; set; } = new DevExpress.Blazor.DxSchedulerDataStorage();
        /// <summary>
        /// Last note list the server returned; UpdateAppointment and Kaydet look notes up here by
        /// id, so it must come from the same load that produced the scheduler rows.
        /// </summary>
        private List<UserNotModel> Data { get; set; } = new List<UserNotModel>();

        protected override void OnInitialized()
        {
            // The footer is one close button; its click asks the tab layout for the page's tab and
            // closes this page.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    // With no tab layout present the click does nothing.
                    if (layout != null)
                    {
                        await layout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();
                builder.CloseElement();
            };
            base.OnInitialized();
        }

        /// <summary>
        /// Notes load after the first render and not in OnInitialized, so the Scheduler and Toast
        /// references are already captured. FixStartEndEndDate calls this method with true to reuse
        /// the same load path.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                UpdateData();
                await InvokeAsync(StateHasChanged);
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Enlarges the scheduler's appointment edit form to 70vh high and 60vw wide,
            // overriding the library's own sizing with !important.
            builder.AddMarkupContent(0, "<style>\r\n    .dxbl-scheduler-appointment-form {\r\n        min-height: 70vh !important; /* Formun boyunu büyütür */\r\n        width: 60vw !important; /* Genişliğini de büyütmek istersen */\r\n    }\r\n</style>\r\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "card p-2");
            builder.AddAttribute(3, "style", "height:90vh; width:100%;");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card mb-2");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "d-flex");

            // The combo box shows the static GosterimSekli and has no typing or search, so its
            // value can only be one of the three keys below.
            builder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(8);
            builder.AddComponentParameter(9, "Label", "Gösterim Şekli");
            builder.AddComponentParameter(10, "Value", GosterimSekli);
            builder.AddComponentParameter(11, "ValueFieldName", "Key");
            builder.AddComponentParameter(12, "TextFieldName", "Value");
            builder.AddComponentParameter(13, "AllowUserInput", false);
            // Maps the combo value to a scheduler view: 1 is Month, 2 is WorkWeek and 3 is
            // Week. Any other value is only stored. Scheduler is null before the first render
            // finishes, and this handler does not check for that.
            builder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<int>(this, (int val) =>
            {
                GosterimSekli = val;
                if (val == 1)
                {
                    Scheduler.ActiveViewType = DevExpress.Blazor.SchedulerViewType.Month;
                }
                else if (val == 2)
                {
                    Scheduler.ActiveViewType = DevExpress.Blazor.SchedulerViewType.WorkWeek;
                }
                else if (val == 3)
                {
                    Scheduler.ActiveViewType = DevExpress.Blazor.SchedulerViewType.Week;
                }
                StateHasChanged();
            }));
            // Keys are the values handed to ValueChanged and matched to scheduler views there;
            // texts are the visible labels.
            builder.AddComponentParameter(15, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string>
            {
                { 1, "Aylık" },
                { 2, "Haftalık" },
                { 3, "Hafta İçi" }
            });
            builder.AddComponentParameter(16, "CssClass", "w-100 p-1");
            builder.AddComponentParameter(17, "LabelCssClass", "col-3 text-start quavinex-default-input-text");
            builder.AddComponentParameter(18, "DivCssClass", "w-100 my-4 mx-2 align-items-center d-flex");
            builder.AddComponentParameter(19, "AllowSearch", false);
            builder.CloseComponent();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "w-100 my-4 mx-2 align-items-center d-flex");
            builder.OpenComponent<TooltipLabel>(22);
            builder.AddComponentParameter(23, "Label", "Tarih");
            builder.AddComponentParameter(24, "LabelCssClass", "col-3 text-start quavinex-default-input-text");
            builder.AddComponentParameter(25, "TooltipEnabled", true);
            builder.AddComponentParameter(26, "TooltipText", "Tarih");
            builder.CloseComponent();

            // Two-way bound to StartDate and EndDate, which the scheduler also uses, so both
            // controls show the same range.
            builder.OpenComponent<DxDateRangePicker<DateTime>>(27);
            builder.AddComponentParameter(28, "CssClass", "w-100 p-1");
            builder.AddComponentParameter(29, "StartDate", StartDate);
            // A new start date snaps the range to the active view and reloads. The returned task
            // is discarded, so the handler returns at once and nothing here observes an exception
            // from the reload.
            builder.AddComponentParameter(30, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime value) =>
            {
                StartDate = value;
                _ = FixStartEndEndDate();
            }));
            builder.AddComponentParameter(31, "StartDateExpression", (Expression<Func<DateTime>>)(() => StartDate));
            builder.AddComponentParameter(32, "EndDate", EndDate);
            // Only stored: no reload follows, and FixStartEndEndDate may overwrite it on the next
            // start date change.
            builder.AddComponentParameter(33, "EndDateChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime value) =>
            {
                EndDate = value;
            }));
            builder.AddComponentParameter(34, "EndDateExpression", (Expression<Func<DateTime>>)(() => EndDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // Inserts and updates go to the same handler, UpdateAppointment; removals go to
            // RemoveAppointment.
            builder.OpenComponent<DevExpress.Blazor.DxScheduler>(35);
            builder.AddComponentParameter(36, "DataStorage", DataStorage);
            // Edits open the full edit form whose fields are laid out in AppointmentFormLayout
            // below.
            builder.AddComponentParameter(37, "AppointmentFormMode", SchedulerAppointmentFormMode.EditForm);
            builder.AddComponentParameter(38, "AppointmentUpdated", EventCallback.Factory.Create<DxSchedulerAppointmentItem>(this, UpdateAppointment));
            builder.AddComponentParameter(39, "AppointmentRemoved", EventCallback.Factory.Create<DxSchedulerAppointmentItem>(this, RemoveAppointment));
            builder.AddComponentParameter(40, "AppointmentInserted", EventCallback.Factory.Create<DxSchedulerAppointmentItem>(this, UpdateAppointment));
            // Switching views inside the scheduler snaps the date range, reloads and writes back
            // the combo value through ActiveTypeChanged.
            builder.AddComponentParameter(41, "ActiveViewTypeChanged", EventCallback.Factory.Create<DevExpress.Blazor.SchedulerViewType>(this, ActiveTypeChanged));
            builder.AddComponentParameter(42, "FirstDayOfWeek", DayOfWeek.Monday);
            builder.AddComponentParameter(43, "style", "height: 85vh;");
            builder.AddComponentParameter(44, "StartDate", StartDate);
            // Navigating inside the scheduler only stores the new start date; unlike the range
            // picker, it does not reload notes.
            builder.AddComponentParameter(45, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime value) =>
            {
                StartDate = value;
            }));
            // Exactly the three views the combo box can select; month view shows weekend days too.
            builder.AddComponentParameter(46, "Views", (RenderFragment)(views =>
            {
                views.OpenComponent<DxSchedulerMonthView>(0);
                views.AddComponentParameter(1, "ShowWorkDaysOnly", false);
                views.CloseComponent();
                views.OpenComponent<DxSchedulerWeekView>(2);
                views.CloseComponent();
                views.OpenComponent<DxSchedulerWorkWeekView>(3);
                views.CloseComponent();
            }));
            // Form fields appear in this order: subject, start date and time, repeat, all day, end
            // date and time, description, each with larger text.
            builder.AddComponentParameter(47, "AppointmentFormLayout", (RenderFragment<SchedulerAppointmentFormInfo>)(formInfo => form =>
            {
                form.OpenComponent<DxSchedulerSubjectFormLayoutItem>(0);
                form.AddComponentParameter(1, "CssClass", "fs-4");
                form.CloseComponent();
                form.OpenComponent<DxSchedulerStartDateFormLayoutItem>(2);
                form.AddComponentParameter(3, "CssClass", "fs-4");
                form.CloseComponent();
                form.OpenComponent<DxSchedulerStartTimeFormLayoutItem>(4);
                form.AddComponentParameter(5, "CssClass", "fs-4");
                form.CloseComponent();
                form.OpenComponent<DxSchedulerRepeatFormLayoutItem>(6);
                form.AddComponentParameter(7, "CssClass", "fs-4");
                form.CloseComponent();
                form.OpenComponent<DxSchedulerAllDayFormLayoutItem>(8);
                form.AddComponentParameter(9, "CssClass", "fs-4");
                form.CloseComponent();
                form.OpenComponent<DxSchedulerEndDateFormLayoutItem>(10);
                form.AddComponentParameter(11, "CssClass", "fs-4");
                form.CloseComponent();
                form.OpenComponent<DxSchedulerEndTimeFormLayoutItem>(12);
                form.AddComponentParameter(13, "CssClass", "fs-4");
                form.CloseComponent();
                form.OpenComponent<DxSchedulerDescriptionFormLayoutItem>(14);
                form.AddComponentParameter(15, "CssClass", "fs-4");
                form.CloseComponent();
            }));
            // Blazor keeps the same scheduler instance while schedulerKey stays the same; a new
            // key value makes it discard the scheduler and create a fresh one.
            builder.SetKey(schedulerKey);
            // Runs after each render of the scheduler, which is why Scheduler is null during the
            // very first BuildRenderTree pass.
            builder.AddComponentReferenceCapture(48, value => Scheduler = (DevExpress.Blazor.DxScheduler)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<ToastProvider>(49);
            builder.AddComponentReferenceCapture(50, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Asks the API for notes from StartDate to one month after it, both as yyyy-MM-dd: a
        /// StartDate on the 15th requests up to the 15th of the next month. On success it also
        /// replaces Data. On a non-200 status or a DURUM other than the success message it returns
        /// an empty list and leaves Data as it was.
        /// </summary>
        protected List<UserNotModel> GetModelClasss()
        {
            var startDate = StartDate.ToString("yyyy-MM-dd");
            var endDate = StartDate.AddMonths(1).ToString("yyyy-MM-dd");
            RequestResultModel<List<UserNotModel>> response = Api.Send<List<UserNotModel>>(EndPoints.AjandaNotsGet, new("baslangicTarih", startDate), new("bitisTarih", endDate));
            if (response.Status == HttpStatusCode.OK)
            {
                // Success needs both an HTTP 200 and a DURUM equal to the message text of
                // NUMARATOR.Basarili; a null ICERIK counts as an empty list.
                if (response?.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) && response.Response != null)
                {
                    Data = response.Response.ICERIK ?? new();
                    return response.Response.ICERIK ?? new();
                }
            }

            return new();
        }
        /// <summary>
        /// Turns the fetched notes into MyAppt rows and swaps in a new storage. When the fetch
        /// fails the list is empty, so the scheduler is cleared while Data still holds the previous
        /// notes.
        /// </summary>
        protected void UpdateData()
        {
            List<UserNotModel> data = GetModelClasss();

            var tempDatasStorage = new List<MyAppt>();
            foreach (var item in data)
            {
                var labelId = 1;

                // Picks a colour label from belge_tur so notes of the same type share a label. The
                // XOR of the 32 hash bytes is a number from 0 to 255; for example 37 gives 37 % 10
                // = 7, plus 1, so label 8. A null belge_tur hashes as "1".
                using (var sha256 = SHA256.Create())
                {
                    var bytes = System.Text.Encoding.UTF8.GetBytes(item.belge_tur?.ToString() ?? "1");
                    var hash = sha256.ComputeHash(bytes);
                    var value = hash.Aggregate(0, (acc, b) => acc ^ b);
                    labelId = (Math.Abs(value) % 10) + 1; // 1-10 aras² dšnderecek
                }

                // Missing fields get defaults: type 0, empty texts, the current time for a missing
                // start or end, and a note is all-day only when tum_gun is exactly 1.
                tempDatasStorage.Add(new MyAppt()
                {
                    AppointmentType = item.a_tur ?? 0,
                    Caption = item.tur_aciklama ?? "",
                    StartDate = (item.baslangic ?? DateTime.Now),
                    EndDate = (item.bitis ?? DateTime.Now),
                    Description = item.aciklama ?? "",
                    Label = labelId,
                    AllDay = (item.tum_gun ?? 0) == 1,
                    Subject = item.not ?? "",
                    Id = item.id,
                    RecurrenceInfo = item.tekrar
                });
            }
            // Each mapping string names a MyAppt property, so renaming a MyAppt property without
            // changing its string here breaks that field in the scheduler. Caption is not mapped.
            DevExpress.Blazor.DxSchedulerDataStorage storage = new DevExpress.Blazor.DxSchedulerDataStorage
            {
                AppointmentsSource = tempDatasStorage,
                AppointmentMappings = new DevExpress.Blazor.DxSchedulerAppointmentMappings
                {
                    Type = "AppointmentType",
                    Start = "StartDate",
                    End = "EndDate",
                    Subject = "Subject",
                    Description = "Description",
                    RecurrenceInfo = "RecurrenceInfo",
                    LabelId = "Label",
                    AllDay = "AllDay",
                    Id = "Id"
                }
            };
            DataStorage = storage;
            StateHasChanged();
        }

        /// <summary>
        /// Sends every scheduler row to the update endpoint in one request. Rows whose Id matches a
        /// note in Data update that note in place; rows without a match become new notes with no id
        /// set. It needs UpdateData to have run first, because the cast expects AppointmentsSource
        /// to be the List&lt;MyAppt&gt; that UpdateData assigns.
        /// </summary>
        protected void Kaydet()
        {
            var data = (List<MyAppt>)DataStorage.AppointmentsSource;
            List<UserNotModel> list = new();
            data.ForEach(l =>
            {
                // Data items are edited directly, so Data reflects these values even if the
                // request below fails.
                var item = Data.FirstOrDefault(f => f.id == l.Id);
                if (item != null)
                {
                    item.aciklama = l.Description;
                    item.baslangic = l.StartDate;
                    item.bitis = l.EndDate;
                    item.not = l.Subject;
                    item.tum_gun = l.AllDay == false ? 0 : 1;
                    item.tekrar = l.RecurrenceInfo;
                    item.a_tur = l.AppointmentType;
                    list.Add(item);
                }
                else
                {
                    list.Add(new()
                    {
                        a_tur = l.AppointmentType,
                        aciklama = l.Description,
                        baslangic = l.StartDate,
                        bitis = l.EndDate,
                        not = l.Subject,
                        tum_gun = l.AllDay == false ? 0 : 1,
                        tekrar = l.RecurrenceInfo
                    });
                }
            });

            RequestResultModel<bool> response = Api.Send<bool>(EndPoints.AjandaNotsUpdate, list);
            if (response.Status == HttpStatusCode.OK)
            {
                // Success needs HTTP 200, the success DURUM and a true ICERIK; otherwise the
                // server's MESAJ is shown, or a fixed text when there is none.
                if (response?.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) && response.Response.ICERIK)
                {

                    Toast?.ShowSuccess("Güncellendi.");
                    return;
                }
            }

            Toast?.ShowError(response?.Response?.MESAJ ?? "Güncelleme işleminde hata oluştu.");
        }
        /// <summary>
        /// Handles both new and edited appointments from the scheduler. A row whose Id matches a
        /// note in Data is sent as a one-item list to the update endpoint; any other row is sent as
        /// a new note to the insert endpoint. Both paths reload through UpdateData only on success,
        /// and a SourceObject that is not a MyAppt is ignored.
        /// </summary>
        protected void UpdateAppointment(DxSchedulerAppointmentItem item)
        {
            if (item.SourceObject is MyAppt localDataAppointment)
            {

                var data = Data.FirstOrDefault(f => f.id == localDataAppointment.Id);
                if (data != null)
                {
                    // The matched note in Data is changed before the request, so after a failed
                    // update Data keeps the edited values until the next successful reload.
                    data.aciklama = localDataAppointment.Description;
                    data.baslangic = localDataAppointment.StartDate;
                    data.bitis = localDataAppointment.EndDate;
                    data.not = localDataAppointment.Subject;
                    data.tum_gun = localDataAppointment.AllDay == false ? 0 : 1;
                    data.tekrar = localDataAppointment.RecurrenceInfo;
                    data.a_tur = localDataAppointment.AppointmentType;
                    RequestResultModel<bool> response1 = Api.Send<bool>(EndPoints.AjandaNotsUpdate, new List<UserNotModel> { data });
                    if (response1.Status == HttpStatusCode.OK)
                    {
                        if (response1?.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) && response1.Response.ICERIK)
                        {
                            Toast?.ShowSuccess("Güncellendi.");
                            UpdateData();
                            return;
                        }
                    }

                    Toast?.ShowError(response1?.Response?.MESAJ ?? "Güncelleme işleminde hata oluştu.");
                    return;
                }

                // The new note carries no id.
                var newdata = new UserNotModel()
                {
                    a_tur = localDataAppointment.AppointmentType,
                    aciklama = localDataAppointment.Description,
                    baslangic = localDataAppointment.StartDate,
                    bitis = localDataAppointment.EndDate,
                    not = localDataAppointment.Subject,
                    tum_gun = localDataAppointment.AllDay == false ? 0 : 1,
                    tekrar = localDataAppointment.RecurrenceInfo
                };
                RequestResultModel<int> response = Api.Send<int>(EndPoints.AjandaNotsInsert, newdata);
                if (response.Status == HttpStatusCode.OK)
                {
                    // Unlike the update path, insert success checks only DURUM; the returned int
                    // is not read.
                    if (response?.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                    {
                        Toast?.ShowSuccess("Eklendi.");
                        UpdateData();
                        return;
                    }
                }

                Toast?.ShowError(response?.Response?.MESAJ ?? "Ekleme işleminde hata oluştu.");
            }
        }
        /// <summary>
        /// Deletes the note of a removed appointment by its id, then reloads the notes.
        /// </summary>
        protected void RemoveAppointment(DxSchedulerAppointmentItem item)
        {
            if (item.SourceObject is MyAppt localDataAppointment)
            {
                // The id goes to NotsDelete as a single named parameter; a reload follows only
                // when the server reports success and returns true.
                RequestResultModel<bool> response = Api.Send<bool>(EndPoints.NotsDelete, ("id", localDataAppointment.Id.ToString()));
                if (response.Status == HttpStatusCode.OK)
                {
                    if (response?.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili) && response.Response.ICERIK)
                    {
                        Toast?.ShowSuccess("Silindi.");
                        UpdateData();
                        return;
                    }
                }

                Toast?.ShowError(response?.Response?.MESAJ ?? "Silme işleminde hata oluştu.");
            }
        }
        /// <summary>
        /// One scheduler row per note, read by the scheduler through the property names listed in
        /// the storage mappings of UpdateData.
        /// </summary>
        public class MyAppt
        {
            public int AppointmentType { get; set; }
            public DateTime StartDate { get; set; }
            public DateTime EndDate { get; set; }
            public string Caption { get; set; }
            public string Subject { get; set; }
            public string Description { get; set; }
            public string RecurrenceInfo { get; set; }
            /// <summary>
            /// Colour label number from 1 to 10, worked out from belge_tur in UpdateData.
            /// </summary>
            public int Label { get; set; }
            public bool AllDay { get; set; }
            /// <summary>
            /// Server note id used to match rows back to Data; new rows built in UpdateAppointment
            /// and Kaydet are not given one.
            /// </summary>
            public int Id { get; set; }
        }
        /// <summary>
        /// Snaps StartDate and EndDate to the active view, then reloads. Month and Timeline become
        /// the 1st to the last day of StartDate's month: a StartDate on the 17th of a 30-day month
        /// gives the 1st to the 30th. WorkWeek ends 6 days after the start returned by StartOfWeek
        /// with Monday, and Week ends 4 days after it. Other views keep the dates but still reload.
        /// </summary>
        private async Task FixStartEndEndDate()
        {
            if (Scheduler != null)
            {
                switch (Scheduler.ActiveViewType)
                {
                    case DevExpress.Blazor.SchedulerViewType.Month:
                        StartDate = new DateTime(StartDate.Year, StartDate.Month, 1);
                        EndDate = StartDate.AddMonths(1).AddDays(-1);
                        break;
                    case DevExpress.Blazor.SchedulerViewType.Timeline:
                        StartDate = new DateTime(StartDate.Year, StartDate.Month, 1);
                        EndDate = StartDate.AddMonths(1).AddDays(-1);
                        break;
                    case DevExpress.Blazor.SchedulerViewType.WorkWeek:
                        StartDate = StartDate.StartOfWeek(DayOfWeek.Monday);
                        EndDate = StartDate.AddDays(6);
                        break;
                    case DevExpress.Blazor.SchedulerViewType.Week:
                        StartDate = StartDate.StartOfWeek(DayOfWeek.Monday);
                        EndDate = StartDate.AddDays(4);
                        break;
                }
                // Calling this with true runs the first-render branch again, which reloads notes
                // for the new StartDate.
                await OnAfterRenderAsync(true);
            }
            // Runs even when Scheduler is null, so the page re-renders without snapping or
            // reloading.
            StateHasChanged();
        }

        /// <summary>
        /// Runs when the scheduler switches view: it snaps the range and reloads first, then writes
        /// back the static GosterimSekli read by the combo box on the next render. A switch to
        /// Month leaves GosterimSekli as it was.
        /// </summary>
        protected async Task ActiveTypeChanged(DevExpress.Blazor.SchedulerViewType type)
        {
            await FixStartEndEndDate();
            if (Scheduler != null)
            {

                if (type == DevExpress.Blazor.SchedulerViewType.Timeline)
                {
                    GosterimSekli = 1;
                }
                else if (type == DevExpress.Blazor.SchedulerViewType.WorkWeek)
                {
                    GosterimSekli = 2;
                }
                else if (type == DevExpress.Blazor.SchedulerViewType.Week)
                {
                    GosterimSekli = 2;
                }

            }
        }

        /// <summary>
        /// Passed to SetKey in BuildRenderTree; a new value makes the scheduler rebuild.
        /// </summary>
        protected string schedulerKey { set; get; }
        protected int CalismaSaati = 13;
        protected int MesaiBaslangicSaati = 8;
        protected int minuteUnitCount = 30;
    }
}
