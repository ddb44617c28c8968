using System;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;

namespace Siemens.ProcessHistorian.Common.Data.Interfaces
{
	/// <summary>
	/// A value together with its DataType tag.
	/// </summary>
	public interface IAnyType : IEquatable<IAnyType>
	{
		DataType ValueType { get; }

		TReq GetValue<TReq>();

		bool TryGetValue<TReq>(out TReq value);

		object GetValueAsObject();
	}
}
