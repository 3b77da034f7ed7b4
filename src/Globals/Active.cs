using System.Linq;
using System.Windows.Forms;

using MindFusion.Diagramming.WinForms;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using talvaRel.BLL;
using talvaRel.Classes.Drawing;

namespace Globals
{
    /// <summary>
    /// What is open and chosen right now: the culture, the selected system and the document area.
    /// </summary>
    public static class Active
    {
        private const string CULTUREKEYNAME = "DalsafenCulture";
        private static string m_culture = null;

        /// <summary>
        /// "en" until a language is chosen. The choice is kept in the registry, so the restart
        /// that the language change asks for starts in the chosen culture.
        /// </summary>
        public static string Culture
        {
            get
            {
                if (m_culture == null)
                {
                    byte[] stored = talvaRel.BLL.vRegistry.GetBin(CULTUREKEYNAME) as byte[];
                    m_culture = stored != null && stored.Length > 0 ? System.Text.Encoding.ASCII.GetString(stored) : "en";
                }
                return m_culture;
            }
            set
            {
                m_culture = value;
                talvaRel.BLL.vRegistry.SetBin(CULTUREKEYNAME, System.Text.Encoding.ASCII.GetBytes(value));
            }
        }

        public static dtoFunction SelectedSystem { get; set; }

        public static NDocumentManager DocumentManager { get; set; }

        public static NUIDocument ActiveDocument
        {
            get { return DocumentManager != null ? DocumentManager.ActiveDocument : null; }
        }

        /// <summary>
        /// The view of the active drawing tab; null when the active tab is not a drawing.
        /// </summary>
        public static DiagramView ActiveDiagramView
        {
            get
            {
                DrawingTab tab = ActiveDocument as DrawingTab;
                return tab != null ? tab.Diagram.DiagramView : null;
            }
        }

        /// <summary>
        /// The view of the selected system's own drawing tab.
        /// </summary>
        public static DiagramView SystemDiagramView
        {
            get
            {
                if (DocumentManager == null || SelectedSystem == null)
                    return null;
                DrawingTab tab = DocumentManager.Documents.OfType<DrawingTab>()
                    .FirstOrDefault(d => d.Tag != null && d.Tag.ToString() == SelectedSystem.ElementGuid);
                return tab != null ? tab.Diagram.DiagramView : null;
            }
        }

        public static bool ForceExit
        {
            get { return Forms.ForceExit; }
            set { Forms.ForceExit = value; }
        }

        /// <summary>
        /// Opens the help file at the topic, or at its start when there is no topic. Without an
        /// installed help file the Output panel says so.
        /// </summary>
        public static void ShowHelp(string topic)
        {
            string file = Folder.HelpFile;
            if (string.IsNullOrEmpty(file))
            {
                Message.Log(MessageType.Info, Text._T("No help file is installed in") + " " + Folder.Help);
                return;
            }
            if (string.IsNullOrEmpty(topic))
                Help.ShowHelp(Forms.MainForm, file);
            else
                Help.ShowHelp(Forms.MainForm, file, HelpNavigator.KeywordIndex, topic);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Makes the data classes open the pristine databases beside the executable.
        /// </summary>
        public static bool UseGoldenDatabase = false;
    }
}
