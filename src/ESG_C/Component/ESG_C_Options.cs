/*
 * Gathers an instrument's identification string, option string, firmware version and free ARB
 * memory, and derives the model, serial number, option descriptions and capability limits from
 * them. The object starts in an unknown state, and in that state most getters return "Unknown" or
 * a default limit. Setting OptString ends the unknown state, and only Clear brings it back; the
 * constructor calls Clear. A model is recognised only when the identification string contains both
 * the vendor name and the model number.
 */
using System;
using System.Collections;

namespace SignalStudio.ESG_C.Component
{
	public class ESG_C_Options
	{

		private string m_idn;
		private string m_opt;
		private string m_fwVersion;
		private bool m_agilent;
		private bool m_e4438c;
		private bool m_e8267D;
		private bool m_unknown;
		private int m_ArbFreeMem;

		public ESG_C_Options()
		{
			Clear();
		}

		public void Clear()
		{
			m_idn = "";
			m_opt = "";
			m_fwVersion = "C.00.00";
			m_agilent = false;
			m_e4438c = false;
			m_e8267D = false;
			m_unknown = true;
			m_ArbFreeMem = 0;
		}

		/// <summary>
		/// Each assignment recomputes all three flags with case-sensitive substring searches; a
		/// null string throws here.
		/// </summary>
		public string IdnString { set { m_idn = value;m_agilent = (m_idn.IndexOf("Agilent Technologies") != -1); m_e4438c = (m_idn.IndexOf("E4438C") != -1);m_e8267D = (m_idn.IndexOf("E8267D") != -1);} }

		/// <summary>
		/// Any assignment ends the unknown state, including an empty string, which then reports
		/// every option as not installed.
		/// </summary>
		public string OptString { set { m_opt = value; m_unknown = false; } }

		public string FwVersionString { set { m_fwVersion = value; } }

		public int FwVersion 
		{ 
			get 
			{ 
				int ver=0;
				try
				{ 
					// Expects a "C.xx.yy" layout and reads characters 2–3 as the major number and
					// 5–6 as the minor. For example, "C.05.12" gives 5*100+12 = 512, and the
					// default "C.00.00" gives 0. Strings that are too short or not numeric throw,
					// and the catch returns 0.
					ver=System.Convert.ToInt32(m_fwVersion.Substring(2,2))*100 + System.Convert.ToInt32(m_fwVersion.Substring(5,2)); 
				}
				catch
				{
				}
				return ver; 
			} 
		}
		
		public string SerialNumber 
		{
			get 
			{ 
				if (m_unknown) return "Unknown";
				if (!IsE4438C && !IsE8267D) return  "Unknown";
				try
				{
					// Takes the third field of a comma-space separated string. For "Agilent
					// Technologies, E4438C, US123, C.05.12", start lands on "U" and end on "3",
					// which yields "US123". Without a fourth field, end becomes -2, the length
					// turns negative, Substring throws, and the catch reports "Unknown".
					int start=m_idn.IndexOf(", ", m_idn.IndexOf(", ", 0) + 2)+2;
					int end=m_idn.IndexOf(", ", start)-1;
					return m_idn.Substring(start, end-start+1);
				}
				catch
				{
					return "Unknown";
				}
			}
		}

		public bool IsE4438C { get {return (m_agilent && m_e4438c);} }

		public bool IsE8267D { get {return (m_agilent && m_e8267D);} }

		public bool IsOptionInstalled (string OptionNumber) 
		{ 
			// This is a plain substring test, so a short argument such as "00" matches whenever
			// "001" or "002" appears.
			return ( m_opt.IndexOf( OptionNumber ) != -1 );
		}

		public string InstrumentName 
		{
			get 
			{ 
				if (m_unknown) return "Unknown";

				if (IsE4438C) return "E4438C";
				if (IsE8267D) return "E8267D";

				return "Unknown";
			}
		}

		public string GetOptionInstalledInfoString (string OptionNumber) 
		{ 
			if (m_unknown) return "Unknown";
			if (!IsOptionInstalled(OptionNumber)) return "Not Installed";
			return "Installed";
		}

