// Stand-in for the ERP's backend API (not the real server): the finance and stock reports (account balances, cheques and notes, payments and collections, order sufficiency, stock inventory, the account and project statements), computed from the stored documents.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace ApiServer;

/// <summary>
/// The reports of the finance and stock screens, made from what the program's own screens store:
/// invoices ("fatura" with faturaDetay lines), account vouchers and transfers (Ozel.CariHareketleri),
/// cash and bank vouchers ("kasa/kasaislem", "bankaislem"), cheque/note slips ("ceksenet/bordro" with
/// their kartlar) and cards ("ceksenet/kart"), orders ("siparis" with satirlar), stock slips and
/// transfers (StokEnvanter), accounts, stocks, warehouses, branches, projects. A filter's "all"
/// choice (-1) is no filter; dates bound on the request's BaslangicTarihi and BitisTarihi.
/// </summary>
public class FinansRaporlari
{
    /// <summary>Cheque/note slip types (kart_grup_id): customer cheque 1, customer note 2, own cheque 3, own note 4; 37-40 their openings.</summary>
    private static readonly HashSet<int> SenetGruplari = new() { 2, 4, 38, 40 };
    private static readonly HashSet<int> MusteriGruplari = new() { 1, 2, 37, 38 };

    private readonly Store store;
    private readonly Ozel ozel;
    private readonly StokEnvanter stokEnvanter;
    private readonly Numaralar numaralar;

    public FinansRaporlari(Store store, Ozel ozel, StokEnvanter stokEnvanter, Numaralar numaralar)
    {
        this.numaralar = numaralar;
        this.store = store;
        this.ozel = ozel;
        this.stokEnvanter = stokEnvanter;
    }

    /// <summary>The answer for one of these report routes, or null for the others.</summary>
    public Cevap Isle(ApiRequest r)
    {
        switch (r.Yol.ToLowerInvariant())
        {
            case "api/bi/alacaklihesapdurumraporu":
                return Cevap.Tamam(r, HesapDurumu(r, false));
            case "api/bi/borcluhesapdurumraporu":
                return Cevap.Tamam(r, HesapDurumu(r, true));
            case "api/bi/ceksenetdurumraporu":
                return Cevap.Tamam(r, CekSenetDurumu(r));
            case "api/bi/odemeraporu":
                return Cevap.Tamam(r, OdemeTahsilat(r, true, "Turler"));
            case "api/bi/tahsilatdurumraporu":
                return Cevap.Tamam(r, OdemeTahsilat(r, false, "TahsilatTuru"));
            case "api/bi/siparisyeterlilikraporu":
                return Cevap.Tamam(r, SiparisYeterlilik(r));
            case "api/bi/stokenvanterraporu":
                return Cevap.Tamam(r, StokEnvanteri(r));
            case "rapor/cari/hesapekstresi/stokdetayli":
                return Cevap.Tamam(r, new JObject { ["ekstre"] = CariEkstre(r) });
            case "rapor/cari/hesapekstresi/stokdetaylifilters":
                return ozel.FiltreListesi(r, "");
            case "rapor/proje/hesapekstresiraporu":
                return Cevap.Tamam(r, ProjeEkstresi(r, false));
            case "rapor/proje/hesapekstresistokdetayliraporu":
                return Cevap.Tamam(r, ProjeEkstresi(r, true));
        }
        return null;
    }

