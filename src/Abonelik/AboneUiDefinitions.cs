using System.Collections.Generic;

namespace Client.Pages.Abonelik;

/// <summary>
/// Abone formları ve liste sayfaları arasında ortak kullanılan tanım listeleri.
/// Birden fazla sayfanın ihtiyaç duyduğu ve client geneli tutarlı kalması gereken
/// sabit veri setlerini tek yerde tutar.
/// </summary>
public static class AboneUiDefinitions
{
    /// <summary>
    /// Abone durumu listesi. Filtre, badge ve detay formları aynı kaynağı kullanır.
    /// </summary>
    public static readonly List<string> Durumlar = new() { "Aktif", "Askıda", "İptal" };

    /// <summary>
    /// Abone durumu için combobox seçenekleri.
    /// </summary>
    public static readonly List<KeyValuePair<string, string>> DurumSecenekleri = new()
    {
        new KeyValuePair<string, string>("Aktif", "Aktif"),
        new KeyValuePair<string, string>("Askıda", "Askıda"),
        new KeyValuePair<string, string>("İptal", "İptal")
    };

    /// <summary>
    /// Abone oluşturma davranışına ait tanımlı seçenekler.
    /// </summary>
    public static readonly List<KeyValuePair<string, string>> OlusturmaTipleri = new()
    {
        new KeyValuePair<string, string>("siparis", "Sipariş oluştur"),
        new KeyValuePair<string, string>("evrak", "Doğrudan evrak oluştur"),
        new KeyValuePair<string, string>("siparis_evrak", "Sipariş + otomatik evrak")
    };

    /// <summary>
    /// Yenilenen abonelik hesaplarındaki periyot seçenekleri.
    /// </summary>
    public static readonly List<KeyValuePair<string, string>> PeriyotTipleri = new()
    {
        new KeyValuePair<string, string>("gunluk", "Günlük"),
        new KeyValuePair<string, string>("haftalik", "Haftalık"),
        new KeyValuePair<string, string>("aylik", "Aylık"),
        new KeyValuePair<string, string>("yillik", "Yıllık")
    };
}
