/*
 * Builds INSERT, UPDATE and DELETE statements from a DataRow's own columns. CreateDataRow fetches
 * an empty result to get the table's schema, and callers fill that row. Save and Update then bind
 * row.ItemArray, so each column's ordinal matches its @p name.
 */
using System;
using System.Data;
using System.Linq;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Writes rows to the tables; a table's key is its first column.
    /// </summary>
    public static class TransactionManager
    {
        public static DataRow CreateDataRow(string tableName)
        {
            // LIMIT 0 returns no rows but keeps the column list, so the new row carries the
            // table's columns in table order.
            return DataAccess.GetDataSet("SELECT * FROM " + tableName + " LIMIT 0").Tables[0].NewRow();
        }

        public static void Save(DataRow row, string tableName)
        {
            DataColumn[] columns = row.Table.Columns.Cast<DataColumn>().ToArray();
            // For columns A, B, C this yields INSERT INTO t (A, B, C) VALUES (@p0, @p1, @p2), with
            // ItemArray supplying values in that order. Cells left unset are DBNull and go in as
            // NULL.
            DataAccess.ExecuteNonQuery("INSERT INTO " + tableName + " (" + string.Join(", ", columns.Select(c => c.ColumnName)) + ") VALUES ("
                + string.Join(", ", columns.Select(c => "@p" + c.Ordinal)) + ")", row.ItemArray);
        }

        public static void Update(DataRow row, string tableName)
        {
            DataColumn[] columns = row.Table.Columns.Cast<DataColumn>().ToArray();
            // Skipping the first column keeps the key out of SET. For A, B, C this yields SET B =
            // @p1, C = @p2 WHERE A = @p0, all bound from ItemArray.
            DataAccess.ExecuteNonQuery("UPDATE " + tableName + " SET " + string.Join(", ", columns.Skip(1).Select(c => c.ColumnName + " = @p" + c.Ordinal))
                + " WHERE " + columns[0].ColumnName + " = @p0", row.ItemArray);
        }

        public static bool Delete(DataRow row, string tableName)
        {
            // Only row[0] is bound. The result is true when at least one row was removed.
            return DataAccess.ExecuteNonQuery("DELETE FROM " + tableName + " WHERE " + row.Table.Columns[0].ColumnName + " = @p0", row[0]) > 0;
        }

        public static void UpdateEmailID_Employee(Guid employeeID, string emailID)
        {
            // Arguments bind by position, so employeeID becomes @p0 and emailID becomes @p1,
            // matching the WHERE and SET clauses.
            DataAccess.ExecuteNonQuery("UPDATE EmployeeMaster SET OfficeEmailID = @p1 WHERE EmployeeID = @p0", employeeID, emailID);
        }

        public static void KillActiveUserSession(Guid sessionID)
        {
            // Marks the session inactive instead of deleting its row.
            DataAccess.ExecuteNonQuery("UPDATE UserSession SET IsActive = false WHERE SessionID = @p0", sessionID);
        }
    }
}
