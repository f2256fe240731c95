/*
 * Frequency entry control offering Hz, kHz, MHz and GHz suffixes, each a thousand times the
 * previous multiplier.
 */
using System.Windows.Forms;

namespace SignalStudio.Forms
{
    public class FrequencyNumericControl : NumericControlBase
    {
        public FrequencyNumericControl()
        {
            m_suffixes = new Suffix[4] { 
                new Suffix( "Hz", 1M ),
                new Suffix( "kHz", 1e3M ),
                new Suffix( "MHz", 1e6M ),
                new Suffix( "GHz", 1e9M )
            };
        }
    }
}
