<%-- Stand-in for the sign-in page: sign-in is not rebuilt here. It takes a user name, keeps it
     in the session as the pages expect, and goes on to the Unit Master page. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        Session["UserId"] = txtUserName.Text.Trim();
        Session["UserRole"] = "User";
        Response.Redirect("~/MasterForms/UnitMaster.aspx");
    }
</script>
<!DOCTYPE html>
<html>
<head>
    <title>Sign in</title>
</head>
<body>
    <form id="frmLogin" runat="server">
        <asp:Label ID="lblUserName" runat="server" Text="User name" AssociatedControlID="txtUserName" />
        <asp:TextBox ID="txtUserName" runat="server" />
        <asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" />
    </form>
</body>
</html>
