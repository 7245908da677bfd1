/*
 * Class with only an empty parameterless constructor; it holds no state.
 */
namespace IBM.Data.U2.Ucinet
{
    class UciNls
    {
        public UciNls()
        {

        }
    }
}
