using Nevron.UI.WinForm.Controls;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// The window the administration commands open. Their menu group is never built, so it stays
    /// an empty window.
    /// </summary>
    public class form_RecordSetBase : NForm
    {
    }
}
