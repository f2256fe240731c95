/*
 * Represents instrument commands either as plain text or as text followed by a binary block, and
 * batches them for sending over a DirectIO connection. ScpiCommand picks the DirectIO call by its
 * type. ScpiCommands keeps an ordered list, grows it through Add or the + operators, and sends it
 * in order while reporting progress.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SignalStudio.IO;
using System.ComponentModel;

namespace SignalStudio.Component
{
	/// <summary>
	/// Scpiコマンドの形式を定義する
	/// </summary>
	public class ScpiCommand : baseComponent
	{
		public enum Type
		{
			STD_CMD,
			IEEE_Block
		}

		private string m_cmd;
		private byte[] m_binBlock;
		private Type m_type;

		public ScpiCommand(string cmd)
		{
			m_cmd = cmd;
			m_type = Type.STD_CMD;
		}

		/// <summary>
		/// Giving a block makes the command IEEE_Block, which Send routes to SendIEEEblock with
		/// both the text and the bytes.
		/// </summary>
		public ScpiCommand(string cmd, byte[] block)
		{
			m_cmd = cmd;
			m_binBlock = block;
			m_type = Type.IEEE_Block;
		}
		public string		cmd		{ get{ return m_cmd; }		}
		public byte[]		block	{ get{ return m_binBlock; }	}
		public Type			cmdType	{ get{ return m_type; }	}

		/// <summary>
		/// 型を考慮して送信する
		/// </summary>
		/// <param name="io"></param>
		/// <returns></returns>
		public bool Send(DirectIO io)
		{
			bool ret_val = false;

			// A null connection returns false without attempting a write, and ScpiCommands.Send
			// treats that as a failed command.
			if(io == null) {return false;}

			switch(cmdType)
			{
				case Type.STD_CMD:
					ret_val = io.Write(cmd);
					break;
				case Type.IEEE_Block:
					ret_val = io.SendIEEEblock(cmd, block);
					break;
			}

			return ret_val;
		}
		public string SendQuery(DirectIO io)
		{
			// A null connection gives an empty string rather than a reply.
			if(io == null) {return "";}
			return io.SendAndGetQuery(cmd);
		}




	}//ScpiCommand

	/// <summary>
	/// Scpiコマンドをまとめるクラス
	/// 以下の機能を持つ
	/// ScpiCommand型をリストで保持
	/// Add(ScpiCommand item)メソッドで追加
	/// ScpiCommands型とのPlus演算
	/// それぞれのString型に送信
	/// 今までの煩雑さをなくすためのクラス
	/// </summary>
	public class ScpiCommands : baseComponent
	{
		protected ArrayList m_list = null;
		protected IEnumerator m_enumerator = null;

		public ScpiCommands()
		{
			m_list = new ArrayList();
			m_list.Clear();
		}

        /// <summary>
        /// stringを，スキーム意識の無いScpiCommandに変換して追加します．
        /// </summary>
        /// <param name="cmd"></param>
		public void Add(string cmd)
		{
			m_list.Add(new ScpiCommand(cmd));
		}

		public void Add(string cmd, byte[] block)
		{
			m_list.Add(new ScpiCommand(cmd, block));
		}

		public void Add(ScpiCommand scpiCmd)
		{
			m_list.Add(scpiCmd);
		}

		public void Add(ScpiCommands cmds)
		{
			// Copies the other list's references, so both collections then share the same
			// ScpiCommand objects, and the other collection is not changed.
			m_list.AddRange(cmds.m_list);
		}

		public void Clear()
		{
			m_list.Clear();
		}

		/// <summary>
		/// Each + adds to and returns the left operand itself, so a + "X" also changes a and no new
		/// collection is made.
		/// </summary>
		public static ScpiCommands operator +(ScpiCommands A, string B)
		{
			A.Add(B);
			return A;
		}
		public static ScpiCommands operator +(ScpiCommands A, ScpiCommand B)
		{
			A.Add(B);
			return A;
		}
		public static ScpiCommands operator +(ScpiCommands A, ScpiCommands B)
		{
			A.Add(B);
			return A;
		}

		public int prepareToSend()
		{
			m_enumerator = m_list.GetEnumerator();
			return m_list.Count;
		}

		public IEnumerator GetEnumerator() { return m_list.GetEnumerator();}

		public ScpiCommand this[int index] { get {return (ScpiCommand) m_list[index];}}

		public int Length {get {return m_list.Count;}}

		/// <summary>
		/// 型を考慮して送信する
		/// </summary>
		/// <param name="io"></param>
		/// <returns></returns>
		public bool Send(DirectIO io)
		{
			// 進捗バーを初期化する
			CallServiceRequest("PROGRESS_BAR", "INIT", m_list.Count);
			int cnt = 0;

			// Commands go out in list order. At the first failure the progress report is reset to
			// 0 and the rest are not sent. Successful sends report progress with cnt++, so the
			// first update passes 0 and the last passes Count minus 1.
			foreach(ScpiCommand scpiCmd in this)
			{
				System.Console.WriteLine("{0}", scpiCmd.cmd);
				if(!scpiCmd.Send(io))
				{
					// 進捗バーを初期化する（０にする）
					CallServiceRequest("PROGRESS_BAR", "INIT", 0);
					return false;
				}
				// 進捗バーを進める
				CallServiceRequest("PROGRESS_BAR", "UPDATE", cnt++);
			}
			// 進捗バーを初期化する
			CallServiceRequest("PROGRESS_BAR", "INIT", m_list.Count);

			return true;
		}


	}//ScpiCommands

}//namespace end
