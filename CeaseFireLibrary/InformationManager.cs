/*
 * Builds PostgreSQL queries for the master pages' lists, the single records they load, the sign-in
 * check and the active sessions, and passes each query to DataAccess with any values. A list query
 * gives every column a quoted alias so that its spaces and capitals are kept, and the grids and
 * the Excel export show those aliases as headers. Dates come back as DD/MM/YYYY text, which
 * matches GenericConversion.ConvertToDateTime's dd/MM/yyyy, so a date the grid shows can be parsed
 * back. Flags come back as Yes or No text.
 */
using System;
using System.Data;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Reads what the grids list: one table, the record's id first.
    /// </summary>
    public static class InformationManager
    {
        public static DataSet GetCompanyDetail()
        {
            // LEFT JOINs keep a company that has no city, or whose city has no state. Because ||
            // with a null gives null in PostgreSQL, the City cell is then null rather than " - ".
            return DataAccess.GetDataSet(@"SELECT c.CompanyID AS ""CompanyID"", c.CompanyName AS ""Company Name"", c.GSTNo AS ""GSTIN"", c.RegistrationNo AS ""Registration No"",
                to_char(c.RegistrationDate, 'DD/MM/YYYY') AS ""Registration Date"", c.STaxCategory AS ""S.Tax Category"", c.PANNo AS ""Pan No"",
                c.CINNo AS ""CIN No"", c.ContactPerson AS ""Contact Person"", c.Address AS ""Address"", c.Pincode AS ""Pincode"", ci.CityCode || ' - ' || ci.CityName AS ""City"",
                s.StateName AS ""State"", c.Mobile AS ""Mobile"", c.Phone AS ""Phone"", c.Email AS ""EmailID"", c.Website AS ""Website"", c.LogoPath AS ""Company Logo""
                FROM CompanyMaster c LEFT JOIN CityMaster ci ON ci.CityID = c.CityID LEFT JOIN StateMaster s ON s.StateID = ci.StateID
                ORDER BY c.CompanyName");
        }

        public static DataRow GetCompanyRow(Guid companyID)
        {
            // SELECT * keeps the table's own column names, not the list's aliases, so a page
            // reading this row uses names such as CompanyName.
            return DataAccess.GetRow("SELECT * FROM CompanyMaster WHERE CompanyID = @p0", companyID);
        }

        public static DataSet GetCityDetail()
        {
            // The inner JOIN drops any city whose StateID matches no state. The first CASE is the
            // metro flag and the second is the active flag, in the order the grid shows them.
            return DataAccess.GetDataSet(@"SELECT c.CityID AS ""CityID"", s.StateName AS ""State Name"", c.CityCode AS ""City Code"", c.CityName AS ""City Name"",
                CASE WHEN c.IsMetroCity THEN 'Yes' ELSE 'No' END AS ""Metro City"", CASE WHEN c.IsActive THEN 'Yes' ELSE 'No' END AS ""Active""
                FROM CityMaster c JOIN StateMaster s ON s.StateID = c.StateID ORDER BY c.CityName");
        }

        public static DataSet GetDepartmentMaster()
        {
            // The LEFT JOIN keeps a department that has no head, with its head and email null. The
            // head is shown as CODE - NAME, the form Helper.GetCode splits.
            return DataAccess.GetDataSet(@"SELECT d.DepartmentID AS ""DepartmentID"", d.DepartmentName AS ""Department Name"", d.ShortName AS ""Short Name"",
                e.EmployeeCode || ' - ' || e.EmployeeName AS ""Department Head"", e.OfficeEmailID AS ""Department Head Email"",
                CASE WHEN d.IsActive THEN 'Yes' ELSE 'No' END AS ""Active""
                FROM DepartmentMaster d LEFT JOIN EmployeeMaster e ON e.EmployeeID = d.DepartmentHeadID ORDER BY d.DepartmentName");
        }

        public static DataRow GetEmployeeRow(Guid employeeID)
        {
            return DataAccess.GetRow("SELECT * FROM EmployeeMaster WHERE EmployeeID = @p0", employeeID);
        }

        public static DataSet GetFinancialYearMaster()
        {
            // StartYear is cast to text while EndYear is returned as stored, and the rows run from
            // the earliest start year.
            return DataAccess.GetDataSet(@"SELECT FinancialYearID AS ""FinancialYearID"", StartYear::text AS ""Start Year"", EndYear AS ""End Year""
                FROM FinancialYearMaster ORDER BY StartYear");
        }

        public static DataSet GetQualificationMaster()
        {
            return DataAccess.GetDataSet(@"SELECT QualificationID AS ""QualificationID"", QualificationCode AS ""Qualification Code"", QualificationName AS ""Qualification Name"",
                CASE WHEN IsActive THEN 'Yes' ELSE 'No' END AS ""Active"" FROM QualificationMaster ORDER BY QualificationName");
        }

        /// <summary>
        /// The employee whose code and password these are, with the office as "CODE - NAME" and its company; null when none.
        /// </summary>
        public static DataRow GetLogInDetail(string employeeCode, string password)
        {
            // crypt hashes the typed password with the stored hash as its salt, which gives back
            // the stored hash only when the password matches. The code is trimmed and compared
            // case-insensitively, but the password is not trimmed. Because the joins are inner, an
            // employee without an office, or an office without a company, gets no row.
            return DataAccess.GetRow(@"SELECT e.EmployeeID, e.EmployeeName, o.OfficeCode || ' - ' || o.OfficeName AS OfficeCodeName, c.CompanyName
                FROM EmployeeMaster e JOIN OfficeMaster o ON o.OfficeID = e.OfficeID JOIN CompanyMaster c ON c.CompanyID = o.CompanyID
                WHERE upper(e.EmployeeCode) = upper(@p0) AND e.Password = crypt(@p1, e.Password)", employeeCode.Trim(), password);
        }

        /// <summary>
        /// The active sessions of an office's employees; an empty code matches all.
        /// </summary>
        public static DataSet GetActiveUserSession(string employeeCode, string officeCode)
        {
            // Login time keeps seconds on a 24-hour clock, and the newest sessions come first.
            // Both filters compare through upper, so case does not matter.
            return DataAccess.GetDataSet(@"SELECT u.SessionID AS ""SessionID"", u.EmployeeID AS ""EmployeeID"", e.EmployeeCode AS ""Employee Code"", e.EmployeeName AS ""Employee Name"",
                o.OfficeCode || ' - ' || o.OfficeName AS ""Office"", to_char(u.LoginTime, 'DD/MM/YYYY HH24:MI:SS') AS ""Login Time""
                FROM UserSession u JOIN EmployeeMaster e ON e.EmployeeID = u.EmployeeID JOIN OfficeMaster o ON o.OfficeID = e.OfficeID
                WHERE u.IsActive AND (@p0 = '' OR upper(e.EmployeeCode) = upper(@p0)) AND (@p1 = '' OR upper(o.OfficeCode) = upper(@p1))
                ORDER BY u.LoginTime DESC", employeeCode, officeCode);
        }
    }
}
