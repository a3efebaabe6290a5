<%@ Page Language="C#" AutoEventWireup="true" CodeFile="QualificationMaster.aspx.cs" Inherits="Master_QualificationMaster" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Qualification Master</title></head>
<body>
<form id="form1" runat="server">
    <h2>Qualification Master</h2>
    <uc:Message ID="MessageBox" runat="server" />
    <table>
        <tr><td>Qualification Code</td><td><asp:TextBox ID="txtQualificationCode" runat="server" MaxLength="20" /></td></tr>
        <tr><td>Qualification Name</td><td><asp:TextBox ID="txtQualificationName" runat="server" /></td></tr>
        <tr id="trActive" runat="server" visible="false"><td></td><td><asp:CheckBox ID="chkIsActive" runat="server" Text="Active" /></td></tr>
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
                    <asp:LinkButton ID="lnkView" runat="server" Text="View" CommandName="View" CommandArgument='<%# Eval("QualificationID") %>' />
                    <asp:LinkButton ID="lnkEdit" runat="server" Text="Edit" CommandName="View" CommandArgument='<%# Eval("QualificationID") %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" CommandName="Delete" CommandArgument='<%# Eval("QualificationID") %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</form>
</body>
</html>
