// Stand-in for AjaxControlToolkit's AutoCompleteExtender, which no package registry here serves.
// It keeps the two members the pages set and renders nothing: the target text box stays a plain text box.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class AutoCompleteExtender : Control
    {
        public string TargetControlID { get; set; }

        public string ContextKey { get; set; }
    }
}
