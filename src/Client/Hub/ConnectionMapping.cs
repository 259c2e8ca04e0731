/*
 * Keeps one live connection per user id, plus conflicts that are waiting for a displaced
 * connection to answer. Each dictionary is guarded by locking on itself. The hub adds connections
 * at sign-in, records a conflict when a new connection replaces an old one, and takes or drops
 * conflicts as the old connection replies or disconnects.
 */
using System.Collections.Generic;
using System.Linq;

namespace Client.Hub;

public class ConnectionMapping
{
    private readonly Dictionary<string, string> _connections = new();
    /// <summary>
    /// Keyed by the displaced connection; the value holds what is needed to hand the user back to
    /// it.
    /// </summary>
    private readonly Dictionary<string, (string newConnectionId, string masterId, string newToken)> _pendingConflicts = new();

    /// <summary>
    /// Always overwrites and always returns true. oldConnection is the id it replaced, or null for
    /// a user's first connection.
    /// </summary>
    public bool TryAddConnection(string userId, string connectionId, out string oldConnection)
    {
        oldConnection = null;

        lock (_connections)
        {
            if (_connections.TryGetValue(userId, out var existing))
            {
                oldConnection = existing;
            }

            _connections[userId] = connectionId;
            return true;
        }
    }

    public void AddPendingConflict(string oldConnectionId, string newConnectionId, string masterId, string newToken)
    {
        lock (_pendingConflicts)
        {
            _pendingConflicts[oldConnectionId] = (newConnectionId, masterId, newToken);
        }
    }

    /// <summary>
    /// Reads and removes the entry in one locked step, so a conflict is acted on at most once.
    /// </summary>
    public (string newConnectionId, string masterId, string newToken)? TakeConflict(string oldConnectionId)
    {
        lock (_pendingConflicts)
        {
            if (_pendingConflicts.TryGetValue(oldConnectionId, out var conflict))
            {
                _pendingConflicts.Remove(oldConnectionId);
                return conflict;
            }
        }
        return null;
    }
    public void RemoveConnection(string connectionId)
    {
        lock (_connections)
        {
            // A linear scan by value. An unmapped connectionId yields the default pair with a null
            // key, and nothing is removed.
            var userId = _connections.FirstOrDefault(kv => kv.Value == connectionId).Key;
            if (!string.IsNullOrEmpty(userId))
            {
                _connections.Remove(userId);
            }
        }

        lock (_pendingConflicts)
        {
            _pendingConflicts.Remove(connectionId);
        }
    }

    public string GetConnectionId(string userId)
    {
        _connections.TryGetValue(userId, out var connectionId);
        return connectionId;
    }

    public string GetUserIdByConnectionId(string connectionId)
    {
        lock (_connections)
        {
            var userId = _connections.FirstOrDefault(kv => kv.Value == connectionId).Key;
            return string.IsNullOrEmpty(userId) ? null : userId;
        }
    }

    public void RestoreConnection(string userId, string connectionId)
    {
        lock (_connections)
        {
            _connections[userId] = connectionId;
        }
    }
}
