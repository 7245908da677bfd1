/*
 * Names four cursor kinds by the values 0 through 3.
 */
namespace IBM.Data.DB2
{
  public enum DB2CursorType
  {
    ForwardOnly = 0x0,
    Keyset = 0x1,
    Dynamic = 0x2,
    Static = 0x3
  }
}
