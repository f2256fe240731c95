/*
 * Percentage entry control with one % suffix of multiplier 1, leaving values unscaled.
 */
using System.Windows.Forms;

namespace SignalStudio.Forms
{
    public class PercentNumericControl : NumericControlBase
    {
        public PercentNumericControl()
        {
            m_suffixes = new Suffix[1] { 
                new Suffix( "%", 1M )
            };
        }
    }
}
