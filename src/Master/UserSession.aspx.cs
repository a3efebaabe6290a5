/*
 * Lists active user sessions filtered by office and user, lets an operator end a session from the
 * grid, and exports the list. Unlike a cached master list, FillGridView queries on every call and
 * stores the result in ViewState, which export then reads. As a result, the export reflects the
 * last search run, not text typed into the boxes since.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using CeaseFireLibrary;
using System.Data;

public partial class Master_UserSession : System.Web.UI.Page
{
    private const string kMasterDataSet = "vsMasterDataSet";
    
    /// <summary>
    /// Holds the result of the most recent GetActiveUserSession call, replaced by each
    /// FillGridView.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        get
        {
            if (ViewState[kMasterDataSet] != null)
            {
                return ViewState[kMasterDataSet] as DataSet;
            }
            return null;
        }
        set
        {
            ViewState[kMasterDataSet] = value;
        }
    }

    #region "Events"
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }
            MessageBox.Visible = false;
            if (!Page.IsPostBack)
            {
                // The office box starts with the session's office, and the same value becomes
                // ace_User's ContextKey.
                txtOfficeName.Text = SessionManager.OfficeCodeName;
                ace_User.ContextKey = SessionManager.OfficeCodeName;
                FillGridView();
                txtOfficeName.Focus();
            }
            // Enter-key wiring runs on every request, chaining the office box to the user box and
            // the user box to Search.
            EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtOfficeName, txtUserName);
            EnterKeyHelper.AddAttributesTxtBoxToButton(txtUserName, btnSearch);
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtOfficeName.Focus();
        }
    }
    private void FillGridView()
    {
        try
        {
            // Both filters come from Helper.GetCode applied to the raw text of the user and office
            // boxes.
            string strEmployeeCode = CeaseFireLibrary.Helper.GetCode(txtUserName.Text);
            vsMasterDataSet = InformationManager.GetActiveUserSession(strEmployeeCode, CeaseFireLibrary.Helper.GetCode(txtOfficeName.Text));
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                grdMasterView.DataSource = vsMasterDataSet;
                grdMasterView.DataBind();
                lnkExport.Visible = true;
            }
            else
            {
                grdMasterView.DataSource = null;
                grdMasterView.DataBind();
                lnkExport.Visible = false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            FillGridView();
            txtOfficeName.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    protected void grdMasterView_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // Only the exact "Edit" command acts. It ends the session whose id is in the command
            // argument, then requeries, so the ended session drops off the grid.
            if (e.CommandName == "Edit")
            {
                Guid guSessionID = GenericConversion.ConvertToGUID(e.CommandArgument.ToString());
                TransactionManager.KillActiveUserSession(guSessionID);
                MessageBox.Show(Message.MessageType.Information, "Session kill successfully !");
                FillGridView();
                txtUserName.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }

    }
    protected void grdMasterView_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
    }
    /// <summary>
    /// Like RowDeleting, this empty handler keeps GridView from throwing on an Edit command,
    /// leaving the work to RowCommand.
    /// </summary>
    protected void grdMasterView_RowEditing(object sender, GridViewEditEventArgs e)
    {
    }
    protected void lnkExport_Click(object sender, EventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                // Copy so the SL# column and the removed EmployeeID column affect only the export,
                // not the cached table.
                DataTable dtToExport = vsMasterDataSet.Tables[0].Copy();
                dtToExport.Columns.Add("SL#", typeof(int)).SetOrdinal(0);
                Helper.DeleteColumn(dtToExport, "EmployeeID");
                // The bound comes from the cached table, which has the same row count as its copy.
                for (int i = 0; i < vsMasterDataSet.Tables[0].Rows.Count; i++)
                {
                    dtToExport.Rows[i]["SL#"] = i + 1;
                }
                ExportToExcel.ConvertDtToExcel(dtToExport, "UserSession", "");
            }
            else
            {
                MessageBox.Show(Message.MessageType.Error, "There is no record to export !");
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                // Hides the cell at index 2 on the header and data rows alike, keeping the columns
                // aligned.
                e.Row.Cells[2].Visible = false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    #endregion
}
