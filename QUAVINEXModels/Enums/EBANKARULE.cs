namespace QUAVINEXModels.Enums;

/// <summary>
/// Parts of an e-banking rule.
/// </summary>
public class EBANKARULE
{
    /// <summary>
    /// One account line of a rule: the bank account it applies to and the record it posts to.
    /// detay is the kind of that record ("1" to "5").
    /// </summary>
    public class DetailData
    {
        public int? _bnkid { get; set; }
        public string bnkad { get; set; }
        public string hkod { get; set; }
        public string detay { get; set; }
        public int? detid { get; set; }
        public string detaykod { get; set; }
        public string detadi { get; set; }
    }
}
