/*
 * Runs the department master page: it lists, searches, adds, edits, views, deletes and exports
 * department records. The department table is loaded once into ViewState by GetData. FillGridView,
 * ViewRecord and lnkExport_Click then work on that cached copy instead of querying again. Save,
 * update and delete write through TransactionManager, then reload the cache and rebind the grid.
 * The selected record's id also lives in ViewState, and Update and Delete act on that id or on the
 * grid row's command argument.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CeaseFireLibrary;
using System.Data.SqlClient;

public partial class Master_DepartmentMaster : System.Web.UI.Page
{
    #region Private Variables
    /// <summary>
    /// Key for storing data info in viewstate.
    /// </summary>
    private const string kMasterDataSet = "vsMasterDataSet";

    /// <summary>
    /// Key for storing selected record id.
    /// </summary>
    private const string kMasterID = "vsMasterID";
    #endregion

    #region Private Properties
    /// <summary>
    /// Get/Set ID from the Viewstate.
    /// </summary>
    private Guid vsMasterID
    {
        get
        {
            // Stored as a Guid but parsed back from its string form; Guid.Empty means no record is
            // selected, which btnUpdate_Click rejects.
            return (ViewState[kMasterID] != null) ? new Guid(ViewState[kMasterID].ToString()) : Guid.Empty;

        }
        set
        {
            ViewState[kMasterID] = value;
        }
    }

    /// <summary>
    /// Get/Set Department Information from the ViewState.
    /// </summary>

    private DataSet vsMasterDataSet
    {
        get
        {
            // The whole department DataSet round-trips in ViewState with the page, so searching,
            // paging and viewing after the first load use this copy until GetData replaces it.
            return (ViewState[kMasterDataSet] != null) ? ViewState[kMasterDataSet] as DataSet : null;
        }
        set
        {
            ViewState[kMasterDataSet] = value;
        }
    }
    #endregion
    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When the session holds no company name, the user is sent to the login page before
            // any data is touched.
            if (string.IsNullOrEmpty(CeaseFireLibrary.SessionManager.CompanyName))
                Response.Redirect("~/LogIn.aspx");

            // Runs on every request because the Enter-key wiring must be re-added each time; on
            // the first load it reads btnSave's visibility before the block below sets it.
            SetCtrlFocus();

            // Hidden at the start of each request, so a message shows only on the request whose
            // handler called Show.
            MessageBox.Visible = false;
            if (!this.Page.IsPostBack)
            {
              
                GetData();
                FillGridView();
                btnSave.Visible = true;
                btnUpdate.Visible = false;
                txtDepartmentName.Focus();
            }
              

        }

        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtDepartmentName.Focus();
        }
    }

    #endregion

    #region Functions

    /// <summary>
    /// To Get The Department Information From The DataBase.
    /// </summary>
    private void GetData()
    {

        try
        {
            // Any failure here is only reported, which leaves the cached DataSet as it was;
            // FillGridView then handles a null cache by clearing the grid.
            vsMasterDataSet = InformationManager.GetDepartmentMaster();
        }

        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }

    /// <summary>
    /// To Fill The Grid View Control.
    /// </summary>
    private void FillGridView()
    {
        try
        {
            // A null cache, no tables or zero rows all clear the grid and hide the export link.
            if ((vsMasterDataSet != null) && (vsMasterDataSet.Tables.Count > 0) && (vsMasterDataSet.Tables[0].Rows.Count > 0))
            {
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    // Single quotes are doubled so the search text stays inside the quoted literal
                    // of the DataTable filter expression.
                    string sSearch = txtSearch.Text.Replace("'", "''");
                    // A prefix match on either column: searching "AC" keeps a row whose Department
                    // Name or Short Name begins with "AC".
                    DataRow[] dr = vsMasterDataSet.Tables[0].Select("[Department Name] like '" + sSearch + "%' or [Short Name] like '" + sSearch + "%'");
                    if ((dr != null) && (dr.Length > 0))
                    {
                        // The matching rows are copied into a new table so the grid can bind to
                        // them as a unit.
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
                    // With no search text the whole DataSet is bound, and the grid takes its first
                    // table.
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
            txtDepartmentName.Focus();
        }
    }

    /// <summary>
    /// To Set  Proper Focus in the Ctrl.
    /// </summary>
    private void SetCtrlFocus()
    {
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtDepartmentName, txtShortName);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtShortName, txtDepartmentHead);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtDepartmentHead, txtDepartmentHeadEMail);

       
        // The Enter key in the e-mail box goes to whichever of Save or Update is showing, so this
        // must be called again after anything that changes those buttons' visibility.
        if (btnSave.Visible == true)
        {
            EnterKeyHelper.AddAttributesTxtBoxToButton(txtDepartmentHeadEMail, btnSave);
        }
        else
        {
            EnterKeyHelper.AddAttributesTxtBoxToButton(txtDepartmentHeadEMail, btnUpdate);
        }
        EnterKeyHelper.AddAttributesTxtBoxToButton(txtSearch, btnSearch);
    }

    /// <summary>
    /// To Clear Control
    /// </summary>
    private void ClearControl()
    {
        btnUpdate.Visible = false;
        btnSave.Visible = true;
        // Resetting the id to Guid.Empty means Update refuses to run until another row is chosen,
        // and the active checkbox is hidden because new records are always saved as active.
        tdActive.Visible = false; vsMasterID = Guid.Empty;

        txtDepartmentName.Text = string.Empty;
        txtShortName.Text = string.Empty;
        txtDepartmentHead.Text = string.Empty;
        txtDepartmentHeadEMail.Text = string.Empty;
        chkIsActive.Checked = false;

        // Re-enables the inputs in case a View command had locked them.
        DisableEnable(true);
        txtDepartmentName.Focus();
    }

    /// <summary>
    /// Turns all four text boxes and the active checkbox on or off together; passing false gives
    /// the read-only View mode.
    /// </summary>
    private void DisableEnable(bool flag)
    {
        txtDepartmentName.Enabled = flag;
        txtShortName.Enabled = flag;
        txtDepartmentHead.Enabled = flag;
        txtDepartmentHeadEMail.Enabled = flag;
        chkIsActive.Enabled = flag;
    }


    #endregion

    #region Button Event
    /// <summary>
    ///  The button named Save will save data information . 
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // Both checks only reject empty text; a value of spaces alone passes through.
            if (string.IsNullOrEmpty(txtDepartmentName.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Department Name !");
                txtDepartmentName.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtShortName.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Short Name !");
                txtDepartmentName.Focus();
                return;
            }
            Guid EmployeeID = Guid.Empty;
            if (!string.IsNullOrEmpty(txtDepartmentHead.Text))
            {
                // The code that Helper.GetCode takes from the head text is resolved to an employee
                // id; with no head text the id stays Guid.Empty.
                EmployeeID = PKMaster.GetEmployeeID(CeaseFireLibrary.Helper.GetCode(txtDepartmentHead.Text));
            }

            DataRow dr = TransactionManager.CreateDataRow("DepartmentMaster");
            // Each insert gets a fresh id generated here, not by the database call.
            dr["DepartmentID"] = Guid.NewGuid();
            dr["DepartmentName"] = txtDepartmentName.Text.ToUpper();
            dr["ShortName"] = txtShortName.Text.ToUpper();
            // When no head was resolved, DepartmentHeadID is left unassigned and keeps the new
            // row's default.
            if (EmployeeID != Guid.Empty)
            {
                dr["DepartmentHeadID"] = EmployeeID;
            }
            // New departments are always saved as active, whatever the checkbox shows.
            dr["IsActive"] = true;

            TransactionManager.Save(dr, "DepartmentMaster");
            if (EmployeeID != Guid.Empty)
            {
                // The entered e-mail is written to the employee record, not to the department row,
                // and only when a head was found.
                TransactionManager.UpdateEmailID_Employee(EmployeeID, txtDepartmentHeadEMail.Text);
            }
            MessageBox.Show(Message.MessageType.Success, "Record added successfully !");
            // Clearing comes first so that SetCtrlFocus sees Save visible again; the reload and
            // rebind then show the new row.
            ClearControl();
            SetCtrlFocus();
            GetData();
            FillGridView();

        }

        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtDepartmentName.Focus();
        }
    }

    /// <summary>
    /// The button named Update will Update data information . 
    /// </summary>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            // A record must first have been chosen through Edit, which sets vsMasterID in
            // ViewRecord.
            if (vsMasterID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please select the record !");
                txtDepartmentName.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtDepartmentName.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Department Name !");
                txtDepartmentName.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtShortName.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Short Name !");
                txtDepartmentName.Focus();
                return;
            }
           
            Guid EmployeeID = Guid.Empty;
            if (!string.IsNullOrEmpty(txtDepartmentHead.Text))
            {
                EmployeeID = PKMaster.GetEmployeeID(CeaseFireLibrary.Helper.GetCode(txtDepartmentHead.Text));
            }

            DataRow dr = TransactionManager.CreateDataRow("DepartmentMaster");
            // The row is keyed by the id kept in ViewState, so the update goes to the record last
            // loaded by ViewRecord.
            dr["DepartmentID"] = vsMasterID;
            dr["DepartmentName"] = txtDepartmentName.Text.ToUpper();
            dr["ShortName"] = txtShortName.Text.ToUpper();
            if (EmployeeID != Guid.Empty)
            {
                dr["DepartmentHeadID"] = EmployeeID;
            }
            // Unlike Save, the active flag comes from the checkbox, which ViewRecord made visible.
            dr["IsActive"] = chkIsActive.Checked;
            // The head and e-mail follow the same rules as in Save.
            TransactionManager.Update(dr, "DepartmentMaster");
            if (EmployeeID != Guid.Empty)
            {
                TransactionManager.UpdateEmailID_Employee(EmployeeID, txtDepartmentHeadEMail.Text);
            }
            MessageBox.Show(Message.MessageType.Success, "Record updated successfully !");
            ClearControl();
            SetCtrlFocus();
            GetData();
            FillGridView();


        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtDepartmentName.Focus();
        }
    }

    ///<summary>
    /// Clear all data-entry in the department input form.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            // Resets the form to add mode and re-targets the Enter key at Save.
            ClearControl();
            SetCtrlFocus();
            txtDepartmentName.Focus();
        }

        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtDepartmentName.Focus();
        }
    }

    /// <summary>
    /// Fill the e-mail of the selected department head.
    /// </summary>
    /// <param name="sender">Contains a reference to the control/object that raised the event.</param>
    protected void btnDepartment_Click(object sender, EventArgs e)
    {
        try
        {
            if (!string.IsNullOrEmpty(txtDepartmentHead.Text))
            {
                // Looks up the employee behind the head text so that the e-mail box can be
                // pre-filled.
                DataRow dr = InformationManager.GetEmployeeRow(PKMaster.GetEmployeeID(CeaseFireLibrary.Helper.GetCode(txtDepartmentHead.Text)));
                // The row is used only when it exists and has more than one column; otherwise the
                // e-mail box keeps its current text.
                if ((dr != null) && (dr.ItemArray.Length > 1))
                {
                    txtDepartmentHeadEMail.Text = dr["OfficeEmailID"].ToString();

                }
            }
            SetCtrlFocus();
            txtDepartmentHeadEMail.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtDepartmentHead.Focus();
        }
    }

    #endregion

    #region GridView Event
    /// <summary>
    /// To Search Records
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {

            // FillGridView reads txtSearch itself, so the search only needs a rebind.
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
            // The command name only filters which commands are handled; the branch taken depends
            // on the LinkButton's case-sensitive caption, so a differently captioned button does
            // nothing.
            if ((e.CommandName.ToUpper() == "VIEW") || (e.CommandName.ToUpper() == "DELETE") || (e.CommandName.ToUpper() == "EDIT") || e.CommandName.ToUpper() == "UPDATE")
            {
                string sCommandName = ((LinkButton)e.CommandSource).Text;
                if (sCommandName == "Delete")
                {
                    // The command argument carries the department id as text, and a value that is
                    // not a valid Guid ends in the catch below.
                    Guid DepartmentID = new Guid(e.CommandArgument.ToString());

                    DataRow dr = TransactionManager.CreateDataRow("DepartmentMaster");
                    dr["DepartmentID"] = DepartmentID;
                    // Delete returns false rather than throwing in the failure case handled here.
                    if (TransactionManager.Delete(dr, "DepartmentMaster"))
                    {
                        MessageBox.Show(Message.MessageType.Success, "Record deleted successfully !");
                        // Reloading before clearing refreshes the cache, so the deleted row is
                        // gone from the grid and the form leaves any selection.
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

                else if (sCommandName == "Edit")
                {
                    // ViewRecord shows Update and hides Save, and the inputs are unlocked for
                    // editing.
                    ViewRecord(e);
                    SetCtrlFocus();
                    DisableEnable(true);
                    txtDepartmentName.Focus();
                }
                else if (sCommandName == "View")
                {
                    // In View mode both Save and Update end up hidden and the inputs are locked,
                    // so SetCtrlFocus points the Enter key at the hidden Update button.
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
            txtDepartmentName.Focus();
        }
    }
    /// <summary>
    /// Left empty on purpose: the grid raises this event for its Delete command after RowCommand,
    /// and the actual deletion is already done in RowCommand.
    /// </summary>
    protected void grdMasterView_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
    }

    /// <summary>
    /// To PageIndex Changing Event
    /// </summary>
    protected void grdMasterView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null)
            {
                // The page index must be set before the rebind; FillGridView re-applies any search
                // text, so paging stays within the filtered rows.
                grdMasterView.PageIndex = e.NewPageIndex;
                FillGridView();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtDepartmentName.Focus();
        }
    }

    /// <summary>
    /// To Row Created Event
    /// </summary>
    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // The third cell is hidden in both header and data rows so the visible columns stay
            // aligned.
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Cells[2].Visible = false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtDepartmentName.Focus();
        }

    }
    #endregion


    #region Other Function and Events
    /// <summary>
    /// Retrived Row Information From the Database 
    /// </summary>
    private void ViewRecord(GridViewCommandEventArgs e)
    {
        tdActive.Visible = true;
        // The selected id is kept in ViewState so that a later Update knows which record to write.
        vsMasterID = new Guid(e.CommandArgument.ToString());
        // The row is found in the cached table, not re-read from the database, so it shows the
        // data as of the last GetData.
        DataRow[] dr = vsMasterDataSet.Tables[0].Select("[DepartmentID]= '" + vsMasterID + "'");
        if ((dr != null) && (dr.Length > 0))
        {
            txtDepartmentName.Text = dr[0]["Department Name"].ToString();
            txtShortName.Text = dr[0]["Short Name"].ToString();
            txtDepartmentHead.Text = dr[0]["Department Head"].ToString();
            txtDepartmentHeadEMail.Text = dr[0]["Department Head Email"].ToString();
            // Active is held as a Yes or No display value, compared without regard to case.
            if (dr[0]["Active"].ToString().ToUpper() == "YES")
                chkIsActive.Checked = true;
            else
                chkIsActive.Checked = false;
            txtDepartmentName.Focus();
            // Swaps to update mode; the RowCommand caller then decides whether Update stays
            // visible.
            btnSave.Visible = false;
            btnUpdate.Visible = true;

            SetCtrlFocus();
        }
    }

    /// <summary>
    /// To Export Department Master to Excel.
    /// </summary>
    protected void lnkExport_Click(object sender, EventArgs e)
    {
        try
        {
            // The same empty-cache rule and search filter as FillGridView are used, so the export
            // matches what the grid shows.
            if ((vsMasterDataSet != null) && (vsMasterDataSet.Tables.Count > 0) && (vsMasterDataSet.Tables[0].Rows.Count > 0))
            {
                DataTable dtExport = null;
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    string sSearch = txtSearch.Text.Replace("'", "''");
                    DataRow[] dr = vsMasterDataSet.Tables[0].Select("[Department Name] like '" + sSearch + "%' or [Short Name] like '" + sSearch + "%'");
                    if ((dr != null) && (dr.Length > 0))
                    {
                        dtExport = dr.CopyToDataTable();
                    }
                }
                else
                {
                    // A copy is exported so that the serial column added below never reaches the
                    // cached DataSet in ViewState.
                    dtExport = vsMasterDataSet.Tables[0].Copy();
                }

                // A search that matches nothing leaves dtExport null and reports that there is
                // nothing to export.
                if (dtExport == null)
                {
                    MessageBox.Show(Message.MessageType.Error, "There is no record to export !");
                    return;
                }

                // A serial column is inserted as the first column and numbered from one: three
                // rows get 1, 2 and 3.
                dtExport.Columns.Add("SL#", typeof(Int32)).SetOrdinal(0);
                for (Int32 i = 0; i < dtExport.Rows.Count; i++)
                {
                    dtExport.Rows[i]["SL#"] = i + 1;
                }
                ExportToExcel.ConvertDtToExcel(dtExport, "DepartmentMaster", "");
            }
            else
            {
                MessageBox.Show(Message.MessageType.Error, "There is no record to export !");
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtDepartmentName.Focus();
        }
    }
    #endregion
}
