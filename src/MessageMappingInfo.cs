/*
 * Immutable record linking one message to its DSS and DSN identifiers, each a ClientId plus Guid
 * pair, the DSN node number, the message's own ClientId and Guid, and an active alarm state flag.
 * Only the constructor assigns these values. MessageFacade reads MessageUid, DsnNodeId,
 * DsnClientId and MessageClientId from it.
 */
using System;
using Siemens.ProcessHistorian.Common.Interfaces;

namespace Siemens.ProcessHistorian.Common.Data
{
    public class MessageMappingInfo : IMessageMappingInfo
    {
        private readonly ClientId _DssClientId;
        private readonly ClientId _DsnClientId;
        private readonly ClientId _MessageClientId;
        private readonly byte _DsnNodeId;
        private readonly Guid _DssUid;
        private readonly Guid _DsnUid;
        private readonly Guid _MessageUid;
        private bool _ActiveAlarmState;

        public ClientId DssClientId => _DssClientId;

        public Guid DssUid => _DssUid;

        public ClientId DsnClientId => _DsnClientId;

        public Guid DsnUid => _DsnUid;

        public byte DsnNodeId => _DsnNodeId;

        public ClientId MessageClientId => _MessageClientId;

        public Guid MessageUid => _MessageUid;

        public bool ActiveAlarmState => _ActiveAlarmState;

        /// <summary>
        /// The three ClientIds and the three Guids share types, so arguments swapped between the
        /// DSS, DSN and message positions still compile and are stored without any check.
        /// </summary>
        public MessageMappingInfo(ClientId dssClientId, Guid dssUid, ClientId dsnClientId, Guid dsnUid, byte dsnNodeId, ClientId messageClientId, Guid messageUid, bool activeAlarmState)
        {
            _DssClientId = dssClientId;
            _DsnClientId = dsnClientId;
            _MessageClientId = messageClientId;
            _DsnNodeId = dsnNodeId;
            _DssUid = dssUid;
            _DsnUid = dsnUid;
            _MessageUid = messageUid;
            _ActiveAlarmState = activeAlarmState;
        }
    }
}
