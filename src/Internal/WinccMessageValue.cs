using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using System;

namespace Siemens.ProcessHistorian.Common.Data.Internal
{
    /// <summary>
    /// Implements the <see cref="IWinccMessageValue"/> as a concrete type.
    /// </summary>
    public class WinccMessageValue : IWinccMessageValue
    {
        /// <summary>
        /// Gets or sets the UID of the message.
        /// </summary>
        public Guid Uid { get; set; }

        /// <summary>
        /// Gets or sets the message identifier of the message.
        /// </summary>
        public ClientId MessageId { get; set; }

        /// <summary>
        /// Gets or sets the timestamp of the message.
        /// </summary>
        public DateTimeOffset Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the xml string representing the status texts of the message.
        /// </summary>
        public string StatusTextXml { get; set; }

        /// <summary>
        /// Gets or sets the xml string representing the process values of the message.
        /// </summary>
        public string ProcessValuesXml { get; set; }

        /// <summary>
        /// Gets or sets the xml string representing the message texts of the message.
        /// </summary>
        public string MessageTextsXml { get; set; }

        /// <summary>
        /// Gets or sets the xml string representing the comments to the message.
        /// </summary>
        public string CommentsXml { get; set; }

        /// <summary>
        /// Gets or sets the xml string representing the custom data of the message.
        /// </summary>
        public string CustomDataXml { get; set; }

        /// <summary>
        /// Gets or sets the state of this message (0 = Incoming, 1 = outgoing).
        /// </summary>
        public short? State { get; set; }

        /// <summary>
        /// Gets or sets the name of the server that the message originates from.
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets the instance name of the application that the message originates from.
        /// </summary>
        public string InstanceName { get; set; }

        /// <summary>
        /// Gets or sets the timestamp of this message.
        /// </summary>
        public DateTimeOffset? SourceTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the flags of this message;
        /// </summary>
        public long? Flags { get; set; }

        /// <summary>
        /// Gets or sets the priority of this message.
        /// </summary>
        public int? Priority { get; set; }

        /// <summary>
        /// Gets the Query Result flags of the retrieved message entry.
        /// </summary>
        public QueryResultFlags QueryResultFlags { get; set; }

        /// <summary>
        /// Gets or sets whether the message was rejected or not (0 or 1). Rejected Messages are message pairs with the same UID that are added during a write operation
        /// to the WinCC Messaging Archive to indicate that a formerly written message shall not be part of future query results..
        /// </summary>
        public bool IsRejected { get; set; }
    }
}
