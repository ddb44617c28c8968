/*
 * Combines a system ClientId and a node ClientId into one key with value equality, so it can serve
 * in dictionaries and sets.
 */
using System;

namespace Siemens.ProcessHistorian.Common.Data
{
    public sealed class DataSourceId : IEquatable<DataSourceId>
    {
        private readonly ClientId _DataSourceSystemId;
        private readonly ClientId _DataSourceNodeId;

        private ClientId DataSourceSystemId { get { return _DataSourceSystemId; } }
        private ClientId DataSourceNodeId { get { return _DataSourceNodeId; } }

        public DataSourceId(ClientId dataSourceSystemId, ClientId dataSourceNodeId) {
            _DataSourceSystemId = dataSourceSystemId;
            _DataSourceNodeId = dataSourceNodeId;
        }

        public bool Equals(DataSourceId other) {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            // Uses ClientId's == operator, which compares references unless ClientId overloads it.
            return _DataSourceSystemId == other._DataSourceSystemId && _DataSourceNodeId == other.DataSourceNodeId;
        }

        public override bool Equals(object obj) => Equals(obj as DataSourceId);

        public override int GetHashCode() {
            // A null part adds nothing, and XOR is symmetric, so (A,B) and (B,A) get the same hash
            // though they are not equal, and (A,A) hashes to 0.
            var hashCode = 0;
            if (null != _DataSourceSystemId) {
                hashCode ^= _DataSourceSystemId.GetHashCode();
            }
            if (null != _DataSourceNodeId) {
                hashCode ^= _DataSourceNodeId.GetHashCode();
            }
            return hashCode;
        }
    }
}