		/// <summary>
		/// Lookup goes in two steps: the table turns an option number into an internal key, and the
		/// switch turns the key into a description. An option that is installed but missing from
		/// the table yields null, matches no case, and falls through to "Unknown Option".
		/// </summary>
		public string GetOptionInfo (string OptionNumber) 
		{ 
			// This hash table associates the option number with the string used to reference
			// it inside the switch below.
			Hashtable  OptionNumberToStringTable = new Hashtable ( ) {
																															
                                 {"001", "CDBBG8"},
                                 {"002", "CDBBG32"},
                                 {"603", "WBBG8"},
                                 {"604", "WBBG32"},
                                 {"005", "CDHD"},
                                 {"1E5", "CDHPREF"},
                                 {"1E6", "CDHPPM"},
                                 {"1EM", "CDRC"},
                                 {"300", "GXIB"},
                                 {"501", "CD1"},
                                 {"502", "CD2"},
                                 {"503", "CD3"},
                                 {"504", "CD4"},
                                 {"506", "CD6"},
                                 {"601", "WBLBB8"},
                                 {"602", "WBLBB64"},
                                 {"UNJ", "MT"},
                                 {"UNB", "SMATT"},
                                 {"UN7", "CDMA2000BC"},
                                 {"UNV", "EACP"},
                                 {"400", "EPWCDMA"},
                                 {"401", "EPCDMA2"},
                                 {"402", "EPTDMA"},
                                 {"403", "EARBN"},
                                 {"404", "EP1XEVDO"},
                                 {"405", "EPWLAN1"},
                                 {"406", "EPBT"},
                                 {"407", "EPSDMB"},
                                 {"408", "EPMT"},
                                 {"409", "EPGPS"},
                                 {"410", "EPWLAN2"},
                                 {"411", "EPTDSCDMA"},
                                 {"412", "EPARB2"},
                                 {"413", "EPARB3"},
                                 {"414", "EPEVDV"},
                                 {"415", "EPCDMA20"},
                                 {"416", "EPARB6"},
                                 {"417", "EPWLAN3"},
                                 {"418", "EPHSDPA"},
                                 {"419", "EPARB9"},
                                 {"420", "EPBUILD"},
                                 {"421", "EPNPR"},
                                 {"SP3", "WIBROSPL"}
                                                      };

			// The unknown state is checked before installation, because IsOptionInstalled would
			// report false on the empty default option string.
			if (m_unknown) return "Unknown";
			if (!IsOptionInstalled( OptionNumber ))return "Not Installed";

			switch( (string)OptionNumberToStringTable[OptionNumber] )
			{

				case "CDBBG8":
					return "BBG 8M";			
				case "CDBBG32":
					return "BBG 32M";			
				case "WBBG8":
					return "BBG 8M";			
				case "WBBG32":
					return "BBG 32M";			
				case "CDHD":
					return "HDD";			
				case "CDHPREF":
					return "High Stability Timebase";			
				case "CDHPPM":
					return "High Perfomance Pulse Mod";		
				case "CDRC":
					return "Rear connector";	
				case "GXIB":
					return "GSM/EDGE BS loopback test";
				case "CD1":
					return "250kHz - 1GHz";	
				case "CD2":
					return "250kHz - 2GHz";	
				case "CD3":
					return "250kHz - 3GHz";	
				case "CD4":
					return "250kHz - 4GHz";	
				case "CD6":
					return "250kHz - 6GHz";	
				case "WBLBB8":
					return "BBG 8M LVDS";			
				case "WBLBB64":
					return "BBG 64M LVDS";			
				case "MT":
					return "Spectral Purity";			
				case "SMATT":
					return "Mechanical ATT";	
				case "CDMA2000BC":
					return "BER Analyzer";
				case "EACP":
					return "Improved ACPR";
				case "EPWCDMA":
					return "3GPP WCDMA FDD";
				case "EPCDMA2":
					return "CDMA2000/IS95A";
				case "EPTDMA":
					return "TDMA: GSM/EDGE/NADC/PDC/PHS/TETRA/DECT";
				case "EARBN":
					return "Calibrated Noise Personality";
				case "EP1XEVDO":
					return "1XEV-DO";
				case "EPWLAN1":
					return "802.11B";
				case "EPBT":
					return "Bluetooth";
				case "EPSDMB":
					return "SDMB";
				case "EPMT":
					return "Enhanced Multitone";
				case "EPGPS":
					return "GPS";
				case "EPWLAN2":
					return "802.11A";
				case "EPTDSCDMA":
					return "TD-SCDMA TSM";
				case "EPARB2":
					return "Reserved";
				case "EPARB3":
					return "Reserved";
				case "EPEVDV":
					return "1XDV-DV and CDMA2000";
				case "EPCDMA20":
					return "802.11G";
				case "EPARB6":
					return "Reserved";
				case "EPWLAN3":
					return "802.11 WLAN";
				case "EPHSDPA":
					return "HSDPA";
				case "EPARB9":
					return "Reserved";
				case "EPBUILD":
					return "Pulse Building";
				case "EPNPR":
					return "NPR";
				case "WIBROSPL":
					return "WiBRO Special";
			}

			return "Unknown Option";
		}

