/*
 * Defines an immutable six-part identifier with value equality, a fixed-width hex form and
 * conversions from a Guid or a long. Equals, GetHashCode and the operators all use the same six
 * parts, so equal ids hash alike and can serve as dictionary keys.
 */
using System;

namespace Siemens.ProcessHistorian.Common.Data
{
    /// <summary>
    /// Immutable 24-byte identifier of six parts, compared by value.
    /// </summary>
    public sealed class ClientId : IEquatable<ClientId>
    {
        public ClientId(uint systemId, uint objectId, uint elementId, uint subElementId, uint attributeId, uint instanceId)
        {
            SystemId = systemId;
            ObjectId = objectId;
            ElementId = elementId;
            SubElementId = subElementId;
            AttributeId = attributeId;
            InstanceId = instanceId;
        }

        public uint SystemId { get; }
        public uint ObjectId { get; }
        public uint ElementId { get; }
        public uint SubElementId { get; }
        public uint AttributeId { get; }
        public uint InstanceId { get; }

        public bool Equals(ClientId other)
        {
            // A null argument is never equal; otherwise all six parts must match.
            return !ReferenceEquals(other, null) &&
                SystemId == other.SystemId &&
                ObjectId == other.ObjectId &&
                ElementId == other.ElementId &&
                SubElementId == other.SubElementId &&
                AttributeId == other.AttributeId &&
                InstanceId == other.InstanceId;
        }

        public override bool Equals(object obj) => Equals(obj as ClientId);

        public override int GetHashCode() => HashCode.Combine(SystemId, ObjectId, ElementId, SubElementId, AttributeId, InstanceId);

        /// <summary>
        /// ReferenceEquals avoids calling this operator recursively. Two nulls are equal, and null
        /// against a non-null id is not.
        /// </summary>
        public static bool operator ==(ClientId left, ClientId right) => ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);

        public static bool operator !=(ClientId left, ClientId right) => !(left == right);

        /// <summary>
        /// The six parts as 48 hex digits, SystemId first.
        /// </summary>
        public string ToHexString()
        {
            // Each part is zero-padded to eight uppercase hex digits. SystemId 255 with all other
            // parts 0 gives 000000FF followed by 40 zeros.
            return $"{SystemId:X8}{ObjectId:X8}{ElementId:X8}{SubElementId:X8}{AttributeId:X8}{InstanceId:X8}";
        }

        public override string ToString() => ToHexString();
    }

    public static class ClientIdExtensions
    {
        /// <summary>
        /// The 16 bytes of the Guid fill SystemId, ObjectId, ElementId and SubElementId.
        /// </summary>
        public static ClientId ToClientId(this Guid guid)
        {
            var bytes = guid.ToByteArray();
            // BitConverter reads each four-byte group in the machine's byte order. AttributeId and
            // InstanceId are always zero.
            return new ClientId(BitConverter.ToUInt32(bytes, 0), BitConverter.ToUInt32(bytes, 4), BitConverter.ToUInt32(bytes, 8), BitConverter.ToUInt32(bytes, 12), 0, 0);
        }

        /// <summary>
        /// The high half becomes SystemId and the low half ObjectId.
        /// </summary>
        public static ClientId ToClientId(this long value)
        {
            // The cast keeps the low 32 bits of each value. So 0x0000000500000007 gives SystemId 5
            // and ObjectId 7, and -1 gives 0xFFFFFFFF for both.
            return new ClientId((uint)(value >> 32), (uint)value, 0, 0, 0, 0);
        }
    }
}
