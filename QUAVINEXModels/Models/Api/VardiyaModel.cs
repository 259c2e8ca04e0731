/*
 * Describes a vardiya with kod, aciklama and akpas and a detay list of VardiyaDetModel rows that
 * starts empty, so rows can be added right away.
 */
namespace QUAVINEXModels.Models.Api;

public class VardiyaModel
{
    public string aciklama { get; set; }
    public int? akpas { get; set; }
    public List<VardiyaDetModel> detay { get; set; } = new();
    public int? id { get; set; }
    public string kod { get; set; }
}
