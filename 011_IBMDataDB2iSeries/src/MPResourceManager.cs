/*
 * Supplies the fixed English texts of the provider's exception messages and the display texts of
 * its property attributes. Plain messages are read-only properties that each return a constant
 * string. Messages that need context are static methods that join their string arguments into the
 * sentence by concatenation, with no formatting, quoting or escaping of the inserted text.
 * GetString does no table lookup: it builds the text from the key itself. No member holds state or
 * reads configuration, so a message depends only on its arguments.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;

    /// <summary>
    /// Messages of the provider's exceptions, and the texts of its property attributes.
    /// </summary>
    internal static class MPResourceManager
    {
        // Attribute texts: a key such as "PropertyCategory_Pooling" reads as the part after '_'.
        internal static string GetString(string name)
        {
            // Only the first underscore splits. "PropertyCategory_Pooling" gives "Pooling" and
            // "A_B_C" gives "B_C". A key without '_' comes back whole, and a key ending in '_'
            // gives an empty string. A null name throws NullReferenceException at IndexOf.
            int i = name.IndexOf('_');
            return (i >= 0) ? name.Substring(i + 1) : name;
        }

        /// <summary>
        /// Each property builds no new text per call: it returns the same string literal every
        /// time.
        /// </summary>
        internal static string ArgumentTooLong { get { return "The argument is too long."; } }
        internal static string ArgumentTooShort { get { return "The argument is too short."; } }
        internal static string BaseTableInformationNotFound { get { return "Base table information was not found for the select command."; } }
        internal static string BinaryToStringConversionError { get { return "The binary value could not be converted to a string."; } }
        internal static string BufferTooSmall { get { return "The buffer is too small for the requested length."; } }
        internal static string CannotGetNULLValue { get { return "The value is null and cannot be returned as this type."; } }
        internal static string CannotUpdateReadOnlyTable { get { return "The table is read-only and cannot be updated."; } }
        internal static string CmdBuilderDoesNotSupportMultipleBaseTables { get { return "Commands cannot be generated for a select command over more than one base table."; } }
        internal static string CommError { get { return "A communication error occurred."; } }
        internal static string CommandNotInCorrectFormat { get { return "The command text is not in the correct format."; } }
        internal static string CommandReturnedNoColumnInformation { get { return "The command returned no column information."; } }
        internal static string CommandTypeNotSelect { get { return "The select command is not a SELECT statement."; } }
        internal static string ConnectionAlreadyOpen { get { return "The connection is already open."; } }
        internal static string ConnectionNotOpen { get { return "The connection is not open."; } }
        internal static string ConnectionFailed { get { return "The connection to the server failed."; } }
        internal static string ConnectionTimeout { get { return "The connection attempt timed out."; } }
        internal static string ConversionError { get { return "A data conversion error occurred."; } }
        internal static string DataAdapterNotInitialized { get { return "The data adapter or its select command is not set."; } }
        internal static string DataTypeInvalid { get { return "The data type is not valid."; } }
        internal static string EmptyPropertyName { get { return "A property name is empty."; } }
        internal static string EmptyPropertyValue { get { return "A property value is empty."; } }
        internal static string HostDoesNotSupportThisFeature { get { return "The server does not support this feature."; } }
        internal static string InternalDCError { get { return "An internal error occurred in the data access library."; } }
        /// <summary>
        /// Ends with ": " so that a return code can be appended directly. For example, appending
        /// -12 gives "Return code of the data access library: -12".
        /// </summary>
        internal static string InternalDCErrorDetails { get { return "Return code of the data access library: "; } }
        internal static string InvalidConnectionString { get { return "The connection string is not valid."; } }
        internal static string InvalidDay { get { return "The day is not valid."; } }
        internal static string InvalidDecFloat16Format { get { return "The value is not a valid DECFLOAT(16) number."; } }
        internal static string InvalidDecFloat16Range { get { return "The value is outside the range of DECFLOAT(16)."; } }
        internal static string InvalidDecFloat34Format { get { return "The value is not a valid DECFLOAT(34) number."; } }
        internal static string InvalidDecFloat34Range { get { return "The value is outside the range of DECFLOAT(34)."; } }
        internal static string InvalidDecimalFormat { get { return "The value is not a valid decimal number."; } }
        internal static string InvalidDecimalRange { get { return "The value is outside the range of the decimal type."; } }
        internal static string InvalidHour { get { return "The hour is not valid."; } }
        /// <summary>
        /// InvalidLength and InvalidOffset word the rule as "greater than or equal to zero", so
        /// zero itself is a valid value in these messages.
        /// </summary>
        internal static string InvalidLength { get { return "The length must be greater than or equal to zero."; } }
        internal static string InvalidMethodCallOnDisposedObject { get { return "The method cannot be called on a disposed object."; } }
        internal static string InvalidMicrosecond { get { return "The microsecond is not valid."; } }
        internal static string InvalidMinute { get { return "The minute is not valid."; } }
        internal static string InvalidMonth { get { return "The month is not valid."; } }
        internal static string InvalidNumberFormat { get { return "The value is not a valid number."; } }
        internal static string InvalidNumericFormat { get { return "The value is not a valid numeric number."; } }
        internal static string InvalidOffset { get { return "The offset must be greater than or equal to zero."; } }
        internal static string InvalidOperationOnDisposedObject { get { return "The operation is not valid on a disposed object."; } }
        internal static string InvalidSecond { get { return "The second is not valid."; } }
        internal static string InvalidYear { get { return "The year is not valid."; } }
        internal static string MaximumPoolSizeExceeded { get { return "The maximum pool size was exceeded."; } }
        /// <summary>
        /// A bare upper-case word rather than a sentence, unlike the messages around it.
        /// </summary>
        internal static string No { get { return "NO"; } }
        internal static string NoLongerInTransactionMode { get { return "The transaction is no longer active."; } }
        internal static string NullCommand { get { return "The command is null."; } }
        internal static string NullCompareValue { get { return "The value to compare is null."; } }
        internal static string NullConnection { get { return "The connection is null."; } }
        internal static string ParameterOutOfRange { get { return "The parameter is out of range."; } }
        internal static string StatementDoesNotContainKey { get { return "The select command does not return a key column."; } }
        internal static string StringToBinaryConversionError { get { return "The string could not be converted to a binary value."; } }
        internal static string TransactionFailedMessage { get { return "The transaction failed."; } }
        internal static string UnexpectedError { get { return "An unexpected error occurred."; } }
        /// <summary>
        /// Capitalised as a single word and without a trailing period, like No.
        /// </summary>
        internal static string Unknown { get { return "Unknown"; } }
        internal static string UnsupportedDataType { get { return "The data type is not supported."; } }
        internal static string UnsupportedHostVersion { get { return "The server version is not supported."; } }
        internal static string UnsupportedTypeMapping { get { return "The type mapping is not supported."; } }

        /// <summary>
        /// The article is always "A", whatever the type text is. For example, "Date" gives "A Date
        /// cannot be initialized with this string."
        /// </summary>
        internal static string CannotInitializeWithString(string type) { return "A " + type + " cannot be initialized with this string."; }
        /// <summary>
        /// The level is inserted unchanged. Passing an enum's ToString text, such as "Chaos", gives
        /// "The isolation level Chaos is not supported."
        /// </summary>
        internal static string InvalidIsolationLevel(string level) { return "The isolation level " + level + " is not supported."; }
        internal static string InvalidNumberOfRestrictions(string collection) { return "Too many restrictions for the " + collection + " collection."; }
        internal static string InvalidPropertyName(string name) { return "The property name " + name + " is not valid."; }
        internal static string InvalidPropertyValue(string name) { return "The value of property " + name + " is not valid."; }
        /// <summary>
        /// The arguments are in the order collection then value, but the text shows the value
        /// first. ("Procedures", "X") gives "The restriction value X is not valid for the
        /// Procedures collection."
        /// </summary>
        internal static string InvalidRestrictionValue(string collection, string value) { return "The restriction value " + value + " is not valid for the " + collection + " collection."; }
        internal static string InvalidSchemaRequested(string collection) { return "The schema collection " + collection + " is not supported."; }
        /// <summary>
        /// String concatenation treats a null argument as empty, so a null type gives "The  value
        /// is null." with two spaces. The same holds for every method here.
        /// </summary>
        internal static string NullValueException(string type) { return "The " + type + " value is null."; }
        /// <summary>
        /// For example, "Int16" gives "The value does not fit into a Int16." The article is not
        /// adapted to the word.
        /// </summary>
        internal static string NumericValueOverflow(string type) { return "The value does not fit into a " + type + "."; }
        internal static string ObjectTypeNotCorrect(string type) { return "The object must be of type " + type + "."; }
        internal static string ParameterConversionError(string parameter) { return "Parameter " + parameter + " could not be converted."; }
        internal static string ParameterMustNotBeNull(string name) { return "The parameter " + name + " must not be null."; }
        /// <summary>
        /// Row and column arrive as strings, so the caller chooses their format. For example, ("3",
        /// "NAME") gives "The value in row 3, column NAME could not be converted."
        /// </summary>
        internal static string ResultDataConversionError(string row, string col) { return "The value in row " + row + ", column " + col + " could not be converted."; }
        /// <summary>
        /// Joins the type and the message with ": ". ("System.FormatException", "Bad input") gives
        /// "Unexpected exception System.FormatException: Bad input".
        /// </summary>
        internal static string UnexpectedException(string type, string message) { return "Unexpected exception " + type + ": " + message; }
    }
}
