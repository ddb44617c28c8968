/*
 * Carries one write request from a data source: the source system and node, a transaction
 * identity, a data source type, a request number, and up to four payload lists. These are data
 * points, edge events, HMI logged alarm states and WinCC message values. The constructors chain
 * from fewest to most lists, passing null for each list not given, so only the longest constructor
 * assigns anything. Dispose empties and drops the lists and the two ClientId references, after
 * which those properties read null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Data.Internal;

namespace Siemens.ProcessHistorian.Common.Data
{
    /// <remarks>
    /// See "The Dispose Pattern +Implementing Dispose Calls from a Finalizer" on http://msdn.microsoft.com/en-us/library/b1yfkh5e%28v=VS.80%29.aspx
    /// </remarks>
    public class ArchiveRequest : IArchiveRequest, IDisposable
	{
	    /// <summary>
	    /// Ends in the full constructor with edgeEvents, hmiLoggedAlarmStates and
	    /// winccMessageValues all null.
	    /// </summary>
	    public ArchiveRequest(ClientId dataSourceSystemId, ClientId dataSourceNodeId, long writeRequestIdentity, Guid clientTransactionId, DataSourceTypeId dataSourceTypeId, IList<IDataPoint> dataPoints)
            : this(dataSourceSystemId, dataSourceNodeId, writeRequestIdentity, clientTransactionId, dataSourceTypeId, dataPoints, null) { }

        public ArchiveRequest(ClientId dataSourceSystemId, ClientId dataSourceNodeId, long writeRequestIdentity, Guid clientTransactionId, DataSourceTypeId dataSourceTypeId, IList<IDataPoint> dataPoints, IList<IEdgeEvent> edgeEvents)
            : this(dataSourceSystemId, dataSourceNodeId, writeRequestIdentity, clientTransactionId, dataSourceTypeId, dataPoints, edgeEvents, null) { }

        public ArchiveRequest(ClientId dataSourceSystemId, ClientId dataSourceNodeId, long writeRequestIdentity, Guid clientTransactionId, DataSourceTypeId dataSourceTypeId, IList<IDataPoint> dataPoints, IList<IEdgeEvent> edgeEvents, IList<IHmiLoggedAlarmState> hmiLoggedAlarmStates)
            : this(dataSourceSystemId, dataSourceNodeId, writeRequestIdentity, clientTransactionId, dataSourceTypeId, dataPoints, edgeEvents, hmiLoggedAlarmStates, null) { }

        /// <summary>
        /// Lists are stored by reference, not copied, so later changes by the caller show up here,
        /// and Dispose empties the caller's own list objects.
        /// </summary>
        public ArchiveRequest(ClientId dataSourceSystemId, ClientId dataSourceNodeId, long writeRequestIdentity, Guid clientTransactionId, DataSourceTypeId dataSourceTypeId, IList<IDataPoint> dataPoints, IList<IEdgeEvent> edgeEvents, IList<IHmiLoggedAlarmState> hmiLoggedAlarmStates, IList<IWinccMessageValue> winccMessageValues)
		{
		    WriteRequestIdentity = writeRequestIdentity;
            // ReSharper disable once UseObjectOrCollectionInitializer
            DataSourceSystemId = dataSourceSystemId;
            DataSourceNodeId = dataSourceNodeId;
            ClientTransactionIdentity = clientTransactionId;
            DataSourceTypeIdentity = dataSourceTypeId;
            DataPoints = dataPoints;
            EdgeEvents = edgeEvents;
            HmiLoggedAlarmStates = hmiLoggedAlarmStates;
		    WinccMessageValues = winccMessageValues;
		}

		public ClientId DataSourceSystemId { get; set; }

		public ClientId DataSourceNodeId { get; set; }

		public Guid ClientTransactionIdentity { get; set; }

        public IList<IDataPoint> DataPoints { get; set; }

        public IList<IEdgeEvent> EdgeEvents { get; set; }

        public IList<IHmiLoggedAlarmState> HmiLoggedAlarmStates { get; set; }

        public IList<IWinccMessageValue> WinccMessageValues { get; set; }

        public long WriteRequestIdentity { get; set; }

        public DataSourceTypeId DataSourceTypeIdentity { get; set; } 

        public void Dispose() {
            Dispose(true);
            // Use SupressFinalize in case a subclass of this type implements a finalizer.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A call with false changes nothing; all clearing happens on the true path.
        /// </summary>
        protected virtual void Dispose(bool isDisposing) {
            if (isDisposing) {
                // Release the managed resources you added in
                // this derived class here if there are lotsof references to
                // be cleared and there are more than one evaluation path
                DataPoints?.Clear();
                // Clear runs before nulling, so any other holder of the same list sees it empty;
                // the null-conditional calls let missing lists pass, and a second Dispose finds
                // only nulls and does nothing.
                DataPoints = null;

                EdgeEvents?.Clear();
                EdgeEvents = null;

                HmiLoggedAlarmStates?.Clear();
                HmiLoggedAlarmStates = null;

                WinccMessageValues?.Clear();
                WinccMessageValues = null;

                // Only the two ClientId references are dropped; the Guid and long identities keep
                // their values after disposal.
                DataSourceSystemId = null;
                DataSourceNodeId = null;
            }
        }
    }
}
