/*
 * Plain data shapes for subscriptions, their line items and plans, split into lighter list rows
 * and fuller card forms. The card types set defaults so that a newly built instance is already a
 * usable starting form. A card owns its line items through kalemler.
 */
using System;
using System.Collections.Generic;

namespace Client.Pages.Abone.Models
{
    public class AboneListModel
    {
        public int id { get; set; }
        public string musteri_adi { get; set; }
        public string abonelik_adi { get; set; }
        public string plan_adi { get; set; }
        public string durum { get; set; }
        public DateTime? sonraki_islem_tarihi { get; set; }
        public string periyot { get; set; }
        public double? toplam_tutar { get; set; }
        public string para_birimi { get; set; }
        public string son_islem_durumu { get; set; }
        public int? cari_id { get; set; }
        /// <summary>
        /// New list rows default olusturma_tipi to "siparis", whereas AboneKartModel leaves its own
        /// olusturma_tipi null until it is set.
        /// </summary>
        public string olusturma_tipi { get; set; } = "siparis";
    }

    /// <summary>
    /// Defaults are applied per instance at construction, so the three defaulted date fields hold
    /// DateTime.Today as of the moment the object was created.
    /// </summary>
    public class AboneKartModel
    {
        public int id { get; set; }
        public int? cari_id { get; set; }
        public string musteri_adi { get; set; }
        public string abonelik_adi { get; set; }
        public int? plan_id { get; set; }
        public string plan_adi { get; set; }
        public string durum { get; set; } = "Aktif";
        public DateTime? baslangic_tarihi { get; set; } = DateTime.Today;
        public DateTime? bitis_tarihi { get; set; }
        public DateTime? ilk_islem_tarihi { get; set; } = DateTime.Today;
        public DateTime? sonraki_islem_tarihi { get; set; } = DateTime.Today;
        /// <summary>
        /// The period is held here as a string type plus an integer count, while AbonePlanKartModel
        /// stores periyot_tipi as an int.
        /// </summary>
        public string periyot_tipi { get; set; } = "aylik";
        public int? periyot_degeri { get; set; } = 1;
        public int? islem_gunu { get; set; } = 1;
        public string aciklama { get; set; }
        public string olusturma_tipi { get; set; }
        public int? evrak_turu_id { get; set; }
        public string evrak_turu_adi { get; set; }
        public bool tek_evrak { get; set; } = false;
        public bool otomatik_olustur { get; set; } = false;
        public bool otomatik_gonder { get; set; } = false;
        public bool onay_gerekli { get; set; } = false;
        /// <summary>
        /// Retrying is on by default, with tekrar_sayisi 3 and tekrar_suresi 60; nothing in this
        /// class ties these numbers to a unit.
        /// </summary>
        public bool hata_tekrar_dene { get; set; } = true;
        public int? tekrar_sayisi { get; set; } = 3;
        public int? tekrar_suresi { get; set; } = 60;
        public string para_birimi { get; set; } = "TRY";
        public string genel_not { get; set; }
        public string evrak_notu { get; set; }
        public string efatura_notu { get; set; }
        public string son_islem_durumu { get; set; } = "Bekliyor";
        /// <summary>
        /// Starts as an empty list rather than null, so items can be added to a new card directly.
        /// </summary>
        public List<AboneKalemModel> kalemler { get; set; } = new List<AboneKalemModel>();
    }

    public class AboneKalemModel
    {
        public int id { get; set; }
        public int? stok_id { get; set; }
        public string stok_adi { get; set; }
        /// <summary>
        /// A new item starts at quantity 1 and kdv_oran 20; tutar is never computed from the other
        /// fields in this class.
        /// </summary>
        public double miktar { get; set; } = 1;
        public double birim_fiyat { get; set; }
        public double kdv_oran { get; set; } = 20;
        public double iskonto_oran { get; set; }
        public double iskonto_tutar { get; set; }
        public double tutar { get; set; }
        public string aciklama { get; set; }
        public bool ayri_evrak { get; set; }
    }

    public class AbonePlanListModel
    {
        public int id { get; set; }
        public string plan_kodu { get; set; }
        public string plan_adi { get; set; }
        public string durum { get; set; }
        public string periyot { get; set; }
        public string aciklama { get; set; }
    }

    public class AbonePlanKartModel
    {
        public int id { get; set; }
        public string plan_kodu { get; set; }
        public string plan_adi { get; set; }
        public string durum { get; set; } = "Aktif";
        /// <summary>
        /// Unlike the subscription card, the period type here is numeric and defaults to 2.
        /// </summary>
        public int? periyot_tipi { get; set; } = 2;
        public int? periyot_degeri { get; set; } = 1;
        public int? islem_gunu { get; set; } = 1;
        public string aciklama { get; set; }
        public string genel_not { get; set; }
    }
}
