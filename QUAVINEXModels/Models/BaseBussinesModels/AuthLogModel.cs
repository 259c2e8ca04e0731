namespace QUAVINEXModels.Models.BaseBussinesModels;

/// <summary>
/// One sign-in of the user. loginCompName comes as the browser's user agent.
/// </summary>
public class AuthLogModel
{
    public DateTime loginDate { get; set; }
    public string loginIP { get; set; }
    public string loginCompName { get; set; }
}
