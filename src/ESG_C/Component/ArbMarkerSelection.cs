/*
 * Holds which of four markers, none, or an unspecified choice is selected, and converts that
 * choice to and from text. Value raises the inherited ValueChanged flag only on a real change. The
 * name setter parses long and short spellings, ToString gives display words and SCPI gives short
 * codes, so text from any of these getters can be fed back through name or TEXT.
 */
using System;
using SignalStudio.Component;
using SignalStudio.UI;

namespace SignalStudio.ESG_C.Component
{
	public class ArbMarkerSelection:baseComponent
	{
        /// <summary>
        /// UNSPecified is where unrecognised text and the parameterless constructor leave the
        /// selection.
        /// </summary>
        public enum Selection
        {
            NONE,
            Marker1,
            Marker2,
            Marker3,
            Marker4,
            UNSPecified
        }
      
        private Selection m_selection;

		public ArbMarkerSelection()  
		{
            m_selection = Selection.UNSPecified;
		}
		public ArbMarkerSelection(Selection type)
		{
			m_selection = type;
		}
		public Selection Value
		{
			get{return m_selection;}
			// Reassigning the same value leaves ValueChanged as it was.
			set{if(m_selection!=value){m_selection=value;ValueChanged=true;}}
		}
		public string name
		{
			get{return this.ToString();}
			set
			{

                // Input is upper-cased first, so "m2" and "Marker2" both select Marker2; any other
                // string, including "Unspecified" from ToString, falls to the default branch.
                switch (value.ToUpper())
                {
                    case "M1":
                    case "MARKER1": Value = ArbMarkerSelection.Selection.Marker1; break;
                    case "M2":
                    case "MARKER2": Value = ArbMarkerSelection.Selection.Marker2; break;
                    case "M3":
                    case "MARKER3": Value = ArbMarkerSelection.Selection.Marker3; break;
                    case "M4":
                    case "MARKER4": Value = ArbMarkerSelection.Selection.Marker4; break;
                    case "NONE": Value = ArbMarkerSelection.Selection.NONE; break;
                    
                    default: Value = Selection.UNSPecified; 
                        break;
                }
                
			}
		}
		
		public override string ToString()
		{
            string value="Unspecified";
            switch(m_selection)
            {
                case Selection.NONE:value="None"; break;
                case Selection.Marker1: value = "Marker1"; break;
                case Selection.Marker2: value = "Marker2"; break;
                case Selection.Marker3: value = "Marker3"; break;
                case Selection.Marker4: value = "Marker4"; break;
                case Selection.UNSPecified: break;
            }
            return value;
		}

        /// <summary>
        /// Gives M1 to M4, NONE or UNSPecified; ArbProperty writes these into its header string.
        /// </summary>
        public string SCPI
        {
            get
            {
                string value = "UNSPecified";
                switch (m_selection)
                {
                    case Selection.NONE: value = "NONE"; break;
                    case Selection.Marker1: value = "M1"; break;
                    case Selection.Marker2: value = "M2"; break;
                    case Selection.Marker3: value = "M3"; break;
                    case Selection.Marker4: value = "M4"; break;
                    case Selection.UNSPecified: value = "UNSPecified"; break;
                }
                return value;
            }
        }

		public string TEXT
		{
			get{return SCPI;}
			set{name=value;}
		}
	}
}
