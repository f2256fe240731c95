/*
 * Numeric entry control adding nothing to NumericControlBase; it sets no suffixes.
 */
using System.Windows.Forms;

namespace SignalStudio.Forms {
    public class NumericControl : NumericControlBase {
    }
}
