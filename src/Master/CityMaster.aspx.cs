/*
 * Runs a page for adding, editing, viewing, deleting, searching and exporting city records, each
 * tied to a state by name. On the first request GetData loads the city table into view state and
 * FillGridView binds it; later postbacks reuse that cached copy for searching, paging, record
 * lookup and export. Only save, update and delete go back to the database, and each then calls
 * GetData and FillGridView again. The page state is in two view-state values (the cached data set
 * and the selected record id) and in which of btnSave or btnUpdate is visible. SetCtrlFocus reads
 * that visibility, so it is called again after every mode switch.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CeaseFireLibrary;
using System.Data;

public partial class Master_CityMaster : System.Web.UI.Page
{

    #region View State

    /////////////////////////////////////////////////
    private const string kMasterDataSet = "vsMasterDataSet";
    /// <summary>
    /// These keys name the view-state slots that carry the selected id and the fetched data set
    /// across postbacks without another database read.
    /// </summary>
    private const string kMasterID = "vsMasterID";
    /////////////////////////////////////////////////

    private Guid vsMasterID
    {
        // The value is stored as a Guid but read back through ToString and the Guid constructor; a
        // missing entry gives Guid.Empty, which the page treats as "no record selected".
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
    /// Cache read by FillGridView, ViewRecord and lnkExport_Click instead of the database, so it
    /// has to be refreshed with GetData after any save, update or delete; a missing entry or a
    /// non-DataSet value reads as null.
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
            // A session without a company name is sent to the login page before anything else
            // runs.
            if (string.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }

            // Runs on every request, before any click handler; handlers that change button
            // visibility call it again so the Enter-key chain matches the final mode.
            SetCtrlFocus();
            // Hides the message from the previous request; handlers that run later in the same
            // request can still show a new one.
            MessageBox.Visible = false;
            // Data is fetched and bound only on the first request; on postbacks the grid and the
            // cached data set are restored from view state.
            if (!Page.IsPostBack)
            {
                GetData();
                FillGridView();
                btnSave.Visible = true;
                btnUpdate.Visible = false;
                txtState.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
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
            // Replaces the cached data set; if the call throws, the previous cache stays and the
            // error text is shown.
            vsMasterDataSet = InformationManager.GetCityDetail();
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
            // A null set, a set with no tables or an empty first table leads to the last branch:
            // the grid is bound to nothing and the export link is hidden.
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    // Doubling single quotes keeps the text inside the Select string literal, e.g.
                    // O'N becomes O''N.
                    string searchText = txtSearch.Text.Replace("'", "''");
                    // Prefix match on either column: a search of "MU" keeps rows whose City Name
                    // or City Code starts with MU.
                    DataRow[] dr = vsMasterDataSet.Tables[0].Select("[City Name] like '" + searchText + "%' or [City Code] like '" + searchText + "%'");
                    if (dr != null && dr.Length > 0)
                    {
                        // CopyToDataTable builds a new table from the matched rows, so filtering
                        // never changes the cached set.
                        grdMasterView.DataSource = dr.CopyToDataTable();
                        grdMasterView.DataBind();
                        lnkExport.Visible = true;
                    }
                    else
                    {
                        // A search with no matches shows an empty grid and hides export.
                        grdMasterView.DataSource = null;
                        grdMasterView.DataBind();
                        lnkExport.Visible = false;
                    }
                }
                else
                {
                    // With no search text the whole data set is bound; the GridView takes its
                    // first table.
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
        }
    }
    /// <summary>
    /// This method will set control focus 
    /// </summary>

    private void SetCtrlFocus()
    {
        // Enter moves focus from state to city code to city name; the last hops depend on the mode
        // below.
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtState, txtCityCode);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtCityCode, txtCityName);
        // Add mode goes name → metro checkbox → Save; edit mode goes name → active checkbox →
        // Update. This branch reads btnSave.Visible, so it must run after visibility is set.
        if (btnSave.Visible)
        {
            EnterKeyHelper.AddAttributesTxtBoxToChkBox(txtCityName, chkMetroCity);
            EnterKeyHelper.AddAttributesChkBoxToButton(chkMetroCity, btnSave);
        }
        else
        {
            EnterKeyHelper.AddAttributesTxtBoxToChkBox(txtCityName, chkIsActive);
            EnterKeyHelper.AddAttributesChkBoxToButton(chkIsActive, btnUpdate);
        }
        // Enter in the search box triggers btnSearch.
        EnterKeyHelper.AddAttributesTxtBoxToButton(txtSearch, btnSearch);
    }

    /// <summary>
    /// This method will clear control
    /// </summary>
    private void ClearControl()
    {
        // Returns to add mode: Save shown, Update hidden, and the id reset to Guid.Empty so
        // btnUpdate_Click refuses until a row is picked again.
        btnUpdate.Visible = false;
        btnSave.Visible = true;
        vsMasterID = Guid.Empty;

        // txtState is left as it is, so the state name stays for the next entry.
        txtCityCode.Text = String.Empty;
        txtCityName.Text = String.Empty;

        // The active box is checked and hidden because new records are always saved as active; the
        // metro box is unchecked.
        chkIsActive.Checked = true;
        chkIsActive.Visible = false;
        chkMetroCity.Checked = false;
        txtCityCode.Focus();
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
            // Checks run in the order state, code, name; the first empty field stops the save with
            // a message and focus on that field.
            if (string.IsNullOrEmpty(txtState.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check  state name !");
                txtState.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtCityCode.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check  city code !");
                txtCityCode.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtCityName.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please check city name !");
                txtCityName.Focus();
                return;
            }

            // The typed state name is resolved to its ID; Guid.Empty means no match and the save
            // is rejected.
            Guid stateID = PKMaster.GetStateIDByName(txtState.Text);
            if (stateID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please check state name !");
                txtState.Focus();
                return;
            }

            // A new row from the CityMaster schema with a fresh key; code and name are
            // upper-cased, and IsActive is always true whatever the hidden checkbox holds.
            DataRow dr = TransactionManager.CreateDataRow("CityMaster");
            dr["CityID"] = Guid.NewGuid();

            dr["CityCode"] = txtCityCode.Text.ToUpper();
            dr["CityName"] = txtCityName.Text.ToUpper();
            dr["StateID"] = stateID;
            dr["IsActive"] = true;
            dr["IsMetroCity"] = chkMetroCity.Checked;
            // After saving, the form is reset, the Enter chain is rewired for add mode, the cache
            // is refetched and the grid rebound so the new row appears under the current search.
            TransactionManager.Save(dr, "CityMaster");
            MessageBox.Show(Message.MessageType.Success, "Record added successfully !");
            ClearControl();
            SetCtrlFocus();
            GetData();
            FillGridView();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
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

            // Update needs a record chosen through the grid's Edit command; Guid.Empty (after
            // Cancel, a save or a delete) stops it here.
            if (vsMasterID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please select the record !");
                txtCityCode.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtState.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check  state name !");
                txtState.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtCityCode.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check  city code !");
                txtCityCode.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtCityName.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check  city name !");
                txtCityName.Focus();
                return;
            }
            Guid stateID = PKMaster.GetStateIDByName(txtState.Text);
            if (stateID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please check state name !");
                txtState.Focus();
                return;
            }
            // The row is keyed by the selected id and, unlike a save, takes IsActive from the
            // now-visible checkbox.
            DataRow dr = TransactionManager.CreateDataRow("CityMaster");
            dr["CityID"] = vsMasterID;

            dr["CityCode"] = txtCityCode.Text.ToUpper();
            dr["CityName"] = txtCityName.Text.ToUpper();
            dr["StateID"] = stateID;
            dr["IsActive"] = chkIsActive.Checked;
            dr["IsMetroCity"] = chkMetroCity.Checked;
            TransactionManager.Update(dr, "CityMaster");
            MessageBox.Show(Message.MessageType.Success, "Record updated successfully !");
            // Same refresh sequence as after a save.
            ClearControl();
            SetCtrlFocus();
            GetData();
            FillGridView();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// This event is used to cancel/reset record 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Back to add mode; DisableEnable(true) re-enables the fields that the View command
        // disabled, which ClearControl does not do.
        ClearControl();
        SetCtrlFocus();
        DisableEnable(true);
        txtCityCode.Focus();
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
            // The outer check compares CommandName without regard to case; dispatch then uses the
            // LinkButton's visible text with exact case, so any text other than Delete, Edit or
            // View does nothing.
            if (e.CommandName.ToUpper() == "VIEW" || e.CommandName.ToUpper() == "DELETE" || e.CommandName.ToUpper() == "EDIT" || e.CommandName.ToUpper() == "UPDATE")
            {

                //// Get Command Name
                string strCommandName = ((LinkButton)e.CommandSource).Text;

                //// Check weather command is for deletion 
                if (strCommandName == "Delete")
                {
                    //// Constarct Guid object 
                    Guid cityID = new Guid(e.CommandArgument.ToString());
                    // Only the key column is set; the bool from TransactionManager.Delete chooses
                    // between the success path and the administrator message.
                    DataRow dr = TransactionManager.CreateDataRow("CityMaster");
                    dr["CityID"] = cityID;
                    // Delete record from databse 
                    if (TransactionManager.Delete(dr, "CityMaster"))
                    {
                        MessageBox.Show(Message.MessageType.Success, "Record deleted successfully !");
                        // The cache is refetched before rebinding, and ClearControl drops any
                        // selection, which may have been the deleted row.
                        GetData();
                        DisableEnable(true);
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
                    // ViewRecord loads the row and switches to update mode; fields are enabled and
                    // the active checkbox shown so status can be changed.
                    ViewRecord(e);
                    SetCtrlFocus();
                    DisableEnable(true);
                    chkIsActive.Visible = true;
                    txtCityCode.Focus();
                }


                else if (strCommandName == "View")
                {
                    // ViewRecord shows Update and hides Save; Update is hidden again here, so
                    // neither button shows and the fields stay disabled until Cancel.
                    ViewRecord(e);
                    btnUpdate.Visible = false;
                    chkIsActive.Visible = true;
                    SetCtrlFocus();
                    DisableEnable(false);
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// Deletion is handled in grdMasterView_RowCommand; this handler only gives the grid's Delete
    /// command somewhere to go.
    /// </summary>
    protected void grdMasterView_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        //// NOP 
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
            // Paging is skipped when nothing is cached.
            if (vsMasterDataSet != null)
            {
                // The new page index is set before rebinding; FillGridView reapplies the search
                // text, so paging stays within the filtered rows.
                grdMasterView.PageIndex = e.NewPageIndex;
                FillGridView();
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

            // Hides the cell at index 2 in header and data rows only; footer and pager rows keep
            // all cells. It runs as each row is created, including when rows are rebuilt on
            // postback.
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Cells[2].Visible = false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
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
        DataRow[] dr = vsMasterDataSet.Tables[0].Select("[CityID]= '" + vsMasterID + "'");
        // Looks the id up in the cache; with no match the fields keep their values, though
        // vsMasterID has already been set.
        if (dr != null && dr.Length > 0)
        {
            // The cached set uses display column names with spaces, not the column names written
            // by btnSave_Click.
            txtState.Text = dr[0]["State Name"].ToString();
            txtCityCode.Text = dr[0]["City Code"].ToString();
            txtCityName.Text = dr[0]["City Name"].ToString();

            // Metro and Active arrive as text; only YES in any case checks the box, and every
            // other value unchecks it.
            if (dr[0]["Metro City"].ToString().ToUpper()== "YES")
            {
                chkMetroCity.Checked = true;
            }
            else
            {
                chkMetroCity.Checked = false;
            }
          
            if (dr[0]["Active"].ToString().ToUpper() == "YES")
            {
                chkIsActive.Checked = true;
            }
            else
            {
                chkIsActive.Checked = false;
            }
            txtCityCode.Focus();
            // Switches to update mode, then rewires Enter, because SetCtrlFocus reads
            // btnSave.Visible.
            btnSave.Visible = false;
            btnUpdate.Visible = true;
            SetCtrlFocus();
        }

    }
    /// <summary>
    /// This method will disable control
    /// </summary>
    /// <param name="flag"></param>
    private void DisableEnable(bool flag)
    {
        // One flag enables or disables every input field together; the search box and buttons are
        // not touched.
        txtState.Enabled = flag;
        txtCityCode.Enabled = flag;
        txtCityName.Enabled = flag;
        chkMetroCity.Enabled = flag;
        chkIsActive.Enabled = flag;
    }

    protected void lnkExport_Click(object sender, EventArgs e)
    {
        try
        {
            // Same guard as FillGridView; an empty cache shows a message instead of exporting.
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                DataTable dtExcelData = null;
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    // Uses the same prefix filter as FillGridView, so the export matches the rows
                    // in the grid.
                    string searchText = txtSearch.Text.Replace("'", "''");
                    DataRow[] dr = vsMasterDataSet.Tables[0].Select("[City Name] like '" + searchText + "%' or [City Code] like '" + searchText + "%'");
                    if (dr != null && dr.Length > 0)
                    {
                        dtExcelData = dr.CopyToDataTable();
                    }
                }
                else
                {
                    // Copy gives a separate table, so adding the SL# column does not change the
                    // cached set.
                    dtExcelData = vsMasterDataSet.Tables[0].Copy();
                }
                // SL# is inserted as the first column and numbered from 1; three rows get 1, 2 and
                // 3.
                dtExcelData.Columns.Add("SL#", typeof(int)).SetOrdinal(0);
                for (int j = 0; j < dtExcelData.Rows.Count; j++)
                {
                    dtExcelData.Rows[j]["SL#"] = j + 1;
                }
                ExportToExcel.ConvertDtToExcel(dtExcelData, "CityMaster", "");
            }
            else
            {
                MessageBox.Show(Message.MessageType.Error, "There is no record to export!");
                txtSearch.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// Search only re-filters the cached set without a database call; an empty box shows every row
    /// again.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            FillGridView();
            txtSearch.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    #endregion
}
