namespace IBM.Data.Prireria
{
    /// <summary>
    /// This class represents a RBA/LOID value to be retrieved
    /// usually for refetching the same LOB value
    /// </summary>
    public class IfxSmartLOBLocator
    {
    }
}
