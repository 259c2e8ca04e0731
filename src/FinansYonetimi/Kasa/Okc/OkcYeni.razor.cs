/*
 * Card page for one fiscal cash register record, kept as a tab in the tab layout with its data in
 * OkcModel. OnCreatingPage loads the record when an id is passed and adds its code to the tab
 * title. Saving inserts or updates depending on a_id, then opens the OkcAra list and closes this
 * card. Deleting asks first, then closes the card. A server call counts as successful only when
 * the status is OK and DURUM equals the message of NUMARATOR.BASARILI.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.FinansYonetimi.Kasa.Okc;

/// <summary>
/// The fiscal cash register card. Opened with an "id" it edits that register, without one it adds
/// a new one.
/// </summary>
public partial class OkcYeni
{
    [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
    [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
    [Inject] private ApiService Api { get; set; } = null!;

    private MessageBox MessageBox = null!;
    private ToastProvider Toast = null!;

    public string Title { get; set; } = "ÖKC";
    public string Id { get; set; } = "finansyonetimi_kasa_okcyeni";
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.GeneralSave;
    public ITabLayoutPage? Parent { get; set; }
    public Guid GUID { get; set; }
    public bool FromPopup { get; set; }
    public Dictionary<string, object?> PageParameters { get; set; } = new();

    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = null!;
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }

    /// <summary>
    /// Callbacks that wait for a popup selection; OnPopupItemSelected runs them and then forgets
    /// them.
    /// </summary>
    public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

    public async Task OnPopupItemSelected<TData>(TData data)
    {
        // The loop runs over a copy, so a callback that changes the list does not break it. The
        // list is emptied afterwards, so each callback serves one selection only.
        foreach (Func<object, Task> func in PageSelectBox_PopupSelectFunctions.ToList())
            await func(data!);

        PageSelectBox_PopupSelectFunctions.Clear();
    }

    protected OkcModel OkcModel { get; set; } = new();

    /// <summary>
    /// Parses a whole number: "12" gives 12, while "", "abc" or an overflowing value give null.
    /// </summary>
    private static int? Sayi(string deger) => int.TryParse(deger, out var sayi) ? sayi : null;

    protected override void OnInitialized()
    {
        Title = Localizer["okc"];
        _footerFragment = context => Footer;
        base.OnInitialized();
    }

    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        // A missing "id" key yields a default pair whose Value is null, so id is null. Both that
        // and "0" leave the card empty as a new record.
        string? id = e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
        if (string.IsNullOrEmpty(id) || id == "0") return;

        var check = Api.Send<OkcModel>(EndPoints.OkcGetById, ("id", id));
        // The loaded record replaces OkcModel only when the call succeeds and carries content. Any
        // failure shows the server's message or a generic one, and the empty model stays.
        if (check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && check.Response.ICERIK != null)
        {
            OkcModel = check.Response.ICERIK;
            Title = Localizer["okc"].Value + " [" + OkcModel.a_kod + "]";
            var layout = TabPageManager.GetTabLayout();
            // Once the title has changed, the layout is asked to refresh this page; without a
            // layout this step is skipped.
            if (layout != null) await layout.RefreshPage(this);
        }
        else
            Toast?.ShowError(check.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"].Value);

        await InvokeAsync(StateHasChanged);
    }

    protected virtual async Task ClickedSaveButton()
    {
        // Code and name are both required. Whitespace-only values count as empty, and then nothing
        // is sent.
        if (string.IsNullOrWhiteSpace(OkcModel.a_kod) || string.IsNullOrWhiteSpace(OkcModel.a_adi))
        {
            Toast?.ShowError(Localizer["okckoduveyaadibosolamaz"]);
            return;
        }

        bool basarili;
        string? mesaj;
        // A null or zero a_id means the record was never saved, so it is inserted; any other value
        // updates it.
        if ((OkcModel.a_id ?? 0) != 0)
        {
            var check = Api.Send<bool>(EndPoints.OkcUpdate, OkcModel);
            // An update counts only when the server also returns true in ICERIK.
            basarili = check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && check.Response.ICERIK;
            mesaj = check.Response?.MESAJ;
        }
        else
        {
            var check = Api.Send<int>(EndPoints.OkcInsert, OkcModel);
            // An insert counts only when the server returns a nonzero id.
            basarili = check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && check.Response.ICERIK != 0;
            mesaj = check.Response?.MESAJ;
        }

        if (!basarili)
        {
            // The server's message is shown when there is one; the generic text appears only
            // without it.
            Toast?.ShowError(mesaj ?? Localizer["islemtamamlanirkenhataolustu"].Value);
            return;
        }

        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
        TabPageLayout? page = TabPageManager.GetTabLayout();
        if (page is not null)
        {
            await page.OpenPage<OkcAra>();
            await page.ClosePage(this, false);
        }
    }

    protected virtual async Task ClickedDeleteButton()
    {
        // An unsaved record has nothing to delete, so the button does nothing.
        if ((OkcModel.a_id ?? 0) == 0) return;

        DialogResult? result = await MessageBox.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
        if (result != DialogResult.Yes) return;

        var check = Api.Send<bool>(EndPoints.OkcDelete, ("id", OkcModel.a_id.ToString()!));
        if (check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && check.Response.ICERIK)
        {
            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
            TabPageLayout? page = TabPageManager.GetTabLayout();
            if (page is not null) await page.ClosePage(this);
            return;
        }

        // The generic error is followed by the server message, which may be empty.
        Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value + " " + check.Response?.MESAJ);
    }

    private async Task Kapat()
    {
        TabPageLayout? page = TabPageManager.GetTabLayout();
        if (page is not null) await page.ClosePage(this);
    }
}
