using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using SignalStudio.Component;

namespace SignalStudio.Component
{
	public class DataSourceEditor : System.Drawing.Design.UITypeEditor
	{
		public DataSourceEditor()
			: base()
		{
		}
// UITypeEditor implementation


		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}


		/// <summary>
		/// Shows the selector as a modal dialog and returns a new DataSource built from the edited
		/// value, so the property grid sees a different object and commits it.
		/// </summary>
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Any value other than exactly a DataSource, null included, is returned unchanged.
			if (value == null || value.GetType() != typeof(DataSource))
				return value;

			IWindowsFormsEditorService wfes =
			 (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			if (wfes != null)
			{
				DataSourceEditorControl selector = new DataSourceEditorControl((DataSource)value);
				wfes.ShowDialog(selector);
				DataSource newValue = new DataSource(((DataSource)value).Value);
				// The new instance shares the user bit array with the edited one rather than
				// copying it.
				newValue.UserBitData = ((DataSource)value).UserBitData;
				return newValue;
			}
			else
			{
				return value;
			}
		}


		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return false;
		}
	}
}
