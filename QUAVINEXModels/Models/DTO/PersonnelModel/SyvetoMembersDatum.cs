/*
 * Describes one Syveto member with address, contact, tax and status strings, a nullable birthday,
 * and a current balance and limit. Balance and limit are decimal, so they hold exact decimal
 * amounts. The city, country, town, personnel and order-count ints read 0 when missing.
 */
namespace QUAVINEXModels.Models.DTO.PersonnelModel;

public class SyvetoMembersDatum
{
    /// <summary>
    /// id is a string even though the related ids below are ints.
    /// </summary>
    public string id { get; set; }
    public int cities_cityid { get; set; }
    public int countries_countryid { get; set; }
    public string members_address { get; set; }
    public DateTime? members_birthday { get; set; }
    public decimal members_currentbalance { get; set; }
    public string members_currentcode { get; set; }
    public decimal members_currentlimit { get; set; }
    public string members_email { get; set; }
    public string members_gsm { get; set; }
    public string members_name { get; set; }
    public int members_order_count { get; set; }
    public string members_sex { get; set; }
    public string members_status { get; set; }
    public string members_surname { get; set; }
    public string members_taxno { get; set; }
    public string members_taxoffice { get; set; }
    public int personnels_personnelid { get; set; }
    public int towns_townid { get; set; }
}
