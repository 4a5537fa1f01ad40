/*
 * Loads a page set's page and control definitions in one round trip.
 */
using System.Data;

public class PageInfoLoad
{
    #region GetPageSetPageCtrlInfo
    /// <summary>
    /// GetPageSetPageCtrlInfo - Tables[0] the page set's pages, Tables[1] their controls
    /// </summary>
    public DataSet GetPageSetPageCtrlInfo(string pagesetId)
    {
        // Both statements bind @p0 to the same page set, and each fills its own table. Ordering by
        // page_seq makes Rows[0] the first page.
        return new HDDatabase().GetDataset("select p.* from sy_pg p join sy_pgs s on p.pageset_id = s.af_row_id where s.pageset_id = @p0 order by p.page_seq;" +
            "select c.* from sy_pg_ctl c join sy_pg p on c.page_id = p.af_row_id join sy_pgs s on p.pageset_id = s.af_row_id where s.pageset_id = @p0 order by p.page_seq, c.ctl_seq;", pagesetId);
    }
    #endregion
}
