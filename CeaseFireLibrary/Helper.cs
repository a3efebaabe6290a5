using System;
using System.Data;
using System.Text.RegularExpressions;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Checks and small conversions shared by the pages.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// The code of a "CODE - NAME" text; a text without " - " is its own code.
        /// </summary>
        public static string GetCode(string text)
        {
            // Ordinal search for " - ": "MUM - MUMBAI" gives "MUM", and "mum" stays "mum". The
            // result is trimmed but keeps its case.
            int index = text.IndexOf(" - ", StringComparison.Ordinal);
            return (index < 0 ? text : text.Substring(0, index)).Trim();
        }

        /// <summary>
        /// Removing a column that is not there throws, so a missing name is checked for first and
        /// then ignored.
        /// </summary>
        public static void DeleteColumn(DataTable table, string columnName)
        {
            if (table.Columns.Contains(columnName))
            {
                table.Columns.Remove(columnName);
            }
        }

        /// <summary>
        /// "Success" for a GSTIN of the right form that belongs to the state; otherwise what is wrong with it.
        /// </summary>
        public static string ValidateGSTIN(string gstin, string stateCode)
        {
            // Lower-case input is accepted, because it is trimmed and upper-cased before every
            // check. A null text throws.
            gstin = gstin.Trim().ToUpper();
            if (gstin.Length != 15)
            {
                return "GSTIN must be 15 characters long !";
            }
            // The 14th character must be Z, and the 13th may be any digit but 0 or any letter.
            if (!Regex.IsMatch(gstin, "^[0-9]{2}[A-Z]{5}[0-9]{4}[A-Z][1-9A-Z]Z[0-9A-Z]$"))
            {
                return "GSTIN is not in the correct format !";
            }
            // The stateCode must be the two-character form: "27AAACS1234K1Z5" passes only for
            // "27".
            if (gstin.Substring(0, 2) != stateCode)
            {
                return "GSTIN does not belong to the selected state !";
            }
            return "Success";
        }

        /// <summary>
        /// A phone number holds 6 to 15 digits, and may hold spaces, "-" and a leading "+"; empty is valid unless required.
        /// </summary>
        public static bool ValidatePhoneNo(string text, bool required)
        {
            if (string.IsNullOrEmpty(text))
            {
                return !required;
            }
            // Digits are counted over the whole text. "+91 22-2345 6789" holds 12 digits and
            // passes; "12-34" holds 4 and fails.
            int digits = Regex.Matches(text, "[0-9]").Count;
            return Regex.IsMatch(text, @"^\+?[0-9 \-]+$") && digits >= 6 && digits <= 15;
        }

        /// <summary>
        /// A mobile number is 10 digits; empty is valid unless required.
        /// </summary>
        public static bool ValidateMobileNo(string text, bool required)
        {
            if (string.IsNullOrEmpty(text))
            {
                return !required;
            }
            // Exactly ten digits, with no spaces, "-" or "+".
            return Regex.IsMatch(text, "^[0-9]{10}$");
        }
    }
}
