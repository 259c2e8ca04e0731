// Stand-in for DevExpress, written from the callers: the texts the components ask for by key; no built-in table, so an unknown key gives null.
namespace DevExpress.Blazor.Localization
{
    public interface IDxLocalizationService
    {
        string GetString(string key);
    }

    public class DxLocalizationService : IDxLocalizationService
    {
        public virtual string GetString(string key) => null;
    }
}
