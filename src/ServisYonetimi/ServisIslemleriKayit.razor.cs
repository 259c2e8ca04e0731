/*
 * Edits or adds a service record on a tab page. OnCreatingPage loads the record for the given id
 * and sira and sets Kayitli and the title. ClickedSaveButton sends the whole model to
 * ServisInsert. The detail popup and delete only run once Kayitli is true, and a successful delete
 * closes the tab. The footer fragment is set up in OnInitialized.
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

namespace Client.Pages.ServisYonetimi;

/// <summary>
/// The service record entry. Opened with "id" (device id) and "sira" (visit number) it edits that
/// record, without them it adds a new one; the record's faults, staff work and parts are in
/// ServisIslemleriPopup.
/// </summary>
public partial class ServisIslemleriKayit
{
    [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
    [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
    [Inject] private ApiService Api { get; set; } = null!;

    private MessageBox MessageBox = null!;
    private ServisIslemleriPopup ServisPopup = null!;

    public string Title { get; set; } = "Servis İşlemleri Kayıt";
    public string Id { get; set; } = "servisyonetimi_servisislemleripage";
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

    /// <summary>
    /// A new record starts at visit number 1.
    /// </summary>
    protected ServisIslemModel ServisIslem { get; set; } = new() { a_sira = 1 };

    /// <summary>The record is stored: its device and visit number are its key and stay fixed.</summary>
    protected bool Kayitli { get; set; }

    protected override void OnInitialized()
    {
        // The fragment ignores its context and always renders Footer.
        _footerFragment = context => Footer;
        base.OnInitialized();
    }

    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        string? id = e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString();
        string? sira = e.Parameters.FirstOrDefault(p => p.Key == "sira").Value?.ToString();
        // A missing id or "0" keeps the new-record state; a missing sira is sent as an empty
        // string.
        if (string.IsNullOrEmpty(id) || id == "0") return;

        var getir = Api.Send<ServisIslemModel>(EndPoints.ServisGet, ("id", id), ("sira", sira ?? ""));
        // All three must hold: an OK status, a DURUM of Basarili and a non-null content.
        if (getir.Status == HttpStatusCode.OK && getir.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && getir.Response.ICERIK != null)
        {
            ServisIslem = getir.Response.ICERIK;
            Kayitli = true;
            Title = "Servis İşlemleri Kayıt [" + ServisIslem.a_kod + "]";
            var layout = TabPageManager.GetTabLayout();
            // The page is refreshed so the layout shows the new Title.
            if (layout != null) await layout.RefreshPage(this);
        }
        else
        {
            await Task.Yield(); // the page's message box stands once the page has drawn
            await MessageBox.ShowError(getir.Response?.MESAJ ?? "Servis kaydı bulunamadı.", "Hata");
        }

        // Goes through InvokeAsync so the re-render is dispatched on the component's own context.
        await InvokeAsync(StateHasChanged);
    }

    protected virtual async Task ClickedSaveButton()
    {
        // Example: a_cid 0, or a blank a_kod, stops the save with an error and sends nothing.
        if (ServisIslem.a_cid <= 0 || string.IsNullOrWhiteSpace(ServisIslem.a_kod))
        {
            await MessageBox.ShowError("Cihaz id ve cihaz kodu boş olamaz.", "Hata");
            return;
        }

        // New and stored records both go to ServisInsert.
        var kaydet = Api.Send<int>(EndPoints.ServisInsert, ServisIslem);
        // A returned 0 counts as a failure even when DURUM is Basarili.
        if (kaydet.Status == HttpStatusCode.OK && kaydet.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && kaydet.Response.ICERIK != 0)
        {
            Kayitli = true;
            Title = "Servis İşlemleri Kayıt [" + ServisIslem.a_kod + "]";
            await MessageBox.ShowSuccess("İşleminiz başarıyla gerçekleştirildi.", "Başarılı");
        }
        else
            await MessageBox.ShowError(kaydet.Response?.MESAJ ?? "İşleminiz gerçekleştirilemedi lütfan daha sonra tekrar deneyiniz.", "Hata");
        await InvokeAsync(StateHasChanged);
    }

    protected virtual async Task ClickedDetayButton()
    {
        // The popup needs a stored device and visit key, so an unsaved record opens nothing.
        if (!Kayitli) return;
        await ServisPopup.Init(ServisIslem.a_cid, ServisIslem.a_sira);
    }

    protected virtual async Task ClickedDeleteButton()
    {
        if (!Kayitli) return;
        if (await MessageBox.ShowQuestion("Silmek istediğinize emin misiniz?", "Soru") != DialogResult.Yes) return;

        var sil = Api.Send<bool>(EndPoints.ServisDelete, ("sira", $"{ServisIslem.a_sira}"), ("cid", $"{ServisIslem.a_cid}"));
        // Only a returned true counts; a missing response is treated as false.
        if (sil.Status == HttpStatusCode.OK && (sil.Response?.ICERIK ?? false))
        {
            await MessageBox.ShowSuccess("İşleminiz başarıyla gerçekleştirildi.", "Başarılı");
            // The tab closes only after a successful delete; on failure the page stays open.
            await Kapat();
            return;
        }
        await MessageBox.ShowError("İşleminiz gerçekleştirilemedi lütfan daha sonra tekrar deneyiniz.", "Hata");
    }

    private async Task Kapat()
    {
        TabPageLayout? page = TabPageManager.GetTabLayout();
        if (page is not null) await page.ClosePage(this);
    }
}
