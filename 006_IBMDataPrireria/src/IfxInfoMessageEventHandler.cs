/*
 * Handler signature taking the sender and an IfxInfoMessageEventArgs.
 */
namespace IBM.Data.Prireria
{
    public delegate void IfxInfoMessageEventHandler(object sender, IfxInfoMessageEventArgs e);
}
