using System;
using IBM.Data;
using IBM.Data.Prireria;
using Xunit;

namespace BackEnd.Tests
{
    public class PrireriaTests
    {
        // The sequence the data readers run to find the table of a command text.
        private static string TableOf(string commandText)
        {
            CStringTokenizer tokenizer = new CStringTokenizer();
            tokenizer.Statement = commandText;
            int pos;
            if (tokenizer.StartsWith("select", true))
                pos = tokenizer.FindTokenIndex("from", true);
            else if (tokenizer.StartsWith("update", true))
                pos = tokenizer.CurrentPosition;
            else if (tokenizer.StartsWith("insert", true))
                pos = tokenizer.FindTokenIndex("into", true);
            else
                pos = -1;
            if (pos == -1)
                return null;
            string token = tokenizer.NextToken();
            if (token == "\"")
                token = tokenizer.NextToken();
            return token;
        }

        [Fact]
        public void ReadersFindTheTableOfTheirCommandText()
        {
            Assert.Equal("STAFF", TableOf("select id, \"from\" from STAFF where id = ?"));
            Assert.Equal("My Table", TableOf("SELECT * FROM \"My Table\""));
            Assert.Equal("app.orders", TableOf("update app.orders set qty = 1"));
            Assert.Equal("t1", TableOf("INSERT INTO t1 VALUES (1)"));
            Assert.Null(TableOf("select 1"));
            Assert.Null(TableOf("delete t1"));
        }

        [Fact]
        public void TimeSpanTextIsReadAsHoursMinutesSeconds()
        {
            Assert.Equal(new TimeSpan(10, 20, 30), IfxTimeSpanParser.Parse("10:20:30"));
            Assert.Equal(new TimeSpan(1, 2, 10, 0), IfxTimeSpanParser.Parse("26:10"));
            Assert.Throws<InvalidCastException>(() => IfxTimeSpanParser.Parse("1020"));
        }
    }
}
