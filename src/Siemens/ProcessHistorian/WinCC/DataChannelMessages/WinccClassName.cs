/*
 * An immutable pair of Name and Lcid, set once by the constructor.
 */
namespace Siemens.ProcessHistorian.WinCC.DataChannelMessages
{
    public class WinccClassName
    {
        public WinccClassName(string name, int lcid) {
            Name = name;
            Lcid = lcid;
        }

        public string Name { get; }

        public int Lcid { get; }
    }
}
