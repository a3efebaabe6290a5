/*
 * Runs a page for adding, editing, viewing, deleting, searching and exporting financial-year
 * records, where a user picks only a start year and the end year is derived from it. The first
 * request loads the table through GetData into view state and binds it with FillGridView. Search,
 * paging, record lookup and export then work on that cached copy, and save, update and delete
 * refetch it afterwards. Whether btnSave or btnUpdate is visible marks add or edit mode, and
 * SetCtrlFocus routes the Enter key from the year dropdown to whichever button is visible.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CeaseFireLibrary;
using System.Data;

public partial class Master_FinancialYearMaster : System.Web.UI.Page
{

    #region View State

    /////////////////////////////////////////////////
    private const string kMasterDataSet = "vsMasterDataSet";
    /// <summary>
    /// View-state keys for the selected record id and the cached data set, so both survive
    /// postbacks.
    /// </summary>
    private const string kMasterID = "vsMasterID";
    /////////////////////////////////////////////////

    private Guid vsMasterID
    {
        // Rebuilds the Guid from its stored text; a missing entry gives Guid.Empty, meaning no
        // record is selected.
        get
        {
            if (ViewState[kMasterID] != null)
            {
                return new Guid(ViewState[kMasterID].ToString());
            }
            return Guid.Empty;
        }
        set
        {
            ViewState[kMasterID] = value;
        }
    }

    /// <summary>
    /// Cached financial-year set read by the grid, record lookup and export; GetData must refresh
    /// it after each change.
    /// </summary>
    private DataSet vsMasterDataSet
    {
        get
        {
            if (ViewState[kMasterDataSet] != null)
            {
                return (ViewState[kMasterDataSet] as DataSet);
            }
            return null;
        }
        set
        {
            ViewState[kMasterDataSet] = value;
        }
    }
    /////////////////////////////////////////////////

    #endregion

    #region  Page Event
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without a company name in the session the user is sent to the login page.
            if (string.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }

            // Wired on every request; handlers that change which button is visible call it again.
            SetCtrlFocus();
            // Clears the previous message before handlers in this request can show a new one.
            MessageBox.Visible = false;
            if (!Page.IsPostBack)
            {
                // The first request fetches and binds; postbacks rely on view state.
                GetData();
                FillGridView();
                btnSave.Visible = true;
                btnUpdate.Visible = false;
                ddlStartYear.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            ddlStartYear.Focus();
        }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// This method will get data from  database 
    /// </summary>
    private void GetData()
    {
        try
        {
            // Replaces the cache; on failure the old cache is kept and the error is shown.
            vsMasterDataSet = InformationManager.GetFinancialYearMaster();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }

    }

    /// <summary>
    /// This method will bind grid with master dataset 
    /// </summary>
    private void FillGridView()
    {
        try
        {
            // An absent or empty table binds the grid to nothing and hides export.
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    // Prefix match on Start Year with single quotes doubled for the Select
                    // literal, so typing 20 keeps years starting with 20.
                    DataRow[] dr = vsMasterDataSet.Tables[0].Select("[Start Year] like '" + txtSearch.Text.Replace("'", "''") + "%'");
                    if (dr != null && dr.Length > 0)
                    {
                        // Matched rows are copied to a new table, leaving the cache unchanged.
                        grdMasterView.DataSource = dr.CopyToDataTable();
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
                else
                {
                    // With no search text the full set is bound through its first table.
                    grdMasterView.DataSource = vsMasterDataSet;
                    grdMasterView.DataBind();
                    lnkExport.Visible = true;
                }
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
            ddlStartYear.Focus();
        }
    }
    /// <summary>
    /// This method will set control focus 
    /// </summary>

    private void SetCtrlFocus()
    {
        // Enter on the dropdown presses Save in add mode and Update in edit mode, decided by
        // btnSave.Visible.
        if (btnSave.Visible)
        {
            EnterKeyHelper.AddAttributesddlToButton(ddlStartYear, btnSave);
        }
        else
        {
            EnterKeyHelper.AddAttributesddlToButton(ddlStartYear, btnUpdate);
        }
        EnterKeyHelper.AddAttributesTxtBoxToButton(txtSearch, btnSearch);
    }

    /// <summary>
    /// This method will clear control
    /// </summary>
    private void ClearControl()
    {
        btnUpdate.Visible = false;
        btnSave.Visible = true;
        // Clearing the id to Guid.Empty makes btnUpdate_Click refuse until a row is selected
        // again.
        vsMasterID = Guid.Empty;
        // -1 clears the dropdown selection.
        ddlStartYear.SelectedIndex = -1;

        // Enable Controls
        DisableEnable(true);
        ddlStartYear.Focus();
    }
    /// <summary>
    /// This method will disable control
    /// </summary>
    /// <param name="flag"></param>
    private void DisableEnable(bool flag)
    {
        // The dropdown is the only input field on this page.
        ddlStartYear.Enabled = flag;
    }
    #endregion

    #region Control Event
    /// <summary>
    /// This event is  used to save record 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // Index 0 counts as no choice, as does -1 after ClearControl, so the first entry can
            // never be saved.
            if (ddlStartYear.SelectedIndex <= 0)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Start Year !");
                ddlStartYear.Focus();
                return;
            }
            // New row with a fresh key; StartYear keeps the selected text value.
            DataRow dr = TransactionManager.CreateDataRow("FinancialYearMaster");
            dr["FinancialYearID"] = Guid.NewGuid();
            dr["StartYear"] = ddlStartYear.SelectedValue;     
             // EndYear is the converted start value plus one; a value that converts to 100 stores
             // 101.
             dr["EndYear"] = GenericConversion.ConvertToInt32( ddlStartYear.SelectedValue) + 1;     
            TransactionManager.Save(dr, "FinancialYearMaster");
            MessageBox.Show(Message.MessageType.Success, "Record added successfully !");
            // Resets to add mode, rewires Enter, refetches the cache and rebinds the grid.
            ClearControl();
            SetCtrlFocus();
            GetData();
            FillGridView();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            ddlStartYear.Focus();
        }
    }
    /// <summary>
    ///  This event is  used to update record 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        try
        {

            // A record must have been loaded through Edit; Guid.Empty stops the update.
            if (vsMasterID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please select the record !");
                ddlStartYear.Focus();
                return;
            }
            if (ddlStartYear.SelectedIndex <= 0)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Start Year !");
                ddlStartYear.Focus();
                return;
            }
            // The row is keyed by the selected id, with EndYear derived the same way as in
            // btnSave_Click.
            DataRow dr = TransactionManager.CreateDataRow("FinancialYearMaster");
            dr["FinancialYearID"] = vsMasterID;
            dr["StartYear"] = ddlStartYear.SelectedValue;
            dr["EndYear"] = GenericConversion.ConvertToInt32(ddlStartYear.SelectedValue) + 1;
            TransactionManager.Update(dr, "FinancialYearMaster");
            MessageBox.Show(Message.MessageType.Success, "Record updated successfully !");
            // After update, ClearControl returns to add mode before the cache is refetched and
            // rebound.
            ClearControl();
            GetData();
            FillGridView();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            ddlStartYear.Focus();
        }
    }
    /// <summary>
    /// This event is used to cancel/reset record 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            // Cancel resets to add mode and re-enables the dropdown.
            ClearControl();
            SetCtrlFocus();
            ddlStartYear.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            ddlStartYear.Focus();
        }
    }
    /// <summary>
    ///  This event is  used to search record 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            // Re-filters the cached set without a database call; an empty box shows every row.
            FillGridView();
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// This event is used to retrive record for edit,delete and view 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdMasterView_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // CommandName is checked without regard to case, then dispatch uses the LinkButton's
            // visible text with exact case; other texts do nothing.
            if (e.CommandName.ToUpper() == "VIEW" || e.CommandName.ToUpper() == "DELETE" || e.CommandName.ToUpper() == "EDIT" || e.CommandName.ToUpper() == "UPDATE")
            {

                //// Get Command Name
                string strCommandName = ((LinkButton)e.CommandSource).Text;

                //// Check weather command is for deletion 
                if (strCommandName == "Delete")
                {
                    //// Constarct Guid object 
                    Guid FinancialYearID = new Guid(e.CommandArgument.ToString());
                    // Only the key is set for the delete; its bool result picks the success path
                    // or the administrator message.
                    DataRow dr = TransactionManager.CreateDataRow("FinancialYearMaster");
                    dr["FinancialYearID"] = FinancialYearID;
                    // Delete record from databse 
                    if (TransactionManager.Delete(dr, "FinancialYearMaster"))
                    {
                        MessageBox.Show(Message.MessageType.Success, "Record deleted successfully !");
                        // Refetches the cache, rebinds the grid and clears any selection, which
                        // may be the deleted record.
                        GetData();
                        FillGridView();
                        ClearControl();
                        SetCtrlFocus();
                    }
                    else
                    {
                        MessageBox.Show(Message.MessageType.Error, "Please contact to administrator !");
                    }
                }
                else if (strCommandName == "Edit")
                {
                    // Loads the row in update mode with the dropdown enabled.
                    ViewRecord(e);
                    SetCtrlFocus();
                    DisableEnable(true);
                    ddlStartYear.Focus();
                }
                else if (strCommandName == "View")
                {
                    // ViewRecord shows Update and this hides it again; with Save also hidden and
                    // the dropdown disabled, the record is read-only until Cancel.
                    ViewRecord(e);
                    btnUpdate.Visible = false;
                    SetCtrlFocus();
                    DisableEnable(false);
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            ddlStartYear.Focus();
        }
    }

    /// <summary>
    /// The delete is done in grdMasterView_RowCommand; this handler only gives the grid's Delete
    /// command somewhere to go.
    /// </summary>
    protected void grdMasterView_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // NOP 
    }
    /// <summary>
    /// This event will be fired when user click for page links in grid view rendering page 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null)
            {
                // The page index is set before rebinding, and the search filter is reapplied
                // inside FillGridView.
                grdMasterView.PageIndex = e.NewPageIndex;
                FillGridView();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            ddlStartYear.Focus();
        }
    }

    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {

            // Hides the cell at index 2 in header and data rows as each row is created.
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Cells[2].Visible = false;

            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            ddlStartYear.Focus();
        }
    }
    /// <summary>
    /// This method will retrived record 
    /// </summary>
    /// <param name="e"></param>
    private void ViewRecord(GridViewCommandEventArgs e)
    {
        //// Convert First Coloumn Value 
        vsMasterID = new Guid(e.CommandArgument.ToString());

        //// Filter record on mastser data on basis of primary key and fill controls with this values 
        DataRow[] dr = vsMasterDataSet.Tables[0].Select("[FinancialYearID]= '" + vsMasterID + "'");
       
        // Finds the cached row by id; with no match the dropdown and mode stay as they were.
        if (dr != null && dr.Length > 0)
        {
            // The stored start year is matched by value; if it is not in the list, the dropdown
            // keeps its previous selection.
            if (ddlStartYear.Items.FindByValue(dr[0]["Start Year"].ToString().ToUpper()) != null)
            {
                ddlStartYear.SelectedIndex = ddlStartYear.Items.IndexOf(ddlStartYear.Items.FindByValue(dr[0]["Start Year"].ToString().ToUpper()));
            }
            ddlStartYear.Focus();
            // Switches to update mode, then rewires Enter to Update.
            btnSave.Visible = false;
            btnUpdate.Visible = true;
            SetCtrlFocus();
        }
    }

    protected void lnkExport_Click(object sender, EventArgs e)
    {
        try
        {
            // An absent or empty cache shows a message instead of exporting.
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                DataTable dtExcelData = null;
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    // Same Start Year prefix filter as the grid, so the export matches what is
                    // shown.
                    DataRow[] dr = vsMasterDataSet.Tables[0].Select("[Start Year] like '" + txtSearch.Text.Replace("'", "''") + "%'");
                    if (dr != null && dr.Length > 0)
                    {
                        dtExcelData = dr.CopyToDataTable();
                    }
                }
                else
                {
                    // Copies the table so the added SL# column does not reach the cache.
                    dtExcelData = vsMasterDataSet.Tables[0].Copy();
                }
                // SL# becomes the first column, numbered 1 to n in row order.
                dtExcelData.Columns.Add("SL#", typeof(int)).SetOrdinal(0);
                for (int j = 0; j < dtExcelData.Rows.Count; j++)
                {
                    dtExcelData.Rows[j]["SL#"] = j + 1;
                }
                ExportToExcel.ConvertDtToExcel(dtExcelData, "FinancialYearMaster", "");
            }
            else
            {
                MessageBox.Show(Message.MessageType.Error, "There is no record to export !");
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            ddlStartYear.Focus();
        }
    }
    #endregion
}
