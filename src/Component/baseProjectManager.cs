/*
 * Abstract base for a project manager node: subclasses supply validation, SCPI command sets,
 * plots, waveform export, and the model, save/recall and license objects. The base keeps modified
 * and generated flags, the help file name, the application title and an optional parameter-check
 * form. It relays command events from child screens onto the shared static service-request event
 * through OperationHandler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using SignalStudio;
using SignalStudio.UI;
using SignalStudio.Forms;

namespace SignalStudio.Component
{
	/// <summary>
	/// 
	/// </summary>
	public abstract class baseProjectManager : baseNodeModel {
		protected TreeNode[] m_appTree;

		protected bool		m_modified;
		protected bool		m_generated;

		// Usec for context sensitive help
		protected string m_HelpFileName;
		protected string m_ApplicationTitle;

        protected CheckParamsForm m_CheckParamsForm;

		public baseProjectManager() {
			m_HelpFileName = "";
			m_ApplicationTitle = "";
			m_modified = false;
			m_generated = false;
            m_CheckParamsForm = null;
		}

        /// <summary>
        /// By default nothing is generated; subclasses that can generate override this.
        /// </summary>
        public virtual bool Generate() { return false; }

		public abstract bool NeedToSave { get; set; }

		/// <summary>
		/// The default getter is always false and the setter discards its value, so only overrides
		/// take part.
		/// </summary>
		public virtual bool NeedToGenerate {
			get {
				return false;
			}
			set {
			}
		}

		public string HelpFileName {
			get {
				return m_HelpFileName;
			}
		}

		public string ApplicationTitle {
			get {
				return m_ApplicationTitle;
			}
		}


        public CheckParamsForm checkParamsForm {
            get { return m_CheckParamsForm; }
            set { m_CheckParamsForm = value; }
        }

		/// <summary>
		/// 各子画面からEventを受けて、別画面の更新が必要な場合はここに処理を記述する。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OperationHandler(object sender, System.EventArgs e) {
			// An event that is not a CmdEventArgs makes the cast throw, and the handler then
			// returns without doing anything.
			CmdEventArgs ee;
			try{
				ee = (CmdEventArgs)e;
			}catch( Exception ){
				return;
			}
			// The wait cursor shows while the request is relayed; CallServiceRequest raises
			// ServiseRequest only when some handler is attached, passing the command text and both
			// arguments.
			Cursor.Current = Cursors.WaitCursor;
			CallServiceRequest(ee.CmdText, ee.StrArg, ee.IntArg);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Common parameter are Project Name and Comment.
		/// </summary>
		/// <returns></returns>
		public abstract bool CheckParameters(bool IsGenerationProcess) ;


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public abstract ScpiCommands CreateScpiCommands();
		public abstract ScpiCommands CreatePreAWGNScpiCommands();
		public abstract ScpiCommands CreatePostAWGNScpiCommands();

        
        /// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
        public abstract FramePlotForm CreateTimeDomainPlot();

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public abstract bool ExportWaveformData();

		/// <summary>
		/// 
		/// </summary>
		public abstract int	NumOfWaveformSamples { get; }

        /// <summary>
		/// 
		/// </summary>
		public abstract WaveformPlotData[] PLOT_DATA(int index);

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public abstract int  NumOfWaveform() ;

		public abstract bool isNoiseActive();

		/// <summary>
		/// 
		/// </summary>
		public abstract baseProjectModel		Model { get; }

		public abstract baseSaveRecall			SaveRecall { get; }

		public abstract baseLicense				License { get; }
	}
}
