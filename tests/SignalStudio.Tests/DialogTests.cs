using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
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
		/// Shows the dialog modally and acts on it once it is up, as a person would. A failure
		/// closes the dialog and is thrown again here.
		/// </summary>
		internal static DialogResult Run(Form form, Action act)
		{
			// Set on the dialog's thread by the queued action and read only after ShowDialog
			// returns.
			ExceptionDispatchInfo failure = null;
			// BeginInvoke runs act after Shown has been handled, inside ShowDialog's message loop,
			// so the dialog is fully up. Any exception, including an assert failure, is captured
			// and the dialog is closed, so ShowDialog returns instead of waiting for a person.
			form.Shown += (s, e) => form.BeginInvoke(new Action(() =>
			{
				try { act(); }
				catch (Exception ex) { failure = ExceptionDispatchInfo.Capture(ex); form.Close(); }
			}));
			DialogResult result = form.ShowDialog();
			// ExceptionDispatchInfo rethrows with the original stack trace, so the test reports
			// the failing line inside act.
			if (failure != null) failure.Throw();
			return result;
		}

		internal static T Find<T>(Control root, string name) where T : Control
		{
			// Searches every nested control; Single throws when the name is missing or appears
			// more than once.
			return (T)root.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// Once started, closes the next "Error" box over owner, then stops.
		/// </summary>
		private static Timer ErrorBoxCloser(Form owner)
		{
			// A WinForms timer ticks on the UI thread, so it keeps running every 200 ms while a
			// click is blocked in a modal message box.
			Timer dismiss = new Timer();
			dismiss.Interval = 200;
			dismiss.Tick += (s, e) =>
			{
				// Any open form other than owner whose title is Error counts. The timer stops
				// before closing the box, so later ticks leave a second box alone.
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != owner && f.Text == "Error");
				if (box != null) { dismiss.Stop(); box.Close(); }
			};
			return dismiss;
		}

		[Fact]
		public void ValueEntryTakesTypedValueOnOkAndKeepsItOnCancel()
		{
			FrequencyNumericControl freq = new FrequencyNumericControl();
			freq.Value = 1000;
			using (ValueEntryForm form = new ValueEntryForm())
			{
				form.NumericControlBox = freq;
				// The typed text is expected to be read together with its unit, so 2.5 kHz gives
				// 2500 after OK.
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
			// Cancel leaves the value at 1000 even though 5 kHz was typed.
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
				// This dialog's OK button is expected to return Yes rather than OK.
				Assert.Equal(DialogResult.Yes, Run(form, () => Find<Button>(form, "m_OK_Button").PerformClick()));
			}
			// Escape cancels rather than recalculates.
			MethodInfo dialogKey = typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance);
			using (GenrationConfirmForm form = new GenrationConfirmForm())
			{
				// ProcessDialogKey is protected, so reflection calls it to press Escape without a
				// real key event.
				Assert.Equal(DialogResult.Cancel, Run(form, () => dialogKey.Invoke(form, new object[] { Keys.Escape })));
			}
		}

		private static void Choose(DataSourceEditorControl editor, string type)
		{
			// The type buttons share the name radioButton1, so the wanted one is picked by its
			// text.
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
			// A PN15 source is expected to hold 2^15 − 1 = 32767 bits.
			Assert.Equal(32767, pn15.DataBit.Length);

			DataSource user = new DataSource();
			using (DataSourceEditorControl editor = new DataSourceEditorControl(user))
			{
				Assert.Equal(DialogResult.OK, Run(editor, () =>
				{
					Choose(editor, "USER");
					// Spaces, the comma and the x are expected to be dropped, leaving only the 0
					// and 1 characters, 10110.
					Find<RichTextBox>(editor, "m_USER_DATE_EDIT_TextBox").Text = "1 0 1 1, x0";
					Find<Button>(editor, "m_ok_Button").PerformClick();
				}));
			}
			Assert.Equal(DataSource.Type.USER, user.Value);
			Assert.Equal("10110", user.DataBit.ToString());

			DataSource empty = new DataSource(DataSource.Type.F1010);
			using (DataSourceEditorControl editor = new DataSourceEditorControl(empty))
			{
				// Created before Run but started just before the click, so it dismisses only the
				// error box that OK raises.
				Timer dismiss = ErrorBoxCloser(editor);
				Assert.Equal(DialogResult.Cancel, Run(editor, () =>
				{
					Choose(editor, "USER");
					dismiss.Start();
					Find<Button>(editor, "m_ok_Button").PerformClick();
					// With USER chosen and no bits typed, OK shows the error box and the editor
					// stays open; Cancel then closes it.
					Assert.True(editor.Visible);
					Find<Button>(editor, "m_Cancel_Button").PerformClick();
				}));
			}
			// Cancel leaves the source at the type it had before.
			Assert.Equal(DataSource.Type.F1010, empty.Value);
		}

		private static IEnumerable<Control> All(Control root)
		{
			// Yields controls depth-first, each parent before its children, at every level of
			// nesting.
			foreach (Control c in root.Controls)
			{
				yield return c;
				foreach (Control d in All(c)) yield return d;
			}
		}

		/// <summary>
		/// Answers the next file dialog that opens over owner: the file type, the name, then the button.
		/// </summary>
		private static void AnswerFileDialog(Form owner, string path, int filterIndex, string button)
		{
			Timer answer = new Timer();
			answer.Interval = 100;
			answer.Tick += (s, e) =>
			{
				// Any visible form other than owner is taken as the file dialog; until one
				// appears, the tick does nothing.
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != owner && f.Visible);
				if (dialog == null) return;
				answer.Stop();
				try
				{
					// The file-type box is picked out as the combo with four items, and the name
					// box as the other editable combo; filterIndex counts from 1, hence the minus
					// one.
					ComboBox types = All(dialog).OfType<ComboBox>().First(c => c.Items.Count == 4);
					types.SelectedIndex = filterIndex - 1;
					All(dialog).OfType<ComboBox>().First(c => c != types && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
					All(dialog).OfType<Button>().First(b => b.Text == button).PerformClick();
				}
				catch (Exception)
				{
					// If the controls can't be found or set, the dialog is closed, so the click
					// that opened it returns and the test fails on its asserts instead of hanging.
					dialog.Close();
				}
			};
			answer.Start();
		}

		[Fact]
		public void DataSourceEditorExportsImportsInsertsAndClears()
		{
			// A fresh directory under the temp path keeps the exported files apart from other
			// runs; it is deleted at the end.
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			DataSource source = new DataSource(DataSource.Type.USER);
			source.UserBitData = new DataBitArray("1011001110");
			using (DataSourceEditorControl editor = new DataSourceEditorControl(source))
			{
				RichTextBox bits = Find<RichTextBox>(editor, "m_USER_DATE_EDIT_TextBox");
				// The dialog answer is armed before the click, because the click blocks until its
				// file dialog closes.
				Action<string, string, int, string> file = (buttonName, name, filterIndex, dialogButton) =>
				{
					AnswerFileDialog(editor, Path.Combine(dir, name), filterIndex, dialogButton);
					Find<Button>(editor, buttonName).PerformClick();
				};
				Run(editor, () =>
				{
					file("m_Export_Button", "bits.txt", 1, "Save");
					file("m_Export_Button", "bits.hex.txt", 2, "Save");
					// The exports use file types 1, 2 and 4, and the imports later read each one
					// back with the same index.
					file("m_Export_Button", "bits.bin", 4, "Save");
					// A file can't be written under a file: the failure is shown.
					Timer failure = ErrorBoxCloser(editor);
					failure.Start();
					// bits.bin already exists as a file, so a path beneath it can't be created and
					// this export has to fail.
					file("m_Export_Button", Path.Combine("bits.bin", "bits.txt"), 1, "Save");
					// The timer disables itself only after closing a box, so a stopped timer shows
					// the failure was reported.
					Assert.False(failure.Enabled);
					Find<Button>(editor, "m_Clear_Button").PerformClick();
					Assert.Equal("", bits.Text);
					file("m_Import_Button", "bits.txt", 1, "Open");
					Assert.Equal("1011001110", bits.Text);
					file("m_Import_Button", "bits.hex.txt", 2, "Open");
					// The ten bits 1011001110, padded with six zeros to fill two bytes, give
					// 10110011 10000000, which is B3 80, the content checked in the exported files
					// below.
					Assert.Equal("1011001110000000", bits.Text);
					bits.Text = "";
					file("m_Import_Button", "bits.bin", 4, "Open");
					Assert.Equal("1011001110000000", bits.Text);
					bits.Text = "";
					Find<Button>(editor, "m_InsertPN9_Button").PerformClick();
					// PN9 is inserted into the emptied box, and OK stores it into source, checked
					// below against source.PN9.
					Find<Button>(editor, "m_ok_Button").PerformClick();
				});
			}
			Assert.Equal("B3 80\n", File.ReadAllText(Path.Combine(dir, "bits.hex.txt")));
			Assert.Equal(new byte[] { 0xB3, 0x80 }, File.ReadAllBytes(Path.Combine(dir, "bits.bin")));
			Assert.Equal(source.PN9, source.DataBit.ToString());
			Directory.Delete(dir, true);
		}

		private class EditorService : IServiceProvider, IWindowsFormsEditorService
		{
			/// <summary>
			/// Returns itself only for the editor service, so the type editor gets this object as
			/// its dialog host.
			/// </summary>
			public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
			public DialogResult ShowDialog(Form dialog)
			{
				// Stands in for a property grid's host: it drives the editor dialog to choose PN9
				// and press OK.
				return Run(dialog, () => { Choose((DataSourceEditorControl)dialog, "PN9"); Find<Button>(dialog, "m_ok_Button").PerformClick(); });
			}
			public void DropDownControl(Control control) { }
			public void CloseDropDown() { }
		}

		[Fact]
		public void DataSourceEditorReturnsANewSourceOfTheChosenType()
		{
			DataSource old = new DataSource(DataSource.Type.F0011);
			// EditValue is expected to show its dialog through the provider's service and return a
			// new object rather than change old.
			DataSource edited = (DataSource)new DataSourceEditor().EditValue(null, new EditorService(), old);
			Assert.NotSame(old, edited);
			Assert.Equal(DataSource.Type.PN9, edited.Value);
			Assert.Equal("PN9", edited.SCPI);
			// The Modal edit style means a property grid offers a button that opens the dialog.
			Assert.Equal(UITypeEditorEditStyle.Modal, new DataSourceEditor().GetEditStyle(null));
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
			table.Columns.Add("Alert", typeof(bool));
			table.Columns.Add("Kind", typeof(string));
			table.Columns.Add("Mode", typeof(string));
			table.Rows.Add(0, true, "Modes", "Off");
			// Row 1 has no Source value and Alert set to false, for the empty-cell case below.
			table.Rows.Add(DBNull.Value, false, "Modes", "Off");
			DataSet set = new DataSet();
			set.Tables.Add(table);

			using (Form form = new Form())
			{
				MyDataGrid grid = new MyDataGrid();
				grid.Dock = DockStyle.Fill;
				DataGridTableStyle style = new DataGridTableStyle();
				style.MappingName = "Markers";
				// The combo lists the choices by Name and writes the matching Id into the Source
				// column.
				DataGridComboBoxColumns column = new DataGridComboBoxColumns(choices, "Name", "Id");
				column.MappingName = "Source";
				// Alert drives the highlight: row 0 has it set, so its combo is expected to be
				// red.
				column.EmphasizedCtrlMappingName = "Alert";
				style.GridColumnStyles.Add(column);
				// A single list named Modes; each row's Kind column picks, by name, the list its
				// Mode cell offers.
				DataGridMultiComboBoxColumns modes = new DataGridMultiComboBoxColumns(new[] { new EnumulateElements("Modes", new[] { "Off", "On" }) }, "name", "name");
				modes.MappingName = "Mode";
				modes.TableMappingName = "Kind";
				style.GridColumnStyles.Add(modes);
				grid.TableStyles.Add(style);
				form.Controls.Add(grid);
				grid.SetDataBinding(set, "Markers");
				// The form is shown without ShowDialog, and DoEvents lets it create its handles
				// and lay out before cells are selected.
				form.Show();
				Application.DoEvents();

				grid.CurrentCell = new DataGridCell(0, 0);
				Application.DoEvents();
				// Entering a combo cell is expected to host exactly one ComboBox inside the grid.
				ComboBox combo = grid.Controls.OfType<ComboBox>().Single();
				Assert.True(combo.Visible);
				Assert.Equal(Color.Red, combo.BackColor);
				combo.SelectedIndex = 2;
				// Index 2 is Marker 2, so its Id, 2, lands in row 0's Source.
				Assert.Equal(2, table.Rows[0]["Source"]);
				// Entering an empty cell writes nothing into it.
				grid.CurrentCell = new DataGridCell(1, 0);
				Application.DoEvents();
				Assert.Equal(DBNull.Value, table.Rows[1]["Source"]);

				// The row's Kind names the list that its Mode cell offers.
				grid.CurrentCell = new DataGridCell(0, 1);
				Application.DoEvents();
				// The Mode column's combo is a second control, told apart from the Source combo by
				// reference.
				ComboBox mode = grid.Controls.OfType<ComboBox>().Single(c => c != combo);
				Assert.True(mode.Visible);
				mode.SelectedIndex = 1;
				Assert.Equal("On", table.Rows[0]["Mode"]);
				form.Close();
			}
		}
	}
}
