// Stand-in for AjaxControlToolkit, which no registry here serves: only the script manager that the master page holds.
namespace AjaxControlToolkit
{
    public class ToolkitScriptManager : System.Web.UI.ScriptManager { }
}
