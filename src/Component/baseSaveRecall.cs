/*
 * Saves and recalls setup files as XML. SaveSetup writes a root element carrying a format version,
 * a SETUP element tagged with the subclass's file type and type version, a ThisFile/Type marker
 * and then the subclass's own settings. RecallSetup parses a stream and checks that marker through
 * an XPath built from the same strings; only after the check passes does it hand the navigator to
 * ReadAppSetups. Subclasses set m_FileTypeStr and m_FileTypeVersionStr and override the three
 * virtual hooks, while the file-name overloads open and close a FileStream around the stream
 * versions.
 */
using System;
using System.Xml.XPath;
using System.Xml;
using System.IO;
using System.Text;

namespace SignalStudio.Component {
	/// <summary>
	/// 
	/// </summary>
	public class baseSaveRecall {
		protected string m_rootStr = "SignalStudio_SC";
		protected string m_versionStr = "A.00.00";
		protected string m_commentStr = "Agilent Signal Studio for SingleCarrier SETUP FILE.";

		protected string m_FileTypeStr;
		protected string m_FileTypeVersionStr;

		/// <summary>
		/// Set by IsMySetupFile and reused by RecallSetup, so the check must run before
		/// ReadAppSetups reads from it.
		/// </summary>
		protected XPathNavigator	m_XPathNavigator = null;
		/// <summary>
		/// When true, XPathQuery writes caught exceptions to the console.
		/// </summary>
		private bool debugPrint = true;

		public baseSaveRecall() {
			m_FileTypeStr = "";
			m_FileTypeVersionStr = "";
		}

		/// <summary>
		/// 
		/// </summary>
		protected string m_baseStr {
			get {
				// The path matches only a file whose root name and VERSION equal m_rootStr and
				// m_versionStr and whose SETUP TYPE and VERSION equal the subclass strings,
				// mirroring the attributes SaveSetup writes.
				return m_rootStr				  + "[@VERSION=\""	+ m_versionStr + "\"]" +
					"/SETUP[@TYPE=\""		 + m_FileTypeStr	  + "\" and" +
					" @VERSION=\""	+ m_FileTypeVersionStr + "\"]";
			}
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="xPathDoc"></param>
		/// <returns></returns>
		public bool IsMySetupFile(XPathDocument xPathDoc) {
			try {
				m_XPathNavigator = xPathDoc.CreateNavigator();
			} catch (Exception e) {
				System.Console.WriteLine("Recall: exception has been occured: {0}", e.Message);
				return false;
			}

			string resultValue = "";
			// A missing Type node yields "-1", so a file whose root, version or type attributes
			// differ fails the comparison below.
			resultValue = XPathQuery( m_XPathNavigator,
				m_baseStr + "/ThisFile/Type", "-1");
			if (resultValue == m_FileTypeStr) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="writer"></param>
		public void writeSetupType(XmlTextWriter writer) {
			writer.WriteStartElement("ThisFile");
			writer.WriteElementString("Type", m_FileTypeStr);
			writer.WriteEndElement();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public bool SaveSetup(String filename) {
			FileStream fs;
			try {
				// FileMode.Create replaces any existing file; a failure to open returns false.
				fs = new FileStream(filename, FileMode.Create);
			} catch( Exception ){
				return false;
			}
			// The stream is closed after writing even when the write fails.
			bool ret;
			try {
				ret = SaveSetup(fs);
				fs.Flush();
			} finally {
				fs.Close();
			}
			return ret;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool RecallSetup(String fileName) {
			FileStream fs;
			try {
				// The file must already exist; a failure to open it returns false.
				fs = new FileStream(fileName, FileMode.Open);
			} catch( Exception ){
				return false;
			}
			bool ret = RecallSetup(fs);
			fs.Close();
			return ret;
		}

		public bool CheckFileIsMine(Stream fs) {
			XPathDocument xPathDoc;
			try {
				// DTDs are ignored and no resolver is set, so the parser fetches no external
				// resources; unparsable content returns false.
				xPathDoc = new XPathDocument(CreateSafeReader(fs));
			} catch (Exception e) {
				System.Console.WriteLine("{0}", e.Message);
				return false;
			}
			return IsMySetupFile(xPathDoc);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="fs"></param>
		/// <returns></returns>
		public bool RecallSetup(Stream fs) {
			XPathDocument xPathDoc;
			try {
				xPathDoc = new XPathDocument(CreateSafeReader(fs));
			} catch( Exception e ){
				System.Console.WriteLine("{0}", e.Message);
				return false;
			}

			if (IsMySetupFile(xPathDoc)) {
				try {
					ReadAppSetups(m_XPathNavigator);
				} catch (Exception e) {
					System.Console.WriteLine("{0}", e.Message);
					return false;
				}
				return true;
			} else {
				return false;
			}
		}

		private static XmlReader CreateSafeReader(Stream fs) {
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			return XmlReader.Create(fs, settings);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public bool RecallDefaultValues() {
			SetInitialDefaultValues();
			return true;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="fs"></param>
		/// <returns></returns>
		public bool SaveSetup(Stream fs) {
			// The writer is flushed but not closed, leaving the stream open for the caller; write
			// errors propagate instead of returning false.
			XmlTextWriter writer = new XmlTextWriter(fs, Encoding.UTF8);

			writer.Formatting = Formatting.Indented;

			writer.WriteStartDocument(false);
			writer.WriteComment(m_commentStr);
			writer.WriteStartElement(m_rootStr);
			writer.WriteAttributeString("VERSION", m_versionStr);
			writer.WriteStartElement("SETUP");
			writer.WriteAttributeString("TYPE", m_FileTypeStr);
			writer.WriteAttributeString("VERSION", m_FileTypeVersionStr);

			// The ThisFile/Type element written here is what IsMySetupFile later queries.
			writeSetupType(writer);
			WriteAppSetups(writer);

			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndDocument();

			writer.Flush();
			return true;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="myXPathNavigator"></param>
		protected virtual void ReadAppSetups(XPathNavigator myXPathNavigator) {
		}

		/// <summary>
		/// 
		/// </summary>
		protected virtual void WriteAppSetups(XmlTextWriter writer) {
		}

		/// <summary>
		/// 
		/// </summary>
		protected virtual void SetInitialDefaultValues() {
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="xpathexpr"></param>
		/// <returns></returns>
		protected string XPathQuery(XPathNavigator myXPathNavigator, string xpathexpr, string defaultStr) {
			string returnValue = defaultStr;
			try {
				XPathNodeIterator nl = myXPathNavigator.Select(xpathexpr);
				// When several nodes match, the last value wins; with no match, or an expression
				// that throws, the default is returned.
				while (nl.MoveNext()) {
					returnValue = nl.Current.Value;
				}
			} catch (Exception e) {
				if (debugPrint) {
					System.Console.WriteLine("Exception: {0}", e.ToString());
				}
			}
			return returnValue;
		}
	}
}
