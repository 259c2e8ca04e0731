/*
 * Record with alias, identifier, title and type strings and two non-nullable creation timestamps
 * that default to DateTime.MinValue.
 */
namespace QUAVINEXModels.Models.Api;

public class KolayGibUserClientData
{
    public DateTime _aliasCreationTime { get; set; }
    public DateTime _firstCreationTime { get; set; }
    public string alias { get; set; }
    public string identifier { get; set; }
    public string title { get; set; }
    public string type { get; set; }
}
