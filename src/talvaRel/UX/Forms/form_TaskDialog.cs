using Nevron.UI.WinForm.Controls;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// A question in a task dialog: Yes and No unless other buttons are given. Show returns the
    /// DialogResult as an int, 6 for Yes.
    /// </summary>
    public class form_TaskDialog : NTaskDialog
    {
        public form_TaskDialog(string title, string htmlContent, int width, TaskDialogButtons? buttons = null)
        {
            Title = title;
            PreferredWidth = width;
            PredefinedButtons = buttons ?? (TaskDialogButtons.Yes | TaskDialogButtons.No);
            DisplayPosition = TaskDialogDisplayPosition.CenterScreen;
            Content.Text = "<font face='Tahoma' color='black' size='10'>" + htmlContent + "</font>";
        }
    }
}
