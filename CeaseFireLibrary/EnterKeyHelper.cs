/*
 * Wires Enter-key navigation between page controls. Each public method passes its typed pair to
 * MoveFocusOnEnter, which writes a client-side onkeydown handler on the source control pointing at
 * the target's rendered id.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Makes Enter in one control move the focus to the next instead of submitting the form.
    /// </summary>
    public static class EnterKeyHelper
    {
        private static void MoveFocusOnEnter(WebControl from, Control to)
        {
            // Key code 13 is Enter, and returning false cancels its default action, so the form is
            // not submitted. Assigning the attribute replaces any onkeydown value the source
            // control already had.
            from.Attributes["onkeydown"] = "if (event.keyCode == 13) { document.getElementById('" + to.ClientID + "').focus(); return false; }";
        }

        public static void AddAttributesTxtBoxToTxtBox(TextBox from, TextBox to)
        {
            MoveFocusOnEnter(from, to);
        }

        public static void AddAttributesTxtBoxToButton(TextBox from, Button to)
        {
            MoveFocusOnEnter(from, to);
        }

        public static void AddAttributesTxtBoxToChkBox(TextBox from, CheckBox to)
        {
            MoveFocusOnEnter(from, to);
        }

        public static void AddAttributesChkBoxToButton(CheckBox from, Button to)
        {
            MoveFocusOnEnter(from, to);
        }

        public static void AddAttributesddlToButton(DropDownList from, Button to)
        {
            MoveFocusOnEnter(from, to);
        }
    }
}
