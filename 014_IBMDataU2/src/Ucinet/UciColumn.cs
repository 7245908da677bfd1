/*
 * Holds the metadata of one result-set column: names, table, format and conversion strings with
 * their lengths, SQL and .NET type details, precision, scale, display size, flags, and layout
 * values such as offset, width, value count and size. Each value sits in a private field behind a
 * plain get/set property, and no property checks or derives anything, so whatever code fills a
 * column must set every value it needs. The constructor ties the column to its owning statement
 * and that statement's connection. The class also inherits UniRoot's message and byte-conversion
 * helpers.
 */
using System;
using System.Data;


namespace IBM.Data.U2.Ucinet
{
    /// <summary>
    /// This class represents the each column present in the result set.
    /// </summary>
    public sealed class UciColumn : UniRoot
    {

        
        /// <summary>
        /// One-based or zero-based numbering is not enforced here; the value is stored exactly as
        /// set.
        /// </summary>
        private int m_ColumnNumber;

         private UciConnection m_UciConnection;
            private UciStatement m_UciStatement;
        /// <summary>
        /// The string fields start null and their length fields start at 0. Setting a string does
        /// not update its length field, so callers must keep the pairs in step themselves.
        /// </summary>
        private int m_DescListInt;
            private string m_Label=null;
            private int m_LabelLen = 0;
            private string m_Name=null;
            private int m_NameLen = 0;
            private string m_Table=null;
            private int m_TableLen = 0;
            private string m_Format=null;
            private int m_FormatLen = 0;
            private string m_Conv = null;
            private int m_ConvLen = 0;
            /// <summary>
            /// Three separate type descriptions are kept: SqlType, the int DbType and the
            /// System.Data.DbType ProviderType. Nothing in this class links or converts between
            /// them.
            /// </summary>
            private U2SqlType m_SqlType;
            private short m_Precision;
            private short m_Scale;
            private int m_DisplaySize;
            private bool m_IsNullable;
            private int m_Searchable;
            private string m_DataTypeName;
            private System.Type m_DotNetType;
            private DbType m_ProviderType;
            private bool m_IsUpdatable;
            private bool m_IsAutoInc;
            private int m_DbType;
            private int m_SqlnkType;
            private int m_Size;
            private int m_Offset;
            private int m_Width;
            private int m_ValCount;

        /// <summary>
        /// ProviderType uses System.Data.DbType, whereas the DbType property below is a plain int;
        /// the two are independent values with similar names.
        /// </summary>
        public DbType ProviderType
        {get{return m_ProviderType;}set
        {m_ProviderType =value;}}

        public Type DotNetType { get { return m_DotNetType; } set { m_DotNetType = value; } }

        public string DataTypeName
        { get { return m_DataTypeName; } set { m_DataTypeName = value; } }

        public int ColumnNumber
        {get { return m_ColumnNumber; } set { m_ColumnNumber = value; } }
        /// <summary>
        /// Gets and set the Offset value.
        /// </summary>
        public int Offset
        {get { return m_Offset; } set{m_Offset =value;} }
        /// <summary>
        /// Gets and set the width.
        /// </summary>
        public int Width
        {get{return m_Width;} set{m_Width =value;}}
        /// <summary>
        /// Gets and set the value count.
        /// </summary>
        public int ValCount
        {get{return m_ValCount;} set{m_ValCount=value;}}

        /// <summary>
        /// Gets and sets the Conversion Native type
        /// </summary>
        public string Conv
        { get { return m_Conv; } set { m_Conv = value; } }
        /// <summary>
        /// Gets and sets the format
        /// </summary>
        public string Format
        { get { return m_Format; } set { m_Format = value; } }
        /// <summary>
        /// gets and sets the Table name
        /// </summary>
        public string Table
        { get { return m_Table; } set { m_Table = value; } }
        /// <summary>
        /// gets and sets the label name
        /// </summary>
        public string Label
        { get { return m_Label; } set { m_Label = value; } }

        public int Searchable
        { get { return m_Searchable; } set { m_Searchable = value; } }

        public string Name
        { get { return m_Name; } set { m_Name = value; } }

        public bool IsNullable
        { get { return m_IsNullable; } set { m_IsNullable = value; } }

        public int DisplaySize
        { get { return m_DisplaySize; } set { m_DisplaySize = value; } }

        public U2SqlType SqlType
        { get { return m_SqlType; } set { m_SqlType = value; } }

        public bool IsUpdatable
        { get { return m_IsUpdatable; } set { m_IsUpdatable = value; } }

        public short Precision
        { get { return m_Precision; } set { m_Precision = value; } }

        public bool IsAutoInc
        { get { return m_IsAutoInc; } set { m_IsAutoInc = value; } }

        /// <summary>
        /// This int DbType hides the name of System.Data.DbType only for member access; type
        /// references in this class still resolve to the enum.
        /// </summary>
        public int DbType
        { get { return m_DbType; } set { m_DbType = value; } }

        public int SqlnkType
        { get { return m_SqlnkType; } set { m_SqlnkType = value; } }

        public int LabelLen
        { get { return m_LabelLen; } set { m_LabelLen = value; } }

        public int NameLen
        { get { return m_NameLen; } set { m_NameLen = value; } }

        public int TableLen
        { get { return m_TableLen; } set { m_TableLen = value; } }

        public int FormatLen
        { get { return m_FormatLen; } set { m_FormatLen = value; } }

        public short Scale
        { get { return m_Scale; } set { m_Scale = value; } }

        public int DescListInt
        { get { return m_DescListInt; } set { m_DescListInt = value; } }

        public int ConvLen
        { get { return m_ConvLen; } set { m_ConvLen = value; } }

        public int Size
        { get { return m_Size; } set { m_Size = value; } }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pUciStmt"></param>
        public UciColumn(UciStatement pUciStmt)
        {
            // The statement is dereferenced immediately, so a null pUciStmt throws
            // NullReferenceException before the column exists.
            m_UciStatement = pUciStmt;
            // The connection is read once here and kept; the column does not read it from the
            // statement again later.
            m_UciConnection = m_UciStatement.UciConnection;
        }
        /// <summary>
        /// Finalizer.
        /// </summary>
        ~UciColumn()
        { }

    }

}
