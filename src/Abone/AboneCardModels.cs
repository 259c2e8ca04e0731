/*
 * Plain data classes for subscription screens: a list row, a full card with its line items and
 * history, and lookup entries, with no behavior beyond property defaults. AboneCardModel owns
 * lists of AboneKalem and AboneTimelineItem, and each AboneTimelineItem owns a list of
 * AboneLogDegisiklik. Every default is applied per instance at construction, so a new object
 * already has starter values and empty lists.
 */
using System;
using System.Collections.Generic;

namespace Client.Pages.Abone;

/// <summary>
/// Flat row shape: unlike the card, it keeps only display strings and summary flags rather than ids
/// for customer, plan or representative.
/// </summary>
public class AboneListItem
{
    public int Id { get; set; }
    public string AboneNo { get; set; } = string.Empty;
    public string AboneAdi { get; set; } = string.Empty;
    public string AbonelikAdi { get; set; } = string.Empty;
    public string Musteri { get; set; } = string.Empty;
    public string Plan { get; set; } = string.Empty;
    public string MusteriTemsilcisi { get; set; } = string.Empty;
    public string ParaBirimi { get; set; } = "TRY";
    public string Periyot { get; set; } = string.Empty;
    public string Durum { get; set; } = string.Empty;
    public DateTime? BaslangicTarihi { get; set; }
    public DateTime? BitisTarihi { get; set; }
    /// <summary>
    /// Not nullable, unlike the start and end dates above, so an unset value reads as
    /// DateTime.MinValue rather than null.
    /// </summary>
    public DateTime SonrakiFaturaTarihi { get; set; }
    public decimal YinelenenTutar { get; set; }
    public int? BelgeId { get; set; }
    public int? BelgeTur { get; set; }
    public bool Onay { get; set; }
    public int AktiviteSayisi { get; set; }
    public bool BelgeBekliyor { get; set; }
    public bool GecikmeVar { get; set; }
}

/// <summary>
/// A freshly constructed card is a ready-to-edit new record with one-month timing, a retry policy
/// and empty collections.
/// </summary>
public class AboneCardModel
{
    public int Id { get; set; }
    public bool Onayli { get; set; }
    public int? CariId { get; set; }
    public int? MusteriTemsilcisiId { get; set; }
    public int? PlanId { get; set; }
    public int? BelgeId { get; set; }
    public int? BelgeTur { get; set; }
    public DateTime? KaynakSiparisTarihi { get; set; }
    public string AboneNo { get; set; } = string.Empty;
    public string AboneAdi { get; set; } = string.Empty;
    public string AbonelikNo { get; set; } = string.Empty;
    public string AbonelikAdi { get; set; } = string.Empty;
    public string Musteri { get; set; } = string.Empty;
    public string MusteriTemsilcisi { get; set; } = string.Empty;
    public string Plan { get; set; } = string.Empty;
    public string Durum { get; set; } = "İşlemde";
    /// <summary>
    /// DateTime.Today is read when each instance is created, so the defaults follow the local clock
    /// date at construction time.
    /// </summary>
    public DateTime BaslangicTarihi { get; set; } = DateTime.Today;
    /// <summary>
    /// Nullable, yet it defaults to today, so it is null only when a caller sets it so.
    /// </summary>
    public DateTime? BitisTarihi { get; set; } = DateTime.Today;
    /// <summary>
    /// AddMonths clamps to the last valid day, e.g. a card created on the 31st of a month followed
    /// by a 30-day month gets the 30th.
    /// </summary>
    public DateTime SonrakiFaturaTarihi { get; set; } = DateTime.Today.AddMonths(1);
    public string ParaBirimi { get; set; } = "TRY";
    public decimal Mrr { get; set; }
    public string MusteriReferansi { get; set; } = string.Empty;
    public string Etiketler { get; set; } = string.Empty;
    public string KaynakSiparisNo { get; set; } = string.Empty;
    public string BelgeDurumu { get; set; } = "Onaylı";
    public string OlusturmaTipi { get; set; } = "Sipariş + Fatura";
    public bool OtomatikOlustur { get; set; } = true;
    public bool OtomatikGonder { get; set; }
    public string YinelenmeTipi { get; set; } = "Aylık";
    /// <summary>
    /// These integers carry defaults but no range checks, so zero or negative values are accepted
    /// as assigned.
    /// </summary>
    public int KacPeriyottaBir { get; set; } = 1;
    public int IslemGunu { get; set; } = 5;
    public bool HataTekrarDene { get; set; } = true;
    public int TekrarSayisi { get; set; } = 3;
    public int TekrarSuresi { get; set; } = 60;
    public string IcNot { get; set; } = string.Empty;
    public string BelgeNotu { get; set; } = string.Empty;
    public string EBelgeNotu { get; set; } = string.Empty;
    public int BelgeSayisi { get; set; }
    public int AktifKalemSayisi { get; set; }
    public string SonIslemDurumu { get; set; } = "Başarılı";
    /// <summary>
    /// Both collections start empty rather than null, so callers can add items without allocating
    /// first.
    /// </summary>
    public List<AboneKalem> Kalemler { get; set; } = new();
    public List<AboneTimelineItem> Gecmis { get; set; } = new();
}

/// <summary>
/// The amount fields are stored values only; nothing here derives them from quantity, price,
/// discount or tax rate, so whoever fills them must keep them in step.
/// </summary>
public class AboneKalem
{
    public int Id { get; set; }
    public int? StokId { get; set; }
    public string KalemTuru { get; set; } = "Hizmet";
    public string StokKod { get; set; } = string.Empty;
    public string StokHizmet { get; set; } = string.Empty;
    public string Aciklama { get; set; } = string.Empty;
    public decimal Miktar { get; set; } = 1;
    public string Birim { get; set; } = "Adet";
    public decimal BirimFiyat { get; set; }
    public decimal IskontoOrani { get; set; }
    public decimal IskontoTutari { get; set; }
    /// <summary>
    /// Same default rate as AboneLookupItem.VergiOrani, so a line built from a lookup entry or from
    /// scratch starts with the same rate.
    /// </summary>
    public decimal VergiOrani { get; set; } = 20;
    public decimal VergiHaricTutar { get; set; }
    public decimal VergiDahilTutar { get; set; }
}

public class AboneTimelineItem
{
    public DateTime Tarih { get; set; }
    public string Baslik { get; set; } = string.Empty;
    public string Aciklama { get; set; } = string.Empty;
    public string Kullanici { get; set; } = string.Empty;
    public string Tip { get; set; } = string.Empty;
    public List<AboneLogDegisiklik> Degisiklikler { get; set; } = new();
}

public class AboneLogDegisiklik
{
    public string alan { get; set; } = string.Empty;
    public string eski { get; set; } = string.Empty;
    public string yeni { get; set; } = string.Empty;
}

public class AboneLookupItem
{
    public int Id { get; set; }
    public string Kod { get; set; } = string.Empty;
    public string Ad { get; set; } = string.Empty;
    public string Birim { get; set; } = "Adet";
    public decimal VergiOrani { get; set; } = 20;
    public decimal BirimFiyat { get; set; }
}
