/*
 * Tests DB2Parameter.GetXmlReader. An output VarChar parameter's string value is parsed as an XML
 * document. An input parameter, and an output parameter whose value is null, are refused with the
 * exceptions asserted here.
 */
using System;
using System.Data;
using System.Xml;
using IBM.Data.DB2;
using Xunit;

namespace BackEnd.Tests
{
    public class DB2ParameterXmlReaderTests
    {
        [Fact]
        public void OutputParameterTextIsReadAsXml()
        {
            DB2Parameter p = new DB2Parameter();
            p.Direction = ParameterDirection.Output;
            p.DB2Type = DB2Type.VarChar;
            p.Value = "<r><a>1</a></r>";

            using (XmlReader xr = p.GetXmlReader())
            {
                Assert.True(xr.ReadToFollowing("a"));
                Assert.Equal("1", xr.ReadElementContentAsString());
            }
        }

        [Fact]
        public void XmlReaderRefusesInputAndNullValues()
        {
            // Direction is left at its default, which this test treats as input.
            DB2Parameter input = new DB2Parameter();
            input.Value = "<r/>";
            Assert.ThrowsAny<ArgumentException>(() => input.GetXmlReader());

            DB2Parameter output = new DB2Parameter();
            output.Direction = ParameterDirection.Output;
            output.DB2Type = DB2Type.VarChar;
            output.Value = null;
            Assert.Throws<InvalidCastException>(() => output.GetXmlReader());
        }
    }
}
