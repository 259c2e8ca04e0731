/*
 * Tab page that adds or edits one record numbering template (NumaratorMasterModel). OnCreatingPage
 * first copies the type and scope parameters into the default model, then, when an id is given,
 * replaces the whole model with the server copy. ClickedSaveButton checks the code and date range,
 * updates when id is non-zero and inserts otherwise. After a successful save it closes the tab.
 * Failures are shown in the page's MessageBox and keep the page open.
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

namespace Client.Pages.SistemAraclari;

/// <summary>
/// One record numbering template of a document type. Opened with "tur" and "fp" (the type and
/// whether it counts firm-wide or per period) it adds one, with "id" as well it edits that one.
/// </summary>
public partial class KayitNumaralandimaSablonuKayit
{
    [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
    [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
    [Inject] private ApiService Api { get; set; } = null!;

    private MessageBox MessageBox = null!;

    public string Title { get; set; } = "Kayıt Numara Şablonu";
    public string Id { get; set; } = "sistemaraclari_kayitnumaralandirmasablonukayit";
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
    /// A new template starts at number 1 with a width of 6.
    /// </summary>
    protected NumaratorMasterModel Numarator { get; set; } = new() { baslangic_numara = 1, genislik = 6 };

    protected override void OnInitialized()
    {
        // The footer ignores its context and always renders this page's Footer.
        _footerFragment = context => Footer;
        base.OnInitialized();
    }

    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        // Reads a page parameter as text; a missing key gives null.
        string? Deger(string ad) => e.Parameters.FirstOrDefault(p => p.Key == ad).Value?.ToString();
        // A missing or non-numeric "tur" leaves the model's default type unchanged.
        if (int.TryParse(Deger("tur"), out var tur)) Numarator.tur = tur;
        // Copied as given, so a missing "fp" sets firma_peryot to null.
        Numarator.firma_peryot = Deger("fp");

        string? id = Deger("id");
        if (string.IsNullOrEmpty(id) || id == "0") return;

        var getir = Api.Send<NumaratorMasterModel>(EndPoints.NumaratorGet, ("id", id));
        if (getir.Status == HttpStatusCode.OK && getir.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && getir.Response.ICERIK != null)
        {
            // Replaces the whole model, so the "tur" and "fp" values set above give way to the
            // stored ones.
            Numarator = getir.Response.ICERIK;
            Title = Localizer["kayitnumaratanimlari"].Value + " [" + Numarator.kod + "]";
            var layout = TabPageManager.GetTabLayout();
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
        if (string.IsNullOrWhiteSpace(Numarator.kod))
        {
            await MessageBox.ShowError(Localizer["kodbosolamaz"].Value, "Hata");
            return;
        }
        // The range is checked only when both dates are set; equal dates pass. For example, a
        // start on the 10th and an end on the 9th is rejected.
        if (Numarator.baslangic_tarih != null && Numarator.bitis_tarih != null && Numarator.bitis_tarih < Numarator.baslangic_tarih)
        {
            await MessageBox.ShowError(Localizer["bitistarihibaslangictarihindenonceolamaz"].Value, "Hata");
            return;
        }

        bool basarili;
        string? mesaj;
        if ((Numarator.id ?? 0) != 0)
        {
            var check = Api.Send<bool>(EndPoints.NumaratorUpdate, Numarator);
            basarili = check.Status == HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && check.Response.ICERIK;
            mesaj = check.Response?.MESAJ;
        }
        else
        {
            var check = Api.Send<int>(EndPoints.NumaratorInsert, Numarator);
            // An insert counts as done only when the server returns a non-zero id, which is then
            // kept on the model.
            basarili = check.Status == HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && check.Response.ICERIK != 0;
            if (basarili)
                Numarator.id = check.Response!.ICERIK;
            mesaj = check.Response?.MESAJ;
        }

        if (!basarili)
        {
            await MessageBox.ShowError(mesaj ?? Localizer["islemtamamlanirkenhataolustu"].Value, "Hata");
            return;
        }
        await MessageBox.ShowSuccess(Localizer["islembasariylatamamlandi"].Value, "Başarılı");
        // Closes the tab only after the success message has been awaited.
        await Kapat();
    }

    private async Task Kapat()
    {
        TabPageLayout? page = TabPageManager.GetTabLayout();
        if (page is not null) await page.ClosePage(this);
    }
}
