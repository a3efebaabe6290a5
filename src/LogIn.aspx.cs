/*
 * Signs an employee in. It checks that both fields are filled and looks the pair up through
 * InformationManager.GetLogInDetail. It then copies company, name and office into SessionManager
 * and inserts an active UserSession row before redirecting. Any exception is shown in the message
 * box rather than propagating.
 */
using System;
using System.Data;
using System.Web.UI;
using CeaseFireLibrary;

public partial class LogIn : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Hidden on every load, so a message appears only on the postback that sets it.
        MessageBox.Visible = false;
        // Runs on every request, including postbacks, so Enter in the code box always moves focus
        // to the password box.
        EnterKeyHelper.AddAttributesTxtBoxToTxtBox(txtEmployeeCode, txtPassword);
        if (!Page.IsPostBack)
        {
            txtEmployeeCode.Focus();
        }
    }

    protected void btnLogIn_Click(object sender, EventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(txtEmployeeCode.Text) || string.IsNullOrEmpty(txtPassword.Text))
            {
                MessageBox.Show(Message.MessageType.Error, "Please Check Employee Code and Password !");
                txtEmployeeCode.Focus();
                return;
            }
            DataRow employee = InformationManager.GetLogInDetail(txtEmployeeCode.Text, txtPassword.Text);
            // Null means no employee matched this code and password.
            if (employee == null)
            {
                MessageBox.Show(Message.MessageType.Error, "Invalid Employee Code or Password !");
                txtPassword.Focus();
                return;
            }
            SessionManager.CompanyName = employee["CompanyName"].ToString();
            SessionManager.EmployeeName = employee["EmployeeName"].ToString();
            SessionManager.OfficeCodeName = employee["OfficeCodeName"].ToString();

            // The row takes UserSession's schema. Columns not set below stay DBNull and are
            // inserted as NULL.
            DataRow session = TransactionManager.CreateDataRow("UserSession");
            session["SessionID"] = Guid.NewGuid();
            session["EmployeeID"] = employee["EmployeeID"];
            session["LoginTime"] = DateTime.Now;
            session["IsActive"] = true;
            TransactionManager.Save(session, "UserSession");
            // Passing false keeps Redirect from ending the request with a thread abort, which the
            // catch below would otherwise display as an error.
            Response.Redirect("~/CompanyMaster.aspx", false);
        }
        catch (Exception ex)
        {
            MessageBox.Show(Message.MessageType.Error, ex.Message);
        }
    }
}
