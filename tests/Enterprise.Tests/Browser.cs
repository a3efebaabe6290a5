using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Enterprise.Tests
{
    /// <summary>
    /// Drives the running site as a browser does: it keeps the cookies, and posts a page's form back
    /// with the values its fields hold, the changes a user typed, and the button or link that was clicked.
    /// </summary>
    public class Browser
    {
        /// <summary>
        /// SITE_URL replaces the default. Its trailing "/" matters, because a relative path
        /// replaces the last segment of a base that lacks one.
        /// </summary>
        public static readonly Uri Site = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/");

        /// <summary>
        /// Each Browser has its own cookies, so each is a separate session, and the sign-in cookie
        /// is kept for later requests.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        public Uri Address { get; private set; }
        public string Html { get; private set; }
        public HttpResponseMessage Response { get; private set; }

        public static Browser SignIn(string code = "ADMIN", string password = "admin123")
        {
            Browser browser = new Browser();
            browser.Get("LogIn.aspx");
            browser.Click("btnLogIn", ("txtEmployeeCode", code), ("txtPassword", password));
            return browser;
        }

        /// <summary>Signs in, then opens the page.</summary>
        public static Browser Open(string page, string code = "ADMIN", string password = "admin123")
        {
            Browser browser = SignIn(code, password);
            browser.Get(page);
            return browser;
        }

        public string Get(string path)
        {
            return Read(client.GetAsync(new Uri(Site, path)).Result);
        }

        /// <summary>Submits the form with the named button, after typing the changes (a checkbox takes "on" or null).</summary>
        public string Click(string button, params (string Name, string Value)[] changes)
        {
            // Only the clicked button's name and value are added. Fields leaves out every submit
            // input, so the page can tell which button posted.
            return Post(Fields(changes).Append((button, Value(button))), null);
        }

        /// <summary>Follows a link that posts back, such as a grid's View, Edit or Delete, or a pager number.</summary>
        public string Link(string target, string argument = "")
        {
            // These are the two fields __doPostBack fills in. For example, ("grdMasterView",
            // "Page$2") asks for page 2.
            return Post(Fields(new[] { ("__EVENTTARGET", target), ("__EVENTARGUMENT", argument) }), null);
        }

        /// <summary>Submits the form with a file chosen in the named file input.</summary>
        public string Upload(string button, string fileInput, string fileName, byte[] content, params (string Name, string Value)[] changes)
        {
            return Post(Fields(changes).Append((button, Value(button))), (fileInput, fileName, content));
        }

        /// <summary>The id of the link in the grid row that shows this text: the target for Link.</summary>
        public string RowLink(string rowText, string linkText)
        {
            // Only rows written as a bare <tr> are found. A cell must show the whole text, and the
            // first such row wins.
            foreach (Match row in Regex.Matches(Grid(), "<tr>(.*?)</tr>", RegexOptions.Singleline))
            {
                if (row.Value.Contains(">" + rowText + "<"))
                {
                    // The target is the first argument of __doPostBack, with its quotes encoded as
                    // &#39;. The result is empty when the row has no such link.
                    return Regex.Match(row.Value, @"__doPostBack\(&#39;([^&]*)&#39;[^>]*>" + linkText + "<").Groups[1].Value;
                }
            }
            throw new Xunit.Sdk.XunitException("No grid row shows " + rowText);
        }

        /// <summary>The value of a field or the selected option of a list as the page shows it; null when the page has no such field.</summary>
        public string Value(string name)
        {
            // Inputs are looked at before lists, and an input without a value reads as empty.
            Match input = Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
            if (input.Success)
            {
                return Attribute(input.Value, "value") ?? "";
            }
            Match select = Regex.Match(Html, "<select[^>]*name=\"" + Regex.Escape(name) + "\".*?</select>", RegexOptions.Singleline);
            Match option = Regex.Match(select.Value, "<option[^>]*selected=\"selected\"[^>]*>");
            // With no option marked selected, the first option stands, as a browser shows it.
            return select.Success ? Attribute(option.Success ? option.Value : Regex.Match(select.Value, "<option[^>]*>").Value, "value") : null;
        }

        /// <summary>The text the page's message box shows; empty when it is hidden.</summary>
        public string Message()
        {
            // A hidden label is not rendered at all, so the match fails and gives empty.
            return WebUtility.HtmlDecode(Regex.Match(Html, "id=\"MessageBox_lblMessage\"[^>]*>(.*?)</span>").Groups[1].Value);
        }

        public bool IsDisabled(string name)
        {
            // Only inputs are looked at. A disabled list must be checked on the HTML directly.
            return Regex.IsMatch(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*disabled");
        }

        /// <summary>The text of the grid's cells after its link columns, a row an array, the header first.</summary>
        public List<string[]> GridRows(int linkColumns = 2)
        {
            // The header row is included. Tags are stripped and entities decoded, and an &nbsp;
            // cell becomes a no-break space that Trim removes, so it reads as "".
            return Regex.Matches(Grid(), "<tr>(.*?)</tr>", RegexOptions.Singleline)
                .Select(row => Regex.Matches(row.Value, "<t[dh][^>]*>(.*?)</t[dh]>", RegexOptions.Singleline)
                    .Skip(linkColumns).Select(cell => WebUtility.HtmlDecode(Regex.Replace(cell.Groups[1].Value, "<[^>]*>", "")).Trim()).ToArray())
                .ToList();
        }

        private string Grid()
        {
            return Regex.Match(Html, "<table[^>]*id=\"grdMasterView\".*?</table>", RegexOptions.Singleline).Value;
        }

        private string Read(HttpResponseMessage response)
        {
            Response = response;
            // HttpClient follows redirects, so this is the final address, and the form's relative
            // action is resolved against it.
            Address = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            return Html;
        }

        private static string Attribute(string tag, string name)
        {
            // The leading space keeps "value" from matching the end of another attribute's name.
            Match match = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : null;
        }

        /// <summary>What a browser sends for the form: hidden and text fields, checked boxes and selected options, but no disabled field.</summary>
        private IEnumerable<(string Name, string Value)> Fields(IEnumerable<(string Name, string Value)> changes)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
            {
                string type = Attribute(input.Value, "type"), name = Attribute(input.Value, "name");
                // These are the fields a browser does not send: unnamed, disabled, file inputs,
                // unticked boxes, and every submit button.
                if (name == null || Attribute(input.Value, "disabled") != null || type == "submit" || type == "file"
                    || (type == "checkbox" && Attribute(input.Value, "checked") == null))
                {
                    continue;
                }
                // A ticked box without a value posts "on", as browsers do.
                fields[name] = Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match select in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\""))
            {
                fields[select.Groups[1].Value] = Value(select.Groups[1].Value);
            }
            foreach (var change in changes)
            {
                // A null drops the field, which is how a box is unticked.
                if (change.Value == null)
                {
                    fields.Remove(change.Name);
                }
                else
                {
                    fields[change.Name] = change.Value;
                }
            }
            return fields.Select(field => (field.Key, field.Value));
        }

        private string Post(IEnumerable<(string Name, string Value)> fields, (string Input, string FileName, byte[] Content)? file)
        {
            Uri action = new Uri(Address, Attribute(Regex.Match(Html, "<form[^>]*>").Value, "action"));
            HttpContent content;
            // The form is URL-encoded unless a file goes with it, and then it is multipart.
            if (file == null)
            {
                content = new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Name, f.Value)));
            }
            else
            {
                MultipartFormDataContent form = new MultipartFormDataContent();
                foreach (var field in fields)
                {
                    form.Add(new StringContent(field.Value), field.Name);
                }
                form.Add(new ByteArrayContent(file.Value.Content), file.Value.Input, file.Value.FileName);
                content = form;
            }
            return Read(client.PostAsync(action, content).Result);
        }
    }
}
