using System.Configuration;
using System.Data;
using System.Linq;
using Npgsql;

namespace Torvoza.Fgs.Agent
{
    /// <summary>Reads any table of the Fgs database (PostgreSQL).</summary>
    public static class Generic
    {
        /// <summary>From the connection string "Fgs" of the program's configuration.</summary>
        public static string ConnectionString = ConfigurationManager.ConnectionStrings["Fgs"]?.ConnectionString;

        /// <param name="columns">column names, separated by commas</param>
        /// <param name="where">a condition, or empty for all rows</param>
        public static DataSet GetTableData(string table, string columns, string where)
        {
            string sql = "SELECT " + string.Join(",", columns.Split(',').Select(column => Quote(column.Trim()))) + " FROM " + Quote(table);
            if (!string.IsNullOrWhiteSpace(where)) sql += " WHERE " + where;
            DataSet dataSet = new DataSet();
            Fill(dataSet, table, sql);
            return dataSet;
        }

        static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        internal static NpgsqlConnection Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>A command whose parameters @p0, @p1, … take the values.</summary>
        internal static NpgsqlCommand Command(NpgsqlConnection connection, string sql, params object[] values)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("p" + i, values[i]);
            return command;
        }

        internal static void Fill(DataSet dataSet, string table, string sql, params object[] values)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlCommand command = Command(connection, sql, values))
                new NpgsqlDataAdapter(command).Fill(dataSet, table);
        }
    }

    /// <summary>The approval flow of each module: its mode and remark (PostFlowSet) and its approvers in order (PostFlowUser).</summary>
    public static class MultiplePost
    {
        public static DataSet ProcessSettingFind(string moduleId)
        {
            DataSet dataSet = new DataSet();
            Generic.Fill(dataSet, "PostFlowSet", "SELECT \"PostFlowModeID\",\"Remark\" FROM \"PostFlowSet\" WHERE \"ModuleID\"=@p0", moduleId);
            Generic.Fill(dataSet, "PostFlowUser", "SELECT u.\"OrderIndex\",u.\"UserNo\",r.\"UserName\" FROM \"PostFlowUser\" u LEFT JOIN \"Right\" r ON r.\"UserNo\"=u.\"UserNo\" WHERE u.\"ModuleID\"=@p0 ORDER BY u.\"OrderIndex\"", moduleId);
            return dataSet;
        }

        /// <summary>The module's settings become the rows of the data set, in one transaction; an empty data set clears them.</summary>
        public static void ProcessSettingSave(DataSet dataSet, string moduleId)
        {
            using (NpgsqlConnection connection = Generic.Open())
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                Execute(connection, "DELETE FROM \"PostFlowSet\" WHERE \"ModuleID\"=@p0", moduleId);
                Execute(connection, "DELETE FROM \"PostFlowUser\" WHERE \"ModuleID\"=@p0", moduleId);
                foreach (DataRow row in dataSet.Tables["PostFlowSet"].Select())
                    Execute(connection, "INSERT INTO \"PostFlowSet\" (\"ModuleID\",\"PostFlowModeID\",\"Remark\") VALUES (@p0,@p1,@p2)", moduleId, row["PostFlowModeID"], row["Remark"]);
                foreach (DataRow row in dataSet.Tables["PostFlowUser"].Select())
                    Execute(connection, "INSERT INTO \"PostFlowUser\" (\"ModuleID\",\"OrderIndex\",\"UserNo\") VALUES (@p0,@p1,@p2)", moduleId, row["OrderIndex"], row["UserNo"]);
                transaction.Commit();
            }
        }

        static void Execute(NpgsqlConnection connection, string sql, params object[] values)
        {
            using (NpgsqlCommand command = Generic.Command(connection, sql, values)) command.ExecuteNonQuery();
        }
    }
}
