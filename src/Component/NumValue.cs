/*
 * Holds a decimal setting with optional limits, step snapping and a fixed number of decimals for
 * text output. The int, long and double properties all convert to and from the one decimal value,
 * so every write goes through the Value setter's clamp and snap. Max, Min and Step must be set
 * before Value, as the constructors do, because the setter reads them at write time and changing
 * them later does not revisit the stored value. Text enters through SCPI or TEXT and leaves
 * through ToString.
 */
using System;
using SignalStudio.IO;
using System.Globalization;

namespace SignalStudio.Component
{
    /// <summary>
    /// Summary description for NumValue.
    /// </summary>
    public class NumValue : baseComponent
    {
        protected Decimal m_value;
        /// <summary>
        /// Each constructor and the Value setter keep this equal to m_value, so the SCPI fallback
        /// reapplies the current value and leaves it unchanged.
        /// </summary>
        protected Decimal m_default;

        bool m_rangeCheck;
        bool m_stepCheck;

        protected Decimal m_minLimit;
        protected Decimal m_maxLimit;
        protected Decimal m_step;
        protected int m_fraction;	// 小数点以下の桁数

        /// <summary>
        /// Min, Max and Fraction stay zero here. With checks off, Value accepts any decimal, and
        /// ToString prints no decimals.
        /// </summary>
        public NumValue()
        {
            m_step		= 1;
            m_rangeCheck	= false;
            m_stepCheck	= false;
            m_value		= 0;
            m_default	= m_value;
        }

        public NumValue(Decimal Value, Decimal max, Decimal min, Decimal step, int fraction, bool rangeCheck, bool stepCheck)
        {
            Max = max;
            Min = min;
            Step = step;
            // RangeCheck is assigned before StepCheck so that a true stepCheck turns range
            // checking back on. Swapping these two lines would let a false rangeCheck win.
            Fraction = fraction;
            RangeCheck = rangeCheck;
            StepCheck = stepCheck;

            // The initial value passes through the setter, so it is clamped and snapped. Any
            // result other than zero also assigns ValueChanged true.
            this.Value = Value;
            m_default = m_value;
        }

        public NumValue(int Value, int max, int min, int step, int fraction, bool rangeCheck, bool stepCheck)
        {
            intMax = max;
            intMin = min;
            intStep = step;
            Fraction = fraction;
            RangeCheck = rangeCheck;
            StepCheck = stepCheck;

            intValue = Value;
            m_default = m_value;
        }

        public NumValue(double Value, double max, double min, double step, int fraction, bool rangeCheck, bool stepCheck)
        {
            doubleMax = max;
            doubleMin = min;
            doubleStep = step;
            Fraction = fraction;
            RangeCheck = rangeCheck;
            StepCheck = stepCheck;

            doubleValue = Value;
            m_default = m_value;
        }

        public bool RangeCheck
        {
            get { return m_rangeCheck; }
            set { m_rangeCheck = value; }
        }
        public bool StepCheck
        {
            get { return m_stepCheck; }
            set
            {
                m_stepCheck = value;
                // Snapping is coded inside the range branch of the Value setter, so step checking
                // needs range checking on.
                if (m_stepCheck){ m_rangeCheck = true; }
            }
        }

        public Decimal Value
        { 
            get { return m_value; }
            set 
            {
                Decimal rl = value;				// 四捨五入した値が入ります

                if (m_rangeCheck)
                {
                    if(rl > m_maxLimit) {rl = m_maxLimit;}
                    if(rl < m_minLimit) {rl = m_minLimit;}

                    if (m_stepCheck)
                    {
                        // Rounds to the nearest whole number of steps above Min. Example: Min 0,
                        // Step 0.001, input 0.2237 gives 224 steps, so 0.224. A zero Step throws a
                        // division error here.
                        Decimal sl = Decimal.Round((rl - m_minLimit) / m_step, MidpointRounding.AwayFromZero);
                        rl = (sl * m_step) + m_minLimit;
                    }
                }

                // An unchanged result assigns nothing, and ValueChanged stays as it was.
                if (m_value != rl)
                {
                    ValueChanged = true;
                    m_value = rl;
                    m_default = m_value;
                }

            }

        }

        public int intValue
        { 
            // The cast truncates toward zero and throws OverflowException outside the int range.
            // For example, 3.7 reads as 3, while ToInt below rounds it to 4.
            get { return (int)Value; }
            set { Value = Convert.ToDecimal(value); }
        }

        public long longValue
        { 
            get { return (long)Value; }
            set { Value = Convert.ToDecimal(value); }
        }

        public double doubleValue
        { 
            get { return Convert.ToDouble(Value); }
            set { Value = Convert.ToDecimal(value); }
        }

        public Decimal Max
        { 
            get { return m_maxLimit; }
            set { m_maxLimit = value; }
        }

        public int intMax
        { 
            get { return (int)Max; }
            set { Max = Convert.ToDecimal(value); }
        }

        public double doubleMax
        { 
            get { return Convert.ToDouble(Max); }
            set { Max = Convert.ToDecimal(value); }
        }

        public Decimal Min
        { 
            get { return m_minLimit; }
            set { m_minLimit = value; }
        }

        public int intMin
        { 
            get { return (int)Min; }
            set { Min = Convert.ToDecimal(value); }
        }

        public double doubleMin
        { 
            get { return Convert.ToDouble(Min); }
            set { Min = Convert.ToDecimal(value); }
        }

        public Decimal Step
        { 
            get { return m_step; }
            set { m_step = value; }
        }

        public int intStep
        { 
            get { return (int)Step; }
            set { Step = Convert.ToDecimal(value); }
        }

        public double doubleStep
        { 
            get { return Convert.ToDouble(Step); }
            set { Step = Convert.ToDecimal(value); }
        }

        public int Fraction
        { 
            get { return m_fraction; }
            set { m_fraction = value; }
        }

        public string SCPI
        {
                get { return ToString(); }
            // Text that cannot be parsed restores the default instead of throwing; parsing uses
            // the invariant culture, the same "." that ToString writes.
            set { try
                    { Value = Convert.ToDecimal(value, CultureInfo.InvariantCulture); }
                catch (Exception) { Value = m_default; }
                }
        }

        public string TEXT
        {
            get { return SCPI; }
            set { SCPI = value; }
        }

        public override string ToString()
        {
            NumberFormatInfo provider =	new NumberFormatInfo();
            // NumberDecimalDigits sets the digits written by the "F" format, so Fraction 3 turns
            // 0.22 into "0.220". A fresh NumberFormatInfo uses "." as the separator whatever the
            // current culture. A Fraction below 0 or above 99 makes this assignment throw.
            provider.NumberDecimalDigits = m_fraction;

            return m_value.ToString("F", provider);
        }

        public double ToDouble() {return Convert.ToDouble(m_value);}

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer and sends halves to the even one, so 2.5
        /// gives 2 and 3.5 gives 4.
        /// </summary>
        public int	 ToInt() {return Convert.ToInt32(m_value);}

    }	// class NumValue.	
}	// namespace
