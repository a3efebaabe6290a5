using System.Data;
using System.Text;
using System.Web;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Sends a table to the browser as an Excel sheet.
    /// </summary>
    public static class ExportToExcel
    {
        /// <summary>
        /// Answers the request with fileName.xls: the table as HTML, with the heading above it when there is one.
        /// </summary>
        public static void ConvertDtToExcel(DataTable table, string fileName, string heading)
        {
            StringBuilder html = new StringBuilder();
            if (!string.IsNullOrEmpty(heading))
            {
                html.Append("<h3>").Append(HttpUtility.HtmlEncode(heading)).Append("</h3>");
            }
            html.Append("<table border=\"1\"><tr>");
            foreach (DataColumn column in table.Columns)
            {
                html.Append("<th>").Append(HttpUtility.HtmlEncode(column.ColumnName)).Append("</th>");
            }
            html.Append("</tr>");
            foreach (DataRow row in table.Rows)
            {
                html.Append("<tr>");
                foreach (object value in row.ItemArray)
                {
                    html.Append("<td>").Append(HttpUtility.HtmlEncode(value.ToString())).Append("</td>");
                }
                html.Append("</tr>");
            }
            html.Append("</table>");

            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            response.AddHeader("Content-Disposition", "attachment; filename=" + fileName + ".xls");
            response.Write(html.ToString());
            response.Flush();
            // Mono's Response.End does not always stop the page, which would then write itself after the sheet.
            response.SuppressContent = true;
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
    }
}
