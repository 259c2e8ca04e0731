namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    /// <summary>
    /// Kartın seçim kutularına bağlanan tek bir değer (B2B/B2C üyeliği): kutu val'i okur ve yazar.
    /// </summary>
    public class deger<T>
    {
        public deger(T val) => this.val = val;

        public T val { get; set; }
    }

    /// <summary>
    /// Boşken sıfır olan tek bir değer (portföy çek/senet limiti seçimi): kutu val'i okur ve yazar.
    /// </summary>
    public class sifir<T>
    {
        public sifir(T val) => this.val = val;

        public T val { get; set; }
    }
}
