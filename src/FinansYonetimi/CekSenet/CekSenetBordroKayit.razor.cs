/*
 * Cheque and note slip page hosted as a tab. OnCreatingPage reads the tab parameters and either
 * loads the slip or prepares a new one with a date and number, then refreshes the tab title. Cards
 * join the slip either newly created through the CekSenetKart dialog or picked from existing ones,
 * never with a duplicate id. Saving checks the account and card count, stores the total and
 * replaces this tab with the slip list.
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

namespace Client.Pages.FinansYonetimi.CekSenet;

/// <summary>
/// The cheque/note slip entry: the slip's header and the cards it carries. Opened with "tur" (the
/// slip type) and an "id" it edits that slip; without an id it starts a new one, for "cari" when
/// the account card opens it.
/// </summary>
public partial class CekSenetBordroKayit
{
    [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
    [Inject] private TabLayoutManager TabPageManager { get; set; } = null!;
    [Inject] private ApiService Api { get; set; } = null!;

    private MessageBox MessageBox = null!;
    private ToastProvider Toast = null!;
    protected CekSenetKart CekSenetKart { get; set; } = null!;

    public string Title { get; set; } = "Çek/Senet Bordrosu";
    public string Id { get; set; } = "finansyonetimi_ceksenet_bordrokayit";
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.GeneralSave;
    public ITabLayoutPage? Parent { get; set; }
    public Guid GUID { get; set; }
    public bool FromPopup { get; set; }
    public Dictionary<string, object?> PageParameters { get; set; } = new();

    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = null!;
    /// <summary>
    /// Set once in OnInitialized to render Footer, ignoring the creation context.
    /// </summary>
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }

    public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();

    /// <summary>
    /// Runs every callback waiting for a popup selection on the chosen item. It iterates over a
    /// copy, so a callback that changes the list cannot break the loop. The list is then cleared,
    /// so each callback serves one selection only.
    /// </summary>
    public async Task OnPopupItemSelected<TData>(TData data)
    {
        foreach (Func<object, Task> func in PageSelectBox_PopupSelectFunctions.ToList())
            await func(data!);

        PageSelectBox_PopupSelectFunctions.Clear();
    }

    protected CekSenetBordroModel Bordro { get; set; } = new();

    private DateTime Tarih => Bordro.tarih ?? DateTime.Today;

    /// <summary>
    /// Missing amounts count as 0, e.g. cards of 100, null and 250 total 350.
    /// </summary>
    private double Toplam => Bordro.kartlar.Sum(k => k.tutar ?? 0);

    protected override void OnInitialized()
    {
        Title = Localizer["ceksenetbordrosu"];
        _footerFragment = context => Footer;
        base.OnInitialized();
    }

    /// <summary>
    /// A missing key, a null value or non-numeric text all yield null; "12" yields 12.
    /// </summary>
    private static int? Sayi(Dictionary<string, object> parametreler, string ad)
        => int.TryParse(parametreler.FirstOrDefault(p => p.Key == ad).Value?.ToString(), out var sayi) ? sayi : null;

    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        int? id = Sayi(e.Parameters, "id");
        Bordro.tur_id = Sayi(e.Parameters, "tur") ?? 0;

        // A missing or zero id means a new slip.
        if ((id ?? 0) != 0)
        {
            var check = Api.Send<CekSenetBordroModel>(EndPoints.GetCekSenetBordo, ("id", id.ToString()!), ("tur", Bordro.tur_id.ToString()));
            if (check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && check.Response.ICERIK != null)
            {
                Bordro = check.Response.ICERIK;
                // A loaded slip may come without cards; an empty list keeps Add, Sum and Count
                // working.
                Bordro.kartlar ??= new();
            }
            else
                Toast?.ShowError(check.Response?.MESAJ ?? Localizer["belcegetirilirkenhataolustu"]);
        }
        else
        {
            // A new slip takes its account from the cari parameter (possibly null), the current
            // time, and a code from the numbering service for this slip type.
            Bordro.cari_id = Sayi(e.Parameters, "cari");
            Bordro.tarih = DateTime.Now;
            Bordro.kod = ApiManager.Numarator(Api, Bordro.tur_id.ToString(), "P", null, null, null);
        }

        // The slip code is appended to the title, e.g. code X gives "<title> [X]". The layout
        // refresh then shows it on the tab.
        Title = Localizer["ceksenetbordrosu"].Value + " [" + Bordro.kod + "]";
        var layout = TabPageManager.GetTabLayout();
        if (layout != null) await layout.RefreshPage(this);
        await InvokeAsync(StateHasChanged);
    }

    protected virtual async Task KartEkle()
    {
        // The new-card dialog starts with the slip's account, the slip date as issue date, and the
        // slip type.
        await CekSenetKart.Init(new CekSenetKartModel { cari_id = Bordro.cari_id, tanzim_tarihi = Bordro.tarih }, Bordro.tur_id);
    }

    private Task KartEklendi(CekSenetKartModel kart)
    {
        Bordro.kartlar.Add(kart);
        StateHasChanged();
        return Task.CompletedTask;
    }

    private Task KartSecildi(CekSenetKartListModel kart)
    {
        // Picked cards are added only when their id is not already on the slip. They carry just
        // the id, portfolio number, amount and due date.
        if (kart?.id is int id && Bordro.kartlar.All(k => k.id != id))
        {
            Bordro.kartlar.Add(new CekSenetKartModel { id = id, portfoy_numarasi = kart.portfoy_numarasi, tutar = kart.tutar, vade_tarihi = kart.vade_tarihi });
            StateHasChanged();
        }
        return Task.CompletedTask;
    }

    private void KartCikar(CekSenetKartModel kart) => Bordro.kartlar.Remove(kart);

    protected virtual async Task ClickedSaveButton()
    {
        // Saving needs an account other than 0 and at least one card; otherwise an error toast
        // stops it.
        if (Bordro.cari_id is null or 0)
        {
            Toast?.ShowError(Localizer["cariseciniz"]);
            return;
        }
        if (Bordro.kartlar.Count == 0)
        {
            Toast?.ShowError(Localizer["bordroyaenazbirceksenetekleyiniz"]);
            return;
        }

        // The total is recomputed from the cards right before sending, so it always matches them.
        Bordro.tutar = Toplam;
        bool basarili;
        string? mesaj;
        // A non-zero id means update, which must return true. Otherwise the slip is posted and
        // must return a non-zero id. Both paths share the failure handling below.
        if ((Bordro.id ?? 0) != 0)
        {
            var check = Api.Send<bool>(EndPoints.UpdateCekSenetBordro, Bordro);
            basarili = check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && check.Response.ICERIK;
            mesaj = check.Response?.MESAJ;
        }
        else
        {
            var check = Api.Send<int>(EndPoints.PostCekSenetBordro, Bordro);
            basarili = check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && check.Response.ICERIK != 0;
            mesaj = check.Response?.MESAJ;
        }

        if (!basarili)
        {
            Toast?.ShowError(mesaj ?? Localizer["islemtamamlanirkenhataolustu"].Value);
            return;
        }

        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
        // On success the slip list opens before this tab closes.
        TabPageLayout? page = TabPageManager.GetTabLayout();
        if (page is not null)
        {
            await page.OpenPage<CekSenetBordrolari>();
            await page.ClosePage(this, false);
        }
    }

    protected virtual async Task ClickedDeleteButton()
    {
        // An unsaved slip has nothing to delete.
        if ((Bordro.id ?? 0) == 0) return;

        DialogResult? result = await MessageBox.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
        // Any answer but Yes, or no answer, aborts.
        if (result != DialogResult.Yes) return;

        var check = Api.Send<bool>(EndPoints.DeleteCekSenetBordro, ("id", Bordro.id.ToString()!));
        if (check.Status == System.Net.HttpStatusCode.OK && check.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && check.Response.ICERIK)
        {
            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
            TabPageLayout? page = TabPageManager.GetTabLayout();
            // The tab closes only after a confirmed delete; a failure keeps it open with the
            // server message.
            if (page is not null) await page.ClosePage(this);
            return;
        }

        Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value + " " + check.Response?.MESAJ);
    }

    private async Task Kapat()
    {
        // Closes the tab without saving.
        TabPageLayout? page = TabPageManager.GetTabLayout();
        if (page is not null) await page.ClosePage(this);
    }
}
