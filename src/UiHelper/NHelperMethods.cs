/*
 * Provides static command identifiers, file and folder filter lists, and shared image lists. The
 * static constructor loads two image strips from embedded bitmaps and then replaces both with
 * Globals.Images.AllIcons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Nevron.Drawing;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;

namespace UiHelper
{
    public class NHelperMethods
    {
        // various public system images
        internal static ImageList StandardImageList;
        internal static ImageList SolutionExplorerImageList;
        internal static ImageList DalsafenImageList = null;

        // commands
        internal enum CommandID
        {
            New,
            NewButton,
            Open,
            Save,
            SaveAll,
            Cut,
            Copy,
            Paste,
            Undo,
            Redo,
            NavigateBackward,
            NavigateForward,
            Platform,
            Properties,
            Toolbox,
            TaskList,
            Output,
            Exit,
            SelectAll,
            PlatformCfg,
            Editor,
            Build,
            ViewHelp,
            ViewMessage,
            ViewTaskList,
            Close,
            Print,
            Build1,
            Options,
            Configure,
            Update,
            Contents,
            Index,
            Search,
            About,
            SaveButton,
            SaveAllButton,
            TargetCfg,
            Deploy,
            CloseAllButton,
            Recent1,
            Recent2,
            Recent3,
            Recent4,
            Recent5,
            SaveAs,
            Import,
            Welcome,
            Editor2,
            Package,
            Strategies,
            Record,
            User,
            Access
        }

        // command ranges
        internal enum RangeID
        {
            Standard,
            MenuBar
        }

        /// <summary>
        /// File extensions, with leading dots, treated as browsable.
        /// </summary>
        internal static string[] m_arrBrowsableFiles =
			new string[]
				{
                    ".cs",
                    ".ico",
                    ".bmp"
				};
        /// <summary>
        /// Directory names listed as non-browsable.
        /// </summary>
        internal static string[] m_arrNonBrowsableDirectories =
            new string[]
			{
				"bin",
				"obj",
				"HTML",
                "CustomPalettes"
			};

        static NHelperMethods()
        {
            Type type = typeof(NHelperMethods);
            string bitmapFolderName = "DALSAFEN2.Bitmaps";

            // load standard image lists
            StandardImageList = NResourceHelper.ImageListFromBitmap(
               type,
               new System.Drawing.Size(16, 16),
               System.Drawing.Color.Magenta,
               "IDEStandard.bmp",
               bitmapFolderName);
            SolutionExplorerImageList = NResourceHelper.ImageListFromBitmap(
                type,
                new System.Drawing.Size(16, 16),
                System.Drawing.Color.Magenta,
                "SolutionExplorer.bmp",
                bitmapFolderName);

            // Overwrites both strip lists with the shared icon list; reading AllIcons loads
            // Globals.Images if it has not been loaded yet.
            StandardImageList = Globals.Images.AllIcons;
            SolutionExplorerImageList = Globals.Images.AllIcons;
        }
    }
}
