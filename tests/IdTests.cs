/*
 * Tests identifier helpers: caches that hand out one ClientId instance per key, equality of
 * DataSourceId by its parts, validation of storage names, and the serialized text of a storage id.
 */
using System;
using Siemens.ProcessHistorian.Common.Data;
using Xunit;

namespace CommonData.Tests
{
    public class IdTests
    {
        [Fact]
        public void CacheGivesOneClientIdPerKey()
        {
            // The caches are shared across tests, so a fresh key keeps this check independent of
            // earlier entries.
            var key = Guid.NewGuid();

            var first = ClientIdCache.Guid.GetOrCreate(key);

            Assert.Same(first, ClientIdCache.Guid.GetOrCreate(key));
            Assert.Same(first, ClientIdCache.Guid.Get(key));
            Assert.Equal(key.ToClientId(), first);
            Assert.NotEqual(first, ClientIdCache.Guid.GetOrCreate(Guid.NewGuid()));
            // Get only looks up: an unknown key returns null instead of creating an entry.
            Assert.Null(ClientIdCache.Guid.Get(Guid.NewGuid()));
        }

        [Fact]
        public void LongCacheSplitsTheKeyAndUpdateReplaces()
        {
            // Current ticks give a key that is unlikely to be cached already.
            var key = DateTime.UtcNow.Ticks;
            var id = ClientIdCache.Long.GetOrCreate(key);

            Assert.Equal(key.ToClientId(), id);
            Assert.NotEqual(id, ClientIdCache.Long.GetOrCreate(key + 1));

            var replacement = new ClientId(1, 1, 1, 1, 1, 1);
            // Update replaces the cached instance, so later GetOrCreate calls return the
            // replacement even though it differs from key.ToClientId().
            ClientIdCache.Long.Update(key, replacement);
            Assert.Same(replacement, ClientIdCache.Long.GetOrCreate(key));
        }

        [Fact]
        public void DataSourceIdsAreEqualByTheirParts()
        {
            DataSourceId Make(uint node) => new DataSourceId(new ClientId(1, 2, 0, 0, 0, 0), new ClientId(node, 0, 0, 0, 0, 0));

            Assert.True(Make(3).Equals(Make(3)));
            Assert.Equal(Make(3).GetHashCode(), Make(3).GetHashCode());
            Assert.False(Make(3).Equals(Make(4)));
            Assert.False(Make(3).Equals(null));
            // An id whose parts are both null hashes to 0, and two such ids still compare equal.
            Assert.Equal(0, new DataSourceId(null, null).GetHashCode());
            Assert.True(new DataSourceId(null, null).Equals(new DataSourceId(null, null)));
        }

        [Fact]
        public void StorageNamesAllowLettersDigitsDashAndUnderscore()
        {
            // Names of up to 64 characters pass and 65 fail. A dot or a space lies outside the
            // allowed letters, digits, dash and underscore.
            Assert.True(DataStorageIdValidator.IsValidDataStorageName(new string('a', 64)));
            Assert.False(DataStorageIdValidator.IsValidDataStorageName(new string('a', 65)));
            Assert.True(DataStorageIdValidator.IsValidDataStorageName("Storage-1_a"));
            Assert.False(DataStorageIdValidator.IsValidDataStorageName("storage.1"));
            Assert.True(DataStorageIdValidator.IsInvalidDataStorageId(new DataStorageId(null, "a b")));
        }

        [Fact]
        public void StorageIdIsSerializedWithItsSystemIdInHex()
        {
            var id = new DataStorageId(new ClientId(1, 2, 3, 4, 5, 0xABCDEF01), "Store");

            // Each of the six ClientId parts is written as eight uppercase hex digits, so 1
            // becomes "00000001" and 0xABCDEF01 stays "ABCDEF01". A semicolon and the name follow.
            // Calling the method on a null id returns null.
            Assert.Equal("v2:00000001000000020000000300000004" + "00000005ABCDEF01;Store", id.GetSerializedString());
            Assert.Null(((DataStorageId)null).GetSerializedString());
        }
    }
}
