/*
 * Handler signature taking the sender and an IfxRowUpdatedEventArgs.
 */
namespace IBM.Data.Prireria
{
	public delegate void IfxRowUpdatedEventHandler(object sender, IfxRowUpdatedEventArgs e);
}
