<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    #region Btn Login Event Handler
    /// <summary>
    /// btnLogin_Click - checks the user id and password against sy_usr and goes to the start page
    /// </summary>
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        try
        {
            DataTable users = new HDDatabase().GetDataset("select user_id, client_application from sy_usr where user_id = @p0 and user_pwd = @p1", txtUserId.Text, txtPassword.Text).Tables[0];
            if (users.Rows.Count == 0)
            {
                lblError.Text = "Invalid user id or password.";
                return;
            }
            Session["userid"] = users.Rows[0]["user_id"].ToString();
            Session["client_application"] = users.Rows[0]["client_application"].ToString();
        }
        catch (Exception e0)
        {
            LogWriter.WriteLog("btnLogin_Click: Error: " + e0.Message);
            lblError.Text = "Invalid user id or password.";
            return;
        }
        Response.Redirect(ConfigurationManager.AppSettings["StartPage"]);
    }
    #endregion
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Sign in</title></head>
<body>
    <form id="Form1" runat="server">
        <p>User id <asp:TextBox ID="txtUserId" runat="server" /></p>
        <p>Password <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" /></p>
        <asp:Label ID="lblError" runat="server" CssClass="mbErrorMessage" />
    </form>
</body>
</html>
