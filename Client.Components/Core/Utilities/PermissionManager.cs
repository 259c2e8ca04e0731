using QUAVINEXModels.Models.BaseBussinesModels.ResultModels;

namespace Client.Components.Utilities
{
    /// <summary>
    /// The signed-in user's menu and permission names, loaded once by the left menu. A permission
    /// name is like "Finans.Cari.Kart.Duzenle"; the comparison ignores case.
    /// </summary>
    public class PermissionManager
    {
        private HashSet<string> permissions = new(StringComparer.OrdinalIgnoreCase);

        public List<MenuYetki> Menus { get; private set; } = new();

        public bool Initialized { get; private set; }

        public void Initialize(List<MenuYetki> menus, List<string> permissionNames)
        {
            Menus = menus ?? new();
            permissions = new HashSet<string>((permissionNames ?? new()).Where(p => !string.IsNullOrEmpty(p)), StringComparer.OrdinalIgnoreCase);
            Initialized = true;
        }

        public bool HasPermission(string permission)
        {
            if (string.IsNullOrEmpty(permission))
                return true;
            return permissions.Contains(permission);
        }
    }
}
