/*
 * Renders a page set's records into a web form as a paged grid, a nested tree or grouped category
 * lists. DisplayPage stores the form, loads the page and control definitions, and checks the
 * user's access row. It then runs one query over the first page's columns and passes the rows to
 * the list, tree or category branch. Every lookup goes through Find on the stored form, so the
 * helpers need DisplayPage to run first. Errors inside it are logged and give false.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class GridPaging
{
    #region variable declaration
    private DynamicDisplayI pDyn = new DynamicDisplayI();
    private HtmlForm form;
    #endregion

    #region DisplayPage
    /// <summary>
    /// DisplayPage - shows the page set's records in the view that ddlPageViewType names: LV or "" the list, TV the tree, CV the categories.
    /// False when the data can't be had, and without access for the tree and the categories
    /// </summary>
    public bool DisplayPage(string pagesetId, HtmlForm form)
    {
        this.form = form;
        HttpContext context = HttpContext.Current;
        try
        {
            HDDatabase hddb = new HDDatabase();
            DataSet pageInfo = new PageInfoLoad().GetPageSetPageCtrlInfo(pagesetId);
            if (pageInfo.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            string view = ((DropDownList)Find("ddlPageViewType")).SelectedValue;
            bool isList = (view == "" || view == "LV");
            // GetColumnValue returns the count as text. With no access row nothing is rendered and
            // the method returns at once: true for the list view, false for the others.
            if (hddb.GetColumnValue("select count(*) from sy_pgs_acc where pageset_id = @p0 and user_id = @p1", new object[] { pagesetId, context.Session["userid"] }) == "0")
            {
                return isList;
            }

            // the first page's columns; the search and the order take only these
            DataRow[] controls = pageInfo.Tables[1].Select("page_id = " + pageInfo.Tables[0].Rows[0]["af_row_id"]);
            string sort = "af_row_id", columns = "", where = "";
            foreach (DataRow control in controls)
            {
                string column = control["col_name"].ToString();
                sort = (column == Convert.ToString(context.Session["datasort"])) ? column : sort;
                // Each column adds its name to the select list and a match test to the filter. For
                // columns a and b the filter is " or locate(@p0, `a`) > 0 or locate(@p0, `b`) >
                // 0", and Substring(3) later drops the leading " or".
                columns += ", `" + column + "`";
                where += " or locate(@p0, `" + column + "`) > 0";
            }
            string search = ((TextBox)Find("txtObjectSearch")).Text;
            // The list view reuses the key as a placeholder. The tree and category views read the
            // parent or group column set for this page set and view.
            string modeColumn = isList ? "af_row_id" : hddb.GetColumnValue("select m.mode_col from sy_pgs_mode m join sy_pgs s on m.pageset_id = s.af_row_id where s.pageset_id = @p0 and m.mode = @p1", new object[] { pagesetId, view });
            // Only a list view with search text is filtered. The category view orders by the mode
            // column first, so the rows of one group are adjacent, which the grouping loop relies
            // on.
            DataTable records = hddb.GetDataset("select af_row_id" + columns + ", `" + modeColumn + "` from `" + pageInfo.Tables[0].Rows[0]["page_table"] + "`" +
                (isList && search != "" ? " where" + where.Substring(3) : "") + " order by " + (view == "CV" ? "`" + modeColumn + "`, " : "") + "`" + sort + "`", search).Tables[0];
            string textColumn = controls[0]["col_name"].ToString();

            if (isList)
            {
                ShowList(records, controls);
                return true;
            }
            Find("panelDynamicGrid").Visible = false;
            if (view == "TV")
            {
                string url = "Default2.aspx?DeleteAjaxTreeCall=true&pgs_id=" + pagesetId + "&mn=" + HttpUtility.UrlEncode(context.Request.QueryString["mn"]) + "&DPK=";
                Find("panelDynamicTree").Controls.Add(new LiteralControl(GetTreeNodes(records, null, modeColumn, textColumn, url)));
                return true;
            }
            // Category starts as null, which no Convert.ToString result equals, so the first
            // record always opens a heading.
            string html = "", category = null;
            foreach (DataRow record in records.Rows)
            {
                if (Convert.ToString(record[modeColumn]) != category)
                {
                    category = Convert.ToString(record[modeColumn]);
                    // A change of group closes the previous list, if there is one. Groups A, A, B
                    // give <h3>A</h3><ul> two items </ul><h3>B</h3><ul> one item, and that last
                    // list is closed below.
                    html += (html == "" ? "" : "</ul>") + "<h3>" + HttpUtility.HtmlEncode(category) + "</h3><ul>";
                }
                html += "<li>" + HttpUtility.HtmlEncode(record[textColumn]) + "</li>";
            }
            Panel panelDynamicCategory = (Panel)Find("panelDynamicCategory");
            panelDynamicCategory.CssClass = "dynamicTreeholder";
            panelDynamicCategory.Controls.Add(new LiteralControl(html + (html == "" ? "" : "</ul>")));
            return true;
        }
        catch (Exception e0)
        {
            LogWriter.WriteLog("DisplayPage: Error: " + e0.Message);
            return false;
        }
    }
    #endregion

    #region List
    /// <summary>
    /// ShowList - ten records a page in tdDisplayGrid, on the page that hihCurrentPageId and the paging buttons give
    /// </summary>
    private void ShowList(DataTable records, DataRow[] controls)
    {
        GridView grid = new GridView();
        grid.EnableViewState = grid.AutoGenerateColumns = grid.PagerSettings.Visible = false;
        grid.AllowPaging = true;
        HtmlInputHidden hihCurrentPageId = (HtmlInputHidden)Find("hihCurrentPageId");
        // GridView's PageSize defaults to 10. So 23 rows give (23 + 9) / 10 = 3 pages, and no rows
        // still count as one page.
        int pageCount = Math.Max(1, (records.Rows.Count + grid.PageSize - 1) / grid.PageSize);
        int page;
        // A missing or non-numeric value leaves page at 0, which the clamp raises to 1.
        int.TryParse(hihCurrentPageId.Value, out page);
        page = (IsClicked("btnFirst") || IsClicked("btnfilter")) ? 1 : IsClicked("btnPrev") ? page - 1 : IsClicked("btnNext") ? page + 1 : IsClicked("btnLast") ? pageCount : page;
        // Keeps Prev and Next in range: Next on page 3 of 3 gives 4, which is clamped back to 3.
        page = Math.Min(Math.Max(page, 1), pageCount);
        hihCurrentPageId.Value = page.ToString();
        grid.PageIndex = page - 1;
        grid.EmptyDataText = "No records found.";
        foreach (DataRow control in controls)
        {
            BoundField field = new BoundField();
            field.DataField = control["col_name"].ToString();
            field.HeaderText = "<a href=\"javascript:mb_sort('" + field.DataField + "')\">" + HttpUtility.HtmlEncode(control["ctl_caption"]) + "</a>";
            grid.Columns.Add(field);
        }
        BoundField delete = new BoundField();
        delete.DataField = "af_row_id";
        // Encoding is off so the anchor in the format reaches the page as markup, with {0}
        // replaced by the row's af_row_id.
        delete.HtmlEncode = false;
        delete.DataFormatString = "<a href=\"javascript:mb_deleteRow({0})\">Delete</a>";
        grid.Columns.Add(delete);
        grid.DataSource = records;
        grid.DataBind();
        Find("tdDisplayGrid").Controls.Add(grid);

        ((Label)Find("lblPageNoInfo")).Text = "Page " + page + " of " + pageCount;
        ((WebControl)Find("btnFirst")).Enabled = ((WebControl)Find("btnPrev")).Enabled = page > 1;
        ((WebControl)Find("btnNext")).Enabled = ((WebControl)Find("btnLast")).Enabled = page < pageCount;
    }

    /// <summary>
    /// IsClicked - whether the button posted this page (an ImageButton posts its name with .x)
    /// </summary>
    private bool IsClicked(string id)
    {
        string name = Find(id).UniqueID;
        return HttpContext.Current.Request.Form[name] != null || HttpContext.Current.Request.Form[name + ".x"] != null;
    }
    #endregion

    #region Tree
    /// <summary>
    /// GetTreeNodes - the records under parentId as nested lists; parentId null for the top ones, whose parent is not among the records
    /// </summary>
    private string GetTreeNodes(DataTable records, string parentId, string modeColumn, string textColumn, string deleteUrl)
    {
        // Commas wrap every key so the lookup matches whole keys. With ",1,2,5," a parent value of
        // 12 is not found, and that record counts as top level.
        string ids = ",", html = "";
        if (parentId == null)
        {
            foreach (DataRow record in records.Rows)
            {
                ids += record["af_row_id"] + ",";
            }
        }
        foreach (DataRow record in records.Rows)
        {
            string parent = Convert.ToString(record[modeColumn]);
            // A record is top level when its parent is absent from the keys. Below that level, a
            // record is a child when its parent value equals the given key, and each child carries
            // its own subtree.
            if (parentId == null ? ids.IndexOf("," + parent + ",") < 0 : parent == parentId)
            {
                html += "<li>" + HttpUtility.HtmlEncode(record[textColumn]) + " <a href=\"javascript:mb_deleteNode('" + deleteUrl + record["af_row_id"] + "')\">Delete</a>" +
                    GetTreeNodes(records, record["af_row_id"].ToString(), modeColumn, textColumn, deleteUrl) + "</li>";
            }
        }
        return html == "" ? "" : "<ul>" + html + "</ul>";
    }
    #endregion

    /// <summary>
    /// Searches the stored form depth-first, and the first control with this ID wins. A missing ID
    /// gives null, whose cast or member use then throws into DisplayPage's catch.
    /// </summary>
    private Control Find(string id)
    {
        return pDyn.FindControl(form.Controls, id);
    }
}
