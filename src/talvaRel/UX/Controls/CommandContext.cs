/*
 * Copies this context's text and image index onto every command returned by GetCommands, then
 * calls UpdateCommands so those commands pick up the new values.
 */
using System.Windows.Forms;
using Nevron.UI.WinForm.Docking;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Shapes;

namespace talvaRel.UX.Controls
{
    public class CommandContext : NCommandContext
    {
        public void UpdateText()
        {
            NCommand[] commands = GetCommands();
            for (int i = 0; i < commands.Length; i++)
            {
                commands[i].Properties.Text = this.Properties.Text;
                commands[i].Properties.ImageIndex = this.Properties.ImageIndex;
            }
            UpdateCommands();
        }
    }
}
