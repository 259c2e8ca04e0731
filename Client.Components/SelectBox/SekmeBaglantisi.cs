namespace Client.Components.General
{
    // Seçim kutularının sekme yöneticisine eriştiği yer: liste sayfasını açar, açan sayfanın seçim fonksiyonlarını okur.
    internal static class SekmeBaglantisi
    {
        public static async Task SayfaAc<TPage>(IServiceProvider services, (string, object)[] parametreler)
        {
            var tur = typeof(SekmeBaglantisi).Assembly.GetType("Client.Components.Utilities.TabLayoutManager");
            var yonetici = tur == null ? null : services?.GetService(tur);
            var layout = yonetici == null ? null : tur.GetMethod("GetTabLayout", Type.EmptyTypes)?.Invoke(yonetici, null);
            var ac = layout?.GetType().GetMethods()
                .FirstOrDefault(m => m.Name == "OpenPage" && m.IsGenericMethodDefinition && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 1);
            if (ac == null) return;
            if (ac.MakeGenericMethod(typeof(TPage)).Invoke(layout, new object[] { parametreler }) is Task gorev)
                await gorev;
        }

        public static List<Func<object, Task>> SecimFonksiyonlari(object sayfa)
            => sayfa?.GetType().GetProperty("PageSelectBox_PopupSelectFunctions")?.GetValue(sayfa) as List<Func<object, Task>>;
    }
}
