<%@ Control Language="C#" AutoEventWireup="true" CodeFile="Message.ascx.cs" Inherits="Message" %>
<p><asp:Label ID="lblMessage" runat="server" Font-Bold="true" /></p>
