/*
 * Holds one flat row: a nullable a_id, text fields, nullable dates and amounts, and nullable int
 * fields. Every value-typed field is nullable, so a value the source omits stays null instead of
 * turning into zero.
 */
namespace QUAVINEXModels.Models.Api;

public class CariTopluIslemFisiModel
{
    public int? a_id { get; set; }
    // The bulk slip list's columns (TopluIslemFisi) read these by name.
    public string KOD { get; set; }
    public string ACK { get; set; }
    public DateTime? TAR { get; set; }
    /// <summary>
    /// BTUT and ATUT are independent nullable doubles, and nothing here totals or balances them.
    /// </summary>
    public double? BTUT { get; set; }
    public double? ATUT { get; set; }
    public int? ONAY { get; set; }
    public string SUBEADI { get; set; }
    public int? SUBEID { get; set; }
    public string YETKOD { get; set; }
    public DateTime? CDATE { get; set; }
    public double? DTUTA { get; set; }
    public double? DTUT { get; set; }
    public int? DID { get; set; }
    public double? DKUR { get; set; }
    public int? CUSER { get; set; }
    public DateTime? MDATE { get; set; }
    public int? MUSER { get; set; }
    public int? MUHID { get; set; }
    public int? MUHTUR { get; set; }
}
