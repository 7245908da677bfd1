using System;
using System.Data;
using System.IO;
using IBM.Data.DB2;

// Opens a connection on the call-level library stand-in (stubs/cli: SQLite underneath, the database
// named by the Database keyword is a file), creates a table, inserts rows with DB2Parameter in a
// transaction that is committed, and reads them back with DB2DataReader.
class Program
{
    static void Main()
    {
        string file = Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid().ToString("N") + ".db");
        using (DB2Connection conn = new DB2Connection("Database=" + file))
        {
            conn.Open();
            using (DB2Command create = new DB2Command("CREATE TABLE fruit (id INTEGER PRIMARY KEY, name VARCHAR(20), price DOUBLE)", conn))
                create.ExecuteNonQuery();

            using (DB2Transaction tx = conn.BeginTransaction())
            using (DB2Command insert = new DB2Command("INSERT INTO fruit (id, name, price) VALUES (?, ?, ?)", conn, tx))
            {
                DB2Parameter id = insert.Parameters.Add("id", DB2Type.Integer);
                DB2Parameter name = insert.Parameters.Add("name", DB2Type.VarChar, 20);
                DB2Parameter price = insert.Parameters.Add("price", DB2Type.Double);
                string[] names = { "apple", "pear", "plum" };
                for (int i = 0; i < names.Length; i++)
                {
                    id.Value = i + 1;
                    name.Value = names[i];
                    price.Value = 0.25 * (i + 2);
                    insert.ExecuteNonQuery();
                }
                tx.Commit();
            }

            using (DB2Command select = new DB2Command("SELECT id, name, price FROM fruit ORDER BY id", conn))
            using (DB2DataReader reader = select.ExecuteReader())
            {
                while (reader.Read())
                    Console.WriteLine("{0} {1} {2:0.00}", reader.GetInt32(0), reader.GetString(1), reader.GetDouble(2));
            }
        }
        File.Delete(file);
    }
}
