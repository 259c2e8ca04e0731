/*
 * Bundles one preparation reply: the FirmaModel, the MaxIdModel counter, an EBelgeListModel and
 * eight lookup lists such as muafiyet_list and xslt_list. No member has an initializer, so any
 * list the reply omits stays null rather than empty.
 */
namespace QUAVINEXModels.Models.Api;

public class FaturaPreperationResponseModel
{
    public EBelgeListModel ebelge_list { get; set; }
    public FirmaModel firma { get; set; }
    public List<EBelgeKapTurModel> kap_tur_list { get; set; }
    public MaxIdModel max_id { get; set; }
    public List<AzureMuafiyetModel> muafiyet_list { get; set; }
    public List<EBelgeStopajModel> stopaj_list { get; set; }
    public List<EBelgeTasimaAracTurModel> tasima_arac_list { get; set; }
    public List<EBelgeTeslimSartiModel> teslim_sarti_list { get; set; }
    public List<EBelgeTeslimSekliModel> teslim_sekli_list { get; set; }
    public List<TevkifatModel> tevkifat_list { get; set; }
    public List<XsltPayloadList> xslt_list { get; set; }
}
