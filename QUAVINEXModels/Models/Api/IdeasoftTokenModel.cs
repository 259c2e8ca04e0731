/*
 * Pair of access_token and refresh_token strings, both null until set.
 */
namespace QUAVINEXModels.Models.Api;

public class IdeasoftTokenModel
{
    public string access_token { get; set; }
    public string refresh_token { get; set; }
}
