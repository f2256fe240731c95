/*
 * A typed list of ParameterStatus records built on CollectionBase, with helpers that count records
 * per status type and pick the single message to show. The message is chosen by severity first and
 * by list order second.
 */
using System;
using System.Collections;

namespace SignalStudio.Component
{
	/// <summary>
	/// ParameterStatusのコレクションクラス
	/// </summary>
	public class ParameterStatusCollection : CollectionBase
	{
		public ParameterStatusCollection()
			: base()
		{
			base.List.Clear();
		}
		
		/// <summary>
		/// 一つ追加する
		/// </summary>
		/// <param name="item"></param>
		public void Add(ParameterStatus item)
		{
			base.List.Add(item);
		}

		/// <summary>
		/// 複数追加する
		/// </summary>
		/// <param name="items"></param>
		public void AddRange(ParameterStatus[] items)
		{
			foreach(ParameterStatus item in items)
			{
				this.Add(item);
			}
		}

		/// <summary>
		/// 複数追加する
		/// </summary>
		/// <param name="coll"></param>
		public void AddRange(ParameterStatusCollection coll)
		{
			for(int i=0; i<coll.Count; i++)
				this.Add(coll[i]);
		}

		/// <summary>
		/// インデックスで指定したオブジェクトを返す
		/// </summary>
		public ParameterStatus this[int index] {
			get {
				return (ParameterStatus)(base.List[index]);
			}
		}

		/// <summary>
		/// ReadParameterStatus()メソッドで指定するエラーメッセージを返す
		/// </summary>
		/// <returns></returns>
		public string GetFirstParameterStatus()
		{
			// An empty list returns the empty string, which is the same result as a list holding
			// no Error or Warning entries.
			if(base.List.Count == 0)
				return "";

			// エラーが一つでもあったら、それを返す
			foreach (ParameterStatus item in base.List)
			{
				// Each pass scans the whole list for one type, so an Error anywhere beats a
				// Warning1 earlier in the list, and within a type the first match wins. For
				// example, [Warning1 A, Error B, Error C] returns B's Name and Desc joined by a
				// colon.
				if(item.Type == ParameterStatusType.Error)
				{
					return item.Name + ":" + item.Desc;
				}
			}
			// 警告が一つでもあったら、それを返す
			foreach (ParameterStatus item in base.List)
			{
				if(item.Type == ParameterStatusType.Warning1)
				{
					return item.Name + ":" + item.Desc;
				}
			}
			// Warning2 is tried only when no Error or Warning1 is found, and Warning3 only after
			// that.
			foreach (ParameterStatus item in base.List)
			{
				if(item.Type == ParameterStatusType.Warning2)
				{
					return item.Name + ":" + item.Desc;
				}
			}
			foreach (ParameterStatus item in base.List)
			{
				if(item.Type == ParameterStatusType.Warning3)
				{
					return item.Name + ":" + item.Desc;
				}
			}

			// すべて、OKだと
			return "";
		}
		/// <summary>
		/// Each count walks the full list and ignores entries of other types.
		/// </summary>
		public int NumberOfErrors
		{
			get
			{
				int result = 0;
				foreach (ParameterStatus item in base.List)
				{
					if(item.Type == ParameterStatusType.Error)
					{
						result++;
					}
				}
				return result;
			}
		}

		public int NumberOfWarning1
		{
			get
			{
				int result = 0;
				foreach (ParameterStatus item in base.List)
				{
					if(item.Type == ParameterStatusType.Warning1)
					{
						result++;
					}
				}
				return result;
			}
		}

		public int NumberOfWarning2
		{
			get
			{
				int result = 0;
				foreach (ParameterStatus item in base.List)
				{
					if(item.Type == ParameterStatusType.Warning2)
					{
						result++;
					}
				}
				return result;
			}
		}

		public int NumberOfWarning3
		{
			get
			{
				int result = 0;
				foreach (ParameterStatus item in base.List)
				{
					if(item.Type == ParameterStatusType.Warning3)
					{
						result++;
					}
				}
				return result;
			}
		}



	}
}
