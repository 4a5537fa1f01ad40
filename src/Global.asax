<%@ Application Language="C#" %>
<%@ Import Namespace="System.Configuration" %>
<script runat="server">
    void Session_Start(object sender, EventArgs e)
    {
        Session["Theme"] = ConfigurationManager.AppSettings["Theme"];
    }
</script>
