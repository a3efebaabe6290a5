using System;
using System.Globalization;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Converts the text of the page controls.
    /// </summary>
    public static class GenericConversion
    {
        public static int ConvertToInt32(string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : 0;
        }

        public static long ConvertToInt64(string text)
        {
            long value;
            return long.TryParse(text, out value) ? value : 0;
        }

        /// <summary>
        /// Reads a date as the grids show it: dd/MM/yyyy.
        /// </summary>
        public static DateTime ConvertToDateTime(string text)
        {
            return DateTime.ParseExact(text.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        public static Guid ConvertToGUID(string text)
        {
            Guid value;
            return Guid.TryParse(text, out value) ? value : Guid.Empty;
        }
    }
}
