using System.Web.UI;
using System.Web.UI.WebControls;

namespace CeaseFireLibrary
{
    /// <summary>
    /// The GridView of every page (web.config maps the tag to it). The pages' Delete and Edit links carry the
    /// record's id as CommandArgument; .NET takes the row's index from the row itself, but Mono's GridView parses
    /// the argument as that index and fails after RowCommand. Here RowCommand gets the id, then RowDeleting or
    /// RowEditing gets the row's index, as .NET raises them for a grid bound in code.
    /// </summary>
    public class RecordGridView : GridView
    {
        protected override bool OnBubbleEvent(object source, System.EventArgs e)
        {
            GridViewCommandEventArgs args = e as GridViewCommandEventArgs;
            int rowIndex;
            if (args == null || (args.CommandName != "Delete" && args.CommandName != "Edit") || int.TryParse(args.CommandArgument as string, out rowIndex))
            {
                return base.OnBubbleEvent(source, e);
            }
            OnRowCommand(args);
            rowIndex = ((GridViewRow)((Control)args.CommandSource).NamingContainer).RowIndex;
            if (args.CommandName == "Delete")
            {
                OnRowDeleting(new GridViewDeleteEventArgs(rowIndex));
            }
            else
            {
                OnRowEditing(new GridViewEditEventArgs(rowIndex));
            }
            return true;
        }
    }
}
