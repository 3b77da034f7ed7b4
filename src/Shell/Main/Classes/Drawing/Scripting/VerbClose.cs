/*
 * Handles CLOSE lines by closing the current system through Utilities.CloseSystem(true). Any
 * arguments on the line are ignored.
 */
using System;
using UxDto;
using Nevron.UI.WinForm.Controls;
using MindFusion.Diagramming.WinForms;
using Shell.Classes.Node;
using Shell.Classes.Tree;
using Shell.Classes.Drawing;
using Shell.Classes;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls.Docking;
using Interface;
using ShellInterface;
using PlatformInterface;

namespace Shell.Main.Classes.Drawing.Scripting
{
    public class VerbClose : VerbBase
    {
        public VerbClose(IPlatformService platformService, string line)
            : base(platformService, line)
        {
        }

        public override string ErrorMessage { get ; set; }

        public override string Output { get ; set ; }

        public override bool Execute()
        {
            bool retValue = true;
            try
            {
                // A thrown exception is the only way this verb fails. It is reported with the line
                // in brackets, for example "Error in:[close]:" followed by the exception message.
                Utilities.CloseSystem(true);
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error in:[" + m_line + "]:" + ex.Message;
                retValue = false;
            }
            return retValue;
        }
    }
}
