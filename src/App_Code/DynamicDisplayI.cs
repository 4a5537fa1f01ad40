using System.Web.UI;

public class DynamicDisplayI
{
    #region FindControl
    /// <summary>
    /// FindControl - the control with this ID at any depth, null when absent
    /// </summary>
    public Control FindControl(ControlCollection controls, string id)
    {
        foreach (Control control in controls)
        {
            if (control.ID == id)
            {
                return control;
            }
            Control found = FindControl(control.Controls, id);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
    #endregion
}
