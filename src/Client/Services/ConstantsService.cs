/*
 * Looks up a named dictionary of constants in an in-memory list. It returns null when the list is
 * empty, the name is absent, or the matching entry's dictionary is null. With duplicate names, the
 * first match wins.
 */
namespace Client.Services
{
    public class ConstantsService
    {
        public ApiService? apiService;
        List<(string constantName, Dictionary<string, string> constants)> constantCache = new List<(string constantName, Dictionary<string, string> constants)>();
        public ConstantsService(ApiService apiService)
        {
            this.apiService = apiService;
        }

        void LoadCache()
        {
        }
        public Dictionary<string, string>? getConstant(string constantName)
        {
            if (constantCache.Count == 0)
            {
                return null;
            }
            var constant = constantCache.Where(constant => constant.constantName == constantName);
            if (constant == null || !constant.Any() || constant.First().constants == null)
            {
                return null;
            }
            return constant.First().constants;
        }
    }
}
