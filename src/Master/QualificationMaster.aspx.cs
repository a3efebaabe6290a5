/*
 * Lists, searches, adds, edits, views, deletes and exports qualification records. On first load
 * GetData fetches every record through InformationManager into a DataSet kept in ViewState.
 * Search, paging, view and export all work from that cached copy instead of querying again. Save,
 * update and delete each build a "QualificationMaster" row through TransactionManager, then reset
 * the form with ClearControl, refetch with GetData and rebind with FillGridView, in that order.
 * The selected record's id also lives in ViewState, and Guid.Empty there means no record is
 * loaded.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CeaseFireLibrary;
using System.Data.Common;

public partial class Master_QualificationMaster : System.Web.UI.Page
{
    /// <summary>
    /// ViewState keys, so the cached data and the selected id survive across postbacks of this
    /// page.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";
    private const string kMasterID = "vsMasterID";

    /// <summary>
    /// The Guid is written straight into ViewState and parsed back from its string form. An empty
    /// slot reads as Guid.Empty, which btnUpdate_Click rejects as "no record selected".
    /// </summary>
    private Guid vsMasterID
    {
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
    /// Stays null until GetData runs. Because it round-trips in ViewState, search, paging and
    /// ViewRecord filter this copy rather than calling InformationManager again.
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
            // A request with no company name in the session is sent to the login page before any
            // grid work.
            if (string.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }
            // Enter-key wiring runs on every request, because it depends on whether Save or Update
            // is currently visible.
            SetCtrlFocus();
            // Hidden at the start of each request so a message from the previous postback does not
            // carry over.
            MessageBox.Visible = false;
            // Data is fetched only on the first request; postbacks rely on the ViewState copy
            // until a save, update or delete calls GetData again.
            if (!Page.IsPostBack)
            {
                GetData();
                FillGridView();              
                btnSave.Visible = true;
                btnUpdate.Visible = false;
                txtQualificationCode.Focus();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtQualificationName.Focus();
        }
    }
    private void GetData()
    {
        try
        {
            vsMasterDataSet = InformationManager.GetQualificationMaster();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    private void FillGridView()
    {
        try
        {
            // With no data set, no table or no rows, the grid is bound to null and the export link
            // is hidden.
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    // Doubling single quotes keeps a quote in the search text from ending the
                    // string literal in the filter expression. For example, O'BRIEN becomes
                    // O''BRIEN.
                    string strSearch = txtSearch.Text.Replace("'", "''");
                    // The trailing % makes this a prefix match on either column. For example, "B"
                    // matches a row whose name or code starts with B.
                    DataRow[] dr = vsMasterDataSet.Tables[0].Select("[Qualification Name] like '" + strSearch + "%' or [Qualification Code] like '" + strSearch + "%'");
                    if (dr != null && dr.Length > 0)
                    {
                        // CopyToDataTable throws when given no rows, which is why the length check
                        // above comes first.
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
                    // Binding the whole DataSet makes the grid show its first table, the same
                    // table the search filters.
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
            txtQualificationCode.Focus();
        }
    }
    /// <summary>
    /// Chains Enter from the code box to the name box, from the name box to whichever of Save or
    /// Update is visible, and from the search box to Search. Callers run it after changing button
    /// visibility, so Enter targets the right button.
    /// </summary>
    private void SetCtrlFocus()
    {
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtQualificationCode, txtQualificationName);
        if (btnSave.Visible == true)
        {
            EnterKeyHelper.AddAttributesTxtBoxToButton(txtQualificationName, btnSave);
        }
        else
        {
            EnterKeyHelper.AddAttributesTxtBoxToButton(txtQualificationName, btnUpdate);
        }
        EnterKeyHelper.AddAttributesTxtBoxToButton(txtSearch, btnSearch);
    }
    /// <summary>
    /// Returns the form to add mode. It clears the selected id to Guid.Empty and re-enables the
    /// fields that View may have disabled.
    /// </summary>
    private void ClearControl()
    {
        btnUpdate.Visible = false;
        btnSave.Visible = true;
        trActive.Visible = false;
        vsMasterID = Guid.Empty;
        txtQualificationName.Text = string.Empty;
        txtQualificationCode.Text = string.Empty;
        chkIsActive.Checked = false;
        DisableEnable(true);
        txtQualificationCode.Focus();
    }
    private void DisableEnable(bool flag)
    {
        txtQualificationName.Enabled = flag;
        txtQualificationCode.Enabled = flag;
        chkIsActive.Enabled = flag;
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // The name is checked before the code, and either failure returns before anything is
            // written.
            if (string.IsNullOrEmpty(txtQualificationName.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Qualification Name !");
                txtQualificationName.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtQualificationCode.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Qualification Code !");
                txtQualificationCode.Focus();
                return;
            }
            DataRow drToSave = TransactionManager.CreateDataRow("QualificationMaster");
            // A new record gets a fresh Guid and is always saved as active. The code and name are
            // stored in upper case.
            drToSave["QualificationID"] = Guid.NewGuid();
            drToSave["QualificationCode"] = txtQualificationCode.Text.ToUpper();
            drToSave["QualificationName"] = txtQualificationName.Text.ToUpper();
            drToSave["IsActive"] = true;
            TransactionManager.Save(drToSave, "QualificationMaster");
            MessageBox.Show(Message.MessageType.Information, "Record added successfully !");
            // ClearControl shows Save again before SetCtrlFocus rewires Enter to it. GetData must
            // refetch before FillGridView, or the grid would not show the new row.
            ClearControl();
            SetCtrlFocus();
            GetData();
            FillGridView();
            txtQualificationCode.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtQualificationName.Focus();
        }
    }
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            // The id is set only by ViewRecord and cleared by ClearControl, so Guid.Empty means no
            // grid row has been opened.
            if (vsMasterID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please select the record !");
                txtQualificationName.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtQualificationName.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Qualification Name !");
                txtQualificationName.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtQualificationCode.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Qualification Code !");
                txtQualificationCode.Focus();
                return;
            }
            DataRow drToSave = TransactionManager.CreateDataRow("QualificationMaster");
            // Reuses the loaded record's id so the update targets that row. Unlike save, the
            // active flag comes from the checkbox.
            drToSave["QualificationID"] = vsMasterID;
            drToSave["QualificationCode"] = txtQualificationCode.Text.ToUpper();
            drToSave["QualificationName"] = txtQualificationName.Text.ToUpper();
            drToSave["IsActive"] = chkIsActive.Checked;
            TransactionManager.Update(drToSave, "QualificationMaster");
            MessageBox.Show(Message.MessageType.Information, "Record updated successfully !");
            ClearControl();
            SetCtrlFocus();
            GetData();
            FillGridView();
            txtQualificationCode.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtQualificationName.Focus();
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            ClearControl();
            SetCtrlFocus();
            txtQualificationCode.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtQualificationCode.Focus();
        }
    }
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
    protected void grdMasterView_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // The command name is compared in upper case, but the action is chosen from the link
            // text with exact casing. A link whose text is not Delete, Edit or View does nothing.
            if (e.CommandName.ToUpper() == "VIEW" || e.CommandName.ToUpper() == "DELETE" || e.CommandName.ToUpper() == "EDIT" || e.CommandName.ToUpper() == "UPDATE")
            {
                string linkType = ((LinkButton)e.CommandSource).Text;
                if (linkType == "Delete")
                {
                    // The command argument must be a Guid string; otherwise the constructor throws
                    // and the catch below shows the message.
                    Guid gQualificationID = new Guid(e.CommandArgument.ToString());
                    DataRow drToDelete = TransactionManager.CreateDataRow("QualificationMaster");
                    drToDelete["QualificationID"] = gQualificationID;
                    // Only the key column is filled for the delete. A false result shows the
                    // administrator message and leaves the grid and form as they were.
                    if (TransactionManager.Delete(drToDelete, "QualificationMaster"))
                    {
                        MessageBox.Show(Message.MessageType.Information, "Record deleted successfully !");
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
                else if (linkType == "Edit")
                {
                    // ViewRecord loads the row and switches to update mode; the fields stay
                    // editable.
                    ViewRecord(e);
                    SetCtrlFocus();
                    DisableEnable(true);
                    txtQualificationCode.Focus();
                }
                else if (linkType == "View")
                {
                    // Same load as Edit, but Update is hidden and the fields are disabled. Once
                    // the row is found, neither Save nor Update is visible until Cancel calls
                    // ClearControl.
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
            txtQualificationName.Focus();
        }
    }
    /// <summary>
    /// GridView raises RowDeleting for a Delete command and throws if no handler is attached when
    /// it has no data source control. This empty handler lets RowCommand do the work.
    /// </summary>
    protected void grdMasterView_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
    }
    /// <summary>
    /// The new page index is applied before rebinding, and FillGridView reapplies the current
    /// search text. With no cached data the page change is ignored.
    /// </summary>
    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null)
            {
                grdMasterView.PageIndex = e.NewPageIndex;
                FillGridView();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtQualificationName.Focus();
        }      
    }
    /// <summary>
    /// Hides the cell at index 2 on the header and data rows so the columns stay aligned. Footer
    /// and pager rows are left alone.
    /// </summary>
    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Cells[2].Visible = false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtQualificationName.Focus();
        }
    }
    /// <summary>
    /// Finds the selected row in the cached table by QualificationID. If no row matches, the id is
    /// still stored and the active row is shown, but the fields and buttons keep their previous
    /// state.
    /// </summary>
    private void ViewRecord(GridViewCommandEventArgs e)
    {
        trActive.Visible = true;
        vsMasterID = new Guid(e.CommandArgument.ToString());
        DataRow[] foundRows = vsMasterDataSet.Tables[0].Select("[QualificationID]= '" + vsMasterID + "'");
        if (foundRows != null && foundRows.Length > 0)
        {
            txtQualificationName.Text = foundRows[0]["Qualification Name"].ToString();
            txtQualificationCode.Text = foundRows[0]["Qualification Code"].ToString();
            // Any Active value other than "yes", in any case, leaves the box unchecked.
            if (foundRows[0]["Active"].ToString().ToUpper() == "YES")
            {
                chkIsActive.Checked = true;
            }
            else
            {
                chkIsActive.Checked = false;
            }
            txtQualificationName.Focus();
            btnSave.Visible = false;
            btnUpdate.Visible = true;
            SetCtrlFocus();
        }
    }
    /// <summary>
    /// Exports the same rows the grid's search would show, including every matching row, not just
    /// the current page.
    /// </summary>
    protected void lnkExport_Click(object sender, EventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                DataTable dtToExport = null;
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    string strSearch = txtSearch.Text.Replace("'", "''");
                    DataRow[] dr = vsMasterDataSet.Tables[0].Select("[Qualification Name] like '" + strSearch + "%' or [Qualification Code] like '" + strSearch + "%'");
                    if (dr != null && dr.Length > 0)
                    {
                        dtToExport = dr.CopyToDataTable();
                    }
                }
                else
                {
                    // Works on a copy, so adding the SL# column does not change the cached table
                    // held in ViewState.
                    dtToExport = vsMasterDataSet.Tables[0].Copy();
                }
                // Null here means the search matched nothing.
                if (dtToExport == null)
                {
                    MessageBox.Show(Message.MessageType.Error, "There is no record to export !");
                    return;
                }
                // A 1-based serial number is placed first; three exported rows are numbered 1, 2
                // and 3.
                dtToExport.Columns.Add("SL#", typeof(int)).SetOrdinal(0);
                for (int i = 0; i < dtToExport.Rows.Count; i++)
                {
                    dtToExport.Rows[i]["SL#"] = i + 1;
                }
                ExportToExcel.ConvertDtToExcel(dtToExport, "QualificationMaster", "");
            }
            else
            {
                MessageBox.Show(Message.MessageType.Error, "There is no record to export !");
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtQualificationName.Focus();
        }
    }

    #endregion
}
