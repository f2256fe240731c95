using System.Windows.Forms;

namespace SignalStudio.Forms.Components
{
    public class AbsolutePowerNumericControl : NumericControlBase
    {
        public AbsolutePowerNumericControl()
        {
            // Absolute power in dBm, stored as entered.
            m_suffixes = new Suffix[1] { 
                new Suffix( "dBm", 1M )
            };
        }
    }
}
