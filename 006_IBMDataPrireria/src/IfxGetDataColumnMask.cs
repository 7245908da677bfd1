namespace IBM.Data.Prireria
{
  ///<summary> 
  ///Class <B>IfxGetDataColumnMask</B> - wrapper class for
  ///the CLI getdata column mask. Typemaps source to
  ///target dotnet types as per Section 2.8 of the
  ///DB2.NET Design Guide.  Handles alignment issues 
  ///during typemaps to machine types.
  ///</summary>
  internal sealed class IfxGetDataColumnMask
  {
    private unsafe CLI_COLUMNMASK* m_pGetDataColMask = null;

    internal unsafe IfxGetDataColumnMask(CLI_COLUMNMASK* pGetDataColMask)
    {
      GetDataColMaskPtr = pGetDataColMask;
    }

    internal unsafe CLI_COLUMNMASK* GetDataColMaskPtr
    {
      set 
			{ 
				m_pGetDataColMask = value; 
			}
    }

    // Clears the column bits before the next row; iSize, the native struct size, stays.
    internal unsafe void Reset()
    {
      m_pGetDataColMask->info = 0;
    }
  }
}
