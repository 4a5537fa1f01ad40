using System;

public class GenerateGrid
{
    #region getEditPage
    /// <summary>
    /// getEditPage - the data entry page of the menu, "" when none
    /// </summary>
    public string getEditPage(HDDatabase hddb, string menuId)
    {
        try
        {
            return hddb.GetColumnValue("select edit_page from sy_mnu where menu_id = @p0", menuId);
        }
        catch (Exception e0)
        {
            LogWriter.WriteLog("getEditPage: Error: " + e0.Message);
            return "";
        }
    }
    #endregion
}
