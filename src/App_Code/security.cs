using System;
using System.Configuration;
using System.Web;

public class security
{
    #region variable declaration
    public string SessionExpiryURL = ConfigurationManager.AppSettings["SessionExpiryURL"];
    public HDDatabase hddb = new HDDatabase();
    #endregion

    #region logMenuClick
    /// <summary>
    /// logMenuClick - records that the signed-in user opened this menu
    /// </summary>
    public void logMenuClick(string menuId)
    {
        try
        {
            hddb.ExecuteNonQuery("insert into sy_mnu_log (user_id, menu_id, click_time) values (@p0, @p1, now())", HttpContext.Current.Session["userid"], menuId);
        }
        catch (Exception e0)
        {
            LogWriter.WriteLog("logMenuClick: Error: " + e0.Message);
        }
    }
    #endregion

    #region Dashboards
    /// <summary>
    /// GetDefaultDashboard - the signed-in user's default dashboard, "" when none
    /// </summary>
    public string GetDefaultDashboard()
    {
        return hddb.GetColumnValue("select default_dashboard from sy_usr where user_id = @p0", HttpContext.Current.Session["userid"]);
    }

    /// <summary>
    /// GetDashboardNavigateURL - the list page of the page set that the user's default dashboard opens
    /// </summary>
    public string GetDashboardNavigateURL(string menuId, string pagesetId)
    {
        string dashboardPageset = hddb.GetColumnValue("select pageset_id from dashboard where af_row_id = @p0", GetDefaultDashboard());
        return "Default2.aspx?pgs_id=" + dashboardPageset + "&mn=" + menuId + "&DBD=" + pagesetId;
    }
    #endregion
}
