using QUAVINEXModels.Models.Api;

namespace Client.Components.Utilities
{
    // Sayfa ve grid kimliğine göre son uygulanan filtreleri tutar; sekme yeniden açıldığında aynı filtreler gelir.
    public class GridViewTemplateStateService
    {
        private readonly Dictionary<string, List<Filtre>> filtreler = new();

        private static string Anahtar(string pageId, string gridId) => $"{pageId}|{gridId}";

        public void SaveFilters(string pageId, string gridId, List<Filtre> liste) => filtreler[Anahtar(pageId, gridId)] = liste ?? new();

        public List<Filtre> GetFilters(string pageId, string gridId)
            => filtreler.TryGetValue(Anahtar(pageId, gridId), out var liste) ? liste : null;

        public void Clear(string pageId, string gridId) => filtreler.Remove(Anahtar(pageId, gridId));
    }
}
