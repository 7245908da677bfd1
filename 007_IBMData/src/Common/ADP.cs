/*
 * Builds the exceptions the providers throw, each with a message read from Res under a resource
 * key and formatted with the call's arguments, and holds a few shared values and helpers. The
 * factories return the exception instead of throwing it, so callers write throw ADP.X(...), and
 * TraceException lets a caller log one on the way. Beside them sit a null check, pointer
 * arithmetic, ready-made completed, cancelled or faulted tasks, and the routine that makes a
 * result set's column names unique for a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;

namespace IBM.Data
{
  /// <summary>
  /// Exceptions and small helpers shared by both provider families. Each factory returns the
  /// exception its name says; the message comes from Res under the key named in the call.
  /// ODC derives from this class and calls the general factories unqualified.
  /// </summary>
  internal class ADP
  {
    /// <summary>
    /// Static and writable, so a new value applies to every caller that reads it afterwards, on any
    /// thread, for the life of the AppDomain.
    /// </summary>
    internal static int DefaultCommandTimeout = 30; // not const: the Prireria pool sets it from its settings
    internal const string UpdateCommand = "UpdateCommand";

    // Codes for InitializationFailed beyond the numbered steps (1 to 9) of the library load.
    internal const int SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size = 10;
    /// <summary>
    /// These codes go in the code argument of InitializationFailed, which places them in its
    /// message.
    /// </summary>
    internal const int LOADED_DRIVER_VERSION_MISMATCH = 11;

    /// <summary>
    /// Task.FromResult gives a finished task, so async paths can return these two shared instances
    /// instead of making a new task per call.
    /// </summary>
    internal static readonly Task<bool> TrueTask = Task.FromResult(true);
    internal static readonly Task<bool> FalseTask = Task.FromResult(false);

    // ---- general ----
    static internal Exception Argument(string message) { return new ArgumentException(message); }
    /// <summary>
    /// ArgumentNull and ArgumentOutOfRange set only ParamName and leave the message to the
    /// framework's default; the forms taking a message set no ParamName.
    /// </summary>
    static internal Exception ArgumentNull(string parameter) { return new ArgumentNullException(parameter); }
    static internal Exception ArgumentOutOfRange(string parameter) { return new ArgumentOutOfRangeException(parameter); }
    /// <summary>
    /// The index is a format argument of the ADP_IndexOutOfRange message; IfxTextReader throws this
    /// for a column below 0 or at FieldCount or above.
    /// </summary>
    static internal Exception IndexOutOfRange(object index) { return new IndexOutOfRangeException(Res.GetString("ADP_IndexOutOfRange", index)); }
    static internal Exception InvalidCast() { return new InvalidCastException(); }
    static internal Exception InvalidOperation() { return new InvalidOperationException(); }
    static internal Exception InvalidOperation(string message) { return new InvalidOperationException(message); }
    static internal Exception NotSupported() { return new NotSupportedException(); }
    static internal Exception NotSupported(string message) { return new NotSupportedException(message); }
    static internal Exception Overflow() { return new OverflowException(); }
    /// <summary>
    /// DataProvider gives a plain InvalidOperationException, so a catch for
    /// InvalidOperationException also catches it and cannot tell it from InvalidOperation(message).
    /// </summary>
    static internal Exception DataProvider(string message) { return new InvalidOperationException(message); }

    /// <summary>Writes the exception to the trace listeners and hands it back for the caller to throw.</summary>
    static internal T TraceException<T>(T e) where T : Exception
    {
      // Writes "type full name: message" under the category ADP to Trace.Listeners; calls to Trace
      // are compiled in only when TRACE is defined for this assembly, and without it nothing is
      // written but the exception is still returned, so throw ADP.TraceException(e) behaves the
      // same either way.
      Trace.WriteLine(e.GetType().FullName + ": " + e.Message, "ADP");
      return e;
    }

    static internal void CheckArgumentNull(object value, string parameter)
    {
      // Only null throws; an empty string or any other value passes, and the exception's ParamName
      // is the name given.
      if (value == null)
        throw ArgumentNull(parameter);
    }

    /// <summary>
    /// True for both null and ""; a string of spaces counts as not empty.
    /// </summary>
    static internal bool IsEmpty(string value) { return string.IsNullOrEmpty(value); }

    /// <summary>Ordinal, case-sensitive comparison of source names.</summary>
    static internal int SrcCompare(string strA, string strB) { return string.CompareOrdinal(strA, strB); }

    /// <summary>
    /// Adds through Int64, so a negative offset moves back: base 0x1000 with offset -16 gives
    /// 0xFF0. In a 32-bit process the IntPtr constructor throws OverflowException when the sum does
    /// not fit in 32 bits.
    /// </summary>
    static internal IntPtr IntPtrOffset(IntPtr pbase, int offset) { return new IntPtr(pbase.ToInt64() + offset); }

    static internal Task<T> CreatedTaskWithCancellation<T>()
    {
      // The task is already cancelled when returned: IsCanceled is true and awaiting it throws
      // TaskCanceledException.
      TaskCompletionSource<T> source = new TaskCompletionSource<T>();
      source.SetCanceled();
      return source.Task;
    }

    static internal Task<T> CreatedTaskWithException<T>(Exception e)
    {
      // The task is already faulted with e: awaiting it rethrows e, while Task.Exception holds e
      // inside an AggregateException.
      TaskCompletionSource<T> source = new TaskCompletionSource<T>();
      source.SetException(e);
      return source.Task;
    }

    /// <summary>
    /// Makes the column names usable as DataTable column names, as a fill names them: an empty
    /// name becomes ColumnN, and a name met before (ignoring case) gets the first free number.
    /// A null entry (a column left out) stays null.
    /// </summary>
    static internal void BuildSchemaTableInfoTableNames(string[] columnNames)
    {
      // The first pass collects every non-empty original name, ignoring case, so a made-up name
      // never takes a name a later column already has. Worked example: {"", "Column1", "a", "A"}
      // gives used = {Column1, a}; the empty name skips Column1 and becomes Column2, Column1 and a
      // stay, and A, already seen as a, becomes A1.
      HashSet<string> used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      foreach (string name in columnNames)
        if (!string.IsNullOrEmpty(name))
          used.Add(name);
      // seen holds only the names placed so far in this pass, while used also holds every
      // original, so a column is renamed only when an earlier one took its name, and its new name
      // avoids all of them; the resulting names are unique ignoring case.
      HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      // Not reset between empty names, so each empty name starts its search at the number the
      // previous one took; as that name is now in used, the loop moves past it to Column3 and on.
      int unnamed = 1;
      for (int i = 0; i < columnNames.Length; i++)
      {
        string name = columnNames[i];
        // A null entry is neither renamed nor added to used or seen, so it reserves no name.
        if (name == null)
          continue;
        if (name.Length == 0)
        {
          while (used.Contains("Column" + unnamed.ToString(CultureInfo.InvariantCulture)))
            unnamed++;
          name = "Column" + unnamed.ToString(CultureInfo.InvariantCulture);
        }
        else if (seen.Contains(name))
        {
          // The suffix search restarts at 1 for each duplicate: three columns named x become x, x1
          // and x2, the third finding x1 taken and moving to x2.
          int n = 1;
          while (used.Contains(name + n.ToString(CultureInfo.InvariantCulture)))
            n++;
          name = name + n.ToString(CultureInfo.InvariantCulture);
        }
        used.Add(name);
        seen.Add(name);
        // The array is changed in place; the caller reads the new names from the same array it
        // passed.
        columnNames[i] = name;
      }
    }

    // ---- arguments ----
    static internal Exception ArrayLength_InvalidParameterDirection(string parameterName) { return Argument(Res.GetString("ArrayLength_InvalidParameterDirection", parameterName)); }
    static internal Exception ArrayLength_InvalidParameterPrecisionOrScale(string parameterName, string property) { return Argument(Res.GetString("ArrayLength_InvalidParameterPrecisionOrScale", parameterName, property)); }
    static internal Exception ArrayLength_InvalidParameterValue(string parameterName, string property) { return Argument(Res.GetString("ArrayLength_InvalidParameterValue", parameterName, property)); }
    static internal Exception ArrayLength_InvalidValue(string parameterName, int length) { return Argument(Res.GetString("ArrayLength_InvalidValue", parameterName, length)); }
    /// <summary>
    /// Builds ArgumentNullException directly with ParamName set to parameter; both Type arguments
    /// are read for their Name, so neither may be null.
    /// </summary>
    static internal Exception CollectionNullValue(string parameter, Type collection, Type itemType) { return new ArgumentNullException(parameter, Res.GetString("ADP_CollectionNullValue", collection.Name, itemType.Name)); }
    static internal Exception CollectionRemoveInvalidObject(Type itemType, object collection) { return Argument(Res.GetString("ADP_CollectionRemoveInvalidObject", itemType.Name, collection.GetType().Name)); }
    static internal Exception CollectionUniqueValue(Type itemType, string property, object value) { return Argument(Res.GetString("ADP_CollectionUniqueValue", itemType.Name, property, value)); }
    static internal Exception DB2MetaDataFactory_TooManyRestrictions(string collection) { return Argument(Res.GetString("DB2MetaDataFactory_TooManyRestrictions", collection)); }
    static internal Exception IfxMetaDataFactory_TooManyRestrictions(string collection) { return Argument(Res.GetString("IfxMetaDataFactory_TooManyRestrictions", collection)); }
    static internal Exception EmptyDatabaseName() { return Argument(Res.GetString("ADP_EmptyDatabaseName")); }
    static internal Exception IdentifierIsNotQuoted() { return Argument(Res.GetString("ADP_IdentifierIsNotQuoted")); }
    static internal Exception InvalidCommandTimeout(int value) { return Argument(Res.GetString("ADP_InvalidCommandTimeout", value)); }
    /// <summary>
    /// The command type is cast to int, so the message shows its number rather than its enum name.
    /// </summary>
    static internal Exception InvalidCommandType(CommandType value) { return Argument(Res.GetString("ADP_InvalidCommandType", (int)value)); }
    static internal Exception InvalidConnectionOption(string key) { return Argument(Res.GetString("ADP_InvalidConnectionOption", key)); }
    static internal Exception InvalidDataRowVersion(string parameterName, int value) { return Argument(Res.GetString("ADP_InvalidDataRowVersion", parameterName, value)); }
    static internal Exception InvalidDataType(TypeCode typeCode) { return Argument(Res.GetString("ADP_InvalidDataType", typeCode)); }
    /// <summary>
    /// Arguments reach Res as value first, then parameterName, the reverse of
    /// InvalidDataRowVersion's order.
    /// </summary>
    static internal Exception InvalidParameterDirection(int value, string parameterName) { return Argument(Res.GetString("ADP_InvalidParameterDirection", value, parameterName)); }
    static internal Exception InvalidRootTag(string value) { return Argument(Res.GetString("DB2XmlCommand_InvalidRootTag", value)); }
    static internal Exception InvalidSizeValue(int value) { return Argument(Res.GetString("ADP_InvalidSizeValue", value)); }
    static internal Exception InvalidUpdateRowSource(int value) { return Argument(Res.GetString("ADP_InvalidUpdateRowSource", value)); }
    static internal Exception InvalidXMLBadVersion() { return Argument(Res.GetString("ADP_InvalidXMLBadVersion")); }
    static internal Exception InvalidXmlCommandText(string value) { return Argument(Res.GetString("DB2XmlCommand_InvalidCommandText", value)); }
    static internal Exception NotAPermissionElement() { return Argument(Res.GetString("ADP_NotAPermissionElement")); }
    /// <summary>
    /// Object arguments such as collection are read with GetType(), here and in the factories
    /// below, so a null there throws NullReferenceException instead of building the exception.
    /// </summary>
    static internal Exception ParametersIsNotParent(Type parameterType, string parameterName, object collection) { return Argument(Res.GetString("ADP_CollectionIsNotParent", parameterType.Name, parameterName, collection.GetType().Name)); }
    static internal Exception ParametersIsParent(Type parameterType, string parameterName, object collection) { return Argument(Res.GetString("ADP_CollectionIsParent", parameterType.Name, parameterName, collection.GetType().Name)); }
    static internal Exception ParameterNull(string parameter, object collection, Type parameterType) { return new ArgumentNullException(parameter, Res.GetString("ADP_CollectionNullValue", collection.GetType().Name, parameterType.Name)); }
    /// <summary>
    /// Index failures build IndexOutOfRangeException directly, not through Argument, so a catch for
    /// ArgumentException does not see them.
    /// </summary>
    static internal Exception ParametersMappingIndex(int index, object collection) { return new IndexOutOfRangeException(Res.GetString("ADP_CollectionIndexInt32", index, collection.GetType().Name)); }
    static internal Exception ParametersSourceIndex(string parameterName, object collection, Type parameterType) { return new IndexOutOfRangeException(Res.GetString("ADP_CollectionIndexString", parameterType.Name, parameterName, collection.GetType().Name)); }
    /// <summary>
    /// A null value is shown as the word null rather than by calling GetType on it.
    /// </summary>
    static internal Exception InvalidParameterType(object collection, Type parameterType, object value) { return new InvalidCastException(Res.GetString("ADP_CollectionInvalidType", collection.GetType().Name, parameterType.Name, value == null ? "null" : value.GetType().Name)); }
    /// <summary>
    /// ParamName is always "dataIndex", whatever the caller's parameter is called; maxLength and
    /// index fill the message.
    /// </summary>
    static internal Exception InvalidSourceBufferIndex(int maxLength, long index) { return new ArgumentOutOfRangeException("dataIndex", Res.GetString("ADP_InvalidSourceBufferIndex", maxLength, index)); }
    static internal Exception UnknownDataType(Type dataType) { return Argument(Res.GetString("ADP_UnknownDataType", dataType.FullName)); }
    /// <summary>
    /// The type code is shown as its number, followed by the full name of the type.
    /// </summary>
    static internal Exception UnknownDataTypeCode(Type dataType, TypeCode typeCode) { return Argument(Res.GetString("ADP_UnknownDataTypeCode", (int)typeCode, dataType.FullName)); }
    static internal Exception WrongType(Type type) { return Argument(Res.GetString("ADP_WrongType", type.FullName)); }

    // ---- not supported ----
    static internal Exception DbTypeNotSupported(DbType dbType, Type enumType) { return NotSupported(Res.GetString("ADP_DbTypeNotSupported", dbType, enumType.Name)); }
    static internal Exception DDTypeNotSupported(object ddType, Type enumType) { return NotSupported(Res.GetString("ADP_DDTypeNotSupported", ddType, enumType.Name)); }
    static internal Exception DeriveParametersNotSupported(IDbCommand command) { return NotSupported(Res.GetString("ADP_DeriveParametersNotSupported", command.GetType().Name, command.CommandType)); }
    static internal Exception ParallelTransactionsNotSupported(object connection) { return NotSupported(Res.GetString("ADP_ParallelTransactionsNotSupported", connection.GetType().Name)); }
    static internal Exception PropertyOrKeywordNotSupported(string name) { return NotSupported(Res.GetString("ADP_PropertyOrKeywordNotSupported", name)); }
    static internal Exception UpdateNotSupportedWhenChainingOn() { return NotSupported(Res.GetString("DB2DataAdapter_UpdateNotAllowedWhenChainingOn")); }

    // ---- overflow ----
    static internal Exception DB2Types_DecimalOverflow() { return new OverflowException(Res.GetString("DB2Types_DecimalOverflow")); }
    static internal Exception Prireria_DecimalOverflow() { return new OverflowException(Res.GetString("Prireria_DecimalOverflow")); }
    static internal Exception SumOverflow(string method, string first, string second, string max) { return new OverflowException(Res.GetString("ADP_SumOverflow", method, first, second, max)); }

    // ---- state ----
    static internal Exception CanNotUpdateNewRow(string method) { return InvalidOperation(Res.GetString("DB2ResultSet_CanNotUpdateNewRow", method)); }
    static internal Exception ClosedConnectionError() { return InvalidOperation(Res.GetString("ADP_ClosedConnectionError")); }
    static internal Exception ColumnNotUpdatable(string column) { return InvalidOperation(Res.GetString("DB2ResultSet_ColumnNotUpdatable", column)); }
    static internal Exception CommandIsActive(object command, ConnectionState state) { return InvalidOperation(Res.GetString("ADP_CommandIsActive", command.GetType().Name, state)); }
    static internal Exception CommandTextRequired(string method) { return InvalidOperation(Res.GetString("ADP_CommandTextRequired", method)); }
    static internal Exception ConnectionAlreadyOpen(ConnectionState state) { return InvalidOperation(Res.GetString("ADP_ConnectionAlreadyOpen", state)); }
    static internal Exception ConnectionBusyWithUpdateBatch(string method) { return InvalidOperation(Res.GetString("DB2Connection_ConnectionBusyWithUpdateBatch", method)); }
    static internal Exception ConnectionRequired(string method) { return InvalidOperation(Res.GetString("ADP_ConnectionRequired", method)); }
    static internal Exception CursorClosed(string method) { return InvalidOperation(Res.GetString("DB2ResultSet_CursorClosed", method)); }
    static internal Exception DataReaderClosed(string method) { return InvalidOperation(Res.GetString("ADP_DataReaderClosed", method)); }
    static internal Exception DataReaderNoData() { return InvalidOperation(Res.GetString("ADP_DataReaderNoData")); }
    static internal Exception DB2BulkCopyAborted() { return InvalidOperation(Res.GetString("DB2BulkCopy_Aborted")); }
    static internal Exception DB2BulkCopy_DestinationNotExist(string column) { return InvalidOperation(Res.GetString("DB2BulkCopy_DestinationNotExist", column)); }
    static internal Exception DB2BulkCopy_InTransaction() { return InvalidOperation(Res.GetString("DB2BulkCopy_InTransaction")); }
    static internal Exception DB2BulkCopy_MappingConflict(string column, string source, string destination) { return InvalidOperation(Res.GetString("DB2BulkCopy_MappingConflict", column, source, destination)); }
    static internal Exception DB2BulkCopy_NumSrcColumnsGtDest() { return InvalidOperation(Res.GetString("DB2BulkCopy_NumSrcColumnsGtDest")); }
    static internal Exception DB2BulkCopy_SourceNotExist(string column) { return InvalidOperation(Res.GetString("DB2BulkCopy_SourceNotExist", column)); }
    static internal Exception DB2Command_SelectOnly(string method) { return InvalidOperation(Res.GetString("DB2Command_SelectOnly", method)); }
    static internal Exception DB2_ExclusiveUseOfConnection(string user) { return InvalidOperation(Res.GetString("DB2_ExclusiveUseOfConnection", user)); }
    static internal Exception DB2_NoMoreData() { return InvalidOperation(Res.GetString("DB2_NoMoreData")); }
    static internal Exception DB2_ObjectNotAccessibleFromCurrentRow() { return InvalidOperation(Res.GetString("DB2_ObjectNotAccessibleFromCurrentRow")); }
    static internal Exception DynamicSQLJoinUnsupported() { return InvalidOperation(Res.GetString("ADP_DynamicSQLJoinUnsupported")); }
    static internal Exception DynamicSQLNestedQuote(string name, string quote) { return InvalidOperation(Res.GetString("ADP_DynamicSQLNestedQuote", name, quote)); }
    static internal Exception DynamicSQLNoKeyInfo(string command) { return InvalidOperation(Res.GetString("ADP_DynamicSQLNoKeyInfo", command)); }
    static internal Exception DynamicSQLNoTableInfo() { return InvalidOperation(Res.GetString("ADP_DynamicSQLNoTableInfo")); }
    static internal Exception DynamicSQLReadOnly(string command) { return InvalidOperation(Res.GetString("ADP_DynamicSQLReadOnly", command)); }
    static internal Exception IfxBulkCopy_DestinationNotExist(string column) { return InvalidOperation(Res.GetString("IfxBulkCopy_DestinationNotExist", column)); }
    static internal Exception IfxBulkCopy_MappingConflict(string column, string source, string destination) { return InvalidOperation(Res.GetString("IfxBulkCopy_MappingConflict", column, source, destination)); }
    static internal Exception IfxBulkCopy_NumSrcColumnsGtDest() { return InvalidOperation(Res.GetString("IfxBulkCopy_NumSrcColumnsGtDest")); }
    static internal Exception IfxBulkCopy_SourceNotExist(string column) { return InvalidOperation(Res.GetString("IfxBulkCopy_SourceNotExist", column)); }
    static internal Exception IfxCommand_SelectOnly(string method) { return InvalidOperation(Res.GetString("IfxCommand_SelectOnly", method)); }
    static internal Exception Ifx_ExclusiveUseOfConnection(string user) { return InvalidOperation(Res.GetString("Ifx_ExclusiveUseOfConnection", user)); }
    static internal Exception Ifx_NoMoreData() { return InvalidOperation(Res.GetString("Ifx_NoMoreData")); }
    static internal Exception Ifx_ObjectNotAccessibleFromCurrentRow() { return InvalidOperation(Res.GetString("Ifx_ObjectNotAccessibleFromCurrentRow")); }
    /// <summary>
    /// code is one of the numbered load steps or a code declared at the top of this class, such as
    /// 10 or 11; item and detail go into the same message.
    /// </summary>
    static internal Exception InitializationFailed(int code, string item, string detail) { return InvalidOperation(Res.GetString("ADP_InitializationFailed", code, item, detail)); }
    static internal Exception MissingProperty(string owner, string property) { return InvalidOperation(Res.GetString("DB2_MissingProperty", owner, property)); }
    static internal Exception MissingSourceCommand() { return InvalidOperation(Res.GetString("ADP_MissingSourceCommand")); }
    static internal Exception MissingSourceCommandConnection() { return InvalidOperation(Res.GetString("ADP_MissingSourceCommandConnection")); }
    static internal Exception NeedsScrollableCursor(string method) { return InvalidOperation(Res.GetString("DB2ResultSet_NeedsScrollableCursor", method)); }
    static internal Exception NeedsUpdatableCursor(string method) { return InvalidOperation(Res.GetString("DB2ResultSet_NeedsUpdatableCursor", method)); }
    static internal Exception NoConnectionString() { return InvalidOperation(Res.GetString("ADP_NoConnectionString")); }
    static internal Exception NoQuoteChange() { return InvalidOperation(Res.GetString("ADP_NoQuoteChange")); }
    /// <summary>
    /// index and lastIndex are long, so offsets beyond int range keep their full value in the
    /// message.
    /// </summary>
    static internal Exception NonSeqByteAccess(long index, long lastIndex, string method) { return InvalidOperation(Res.GetString("ADP_NonSeqByteAccess", index, lastIndex, method)); }
    static internal Exception OpenConnectionPropertySet(string property, ConnectionState state) { return InvalidOperation(Res.GetString("ADP_OpenConnectionPropertySet", property, state)); }
    static internal Exception OpenConnectionRequired(string method, ConnectionState state) { return InvalidOperation(Res.GetString("ADP_OpenConnectionRequired", method, state)); }
    static internal Exception OperationInterrupted(string method, string reason) { return InvalidOperation(Res.GetString("ADP_Interrupted", method, reason)); }
    static internal Exception PoolFull() { return InvalidOperation(Res.GetString("ADP_PoolFull")); }
    static internal Exception Reenlist() { return InvalidOperation(Res.GetString("ADP_Reenlist")); }
    static internal Exception RowsHasBeenDeleted(string method) { return InvalidOperation(Res.GetString("DB2ResultSet_RowsHasBeenDeleted", method)); }
    static internal Exception TransactionConnectionMismatch() { return InvalidOperation(Res.GetString("ADP_TransactionConnectionMismatch")); }
    static internal Exception TransactionRequired() { return InvalidOperation(Res.GetString("ADP_TransactionRequired_Execute")); }
    /// <summary>
    /// Reads transaction.GetType(), so transaction must not be null.
    /// </summary>
    static internal Exception TransactionZombied(object transaction) { return InvalidOperation(Res.GetString("ADP_TransactionZombied", transaction.GetType().Name)); }
    static internal Exception UpdatableRecordNotCreatedByResultSet() { return InvalidOperation(Res.GetString("DB2ResultSet_UpdatableRecordNotCreatedByResultSet")); }
    /// <summary>
    /// Builds DBConcurrencyException, which derives from SystemException and not from
    /// InvalidOperationException, so a catch for InvalidOperationException does not catch it.
    /// </summary>
    static internal Exception UpdateDeleteConcurrencyViolation(string method) { return new DBConcurrencyException(Res.GetString("ADP_UpdateConcurrencyViolation", method)); }
    static internal Exception WhereClauseUnspecifiedValue(string column, string parameter, string sourceColumn) { return InvalidOperation(Res.GetString("ADP_WhereClauseUnspecifiedValue", column, parameter, sourceColumn)); }
  }
}
