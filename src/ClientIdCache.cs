using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.ProcessHistorian.Common.Data
{
    /// <summary>
    /// This class contains a set of access methods for the client Id caches for different
    /// ID types.
    /// </summary>
    public class ClientIdCache
    {
        /// <summary>
        /// Process-wide shared caches, one per key type. A mapping created through them lives for
        /// the whole process.
        /// </summary>
        public static readonly ClientIdCache<Guid> Guid = new ClientIdCache<Guid>(e => e.ToClientId());
        public static readonly ClientIdCache<long> Long = new ClientIdCache<long>(e => e.ToClientId());
    }

    /// <summary>
    /// Thread-safe by locking the dictionary itself on every access. Once a key is mapped it keeps
    /// the same ClientId until Update replaces it.
    /// </summary>
    public class ClientIdCache<T>
    {
        private readonly Func<T, ClientId> _ClientIdProvider;

        private readonly Dictionary<T, ClientId> _SourceClientIdCache = new Dictionary<T, ClientId>();

        public ClientIdCache(Func<T, ClientId> clientIdProvider)
        {
            _ClientIdProvider = clientIdProvider;
        }
        
        /// <summary>
        /// Lookup only: returns null for an unknown key and never calls the provider.
        /// </summary>
        public ClientId Get(T key)
        {
            lock (_SourceClientIdCache)
            {
                return _SourceClientIdCache.ContainsKey(key) ? _SourceClientIdCache[key] : null;
            }
        }

        /// <summary>
        /// Gets the <see cref="ClientId"/> for a <paramref name="key"/> from the _SourceClientIdCache.
        /// If the _SourceClientIdCache does not contain the <paramref name="key"/> it will create a new
        /// <see cref="ClientId"/> with the provided function and adds the new pair to the _SourceClientIdCache.
        /// <para/>
        /// If an existing mapping of <paramref name="key"/> -&gt; <see cref="ClientId"/> cannot be updated
        /// use the <see cref="Update"/> method to update the <paramref name="key"/> -&gt; <see cref="ClientId"/> mapping.
        /// </summary>
        /// <returns>ClientId</returns>
        public ClientId GetOrCreate(T key)
        {
            lock (_SourceClientIdCache)
            {
                if (_SourceClientIdCache.ContainsKey(key))
                {
                    return _SourceClientIdCache[key];
                }
                // The provider runs while the lock is held, so concurrent creations are
                // serialized. If it throws, nothing is stored for the key.
                var clientId = _ClientIdProvider.Invoke(key);
                _SourceClientIdCache[key] = clientId;
                return clientId;
            }
        }

        /// <summary>
        /// Updates an existing <paramref name="key"/> -&gt; <see cref="ClientId"/> mapping with the provided
        /// <see cref="ClientId"/>.
        /// NOTE: Please realize that this will lead to different <see cref="ClientId"/> mappings and associations!
        /// </summary>
        public void Update(T key, ClientId id)
        {
            lock (_SourceClientIdCache)
            {
                // Adds the key if it is absent, otherwise overwrites the existing mapping.
                _SourceClientIdCache[key] = id;
            }
        }
    }
}
