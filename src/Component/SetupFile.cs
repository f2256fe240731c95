/*
 * Keeps a directory and a file name for the setup file and joins or splits them as one path with
 * backslash separators. It starts with "C:" and "Untitled.xml".
 */
using System;

namespace SignalStudio.Component
{
	/// <summary>
	/// ファイルの設定を保存する
	/// </summary>
	public class SetupFile : baseComponent
	{
		private	string m_dir;
		private string m_filename;

		public SetupFile()
		{
			m_dir	 = "C:";
			m_filename = "Untitled.xml";
		}
		public string Directory
		{
            get { return m_dir; }
            set 
			{ 
				int lasten = value.LastIndexOf(@"\");
				// Text without a backslash resets the directory to "C:". One trailing backslash is
				// dropped, so "D:\data\" stores "D:\data" and "C:\" stores "C:". Any other text is
				// kept whole.
				if (lasten < 0)
				{
					m_dir = "C:";
				}
				else
				{
					if (lasten == value.Length -1)
					{
						lasten++;
						m_dir = value.Substring(0,lasten-1);
					}
					else
					{
                        m_dir = value;
                    }
				}
				ValueChanged = true;
			}
		}
		public string FileName
		{
			get {return m_filename;}
			set 
				{
					m_filename = value;
					if (m_filename == "")
					{
						m_filename = "Untitled.xml";
					}
					ValueChanged = true;
				}
		}

        public string FullPathFileName
        {
            get { return Directory + @"\" + FileName; }
            set
            {
                int lasten = value.LastIndexOf(@"\");
                if (lasten < 0)
                {
                    lasten = 0;
                    Directory = "C:";
                }
                else
                {
                    // Splitting "D:\data\a.xml" passes "D:\data\" to Directory, whose setter drops
                    // the trailing backslash, and gives FileName "a.xml". A path ending in a
                    // backslash gives an empty name, which FileName replaces with "Untitled.xml".
                    lasten ++;
                    Directory = value.Substring(0, lasten);
                }
                FileName = value.Substring(lasten);
            }
        }

	}	// SetupFile
}//end of namespace
