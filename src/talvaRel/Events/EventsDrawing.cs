/*
 * Handles the document manager's tab events. Closing a tab can ask for confirmation and for
 * saving, depending on Options, and then calls DrawingUtil.SaveAll unless the user declined to
 * save. When the closing tab is the selected system's tab, every other tab except welcome is
 * removed, the selected system is cleared and windows are pinned. After a close, the first tab
 * that has text and is not welcome becomes active. Activating the welcome page refreshes its
 * icons.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using talvaRel;


using Nevron.Collections;
using Nevron.Diagnostics.Win;
using Nevron.GraphicsCore;
using Nevron.Scripting;
using Nevron.Scripting.Win;
using Nevron.Scripting.Win.StandardAssemblies;
using Nevron.UI;
using Nevron.UI.Controls;
using Nevron.UI.Dialogs.Win;
using Nevron.UI.Win;
using Nevron.UI.WinForm.Controls;
using talvaRel.UX.Forms;
using System.Windows.Forms;
using talvaRel.Classes.Drawing;
using talvaRel.Classes.Node;
using talvaRel.Classes.Tree;
using talvaRel.BLL;
using talvaRel.Model;


using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;

using Nevron.UI.WinForm.Docking;


namespace talvaRel.Events
{
    /// <summary>
    /// Methods contained here relate specifically to the workspace pieces
    /// (i.e.  Document Tabs, diagram opening/saving, etc.)
    /// </summary>
    public static class EventsDrawing
    { 


        /// <summary>
        /// closing selected tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void DocumentManager_DocumentClosing(object sender, Nevron.UI.WinForm.Controls.DocumentCancelEventArgs e)
        {
            // Saving is the default. Unless "AskToSaveBeforeClosing" is exactly "true" and the
            // user declines, SaveAll runs.
            bool bSave = true;
            Options options = new Options();
            if (options.GetValue("AskBeforeClosingTab") == "true") //"AskBeforeClosingTab"
            {
                form_TaskDialog form = new form_TaskDialog(_T("Close") + " " + e.Document.Text, _T("Do you want to close") + " " + e.Document.Text, 400);
                // Any result other than Yes cancels the close, and nothing
                // further runs.
                if (form.Show() != (int)DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
            }
            if (options.GetValue("AskToSaveBeforeClosing") == "true") //"AskToSaveBeforeClosing"
            {
                form_TaskDialog form = new form_TaskDialog(_T("Save ") + e.Document.Text, _T("Do you want to save ") + e.Document.Text, 400);
                if (form.Show() != (int)DialogResult.Yes)
                {
                    bSave = false;
                }
            }
            if (bSave)
            {
                DrawingUtil.SaveAll();
            }

            // A tab counts as the system tab when its Text equals the selected system's name. With
            // no system selected, that name is taken as "", so only a tab with empty text matches.
            if (e.Document.Text == (Globals.Active.SelectedSystem == null ? "" : Globals.Active.SelectedSystem.Name))
            {

                if (bSave)
                {
                    DrawingUtil.SaveAll();
                }

                List<NUIDocument> docs = new List<NUIDocument>();
                foreach (var d in Globals.Active.DocumentManager.Documents)
                {
                    // Because && binds before ||, a document with a null Tag is always collected.
                    // Any other document is collected only when its Tag is not "welcome" (any
                    // case) and it is not the closing one.
                    if (d.Tag == null || d.Tag.ToString().ToLower() != "welcome" && d != e.Document)
                        docs.Add(d);
                }
                // The handler is detached during the bulk removal, so that if RemoveDocument
                // raises DocumentClosing, the prompts and this system branch do not run for each
                // tab. It is reattached right after.
                Globals.Active.DocumentManager.DocumentClosing -= DocumentManager_DocumentClosing;
                foreach (var d in docs)
                {
                    // The Contains check skips documents that are already gone from the manager.
                    if (Globals.Active.DocumentManager.Documents.Contains(d))
                        Globals.Active.DocumentManager.RemoveDocument(d);
                }
                Globals.Active.DocumentManager.DocumentClosing += DocumentManager_DocumentClosing;
                // The selected system is cleared only after its tabs are removed.
                Globals.Active.SelectedSystem = null;

                Globals.Forms.PinWindows(true);
            }
        }
        private static String _T(String text)
        {
            return Globals.Text._T(text);
        }
        public static void DocumentManager_DocumentClosed(object sender, Nevron.UI.WinForm.Controls.DocumentEventArgs e)
        {
            foreach (var doc in Globals.Active.DocumentManager.Documents)
            {
                // Null documents, documents with empty text and "welcome" (any case) are skipped.
                // The first remaining document is activated; if none remains, the active document
                // is left as it is.
                if (doc == null || string.IsNullOrEmpty(doc.Text) || (doc.Text != null && doc.Text.ToLower() == "welcome"))
                    continue;
                Globals.Active.DocumentManager.ActiveDocument = doc;
                break;
            }
        }

        /// <summary>
        /// active docuement (tab) changed : diagram, function, welcome, nothing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void DocumentManager_ActiveDocumentChanged(object sender, Nevron.UI.WinForm.Controls.DocumentEventArgs e)
        {
            RefreshWelcome(e);
        }
        private static void RefreshWelcome(Nevron.UI.WinForm.Controls.DocumentEventArgs e)
        {
            // Icons are refreshed only when the newly active document hosts the shared Welcome
            // client.
            if (e.Document != null && e.Document.Client != null && e.Document.Client == Globals.Forms.Welcome)
                Globals.Forms.Welcome.RefreshIcons();
        }
    }
}
