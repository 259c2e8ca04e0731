namespace Client.Components.Models
{
    /// <summary>
    /// Leave for one stock Excel import: the user's token, the import type and scheme the file is
    /// read with, and the server's job id once the file is handed over.
    /// </summary>
    public class StokExcelImportRequestAccessModel
    {
        public string UserToken { get; set; }
        public string type { get; set; }
        public int? scheme { get; set; }
        public string jobId { get; set; }
    }
}
