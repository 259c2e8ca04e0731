namespace QUAVINEXModels.Models.Results;

/// <summary>
/// The envelope of every API answer. DURUM is the text of a NUMARATOR member
/// (EnumsHelper.GetMessage), MESAJ the message for the user, ICERIK the payload.
/// </summary>
public class ResultsModel<T>
{
    public string DURUM { get; set; }
    public string MESAJ { get; set; }
    public T ICERIK { get; set; }
}
