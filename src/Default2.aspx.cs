/*
 * Serves a list page for the page set named by the pgs_id query value. It shows the rows as a
 * grid, tree or category view and handles row deletes. Page_PreInit applies the session theme.
 * Page_Load answers an AJAX delete with a bare true/false body and stops, or else it redirects
 * dashboard menus, clears leftover session datasets, builds the heading, runs any delete flagged
 * in hidden fields and asks GridPaging to render the chosen view. Both delete paths put the row
 * key in Session["DPK"] before ProcessOperation and clear it afterwards.
 */
using System;
using System.Web.UI;
using System.IO;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using System.Web.UI.WebControls.WebParts;

public partial class app_frame_Default2 : System.Web.UI.Page
{
    #region variable declaration
    public string sMessage = "";
    /// <summary>
    /// Target of both add-new buttons, filled by GetEditPage; it stays empty when no edit page is
    /// found for the menu.
    /// </summary>
    private string straddnewURL = "";
    /// <summary>
    /// HTML-encoded pgs_id value; while it is empty, Page_Load skips rendering the view.
    /// </summary>
    private string strPageSetId = "";
    protected security hdds;
    #endregion 

    #region Page Initializing
    /// <summary>
    /// Page_PreInit - Page Initializing
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_PreInit(Object sender, EventArgs e)
    {
        // Session["Theme"] must be set, because calling ToString on a missing entry throws before
        // the page loads.
        this.Theme = Session["Theme"].ToString();
    }
    #endregion

    #region Page Load Event Handler
    protected void Page_Load(object sender, EventArgs e)
    {
        string DeleteAjaxTreeCall;

        // A missing parameter defaults to "false", so only an explicit "true" (any case, trimmed)
        // takes the AJAX delete path.
        if (Request.QueryString["DeleteAjaxTreeCall"] != null)
        {
            DeleteAjaxTreeCall = HttpUtility.HtmlEncode(Request.QueryString["DeleteAjaxTreeCall"].ToString());
        }
        else
        {
            DeleteAjaxTreeCall = "false";
        }

        Master objMaster = new Master();
        string sKeyValue = "";

        //Deleting from Ajax call
        if ((DeleteAjaxTreeCall.ToUpper().Trim() == "TRUE"))
        {
            //-----------------------------------------------------------------
            // get a dataset and pass to ProcessOperation
            //-----------------------------------------------------------------
            strPageSetId = HttpUtility.HtmlEncode(Request.QueryString["pgs_id"].ToString());

            // DPK carries the key of the row to delete; it sits in the session only while
            // ProcessOperation runs.
            sKeyValue = HttpUtility.HtmlEncode(Request.QueryString["DPK"].ToString());

            Session["DPK"] = sKeyValue;
            DataSet parentDataset = new DataSet();
            PageInfoLoad pageId = new PageInfoLoad();

            parentDataset = pageId.GetPageSetPageCtrlInfo(strPageSetId);
            // The && short-circuits: Convert.ToString turns a missing userid into "", so without a
            // user ProcessOperation is not called and "false" is sent.
            bool successBoolean = Convert.ToString(Session["userid"]) != "" && objMaster.ProcessOperation(parentDataset, sKeyValue, "DELETE");
            Session["DPK"] = null;
            // Discards anything already buffered, so the caller receives only the literal true or
            // false.
            Response.Clear();

            if (successBoolean)
            {
                // Transaction Successful
                Response.Write("true");
            }
            else
            {
                //If it failed
                Response.Write("false");
            }

            // Ends the request here, so none of the normal page loading below runs for an AJAX
            // delete.
            Response.End();


        }
        //Page Data Loading
        CheckForDefaultDashboards();

        // On postback the filter button is shown, view-all is hidden and a startup script calls
        // mb_disableFilterInvokeButton on the client.
        if (IsPostBack)
        {
            btnfilter.Visible = true;
            lnkBtnViewAll.Visible = false;
            lblListHeader.Text = "";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "filterdisableinvokeagain", "mb_disableFilterInvokeButton();", true);
        }
        else
        {
            // On first load, the keydown handler's return value decides whether each key reaches
            // the search box.
            txtObjectSearch.Attributes.Add("onkeydown", "javascript:return interceptObjectSearch(this);");
        }

