using System;
using System.Globalization;
using System.Windows.Forms;

namespace SignalStudio.Forms
{
	/// <summary>
	/// A text box for a number with units. Value is shown in the best-fitting unit of m_suffixes
	/// with Precision decimals; typed text, with or without a unit, is taken into Value by
	/// ValidateText. A number typed without a unit is read in the unit shown.
	/// </summary>
	public class NumericControlBase : TextBox
	{
		internal Suffix[] m_suffixes = new Suffix[0];
		protected int m_precision = 3;
		// Keeps the unit the user typed instead of choosing the best-fitting one.
		protected bool m_preserveSuffix = true;

		private decimal m_value = 0;
		private Suffix m_typedSuffix = null;

		public decimal Value
		{
			get { return m_value; }
			set
			{
				m_value = value;
				UpdateText();
			}
		}

		public int Precision
		{
			get { return m_precision; }
			set
			{
				m_precision = value;
				UpdateText();
			}
		}

		/// <summary>
		/// Called with the new value before it is formatted.
		/// </summary>
		protected virtual void ValueChanging(decimal val)
		{
		}

		protected virtual string FormatValue(decimal val, string format)
		{
			return val.ToString(format);
		}

		/// <summary>
		/// Takes the typed text into Value; text that is no number is replaced by Value's text.
		/// </summary>
		public void ValidateText()
		{
			string text = Text.Trim();
			Suffix suffix = FindSuffix(text, StringComparison.Ordinal) ?? FindSuffix(text, StringComparison.OrdinalIgnoreCase);
			if (suffix != null)
			{
				text = text.Substring(0, text.Length - suffix.Text.Length).Trim();
			}
			decimal number;
			if (!Decimal.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
			{
				UpdateText();
				return;
			}
			if (suffix != null && m_preserveSuffix)
			{
				m_typedSuffix = suffix;
			}
			if (suffix == null)
			{
				suffix = ShownSuffix();
			}
			Value = suffix == null ? number : number * suffix.Multiplier;
		}

		private Suffix FindSuffix(string text, StringComparison comparison)
		{
			Suffix found = null;
			foreach (Suffix suffix in m_suffixes)
			{
				if (text.EndsWith(suffix.Text, comparison) && (found == null || suffix.Text.Length > found.Text.Length))
				{
					found = suffix;
				}
			}
			return found;
		}

		/// <summary>
		/// The typed unit when it is kept, else the largest unit not above the value, else the
		/// smallest; null when the control has no units.
		/// </summary>
		private Suffix ShownSuffix()
		{
			if (m_preserveSuffix && m_typedSuffix != null)
			{
				return m_typedSuffix;
			}
			decimal size = Math.Abs(m_value);
			Suffix best = null;
			foreach (Suffix suffix in m_suffixes)
			{
				if (suffix.Multiplier <= size && (best == null || suffix.Multiplier > best.Multiplier))
				{
					best = suffix;
				}
			}
			if (best == null)
			{
				foreach (Suffix suffix in m_suffixes)
				{
					if (best == null || suffix.Multiplier < best.Multiplier)
					{
						best = suffix;
					}
				}
			}
			return best;
		}

		private void UpdateText()
		{
			ValueChanging(m_value);
			Suffix suffix = ShownSuffix();
			string format = "F" + m_precision;
			Text = suffix == null ? FormatValue(m_value, format) : FormatValue(m_value / suffix.Multiplier, format) + " " + suffix.Text;
		}
	}
}
