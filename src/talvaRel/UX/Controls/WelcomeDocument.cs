/*
 * Whenever the welcome document is activated, it asks the Welcome form to refresh its icons if
 * that form exists, then runs the base activation.
 */
using System.Windows.Forms;
using System.Resources;

using Nevron.Shared;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

using talvaRel;
using talvaRel.Model;

namespace talvaRel.UX.Controls
{
  public class WelcomeDocument:NUIDocument
  {
    public override void OnActivated()
    {
      if (Globals.Forms.Welcome != null)
        Globals.Forms.Welcome.RefreshIcons();

      base.OnActivated();
    }
  } // class
  
} // namespace
