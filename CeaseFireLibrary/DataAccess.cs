/*
 * Wraps Npgsql so callers pass SQL and positional arguments. CreateCommand builds a command on a
 * fresh connection, and each public method disposes both the command and its connection before
 * returning. GetRow builds on GetDataSet. The scalar and non-query methods open the connection
 * themselves, while in GetDataSet the adapter opens it during Fill.
 */
using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Runs SQL against the database named by the connection string "CeaseFire"; the arguments are bound as @p0, @p1, ...
    /// </summary>
    internal static class DataAccess
    {
        /// <summary>
        /// The connection is created unopened and belongs to the returned command. Callers must
        /// dispose cmd.Connection as well, because disposing the command does not close it.
        /// </summary>
        private static NpgsqlCommand CreateCommand(string sql, object[] args)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, new NpgsqlConnection(ConfigurationManager.ConnectionStrings["CeaseFire"].ConnectionString));
            for (int i = 0; i < args.Length; i++)
            {
                // Names follow position, so args[2] binds to @p2. A null argument is passed as
                // DBNull.Value so it reaches the database as SQL NULL.
                cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        public static DataSet GetDataSet(string sql, params object[] args)
        {
            DataSet ds = new DataSet();
            using (NpgsqlCommand cmd = CreateCommand(sql, args))
            using (cmd.Connection)
            {
                // Fill opens and closes the connection itself. If the SQL returns several result
                // sets, each lands in its own table.
                new NpgsqlDataAdapter(cmd).Fill(ds);
            }
            return ds;
        }

        public static DataRow GetRow(string sql, params object[] args)
        {
            // Only the first table is read. With no rows the result is null, so callers test for
            // null instead of catching an exception.
            DataTable dt = GetDataSet(sql, args).Tables[0];
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        public static object ExecuteScalar(string sql, params object[] args)
        {
            using (NpgsqlCommand cmd = CreateCommand(sql, args))
            using (cmd.Connection)
            {
                cmd.Connection.Open();
                // Yields the first column of the first row. It is null when no row comes back, and
                // DBNull.Value when that cell is NULL.
                return cmd.ExecuteScalar();
            }
        }

        public static int ExecuteNonQuery(string sql, params object[] args)
        {
            using (NpgsqlCommand cmd = CreateCommand(sql, args))
            using (cmd.Connection)
            {
                cmd.Connection.Open();
                // The result is the count of affected rows.
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