		public decimal MaxMemorySizeInMBytes 
		{ 
			get 
			{ 
				if (m_unknown) return 8m; 
				// The first installed option in this order wins. For example, a string with both
				// "001" and "602" gives 8, not 64. A known string with no memory option also gives
				// 8.
				if (IsOptionInstalled( "001" ))return 8m; 
				if (IsOptionInstalled( "002" ))return 32m;
				if (IsOptionInstalled( "601" ))return 8m;
				if (IsOptionInstalled( "602" ))return 64m;
				if (IsOptionInstalled( "603" ))return 8m;
				if (IsOptionInstalled( "604" ))return 32m;
				return 8m;
			} 
		}

		public string MaxMemorySizeString 
		{ 
			get 
			{ 
				if (m_unknown) return "Unknown"; 
				// In the unknown state the getter above still returns 8, but this property reports
				// "Unknown" instead; for example, 32m gives "32 MSamples".
				return MaxMemorySizeInMBytes.ToString() + " MSamples"; 
			} 
		}

		public decimal MaxFrequencyInGHz 
		{ 
			get 
			{ 
				// The unknown state assumes the 6 GHz ceiling, while a known option string with
				// none of these options gives 1 GHz. The options are checked from lowest to
				// highest, so the lowest installed one wins.
				if (m_unknown) return 6.0m; 
				if (IsOptionInstalled( "501" ))return 1.0m; 
				if (IsOptionInstalled( "502" ))return 2.0m;
				if (IsOptionInstalled( "503" ))return 3.0m;
				if (IsOptionInstalled( "504" ))return 4.0m;
				if (IsOptionInstalled( "506" ))return 6.0m;
				return 1.0m;
			} 
		}

		/// <summary>
		/// 0.00025 GHz is 250 kHz, the lower edge named in the frequency option descriptions.
		/// </summary>
		public decimal MinFrequencyInGHz { get { return 0.00025m; } }

		public decimal MaxAmilitudeIndBm 
		{ 
			get 
			{ 
				if (m_unknown) return 20.0m; 
				// Option "UNB" raises the ceiling from 20 to 25 dBm; every other case, including
				// the unknown state, gives 20.
				if (IsOptionInstalled( "UNB" ))return 25.0m; 
				return 20.0m;
			}
		}

		public decimal MinAmilitudeIndBm { get { return -135.0m; } }

		/// <summary>
		/// Stored as given with no checks; Clear resets it to 0.
		/// </summary>
		public int ArbAvailableMemory 
		{ 
			get 
			{ 
				return m_ArbFreeMem; 
			}
			set 
			{ 
				m_ArbFreeMem = value; 
			}
		}

	}
}
