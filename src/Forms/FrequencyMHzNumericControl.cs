/*
 * Frequency entry control whose only unit suffix is MHz, scaling by one million.
 */
using System.Windows.Forms;

namespace SignalStudio.Forms
{
    public class FrequencyMHzNumericControl : NumericControlBase
    {
        public FrequencyMHzNumericControl()
        {
            m_suffixes = new Suffix[1] { 
                new Suffix( "MHz", 1e6M )
            };
        }
    }
}
