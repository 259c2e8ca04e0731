/*
 * Localizes strings from translations stored on the server instead of resource files. The factory
 * gives every caller a DbStringLocalizer over the same IMemoryCache, whatever resource type or
 * base name is requested. Each localizer fixes its culture when it is built. It loads that
 * culture's translations into a per-culture cache entry that lasts 30 minutes. Keys are matched by
 * lowercasing them. Unknown keys are posted to the server and recorded locally, so repeat lookups
 * do not post them again while the entry lives. Missing values fall back to the key itself.
 */
using System.Collections.Concurrent;
using System.Globalization;
using QUAVINEXModels.Models.Api;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Localization;

namespace Client.Utilities
{
    public class DbStringLocalizerFactory : IStringLocalizerFactory
    {
        private readonly IMemoryCache _cache;

        public DbStringLocalizerFactory(IConfiguration configuration, IMemoryCache cache)
        {
            _cache = cache ?? throw new ArgumentNullException(nameof(cache));
        }

        public IStringLocalizer Create(Type resourceSource)
        {
            return new DbStringLocalizer(_cache);
        }

        public IStringLocalizer Create(string baseName, string location)
        {
            return new DbStringLocalizer(_cache);
        }
    }

    public class DbStringLocalizer : IStringLocalizer
    {
        private readonly IMemoryCache _cache;
        /// <summary>
        /// Captured once in the constructor, so a later change to CurrentUICulture does not affect
        /// this instance.
        /// </summary>
        private readonly string _culture;
        /// <summary>
        /// Set by LoadTranslationsFromDb: true when the last load got a response body, even an
        /// empty one.
        /// </summary>
        private bool cached = false;
        public DbStringLocalizer(IMemoryCache cache)
        {
            _cache = cache;
            _culture = CultureInfo.CurrentUICulture.Name;
        }

        public LocalizedString this[string name]
        {
            get
            {
                // The entry is loaded at most once per culture per 30-minute window, and all
                // localizers for that culture share it, because the key includes only the culture
                // name.
                var translations = _cache.GetOrCreate($"translations-{_culture}", entry =>
                {
                    entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(30);
                    return LoadTranslationsFromDb();
                });
                // An empty dictionary is removed from the cache when this instance has not seen a
                // response from its own load. The next lookup then reloads instead of keeping an
                // empty set for 30 minutes, and the key is returned as not found.
                if (translations != null && translations.Count == 0 && !cached)
                {
                    _cache.Remove($"translations-{_culture}");
                    return new LocalizedString(name, name, true); // value ile key aynı goönderiliyor
                }

                string? value = null;
                // Lookup is case-insensitive through lowercasing: "Save" and "SAVE" both look up
                // "save".
                bool any = translations?.TryGetValue(name.ToLowerInvariant(), out value) ?? false;
                // A key that is known but has a null or empty value falls back to the key text and
                // is reported as not found.
                if (any && string.IsNullOrEmpty(value))
                {
                    return new LocalizedString(name, name, true);
                }

                //listede data var ancak control edilen value hiç yok = insertle
                if (!any)
                {
                    // The key is posted to the server, then added locally with a null value. Later
                    // lookups of it hit the empty-value branch above and do not post again.
                    InsertNewTranslation(name.ToLowerInvariant());
                    translations?.TryAdd(name.ToLowerInvariant(), null);
                }


                // A value reaches the second return only when the key was found, so !any is false
                // and the string is reported as found.
                if (value == null) { return new LocalizedString(name, name, !any); }
                return new LocalizedString(name, value, !any);
            }
        }



        private void InsertNewTranslation(string key)
        {
            try
            {
                // Any failure of the insert call is swallowed, so a lookup never fails because of
                // it.
                ApiHelper.Post<bool>("bymgenel", "inserttranslations", "", "", "", "", false, ("key", key));
            }
            catch (Exception)
            {
            }
        }
        private ConcurrentDictionary<string, string?> LoadTranslationsFromDb()
        {
            var data = ApiHelper.Get<List<TranslationModel>>("bymgenel", "gettranslations", "", "", "", "", false, new { culture = _culture });
            if (data.Response is null)
                cached = false;
            else
                cached = true;
            // Keys are grouped by their lowercase form, and only the first value of each group is
            // kept. A null key becomes "" and a null value becomes "", so duplicates that differ
            // only in case do not make ToDictionary throw.
            Dictionary<string, string?>? translations = data.Response?.ICERIK?.GroupBy(t => t?.key?.ToLowerInvariant() ?? "").ToDictionary(g => g.Key, g => (string?)(g.FirstOrDefault()?.value ?? ""));

            // When there is no response, the result is an empty dictionary, which the indexer then
            // evicts from the cache.
            translations ??= new();
            return new ConcurrentDictionary<string, string?>(translations);
        }


        /// <summary>
        /// The translated value, or the key when there is none, is used as the format string; for
        /// example, "Hello {0}" with "Ann" gives "Hello Ann". The two-argument constructor reports
        /// the result as found even when the base lookup did not.
        /// </summary>
        public LocalizedString this[string name, params object[] arguments] =>
            new LocalizedString(name, string.Format(this[name].Value, arguments));

        /// <summary>
        /// Fetches straight from the server on every call, bypassing the cache and ignoring
        /// includeParentCultures. Keys are lowercased but not grouped, so entries that differ only
        /// in case can appear more than once.
        /// </summary>
        public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures)
        {
            List<LocalizedString> results = [];
            var data = ApiHelper.Get<List<TranslationModel>>("bymgenel", "gettranslations", "", "", "", "", false, new { culture = _culture });
            data.Response?.ICERIK?.ForEach(i => { results.Add(new LocalizedString(i.key?.ToLowerInvariant() ?? "", i.value ?? "")); });
            return results;
        }
    }
}
