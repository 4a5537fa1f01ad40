#!/usr/bin/env python3
"""Checks each job of the list page on the site that start.sh serves; reloads db/ first (run as root)."""
import html, http.cookiejar, re, subprocess, urllib.error, urllib.parse, urllib.request

results = []


def check(name, ok):
    results.append(bool(ok))
    print(("ok   " if ok else "FAIL ") + name)


def sql(query):
    return subprocess.run(["mysql", "-N", "appdb", "-e", query], capture_output=True, text=True, check=True).stdout.strip()


class Browser:
    def __init__(self, user=None):
        self.opener = urllib.request.build_opener(urllib.request.HTTPCookieProcessor(http.cookiejar.CookieJar()))
        if user:
            self.get("Login.aspx")
            self.post(txtUserId=user, txtPassword=user, btnLogin="")

    def get(self, path, data=None):
        try:
            response = self.opener.open(path if data else "http://localhost:8080/" + path, data)
        except urllib.error.HTTPError as error:
            response = error
        self.url, self.page = response.geturl(), response.read().decode()
        return self.page

    def post(self, **fields):
        """Posts the form's hidden and text inputs and selected options, with these fields (P_ is the content's prefix)."""
        data = {a["name"]: html.unescape(a.get("value", "")) for a in (dict(re.findall(r'(\w+)="([^"]*)"', t)) for t in re.findall(r"<input[^>]*>", self.page))
                if a.get("type") in ("hidden", "text")}
        data.update(re.findall(r'<select name="([^"]*)".*?selected="selected" value="(\w+)"', self.page, re.S))
        data.update({k.replace("P_", "ctl00$ContentPlaceHolder3$").replace("_xy", ".x"): v for k, v in fields.items()})
        return self.get(self.url, urllib.parse.urlencode(data).encode())

    def rows(self):
        return re.findall(r"<tr>\s*<td>([^<]*)</td>", self.page)


subprocess.run("mysql appdb < db/schema.sql", shell=True, check=True)
REP, TREE, REGION, DASH = ("Default2.aspx?pgs_id=" + m for m in ("rep&mn=mnu_rep", "rep&mn=mnu_rep_tree", "rep&mn=mnu_rep_region", "dashboard_master&mn=mnu_dash"))

b = Browser()
b.get("Login.aspx")
refused = [b.post(txtUserId="admin", txtPassword=p, btnLogin="") for p in ("", "nope")]
b.post(txtUserId="admin", txtPassword="admin", btnLogin="")
check("sign-in", all("Invalid user id or password." in r for r in refused) and b.url.endswith(REP))
b = Browser()
b.get(REP)
check("no signed-in user is sent to Login.aspx", b.url.endswith("Login.aspx"))

admin = Browser("admin")
rep, dashboards = admin.get(REP), admin.get(DASH)
check("heading: icon and page set name", re.search(r"Images/rep.gif.*>Sales Representatives<", rep) and re.search(r"Images/default.gif.*>Dashboards<", dashboards))
log = "select count(*) from sy_mnu_log where user_id = 'admin' and menu_id = 'mnu_rep_region'"
before = int(sql(log))
admin.get(REGION)
check("each open logs the menu click", int(sql(log)) == before + 1)
dash = Browser("dash")
dash.get(DASH)
check("default dashboard: dash is sent on, admin stays", dash.url.endswith(REP.replace("mnu_rep", "mnu_dash&DBD=dashboard_master")) and ">Dashboards<" in dashboards)
admin.get(REP)
scripts = admin.page.count("href=(&#39;DynamicScreen.aspx?pgs_id=rep&amp;mn=mnu_rep&#39;)")
admin.post(P_btnAddNew="")
check("both Add New buttons lead to the data entry page", scripts == 2 and admin.url.endswith("DynamicScreen.aspx?pgs_id=rep&mn=mnu_rep"))
views = [re.findall(r'<option (selected="selected" )?value="(\w+)"', admin.get(page)) for page in (REP, TREE, REGION)]
check("view types and each menu's default", [[v for s, v in o if s] for o in views] == [["LV"], ["TV"], ["CV"]]
      and [v for s, v in views[0]] == ["LV", "TV", "CV"] and "<select" not in dashboards)

