using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using SignalStudio.Component;
using SignalStudio.Forms;
using Xunit;

namespace SignalStudio.Tests
{
	public class DialogTests
	{
		/// <summary>
		/// Shows the dialog modally and acts on it once it is up, as a person would.
		/// </summary>
		internal static DialogResult Run(Form form, Action act)
		{
			form.Shown += (s, e) => form.BeginInvoke(act);
			return form.ShowDialog();
		}

		internal static T Find<T>(Control root, string name) where T : Control
		{
			return (T)root.Controls.Find(name, true).Single();
		}

		[Fact]
		public void ValueEntryTakesTypedValueOnOkAndKeepsItOnCancel()
		{
			FrequencyNumericControl freq = new FrequencyNumericControl();
			freq.Value = 1000;
			using (ValueEntryForm form = new ValueEntryForm())
			{
				form.NumericControlBox = freq;
				Assert.Equal(DialogResult.OK, Run(form, () => { freq.Text = "2.5 kHz"; Find<Button>(form, "m_OK_Button").PerformClick(); }));
			}
			Assert.Equal(2500m, freq.Value);

			FrequencyNumericControl other = new FrequencyNumericControl();
			other.Value = 1000;
			using (ValueEntryForm form = new ValueEntryForm())
			{
				form.NumericControlBox = other;
				Assert.Equal(DialogResult.Cancel, Run(form, () => { other.Text = "5 kHz"; Find<Button>(form, "m_Cancel_Button").PerformClick(); }));
			}
			Assert.Equal(1000m, other.Value);
		}

		[Fact]
		public void StringAndListEntryReturnWhatWasChosen()
		{
			using (StringEntryForm form = new StringEntryForm())
			{
				Assert.Equal(DialogResult.OK, Run(form, () => { Find<TextBox>(form, "m_TextBox").Text = "Setup 1"; Find<Button>(form, "m_OK_Button").PerformClick(); }));
				Assert.Equal("Setup 1", form.ReulstString);
			}
			using (ListSelectionForm form = new ListSelectionForm(new[] { "LAN", "GPIB" }))
			{
				Assert.Equal(DialogResult.OK, Run(form, () => { Find<ListBox>(form, "m_ListBox").SelectedIndex = 1; Find<Button>(form, "m_OK_Button").PerformClick(); }));
				Assert.Equal(1, form.SelectedIndex);
			}
			using (GenrationConfirmForm form = new GenrationConfirmForm())
			{
				Assert.Equal(DialogResult.Yes, Run(form, () => Find<Button>(form, "m_OK_Button").PerformClick()));
			}
		}

		private static void Choose(DataSourceEditorControl editor, string type)
		{
			editor.Controls.Find("radioButton1", true).Cast<RadioButton>().Single(b => b.Text == type).Checked = true;
		}

		[Fact]
		public void DataSourceEditorSetsTheChosenTypeAndUserBits()
		{
			DataSource pn15 = new DataSource();
			using (DataSourceEditorControl editor = new DataSourceEditorControl(pn15))
			{
				Assert.Equal(DialogResult.OK, Run(editor, () => { Choose(editor, "PN15"); Find<Button>(editor, "m_ok_Button").PerformClick(); }));
			}
			Assert.Equal(DataSource.Type.PN15, pn15.Value);
			Assert.Equal(32767, pn15.DataBit.Length);

			DataSource user = new DataSource();
			using (DataSourceEditorControl editor = new DataSourceEditorControl(user))
			{
				Assert.Equal(DialogResult.OK, Run(editor, () =>
				{
					Choose(editor, "USER");
					Find<RichTextBox>(editor, "m_USER_DATE_EDIT_TextBox").Text = "1 0 1 1, x0";
					Find<Button>(editor, "m_ok_Button").PerformClick();
				}));
			}
			Assert.Equal(DataSource.Type.USER, user.Value);
			Assert.Equal("10110", user.DataBit.ToString());

			DataSource empty = new DataSource(DataSource.Type.F1010);
			using (DataSourceEditorControl editor = new DataSourceEditorControl(empty))
			{
				Timer dismiss = new Timer();
				dismiss.Interval = 200;
				dismiss.Tick += (s, e) =>
				{
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != editor && f.Text == "Error");
					if (box != null) { dismiss.Stop(); box.Close(); }
				};
				Assert.Equal(DialogResult.Cancel, Run(editor, () =>
				{
					Choose(editor, "USER");
					dismiss.Start();
					Find<Button>(editor, "m_ok_Button").PerformClick();
					Assert.True(editor.Visible);
					Find<Button>(editor, "m_Cancel_Button").PerformClick();
				}));
			}
			Assert.Equal(DataSource.Type.F1010, empty.Value);
		}

		private class EditorService : IServiceProvider, IWindowsFormsEditorService
		{
			public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
			public DialogResult ShowDialog(Form dialog)
			{
				return Run(dialog, () => { Choose((DataSourceEditorControl)dialog, "PN9"); Find<Button>(dialog, "m_ok_Button").PerformClick(); });
			}
			public void DropDownControl(Control control) { }
			public void CloseDropDown() { }
		}

		[Fact]
		public void DataSourceEditorReturnsANewSourceOfTheChosenType()
		{
			DataSource old = new DataSource(DataSource.Type.F0011);
			DataSource edited = (DataSource)new DataSourceEditor().EditValue(null, new EditorService(), old);
			Assert.NotSame(old, edited);
			Assert.Equal(DataSource.Type.PN9, edited.Value);
			Assert.Equal("PN9", edited.SCPI);
		}

		[Fact]
		public void GridCellTakesTheValueChosenInItsComboColumn()
		{
			DataTable choices = new DataTable();
			choices.Columns.Add("Id", typeof(int));
			choices.Columns.Add("Name", typeof(string));
			choices.Rows.Add(0, "Off");
			choices.Rows.Add(1, "Marker 1");
			choices.Rows.Add(2, "Marker 2");
			DataTable table = new DataTable("Markers");
			table.Columns.Add("Source", typeof(int));
			table.Rows.Add(0);

			using (Form form = new Form())
			{
				MyDataGrid grid = new MyDataGrid();
				grid.Dock = DockStyle.Fill;
				DataGridTableStyle style = new DataGridTableStyle();
				style.MappingName = "Markers";
				DataGridComboBoxColumns column = new DataGridComboBoxColumns(choices, "Name", "Id");
				column.MappingName = "Source";
				style.GridColumnStyles.Add(column);
				grid.TableStyles.Add(style);
				form.Controls.Add(grid);
				grid.DataSource = table;
				form.Show();
				Application.DoEvents();

				grid.CurrentCell = new DataGridCell(0, 0);
				Application.DoEvents();
				ComboBox combo = grid.Controls.OfType<ComboBox>().Single();
				Assert.True(combo.Visible);
				combo.SelectedIndex = 2;
				Assert.Equal(2, table.Rows[0]["Source"]);
				form.Close();
			}
		}
	}
}
