/*
 * Numeric control whose suffix list holds one entry: Suffix("Deg", 1).
 */
using System.Windows.Forms;

namespace SignalStudio.Forms
{
	public class DegreeNumericControl : NumericControlBase
	{
		public DegreeNumericControl() : base()
		{
			m_suffixes = new Suffix[]
						{
							new Suffix("Deg"	, 1)
						};
		}
	}
}
