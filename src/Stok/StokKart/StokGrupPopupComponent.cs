/*
 * Shows a popup form for creating or editing a stock group, with its render tree built by hand in
 * BuildRenderTree. Init(sira) starts a new group at a given level and Edit(grupid) loads an
 * existing one; both replace the shared grup model that every input reads and writes, then open
 * the popup. The level (sira) decides which fields appear. Changing the level or a parent
 * selection clears the deeper parent ids and reloads the next parent list through synchronous
 * Api.Send calls. Save checks the form, sends an insert or an update depending on grup.id, reports
 * the outcome in a toast and raises ItemSaved.
 */
using DevExpress.Blazor;
using Client.Components;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Api_;
using QUAVINEXModels.Models.Api_.ApiBoluBakiye;
using QUAVINEXModels.Models.BolutakipRapor;
using QUAVINEXModels.Models.KalBolRapor;
using QUAVINEXModels.Models.Localization;
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;
using System.Net.Http.Json;
using Client.Components.InputGroups;

// ReSharper disable RedundantSuppressNullableWarningExpression
// ReSharper disable ClassWithVirtualMembersNeverInherited.Global
// ReSharper disable IdentifierTypo
// ReSharper disable InconsistentNaming
namespace Client.Pages.Stok.StokKart;
public class StokGrupPopupComponent : ComponentBase
{
    [Inject] IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] PermissionManager permissionManager { get; set; }
    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] MessageBoxManager messageBoxManager { get; set; }
    [Inject] AuthenticationStateProvider authProvider { get; set; }
    [Inject] HttpClient HttpClient { get; set; }
    [Inject] TabLayoutManager TabPageManager { get; set; }
    [Inject] EnumService EnumService { get; set; }
    [Inject] DateTimeService DateTimeService { get; set; }
    [Inject] IJSRuntime JsRuntime { get; set; }
    [Inject] AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] ParametreService parametreler { get; set; }
    [Inject] NavigationManager Navigation { get; set; }
    [Inject] ShortcutManager ShortcutManager { get; set; }
    /// <summary>
    /// Used for every server call here; Send runs synchronously and returns a result whose Status
    /// is checked together with Response.DURUM against the localized success message, with the
    /// payload in Response.ICERIK.
    /// </summary>
    [Inject] ApiService Api { get; set; }
    [Inject] LoadingManager LoadingManager { get; set; }
    [Inject] IKTTheme KTTheme { get; set; }

    /// <summary>
    /// The form's single model; Init and Edit replace it, so inputs always bind to the current
    /// instance via the lambdas below.
    /// </summary>
    QUAVINEXModels.Models.Api.StokGrupModel grup { get; set; } = new QUAVINEXModels.Models.Api.StokGrupModel();
    IEnumerable<GrupModel> ListboxData { get; set; } = new List<GrupModel>().AsEnumerable();
    /// <summary>
    /// Option lists for the three parent combo boxes: GrupList holds all top-level groups,
    /// Grup1List is filtered by ust_grup, and Grup2List by ust_grup and ust_grup1.
    /// </summary>
    List<StokturModel> GrupList { get; set; } = new List<StokturModel>();
    List<Stoktur1Model> Grup1List { get; set; } = new List<Stoktur1Model>();
    List<Stoktur2Model> Grup2List { get; set; } = new List<Stoktur2Model>();
    List<Stoktur3Model> Grup3List { get; set; } = new List<Stoktur3Model>();
    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so it stays null until the component has
    /// rendered once.
    /// </summary>
    private Popup popup { get; set; }
    private MessageBox MessageBox { get; set; }
    private ToastProvider Toast { get; set; }
    /// <summary>
    /// Reset to null by Init and read by Save as a List&lt;GrupModel&gt;.
    /// </summary>
    private object SelectedListboxData { get; set; }
    /// <summary>
    /// Receives the saved group's level (sira), not its id.
    /// </summary>
    [Parameter] public EventCallback<int> ItemSaved { get; set; }

    #region Layout

    /// <summary>
    /// Sequence numbers are literals chosen by hand; Blazor's diffing matches frames by them, so
    /// each one must stay unique and fixed for its position when fields are added or moved.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Popup>(0);
        builder.AddComponentParameter(1, "HeaderText", (string)Localizer["stokgruplari"]);
        // The popup element info is ignored; the body delegates to BuildPopupBody, whose frames
        // use sequence numbers 3 to 70, so the outer builder resumes at 71.
        builder.AddAttribute(2, "Body", (RenderFragment<IPopupElementInfo>)(context => body => BuildPopupBody(body)));
        builder.AddAttribute(71, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
        {
            footer.OpenComponent<QuavinexTooltipButton>(72);
            footer.AddComponentParameter(73, "Text", (string)Localizer["grubukaydet"]);
            footer.AddComponentParameter(74, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
            footer.CloseComponent();
        }));
        // Captures the popup instance that Init, Edit and Save later use to show or close it.
        builder.AddComponentReferenceCapture(75, value => popup = (Popup)value);
        builder.CloseComponent();

        builder.OpenComponent<MessageBox>(77);
        builder.AddComponentReferenceCapture(78, value => MessageBox = (MessageBox)value);
        builder.CloseComponent();

        // Rendered outside the popup so Save can still raise success and error toasts around
        // closing it.
        builder.OpenComponent<ToastProvider>(80);
        builder.AddComponentReferenceCapture(81, value => Toast = (ToastProvider)value);
        builder.CloseComponent();
    }

    private void BuildPopupBody(RenderTreeBuilder builder)
    {
        // Levels above 4 get only a name field and return early; Save also skips its
        // required-field check for these levels. Example: sira 5 renders just the group name
        // input.
        if (grup.sira > 4)
        {
            builder.OpenComponent<QUAVINEXInput<string>>(3);
            builder.AddComponentParameter(4, "InfoTooltip", (string)Localizer["tooltip_stok_gruppopup_grupadi"]);
            builder.AddComponentParameter(5, "Label", (string)Localizer["grupadi"]);
            builder.AddComponentParameter(6, "CssClass", "align-items-center d-flex p-2");
            builder.AddComponentParameter(7, "Value", grup.adi);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => grup.adi = value));
            builder.AddComponentParameter(9, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => grup.adi));
            builder.CloseComponent();
            return;
        }

        // Grup kodu
        builder.OpenComponent<QUAVINEXInput<string>>(10);
        builder.AddComponentParameter(11, "InfoTooltip", (string)Localizer["tooltip_stok_gruppopup_grupkodu"]);
        // Limits the group code to 9 characters in the input.
        builder.AddComponentParameter(12, "MaxLength", (int?)9);
        builder.AddComponentParameter(13, "Label", (string)Localizer["grupkodu"]);
        builder.AddComponentParameter(14, "Value", grup.kod);
        builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => grup.kod = value));
        builder.AddComponentParameter(16, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => grup.kod));
        builder.CloseComponent();

        // Grup adı
        builder.OpenComponent<QUAVINEXInput<string>>(18);
        builder.AddComponentParameter(19, "InfoTooltip", (string)Localizer["tooltip_stok_gruppopup_grupadi"]);
        builder.AddComponentParameter(20, "Label", (string)Localizer["grupadi"]);
        builder.AddComponentParameter(21, "Value", grup.adi);
        builder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<string>(this, value => grup.adi = value));
        builder.AddComponentParameter(23, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => grup.adi));
        builder.CloseComponent();

        // Grup açıklaması
        builder.OpenComponent<QUAVINEXInput<string>>(25);
        builder.AddComponentParameter(26, "Label", (string)Localizer["grupaciklamasi"]);
        builder.AddComponentParameter(27, "CssClass", "align-items-center d-flex p-2");
        builder.AddComponentParameter(28, "Value", grup.aciklama);
        builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => grup.aciklama = value));
        builder.AddComponentParameter(30, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => grup.aciklama));
        builder.CloseComponent();

        // Grup sırası
        builder.OpenComponent<ComboBoxInput<KeyValuePair<int, int>, int>>(32);
        builder.AddComponentParameter(33, "InfoTooltip", (string)Localizer["tooltip_stok_gruppopup_grupsirasi"]);
        builder.AddComponentParameter(34, "Label", (string)Localizer["grupsirasi"]);
        builder.AddComponentParameter(35, "Data", Constants.StokGrupList);
        builder.AddComponentParameter(36, "ValueFieldName", "Value");
        builder.AddComponentParameter(37, "TextFieldName", "Value");
        builder.AddComponentParameter(38, "Value", grup.sira);
        builder.AddComponentParameter(39, "AllowSearch", false);
        builder.AddComponentParameter(40, "ValueChanged", EventCallback.Factory.Create<int>(this, onSiraChanged));
        builder.CloseComponent();

        // Üst grup
        builder.OpenComponent<ComboBoxInput<StokturModel, int>>(42);
        builder.AddComponentParameter(43, "InfoTooltip", (string)Localizer["tooltip_stok_gruppopup_ustgrup1"]);
        builder.AddComponentParameter(44, "Label", (string)Localizer["ustgrup"]);
        // Enabled only for a new group (id 0) whose level leaves room for this parent, so parents
        // are locked while editing. Example: sira 2 enables only this box; sira 4 enables all
        // three.
        builder.AddComponentParameter(45, "Enabled", grup.id == 0 && grup.sira > 1);
        builder.AddComponentParameter(46, "Data", GrupList);
        builder.AddComponentParameter(47, "ValueFieldName", "a_id");
        builder.AddComponentParameter(48, "TextFieldName", "a_adi");
        builder.AddComponentParameter(49, "Value", grup.ust_grup);
        // Storing the id first matters: GetOldUstGrupData(2) reads grup.ust_grup to filter
        // Grup1List and clears the deeper parent ids.
        builder.AddComponentParameter(50, "ValueChanged", EventCallback.Factory.Create<int>(this, v =>
        {
            grup.ust_grup = v;
            GetOldUstGrupData(2);
        }));
        builder.CloseComponent();

        // Üst grup 2
        builder.OpenComponent<ComboBoxInput<Stoktur1Model, int>>(52);
        builder.AddComponentParameter(53, "InfoTooltip", (string)Localizer["tooltip_stok_gruppopup_ustgrup2"]);
        builder.AddComponentParameter(54, "Label", (string)Localizer["ustgrup"] + " 2");
        builder.AddComponentParameter(55, "Enabled", grup.id == 0 && grup.sira > 2);
        builder.AddComponentParameter(56, "Data", Grup1List);
        builder.AddComponentParameter(57, "ValueFieldName", "a_id");
        builder.AddComponentParameter(58, "TextFieldName", "a_adi");
        builder.AddComponentParameter(59, "Value", grup.ust_grup1);
        // GetOldUstGrupData(3) filters by both ust_grup and the ust_grup1 just stored, and clears
        // ust_grup2 and ust_grup3.
        builder.AddComponentParameter(60, "ValueChanged", EventCallback.Factory.Create<int>(this, v =>
        {
            grup.ust_grup1 = v;
            GetOldUstGrupData(3);
        }));
        builder.CloseComponent();

        // Üst grup 3
        builder.OpenComponent<ComboBoxInput<Stoktur2Model, int>>(62);
        builder.AddComponentParameter(63, "InfoTooltip", (string)Localizer["tooltip_stok_gruppopup_ustgrup3"]);
        builder.AddComponentParameter(64, "Label", (string)Localizer["ustgrup"] + " 3");
        builder.AddComponentParameter(65, "Enabled", grup.id == 0 && grup.sira > 3);
        builder.AddComponentParameter(66, "Data", Grup2List);
        builder.AddComponentParameter(67, "ValueFieldName", "a_id");
        builder.AddComponentParameter(68, "TextFieldName", "a_adi");
        builder.AddComponentParameter(69, "Value", grup.ust_grup2);
        // GetOldUstGrupData(4) clears ust_grup3 and loads Grup3List, which no combo box here binds
        // to.
        builder.AddComponentParameter(70, "ValueChanged", EventCallback.Factory.Create<int>(this, v =>
        {
            grup.ust_grup2 = v;
            GetOldUstGrupData(4);
        }));
        builder.CloseComponent();
    }
    #endregion

    #region Setters&Toggles

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
    }
    /// <summary>
    /// Popupı açar, gerekli değişkenleri ayarlar
    /// </summary>
    /// <param name="sira">Grup sırası</param>
    public async Task Init(int sira)
    {
        // A new model is built before onSiraChanged so all parent ids start at 0. Example: Init(3)
        // sets sira 3, loads GrupList and enables the second and third parent boxes, whose lists
        // fill only after the earlier parents are picked.
        SelectedListboxData = null;
        grup = new StokGrupModel();
        onSiraChanged(sira);
        // Popup aç
        await popup?.Show();
    }
    /// <summary>
    /// Fetches the group by id synchronously. The popup opens only when the status is OK, DURUM
    /// equals the success message and ICERIK is non-null; otherwise nothing visible happens.
    /// </summary>
    public async Task Edit(int grupid)
    {
        RequestResultModel<StokGrupModel> result = Api.Send<StokGrupModel>(EndPoints.StokGrupGet,
            ("id", grupid.ToString()));
        if (result.Status == HttpStatusCode.OK)
        {
            if (result.Response?.DURUM == NUMARATOR.Başarılı.GetMessage() && result.Response.ICERIK != null)
            {
                grup = result.Response.ICERIK;
                // Popup aç
                await popup?.Show();
            }
        }
    }

    /// <summary>
    /// Shared by Init and the level combo box. Level 1 has no parent, so the top-level list is
    /// fetched only for levels 2 and above.
    /// </summary>
    private void onSiraChanged(int newSira)
    {
        grup.sira = newSira;
        if (grup.sira > 1)
        {
            GetOldUstGrupData(1);
        }
        StateHasChanged();
    }

    /// <summary>
    /// The argument is the step in the parent chain. Step 1 clears all four parent ids and reloads
    /// GrupList, step 2 clears ust_grup1 to ust_grup3 and reloads Grup1List, step 3 clears
    /// ust_grup2 and ust_grup3, and step 4 clears only ust_grup3. Clearing the deeper ids keeps
    /// them from pointing at children of a previous parent. When a request fails, the ids are still
    /// reset but the old list stays.
    /// </summary>
    private void GetOldUstGrupData(int sira)
    {
        if (sira == 1)
        {
            grup.ust_grup = 0;
            grup.ust_grup1 = 0;
            grup.ust_grup2 = 0;
            grup.ust_grup3 = 0;
            RequestResultModel<List<StokturModel>> result = Api.Send<List<StokturModel>>(EndPoints.StokturGetList);
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == NUMARATOR.Başarılı.GetMessage() && result.Response.ICERIK != null)
                {
                    GrupList = result.Response.ICERIK;
                }
            }
        }
        // Separate ifs, but the argument matches at most one of them.
        if (sira == 2)
        {
            grup.ust_grup1 = 0;
            grup.ust_grup2 = 0;
            grup.ust_grup3 = 0;
            RequestResultModel<List<Stoktur1Model>> result = Api.Send<List<Stoktur1Model>>(EndPoints.Stoktur1GetList,
            ("grupid", grup.ust_grup.ToString()));
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == NUMARATOR.Başarılı.GetMessage() && result.Response.ICERIK != null)
                {
                    Grup1List = result.Response.ICERIK;
                }
            }
        }
        if (sira == 3)
        {
            grup.ust_grup2 = 0;
            grup.ust_grup3 = 0;
            RequestResultModel<List<Stoktur2Model>> result = Api.Send<List<Stoktur2Model>>(EndPoints.Stoktur2GetList,
            ("grupid", grup.ust_grup.ToString()),("grupid1", grup.ust_grup1.ToString()));
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == NUMARATOR.Başarılı.GetMessage() && result.Response.ICERIK != null)
                {
                    Grup2List = result.Response.ICERIK;
                }
            }
        }
        if (sira == 4)
        {
            grup.ust_grup3 = 0;
            RequestResultModel<List<Stoktur3Model>> result = Api.Send<List<Stoktur3Model>>(EndPoints.Stoktur2GetList,
            ("grupid", grup.ust_grup.ToString()), ("grupid1", grup.ust_grup1.ToString()),("grupid2", grup.ust_grup2.ToString()));
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == NUMARATOR.Başarılı.GetMessage() && result.Response.ICERIK != null)
                {
                    Grup3List = result.Response.ICERIK;
                }
            }
        }
        // Re-renders so the combo boxes pick up both the cleared ids and the reloaded lists.
        StateHasChanged();
    }
    /// <summary>
    /// Lists the groups one level up, sending sira - 1; for example, sira 3 sends 2. Select is
    /// lazy, so ListboxData maps the fetched list again each time it is enumerated.
    /// </summary>
    private void GetUstGrupData()
    {
        RequestResultModel<List<StokGrupModel>> result = Api.Send<List<StokGrupModel>>(EndPoints.StokGrupGetList,
            ("sira", (grup.sira - 1).ToString()));
        if (result.Status == HttpStatusCode.OK)
        {
            if (result.Response?.DURUM == NUMARATOR.Başarılı.GetMessage() && result.Response.ICERIK != null)
            {
                ListboxData = result.Response.ICERIK.Select(l => new GrupModel()
                {
                    adi = l.adi,
                    id = l.id
                });
                StateHasChanged();
            }
        }
    }
    #endregion

    #region UserActions

    /// <summary>
    /// Formu doğrular ve backende kaydeder
    /// </summary>
    private async Task Save()
    {
        // Falls back to an empty list when SelectedListboxData is null or any other type.
        var grupData = SelectedListboxData as List<GrupModel> ?? new List<GrupModel>();
        // For levels 1 to 4, name, description and code must be non-empty, the level must be
        // non-zero, and every level except 1 needs a first parent. Example: sira 1 passes without
        // a parent; sira 3 passes once ust_grup is non-zero.
        if (grup.sira < 5)
        {
            if (string.IsNullOrEmpty(grup.adi) || string.IsNullOrEmpty(grup.aciklama) || string.IsNullOrEmpty(grup.kod) || grup.sira == 0 || (grup.sira != 1 && grup.ust_grup == 0))
            {
                Toast?.ShowError(Localizer["bilgilerieksiksizdoldurunuz"].Value);
                return;
            }
        }
        // aktif_pasif is always sent as 1, and only the first three parent ids are copied into the
        // request.
        StokGrupInsertModel model = new StokGrupInsertModel()
        {
            id = grup.id,
            aciklama = grup.aciklama,
            adi = grup.adi,
            aktif_pasif = 1,
            kod = grup.kod,
            sira = grup.sira,
            ust_grup = grup.ust_grup,
            ust_grup1 = grup.ust_grup1,
            ust_grup2 = grup.ust_grup2
        };

        // Düzenleme
        if (grup.id != 0)
        {
            RequestResultModel<int> result = Api.Send<int>(EndPoints.StokGrupUpdate, model);
            // Success needs the HTTP status, the success DURUM and a non-zero ICERIK. On failure
            // the server's MESAJ is shown, or a localized fallback, and the popup stays open.
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == NUMARATOR.Başarılı.GetMessage() && result.Response.ICERIK != 0)
            {
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
                if (ItemSaved.HasDelegate)
                {
                    // The parent is notified and awaited before the popup closes.
                    await ItemSaved.InvokeAsync(grup.sira);
                }
                popup?.Close();
            }
            else
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"].Value);
        }
        else // Insert
        {
            RequestResultModel<int> result = Api.Send<int>(EndPoints.StokGrupInsert, model);
            // Same success rule as the update; the returned ICERIK must be non-zero.
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == NUMARATOR.Başarılı.GetMessage() && result.Response.ICERIK != 0)
            {
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
                if (ItemSaved.HasDelegate)
                {
                    // Passes the level so the caller can refresh the list for that level.
                    await ItemSaved.InvokeAsync(grup.sira);
                }
                popup?.Close();
            }
            else
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"].Value);
        }
    }
    #endregion
}