admin.get(REP)
first, disabled = admin.rows(), r'(btn\w+)" class="aspNetDisabled"'
admin.post(P_btnNext_xy=1)
check("list: ten a page, Page x of y, buttons that lead nowhere disabled", len(first) == 10 and "Page 1 of 2" in rep
      and re.findall(disabled, rep) == ["btnFirst", "btnPrev"] and admin.rows() == ["Emma Stone", "Greg Hale"]
      and "Page 2 of 2" in admin.page and re.findall(disabled, admin.page) == ["btnNext", "btnLast"])
admin.post(P_hfSort="rep_name", P_btnFirst_xy=1)
by_name = admin.rows()
admin.post(P_hfSort="no_such_column")
check("list: sort by Name, and only by a listed column", by_name[:2] == ["Abel Kent", "Bella Cruz"] and admin.rows()[0] == "Helen Ward")
admin.post(P_txtObjectSearch="South", P_btnfilter="")
south = admin.rows() + re.findall("Page 1 of 1", admin.page)
admin.post(P_txtObjectSearch="zzz", P_btnfilter="")
check("list: search", south == ["Nina Park", "Abel Kent", "Omar Reed", "Emma Stone", "Page 1 of 1"] and "No records found." in admin.page)
tree = admin.get(TREE)
check("tree: a rep under its manager", "<ul><li>Helen Ward <a href=\"javascript:mb_deleteNode('Default2.aspx?DeleteAjaxTreeCall=true&pgs_id=rep&mn=mnu_rep_tree&DPK=1')\">"
      "Delete</a><ul><li>Carl Moss" in tree and re.search(r"Carl Moss <a[^>]*>Delete</a><ul><li>Zoe Adams", tree))
check("category: the regions with their reps",
      "<h3>North</h3><ul><li>Helen Ward</li><li>Carl Moss</li><li>Zoe Adams</li><li>Bella Cruz</li></ul><h3>South</h3>" in admin.get(REGION))
guest = Browser("guest")
check("guest: no access in the list and the tree", all("You do not have sufficient access permission." in guest.get(page) for page in (REP, TREE)))
unknown = admin.get("Default2.aspx?pgs_id=nothing&mn=mnu_rep")
sql("update sy_pg set page_table = 'missing' where af_row_id = 2")
check("unknown page set, failing query: error message", all("Error in retrieving the data." in page for page in (unknown, admin.get(DASH))))
sql("update sy_pg set page_table = 'dashboard' where af_row_id = 2")

admin.get(REP)
admin.post(P_hihDeleteClick="1", P_hihDeleteafrowid="2")
gone = "Carl Moss" not in admin.rows() and "Record" not in admin.page
shown = "Record deleted successfully." in admin.post(P_btnNext_xy=1)
check("list: delete once, the message on the next load only", gone and shown and "Record" not in admin.get(REP) and sql("select count(*) from rep") == "11")
ajax = "Default2.aspx?DeleteAjaxTreeCall=true&pgs_id=rep&mn=mnu_rep_tree&DPK=4"
answers = [Browser().get(ajax), admin.get(ajax), admin.get(ajax)]
tree = admin.get(TREE)
check("tree: the Ajax delete answers false signed out, true, then false", answers == ["false", "true", "false"] and "Zoe Adams" not in tree and "Record could not be deleted." in tree)
ipp = Browser("ipp").get(REP)
check("ipp: no Add New, the note instead", "btnAddNew" not in ipp and "IPP client" in ipp and "btnAddNewTop" in rep and 'btnAddNew"' in rep and "IPP client" not in rep)

print("%d passed, %d failed" % (results.count(True), results.count(False)))
exit(False in results)
