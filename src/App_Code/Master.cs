using System;
using System.Data;
using System.Web;

public class Master
{
    #region DeleteMessage
    /// <summary>
    /// DeleteMessage - kept in the session so that the next load shows it
    /// </summary>
    public string DeleteMessage
    {
        get { return Convert.ToString(HttpContext.Current.Session["DeleteMessage"]); }
        set { HttpContext.Current.Session["DeleteMessage"] = value; }
    }
    #endregion

    #region ProcessOperation
    /// <summary>
    /// ProcessOperation - DELETE removes the row keyValue from the first page's table; true when a row went
    /// </summary>
    public bool ProcessOperation(DataSet pageInfo, string keyValue, string operation)
    {
        bool success = false;
        try
        {
            if (operation == "DELETE")
            {
                string table = pageInfo.Tables[0].Rows[0]["page_table"].ToString();
                success = new HDDatabase().ExecuteNonQuery("delete from `" + table + "` where af_row_id = @p0", keyValue) > 0;
            }
        }
        catch (Exception e0)
        {
            LogWriter.WriteLog("ProcessOperation: Error: " + e0.Message);
        }
        DeleteMessage = success ? "Record deleted successfully." : "Record could not be deleted.";
        return success;
    }
    #endregion
}
