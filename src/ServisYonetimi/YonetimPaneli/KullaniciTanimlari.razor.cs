/*
 * Tab page that loads, checks and saves one user card through ApiService. OnCreatingPage reads the
 * "id" parameter and replaces KullaniciModel with the server copy. Without an id, the default
 * model with active status is kept. ClickedSaveButton checks required fields and chooses update or
 * insert by whether a_id is non-zero. After a successful save it opens the user list and closes
 * this tab. Errors are shown in the page's MessageBox.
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
using System.Net;

namespace Client.Pages.ServisYonetimi.YonetimPaneli;

/// <summary>
/// The user card. Opened with an "id" it edits that user, without one it adds a new one.
/// </summary>
public partial class KullaniciTanimlari
{
    [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
    [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
    [Inject] private ApiService Api { get; set; } = null!;

    private MessageBox MessageBox = null!;

    /// <summary>
    /// Status is stored as text. Only the exact passive text counts as passive, so a null or any
    /// other value reads as active through Aktif.
    /// </summary>
    private const string AktifMetni = "Aktif";
    private const string PasifMetni = "Pasif";

    public string Title { get; set; } = "Kullanıcı Tanımları";
    public string Id { get; set; } = "servisyonetimi_yonetimpaneli_kullanicitanimlari";
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Bottom;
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

    protected KullaniciModel KullaniciModel { get; set; } = new() { a_akpas = AktifMetni };

    private bool Aktif => KullaniciModel.a_akpas != PasifMetni;

    private List<RolListModel>? roller;

    /// <summary>
    /// Loads the role list on first use and caches it only after a successful reply; a successful
    /// reply with no content is cached as an empty list. A failed call returns a fresh empty list
    /// and is retried on the next call.
    /// </summary>
    private List<RolListModel> Roller()
    {
        if (roller == null)
        {
            var liste = Api.Send<List<RolListModel>>(EndPoints.RolGetList);
            if (liste.Status == HttpStatusCode.OK && liste.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                roller = liste.Response.ICERIK ?? new List<RolListModel>();
        }
        return roller ?? new List<RolListModel>();
    }

    protected override void OnInitialized()
    {
        // The footer ignores its context and always renders this page's Footer.
        _footerFragment = context => Footer;
        base.OnInitialized();
    }

    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        // A missing "id" key yields a default pair whose Value is null, so id becomes null and the
        // page stays in add mode.
        string? id = e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
        if (string.IsNullOrEmpty(id) || id == "0") return;

        var getir = Api.Send<KullaniciModel>(EndPoints.KullaniciKartGet, ("id", id));
        if (getir.Status == HttpStatusCode.OK && getir.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && getir.Response.ICERIK != null)
        {
            // The server model replaces the local one entirely, including its status, and the
            // title shows the user code, for example "… [ADM01]".
            KullaniciModel = getir.Response.ICERIK;
            Title = Localizer["kullanicitanimlari"].Value + " [" + KullaniciModel.a_kod + "]";
            var layout = TabPageManager.GetTabLayout();
            // Asks the layout to redraw this page so it picks up the new title and model.
            if (layout != null) await layout.RefreshPage(this);
        }
        else
        {
            await Task.Yield(); // the page's message box stands once the page has drawn
            await MessageBox.ShowError(getir.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"].Value, "Hata");
        }

        // Runs on both the loaded and the failed path, so the page redraws either way.
        await InvokeAsync(StateHasChanged);
    }

    protected virtual async Task ClickedSaveButton()
    {
        // Code and name are required for every save; whitespace-only values count as empty.
        if (string.IsNullOrWhiteSpace(KullaniciModel.a_kod) || string.IsNullOrWhiteSpace(KullaniciModel.a_adi))
        {
            await MessageBox.ShowError(Localizer["kullanicikoduveyaadibosolamaz"].Value, "Hata");
            return;
        }
        // A password is required only for a new user (a_id null or 0); an update may leave it
        // blank.
        if ((KullaniciModel.a_id ?? 0) == 0 && string.IsNullOrWhiteSpace(KullaniciModel.a_sifre))
        {
            await MessageBox.ShowError(Localizer["sifrebosolamaz"].Value, "Hata");
            return;
        }

        bool basarili;
        string? mesaj;
        if ((KullaniciModel.a_id ?? 0) != 0)
        {
            var check = Api.Send<bool>(EndPoints.KullaniciKartUpdate, KullaniciModel);
            // An update counts as done only when the reply is OK, the status text matches success
            // and the content is true.
            basarili = check.Status == HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && check.Response.ICERIK;
            mesaj = check.Response?.MESAJ;
        }
        else
        {
            var check = Api.Send<int>(EndPoints.KullaniciKartInsert, KullaniciModel);
            basarili = check.Status == HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && check.Response.ICERIK != 0;
            // Storing the new id turns a later save on the same card into an update instead of a
            // second insert.
            if (basarili)
                KullaniciModel.a_id = check.Response!.ICERIK;
            mesaj = check.Response?.MESAJ;
        }

        if (!basarili)
        {
            await MessageBox.ShowError(mesaj ?? Localizer["islemtamamlanirkenhataolustu"].Value, "Hata");
            return;
        }

        await MessageBox.ShowSuccess(Localizer["islembasariylatamamlandi"].Value, "Başarılı");
        TabPageLayout? page = TabPageManager.GetTabLayout();
        if (page is not null)
        {
            // Opens the user list before closing this card, so the user lands on the refreshed
            // list.
            await page.OpenPage<KullaniciListesi>();
            await page.ClosePage(this, false);
        }
    }

    private async Task Kapat()
    {
        TabPageLayout? page = TabPageManager.GetTabLayout();
        // Uses ClosePage's default for its second argument, whereas a successful save passes false
        // explicitly.
        if (page is not null) await page.ClosePage(this);
    }
}
