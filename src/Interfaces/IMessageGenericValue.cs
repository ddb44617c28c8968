/*
 * Declares IMessageGenericValue, an IGenericValue that adds no members of its own.
 */
namespace Siemens.ProcessHistorian.Common.Data.Interfaces
{
	public interface IMessageGenericValue : IGenericValue
	{
	}
}
