/*
 * Frequency control that clears m_preserveSuffix, sets m_precision from the value's magnitude, and
 * spaces formatted digits in threes.
 */
using System;
using System.Windows.Forms;

namespace SignalStudio.Forms
{
    public class SGFrequencyNumericControl : FrequencyNumericControl
    {
        public SGFrequencyNumericControl()
        {
			m_preserveSuffix = false;
        }

        protected override void ValueChanging(decimal val) {
            if( val == 0 ) return;
			int exp  = (int)Math.Log10((double)val);
			// For example, 1500 gives exp 3 and precision 6, while 500 gives precision 3.
			m_precision = 3 + exp/3*3;
        }

		protected override string FormatValue(decimal val, string format) {
			string s = val.ToString(format);
 			// insert spaces after every three digits
			for(int i=s.Length-3; i>4; i-=3) {
				s = s.Insert(i, " ");
			}

			return s;
		}
    }
}