    private static double Sayi(JToken t) =>
        double.TryParse(Json.Metin(t), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0;

    /// <summary>The ids a filter sends under its list name; empty when it sends none or "all" (-1).</summary>
    private static HashSet<string> Secilen(ApiRequest r, string ad)
    {
        var l = r.Params(ad).SelectMany(x => x.Split(',')).Select(x => x.Trim().Trim('\'')).Where(x => x != "").ToHashSet();
        return l.Contains("-1") ? new HashSet<string>() : l;
    }

    /// <summary>The value is among the chosen ones; a document that names none (no branch, no account) is not bounded.</summary>
    private static bool Icinde(HashSet<string> secilen, JToken deger) => secilen.Count == 0 || Json.Bos(Json.Metin(deger)) || secilen.Contains(Json.Metin(deger));

    /// <summary>The request's date bounds (the first of the names given that it sends), the end taking its whole day.</summary>
    internal static Func<JToken, bool> Aralik(ApiRequest r, string bas = "BaslangicTarihi", string bit = "BitisTarihi")
    {
        var alt = Json.Tarih(r.Param(bas));
        var ust = Json.Tarih(r.Param(bit));
        return t => Json.Tarih(t) is not DateTime d || ((alt == null || d.Date >= alt.Value.Date) && (ust == null || d.Date <= ust.Value.Date));
    }

    private JObject Kart(string tablo, JToken id) =>
        Json.Bos(Json.Metin(id)) ? null : store.Kayitlar(tablo).OfType<JObject>().FirstOrDefault(k => Json.Esit(Json.Al(k, Json.IdAnahtari(k) ?? "id"), Json.Metin(id)));

    #region account movements

    /// <summary>A purchase invoice type (the others are sales invoices).</summary>
    private static bool AlisFaturasi(JObject fatura) => Satis.AlisFaturaTurleri.Contains(Json.Metin(Json.Al(fatura, "a_tur")) ?? "");

    /// <summary>A line of an invoice: quantity, unit price, discount and VAT amounts and its total (types 10 and 12 are priced with VAT).</summary>
    private static (double miktar, double fiyat, double iskonto, double kdv, double tutar) Satir(JObject fatura, JObject d)
    {
        var miktar = Sayi(Json.Al(d, "a_sbrmmik")) is var m and not 0 ? m : Sayi(Json.Al(d, "a_mik"));
        var fiyat = Sayi(Json.Al(d, "a_sbrmfiy"));
        var brut = miktar * fiyat;
        var iskonto = brut * Sayi(Json.Al(d, "a_isk")) / 100;
        var oran = Sayi(Json.Al(d, "a_kdv")) / 100;
        var kdvDahil = Json.Metin(Json.Al(fatura, "a_tur")) is "10" or "12";
        var net = brut - iskonto;
        var kdv = kdvDahil ? net - net / (1 + oran) : net * oran;
        return (miktar, fiyat, Math.Round(iskonto, 2), Math.Round(kdv, 2), Math.Round(kdvDahil ? net : net + kdv, 2));
    }

    /// <summary>
    /// The movements of an account: its vouchers and transfers (Ozel.CariHareketleri), one row a line
    /// of its invoices (a sales invoice debits the account, a purchase invoice credits it; the stock's
    /// code, name, quantity, price, discount and group come with the line), and the cash and bank
    /// vouchers made for it (ref_id; a collection credits, a payment debits), in date order.
    /// </summary>
    private List<JObject> CariHareketleri(string cariId)
    {
        var sonuc = ozel.CariHareketleri(cariId);
        foreach (var fatura in store.Kayitlar("fatura").OfType<JObject>().Where(f => Json.Esit(Json.Al(f, "a_cari_id"), cariId)))
        {
            var alis = AlisFaturasi(fatura);
            foreach (var d in (Json.Al(fatura, "faturaDetay") as JArray ?? new JArray()).OfType<JObject>())
            {
                var s = Satir(fatura, d);
                var stok = Kart("stok", Json.Al(d, "a_stok_id"));
                sonuc.Add(new JObject
                {
                    ["id"] = Json.Al(fatura, "a_id"), ["tarih"] = Json.Al(fatura, "a_tarih"), ["evrak_no"] = Json.Al(fatura, "a_bno"),
                    ["aciklama"] = Json.Al(fatura, "a_ack"), ["islem"] = "FATURA", ["tur"] = Json.Al(fatura, "a_tur"),
                    ["borc"] = alis ? 0 : s.tutar, ["alacak"] = alis ? s.tutar : 0,
                    ["stok_kod"] = stok?["kod"], ["stok_adi"] = stok?["adi"], ["miktar"] = s.miktar, ["birim_fiyat"] = s.fiyat,
                    ["iskonto_tutari"] = s.iskonto, ["tutar"] = s.tutar, ["grup1"] = stok?["a_grup1"]
                });
            }
        }
        foreach (var (tablo, tahsilat, odeme) in new[] { ("kasa/kasaislem", new[] { 29 }, new[] { 30 }), ("bankaislem", new[] { 27, 65 }, new[] { 28, 74 }) })
            foreach (var fis in store.Kayitlar(tablo).OfType<JObject>().Where(f => Json.Esit(Json.Al(f, "ref_id"), cariId)))
            {
                var tur = (int)Sayi(Json.Al(fis, "tur"));
                if (!tahsilat.Contains(tur) && !odeme.Contains(tur))
                    continue;
                var tutar = Sayi(Json.Al(fis, "mebla"));
                sonuc.Add(new JObject
                {
                    ["id"] = Json.Al(fis, "id"), ["tarih"] = Json.Al(fis, "tarih"), ["evrak_no"] = Json.Al(fis, "belge_no"),
                    ["aciklama"] = Json.Al(fis, "aciklama"), ["islem"] = tablo == "bankaislem" ? "BNKFIS" : "KHFIS", ["tur"] = tur,
                    ["borc"] = odeme.Contains(tur) ? tutar : 0, ["alacak"] = tahsilat.Contains(tur) ? tutar : 0
                });
            }
        return sonuc.OrderBy(h => Json.Tarih(h["tarih"]) ?? DateTime.MinValue).ToList();
    }

    /// <summary>
    /// rapor/cari/hesapekstresi/stokdetayli: the statement of the account (cari) between baslangic_tarih
    /// and bitis_tarih, its invoices with their stock lines; the balance runs from the account's first
    /// movement, what came before the range is its carried balance (devir_borc, devir_alacak).
    /// </summary>
    private JArray CariEkstre(ApiRequest r)
    {
        var aralik = Aralik(r, "baslangic_tarih", "bitis_tarih");
        var bas = Json.Tarih(r.Param("baslangic_tarih"));
        double bakiye = 0, devirBorc = 0, devirAlacak = 0;
        var satirlar = new JArray();
        foreach (var h in CariHareketleri(r.Param("cari", "cari_id", "id")))
        {
            var borc = Sayi(h["borc"]);
            var alacak = Sayi(h["alacak"]);
            bakiye += borc - alacak;
            if (!aralik(h["tarih"]))
            {
                if (bas != null && Json.Tarih(h["tarih"]) < bas.Value.Date)
                {
                    devirBorc += borc;
                    devirAlacak += alacak;
                }
                continue;
            }
            var satir = new JObject
            {
                ["tarih"] = h["tarih"], ["evrak_no"] = h["evrak_no"], ["aciklama"] = h["aciklama"],
                ["islem"] = Ozel.CariIslemAdlari.GetValueOrDefault(Json.Metin(h["islem"]) ?? "") ?? Json.Metin(Json.Al(numaralar.MaxIdSatiri(Json.Metin(h["tur"]), null), "Adi")) ?? Json.Metin(h["islem"]),
                ["borc"] = borc, ["alacak"] = alacak, ["bakiye"] = bakiye, ["devir_borc"] = devirBorc, ["devir_alacak"] = devirAlacak
            };
            foreach (var alan in new[] { "stok_kod", "stok_adi", "miktar", "birim_fiyat", "iskonto_tutari", "tutar", "grup1" })
                satir[alan] = h[alan];
            satirlar.Add(satir);
        }
        return satirlar;
    }

    /// <summary>
    /// api/Bi/AlacakliHesapDurumRaporu and BorcluHesapDurumRaporu: the accounts whose movements leave
    /// them in credit (creditors) or in debit (debtors) by more than Tolerans, with their debit, credit
    /// and balance, branch (subeid) and salesperson (perid), bounded by Cariler, Subeler, Personeller
    /// and HesapDurumu (1 active, 2 passive: the card's akpas "0"), and HesapGrubu: the screen sends
    /// the groups' ids, so the account's group (hgrp, the group's name) is among the stored groups of
    /// those ids.
    /// </summary>
    private JArray HesapDurumu(ApiRequest r, bool borclu)
    {
        var cariler = Secilen(r, "Cariler");
        var subeler = Secilen(r, "Subeler");
        var personeller = Secilen(r, "Personeller");
        var grupIdleri = Secilen(r, "HesapGrubu");
        var gruplar = store.Kayitlar("cari/hesapgrubu").OfType<JObject>().Where(g => grupIdleri.Contains(Json.Metin(Json.Al(g, "id"))))
            .Select(g => Json.Metin(Json.Al(g, "adi"))).ToHashSet();
        var durum = r.Param("HesapDurumu");
        var tolerans = Sayi(r.Param("Tolerans"));
        var satirlar = new JArray();
        foreach (var cari in store.Kayitlar("cari").OfType<JObject>())
        {
            var id = Json.Metin(Json.Al(cari, "id"));
            var pasif = Json.Metin(Json.Al(cari, "akpas")) == "0";
            if (!Icinde(cariler, id) || !Icinde(subeler, Json.Al(cari, "subeid")) || !Icinde(personeller, Json.Al(cari, "perid"))
                || (durum == "1" && pasif) || (durum == "2" && !pasif) || (grupIdleri.Count > 0 && !gruplar.Contains(Json.Metin(Json.Al(cari, "hgrp")))))
                continue;
            var hareketler = CariHareketleri(id);
            var borc = hareketler.Sum(h => Sayi(h["borc"]));
            var alacak = hareketler.Sum(h => Sayi(h["alacak"]));
            var bakiye = Math.Round(borc - alacak, 2);
            if (borclu ? bakiye <= tolerans : -bakiye <= tolerans)
                continue;
            satirlar.Add(new JObject
            {
                ["Borclu"] = Json.Al(cari, "adi"), [borclu ? "BorcluKodu" : "BorcKodu"] = Json.Al(cari, "kod"),
                ["Borc"] = borc, ["Alacak"] = alacak, ["Bakiye"] = bakiye,
                ["Sube"] = Kart("sube", Json.Al(cari, "subeid"))?["adi"], ["Personel"] = Kart("personel", Json.Al(cari, "perid"))?["a_adi"]
            });
        }
        return satirlar;
    }

    #endregion

    #region cheques, payments, collections

    /// <summary>
    /// The stored cheques and notes: the cards of the card list and those entered on the slips (a
    /// slip's card not in the card list), each with its group (kart_grup_id, or the slip's type), its
    /// account and the slip's date.
    /// </summary>
    private List<JObject> CekSenetler()
    {
        var kartlar = store.Kayitlar("ceksenet/kart").OfType<JObject>().Select(k => (JObject)k.DeepClone()).ToList();
        foreach (var bordro in store.Kayitlar("ceksenet/bordro").OfType<JObject>())
            foreach (var kart in (Json.Al(bordro, "kartlar") as JArray ?? new JArray()).OfType<JObject>())
            {
                if (!Json.Bos(Json.Metin(Json.Al(kart, "id"))) && kartlar.Any(k => Json.Esit(Json.Al(k, "id"), Json.Metin(Json.Al(kart, "id")))))
                    continue;
                var k = (JObject)kart.DeepClone();
                if (Json.Bos(Json.Metin(Json.Al(k, "kart_grup_id"))))
                    k["kart_grup_id"] = Json.Al(bordro, "tur_id");
                if (Json.Bos(Json.Metin(Json.Al(k, "cari_id"))))
                    k["cari_id"] = Json.Al(bordro, "cari_id");
                k["bordro_tarihi"] = Json.Al(bordro, "tarih");
                kartlar.Add(k);
            }
        return kartlar;
    }

    /// <summary>
    /// api/Bi/CekSenetDurumRaporu: the cheques (Tur 0) or notes (Tur 1; 255 both) whose due date
    /// (TarihTuru 0) or issue date (TarihTuru 1) is in the range, of the asked accounts (Cariler) and
    /// states (Durum: the card's durum, 0 in portfolio when it has none).
    /// </summary>
    private JArray CekSenetDurumu(ApiRequest r)
    {
        var aralik = Aralik(r);
        var tarihAlani = r.Param("TarihTuru") == "1" ? "tanzim_tarihi" : "vade_tarihi";
        var tur = r.Param("Tur");
        var cariler = Secilen(r, "Cariler");
        var durumlar = Secilen(r, "Durum");
        var satirlar = new JArray();
        foreach (var kart in CekSenetler())
        {
            var senet = SenetGruplari.Contains((int)Sayi(Json.Al(kart, "kart_grup_id")));
            var durum = int.TryParse(Json.Metin(Json.Al(kart, "durum")), out var d) ? d : 0;
            if ((tur == "0" && senet) || (tur == "1" && !senet) || !Icinde(cariler, Json.Al(kart, "cari_id"))
                || !Icinde(durumlar, durum) || !aralik(Json.Al(kart, tarihAlani)))
                continue;
            satirlar.Add(new JObject
            {
                ["Cari"] = Kart("cari", Json.Al(kart, "cari_id"))?["adi"] ?? Json.Al(kart, "borclusu"),
                ["Tutar"] = Sayi(Json.Al(kart, "tutar")),
                ["TanzimTarihi"] = Json.Al(kart, "tanzim_tarihi"), ["VadeTarihi"] = Json.Al(kart, "vade_tarihi"), ["durumId"] = durum
            });
        }
        return satirlar;
    }

    /// <summary>
    /// api/Bi/OdemeRaporu and TahsilatDurumRaporu: one row summed over the range, as the screens read
    /// it: Nakit the cash payment (30) or collection (29) vouchers, Pos the bank card payments (74) or
    /// collections (65), Cek the own (3, 4) or customer (1, 2) cheques and notes entered on slips dated in
    /// the range; kinds (1 cash, 2 card, 3 cheque) and branches (the cash box's or bank account's
    /// sube_id; a slip names none) bound it. Nothing in the range: no row.
    /// </summary>
    private JArray OdemeTahsilat(ApiRequest r, bool odeme, string turAdi)
    {
        var aralik = Aralik(r);
        var subeler = Secilen(r, "Subeler");
        var turler = Secilen(r, turAdi);
        double Fisler(string tablo, string yer, int tur) => store.Kayitlar(tablo).OfType<JObject>()
            .Where(f => (int)Sayi(Json.Al(f, "tur")) == tur && aralik(Json.Al(f, "tarih")) && Icinde(subeler, Kart(yer, Json.Al(f, yer == "kasa" ? "kasa_id" : "hesap_id"))?["sube_id"]))
            .Sum(f => Sayi(Json.Al(f, "mebla")));
        var nakit = Icinde(turler, "1") ? Fisler("kasa/kasaislem", "kasa", odeme ? 30 : 29) : 0;
        var pos = Icinde(turler, "2") ? Fisler("bankaislem", "bankahesap", odeme ? 74 : 65) : 0;
        var cek = Icinde(turler, "3")
            ? store.Kayitlar("ceksenet/bordro").OfType<JObject>()
                .Where(b => (odeme ? new[] { 3, 4 } : new[] { 1, 2 }).Contains((int)Sayi(Json.Al(b, "tur_id"))) && aralik(Json.Al(b, "tarih")))
                .Sum(b => Sayi(Json.Al(b, "tutar")))
            : 0;
        if (nakit == 0 && pos == 0 && cek == 0)
            return new JArray();
        return new JArray(new JObject { ["Nakit"] = nakit, ["Pos"] = pos, ["Cek"] = cek });
    }

    #endregion

    #region orders, stock

    /// <summary>
    /// api/Bi/SiparisYeterlilikRaporu: the stored orders dated in the range, one row a branch
    /// (a_sube_id; Subeler bounds it): the ordered quantity, the returned one (the sales return
    /// orders, 126) and what is left, and the lines' amounts (Tutar less the discount IskTut) with their VAT (KdvTut), the
    /// returns taken off.
    /// </summary>
    private JArray SiparisYeterlilik(ApiRequest r)
    {
        var aralik = Aralik(r);
        var subeler = Secilen(r, "Subeler");
        var satirlar = new JArray();
        foreach (var g in store.Kayitlar("siparis").OfType<JObject>()
                     .Where(s => aralik(Json.Al(s, "a_tarih")) && Icinde(subeler, Json.Al(s, "a_sube_id")))
                     .GroupBy(s => Json.Metin(Json.Al(s, "a_sube_id")) ?? ""))
        {
            var detay = g.SelectMany(s => (Json.Al(s, "satirlar") as JArray ?? new JArray()).OfType<JObject>()
                .Select(d => (d, isaret: Json.Esit(Json.Al(s, "a_tur"), "126") ? -1 : 1))).ToList();
            var miktar = detay.Where(x => x.isaret > 0).Sum(x => Sayi(Json.Al(x.d, "Mik")));
            var iade = detay.Where(x => x.isaret < 0).Sum(x => Sayi(Json.Al(x.d, "Mik")));
            var net = detay.Sum(x => x.isaret * (Sayi(Json.Al(x.d, "Tutar")) - Sayi(Json.Al(x.d, "IskTut"))));
            var kdv = detay.Sum(x => x.isaret * Sayi(Json.Al(x.d, "KdvTut")));
            satirlar.Add(new JObject
            {
                ["Sube"] = Kart("sube", g.Key)?["adi"], ["Miktar"] = miktar, ["IadeMiktar"] = iade, ["NetMiktar"] = miktar - iade,
                ["KdvHaricNetTutar"] = Math.Round(net, 2), ["KdvTutari"] = Math.Round(kdv, 2), ["GenelTutar"] = Math.Round(net + kdv, 2)
            });
        }
        return satirlar;
    }

    /// <summary>
    /// api/Bi/StokEnvanterRaporu: each stock card (StokId bounds them) with what its slips and
    /// transfers dated in the range left in each warehouse (AmbarKalanlar, by warehouse name; see
    /// StokEnvanter), its prices and groups; cards with no movement are left out. UrunGrup is the id
    /// of a group of the level Grup names (1-4: stoktur/stoktur, stoktur1..3), the card keeping that
    /// level's group by name (a_grup1..4).
    /// </summary>
    private JArray StokEnvanteri(ApiRequest r)
    {
        var bas = Json.Tarih(r.Param("BaslangicTarihi"));
        var bit = Json.Tarih(r.Param("BitisTarihi"));
        var stoklar = Secilen(r, "StokId");
        var seviye = int.TryParse(r.Param("Grup"), out var g) && g is >= 1 and <= 4 ? g : 0;
        var urunGrup = r.Param("UrunGrup");
        var grupAdi = seviye > 0 && !Json.Bos(urunGrup) && urunGrup != "-1" ? StokGrubu(seviye, urunGrup) ?? "" : null;
        var satirlar = new JArray();
        foreach (var stok in store.Kayitlar("stok").OfType<JObject>())
        {
            var id = Json.Metin(Json.Al(stok, Json.IdAnahtari(stok) ?? "id"));
            if (!Icinde(stoklar, id) || (grupAdi != null && Json.Metin(Json.Al(stok, "a_grup" + seviye)) != grupAdi))
                continue;
            var (giren, cikan) = stokEnvanter.DepoHareketleri(id, bas, bit);
            if (giren.Count == 0 && cikan.Count == 0)
                continue;
            var kalanlar = new JObject();
            foreach (var depo in giren.Keys.Union(cikan.Keys))
                kalanlar[Json.Metin(Kart("ambar", depo)?["adi"]) ?? depo] = giren.GetValueOrDefault(depo) - cikan.GetValueOrDefault(depo);
            satirlar.Add(new JObject
            {
                ["Kod"] = Json.Al(stok, "kod"), ["StokAdi"] = Json.Al(stok, "adi"), ["StokAadi"] = Json.Al(stok, "a_aadi"),
                ["Barkod"] = Json.Al(stok, "a_barkod"), ["Birim"] = Json.Al(stok, "a_birim"), ["Grup"] = Json.Al(stok, "a_grup1"),
                ["AlisFiyat"] = Sayi(Json.Al(stok, "a_afiyat")), ["SatisFiyat"] = Sayi(Json.Al(stok, "a_sfiyat")),
                ["AlKdvOr"] = Sayi(Json.Al(stok, "a_alkdvor")), ["AmbarKalanlar"] = kalanlar
            });
        }
        return satirlar;
    }

    /// <summary>The name of the stock group with the id at the level (1-4: stoktur/stoktur, stoktur1..3), as a stock card keeps it (a_grup1..4).</summary>
    internal string StokGrubu(int seviye, string id) => Json.Metin(Kart("stoktur/stoktur" + (seviye == 1 ? "" : seviye - 1), id)?["a_adi"]);

    #endregion

    /// <summary>
    /// rapor/proje/hesapekstresiraporu (stokdetayli: one row a line, with the stock): for each asked
    /// project (proje) that has any, its invoices (a_proje; a sale is income, a purchase expense) and
    /// account vouchers (proje; a debit voucher is income, a credit one expense) between baslangic_tarih
    /// and bitis_tarih, of the asked branches (islem_subesi) and accounts (cari_baslangic_kod to cari_bitis_kod).
    /// </summary>
    private JArray ProjeEkstresi(ApiRequest r, bool stokDetayli)
    {
        var aralik = Aralik(r, "baslangic_tarih", "bitis_tarih");
        var subeler = Secilen(r, "islem_subesi");
        var ilkKod = r.Param("cari_baslangic_kod");
        var sonKod = r.Param("cari_bitis_kod");
        bool CariIcinde(JObject cari) => (Json.Bos(ilkKod) || string.CompareOrdinal(Json.Metin(cari?["kod"]) ?? "", ilkKod) >= 0)
            && (Json.Bos(sonKod) || string.CompareOrdinal(Json.Metin(cari?["kod"]) ?? "", sonKod) <= 0);
        var sonuc = new JArray();
        foreach (var projeId in r.Params("proje").SelectMany(x => x.Split(',')).Where(x => !Json.Bos(x)).Distinct())
        {
            var proje = Kart("proje", projeId);
            var satirlar = new List<JObject>();
            JObject Hareket(string tur, bool gelir, double tutar, JToken tarih, JToken belgeNo, JToken aciklama, JObject cari, JToken sube) => new()
            {
                ["tur"] = tur, ["giris_cikis"] = gelir ? "G" : "C", ["tarih"] = tarih, ["belge_no"] = belgeNo, ["islem_no"] = belgeNo, ["aciklama"] = aciklama,
                ["cari_adi"] = cari?["adi"], ["cari_kod"] = cari?["kod"], ["gelir"] = gelir ? tutar : 0, ["gider"] = gelir ? 0 : tutar, ["tutar_toplam"] = tutar,
                ["sube"] = Kart("sube", sube)?["adi"], ["proje"] = proje?["aciklama"] ?? proje?["kod"], ["proje_id"] = int.TryParse(projeId, out var n) ? n : 0
            };
            foreach (var fatura in store.Kayitlar("fatura").OfType<JObject>().Where(f => Json.Esit(Json.Al(f, "a_proje"), projeId)))
            {
                var cari = Kart("cari", Json.Al(fatura, "a_cari_id"));
                if (!aralik(Json.Al(fatura, "a_tarih")) || !Icinde(subeler, Json.Al(fatura, "a_sube_id")) || !CariIcinde(cari))
                    continue;
                var gelir = !AlisFaturasi(fatura);
                var detay = (Json.Al(fatura, "faturaDetay") as JArray ?? new JArray()).OfType<JObject>().ToList();
                JObject Ust(double tutar) => Hareket("Fatura", gelir, tutar, Json.Al(fatura, "a_tarih"), Json.Al(fatura, "a_bno"), Json.Al(fatura, "a_ack"), cari, Json.Al(fatura, "a_sube_id"));
                if (!stokDetayli)
                {
                    satirlar.Add(Ust(Math.Round(detay.Sum(d => Satir(fatura, d).tutar), 2)));
                    continue;
                }
                foreach (var d in detay)
                {
                    var s = Satir(fatura, d);
                    var stok = Kart("stok", Json.Al(d, "a_stok_id"));
                    var satir = Ust(s.tutar);
                    satir["stok_kod"] = stok?["kod"];
                    satir["stok_adi"] = stok?["adi"];
                    satir["miktar"] = s.miktar;
                    satir["birim_fiyat"] = s.fiyat;
                    satir["kdv_tutari"] = s.kdv;
                    satir["tutar"] = s.tutar;
                    satir["grup"] = stok?["a_grup1"];
                    satirlar.Add(satir);
                }
            }
            foreach (var fis in store.Kayitlar("carihesap").OfType<JObject>().Where(f => Json.Esit(Json.Al(f, "proje"), projeId)))
            {
                var cari = Kart("cari", Json.Al(fis, "cari_id"));
                if (!aralik(Json.Al(fis, "tarih")) || !Icinde(subeler, Json.Al(fis, "sube_id")) || !CariIcinde(cari))
                    continue;
                satirlar.Add(Hareket("Cari Hesap Dekontu", Json.Metin(Json.Al(fis, "tur")) == "24", Sayi(Json.Al(fis, "mebla")), Json.Al(fis, "tarih"),
                    Json.Al(fis, "islem_no"), Json.Al(fis, "aciklama"), cari, Json.Al(fis, "sube_id")));
            }
            if (satirlar.Count > 0)
                sonuc.Add(new JObject { ["rapor"] = new JArray(satirlar.OrderBy(s => Json.Tarih(s["tarih"]) ?? DateTime.MinValue)) });
        }
        return sonuc;
    }
}
