using System.Collections.Generic;
using System.Linq;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.Interfaces;

namespace Siemens.ProcessHistorian.Common.Data.GenericValues
{
	/// <summary>
	/// Provides extensions for enumerations of IDataPoints, IEdgeEvents and IDataRanges
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Converts an enumeration of IDataPoints to an enumeration of GenericValues
		/// </summary>
		public static IEnumerable<IGenericValue> ToGenericValues(this IEnumerable<IDataPoint> dataObjects)
		{
			// Conversion is lazy: each point is converted only when the result is enumerated, and
			// null entries come out as null.
			return dataObjects.Select(e => e.ToGenericValue()); 
		}

		/// <summary>
		/// Converts an IDataPoint to a GenericValue
		/// </summary>
		public static IGenericValue ToGenericValue(this IDataPoint dataObject)
		{
			// if the object is already a GenericValue --> return it
			if (dataObject == null)
			{
				return null;
			}

			// An object that already is a GenericValue is returned as is, not copied, so changes
			// to the result also change the input.
			var genericValue = dataObject as IGenericValue;
			if (genericValue != null) 
			{
				return genericValue;
			}
            
			// copy the members to a newly created GenericValue object
			GenericValue genericValueObject = new GenericValue(GenericValueKind.DataPoint);
			// Only members that the DataPoint copy sets are carried over; anything else on the
			// source stays at its default in the new GenericValue.
			dataObject.CopyTo(genericValueObject);
			return genericValueObject;	
		}

		/// <summary>
		/// Converts an IEdgeEvents to a GenericValue
		/// </summary>
		public static IGenericValue ToGenericValue(this IEdgeEvent dataObject)
		{
			// if the object is already a GenericValue --> return it
			if (dataObject == null)
			{
				return null;
			}

			// Same pass-through as for data points: an edge event that already is a GenericValue
			// is returned without a copy.
			var genericValue = dataObject as IGenericValue;
			if (genericValue != null) 
			{
				return genericValue;
			}
            
			// copy the members to a newly created GenericValue object
			GenericValue genericValueObject = new GenericValue(GenericValueKind.EdgeEvent);
			// The edge event copy carries no IsDeleted or QueryResultFlags, so these keep their
			// defaults here.
			dataObject.CopyTo(genericValueObject);
			return genericValueObject;			
		}

		/// <summary>
		/// Converts an IDataRange to a GenericValue
		/// </summary>
		public static IGenericValue ToGenericValue(this IDataRange dataObject)
		{
			// if the object is already a GenericValue --> return it
			if (dataObject == null)
			{
				return null;
			}

			var genericValue = dataObject as IGenericValue;
			if (genericValue != null) 
			{
				return genericValue;
			}
            
			// copy the members to a newly created GenericValue object
			GenericValue genericValueObject = new GenericValue(GenericValueKind.DataRange);
			// The kind given above tells a consumer which of the three copy sets filled this
			// object.
			dataObject.CopyTo(genericValueObject);
			return genericValueObject;			
		}
	}
}
