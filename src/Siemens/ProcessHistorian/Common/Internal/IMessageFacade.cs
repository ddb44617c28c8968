/*
 * Declares IMessageFacade as an interface without members.
 */
namespace Siemens.ProcessHistorian.Common.Internal
{
    public interface IMessageFacade
    {
    }
}
