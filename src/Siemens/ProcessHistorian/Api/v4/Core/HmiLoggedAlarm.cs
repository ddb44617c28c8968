/*
 * A public-field data holder for one HMI logged alarm: a Guid key, several ClientId references, a
 * data group and the active state.
 */
using System;
using Siemens.ProcessHistorian.Common.Data;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.Internal;

namespace Siemens.ProcessHistorian.Api.v4.Core
{
	public class HmiLoggedAlarm
	{
		public Guid SuroggateKey;
		public ClientId DSSClientId;
		public ClientId DSNClientId;
		public ClientId LoggedAlarmClientId;
		public ClientId DSNbytes;
		public int DataGroup { get; set; }
		public bool ActiveAlarmState { get; set; }
    }
}
