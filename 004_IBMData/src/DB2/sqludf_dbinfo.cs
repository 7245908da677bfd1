using System;

using System.Data.Common;
using System.Data.SqlTypes;

namespace IBM.Data.DB2
{
  #region SchemaInfo is propertybag
  
  /// <summary>
  /// Read-only view of the context information a user-defined function receives.
  /// </summary>
  public interface sqludf_dbinfo
  {
    String dbname {get;}            /* Name of the database being connected to  */
    String authid {get;}            /* Authorization ID under which UDF executs */
    String tbschema {get;}          /* Schema name part of original fullname    */
    String tbname {get;}            /* Table name part of original fullname     */
    String colname {get;}           /* Column name part of original fullname    */
    String ver_rel {get;}           /* Version and Release                      */
    String appl_id {get;}           /* Application ID                           */

    /// <summary>
    /// Check platform to choose between the cs and mvs views of codepg.
    /// </summary>
    DB2_UDF_PLATFORM platform {get;}          /* Operating System Platform type */
    /// <summary>
    /// codepg is a union, so read cdpg_cs or cdpg_mvs according to platform.
    /// </summary>
    db_cdpg codepg {get;}                /* CCSID infoormation             */
    Int32 procid {get;}                /* Reserved                       */
    /// <summary>
    /// One flag per column of the target table, true for each column the statement may modify.
    /// </summary>
    bool[] tfcolumn {get;}          /* Columns of the Target Table that will   */
                                              /* be modified in this SQL statement*/
                                              /* The array will contain 'TRUE'   */
                                              /* value for every column of the   */
                                              /* target table that may be modified*/
                                              /* If the column is not in the     */
                                              /* appropriate list of target cols  */
                                              /* on the INSERT, UPDATE, or SET    */
                                              /* transition variable statement,   */
                                              /* or the statement is a DELETE     */
                                              /* the column's 'TRUE' value will   */
                                              /* be set to 'FALSE'. If SQLCODE,    */
                                              /* SQLSTATE, or SQLUDF_MSG_TEXT      */
                                              /* were specified in the list of    */
                                              /* target columns of the SET         */
                                              /* transition variable statement,   */
                                              /* the SQLCODE, SQLSTATE, and /     */
                                              /* or SQLUDF_MSG_TEXT                */
                                              /* RETURNS or FINAL CALL cols the   */
}
#endregion
}
