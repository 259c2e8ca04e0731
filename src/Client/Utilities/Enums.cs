/*
 * Plain enums for HTTP request verbs and for Firsat view, stage type and activity type values.
 */
namespace Client.Utilities
{
    public enum RequestType
    {
        GET,
        POST,
        PUT,
        DELETE
    }
}

namespace Client.Pages.CRM.Firsat
{
    public enum FirsatGorunum { Kanban, Liste, Takvim }
    public enum FirsatAsamaTipi { Acik, Kazanilmis, Kaybedilmis }
    public enum FirsatAktiviteTipi { Arama, Eposta, Toplanti, Gorev }
}
