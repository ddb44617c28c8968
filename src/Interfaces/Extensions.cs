namespace Siemens.ProcessHistorian.Common.Data.Interfaces
{
	/// <summary>
	/// Generic extension class to copy quality, values, etc. from one object to another.
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Copies all DataPoint specific members including DataPointMember member from source to target.
		/// </summary>
		public static void CopyTo(this IDataPoint source, IDataPoint target)
		{
			// Plain member assignment: reference-type members such as Value end up shared by
			// source and target.
			target.ValueSeriesId = source.ValueSeriesId;
			target.Timestamp = source.Timestamp;
			target.IsDeleted = source.IsDeleted;
			target.Quality = source.Quality;
			target.Value = source.Value;
			target.QueryResultFlags = source.QueryResultFlags;
		}

		/// <summary>
		/// Copies all EdgeEvent specific members including EdgeEventMember member from source to target.
		/// </summary>
		public static void CopyTo(this IEdgeEvent source, IEdgeEvent target)
		{
			// Unlike the data point copy, IsDeleted and QueryResultFlags are not copied, but
			// InstanceUid and EdgeEventType are.
			target.ValueSeriesId = source.ValueSeriesId;
			target.InstanceUid = source.InstanceUid;
			target.EdgeEventType = source.EdgeEventType;
			target.Value = source.Value;
			target.Quality = source.Quality;
			target.Timestamp = source.Timestamp;
		}

		/// <summary>
		/// Copies all DataRange specific members including DataRangeMember member from source to target.
		/// </summary>
		public static void CopyTo(this IDataRange source, IDataRange target)
		{
			// A range carries its value and quality at both ends, and each end is copied
			// separately.
			target.ValueSeriesId = source.ValueSeriesId;
			target.InstanceUid = source.InstanceUid;
			target.ValueStart = source.ValueStart;
			target.ValueEnd = source.ValueEnd;
			target.QualityStart = source.QualityStart;
			target.QualityEnd = source.QualityEnd;
			target.Start = source.Start;
			target.End = source.End;
			target.IsDeleted = source.IsDeleted;
			target.QueryResultFlags = source.QueryResultFlags;
		}
	}
}
