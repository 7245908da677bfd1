namespace IBM.Data.DB2
{
  using System;
  using System.Text;
  using System.ComponentModel.Design;

//////////////////////////////////////////////////////////////////////////////
// DB2StringBuilderTS is a TS class that has the same functionality as
// System.Text.StringBuilder. The interface is not the same
// because we don't use methods we don't need.

  internal class DB2StringBuilderTS
  {
    //////////////////////////////////////////////
    // InstanceVariables
    //////////////////////////////////////////////
    private StringBuilder sb;
    /// <summary>
    /// Static, so it is shared by every instance. Setting it changes what ToString returns for all
    /// of them at once.
    /// </summary>
    internal static bool bTS=false;

    //////////////////////////////////////////////
		// Constructor DB2StringBuilderTS
    //////////////////////////////////////////////
    //
    // Constructor of the StringBuilderTS class. Just creates the 
    // internal StringBuilder.
    // It calls the constructor of the internal StringBuilder.
    internal DB2StringBuilderTS( string     szInit) 
    { 
      sb = new StringBuilder(szInit);
    }

    //////////////////////////////////////////////////
    // Method Append
    //////////////////////////////////////////////////
    internal void Append(string szData) 
    {
      sb.Append(szData);
    }
    //////////////////////////////////////////////////
    // Method Remove
    //////////////////////////////////////////////////
    internal void Remove(int iStart, int iLen) 
    {
      // Throws ArgumentOutOfRangeException if iStart or iLen is negative, or iStart + iLen exceeds
      // Length.
      sb.Remove(iStart, iLen);
    }
    //////////////////////////////////////////////////
    // Property Length
    //////////////////////////////////////////////////
    internal int Length 
    {
      get 
      { 
        // Counts only the buffered text, never the tick prefix that ToString may add.
        return sb.Length;
      } 
    }
    
    //////////////////////////////////////////////////
    // Method ToString
    //////////////////////////////////////////////////
    override public string ToString() 
    { 
      if(bTS==false) 
      {
        return sb.ToString();
      }
      else
      {
        // DateTime.Now.Ticks is a long, so + concatenates its decimal digits directly before the
        // text with no separator. Each call reads the clock again, so two calls on unchanged
        // content can return different strings.
        return(System.DateTime.Now.Ticks+sb.ToString());
      }
    }
  }  // DB2StringBuilderTS
} // IBM.Data.DB2
