/*
 * Describes database information handed to a user-defined function as a read-only interface. Its
 * codepg property returns a 48-byte union in which two code-page layouts overlay the same storage
 * starting at offset zero.
 */
namespace IBM.Data.DB2 {
  //small struct, optimize for memory space
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size=48)]
  public struct db2_mvs_cdpg {
    /// <summary>
    /// The seven int fields take consecutive 4-byte slots at offsets 0 through 24, the reserved
    /// byte sits at 28, and the declared Size of 48 pads the rest.
    /// </summary>
    [System.Runtime.InteropServices.FieldOffset(0)]
    public int ascii_sbcs;
    [System.Runtime.InteropServices.FieldOffset(4)]
    public int ascii_dbcs;
    [System.Runtime.InteropServices.FieldOffset(8)]
    public int ascii_mixed;
    [System.Runtime.InteropServices.FieldOffset(12)]
    public int ebcdic_sbcd;
    [System.Runtime.InteropServices.FieldOffset(16)]
    public int ebcdic_dbcs;
    [System.Runtime.InteropServices.FieldOffset(20)]
    public int ebcdic_mixed;
    [System.Runtime.InteropServices.FieldOffset(24)]
    public int encoding_scheme;
    [System.Runtime.InteropServices.FieldOffset(28)]
    public byte reserved;
  }

//********************
//union
//********************
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size=48)]
  public struct db_cdpg {
    /// <summary>
    /// Both members start at offset 0 and share the same 48 bytes, so writing either one changes
    /// what the other reads.
    /// </summary>
    [System.Runtime.InteropServices.FieldOffset(0)]
    public db2_cs_cdpg cdpg_cs;
    [System.Runtime.InteropServices.FieldOffset(0)]
    public db2_mvs_cdpg cdpg_mvs;
  }

  public interface sqludf_dbinfo {
    string dbname {get;}

    string authid {get;}

    string tbschema {get;}

    string tbname {get;}

    string colname {get;}

    string ver_rel {get;}

    string appl_id {get;}

    DB2_UDF_PLATFORM platform {get;}

    db_cdpg codepg {get;}

    int procid {get;}

    bool[] tfcolumn {get;}
  }
}
