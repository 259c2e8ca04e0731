/*
 * Keeps request log entries in memory, grouped by token, with each token's list guarded by its own
 * lock. An optional background loop runs once a minute and drops entries whose end time is more
 * than five minutes old.
 */
using System.Collections.Concurrent;
using System.Net;

namespace Client.Services
{
    public class LogModel
    {
        public DateTime StartTimestamp { get; set; }
        public DateTime EndTimestamp { get; set; }
        public string Type { get; set; }
        public string Url { get; set; }
        public object Request { get; set; }
        public object Response { get; set; }
        public HttpStatusCode Code { get; set; }
        public string Token { get; set; }
    }
    public static class LogService
    {
        /// <summary>
        /// GetOrAdd ensures one list per token, but List is not thread-safe, so every read or write
        /// of a list here happens inside a lock on that list.
        /// </summary>
        private static readonly ConcurrentDictionary<string, List<LogModel>> Logs = new();

        public static void Initialize()
        {
            // Starts a fire-and-forget loop that never ends, and each call to Initialize starts
            // another one.
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    await Task.Delay(TimeSpan.FromMinutes(1));
                    CleanUpOldLogs();
                }
            });
        }

        public static void AddLog(string token, LogModel item)
        {
            var list = Logs.GetOrAdd(token, _ => new List<LogModel>());
            lock (list)
            {
                list.Add(item);
            }
        }

        public static IReadOnlyList<LogModel> GetLogs(string token)
        {
            if (Logs.TryGetValue(token, out var list))
            {
                lock (list)
                {
                    // Returns a copy so callers can enumerate it while other threads keep adding
                    // entries.
                    return new List<LogModel>(list);
                }
            }
            return new List<LogModel>();
        }

        public static void ClearLogs(string token)
        {
            if (Logs.TryGetValue(token, out var list))
            {
                lock (list)
                {
                    list.Clear();
                }
            }
        }

        public static void CleanUpOldLogs()
        {
            foreach (var kvp in Logs)
            {
                var list = kvp.Value;
                lock (list)
                {
                    // EndTimestamp is compared with UtcNow, so it must be set in UTC. For example,
                    // an entry ending at 10:00 UTC is removed by the first pass after 10:05. Lists
                    // that become empty, and their tokens, stay in the dictionary.
                    list.RemoveAll(x => (DateTime.UtcNow - x.EndTimestamp).TotalMinutes > 5);
                }
            }
        }

    }
}
