/*
 * Looks up master-table keys by matching a typed name or code without regard to case. The value is
 * bound as @p0 through DataAccess.ExecuteScalar, and the single value that comes back is returned.
 */
using System;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Finds a record's id from the name or code a user types; Guid.Empty when there is none.
    /// </summary>
    public static class PKMaster
    {
        private static Guid GetID(string sql, string value)
        {
            // The value is trimmed first, and both sides go through upper, so " abc " matches a
            // stored "ABC". A null value throws here, before any query runs.
            object id = DataAccess.ExecuteScalar(sql, value.Trim());
            // No matching row gives null and so Guid.Empty. The cast expects the key column to
            // arrive as a Guid.
            return id == null ? Guid.Empty : (Guid)id;
        }

        public static Guid GetStateIDByName(string stateName)
        {
            return GetID("SELECT StateID FROM StateMaster WHERE upper(StateName) = upper(@p0)", stateName);
        }

        public static string GetStateCodeByStateID(Guid stateID)
        {
            // The as cast maps both a missing row (null) and a NULL code (DBNull.Value) to null.
            return DataAccess.ExecuteScalar("SELECT StateCode FROM StateMaster WHERE StateID = @p0", stateID) as string;
        }

        public static Guid GetCityID(string cityCode)
        {
            return GetID("SELECT CityID FROM CityMaster WHERE upper(CityCode) = upper(@p0)", cityCode);
        }

        public static Guid GetEmployeeID(string employeeCode)
        {
            return GetID("SELECT EmployeeID FROM EmployeeMaster WHERE upper(EmployeeCode) = upper(@p0)", employeeCode);
        }
    }
}
