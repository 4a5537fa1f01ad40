using System.Web;

public class Navigator
{
    #region storeURL
    /// <summary>
    /// storeURL - on a first load keeps the URL for the pages that go back to the list
    /// </summary>
    public static void storeURL(string url, bool isPostBack, bool isDataPage, bool isListPage)
    {
        if (!isPostBack)
        {
            HttpContext.Current.Session["ListURL"] = url;
        }
    }
    #endregion
}
