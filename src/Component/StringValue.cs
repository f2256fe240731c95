using System.Windows.Forms;


namespace SignalStudio.Component
{
    /// <summary>
    /// Text setting kept with a length cap, raising ValueChanged only when the text actually
    /// differs.
    /// </summary>
    public class StringValue : baseComponent
    {
        private int m_maxLength;
        private string m_value;

        public StringValue()
        {
            m_maxLength = 1024;
            m_value = "E4438C";
        }

        public StringValue( string name)
        {
            m_maxLength = 1024;
            m_value = name;

            // Assigning the field first makes the Value setter see no change, so a new object
            // starts with ValueChanged unset, unless the name is clipped to MaxLength.
            Value = m_value;
        }

		public int MaxLength{
			get{
				return m_maxLength;
			}
			set{
				m_maxLength = value;
			}
		}

        private string clipLength(string src)
        {
            if (src.Length <= m_maxLength)
            {
                return src;
            }
            else
            {
                // Cuts to the first MaxLength characters, e.g. 1030 characters become 1024 by
                // default.
                return src.Substring(0, m_maxLength);
            }
        }

        public string Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // The comparison is against the clipped input, so an over-long string set twice
                // flags a change only the first time.
                if (m_value != clipLength(value))
                {
                    m_value = clipLength(value);
                    ValueChanged = true;
                }
            }
        }


        public string name
        {
            get
            {
                return this.ToString();
            }
            set
            {
                Value = value;
            }
        }

        public string TEXT
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public override string ToString()
        {
            return m_value;
        }

    }


}
