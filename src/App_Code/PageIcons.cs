public class PageIcons
{
    #region variable declaration
    public static string strdefaulticon = "Images/default.gif";
    #endregion

    #region geticonsfrompageset
    /// <summary>
    /// geticonsfrompageset - the page set's icon of this type, else the default icon
    /// </summary>
    public string geticonsfrompageset(string pagesetId, int iconType)
    {
        string iconPath = new HDDatabase().GetColumnValue("select icon_path from sy_pgs_icon where pageset_id = @p0 and icon_type = @p1", pagesetId, iconType);
        return iconPath == "" ? strdefaulticon : iconPath;
    }
    #endregion
}
