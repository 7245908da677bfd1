using IBM.Data.DB2;
using Xunit;

namespace BackEnd.Tests
{
    public class DB2ConnPoolTests
    {
        [Fact]
        public void MetadataFilterFromInternalProperty9ReadsBackItsTextForm()
        {
            InternalStruct6 filter = InternalStruct6.GetNew();
            filter.SetDefault();
            filter.Version = "2.0";
            filter.SchemaFilter = "APP, SALES";
            filter.XMLSchemasFilter = null;
            filter.RefreshOnIDELoad = true;

            InternalStruct6 read = DB2ConnPool.ParseInternalProperty9(filter.ToString());

            Assert.True(InternalStruct6.Equals(filter, read));
            Assert.Equal("APP, SALES", read.SchemaFilter);
            Assert.Null(read.XMLSchemasFilter);
        }

        [Fact]
        public void MetadataFilterKeepsDefaultsForFieldsTheTextLacks()
        {
            InternalStruct6 read = DB2ConnPool.ParseInternalProperty9("TablesFilter = T1\nNoSuchField = x\nnot a field line");

            Assert.Equal("T1", read.TablesFilter);
            Assert.Equal("1.0", read.Version);
            Assert.Equal("", read.SchemaFilter);
            Assert.False(read.Initialized);
        }

        [Fact]
        public void PasswordEncryptionLeavesMissingAndEmptyPasswords()
        {
            Assert.Null(DB2ConnPool.EncryptString(null));
            Assert.Equal("", DB2ConnPool.EncryptString(""));
        }
    }
}
