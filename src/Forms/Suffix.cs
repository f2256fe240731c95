/*
 * Unit label paired with its decimal multiplier, both fixed at construction.
 */
namespace SignalStudio.Forms {
    class Suffix {
        public Suffix (string text, decimal multiplier) {
            this.text = text;
            this.multiplier = multiplier;
        }

        /// <summary>
        /// Returning the label lets a Suffix display as its text when shown as an object.
        /// </summary>
        public override string ToString () {
            return Text;
        }

        public string Text {
            get { return text;}
        }

        public decimal Multiplier {
            get { return multiplier;}
        }

        string text;
        decimal multiplier;
    }
}
