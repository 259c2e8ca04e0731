/*
 * Blazor tab page that creates, edits and deletes a single plan record, building its form in C#
 * with RenderTreeBuilder instead of markup. The tab layout calls OnCreatingPage, which either
 * loads a stored plan by a positive integer "id" parameter or starts a blank model with defaults;
 * both paths replace the shared model and its EditContext together. Form inputs write straight
 * into the local AbonePlanKartModel, and the footer buttons built in SetFooterButtons drive the
 * save and delete handlers. Saving validates, maps the local model to the API shape, picks insert
 * or update by whether id is positive, then reloads from the server so the form shows what was
 * stored. Errors, confirmations and success messages go through the ToastProvider and MessageBox
 * children captured during rendering.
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
using Client.Pages.Abone.Models;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.Abone.PlanKart;

public class PlanKartPage : ComponentBase, ITabLayoutPage, IDisposable
{
    /// <summary>
    /// Shared state for the whole page: ResetModel and LoadData replace it as a whole, and the
    /// bindings, validation, mapping and the footer's delete check all read it, so replacing it
    /// without also replacing editContext leaves the form tracking the old instance.
    /// </summary>
    private AbonePlanKartModel model = new AbonePlanKartModel();
    /// <summary>
    /// Built once by SetFooterButtons; because it is a lambda, it reads model.id again every time
    /// the layout renders it.
    /// </summary>
    private Microsoft.AspNetCore.Components.RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    /// <summary>
    /// Handed to EditForm and rebuilt every time model is replaced, so the form always tracks the
    /// current instance.
    /// </summary>
    private Microsoft.AspNetCore.Components.Forms.EditContext? editContext;
    /// <summary>
    /// Filled by reference capture when BuildRenderTree first renders; every call goes through ?.,
    /// so a message raised before the capture happens is silently skipped.
    /// </summary>
    private ToastProvider? Toast { get; set; }
    private MessageBox? MessageBox { get; set; }

    #region Injections

    [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = default!;
    [Inject] private PermissionManager permissionManager { get; set; } = default!;
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
    [Inject] private MessageBoxManager messageBoxManager { get; set; } = default!;
    [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;
    [Inject] private HttpClient HttpClient { get; set; } = default!;
    [Inject] private TabLayoutManager TabPageManager { get; set; } = default!;
    [Inject] private EnumService EnumService { get; set; } = default!;
    [Inject] private DateTimeService DateTimeService { get; set; } = default!;
    [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; } = default!;
    [Inject] private ParametreService parametreler { get; set; } = default!;
    [Inject] private NavigationManager Navigation { get; set; } = default!;
    [Inject] private ShortcutManager ShortcutManager { get; set; } = default!;
    [Inject] private ApiService Api { get; set; } = default!;
    [Inject] private LoadingManager LoadingManager { get; set; } = default!;
    [Inject] private IKTTheme KTTheme { get; set; } = default!;

    #endregion

    /// <summary>
    /// Keys are the int values that DurumValue reads and writes: 1 stands for "Aktif" and 0 for
    /// "Pasif".
    /// </summary>
    private static readonly List<KeyValuePair<int, string>> PlanDurumSecenekleri = new()
    {
        new(1, "Aktif"),
        new(0, "Pasif")
    };

    /// <summary>
    /// Keys 1 to 3 are stored in periyot_tipi; ValidateModel rejects any value outside this range.
    /// </summary>
    private static readonly List<KeyValuePair<int, string>> PlanPeriyotSecenekleri = new()
    {
        new(1, "Haftalık"),
        new(2, "Aylık"),
        new(3, "Yıllık")
    };

    /// <summary>
    /// Day options 1 through 31, each using the number as both key and text, e.g. (15, "15"); they
    /// cover the same 1–31 range that ValidateModel enforces.
    /// </summary>
    private static readonly List<KeyValuePair<int, string>> IslemGunuSecenekleri = Enumerable.Range(1, 31)
        .Select(x => new KeyValuePair<int, string>(x, x.ToString()))
        .ToList();

    /// <summary>
    /// Bridges the string durum field to the int-keyed combo box. Reading: only the exact text
    /// "Pasif" gives 0, while null, "Aktif" or any other text gives 1. Writing: 0 stores "Pasif",
    /// and 1 or null stores "Aktif", so clearing the combo box marks the plan active.
    /// </summary>
    private int? DurumValue
    {
        get => model.durum == "Pasif" ? 0 : 1;
        set => model.durum = value == 0 ? "Pasif" : "Aktif";
    }

    #region Layout

    /// <summary>
    /// Sequence numbers are hard-coded and rise in source order; Blazor's diff matches frames by
    /// them, so any added element needs new numbers instead of reusing existing ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // A popup host gets a full-size relative container, while a normal tab gets a column with
        // side margins.
        builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

        // Bound through EditContext rather than Model, so the form follows whichever context
        // ResetModel or LoadData created last.
        builder.OpenComponent<EditForm>(2);
        builder.AddComponentParameter(3, "EditContext", editContext);
        // Each input below receives Value, a ValueChanged callback that writes into model, and a
        // ValueExpression pointing at the same member, which EditContext uses to identify the
        // field.
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
        {
            formBuilder.OpenElement(5, "div");
            formBuilder.AddAttribute(6, "class", "card mb-2");
            formBuilder.OpenElement(7, "div");
            formBuilder.AddAttribute(8, "class", "row mt-3 mx-2 mb-2");

            formBuilder.OpenElement(9, "div");
            formBuilder.AddAttribute(10, "class", "col-md-4 d-flex flex-column gap-2 fs-7 pe-4");

            // Plan code, capped at 50 characters by the input; ValidateModel rejects an empty or
            // whitespace-only value.
            formBuilder.OpenComponent<QUAVINEXInput<string>>(11);
            formBuilder.AddComponentParameter(12, "Type", InputGroupType.Text);
            formBuilder.AddComponentParameter(13, "Label", "Plan Kodu");
            formBuilder.AddComponentParameter(14, "InfoTooltip", "Planı kod bazında ayırt etmek için kullanılan kısa ve benzersiz alan.");
            formBuilder.AddComponentParameter(15, "MaxCharacter", (int?)50);
            formBuilder.AddComponentParameter(16, "DivCssClass", "align-items-center d-flex form-floating pb-2 w-100");
            formBuilder.AddComponentParameter(17, "Value", model.plan_kodu);
            formBuilder.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.plan_kodu = value));
            formBuilder.AddComponentParameter(19, "ValueExpression", (Expression<Func<string>>)(() => model.plan_kodu));
            formBuilder.CloseComponent();

            // Plan name, capped at 150 characters; ValidateModel also requires it to be non-blank.
            formBuilder.OpenComponent<QUAVINEXInput<string>>(20);
            formBuilder.AddComponentParameter(21, "Type", InputGroupType.Text);
            formBuilder.AddComponentParameter(22, "Label", "Plan Adı");
            formBuilder.AddComponentParameter(23, "InfoTooltip", "Planı listelerde ayırt etmek için kullanılan ana ad.");
            formBuilder.AddComponentParameter(24, "MaxCharacter", (int?)150);
            formBuilder.AddComponentParameter(25, "DivCssClass", "align-items-center d-flex form-floating pb-2 w-100");
            formBuilder.AddComponentParameter(26, "Value", model.plan_adi);
            formBuilder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.plan_adi = value));
            formBuilder.AddComponentParameter(28, "ValueExpression", (Expression<Func<string>>)(() => model.plan_adi));
            formBuilder.CloseComponent();

            formBuilder.CloseElement();

            formBuilder.OpenElement(29, "div");
            formBuilder.AddAttribute(30, "class", "col-md-4 d-flex flex-column gap-2 fs-7 pe-4");

            // Bound to DurumValue instead of model.durum because the options are keyed by int
            // while the model stores text.
            formBuilder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(31);
            formBuilder.AddComponentParameter(32, "Label", "Durum");
            formBuilder.AddComponentParameter(33, "InfoTooltip", "Planın aktif veya pasif kullanımda olup olmadığını belirler.");
            formBuilder.AddComponentParameter(34, "TextFieldName", "Value");
            formBuilder.AddComponentParameter(35, "ValueFieldName", "Key");
            formBuilder.AddComponentParameter(36, "Data", PlanDurumSecenekleri);
            formBuilder.AddComponentParameter(37, "DivCssClass", "align-items-center d-flex form-floating pb-2 w-100");
            formBuilder.AddComponentParameter(38, "Value", DurumValue);
            formBuilder.AddComponentParameter(39, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => DurumValue = value));
            formBuilder.AddComponentParameter(40, "ValueExpression", (Expression<Func<int?>>)(() => DurumValue));
            formBuilder.CloseComponent();

            formBuilder.CloseElement();

            formBuilder.OpenElement(41, "div");
            formBuilder.AddAttribute(42, "class", "col-md-4 d-flex flex-column gap-2 fs-7");

            formBuilder.OpenComponent<QUAVINEXInput<string>>(43);
            formBuilder.AddComponentParameter(44, "Type", InputGroupType.Text);
            formBuilder.AddComponentParameter(45, "Label", "Açıklama");
            formBuilder.AddComponentParameter(46, "InfoTooltip", "Planın hangi senaryoda kullanılacağını açıklayan kısa bilgi.");
            formBuilder.AddComponentParameter(47, "MaxCharacter", (int?)1000);
            formBuilder.AddComponentParameter(48, "DivCssClass", "align-items-center d-flex form-floating pb-2 w-100");
            formBuilder.AddComponentParameter(49, "Value", model.aciklama);
            formBuilder.AddComponentParameter(50, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.aciklama = value));
            formBuilder.AddComponentParameter(51, "ValueExpression", (Expression<Func<string>>)(() => model.aciklama));
            formBuilder.CloseComponent();

            formBuilder.CloseElement();

            formBuilder.CloseElement();
            formBuilder.CloseElement();

            formBuilder.OpenElement(52, "div");
            formBuilder.AddAttribute(53, "class", "card mb-2");
            formBuilder.OpenElement(54, "div");
            formBuilder.AddAttribute(55, "class", "card-body p-4");

            formBuilder.OpenElement(56, "div");
            formBuilder.AddAttribute(57, "class", "row mb-2");

            formBuilder.OpenElement(58, "div");
            formBuilder.AddAttribute(59, "class", "col-md-4");
            // Numeric repeat count; an empty value or one of 0 or less fails validation on save.
            formBuilder.OpenComponent<QUAVINEXInput<int?>>(60);
            formBuilder.AddComponentParameter(61, "Type", InputGroupType.Number);
            formBuilder.AddComponentParameter(62, "Label", "Kaç Periyotta Bir");
            formBuilder.AddComponentParameter(63, "InfoTooltip", "Varsayılan tekrar sayısını belirtir.");
            formBuilder.AddComponentParameter(64, "DivCssClass", "align-items-center d-flex form-floating pb-2 w-100");
            formBuilder.AddComponentParameter(65, "Value", model.periyot_degeri);
            formBuilder.AddComponentParameter(66, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => model.periyot_degeri = value));
            formBuilder.AddComponentParameter(67, "ValueExpression", (Expression<Func<int?>>)(() => model.periyot_degeri));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            formBuilder.OpenElement(68, "div");
            formBuilder.AddAttribute(69, "class", "col-md-4");
            // Writes the selected key (1, 2 or 3) straight into periyot_tipi.
            formBuilder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(70);
            formBuilder.AddComponentParameter(71, "Label", "Tekrar Periyodu");
            formBuilder.AddComponentParameter(72, "InfoTooltip", "Planın varsayılan tekrar periyodunu belirler.");
            formBuilder.AddComponentParameter(73, "TextFieldName", "Value");
            formBuilder.AddComponentParameter(74, "ValueFieldName", "Key");
            formBuilder.AddComponentParameter(75, "Data", PlanPeriyotSecenekleri);
            formBuilder.AddComponentParameter(76, "DivCssClass", "align-items-center d-flex form-floating pb-2 w-100");
            formBuilder.AddComponentParameter(77, "Value", model.periyot_tipi);
            formBuilder.AddComponentParameter(78, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => model.periyot_tipi = value));
            formBuilder.AddComponentParameter(79, "ValueExpression", (Expression<Func<int?>>)(() => model.periyot_tipi));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            formBuilder.OpenElement(80, "div");
            formBuilder.AddAttribute(81, "class", "col-md-4");
            // Processing day; a new plan starts on today's day of the month, set by ResetModel.
            formBuilder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int?>>(82);
            formBuilder.AddComponentParameter(83, "Label", "İşlem Günü");
            formBuilder.AddComponentParameter(84, "InfoTooltip", "Bu plandan türetilen aboneliklerde kullanılacak varsayılan işlem gününü belirler.");
            formBuilder.AddComponentParameter(85, "TextFieldName", "Value");
            formBuilder.AddComponentParameter(86, "ValueFieldName", "Key");
            formBuilder.AddComponentParameter(87, "Data", IslemGunuSecenekleri);
            formBuilder.AddComponentParameter(88, "DivCssClass", "align-items-center d-flex form-floating pb-2 w-100");
            formBuilder.AddComponentParameter(89, "Value", model.islem_gunu);
            formBuilder.AddComponentParameter(90, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => model.islem_gunu = value));
            formBuilder.AddComponentParameter(91, "ValueExpression", (Expression<Func<int?>>)(() => model.islem_gunu));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            formBuilder.CloseElement();

            formBuilder.OpenElement(92, "div");
            formBuilder.AddAttribute(93, "class", "row align-items-center");
            formBuilder.OpenElement(94, "div");
            formBuilder.AddAttribute(95, "class", "col-md-12");
            formBuilder.OpenComponent<QUAVINEXInput<string>>(96);
            formBuilder.AddComponentParameter(97, "Type", InputGroupType.Text);
            formBuilder.AddComponentParameter(98, "Label", "Genel Not");
            formBuilder.AddComponentParameter(99, "InfoTooltip", "Planı kullanan ekibe gösterilecek kısa operasyon notu.");
            formBuilder.AddComponentParameter(100, "MaxCharacter", (int?)1000);
            formBuilder.AddComponentParameter(101, "DivCssClass", "align-items-center d-flex form-floating pb-2 w-100");
            formBuilder.AddComponentParameter(102, "Value", model.genel_not);
            formBuilder.AddComponentParameter(103, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.genel_not = value));
            formBuilder.AddComponentParameter(104, "ValueExpression", (Expression<Func<string>>)(() => model.genel_not));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.CloseElement();

            formBuilder.CloseElement();
            formBuilder.CloseElement();
        }));
        builder.CloseComponent();

        builder.CloseElement();

        // Rendered outside the EditForm so the handlers can reach them through the captured
        // references whatever the form state.
        builder.OpenComponent<ToastProvider>(105);
        builder.AddComponentReferenceCapture(106, value => Toast = (ToastProvider)value);
        builder.CloseComponent();

        builder.OpenComponent<MessageBox>(107);
        builder.AddComponentReferenceCapture(108, value => MessageBox = (MessageBox)value);
        builder.CloseComponent();
    }

    #endregion

    /// <summary>
    /// Gives the page a model and EditContext before the first render, because EditForm needs one
    /// of them to render; the footer fragment is also created here, once.
    /// </summary>
    protected override void OnInitialized()
    {
        ResetModel();
        SetFooterButtons();
        base.OnInitialized();
    }

    /// <summary>
    /// Only a boxed int greater than zero counts as an id: a parameter of 12 loads plan 12, while
    /// the string "12", 0 or a missing key all fall through to a blank plan.
    /// </summary>
    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        if (e.Parameters.TryGetValue("id", out var idValue) && idValue is int id && id > 0)
        {
            await LoadData(id);
            // Returns early so the reset below cannot overwrite the freshly loaded record.
            return;
        }

        ResetModel();
        UpdateTitle();
    }

    /// <summary>
    /// Starts a blank plan with status "Aktif", period type 2, repeat count 1 and today's day as
    /// processing day (for example 28 on the 28th), then gives it a new EditContext.
    /// </summary>
    private void ResetModel()
    {
        model = new AbonePlanKartModel
        {
            durum = "Aktif",
            periyot_tipi = 2,
            periyot_degeri = 1,
            islem_gunu = DateTime.Today.Day
        };

        editContext = new Microsoft.AspNetCore.Components.Forms.EditContext(model);
    }

    /// <summary>
    /// Uses the result of Api.Send directly, without awaiting it. The load counts as failed on any
    /// non-OK status, on a DURUM different from the success message, or when ICERIK is null; in
    /// that case the server's message, or a fallback text, is shown and the form drops back to a
    /// blank plan.
    /// </summary>
    private Task LoadData(int id)
    {
        var result = Api.Send<AbonePlanModel>(EndPoints.AbonePlanGet, ("id", id.ToString()));
        if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.Success) || result.Response.ICERIK == null)
        {
            Toast?.ShowError(result.Response?.MESAJ ?? "Açmak istediğiniz plan bulunamadı.");
            ResetModel();
            return Task.CompletedTask;
        }

        // The mapped copy becomes the form's model, and a new EditContext follows so validation
        // tracks it.
        model = MapApiToLocal(result.Response.ICERIK);
        editContext = new Microsoft.AspNetCore.Components.Forms.EditContext(model);
        UpdateTitle();

        // Returning the InvokeAsync task lets awaiting callers continue once the re-render request
        // has been handed to the renderer.
        return InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Runs its checks in a fixed order and stops at the first failure, so the user sees one error
    /// toast at a time; it returns true only when every check passes.
    /// </summary>
    private bool ValidateModel()
    {
        if (string.IsNullOrWhiteSpace(model.plan_kodu))
        {
            Toast?.ShowError("Plan kodu zorunludur.");
            return false;
        }

        if (string.IsNullOrWhiteSpace(model.plan_adi))
        {
            Toast?.ShowError("Plan adı zorunludur.");
            return false;
        }

        // Null, 0 and 4 all fail; only the option keys 1 to 3 pass.
        if (model.periyot_tipi is null or < 1 or > 3)
        {
            Toast?.ShowError("Tekrar periyodu seçimi zorunludur.");
            return false;
        }

        // A missing value becomes 0 through GetValueOrDefault and is rejected the same way as 0 or
        // a negative number.
        if (model.periyot_degeri.GetValueOrDefault() <= 0)
        {
            Toast?.ShowError("Kaç periyotta bir değeri 0'dan büyük olmalıdır.");
            return false;
        }

        // Null becomes 0 and fails, 32 fails, and 31 passes whatever the length of the month.
        if (model.islem_gunu.GetValueOrDefault() <= 0 || model.islem_gunu > 31)
        {
            Toast?.ShowError("İşlem günü 1 ile 31 arasında olmalıdır.");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Validates, sends an insert or an update, reloads the stored record, refreshes the tab, and
    /// only then shows the success toast; any failed step shows an error and stops.
    /// </summary>
    private async Task ClickedSaveButton()
    {
        if (!ValidateModel()) return;

        var apiModel = MapLocalToApi(model);
        // An id of 0 or less means the plan was never stored: the insert returns the new id in
        // ICERIK, while the update returns a bool.
        if (model.id <= 0)
        {
            var result = Api.Send<int>(EndPoints.AbonePlanInsert, apiModel);
            if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.Success))
            {
                Toast?.ShowError(result.Response?.MESAJ ?? "Plan kaydedilemedi.");
                return;
            }

            // Takes the server-assigned id so the reload below, the title and the footer's delete
            // button all see the stored record.
            model.id = result.Response?.ICERIK ?? 0;
        }
        else
        {
            var result = Api.Send<bool>(EndPoints.AbonePlanUpdate, apiModel);
            if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.Success))
            {
                Toast?.ShowError(result.Response?.MESAJ ?? "Plan güncellenemedi.");
                return;
            }
        }

        // Reloads from the server so the form shows the stored values and gets a new EditContext.
        await LoadData(model.id);
        UpdateTitle();

        // The tab refresh runs only when a tab layout is present; without one, the save still
        // finishes and shows the success toast.
        var tabLayout = TabPageManager.GetTabLayout();
        if (tabLayout != null)
        {
            await tabLayout.RefreshPage(this);
        }

        Toast?.ShowSuccess("İşlem başarıyla tamamlandı.");
    }

    /// <summary>
    /// Unsaved plans only get an info message. For saved plans the user must answer Yes to the
    /// question; after a successful delete, the tab closes when a layout is present.
    /// </summary>
    private async Task ClickedDeleteButton()
    {
        if (model.id <= 0)
        {
            Toast?.ShowInfo("Henüz kaydedilmemiş plan silinemez.");
            return;
        }

        var result = await MessageBox.ShowQuestion("Bu planı silmek istiyor musunuz?", "Soru");
        if (result != DialogResult.Yes) return;

        // The id is sent as a string parameter, the same way LoadData sends it.
        var deleteResult = Api.Send<bool>(EndPoints.AbonePlanDelete, ("id", model.id.ToString()));
        if (deleteResult.Status != HttpStatusCode.OK || deleteResult.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.Success))
        {
            Toast?.ShowError(deleteResult.Response?.MESAJ ?? "Plan silinemedi.");
            return;
        }

        Toast?.ShowSuccess("Plan silindi.");
        var tabLayout = TabPageManager.GetTabLayout();
        if (tabLayout != null)
        {
            await tabLayout.ClosePage(this, true);
        }
    }

    /// <summary>
    /// Renames the API fields to the form fields; akpas 1 becomes "Aktif" and any other value
    /// becomes "Pasif".
    /// </summary>
    private static AbonePlanKartModel MapApiToLocal(AbonePlanModel model)
    {
        return new AbonePlanKartModel
        {
            id = model.id,
            plan_kodu = model.kod,
            plan_adi = model.adi,
            durum = model.akpas == 1 ? "Aktif" : "Pasif",
            aciklama = model.ack,
            periyot_tipi = model.pertip,
            periyot_degeri = model.perdeger,
            islem_gunu = model.islemgun,
            genel_not = model.genack
        };
    }

    /// <summary>
    /// Reverse of MapApiToLocal: "Pasif" becomes akpas 0 and any other text becomes 1, so a record
    /// loaded with akpas 2 shows as "Pasif" and is saved back as 0.
    /// </summary>
    private static AbonePlanModel MapLocalToApi(AbonePlanKartModel model)
    {
        return new AbonePlanModel
        {
            id = model.id,
            kod = model.plan_kodu,
            adi = model.plan_adi,
            akpas = model.durum == "Pasif" ? 0 : 1,
            pertip = model.periyot_tipi,
            perdeger = model.periyot_degeri,
            islemgun = model.islem_gunu,
            ack = model.aciklama,
            genack = model.genel_not
        };
    }

    /// <summary>
    /// Saved plans show their id, e.g. id 42 gives "Plan #42"; unsaved ones show "Yeni Plan".
    /// </summary>
    private void UpdateTitle()
    {
        Title = model.id > 0 ? $"Plan #{model.id}" : "Yeni Plan";
    }

    #region Parameters

    /// <summary>
    /// Starts as "Yeni Plan" and is changed only by UpdateTitle.
    /// </summary>
    public string Title { get; set; } = "Yeni Plan";
    public string Id { get; set; } = "abonelik_plan_kart";
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Modern;
    public Dictionary<string, object> PageParameters { get; set; } = new();
    public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

    #endregion

    public PlanKartPage() : base() { }

    #region ITabLayoutPage Interface

    public ITabLayoutPage Parent { get; set; }
    public Guid GUID { get; set; }
    public bool SinglePage => false;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Microsoft.AspNetCore.Components.RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }

    public bool FromPopup { get; set; }

    /// <summary>
    /// Empties the popup selection callbacks and finishes at once.
    /// </summary>
    public Task ClearPopupSelectedFunctions()
    {
        PageSelectBox_PopupSelectFunctions.Clear();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Ignores any popup selection and completes immediately.
    /// </summary>
    public Task OnPopupItemSelected<TData>(TData data) => Task.CompletedTask;

    #endregion

    #region IDisposable

    public void Dispose()
    {
    }

    #endregion

    #region Footer Methods

    /// <summary>
    /// Save is always shown. Delete appears only while model.id is positive, and because the
    /// fragment reads the id at render time, it shows up after the first successful save. Close
    /// shuts the tab through the layout without saving.
    /// </summary>
    private void SetFooterButtons()
    {
        _footerFragment = context => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            builder.OpenComponent<QuavinexTooltipButton>(2);
            builder.AddComponentParameter(3, "TooltipText", "Kaydet");
            builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
            builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
            builder.AddComponentParameter(6, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => await ClickedSaveButton()));
            builder.CloseComponent();

            if (model.id > 0)
            {
                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddComponentParameter(8, "TooltipText", "Sil");
                builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-danger hover-elevate-up me-2");
                builder.AddComponentParameter(10, "IconCssClass", "fas fa-trash fs-4");
                builder.AddComponentParameter(11, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => await ClickedDeleteButton()));
                builder.CloseComponent();
            }

            builder.OpenComponent<QuavinexTooltipButton>(12);
            builder.AddComponentParameter(13, "TooltipText", "Kapat");
            builder.AddComponentParameter(14, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
            builder.AddComponentParameter(15, "IconCssClass", "fas fa-times fs-4");
            // Does nothing when no tab layout is found; any unsaved edits are dropped when the tab
            // closes.
            builder.AddComponentParameter(16, "Click", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
            {
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout != null)
                {
                    await tabLayout.ClosePage(this, true);
                }
            }));
            builder.CloseComponent();

            builder.CloseElement();
        };
    }

    #endregion
}
