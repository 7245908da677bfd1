using System.ComponentModel.Design;

namespace IBM.Data.DB2
{
  // The design-time designer named by DB2Command's [Designer] attribute; it adds nothing to ComponentDesigner.
  internal sealed class DB2CommandDesigner : ComponentDesigner
  {
  }
}
