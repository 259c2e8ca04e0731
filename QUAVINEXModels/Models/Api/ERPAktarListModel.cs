/*
 * One line record made mostly of non-nullable doubles, which read 0 when absent. a_sid is the only
 * nullable key.
 */
namespace QUAVINEXModels.Models.Api;

public class ERPAktarListModel
{
    public string a_adi { get; set; }
    public string a_birim { get; set; }
    public string a_erp { get; set; }
    public string a_kod { get; set; }
    public double a_fatfiy { get; set; }
    /// <summary>
    /// a_isk and a_isk1 through a_isk5 are six independent values, and nothing here combines them
    /// or checks them against a_strtut or a_strtop.
    /// </summary>
    public double a_isk { get; set; }
    public double a_isk1 { get; set; }
    public double a_isk2 { get; set; }
    public double a_isk3 { get; set; }
    public double a_isk4 { get; set; }
    public double a_isk5 { get; set; }
    public double a_kdvor { get; set; }
    public double a_kdvtut { get; set; }
    public double a_mik { get; set; }
    /// <summary>
    /// a_sbrm is an int with a_sbrm_text held beside it. This class keeps no mapping between them,
    /// so changing one leaves the other as it was.
    /// </summary>
    public int a_sbrm { get; set; }
    public string a_sbrm_text { get; set; }
    public double a_sbrmfiy { get; set; }
    public double a_sbrmmik { get; set; }
    public int? a_sid { get; set; }
    /// <summary>
    /// a_sira is a string here, while FaturaBilgiDetayModel types its a_sira as int.
    /// </summary>
    public string a_sira { get; set; }
    public double a_strtop { get; set; }
    public double a_strtut { get; set; }
    public double a_tevoran { get; set; }
    public double a_tevtut { get; set; }
    public double otvor { get; set; }
    public double otvtut { get; set; }
    public string a_sack { get; set; }
}
