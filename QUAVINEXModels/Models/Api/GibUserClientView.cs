/*
 * Wraps gibUserLists, a list of nested GibUser records that each hold mail, baslik, tcvkn and tip
 * strings; the list starts null.
 */
namespace QUAVINEXModels.Models.Api;

public class GibUserClientView
{
    public List<GibUser> gibUserLists { get; set; }

    public class GibUser
    {
        public string mail { get; set; }
        public string baslik { get; set; }
        public string tcvkn { get; set; }
        public string tip { get; set; }
    }
}
