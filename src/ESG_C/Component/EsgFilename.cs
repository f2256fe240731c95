/*
 * Holds an instrument file name with a validity flag. It builds memory paths by prefixing the name
 * with a tag chosen from a storage type and a content type.
 */
using System.ComponentModel;
using SignalStudio.Component;


namespace SignalStudio.ESG_C.Component
{
    /// <summary>
    /// filename コンポーネント
    /// </summary>
    public class EsgFilename : baseComponent
    {
		public enum StorageType {
			BBG1			= 0,
			BBG2			= 1,
			NVRAM			= 2
		}
		public enum ContentsType {
			Waveform		= 0,
			Sequence		= 1,
			Marker			= 2
		}
        // filename
        string m_filename;
        bool m_filename_valid;
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EsgFilename()
        {
            // The default name is flagged invalid. Only the string constructor or FilenameIsValid
            // sets the flag; the name setter leaves it alone.
            m_filename = "Waveform";
            m_filename_valid = false;
        }

        public EsgFilename(string filename)
        {
            m_filename = filename;
            m_filename_valid = true;
        }


        public string name
        {
            set
            {
                // ValueChanged is raised only when the string actually differs, so assigning the
                // same name leaves it unchanged.
                if (m_filename != value)
                {
                    m_filename = value;
                    ValueChanged = true;
                }
            }
            get
            {
                return m_filename;
            }
        }
        public bool FilenameIsValid
        {
            set
            {
                m_filename_valid = value;
            }
            get
            {
                return m_filename_valid;
            }
        }
        /// <summary>
        /// Get SCPI filename
        /// </summary>
        /// <param name="storage"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public string GetScpiFilename(StorageType storage, ContentsType content)
        {
            string temp = "";
						
			// BBG1 uses WFM1:, SEQ: or MKR1:. BBG2 and NVRAM both fall to the else branch and use
			// NVWFM:, SEQ: or NVMKR:. For example, name "test" with NVRAM and Marker gives
			// "NVMKR:test".
			if (storage == StorageType.BBG1)
			{
				if (content == ContentsType.Waveform)
					temp += "WFM1:";
				else if (content == ContentsType.Sequence)
					temp += "SEQ:";
				else if(content == ContentsType.Marker)
					temp += "MKR1:";
			}
			else
			{
				if (content == ContentsType.Waveform)
					temp += "NVWFM:";
				else if (content == ContentsType.Sequence)
					temp += "SEQ:";
				else if(content == ContentsType.Marker)
					temp += "NVMKR:";
			}

            // The path is returned without quotes; callers add them for SCPI.
            temp += m_filename;   

            return temp;
        }
    }

}
