/*
 * Handler signature for events carrying a PropertySpecEventArgs from a sender.
 */
namespace SignalStudio.Forms
{
	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
