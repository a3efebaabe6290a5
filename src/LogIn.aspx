<%@ Page Language="C#" AutoEventWireup="true" CodeFile="LogIn.aspx.cs" Inherits="LogIn" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Log In</title></head>
<body>
<form id="form1" runat="server">
    <h2>Log In</h2>
    <uc:Message ID="MessageBox" runat="server" />
    <table>
        <tr><td>Employee Code</td><td><asp:TextBox ID="txtEmployeeCode" runat="server" /></td></tr>
        <tr><td>Password</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnLogIn" runat="server" Text="Log In" OnClick="btnLogIn_Click" /></td></tr>
    </table>
</form>
</body>
</html>
