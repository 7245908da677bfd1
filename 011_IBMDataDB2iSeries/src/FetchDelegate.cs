/*
 * Callback signature that takes no parameters and returns no value.
 */
namespace IBM.Data.DB2.iSeries
{
    internal delegate void FetchDelegate();
}
