using System;
using System.Collections.Generic;
using System.Globalization;
using Siemens.ProcessHistorian.Common.Data;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Data.Internal;
using Xunit;

namespace CommonData.Tests
{
    public class StorageTests
    {
        private static readonly DateTimeOffset _Time = new DateTimeOffset(2026, 12, 14, 10, 0, 0, TimeSpan.FromHours(1));

        [Fact]
        public void ServerIsComposedFromHostnameAndInstance()
        {
            var info = new DatabaseConnectionInfo("srv", "inst", "db");

            Assert.Equal(@"srv\inst", info.SqlServer);
            Assert.Equal(@"srv\inst", info.DataSource);
            Assert.Equal("srv", info.Observer);
            Assert.Equal(@"Data Source=srv\inst;Initial Catalog=db;User ID=;Password=", info.ToString());
            Assert.Equal(info.ToString(), new DatabaseConnectionInfo(info).ToString());
            Assert.Equal(@"srv\inst", new DatabaseConnectionInfo(@"srv\inst").DataSource);
        }

        [Fact]
        public void HostnameAndDefaultsComeFromTheServerString()
        {
            var withInstance = new DatabaseConnectionInfo(@"srv\inst");

            Assert.Equal("srv", withInstance.Hostname);
            Assert.Equal("master", withInstance.Database);
            Assert.Equal("srv", withInstance.Observer);
            withInstance.Observer = "watcher";
            Assert.Equal("watcher", withInstance.Observer);
            Assert.Equal("srv", new DatabaseConnectionInfo("srv", "db").Hostname);

            var withCredentials = new DatabaseConnectionInfo("srv", "db", "user", "secret");
#if DEBUG
            Assert.Equal("Data Source=srv;Initial Catalog=db;User ID=user;Password=secret", withCredentials.ToString());
#else
            Assert.Equal("Data Source=srv;Initial Catalog=db;User ID=;Password=", withCredentials.ToString());
#endif
        }

        [Fact]
        public void SegmentKeepsItsRangeAndClonesApart()
        {
            var segment = new Segment(3, new SegmentTimeRange(_Time, _Time.AddHours(1)), default, default, default, null, 5);

            var clone = (Segment)segment.Clone();
            clone.SegmentId = 4;

            Assert.Equal(3, segment.SegmentId);
            Assert.Equal(_Time.AddHours(1), segment.SegmentTimeRange.DateTo);
            Assert.Equal($"SegmentId:3 | UpperLimit:{_Time.AddHours(1)} | LowerLimit:{_Time} | Multiplier:5 | SegmentUnit:0 | SegmentState:0 | SegmentType:0 | Version:0", segment.ToString());
        }

        [Fact]
        public void TimeRangeSplitsIntoTextAndBack()
        {
            var range = SegmentTimeRange.FromSplit(new SegmentTimeRange(_Time, null).GetSplit());

            Assert.Equal(_Time, range.DateFrom);
            Assert.Null(range.DateTo);
            Assert.Equal(new List<string> { null, null }, new SegmentTimeRange().GetSplit());
            Assert.Null(SegmentTimeRange.FromSplit(new List<string> { "null", "" }).DateFrom);
            Assert.Equal(_Time, SegmentTimeRange.FromSplit(new List<string> { null, _Time.ToString(CultureInfo.CurrentCulture) }).DateTo);
            var precise = _Time.AddMilliseconds(250);
            Assert.Equal(precise, SegmentTimeRange.FromSplit(new SegmentTimeRange(null, precise).GetSplit()).DateTo);
        }

        [Fact]
        public void DisposeEmptiesTheListsHandedIn()
        {
            var points = new List<IDataPoint> { CommonDataFactory.CreateDataPoint() };
            var states = new List<IHmiLoggedAlarmState> { new HmiLoggedAlarmState() };
            var request = new ArchiveRequest(new ClientId(1, 0, 0, 0, 0, 0), new ClientId(2, 0, 0, 0, 0, 0), 1, Guid.NewGuid(), default, points, null, states);

            request.Dispose();

            Assert.Empty(points);
            Assert.Empty(states);
            Assert.Null(request.DataPoints);
            Assert.Null(request.HmiLoggedAlarmStates);
            Assert.Null(request.DataSourceSystemId);
            Assert.Null(request.DataSourceNodeId);
        }
    }
}
