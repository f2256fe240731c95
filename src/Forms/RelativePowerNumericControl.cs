/*
 * Relative power entry control with a single dB suffix of multiplier 1, so values stay unscaled.
 */
using System.Windows.Forms;

namespace SignalStudio.Forms
{
    public class RelativePowerNumericControl : NumericControlBase
    {
        public RelativePowerNumericControl()
        {
            m_suffixes = new Suffix[1] { 
                new Suffix( "dB", 1M )
            };
        }
    }
}
