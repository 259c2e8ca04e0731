/*
 * Pairs a string a_kod with a string a_ack, both null until set.
 */
namespace QUAVINEXModels.Models.Api;

public class UretimMaliyetDagitFisModel
{
    public string a_ack { get; set; }
    public string a_kod { get; set; }
}
