using System.Collections.Generic;
using System.Data;
using Npgsql;

namespace Bralerio.Shared.DataAccess
{
	/// <summary>
	/// The application's database access, over the connection string its caller reads from its
	/// own configuration. PostgreSQL, reached through Npgsql, stands in for SQL Server.
	/// </summary>
	public class DataLib
	{
		private readonly string connectionString;

		public DataLib(string connectionString)
		{
			this.connectionString = connectionString;
		}

		/// <summary>Runs a query with named parameters and gives its result tables.</summary>
		public DataSet ExecuteDataSet(string commandText, IDictionary<string, object> parameters)
		{
			DataSet dataSet = new DataSet();
			using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
			using (NpgsqlCommand command = new NpgsqlCommand(commandText, connection))
			{
				foreach (KeyValuePair<string, object> parameter in parameters)
				{
					command.Parameters.AddWithValue(parameter.Key, parameter.Value);
				}
				new NpgsqlDataAdapter(command).Fill(dataSet);
			}
			return dataSet;
		}
	}
}
