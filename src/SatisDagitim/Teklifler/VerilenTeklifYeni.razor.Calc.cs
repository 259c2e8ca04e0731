using Client.Models.Results;
using Client.Utilities;
using DevExpress.Blazor.Grid;
using Microsoft.AspNetCore.Components.Forms;
using BYMModels.Models.Api;
using System.Linq;
using BYMModels.Models.Custom;

namespace Client.Pages.SatisDagitim.Teklifler;

public partial class VerilenTeklifYeni
{
    /// <summary>
    /// Builds the document totals from all lines.
    /// </summary>
    async Task ToplamHesapla(FieldChangedEventArgs e)
    {
        double KdvTutar = 0;
        var KDVliToplam = TeklifDetDataSource.Sum(x => (x.skdvli == true ? x.sbrmmik * x.sbrmfiy : 0));
        var KDVsizToplam = TeklifDetDataSource.Sum(x => (x.skdvli == false ? x.sbrmmik * x.sbrmfiy : 0));

        var TevkifatToplam = TeklifDetDataSource.Sum(x => x.a_kdvteva);

        // Tax is backed out of the tax-inclusive total. For example, a single line of 118 at 18%
        // gives 118 / 1.18 = 100, so the tax is 18. Each tax-inclusive line is backed out with its
        // own rate.
        KdvTutar = TeklifDetDataSource.Where(x => x.skdvli == true).Sum(x => x.sbrmmik * x.sbrmfiy - (x.sbrmmik * x.sbrmfiy / ((100.0 + Convert.ToDouble(x.skdvo)) / 100)));
        // The net total takes the tax-inclusive lines without their tax, and the grand total adds the tax.
        KDVsizToplam = KDVsizToplam + KDVliToplam - KdvTutar;
        TeklifToplam = new TeklifToplamModel
        {
            KDVLiToplam = KDVliToplam,
            KDVsizToplam = KDVsizToplam,
            KDVToplam = KdvTutar,
            TevkifatToplam = TevkifatToplam,
            GenelToplam = KdvTutar + KDVsizToplam
        };
        StateHasChanged();
    }

    /// <summary>
    /// Recomputes the net unit price and the line total. It does nothing when there is no grid.
    /// </summary>
    void KalemHesapla(VerilenTeklifDetayResultModel model)
    {
        double BirimFiyatSonuc, Toplam, KdvHariciMiktar;
        BirimFiyatSonuc = Toplam = KdvHariciMiktar = 0.0;
        if (TeklifGrid != null)
        {
            double Kdvli = 1;
            if (model?.skdvli == true)
            {
                Kdvli = 1 + ((double)model?.skdvo! / 100);
            }
            BirimFiyatSonuc = (double)model?.sbrmfiy!;
            // stipi 0 multiplies by the rate, 1 divides by it and 2 skips conversion. Tax is
            // removed afterwards in every case. For example, 10 at a rate of 30 with 20% tax gives
            // 300 / 1.2 = 250.
            switch (model!.stipi)
            {
                case 0: //Acılan Dövizden Yerel Doviz Dönecek
                    BirimFiyatSonuc = BirimFiyatSonuc * (double)model.sdovkur!;
                    BirimFiyatSonuc = BirimFiyatSonuc / Kdvli;
                    model!.sfiyat = BirimFiyatSonuc;
                    break;
                case 1: //Yerel Doviz Aciliyormus Acılan Dövize Cevirilecek
                    BirimFiyatSonuc = BirimFiyatSonuc / (double)model.sdovkur!;
                    BirimFiyatSonuc = BirimFiyatSonuc / Kdvli;
                    model!.sfiyat = BirimFiyatSonuc;
                    break;
                case 2: //Doviz Cevrilmesine Gerek yok
                    BirimFiyatSonuc = BirimFiyatSonuc / Kdvli;
                    model!.sfiyat = BirimFiyatSonuc;
                    break;
                default:
                    break;
            }
            // The quantity used is the line's own sbrmmik, which is also written into smik.
            Toplam = BirimFiyatSonuc * (double)model.sbrmmik!;
            KdvHariciMiktar = (double)model.sbrmmik! / Kdvli;
            model.smik = model.sbrmmik;
            model.stutar = Toplam;
            // The result is written at the line's own row index.
            TeklifGrid.SetRowValue(TeklifDetDataSource.IndexOf(model), model);
        }
    }

    void HesaplamalariYenile()
    {
        foreach (VerilenTeklifDetayResultModel kalem in TeklifDetDataSource)
        {
            KalemHesapla(kalem);
        }
    }
}
