using System.ComponentModel;
using System.Windows.Forms;

using SignalStudio;
using SignalStudio.Component.Engine;
using SignalStudio.Forms;
using SignalStudio.UI;



namespace SignalStudio.Component {
	/// <summary>
	/// This class created a common parent to all UI classes on the system.  By using
	/// this parent we can process all the system UI functions in a polymorphic
	/// fashion.  Real signal processing UI elements should all derive not from this
	/// class, but ar more child class.
	/// 
	/// The main member function is CreateMenuTreeNodes.  Implement this method the indicates
	/// the form to be created whenthe node is clicked and creates the form.
	/// </summary>
	public abstract class baseNodeModel : baseComponent {

		protected UserControl m_form = null;
		/// <summary>
		/// Each derived node returns the tree nodes it shows in the browser tree, and creates the
		/// form those nodes open.
		/// </summary>
		public abstract TreeNode[] CreateMenuTreeNodes();


        /// <summary>
		/// Returns the UI Form for this object.
		/// </summary>
		public UserControl UiForm
		{
			get
			{
				return m_form;
			}
		}


		/// <summary>
		/// The default Implementation here simply calles Refresh on its user interface
		/// overriding methods can do more than this, but this class at least will be
		/// represent on the browseer tree.
		/// </summary>
		public virtual void UpdateDisplay(){
			// Throws if m_form was never created; a derived class must assign it before a refresh
			// or Dispose.
			m_form.Refresh();
		}

		/// <summary>
		/// This method will be called for each node which getes 'checked'/'CheckBox'd
		/// before the generation process is called.  If its needed it should be
		/// overridden.
		/// </summary>
		public virtual void PrepareUpdate(){
		}

		/// <summary>
		/// This method will be called after the generation process is called.  If
		/// its needed it should be overridden.
		/// </summary>
		public virtual void SettleUpdate(){
		}

		/// <summary>
		/// This method is called from the baseProject Manager when the program is
		/// finished and is shutting down.  It should be overridden with any diposals
		/// specific to the inheriting class.
		/// </summary>
		public virtual void Dispose(){
			// Disposes only the form; derived classes dispose anything else they own and should
			// call this too.
			m_form.Dispose();
		}
	}
}
