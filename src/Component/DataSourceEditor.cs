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
			return UITypeEditorEditStyle.DropDown;
		}


		/// <summary>
		/// Shows the selector as a drop-down and returns a new DataSource built from the edited
		/// value, so the property grid sees a different object and commits it.
		/// </summary>
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Any value other than exactly a DataSource is returned unchanged.
			if (value.GetType() != typeof(DataSource))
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
