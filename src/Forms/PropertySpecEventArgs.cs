using System;

namespace SignalStudio.Forms
{
	/// <summary>
	/// Event data for PropertySpecEventHandler.
	/// </summary>
	public class PropertySpecEventArgs : EventArgs
	{
	}
}
