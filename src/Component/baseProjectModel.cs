/*
 * Base for project models that hold the project name (default "Untitled", MaxLength 8), a comment
 * (MaxLength 32) and the ESG property settings.
 */
using System.ComponentModel;
using System.Windows.Forms;

using SignalStudio;
using SignalStudio.ESG_C.Model;
using SignalStudio.Component.Elements;


namespace SignalStudio.Component
{
	/// <summary>
	/// 
	/// </summary>
	public abstract class baseProjectModel : baseComponent {
		private StringValue		m_projName;
		private StringValue		m_projComment;
        private EsgProperty     m_esg;

		public baseProjectModel() {
			m_projName = new StringValue("Untitled");
			m_projName.MaxLength = 8;

			m_projComment = new StringValue("");
			m_projComment.MaxLength = 32;

            m_esg = new EsgProperty();
		}



		/// <summary>
		/// Hides the base ValueChanged: it reads true if the name or comment changed and sets both
		/// flags, ignoring the inherited field; calls through a baseComponent reference still reach
		/// the base flag.
		/// </summary>
		public bool ValueChanged {
			get {
				if (m_projName.ValueChanged) return true;
				if (m_projComment.ValueChanged) return true;

				return false;
			}
			set {
				m_projName.ValueChanged = value;
				m_projComment.ValueChanged = value;
			}
		}
		public StringValue ProjectName {
			get {
				return m_projName;
			}
		}
		public StringValue ProjectComment
		{
			get {
				return m_projComment;
			}
		}

        public EsgProperty ESG_C {
            get {
                return m_esg;
            }
        }
    }
}
