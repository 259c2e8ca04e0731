/*
 * Holds a key string and a password string.
 */
namespace QUAVINEXModels.Models.Api;

public class JetStokTokenModel
{
    public string key { get; set; }
    public string password { get; set; }
}
