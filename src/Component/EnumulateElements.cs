/*
 * Wraps an array of strings as display items. Each string becomes an EachEnumulateElements whose
 * ToString returns the string itself, so list controls show the text rather than a type name.
 */
using System.ComponentModel;

namespace SignalStudio.Component
{
	/// <summary>
	/// 列挙体を設定する項目を持つクラス＆
	/// リスト表示する際のデータクラス（保持しているtoStringオーバーライドして表示する
	/// 時にクラス名が表示されないようにしている）
	/// </summary>
	public class EnumulateElements
	{
		/// <summary>
		/// Items returns this same array, so changes callers make to its slots are seen here.
		/// </summary>
		protected EachEnumulateElements[] list;
		public string TableName = "Any";

		public EnumulateElements(string name, string[] item)
		{
			this.TableName = name;
			list = new EachEnumulateElements[item.Length];
			for(int i=0;i<item.Length;i++)
				list[i]=new EachEnumulateElements(item[i]);
		}
		/// <summary>
		/// Leaves TableName at its initial "Any".
		/// </summary>
		public EnumulateElements(string[] item)
		{
			list = new EachEnumulateElements[item.Length];
			for(int i=0;i<item.Length;i++)
				list[i]=new EachEnumulateElements(item[i]);
		}

		// 配列でデータを返す際にこの出力を使用する
		public EachEnumulateElements[] Items
		{ get {return list;} }

	}//EnumulateElements

	public class EachEnumulateElements
	{
		private string m_name;

		public EachEnumulateElements(string name)
		{
			m_name = name;
		}
		public string name {get {return m_name;}}

		public override string ToString()
		{
			return m_name;
		}
	}//EachEnumulateElements
}
