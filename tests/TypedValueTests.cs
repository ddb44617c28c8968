using System;
using Siemens.ProcessHistorian.Common.Data;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Xunit;

namespace CommonData.Tests
{
    public class TypedValueTests
    {
        private static readonly DateTimeOffset _Time = new DateTimeOffset(2026, 12, 14, 10, 0, 0, TimeSpan.Zero);

        private static IDataPoint Point(string text)
        {
            var point = CommonDataFactory.CreateDataPoint();
            point.ValueSeriesId = new ClientId(1, 2, 3, 4, 5, 6);
            point.Timestamp = _Time;
            point.Value = AnyTypeFactory.CreateAnyTypeBy(text, "Double");
            return point;
        }

        [Fact]
        public void DataPointsBuiltApartAreEqualByContent()
        {
            Assert.True(Point("1.5").Equals(Point("1.5")));
            Assert.False(Point("1.5").Equals(Point("2.5")));
        }
    }
}
