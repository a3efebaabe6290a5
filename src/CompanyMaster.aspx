<%@ Page Language="C#" AutoEventWireup="true" CodeFile="CompanyMaster.aspx.cs" Inherits="CompanyMaster" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Company Master</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
    <h2>Company Master</h2>
    <uc:Message ID="MessageBox" runat="server" />
    <table>
        <tr><td>Company Name</td><td><asp:TextBox ID="txtCompanyName" runat="server" /></td>
            <td>GSTIN</td><td><asp:TextBox ID="txtGSTNo" runat="server" MaxLength="15" /></td></tr>
        <tr><td>Registration No</td><td><asp:TextBox ID="txtRegistrationNo" runat="server" /></td>
            <td>Registration Date (dd/MM/yyyy)</td><td><asp:TextBox ID="txtRegistrationDate" runat="server" /></td></tr>
        <tr><td>S.Tax Category</td><td><asp:TextBox ID="txtServiceTaxCategory" runat="server" /></td>
            <td>PAN No</td><td><asp:TextBox ID="txtPanNo" runat="server" MaxLength="10" /></td></tr>
        <tr><td>CIN No</td><td><asp:TextBox ID="txtCINNo" runat="server" MaxLength="21" /></td>
            <td>Contact Person</td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
        <tr><td>Address</td><td><asp:TextBox ID="txtAddress" runat="server" /></td>
            <td>Pincode</td><td><asp:TextBox ID="txtPincode" runat="server" MaxLength="10" /></td></tr>
        <tr><td>City (code)</td><td><asp:TextBox ID="txtCity" runat="server" /></td>
            <td>State</td><td><asp:TextBox ID="txtState" runat="server" /></td></tr>
        <tr><td>Mobile</td><td><asp:TextBox ID="txtMobile" runat="server" /></td>
            <td>Phone</td><td><asp:TextBox ID="txtPhone" runat="server" /></td></tr>
        <tr><td>Email ID</td><td><asp:TextBox ID="txtEmailID" runat="server" /></td>
            <td>Website</td><td><asp:TextBox ID="txtWebsite" runat="server" /></td></tr>
        <tr><td>Company Logo</td><td><asp:FileUpload ID="imgUpload" runat="server" /></td>
            <td colspan="2"><asp:Image ID="imgCompany" runat="server" /></td></tr>
    </table>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
        <asp:LinkButton ID="lnkExport" runat="server" Text="Export to Excel" OnClick="lnkExport_Click" />
    </p>
    <asp:GridView ID="grdMasterView" runat="server" AllowPaging="true" PageSize="10" OnRowCommand="grdMasterView_RowCommand"
        OnRowDeleting="grdMasterView_RowDeleting" OnPageIndexChanging="grdMasterView_PageIndexChanging" OnRowCreated="grdMasterView_RowCreated">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnkView" runat="server" Text="View" CommandName="View" CommandArgument='<%# Eval("CompanyID") %>' />
                    <asp:LinkButton ID="lnkEdit" runat="server" Text="Edit" CommandName="View" CommandArgument='<%# Eval("CompanyID") %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" CommandName="Delete" CommandArgument='<%# Eval("CompanyID") %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</form>
</body>
</html>
