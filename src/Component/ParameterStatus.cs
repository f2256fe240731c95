/*
 * An immutable record of one parameter check result: a status type, the parameter name, a
 * description and a follow-up text. The constructor fixes all four, and they are exposed
 * read-only.
 */
using System;

namespace SignalStudio.Component
{
	/// <summary>
	/// パラメータのステータスを格納するクラス
	/// </summary>
	public class ParameterStatus
	{
		private ParameterStatusType m_type;
		private string m_name;
		private string m_desc;
		private string m_todo;

		public ParameterStatus(ParameterStatusType type, string name, string desc, string todo)
		{
			this.m_type = type;
			this.m_name = name;
			this.m_desc = desc;
			this.m_todo = todo;
		}
		/// <summary>
		/// The three-argument form stores an empty string as the follow-up text.
		/// </summary>
		public ParameterStatus(ParameterStatusType type, string name, string desc):this(type,name,desc,"")
		{
		}

		public ParameterStatusType Type
		{
			get {return m_type;}
		}

		public string Name
		{
			get {return m_name;}
		}

		public string Desc
		{
			get {return m_desc;}
		}

		public string ToDo
		{
			get {return m_todo;}
		}
	}
}
