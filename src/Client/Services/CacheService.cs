/*
 * Process-wide in-memory cache of API responses with absolute expiration. Because the class is
 * static, every caller shares one MemoryCache, and entries are separated only by the token,
 * endpoint and method in the key. A side set records added keys so that GetAllKeys and GetAllItems
 * can enumerate entries.
 */
using QUAVINEXModels.Constant;
using QUAVINEXModels.Results;
using Client.Models.Results;
using Client.Utilities;
using Fleck;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using static DevExpress.XtraPrinting.BarCode.DataMatrixSymbolAttributes;

namespace Client.Services
{
    public static class CacheService
    {

        private static readonly MemoryCache Cache = new MemoryCache(new MemoryCacheOptions());
        /// <summary>
        /// Locked on every access because HashSet is not thread-safe. Keys are only ever added
        /// here, so the set can list keys whose entries have expired or been removed.
        /// </summary>
        private static readonly HashSet<string> _keys = new HashSet<string>();

        private class CacheItem
        {
            public object Data { get; set; }
            public DateTime Expiration { get; set; }
        }

        // Add or update cache
        public static void Add(string token, string endpoint, RequestType method, object response, string assemblyName, TimeSpan? cacheDuration)
        {
            // A null duration defaults to one minute; the expiry is absolute, so reads do not
            // extend it.
            cacheDuration ??= TimeSpan.FromMinutes(1);

            var cacheKey = GenerateCacheKey(token, endpoint, method, assemblyName);

            Cache.Set(cacheKey, response, new MemoryCacheEntryOptions { AbsoluteExpirationRelativeToNow = cacheDuration });
            lock (_keys)
            {
                _keys.Add(cacheKey);
            }

            // to check in debug
            Cache.TryGetValue(cacheKey, out object? _);
        }

        // Check if cache contains entry
        public static bool Contains(string token, string endpoint, RequestType method, string assemblyName)
        {
            var cacheKey = GenerateCacheKey(token, endpoint, method, assemblyName);

            return Cache.TryGetValue(cacheKey, out object? _);
        }

        // Get data from cache
        public static T? Get<T>(string token, string endpoint, RequestType method, string assemblyName)
        {
            var cacheKey = GenerateCacheKey(token, endpoint, method, assemblyName);

            if (Cache.TryGetValue(cacheKey, out var cachedData))
            {
                // A stored value of another type makes this cast throw InvalidCastException; a
                // missing or expired entry returns default(T).
                return (T?)cachedData;
            }

            return default;
        }

        // Remove a specific cache entry
        public static void Remove(string token, string endpoint, RequestType method, string assemblyName)
        {
            var cacheKey = GenerateCacheKey(token, endpoint, method, assemblyName);
            Cache.Remove(cacheKey);
        }

        // Clear all cache
        public static void Clear()
        {
            // Clear all cache entries
            Cache.Clear();
        }

        // Generate cache key
        private static string GenerateCacheKey(string token, string endpoint, RequestType method, string assemblyName)
        {
            // The key is token, endpoint and method joined by ':'; assemblyName is accepted but
            // not part of it. Example: token "abc" and endpoint "Users/List" give
            // "abc:Users/List:" followed by the enum member name.
            return $"{token}:{endpoint}:{method}";
        }

        // Method to get all keys
        public static IEnumerable<string> GetAllKeys()
        {
            lock (_keys)
            {
                return new List<string>(_keys);
            }
        }

        // Method to get all entries (both keys and values)
        public static IEnumerable<KeyValuePair<string, object>> GetAllItems()
        {
            foreach (var key in GetAllKeys())
            {
                // Keys whose entries are gone are skipped, so only live entries are yielded.
                if (Cache.TryGetValue(key, out var value))
                {
                    yield return new KeyValuePair<string, object>(key, value);
                }
            }
        }
    }
}
