/*
 * Runs a single Web Forms page for company master records: an entry form, a grid of existing
 * companies and an Excel export. The company DataSet and the selected CompanyID are kept in
 * ViewState, so GetData fetches once and paging, view/edit selection and export all read that
 * cached copy until a save, update or delete reloads it. Save and Update validate the form,
 * resolve the state and city names to IDs, fill a CompanyMaster row and pass it to
 * TransactionManager. An uploaded logo is resized into a JPEG under ~/images/ and its path is
 * stored on the row. Grid commands switch the form between add, edit and read-only view by
 * toggling which button is visible and which fields are enabled.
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
using System.Data.SqlClient;
using System.Drawing;
using CeaseFireLibrary;
using ASP;
public partial class CompanyMaster : System.Web.UI.Page
{
    #region Declaration
    /// <summary>
    /// ViewState keys; the getters and setters below must use the same strings or the values read
    /// back as empty.
    /// </summary>
    const string kMasterDataSet = "vsMasterDataSet";
    const string kMasterID = "vsMasterID";
    /// <summary>
    /// CompanyID of the record loaded from the grid, or Guid.Empty when none is selected. The value
    /// is read back by parsing its string form, so anything stored under this key must parse as a
    /// Guid.
    /// </summary>
    Guid vsMasterID
    {
        get
        {
            return this.ViewState[kMasterID] == null ? Guid.Empty : new Guid(this.ViewState[kMasterID].ToString());
        }
        set
        {
            this.ViewState[kMasterID] = value;
        }
    }

    /// <summary>
    /// Cached result of InformationManager.GetCompanyDetail, carried across postbacks in ViewState.
    /// Paging, ViewRecord and the export read it without going back to InformationManager, so it is
    /// only as fresh as the last GetData call.
    /// </summary>
    DataSet vsMasterDataSet
    {
        get
        {
            return this.ViewState[kMasterDataSet] == null ? null : this.ViewState[kMasterDataSet] as DataSet;
        }
        set
        {
            this.ViewState[kMasterDataSet] = value;
        }
    }
    #endregion

    #region Page Event
    /// <summary>
    /// Runs on every request. SetCtrlFocus is wired before the postback check so the Enter-key
    /// chain is re-added on every request. Data loading and the initial add mode happen only on the
    /// first GET.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A request with no company name in the session is sent to the login page before
            // anything else runs.
            if (String.IsNullOrEmpty(SessionManager.CompanyName))
            {
                Response.Redirect("~/LogIn.aspx");
            }
            SetCtrlFocus();

            // Hidden at the start of each request so a message from an earlier postback does not
            // reappear; handlers that run later show it again.
            MessageBox.Visible = false;
            if (!Page.IsPostBack)
            {
                GetData();
                FillGridView();
                btnSave.Visible = true;
                btnUpdate.Visible = false;

                // Only an employee named "SUPER USER" (in any letter case) may edit the company
                // name and upload a logo; everyone else starts on the GSTIN field.
                if (SessionManager.EmployeeName.ToUpper() == "SUPER USER")
                {
                    txtCompanyName.Enabled = true;
                    imgUpload.Enabled = true;
                    txtCompanyName.Focus();
                }
                else
                {
                    txtCompanyName.Enabled = false;
                    imgUpload.Enabled = false;
                    txtGSTNo.Focus();
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    #endregion

    #region User Defined Methods
    /// <summary>
    /// Reloads the cached DataSet; a failure is shown as an error message and leaves the previous
    /// cache in place.
    /// </summary>
    private void GetData()
    {
        try
        {
            vsMasterDataSet = InformationManager.GetCompanyDetail();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
    /// <summary>
    /// Binds the grid from the cached DataSet and shows the export link only when the first table
    /// has at least one row. Otherwise it binds null, which empties the grid, and hides the export
    /// link.
    /// </summary>
    private void FillGridView()
    {
        try
        {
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
    /// <summary>
    /// Chains the Enter key from each textbox to the next in form order. The last field,
    /// txtWebsite, is linked to whichever of Save or Update is visible, so this must be called
    /// again after any change to button visibility.
    /// </summary>
    private void SetCtrlFocus()
    {
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtCompanyName, txtGSTNo);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtGSTNo, txtRegistrationNo);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtRegistrationNo, txtRegistrationDate);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtRegistrationDate, txtServiceTaxCategory);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtServiceTaxCategory, txtPanNo);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtPanNo, txtCINNo);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtCINNo, txtName);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtName, txtAddress);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtAddress, txtPincode);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtPincode, txtCity);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtCity, txtState);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtState, txtMobile);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtMobile, txtPhone);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtPhone, txtEmailID);
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtEmailID, txtWebsite);
        // When neither button is visible, as in view mode, the link goes to btnUpdate.
        if (btnSave.Visible)
            EnterKeyHelper.AddAttributesTxtBoxToButton(txtWebsite, btnSave);
        else
            EnterKeyHelper.AddAttributesTxtBoxToButton(txtWebsite, btnUpdate);
    }
    /// <summary>
    /// Returns the form to add mode: Save shown, Update hidden, the selected ID reset to
    /// Guid.Empty, the logo preview and every text field cleared. Enabled states are not changed
    /// here.
    /// </summary>
    private void ClearControl()
    {
        btnUpdate.Visible = false;
        btnSave.Visible = true;
        imgCompany.ImageUrl = null;
        vsMasterID = Guid.Empty;
        txtCompanyName.Text = string.Empty;
        txtGSTNo.Text=string.Empty;
        txtRegistrationNo.Text = string.Empty;
        txtRegistrationDate.Text = string.Empty;
        txtPanNo.Text = string.Empty;
        txtCINNo.Text = string.Empty;
        txtServiceTaxCategory.Text = string.Empty;
        txtName.Text = string.Empty;
        txtAddress.Text = string.Empty;
        txtPincode.Text = string.Empty;
        txtCity.Text = string.Empty;
        txtState.Text = string.Empty;
        txtMobile.Text = string.Empty;
        txtPhone.Text = string.Empty;
        txtEmailID.Text = string.Empty;
        txtWebsite.Text = string.Empty;
        txtCompanyName.Focus();
    }
    #endregion

    #region Button Event
    /// <summary>
    /// Validates the form in order and stops at the first failure, focusing the offending field. It
    /// then builds a new CompanyMaster row, optionally stores a resized logo, saves the row and
    /// resets the page to add mode with reloaded data.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (String.IsNullOrEmpty(txtCompanyName.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check  Company Name !");
                txtCompanyName.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtGSTNo.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check GST !");
                txtGSTNo.Focus();
                return;
            }
            // Only a negative converted value is rejected here, so an empty pincode passes this
            // check.
            if (GenericConversion.ConvertToInt64(txtPincode.Text) < 0)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Pincode !");
                txtPincode.Focus();
                return;
            }
            if (String.IsNullOrEmpty(txtCity.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check City !");
                txtCity.Focus();
                return;
            }
            if (String.IsNullOrEmpty(txtState.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check State !");
                txtState.Focus();
                return;
            }
            if (!Helper.ValidatePhoneNo(txtPhone.Text, false))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check  Phone No !");
                
                txtPhone.Focus();
                return;
            }
            if (!Helper.ValidateMobileNo(txtMobile.Text, false))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Mobile No !");
                txtMobile.Focus();
                return;
            }
            if (!Helper.ValidatePhoneNo(txtPhone.Text, false))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Phone No !");
                txtPhone.Focus();
                return;
            }

            // The state name must resolve to an ID (Guid.Empty means not found). The state code
            // for that ID is passed with the GSTIN to Helper.ValidateGSTIN. Any reply other than
            // "SUCCESS", compared in upper case, is itself shown as the error text.
            Guid State = PKMaster.GetStateIDByName(txtState.Text);
            if (!String.IsNullOrEmpty(txtGSTNo.Text))
            {
                if (State == Guid.Empty)
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Check State Name !");
                    txtState.Focus();
                    return;
                }
                string StateCode = PKMaster.GetStateCodeByStateID(State);
                String Errstr = Helper.ValidateGSTIN(txtGSTNo.Text, StateCode);

                if (Errstr.ToUpper() != "SUCCESS")
                {
                    MessageBox.Show(Message.MessageType.Error, Errstr);
                    txtGSTNo.Focus();
                    return;
                }
            }

            // The city text goes through Helper.GetCode before the lookup; Guid.Empty means no
            // matching city.
            Guid CityID = PKMaster.GetCityID(Helper.GetCode(txtCity.Text));
            if (CityID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check City Name !");
                txtCity.Focus();
                return;
            }

            // Text fields are stored upper-cased, except the registration number, pincode, mobile
            // and phone, which are stored as typed. CityID is stored rather than the city or state
            // names.
            DataRow row = TransactionManager.CreateDataRow("CompanyMaster");
            row["CompanyID"] = Guid.NewGuid();
            row["CompanyName"] = txtCompanyName.Text.ToUpper();
            row["GSTNo"] = txtGSTNo.Text.ToUpper();
            row["RegistrationNo"] = txtRegistrationNo.Text;
            // RegistrationDate is assigned only when a date was typed; otherwise the column keeps
            // whatever CreateDataRow gave it.
            if (!string.IsNullOrEmpty(txtRegistrationDate.Text))
            {
                row["RegistrationDate"] = GenericConversion.ConvertToDateTime(txtRegistrationDate.Text);
            }
            row["PANNo"] = txtPanNo.Text.ToUpper();                       
            row["STaxCategory"] = txtServiceTaxCategory.Text.ToUpper();
            row["CINNo"] = txtCINNo.Text.ToUpper();
            row["ContactPerson"] = txtName.Text.ToUpper();
            row["Address"] = txtAddress.Text.ToUpper();
            row["Pincode"] = txtPincode.Text;
            row["CityID"] = CityID;
            row["Mobile"] = txtMobile.Text;
            row["Phone"] = txtPhone.Text;
            row["Email"] = txtEmailID.Text.ToUpper();
            row["Website"] = txtWebsite.Text.ToUpper();

            // The logo is optional. A file whose extension is not .jpg, .jpeg or .png (checked
            // case-insensitively) ends the handler before TransactionManager.Save, so nothing is
            // written.
            if (imgUpload.HasFile)
            {
                if (System.IO.Path.GetExtension(imgUpload.FileName).ToLower() == ".jpeg" || System.IO.Path.GetExtension(imgUpload.FileName).ToLower() == ".jpg" || System.IO.Path.GetExtension(imgUpload.FileName).ToLower() == ".png")
                {
                    string VirPath = "~/images/";
                    HttpPostedFile file = imgUpload.PostedFile;
                    int filelength = file.ContentLength;
                    string fileName = "CompanyLogo";
                    Guid MasterID = Guid.NewGuid();
                    byte[] imgarray = new byte[filelength];
                    // The upload is copied into memory, then into a scratch file "_temp.jpg" under
                    // ~/images/. The FileStream is handed open to ResizeImageAndUpload, and the
                    // scratch file is closed and deleted only after that call returns.
                    file.InputStream.Read(imgarray, 0, filelength);
                    file.InputStream.Dispose();
                    System.IO.FileStream newFile = new System.IO.FileStream(Server.MapPath(VirPath + "_temp.jpg"), System.IO.FileMode.Create);
                    newFile.Write(imgarray, 0, imgarray.Length);
                    // Passes 65 as maximum height and 150 as maximum width with finalImage true.
                    // Because finalImage is true, the resize uses its own fixed 65 x 250 bounds
                    // instead of these two values.
                    ResizeImageAndUpload(newFile, VirPath + fileName + MasterID, 65, 150, true);
                    newFile.Close();
                    System.IO.File.Delete(Server.MapPath(VirPath + "_temp.jpg"));
                    // A fresh Guid in the file name gives each upload its own name, e.g.
                    // ~/images/CompanyLogo<guid>.jpg. This path is stored whether or not
                    // ResizeImageAndUpload returned true.
                    row["LogoPath"] = VirPath + fileName + MasterID + ".jpg";
                }
                else
                {
                    MessageBox.Show(Message.MessageType.Error, "Ony JPG/JPEG/PNG allowed !");
                    return;
                }
            }

            TransactionManager.Save(row, "CompanyMaster");

            MessageBox.Show(Message.MessageType.Success, "Record added successfully !");
            // ClearControl shows Save again, so SetCtrlFocus is re-run to point the last field's
            // Enter key at Save before the data is reloaded and rebound.
            ClearControl();
            SetCtrlFocus();
            GetData();
            FillGridView();
        }
        catch (Exception ex)
        {
            // A database error whose message contains the index name IX_CompanyName is reported as
            // a duplicate company name; every other error is shown with its own text.
            if (ex.Message.Contains("IX_CompanyName"))
            {
                MessageBox.Show(Message.MessageType.Error, "Company Name already exists !");
                txtCompanyName.Focus();
            }
            else
            {
                MessageBox.Show(Message.MessageType.Error, ex.Message);
                txtCompanyName.Focus();
            }
        }
    }
    /// <summary>
    /// Same flow as btnSave_Click, but it works on the record selected in the grid and fetches that
    /// existing row to change instead of creating one. It also requires PAN, CIN and service tax
    /// category, which Save leaves optional.
    /// </summary>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            // Guid.Empty means no grid record was loaded through ViewRecord, or ClearControl has
            // run since.
            if (vsMasterID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please select the record !");
                txtCompanyName.Focus();
                return;
            }
            if (String.IsNullOrEmpty(txtCompanyName.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check  Company Name !");
                txtCompanyName.Focus();               
                return;
            }
            if (string.IsNullOrEmpty(txtGSTNo.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check GST !");
                txtGSTNo.Focus();
                return;
            }
            if (GenericConversion.ConvertToInt64(txtPincode.Text) < 0)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Pincode !");
                txtPincode.Focus();
                return;
            }
            if (String.IsNullOrEmpty(txtCity.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check City !");
                txtCity.Focus();
                return;
            }
            if (String.IsNullOrEmpty(txtState.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check State !");
                txtState.Focus();
                return;
            }
            if (!Helper.ValidatePhoneNo(txtPhone.Text, false))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check  Phone No !");
                txtPhone.Focus();
                return;
            }
            if (!Helper.ValidateMobileNo(txtMobile.Text, false))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Mobile No !");
                txtMobile.Focus();
                return;
            }
            if (!Helper.ValidatePhoneNo(txtPhone.Text, false))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Phone No !");
                txtPhone.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtPanNo.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check PAN Number !");
                txtPanNo.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtCINNo.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check CIN Number !");
                txtCINNo.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtServiceTaxCategory.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Service Tax Category !");
                txtServiceTaxCategory.Focus();
                return;
            }
            

            Guid State = PKMaster.GetStateIDByName(txtState.Text);
            if (!String.IsNullOrEmpty(txtGSTNo.Text))
            {
                if (State == Guid.Empty)
                {
                    MessageBox.Show(Message.MessageType.Error, "Please Check State Name !");
                    txtState.Focus();
                    return;
                }
                string StateCode = PKMaster.GetStateCodeByStateID(State);
                String Errstr = Helper.ValidateGSTIN(txtGSTNo.Text, StateCode);

                if (Errstr.ToUpper() != "SUCCESS")
                {
                    MessageBox.Show(Message.MessageType.Error, Errstr);
                    txtGSTNo.Focus();
                    return;
                }
            }

            Guid CityID = PKMaster.GetCityID(Helper.GetCode(txtCity.Text));
            if (CityID == Guid.Empty)
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check City Name !");
                txtCity.Focus();
                return;
            }


            // Columns not assigned below, such as LogoPath when no new file is uploaded or
            // RegistrationDate when the field is blank, stay as GetCompanyRow returned them.
            DataRow row = InformationManager.GetCompanyRow(vsMasterID);
            row["CompanyID"] = vsMasterID;
            row["CompanyName"] = txtCompanyName.Text.ToUpper();
            row["GSTNo"] = txtGSTNo.Text.ToUpper();
            row["RegistrationNo"] = txtRegistrationNo.Text;
            if (!string.IsNullOrEmpty(txtRegistrationDate.Text))
            {
                row["RegistrationDate"] = GenericConversion.ConvertToDateTime(txtRegistrationDate.Text);
            }
            row["PANNo"] = txtPanNo.Text.ToUpper();            
            row["STaxCategory"] = txtServiceTaxCategory.Text.ToUpper();
            row["CINNo"] = txtCINNo.Text.ToUpper();
            row["ContactPerson"] = txtName.Text.ToUpper();
            row["Address"] = txtAddress.Text.ToUpper();
            row["Pincode"] = txtPincode.Text;
            row["CityID"] = CityID;
            row["Mobile"] = txtMobile.Text;
            row["Phone"] = txtPhone.Text;
            row["Email"] = txtEmailID.Text.ToUpper();
            row["Website"] = txtWebsite.Text.ToUpper();

            // Same logo handling as in btnSave_Click; a new upload gets a new Guid file name and
            // LogoPath is pointed at it.
            if (imgUpload.HasFile)
            {
                if (System.IO.Path.GetExtension(imgUpload.FileName).ToLower() == ".jpeg" || System.IO.Path.GetExtension(imgUpload.FileName).ToLower() == ".jpg" || System.IO.Path.GetExtension(imgUpload.FileName).ToLower() == ".png")
                {
                    string VirPath = "~/images/";
                    HttpPostedFile file = imgUpload.PostedFile;
                    int filelength = file.ContentLength;
                    string fileName = "CompanyLogo";
                    Guid MasterID = Guid.NewGuid();
                    byte[] imgarray = new byte[filelength];
                    file.InputStream.Read(imgarray, 0, filelength);
                    file.InputStream.Dispose();
                    System.IO.FileStream newFile = new System.IO.FileStream(Server.MapPath(VirPath + "_temp.jpg"), System.IO.FileMode.Create);
                    newFile.Write(imgarray, 0, imgarray.Length);
                    ResizeImageAndUpload(newFile, VirPath + fileName + MasterID, 65, 150, true);
                    newFile.Close();
                    System.IO.File.Delete(Server.MapPath(VirPath + "_temp.jpg"));
                    row["LogoPath"] = VirPath + fileName + MasterID + ".jpg";
                }
                else
                {
                    MessageBox.Show(Message.MessageType.Error, "Ony JPG/JPEG/PNG allowed !");
                    return;
                }
            }

            // After the update the form returns to add mode and the grid is rebuilt from a fresh
            // GetData call.
            TransactionManager.Update(row, "CompanyMaster");

            MessageBox.Show(Message.MessageType.Success, "Record added successfully !");
            ClearControl();
            SetCtrlFocus();
            GetData();
            FillGridView();
        }
        catch (Exception ex)
        {
            if (ex.Message.Contains("IX_CompanyName"))
            {
                MessageBox.Show(Message.MessageType.Error, "Company Name already exists !");
                txtCompanyName.Focus();
            }
            else
            {
                MessageBox.Show(Message.MessageType.Error, ex.Message);
                txtCompanyName.Focus();
            }
        }

    }
    /// <summary>
    /// Discards the current selection and re-enables every field. DisableEnable(true) still keeps
    /// the company name and upload disabled for anyone other than the super user.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            ClearControl();
            SetCtrlFocus();
            DisableEnable(true);
            txtCompanyName.Focus();
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtCompanyName.Focus();
        }
    }
    #endregion

    #region Grid Event
    /// <summary>
    /// Dispatches grid commands by the text of the LinkButton that raised them, not by CommandName.
    /// CommandArgument must hold the row's CompanyID as a Guid string.
    /// </summary>
    protected void grdMasterView_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // CommandName is only a gate here; the branch below is chosen by the exact button text
            // "Delete", "Edit" or "View".
            if (e.CommandName.ToUpper() == "VIEW" || e.CommandName.ToUpper() == "DELETE" || e.CommandName.ToUpper() == "EDIT" || e.CommandName.ToUpper() == "UPDATE")
            {
                string actualCommand = ((LinkButton)e.CommandSource).Text;
                if (actualCommand == "Delete")
                {
                    Guid id = new Guid(e.CommandArgument.ToString());
                    // The delete row carries only CompanyID. Whether the delete succeeded is taken
                    // from TransactionManager.Delete's return value.
                    DataRow row = TransactionManager.CreateDataRow("CompanyMaster");
                    row["CompanyID"] = id;

                    if (TransactionManager.Delete(row, "CompanyMaster"))
                    {
                        MessageBox.Show(Message.MessageType.Success, "Record deleted successfully !");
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
                else if (actualCommand == "Edit")
                {
                    // Edit loads the record with Update visible and enables the fields, then
                    // starts on GSTIN.
                    ViewRecord(e); SetCtrlFocus();
                    DisableEnable(true); txtGSTNo.Focus();
                }
                else if (actualCommand == "View")
                {
                    // View loads the record, hides Update as well, so neither Save nor Update is
                    // visible, and disables the fields for read-only display.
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
            txtCompanyName.Focus();
        }
    }
    /// <summary>
    /// Has no body; the deletion itself happens in grdMasterView_RowCommand.
    /// </summary>
    protected void grdMasterView_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

    }
    /// <summary>
    /// Rebinds the new page from the cached DataSet; nothing changes when the cache is null.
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
            txtCompanyName.Focus();
        }
    }
    /// <summary>
    /// Hides the same columns in the header and in each data row so headings stay aligned with
    /// their cells.
    /// </summary>
    protected void grdMasterView_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                // Hides the cell at index 2 and the last cell of every header and data row; a row
                // needs at least three cells for index 2 to exist.
                e.Row.Cells[2].Visible = false;
                e.Row.Cells[e.Row.Cells.Count - 1].Visible = false;
               
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtCompanyName.Focus();
        }
    }
    /// <summary>
    /// Loads the clicked record from the cached DataSet into the form and switches to edit mode
    /// with Update shown. The cached table uses display column names ("Company Name", "GSTIN",
    /// "S.Tax Category"…) rather than the column names written in Save and Update.
    /// </summary>
    private void ViewRecord(GridViewCommandEventArgs e)
    {
        vsMasterID = new Guid(e.CommandArgument.ToString());
        // Filters the cached first table by CompanyID. When no row matches, the form is left
        // unchanged but vsMasterID still holds the new ID.
        DataRow[] result = vsMasterDataSet.Tables[0].Select("[CompanyID]= '" + vsMasterID + "'");
        if (result != null && result.Length > 0)
        {
            txtCompanyName.Text = result[0]["Company Name"].ToString();
            txtGSTNo.Text = result[0]["GSTIN"].ToString();
            txtRegistrationNo.Text = result[0]["Registration No"].ToString();
            txtRegistrationDate.Text = result[0]["Registration Date"].ToString();            
            txtServiceTaxCategory.Text = result[0]["S.Tax Category"].ToString();
            txtPanNo.Text = result[0]["Pan No"].ToString();
            txtCINNo.Text = result[0]["CIN No"].ToString();
            txtName.Text = result[0]["Contact Person"].ToString();
            txtAddress.Text = result[0]["Address"].ToString();
            txtPincode.Text = result[0]["Pincode"].ToString();
            txtCity.Text = result[0]["City"].ToString();
            txtState.Text = result[0]["State"].ToString();
            txtMobile.Text = result[0]["Mobile"].ToString();
            txtPhone.Text = result[0]["Phone"].ToString();
            txtEmailID.Text = result[0]["EmailID"].ToString();
            txtWebsite.Text = result[0]["Website"].ToString();
            // The logo preview takes the stored path directly as its URL.
            imgCompany.ImageUrl = result[0]["Company Logo"].ToString();
            txtCompanyName.Focus();
            btnUpdate.Visible = true;
            btnSave.Visible = false;
            SetCtrlFocus();
        }
    }
    /// <summary>
    /// Sets the enabled state of the data-entry fields. For the super user the company name follows
    /// flag and the upload control is left as it is. For anyone else both are always disabled,
    /// whatever flag is.
    /// </summary>
    private void DisableEnable(bool flag)
    {
        if (SessionManager.EmployeeName.ToUpper() == "SUPER USER")
        {
            txtCompanyName.Enabled = flag;
        }
        else
        {
            txtCompanyName.Enabled = false;
            imgUpload.Enabled = false;
        }
        
        txtGSTNo.Enabled = flag;
        txtRegistrationNo.Enabled = flag;
        txtRegistrationDate.Enabled = flag;
        txtPanNo.Enabled = flag;
        txtCINNo.Enabled = flag;       
        txtServiceTaxCategory.Enabled = flag;
        txtName.Enabled = flag;
        txtAddress.Enabled = flag;
        txtPincode.Enabled = flag;
        txtCity.Enabled = flag;
        txtState.Enabled = flag;
        txtMobile.Enabled = flag;
        txtPhone.Enabled = flag;
        txtEmailID.Enabled = flag;
        txtWebsite.Enabled = flag;
    }
    #endregion

    #region Link Event
    /// <summary>
    /// Exports a copy of the cached first table, so the grid's data and the ViewState cache are not
    /// altered.
    /// </summary>
    protected void lnkExport_Click(object sender, EventArgs e)
    {
        try
        {
            if (vsMasterDataSet != null && vsMasterDataSet.Tables.Count > 0 && vsMasterDataSet.Tables[0].Rows.Count > 0)
            {
                DataTable dt = vsMasterDataSet.Tables[0].Copy();
                // Inserts "SL#" as the first column and numbers the rows from 1, e.g. three rows
                // get 1, 2 and 3.
                dt.Columns.Add("SL#", typeof(Int32)).SetOrdinal(0);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["SL#"] = i + 1;
                }
                // The logo path column is removed from the export copy before it is turned into
                // Excel.
                Helper.DeleteColumn(dt, "Company Logo");
                ExportToExcel.ConvertDtToExcel(dt, "CompanyMaster", "");
            }
            else
            {
                MessageBox.Show(Message.MessageType.Error, "There is no record to export!");
            }

        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
            txtCompanyName.Focus();
        }
    }
    #endregion

    /// <summary>
    /// Reads the image from newFile, computes the target size, draws it onto a white bitmap and
    /// saves it as JPEG at the mapped path plus ".jpg". It returns false instead of throwing when
    /// any step fails.
    /// </summary>
    public bool ResizeImageAndUpload(System.IO.FileStream newFile, string folderPathAndFilenameNoExtension, double maxHeight, double maxWidth, bool finalImage)
    {
        try
        {
            float ratio;
            // The caller has just written to the stream, leaving it at the end, so it is rewound
            // before Image.FromStream reads it.
            newFile.Position = 0;
            //Create the image
            System.Drawing.Image newImage = System.Drawing.Image.FromStream(newFile);
            int newWidth = newImage.Width;
            int newHeight = newImage.Height;

            // The non-final path scales proportionally to fit maxWidth, then maxHeight. Example
            // with 150 x 65: 300x200 becomes 150x100 (ratio 2), then 97x65 (ratio about 1.54).
            if (!finalImage)
            {
                if (newWidth > maxWidth)
                {
                    ratio = newWidth / (float)maxWidth; //Convert Width first
                    newWidth = (int)(newWidth / ratio); //Squeeze the width ratio
                    newHeight = (int)(newHeight / ratio);  //Squeeze the Height ratio
                }

                if (newHeight > maxHeight)
                {
                    ratio = newHeight / (float)maxHeight; //Convert Height second
                    newHeight = (int)(newHeight / ratio); //Squeeze the Height ratio
                    newWidth = (int)(newWidth / ratio); //Squeeze the width ratio
                }
            }
            else
            {
                // The final path uses fixed limits and ignores maxHeight and maxWidth. Height is
                // capped at 65, and any width over 250 forces exactly 250x65. For example 400x100
                // becomes 250x65, 100x300 becomes 100x65 and 200x50 stays 200x50.
                if (newHeight > 65)
                {
                    newHeight = 65;
                }
                if (newWidth > 250)
                {
                    newHeight = 65;
                    newWidth = 250;
                }
            }
            //Create a new bitmap and draw the new image
            System.Drawing.Bitmap newResizedImage = new System.Drawing.Bitmap(newWidth, newHeight);
            System.Drawing.Graphics myDraw = System.Drawing.Graphics.FromImage(newResizedImage);
            // The white fill first means transparent PNG areas come out white in the JPEG, which
            // has no transparency.
            System.Drawing.SolidBrush myBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
            myDraw.FillRectangle(myBrush, 0, 0, newResizedImage.Width, newResizedImage.Height);
            myDraw.DrawImage(newImage, 0, 0, newResizedImage.Width, newResizedImage.Height);
            myBrush.Dispose();
            myDraw.Dispose();
            newImage.Dispose();

            // Only the ".jpg" extension is appended, so the saved file matches the LogoPath the
            // callers build from the same prefix.
            newResizedImage.Save(Server.MapPath(folderPathAndFilenameNoExtension + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            newResizedImage.Dispose();

            return true;
        }
        catch (Exception)
        {
            // Any exception, such as a file that is not a valid image, is swallowed and reported
            // only as false.
            return false;
        }
    }
}