        // Copies the client-side sort value from hfSort into the session on every request.
        Session["datasort"] = hfSort.Value;
        destroyUnwantedObjects();

        Navigator.storeURL(Request.Url.ToString(), IsPostBack, false, true);
        Title = "MaxBlox";
        hdds = new security();

        // A missing or empty userid sends the user to the session expiry URL from the security
        // object.
        if ((Session["userid"] == null) || (Session["userid"].ToString() == ""))
        {
            Response.Redirect(hdds.SessionExpiryURL);
        }
        
        DynamicDisplayI pDyn = new DynamicDisplayI();
        HtmlForm forms = (HtmlForm)Master.FindControl("Form1");

        // Both branches show DeleteMessage in lblMsg; only the non-empty case also resets it.
        if (objMaster.DeleteMessage != "")
        {
            lblMsg.Text = objMaster.DeleteMessage;
            objMaster.DeleteMessage = "";
        }
        else
        {
            lblMsg.Text = objMaster.DeleteMessage;
        }

        //To get the add data page for this page
        if (!IsPostBack)
        {
            GetEditPage();
            // Each button disables both add buttons with "Loading..." and then navigates to
            // straddnewURL. The client ids are hard-coded, so renaming these controls or their
            // placeholder breaks the script.
            btnAddNewTop.Attributes.Add("onclick", "javascript:disableThis('ctl00_ContentPlaceHolder3_btnAddNewTop','Loading...'); disableThis('ctl00_ContentPlaceHolder3_btnAddNew','Loading...'); window.location.href=('" + straddnewURL + "');");
            btnAddNew.Attributes.Add("onClick", "javascript:disableThis('ctl00_ContentPlaceHolder3_btnAddNew','Loading...'); disableThis('ctl00_ContentPlaceHolder3_btnAddNewTop','Loading...'); window.location.href=('" + straddnewURL + "')");
            GetPageViewType();
        }

        // The mn query value must be present; a missing value makes ToString throw.
        hdds.logMenuClick(HttpUtility.HtmlEncode(Request.QueryString["mn"].ToString()));
        if (Request.QueryString["pgs_id"] != null)
        {
            strPageSetId = HttpUtility.HtmlEncode(Request.QueryString["pgs_id"].ToString());
        }

        // Single quotes in the id are doubled so the value stays inside the SQL literal.
        string pageSetName = hdds.hddb.GetColumnValue("sy_pgs", "pageset_name", "pageset_id='" + strPageSetId.Replace("'", "''") + "'");
        //add page heading

        // Load Page Icon

        lblHeading.Text = "&nbsp;" + GetPageIcons(strPageSetId).Text + "&nbsp;<span style='vertical-align:bottom;'>" + pageSetName + "</span>&nbsp;";
        // The heading label is placed into the ph_page_caption placeholder, which is searched for
        // among the form's controls.
        PlaceHolder phControlCap = (PlaceHolder)pDyn.FindControl(forms.Controls, "ph_page_caption");
        phControlCap.Controls.Add(lblHeading);
        //end of add page heading

        if ((hihDeleteClick != null) && (hihDeleteClick.Value != "0") && (hihDeleteafrowid.Value != ""))
        {
            // A hihDeleteClick value other than "0", together with a row id, marks a delete
            // requested by a postback; that row id becomes the delete key.
            sKeyValue = hihDeleteafrowid.Value;
            Session["DPK"] = sKeyValue;
        }

