namespace QUAVINEXModels.Models.BaseBussinesModels.ResultModels;

/// <summary>
/// One entry of the user's menu. reflection_name is the class name of the screen it opens;
/// lisans and yetki say whether the module is licensed and the user may open it.
/// </summary>
public class MenuYetki
{
    public int id { get; set; }
    public int? ust_menu_id { get; set; }
    public string ad { get; set; }
    public string ikon { get; set; }
    public int sira { get; set; }
    public string reflection_name { get; set; }
    public bool lisans { get; set; }
    public bool yetki { get; set; }
    public bool favori { get; set; }
    public List<MenuYetki> SubMenus { get; set; }

    /// <summary>
    /// This entry and the entries under it that open a screen and whose name contains the text.
    /// </summary>
    public IEnumerable<MenuYetki> SearchYetkiler(string text)
    {
        if (!string.IsNullOrEmpty(reflection_name) && !string.IsNullOrEmpty(ad)
            && ad.Contains(text ?? string.Empty, StringComparison.CurrentCultureIgnoreCase))
            yield return this;
        if (SubMenus is null)
            yield break;
        foreach (var sub in SubMenus)
            foreach (var found in sub.SearchYetkiler(text))
                yield return found;
    }

    /// <summary>
    /// The entries marked favourite anywhere in the menu tree, in menu order.
    /// </summary>
    public static List<MenuYetki> GetFavorites(List<MenuYetki> menus)
    {
        var favorites = new List<MenuYetki>();
        foreach (var menu in (menus ?? []).OrderBy(m => m.sira))
        {
            if (menu.favori)
                favorites.Add(menu);
            if (menu.SubMenus is not null)
                favorites.AddRange(GetFavorites(menu.SubMenus));
        }
        return favorites;
    }
}
