/*
 * Handler signature taking the sender and an IfxRowUpdatingEventArgs.
 */
namespace IBM.Data.Prireria
{
	public delegate void IfxRowUpdatingEventHandler(object sender, IfxRowUpdatingEventArgs e);
}
