using System;

using System.Data.Common;
using System.Data.SqlTypes;
using System.Xml;

namespace IBM.Data.DB2
{
    #region DB2Type

    /// <summary>
    /// Enumerates the types supported by DB2SQLType 
    /// </summary>
    
    /// <remarks>
    /// <para>
    /// The number for the enum values is exactly what is used by S390 or AS400 
    /// </para>
    /// </remarks>

    public enum DB2Type
    {
        /// <summary>
        /// Invalid DB2 data type.
        /// </summary>
        Invalid = 0,
        /// <summary>
        /// 16-bit signed integer. Corresponds to the <see cref='System.Int16'/> value type.
        /// </summary>
        SmallInt = 1,
        /// <summary>
        /// 32-bit signed integer. Corresponds to the <see cref='System.Int32'/> value type.
        /// </summary>
        Integer = 2,
        /// <summary>
        /// 64-bit signed integer. Corresponds to the <see cref='System.Int64'/> value type.
        /// </summary>
        BigInt = 3,
        /// <summary>
        /// A floating-point number within the range of -3.40E +38 through 3.40E +38. Corresponds to the <see cref='System.Single'/> value type.
        /// </summary>
        Real = 4,
        /// <summary>
        /// A floating-point number within the range -1.79E +308 through 1.79E +308. Corresponds to the <see cref='System.Double'/> value type.
        /// </summary>
        Double = 5,
        /// <summary>
        /// A floating-point number within the range of -1.79E +308 through 1.79E +308. Corresponds to the <see cref='System.Double'/> value type.
        /// </summary>
        Float = 6,
        /// <summary>
        /// A fixed-precision and scale numeric value between -10<superscript>38</superscript> -1 and 10<superscript>38</superscript> –1. Corresponds to the <see cref='System.Decimal'/> value type.
        /// </summary>
        Decimal = 7,
        /// <summary>
        /// A field whose data type is DECIMAL. Corresponds to the <see cref='IBM.Data.DB2Types.DB2Decimal'/>.
        /// </summary>
        Numeric = 8,
        /// <summary>
        /// Date data in the format yyyy-mm-dd. Corresponds to the <see cref='IBM.Data.DB2Types.DB2Date'/> value type.
        /// </summary>
        Date = 9,
        /// <summary>
        /// Time data in the format hh:mm:ss. Corresponds to the <see cref='IBM.Data.DB2Types.DB2Time'/> value type.
        /// </summary>
        Time = 10,
        /// <summary>
        /// Date & time data in the format yyyy-mm-dd hh:mm:ss.nnnnnnn. Corresponds to the <see cref='System.DateTime'/> value type.
        /// </summary>
        Timestamp = 11,
        /// <summary>
        /// A fixed-length character string. Corresponds to <see cref='DB2String'/>.
        /// </summary>
        Char = 12,
        /// <summary>
        /// A variable-length character string. Corresponds to <see cref='DB2String'/>.
        /// </summary>
        VarChar = 13,
        /// <summary>
        /// A varying length character string whose maximum length is greater than 4,000 bytes to 2,147,483,647 bytes. Corresponds to <see cref='DB2String'/>
        /// </summary>
        LongVarChar = 14,
        /// <summary>
        /// A fixed-length byte string. Corresponds to <see cref='DB2Binary'/>.
        /// </summary>
        Binary = 15,
        /// <summary>
        /// A variable-length byte string. Corresponds to <see cref='DB2Binary'/>
        /// </summary>
        VarBinary = 16,
        /// <summary>
        /// A varying length byte string whose maximum length is greater than 4,000 bytes to 2,147,483,647 bytes. Corresponds to <see cref='DB2Binary'/>
        /// </summary>
        LongVarBinary = 17,
        /// <summary>
        /// A fixed-length graphic string, consisting of double-byte characters. Corresponds to <see cref='DB2String'/>.
        /// </summary>
        Graphic = 18,
        /// <summary>
        /// A varying length graphic string, consisting of double-byte characters. Corresponds to <see cref='DB2String'/>.
        /// </summary>
        VarGraphic = 19,
        /// <summary>
        /// A varying length graphic string, consisting of double-byte characters, whose maximum length is greater than 4,000 bytes to 2,147,483,647 bytes. Corresponds to <see cref='DB2String'/>.
        /// </summary>
        LongVarGraphic = 20,
        /// <summary>
        /// String data to be stored in a separate location and retrieved, if needed, by the server at a later time. Corresponds to <see cref='DB2Clob'/>.
        /// </summary>
        Clob = 21,
        /// <summary>
        /// Binary data to be stored in a separate location and retrieved, if needed, by the server at a later time. Corresponds to <see cref='DB2Blob'/>.
        /// </summary>
        Blob = 22,
        /// <summary>
        /// Double-byte character large object data stored in a separate location, which may be retrieved at a later time. Corresponds to <see cref='DB2Clob'/>.
        /// </summary>
        DbClob = 23,
        /// <summary>
        /// A value contains link to the data in external files, can be of a structured user-defined type.Corresponds to <see cref='DB2Int32'/>.
        /// </summary>
        Datalink = 24,
        /// <summary>
        /// A varying-length string of bytes used to identify a row in a table. Corresponds to <see cref='IBM.Data.DB2Types.DB2RowId'/>.
        /// </summary>
        RowId = 25,
        /// <summary>
        /// Corresponds to <see cref='DB2Xml'/>.
        /// </summary>
        Xml = 26,
        /// <summary>
        /// Corresponds to <see cref='DB2Real'/>.
        /// </summary>
        Real370 = 27,       
        ///Specifies the DB2Type for DecimalFloat. This must be used on Saturn. DecimalFloat is not considered as a
        ///synonym for Float on Saturn. We will accept both Double and DecimalFloat types for reading & writing. This will only enable a user
        ///to specify the type without making a server call.
        DecimalFloat =      28,
        DynArray = 29,
        BinaryXml = 30,
        Cursor = 31,
        TimeStampWithTimeZone = 32,
        // Types of the IDS server family; TypeMap.FromDB2Type maps each onto one of the types above.
        Serial = 33,
        BigSerial = 34,
        Int8 = 35,
        Serial8 = 36,
        Money = 37,
        DateTime = 38,
        Text = 39,
        Byte = 40,
    }
    #endregion
}