        // At this point sKeyValue can only come from the hidden fields, because the AJAX path
        // ended the response earlier.
        if (sKeyValue != "")
        {
            //get dataset and process operation
            DataSet parentDataset = new DataSet();
            PageInfoLoad pageId = new PageInfoLoad();
            parentDataset = pageId.GetPageSetPageCtrlInfo(strPageSetId);
            //---------------------------------------------------
            if (Request.QueryString["cp"] != null)
            {
                HtmlInputHidden hihCurrent = (HtmlInputHidden)pDyn.FindControl(forms.Controls, "hihCurrentPageId");
                // Passes the cp query value to the page through hihCurrentPageId before the delete
                // runs.
                hihCurrent.Value = Request.QueryString["cp"];
            }
            //----------------------------------------------------
            // pass the dataset
            //----------------------------------------------------
            objMaster.ProcessOperation(parentDataset, sKeyValue, "DELETE");
            // Resetting the flag stops a later postback from deleting the same row again. The
            // result of ProcessOperation is not checked here.
            hihDeleteClick.Value = "0";
            //----------------------------------------------------
            Session["DPK"] = null;
        }

        // Makes the paging buttons visible again; displayMessage below may hide them, so this call
        // has to come first.
        enableButtons();

        if (strPageSetId != "")
        {
            string Gridtype = "";
            // The view type comes from the dropdown; the code checks for CV, TV, LV or empty, and
            // empty is used when the dropdown is absent.
            DropDownList ddlpageViewtype = (DropDownList)pDyn.FindControl(forms.Controls, "ddlPageViewType");
            if (ddlpageViewtype != null)
            {
                Gridtype = ddlpageViewtype.SelectedValue;
            }
            GridPaging gp = new GridPaging();
            // A CV failure reports missing permission in the category panel. Otherwise, a failed
            // DisplayPage reports missing permission for TV and a retrieval error for anything
            // else. On success with the grid panel hidden, a tree panel holding seven or fewer
            // controls counts as no data for TV or empty. With the grid visible, a grid cell
            // holding exactly one control means no permission for LV or empty. Example: TV,
            // success, grid hidden, five tree controls gives a retrieval error.
            if (Gridtype == "CV")
            {
                if (!gp.DisplayPage(strPageSetId, forms))
                {
                    displayMessage(wrapItAsMessage("You do not have sufficient access permission.", true), "CV");
                }
            }
            else if (!gp.DisplayPage(strPageSetId, forms))
            {
                if (Gridtype == "TV")
                {
                    displayMessage(wrapItAsMessage("You do not have sufficient access permission.", true), "TV");
                }
                else
                {
                    displayMessage(wrapItAsMessage("Error in retrieving the data.", true), "");
                }
            }
            else if (!panelDynamicGrid.Visible)
            {
                if ((panelDynamicTree.Controls.Count <= 7) && ((Gridtype == "TV") || (Gridtype == "")))
                {
                    displayMessage(wrapItAsMessage("Error in retrieving the data.", true), "TV");
                }
            }
            else if (tdDisplayGrid.Controls.Count == 1)
            {
                if ((Gridtype == "LV") || (Gridtype == ""))
                {
                    displayMessage(wrapItAsMessage("You do not have sufficient access permission.", true), "");
                }
            }
        }
        // A client_application of "ipp" (any case) hides the add buttons.
        if ((Session["client_application"] != null) && (Session["client_application"].ToString().ToLower() == "ipp"))
        {
            hideAddButtons();
        }

    }
    #endregion

    #region getContent
    /// <summary>
    /// Returns the whole file text, or "" when the file is missing or reading it throws.
    /// </summary>
    private string getContent(string fileName)
    {
        try
        {

            if (!File.Exists(fileName))
            {
                return "";
            }
            string output = "";

            StreamReader oSR = new StreamReader(fileName);
            output = oSR.ReadToEnd();
            oSR.Close();
            oSR = null;

            return output;
        }
        catch (Exception e0)
        {
            return "";
        }

    }

    #endregion

    #region hideAddButtons
    /// <summary>
    /// hideAddButtons - hides the add buttons in IPP
    /// </summary>
    /// 
    private void hideAddButtons()
    {
        try
        {
            //-------------------------------------------------------------------------
            // Hides Add buttons for repinfo and ps_user pages
            //-------------------------------------------------------------------------
            if ((Request.Url.ToString().IndexOf("pgs_id=rep") > -1) || (Request.Url.ToString().IndexOf("pgs_id=ps_user") > -1))
            {
                btnAddNew.Visible = false;
                btnAddNewTop.Visible = false;
                if (Request.Url.ToString().IndexOf("pgs_id=rep") > -1)
                {
                    // For rep pages, the contents of repinfo.txt from the page folder are inserted
                    // as raw markup into the add button cell.
                    tdAddButton.Controls.Add(new LiteralControl(getContent(HttpContext.Current.Server.MapPath("") + "\\repinfo.txt")));
                }
            }
        }
        catch (Exception e0)
        {
            LogWriter.WriteLog("hideAddButtons: Error: " + e0.Message);
        }
    }

    #endregion

    #region wrap message
    /// <summary>
    /// Example: ("x", true) gives &lt;div class="mbErrorMessage"&gt;x&lt;/div&gt;; msg is inserted
    /// unencoded, so callers pass literal markup.
    /// </summary>
    private string wrapItAsMessage(string msg, bool isError)
    {
        return "<div class=\"" + (isError ? "mbErrorMessage" : "mbMessage") + "\">" + msg + "</div>";
    }
    #endregion
    #region destroyUnwantedObjects
    /// <summary>
    /// Runs on every load, so these six session datasets never survive into this page.
    /// </summary>
    private void destroyUnwantedObjects()
    {
        //This is data sets stored in session and used in pages. These objects should be cleared 
        string[] SessionObjectNames = { "ReportInput", "dseObjectInputInfo", "dsePageInputInfo", "dsePagesetInputInfo", "dseTempInputInfo", "dtWorkflow" };
        for (int SOcount = 0; SOcount < SessionObjectNames.Length; SOcount++)
        {
            destroyObject(SessionObjectNames[SOcount]);
        }

    }

    private void destroyObject(string name)
    {
        try
        {
            if (Session[name] != null)
            {
                Session[name] = null;
            }
        }
        catch (Exception Excp)
        {
        }
    }
    #endregion
    #region displayMessage
    /// <summary>
    /// The label goes to the tree panel for "TV" and to the category panel for "CV", which also
    /// gets the dynamicTreeholder class; any other key uses the grid cell. All paging and add
    /// buttons are hidden either way.
    /// </summary>
    private void displayMessage(string sMessage, string key)
    {
        Label errLabel = new Label();
        errLabel.Text = sMessage;
        errLabel.ForeColor = System.Drawing.Color.Red;
        if (key == "TV")
        {
            panelDynamicTree.Controls.Add(errLabel);
        }
        else if (key == "CV")
        {
            panelDynamicCategory.Attributes.Add("class", "dynamicTreeholder");
            panelDynamicCategory.Controls.Add(errLabel);
        }
        else
        {
            tdDisplayGrid.Controls.Add(errLabel);
        }

        btnFirst.Visible = false;
        btnLast.Visible = false;
        btnNext.Visible = false;
        btnPrev.Visible = false;
        btnAddNewTop.Visible = false;
        btnAddNew.Visible = false;
    }

    #endregion

    #region Menu Event Handler
    protected void MenuItemClick(Object sender, System.Web.UI.WebControls.MenuEventArgs e)
    {
        Response.Write("Menu couldnt found");
        // The pageset_id query value is used for both pgs_id and mid.
        Response.Redirect("DisplayGrid.aspx?pgs_id=" + Request.QueryString["pageset_id"].ToString() + "&mid=" + Request.QueryString["pageset_id"].ToString());
    }
    #endregion

    #region Btn Add Event Handler
    protected void btnAdd_Click(Object sender, EventArgs e)
    {
        string pageset_id = Request.QueryString["pgs_id"].ToString();
        string mnu_id = Request.QueryString["mn"].ToString();

        //To Get the Data Entry Page for this page
        string EditPageName = "DynamicScreen.aspx";
        HDDatabase hddb = new HDDatabase();
        GenerateGrid gg = new GenerateGrid();
        // getEditPage decides the target; an empty result leaves the user on this page.
        EditPageName = gg.getEditPage(hddb, mnu_id);
        if (EditPageName != "")
        {
            string datapage = EditPageName + "?pgs_id=" + pageset_id + "&mn=" + mnu_id;
            Response.Redirect(datapage);
        }
    }
    #endregion

    #region GetPageIcons
    private Literal GetPageIcons(string pagesetid)
    {
        Literal l = new Literal();

        PageIcons page_icon = new PageIcons();

        try
        {
            // Asks for icon type 2 for the page set; if any step throws, the default icon is used
            // instead.
            string icon_path = page_icon.geticonsfrompageset(pagesetid.Replace("'", "''"), 2);
            page_icon = null;
            l.Text = "&nbsp;<img src = " + icon_path + " style='vertical-align:middle;'></img>&nbsp;";
        }
        catch (Exception e0)
        {
            LogWriter.WriteLog("Error GetPageIcons:" + e0.Message);
            l.Text = "&nbsp;<img src = " + PageIcons.strdefaulticon + "></img>&nbsp; ";
        }
        finally
        {
            page_icon = null;
        }

        return l;
    }
    #endregion

    #region enableButtons()
    /// <summary>
    /// Restores the paging buttons to enabled and visible, sets their images and clears the page
    /// number text.
    /// </summary>
    private void enableButtons()
    {
        try
        {
            //First button
            lblPageNoInfo.Text = "";
            btnFirst.Enabled = true;
            btnFirst.ImageUrl = "Images/first.GIF";

            //Last button
            btnLast.Enabled = true;

            //Next Button
            btnNext.Enabled = true;
            btnPrev.Enabled = true;

            btnFirst.Visible = true;
            btnLast.Visible = true;
            btnNext.Visible = true;
            btnPrev.Visible = true;

            btnLast.ImageUrl = "Images/last.GIF";
            btnNext.ImageUrl = "Images/front.GIF";
            btnPrev.ImageUrl = "Images/back.GIF";
        }
        catch (Exception e0)
        {
            LogWriter.WriteLog("Error enabling page buttons" + e0.Message);
        }
    }
    #endregion

    #region GetEditPage
    private void GetEditPage()
    {
        // Builds the URL only when it is still empty; with no edit page it is set to "".
        if (straddnewURL == "")
        {
            string pageset_id = HttpUtility.HtmlEncode(Request.QueryString["pgs_id"].ToString());
            string mnu_id = HttpUtility.HtmlEncode(Request.QueryString["mn"].ToString());
            string datapage = "";

            //To Get the Data Entry Page for this page
            string EditPageName = "DynamicScreen.aspx";
            HDDatabase hddb = new HDDatabase();
            GenerateGrid gg = new GenerateGrid();
            EditPageName = gg.getEditPage(hddb, mnu_id);

            if (EditPageName != "")
            {
                datapage = EditPageName + "?pgs_id=" + pageset_id + "&mn=" + mnu_id;
            }
            straddnewURL = datapage;
        }
    }
    #endregion

    #region GetPageViewType
    private void GetPageViewType()
    {
        string pageset_id = HttpUtility.HtmlEncode(Request.QueryString["pgs_id"].ToString());
        string mnu_id = HttpUtility.HtmlEncode(Request.QueryString["mn"].ToString());
        // An empty pgs_id hides the view selector and skips the database lookup.
        if (pageset_id.Trim() == "") { PageViewtypeholder.Visible = false; return; }

        //To Get the Data Entry Page for this page
        HDDatabase hddb = new HDDatabase();
        try
        {
            // The page set's af_row_id is the key for its modes in sy_pgs_mode.pageset_id.
            string query = "select af_row_id from sy_pgs where pageset_id = '" + pageset_id.Replace("'", "''") + "'";
            string acr_row_id = hddb.GetColumnValue(query);
            // One batch returns two tables. Table 0 unions the sequence-1 member of acr 72 with
            // the modes configured for the page set. Table 1 holds the menu's menu_click value.
            string qry = "select mem_seq as mem_seq ,mem_id as ListType , mem_name as ListView from sy_acr_mem where acr_id in (select af_row_id from sy_acr where acr_id = 72) and mem_seq = 1 " +
                       "union select sam.mem_seq as mem_seq , spm.mode as ListType , sam.mem_name as ListView from sy_pgs_mode spm inner join sy_acr_mem sam on spm.mode = sam.mem_id where spm.pageset_id = '" + acr_row_id.Replace("'", "''") + "';" +
                        "select menu_click from sy_mnu where menu_id ='" + mnu_id.Replace("'", "''") + "';";
            DataSet lvds = hddb.GetDataset(qry);
            // The selector is shown only with more than one row, that is, with at least one view
            // besides the base entry left after the union.
            if (lvds.Tables[0].Rows.Count > 1)
            {
                ddlPageViewType.DataSource = lvds.Tables[0].DefaultView;
                ddlPageViewType.DataTextField = "ListView";
                ddlPageViewType.DataValueField = "ListType";
                ddlPageViewType.DataBind();
                getDefaultGridView(lvds);
            }
            else
            {
                PageViewtypeholder.Visible = false;
            }
        }
        catch (Exception e0)
        {
            LogWriter.WriteLog("Error in GetPageViewType:" + e0.Message);
        }
        finally
        {
            hddb = null;
        }
    }
    /// <summary>
    /// A menu_click of "3" selects TV and "4" selects CV, but only when table 0 has that ListType.
    /// Example: "4" with a CV row selects CV. Any other value keeps the first item, and exceptions
    /// such as an empty table 1 are logged.
    /// </summary>
    private void getDefaultGridView(DataSet ds)
    {
        try
        {
            string gridtype = ds.Tables[1].Rows[0]["menu_click"].ToString();
            string defaultview = gridtype == "3" ? "TV" :
                                gridtype == "4" ? "CV" : "";
            if (defaultview != "")
            {
                DataRow[] dr = ds.Tables[0].Select("ListType='" + defaultview + "'");
                if (dr != null && dr.Length > 0)
                {
                    ddlPageViewType.SelectedValue = dr[0]["ListType"].ToString();
                }
            }


        }
        catch (Exception e0)
        {
            LogWriter.WriteLog("Error in getDefaultGridView: " + e0.Message);
        }
    }
    #endregion


    #region check for default dashboard
    protected void btnfilter_Click(object sender, EventArgs e)
    {

    }


    /// <summary>
    /// Redirects only when pgs_id is dashboard_master (any case), the user has a non-empty default
    /// dashboard and the request carries no DBD parameter.
    /// </summary>
    private void CheckForDefaultDashboards()
    {
        //-----------------------------------------------------------------
        // this checks if the menu clicked is a dashboard.
        // then checks if a default dashboard is set in the options for this user
        // redirects URL to the default dashboard
        //-----------------------------------------------------------------
        security hdds = new security();
        try
        {
            if (((Request.QueryString["pgs_id"] != null) && (Request.QueryString["pgs_id"].ToString().ToLower() == "dashboard_master"))
                && (hdds.GetDefaultDashboard().Trim() != "")
                && (Request.QueryString["DBD"] == null))
            {
                Response.Redirect(hdds.GetDashboardNavigateURL(Request.QueryString["mn"], Request.QueryString["pgs_id"]));
            }
        }
        catch (Exception e0)
        {
            LogWriter.WriteLog("Error : CheckForDefaultDashboards:" + e0.Message);
        }
        finally
        {
            hdds = null;
        }

    }
    #endregion

    #region btnAddNewTop_ServerClick
    protected void btnAddNewTop_ServerClick(object sender, EventArgs e)
    {

    }
    #endregion
    
}
