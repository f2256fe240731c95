/*
 * Runs the main window and its controls in-process under xUnit. The first test shows the form,
 * checks the status bar, the title and that the splash window has gone, and then sends service
 * requests from a component. The second toggles the side window through the first menu item. The
 * third sets and types values into the numeric controls and reads back the formatted text.
 */
using System.Linq;
using System.Windows.Forms;
using SignalStudio.Component;
using SignalStudio.Forms;
using SignalStudio.UI;
using Xunit;

namespace SignalStudio.Tests
{
	public class StartTests
	{
		/// <summary>
		/// Exposes the base component's CallServiceRequest so the test can send requests as a
		/// component would, with the open main form expected to answer them.
		/// </summary>
		private class Requester : baseComponent
		{
			public void Ask(string cmd, string argS, int argI) { CallServiceRequest(cmd, argS, argI); }
		}

		[Fact]
		public void StartFillsTheMainWindowAndServesStatusRequests()
		{
			using (MainForm form = new MainForm(new MainApp()))
			{
				form.Show();
				// Processes pending window messages so that the work started by Show has run
				// before the controls are inspected.
				Application.DoEvents();
				StatusBar bar = form.Controls.OfType<StatusBar>().Single();
				ProgressBar progress = form.Controls.OfType<ProgressBar>().Single();

				Assert.Equal(6, bar.Panels.Count);
				Assert.EndsWith(" " + new RadioFormat().name, form.Text);
				Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is SplashWindows);

				Requester requester = new Requester();
				// INIT sets the progress maximum to 10 and UPDATE sets its value to 4. The message
				// request writes to the fifth status panel (index 4).
				requester.Ask("PROGRESS_BAR", "INIT", 10);
				requester.Ask("PROGRESS_BAR", "UPDATE", 4);
				requester.Ask("STATUSBAR_UPDATE_MESSAGE", "Downloading", 0);
				Assert.Equal(10, progress.Maximum);
				Assert.Equal(4, progress.Value);
				Assert.Equal("Downloading", bar.Panels[4].Text);
				form.Close();
			}
		}

		[Fact]
		public void ParameterStatusWindowShowsBesideAndAgainAfterClosing()
		{
			using (MainForm form = new MainForm(new MainApp()))
			{
				form.Show();
				MenuItem item = form.Menu.MenuItems[0].MenuItems[0];
				Assert.Equal("Parameter Status", item.Text);

				item.PerformClick();
				CheckParamsForm side = form.checkParamsForm;
				Assert.True(side.Visible);
				Assert.True(item.Checked);
				// The side window is placed against the main form's right edge and aligned with
				// its top.
				Assert.Equal(form.Right, side.Left);
				Assert.Equal(form.Top, side.Top);

				// Closing the side window directly clears the form's reference and unchecks the
				// menu item. Clicking again makes a new window, and clicking while it is open
				// closes it.
				side.Close();
				Assert.Null(form.checkParamsForm);
				Assert.False(item.Checked);

				item.PerformClick();
				Assert.NotSame(side, form.checkParamsForm);
				Assert.True(form.checkParamsForm.Visible);
				item.PerformClick();
				Assert.Null(form.checkParamsForm);
				form.Close();
			}
		}

		[Fact]
		public void NumericControlsChooseUnitsAndParseTypedText()
		{
			FrequencyNumericControl freq = new FrequencyNumericControl();
			// With the default three decimals, 2500000 shows as 2.500 MHz and 0.5 shows as 0.500
			// Hz. After Precision is set to 1, 999 shows as 999.0 Hz.
			freq.Value = 2500000;
			Assert.Equal("2.500 MHz", freq.Text);
			freq.Value = 0.5m;
			Assert.Equal("0.500 Hz", freq.Text);
			freq.Precision = 1;
			freq.Value = 999;
			Assert.Equal("999.0 Hz", freq.Text);

			freq.Text = "2.5 kHz";
			freq.ValidateText();
			Assert.Equal(2500m, freq.Value);
			// The typed unit is kept, and a bare number is read in the unit shown.
			freq.Text = "12";
			freq.ValidateText();
			Assert.Equal(12000m, freq.Value);
			Assert.Equal("12.0 kHz", freq.Text);
			// Text that cannot be parsed leaves the value at 12000 and restores the previous text.
			freq.Text = "twelve";
			freq.ValidateText();
			Assert.Equal(12000m, freq.Value);
			Assert.Equal("12.0 kHz", freq.Text);

			// The signal generator's frequency: best unit, mHz resolution in groups of three.
			SGFrequencyNumericControl sg = new SGFrequencyNumericControl();
			sg.Text = "2500 kHz";
			sg.ValidateText();
			Assert.Equal(2500000m, sg.Value);
			Assert.Equal("2.500 000 000 MHz", sg.Text);
		}
	}
}
