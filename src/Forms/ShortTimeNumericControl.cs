/*
 * Short time entry control with suffixes from picoseconds to seconds; each multiplier is one unit
 * in seconds, so ns is 1e-9.
 */
using System.Windows.Forms;

namespace SignalStudio.Forms
{
    public class ShortTimeNumericControl : NumericControlBase
    {
        public ShortTimeNumericControl()
        {
            m_suffixes = new Suffix[5] { 
                new Suffix( "ps", 1e-12M ),
                new Suffix( "ns", 1e-9M ),
                new Suffix( "us", 1e-6M ),
                new Suffix( "ms", 1e-3M ),
                new Suffix( "s",  1M )
            };
        }
    }
}
