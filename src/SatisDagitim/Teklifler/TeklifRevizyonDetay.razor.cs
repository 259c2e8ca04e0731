/*
 * Shows one revision of a quote in a tab and recomputes its line and header amounts on the client.
 * OnCreatingPage reads the id, type and revision number from the tab parameters. It fetches the
 * revision header into Teklif, then the detail lines into TeklifDetDataSource. Each line goes
 * through KalemHesapla, which fills the row's derived amounts and then calls ToplamHesapla to
 * re-sum every row into the page's total fields and back into Teklif. Teklif must be loaded before
 * any line is computed, because ToplamHesapla divides by its a_dkur rate.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Client.Components.Attributes;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;

namespace Client.Pages.SatisDagitim.Teklifler;

public partial class TeklifRevizyonDetay : ComponentBase, ITabLayoutPage, IDisposable
{
    #region TabGuids
    protected string TabGuid_Teklif = Extensions.GenerateGuid();
    protected string TabGuid_Detay = Extensions.GenerateGuid();
    protected string TabGuid_Cari = Extensions.GenerateGuid();
    protected string TabGuid_Firma = Extensions.GenerateGuid();
    protected string TabGuid_BelgeBag = Extensions.GenerateGuid();
    protected string TabGuid_Sevkiyat = Extensions.GenerateGuid();
    #endregion TabGuids

    #region Properties
    protected ToastProvider Toast { get; set; }
    protected GridView TeklifGrid { get; set; }

    protected int id { get; set; }
    protected int tur { get; set; }
    protected int revizyon_no { get; set; }

    protected double kiskontotoplam { get; set; }
    protected double kdvtoplami { get; set; }
    protected double geneltoplam { get; set; }
    protected double aratoplam { get; set; }
    protected double toplam { get; set; }
    protected double giskontotoplam { get; set; }
    protected double doviztop { get; set; }
    protected double tevkifattutari { get; set; }

    protected List<VerilenTeklifDetayResultModel> TeklifDetDataSource { get; set; } = new();
    protected TeklifRevBilgiMasterModel Teklif { get; set; } = new();

    /// <summary>
    /// KBS is the digit count used to round amounts and BASAMAK the one used for the unit price,
    /// both passed to Extensions.Kurus.
    /// </summary>
    protected int KBS = 2;
    protected int BRF_BASAMAK = 2;
    protected int BASAMAK = 2;
    #endregion Properties

    #region TabLayoutBase
    public string Title { get; set; } = "Teklif Revizyonu";
    public string Id { get; set; } = "teklif_revizyon";

    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Buttons;

    public ITabLayoutPage Parent { get; set; }
    public Guid GUID { get; set; }
    public bool SinglePage => true;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object> PageParameters { get; set; }

    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get { return _footerFragment; }
        set { _footerFragment = value; }
    }

    public bool FromPopup { get; set; }
    #endregion TabLayoutBase

    protected override async Task OnInitializedAsync()
    {
        // The localized title replaces the default set on the Title property when the page
        // initializes.
        Title = Localizer["teklifrevizyon"];
    }

    public void Dispose()
    {
    }

    #region TabLayout
    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        int id, tur, rev_no;
        // When a key is absent, FirstOrDefault yields a pair with a null Value, so TryParse
        // receives null and fails, which clears gecerli.
        bool gecerli = int.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "id").Value?.ToString(), out id);
        gecerli &= int.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "tur").Value?.ToString(), out tur);
        // The result of this parse is ignored, so a failed parse leaves rev_no at 0.
        int.TryParse(e.Parameters.FirstOrDefault(p => p.Key == "revizyon_no").Value?.ToString(), out rev_no);

        // A missing or non-numeric id or type is reported and no request is sent. A missing,
        // zero or non-numeric revision number is treated as revision 1.
        if (!gecerli)
        {
            Toast?.ShowError(Localizer["revizyonlargetirilirkenbirhataolustu"]);
            return;
        }
        this.tur = tur;
        this.id = id;
        this.revizyon_no = rev_no == 0 ? 1 : rev_no;

        // ÖNCELİKLE genel talep bilgilerini getir
        var request = Api.Send<TeklifRevBilgiModel>(EndPoints.GetTeklifRevizyonBilgi, new List<TeklifRevBilgiRequestModel>()
        {
            new TeklifRevBilgiRequestModel() { rev_no = revizyon_no, teklif_id = this.id, teklif_tur = this.tur }
        });

        if (request.Status == System.Net.HttpStatusCode.OK)
        {
            // The call counts as successful only when DURUM equals the message text of
            // NUMARATOR.BASARILI; otherwise the server's MESAJ is shown, or the localized fallback
            // when it is null.
            if (request.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                Toast?.ShowError(request.Response?.MESAJ ?? Localizer["revizyonlargetirilirkenbirhataolustu"]);
            }
            else
            {
                // ÖNCE Teklif bilgisini al
                Teklif = request.Response?.ICERIK.teklifList.FirstOrDefault() ?? new();

                // SONRA belge detaylarını getir
                var detayRequest = Api.Send<List<VerilenTeklifDetayResultModel>>(EndPoints.GetTeklifRevizyonDetay, new
                {
                    Value1 = this.id,
                    Value2 = this.tur,
                    Value3 = revizyon_no,
                }
                );

                // A null detail payload becomes an empty list, so no line totals are computed.
                TeklifDetDataSource = detayRequest.Response?.ICERIK ?? new();
                // Each row's calculation is queued through InvokeAsync and is not awaited. Every
                // KalemHesapla call re-totals the whole list, so the totals are complete once the
                // last queued row has run.
                TeklifDetDataSource.ForEach(item => InvokeAsync(() => KalemHesapla(item)));

                StateHasChanged();
            }
        }
        else
        {
            Toast?.ShowError(request.Response?.MESAJ ?? Localizer["revizyonlargetirilirkenbirhataolustu"]);
        }
    }
    #endregion TabLayout

    #region DataTable
    /// <summary>
    /// Fills one row's quantity, price, discount, VAT, withholding and currency fields in place.
    /// Rows whose sid is zero or negative are left unchanged and do not trigger a re-total.
    /// </summary>
    protected virtual void KalemHesapla(VerilenTeklifDetayResultModel row)
    {
        if (row.sid > 0)
        {
            // A zero exchange rate is set to 1 so the currency divisions below use the local
            // amount instead of dividing by zero.
            if (row.sdovkur == 0)
            {
                row.sdovkur = 1;
            }

            // Quantity is converted with the multiplier. sfiyat is taken from the unit price
            // before that price is rounded on the next line.
            row.smik = row.sbrmmik * row.sbrmcarp;
            row.sfiyat = row.sbrmfiy / row.sbrmcarp;

            // BRM FIYAT KURUS
            row.sbrmfiy = Extensions.Kurus(row.sbrmfiy.GetValueOrDefault(), BASAMAK);

            double mik = row.smik.GetValueOrDefault(), fiyat = row.sfiyat.GetValueOrDefault(), kdvo = row.skdvo;
            double isko = row.sisko.GetValueOrDefault(), isko1 = row.sisko1.GetValueOrDefault(), isko2 = row.sisko2.GetValueOrDefault(), isko3 = row.sisko3.GetValueOrDefault(), isko4 = row.sisko4.GetValueOrDefault(), isko5 = row.sisko5.GetValueOrDefault();
            double gsisko = row.a_gsisko.GetValueOrDefault(), tevora = row.a_kdvtevora.GetValueOrDefault();

            double headerValue = 0, indirimTutar = 0, kdvToplam = 0, sonuc = 0, tut = 0, sumsisko = 0, tevkifatTutar = 0;
            sumsisko = tut = mik * fiyat;

            // Tutarı küsurata yuvarlıyoruz
            tut = Extensions.Kurus(tut, KBS);
            // The six line discounts cascade, and each percentage applies to what remains after
            // the earlier ones. For example, tut 1000 with isko 10 and isko1 5 gives headerValue
            // 100, then 100 + 900/100*5 = 145, leaving sonuc 855.
            headerValue = (tut / 100) * isko;
            headerValue = Extensions.Kurus(headerValue, KBS);
            sonuc = tut - headerValue;

            headerValue += (sonuc / 100) * isko1;
            headerValue = Extensions.Kurus(headerValue, KBS);
            sonuc = tut - headerValue;

            headerValue += (sonuc / 100) * isko2;
            headerValue = Extensions.Kurus(headerValue, KBS);
            sonuc = tut - headerValue;

            headerValue += (sonuc / 100) * isko3;
            headerValue = Extensions.Kurus(headerValue, KBS);
            sonuc = tut - headerValue;

            headerValue += (sonuc / 100) * isko4;
            headerValue = Extensions.Kurus(headerValue, KBS);
            sonuc = tut - headerValue;

            headerValue += (sonuc / 100) * isko5;
            headerValue = Extensions.Kurus(headerValue, KBS);
            sonuc = tut - headerValue;

            // The general discount rate applies to the amount left after the line discounts. With
            // sonuc 855 and gsisko 2 it gives 17.1, stored in a_gsiskt.
            if (gsisko != 0)
            {
                indirimTutar = (sonuc / 100) * gsisko;
                indirimTutar = Extensions.Kurus(indirimTutar, KBS);
                row.a_gsiskt = indirimTutar;
            }
            else
            {
                indirimTutar = 0;
                row.a_gsiskt = 0;
            }

            // VAT is taken on the unrounded gross sumsisko less all discounts. Continuing the
            // example with kdvo 20: (1000 - 162.1) / 100 * 20 = 167.58, and sonuc becomes 1000 +
            // 167.58 - 162.1 = 1005.48.
            kdvToplam = (sumsisko - (headerValue + indirimTutar)) / 100 * kdvo;
            kdvToplam = Extensions.Kurus(kdvToplam, KBS);
            sonuc = tut + kdvToplam - (headerValue + indirimTutar);
            // Withholding is a percentage of the line's VAT and is subtracted from the line total
            // without rounding.
            tevkifatTutar = kdvToplam / 100 * tevora;
            sonuc -= tevkifatTutar;

            row.stutar = tut;
            row.tut_kdv = kdvToplam;
            // tut_isk holds the line discounts and the general discount together; ToplamHesapla
            // later separates them again.
            row.tut_isk = headerValue + indirimTutar;
            row.tut_top = sonuc;
            row.a_kdvsiztut = sonuc - kdvToplam;

            // sdovtutharic converts the rounded unit price, not the line total, to the row's
            // currency.
            row.sdovtutharic = row.sbrmfiy / row.sdovkur;
            row.sdovtutharic = Extensions.Kurus(row.sdovtutharic.GetValueOrDefault(), KBS);

            row.sdovtut = sonuc / row.sdovkur;
            row.sdovtut = Extensions.Kurus(row.sdovtut.GetValueOrDefault(), KBS);

            // The net amount excluding VAT is stored as the row subtotal. Dividing it by sbrmmik
            // gives the net price per entered unit.
            tut = sonuc - kdvToplam;
            row.sataratop = tut;
            row.netbrmfiyat = tut / row.sbrmmik;
            row.a_kdvtevtut = tevkifatTutar;
            row.dovtutharic_top = (sonuc - kdvToplam) / row.sdovkur ?? 0;

            StateHasChanged();

            ToplamHesapla(row);
        }
    }
    #endregion DataTable

    #region Toplam Ekranı Hesaplama
    /// <summary>
    /// Sums every row with a nonzero sid into the page totals, then copies the totals into Teklif's
    /// header fields. Rows are summed even if KalemHesapla has not yet run for them, using whatever
    /// values they already hold.
    /// </summary>
    protected virtual void ToplamHesapla(VerilenTeklifDetayResultModel currentRow = null)
    {
        double tevkifatTutar = 0, kdvTutar = 0, toplamIskonto = 0, toplamIndirim = 0, toplamGenel = 0, toplamAra = 0;
        var data = TeklifDetDataSource.ToList();
        foreach (VerilenTeklifDetayResultModel model in data)
        {
            if (model.sid != 0)
            {
                kdvTutar += model.tut_kdv.GetValueOrDefault();
                toplamIskonto += model.tut_isk.GetValueOrDefault();
                toplamGenel += model.tut_top.GetValueOrDefault();
                // skalan is refreshed for each counted row as converted quantity minus skar.
                model.skalan = model.smik - model.skar;
                toplamIndirim += model.a_gsiskt.GetValueOrDefault();
                tevkifatTutar += model.a_kdvtevtut.GetValueOrDefault();
            }
        }
        // The reported VAT excludes the withholding. The subtotal is then the grand total less
        // that net VAT, taken before the rounding below.
        kdvTutar -= tevkifatTutar;
        toplamAra = toplamGenel - kdvTutar;

        // YUVARLAMA İŞLEMLERİ
        toplamIskonto = Extensions.Kurus(toplamIskonto, KBS);
        kdvTutar = Extensions.Kurus(kdvTutar, KBS);
        toplamGenel = Extensions.Kurus(toplamGenel, KBS);
        toplamAra = Extensions.Kurus(toplamAra, KBS);

        // tut_isk also contains the general discounts, so removing toplamIndirim leaves only the
        // line-level discounts.
        kiskontotoplam = toplamIskonto - toplamIndirim;
        kdvtoplami = kdvTutar;
        geneltoplam = toplamGenel;
        aratoplam = toplamAra;
        // A null or zero header rate gives a currency total of 0.
        doviztop = Teklif.a_dkur == 0 ? 0 : toplamGenel / Teklif.a_dkur ?? 0;
        // Line discounts plus the subtotal give the pre-discount amount shown as toplam.
        toplam = toplamIskonto + toplamAra;
        giskontotoplam = toplamIndirim;
        tevkifattutari = tevkifatTutar;

        // Writing the totals back into Teklif keeps the header record consistent with the
        // recomputed lines.
        Teklif.a_isktop = kiskontotoplam;
        Teklif.a_kdvtop = kdvtoplami;
        Teklif.a_tuttop = geneltoplam;
        Teklif.a_kdvtevtut = tevkifattutari;
        Teklif.a_dtut = doviztop;

        StateHasChanged();
    }
    #endregion Toplam Ekranı Hesaplama
}
