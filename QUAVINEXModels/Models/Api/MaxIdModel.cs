/*
 * Record with PascalCase Id, Kod, Adi, Tur, FP and a nullable Deger, plus a nested evrak_kesin
 * holding a nullable tarih and a nested evrak_ara holding an integer id; both nested members start
 * null.
 */
namespace QUAVINEXModels.Models.Api;

public class MaxIdModel
{
    public string Adi { get; set; }
    public int? Deger { get; set; }
    public string FP { get; set; }
    public int Id { get; set; }
    public string Kod { get; set; }
    public string Tur { get; set; }

    public class EvrakKesin
    {
        public DateTime? tarih { get; set; }
    }

    public class EvrakAra
    {
        public int id { get; set; }
    }
    public EvrakKesin evrak_kesin { get; set; }
    public EvrakAra evrak_ara { get; set; }
}
