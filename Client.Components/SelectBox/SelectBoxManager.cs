/*
 * Registry of delegates, keyed by model type, that selection boxes call to get a whole list, one
 * record by id, search results by column, or a record by input value. Registering again for the
 * same key overwrites the earlier delegate. The delegates return object, and Liste and Tekil
 * coerce the result into a typed list or a single model, so a result of the wrong shape becomes
 * empty or default instead of throwing.
 */
using System.Collections;

namespace Client.Components.Utilities
{
    // Seçim kutularının veri uçları model türüne göre burada kayıtlıdır (MainLayout doldurur).
    public class SelectBoxManager
    {
        private readonly Dictionary<Type, Func<object>> listeAksiyonlari = new();
        private readonly Dictionary<Type, Func<object, object>> getirAksiyonlari = new();
        private readonly Dictionary<(Type, string), Func<string, object>> aramaAksiyonlari = new();
        private readonly Dictionary<Type, Func<object, object>> girisAksiyonlari = new();

        public void AddAction(Type modelType, Func<object> action) => listeAksiyonlari[modelType] = action;
        public void AddGetAction(Type modelType, Func<object, object> action) => getirAksiyonlari[modelType] = action;
        public void AddSearchAction((Type, string) key, Func<string, object> action) => aramaAksiyonlari[key] = action;
        public void AddInputGetAction(Type modelType, Func<object, object> action) => girisAksiyonlari[modelType] = action;

        public List<TModel> GetList<TModel>() => Liste<TModel>(Bul(listeAksiyonlari, typeof(TModel), out var a) ? a() : null);

        public TModel Get<TModel>(object id)
        {
            // A null id returns default before the delegate is called.
            if (id == null || !Bul(getirAksiyonlari, typeof(TModel), out var a)) return default;
            return Tekil<TModel>(a(id));
        }

        // Bir model başka kütüphanede genişletilmiş türüyle kayıtlıysa (BYMModels'in QUAVINEXModels'ten türeyen modeli),
        // temel türü isteyen kutu da o kaydın ucunu kullanır.
        private static bool Bul<T>(Dictionary<Type, T> aksiyonlar, Type tur, out T aksiyon)
        {
            if (aksiyonlar.TryGetValue(tur, out aksiyon)) return true;
            // This fallback is used only by GetList and Get: a registered derived type serves a
            // request for its base type. With several candidates, the first key in dictionary
            // enumeration order wins. Requests for object are excluded, since every key is
            // assignable to object.
            var turemis = tur == typeof(object) ? null : aksiyonlar.Keys.FirstOrDefault(t => tur.IsAssignableFrom(t));
            if (turemis == null) return false;
            aksiyon = aksiyonlar[turemis];
            return true;
        }

        /// <summary>
        /// Search needs an exact (type, column) match and, unlike GetList and Get, never falls back
        /// to derived types.
        /// </summary>
        public List<TModel> Search<TModel>(string column, string param)
            => aramaAksiyonlari.TryGetValue((typeof(TModel), column), out var a) ? Liste<TModel>(a(param)) : new List<TModel>();

        public TModel GetByInput<TModel>(object input)
        {
            if (input == null || !girisAksiyonlari.TryGetValue(typeof(TModel), out var a)) return default;
            return Tekil<TModel>(a(input));
        }

        public bool HasList(Type modelType) => listeAksiyonlari.ContainsKey(modelType);

        /// <summary>
        /// An IEnumerable&lt;TModel&gt; is copied. A non-generic sequence keeps only its TModel
        /// items, so objects holding two models and a string yield two. Anything else gives an
        /// empty list.
        /// </summary>
        private static List<TModel> Liste<TModel>(object sonuc) => sonuc switch
        {
            null => new List<TModel>(),
            IEnumerable<TModel> liste => liste.ToList(),
            IEnumerable liste => liste.OfType<TModel>().ToList(),
            _ => new List<TModel>()
        };

        /// <summary>
        /// A single model passes through, and a sequence gives its first TModel, so a get delegate
        /// may return a one-item list.
        /// </summary>
        private static TModel Tekil<TModel>(object sonuc) => sonuc switch
        {
            TModel m => m,
            IEnumerable liste => liste.OfType<TModel>().FirstOrDefault(),
            _ => default
        };
    }
}
