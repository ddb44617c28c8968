/*
 * Declares the VersionNumbers enumeration, which contains no named numbers.
 */
namespace Siemens.ProcessHistorian.Common.Data.Enumerations
{
    public enum VersionNumbers
    {
    }
}
