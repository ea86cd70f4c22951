// Stand-in for the Jet OLE DB provider: opens the Data Source file as a SQLite database.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection : IDisposable
	{
		internal SqliteConnection Sqlite;

		public OleDbConnection(string connectionString)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			// Only the Data Source key is read, and Provider and any other keys are ignored,
			// whereas OleDb uses Provider to choose the driver.
			string path = ((string)builder["Data Source"]).Replace('\\', Path.DirectorySeparatorChar);
			Sqlite = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True");
		}

		public void Open()
		{
			Sqlite.Open();
		}

		public void Dispose()
		{
			Sqlite.Dispose();
		}
	}

	public class OleDbCommand
	{
		SqliteCommand command;

		public OleDbCommand(string sql, OleDbConnection connection)
		{
			command = new SqliteCommand(sql, connection.Sqlite);
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(command.ExecuteReader());
		}
	}

	public class OleDbDataReader
	{
		SqliteDataReader reader;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		public bool Read()
		{
			return reader.Read();
		}

		public object this[string name] {
			get { return reader[name]; }
		}
	}
}
