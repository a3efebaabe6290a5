<%@ Page Language="C#" AutoEventWireup="true" CodeFile="UserSession.aspx.cs" Inherits="Master_UserSession" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Active User Sessions</title></head>
<body>
<form id="form1" runat="server">
    <h2>Active User Sessions</h2>
    <uc:Message ID="MessageBox" runat="server" />
    <table>
        <tr><td>Office</td><td><asp:TextBox ID="txtOfficeName" runat="server" /></td></tr>
        <tr><td>User (code)</td><td><asp:TextBox ID="txtUserName" runat="server" />
            <ajaxToolkit:AutoCompleteExtender ID="ace_User" runat="server" TargetControlID="txtUserName" /></td></tr>
    </table>
    <p>
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:LinkButton ID="lnkExport" runat="server" Text="Export to Excel" OnClick="lnkExport_Click" />
    </p>
    <asp:GridView ID="grdMasterView" runat="server" OnRowCommand="grdMasterView_RowCommand" OnRowDeleting="grdMasterView_RowDeleting"
        OnRowEditing="grdMasterView_RowEditing" OnRowCreated="grdMasterView_RowCreated">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnkKill" runat="server" Text="Kill" CommandName="Edit" CommandArgument='<%# Eval("SessionID") %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</form>
</body>
</html>
