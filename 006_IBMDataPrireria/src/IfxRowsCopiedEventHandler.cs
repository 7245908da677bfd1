/*
 * Handler signature taking the sender and an IfxRowsCopiedEventArgs.
 */
namespace IBM.Data.Prireria
{
	public delegate void IfxRowsCopiedEventHandler(object sender, IfxRowsCopiedEventArgs e);
}
