/*
 * Exposes three strings stored under fixed keys in the current request's session, so later pages
 * can read what the login page wrote.
 */
using System.Web;

namespace CeaseFireLibrary
{
    /// <summary>
    /// The signed-in user's details, kept in the ASP.NET session.
    /// </summary>
    public static class SessionManager
    {
        public static string CompanyName
        {
            // A key that was never set reads as null. Outside a request with session state,
            // HttpContext.Current or its Session is null and this throws.
            get { return HttpContext.Current.Session["CompanyName"] as string; }
            set { HttpContext.Current.Session["CompanyName"] = value; }
        }

        public static string EmployeeName
        {
            get { return HttpContext.Current.Session["EmployeeName"] as string; }
            set { HttpContext.Current.Session["EmployeeName"] = value; }
        }

        public static string OfficeCodeName
        {
            get { return HttpContext.Current.Session["OfficeCodeName"] as string; }
            set { HttpContext.Current.Session["OfficeCodeName"] = value; }
        }
    }
}
