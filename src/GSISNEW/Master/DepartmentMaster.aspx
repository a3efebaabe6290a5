<%@ Page Language="C#" AutoEventWireup="true" CodeFile="DepartmentMaster.aspx.cs" Inherits="Master_DepartmentMaster" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Department Master</title></head>
<body>
<form id="form1" runat="server">
    <h2>Department Master</h2>
    <uc:Message ID="MessageBox" runat="server" />
    <table>
        <tr><td>Department Name</td><td><asp:TextBox ID="txtDepartmentName" runat="server" /></td></tr>
        <tr><td>Short Name</td><td><asp:TextBox ID="txtShortName" runat="server" MaxLength="20" /></td></tr>
        <tr><td>Department Head (code)</td><td><asp:TextBox ID="txtDepartmentHead" runat="server" />
            <asp:Button ID="btnDepartment" runat="server" Text="Get Email" OnClick="btnDepartment_Click" /></td></tr>
        <tr><td>Department Head Email</td><td><asp:TextBox ID="txtDepartmentHeadEMail" runat="server" /></td></tr>
        <tr><td></td><td id="tdActive" runat="server" visible="false"><asp:CheckBox ID="chkIsActive" runat="server" Text="Active" /></td></tr>
    </table>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
    </p>
    <p>
        <asp:TextBox ID="txtSearch" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:LinkButton ID="lnkExport" runat="server" Text="Export to Excel" OnClick="lnkExport_Click" />
    </p>
    <asp:GridView ID="grdMasterView" runat="server" AllowPaging="true" PageSize="10" OnRowCommand="grdMasterView_RowCommand"
        OnRowDeleting="grdMasterView_RowDeleting" OnPageIndexChanging="grdMasterView_PageIndexChanging" OnRowCreated="grdMasterView_RowCreated">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnkView" runat="server" Text="View" CommandName="View" CommandArgument='<%# Eval("DepartmentID") %>' />
                    <asp:LinkButton ID="lnkEdit" runat="server" Text="Edit" CommandName="View" CommandArgument='<%# Eval("DepartmentID") %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" CommandName="Delete" CommandArgument='<%# Eval("DepartmentID") %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</form>
</body>
</html>
