/*
 * Static event handlers for the tabbed document manager. Closing a tab can ask to confirm and to
 * save, depending on platform options. Closing the tab named after the selected system also closes
 * the other non-welcome tabs and clears the selection. After a close, another tab is activated,
 * and activating the welcome tab refreshes its icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shell;
using UxDto;
using System.Windows.Forms;
using Diagram = Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming;
using Obj = UxDto.uxDtoObject;
using Elem = UxDto.uxDtoElement;
using Sys = UxDto.uxDtoSystem;
using MindFusion.Drawing;
using Nevron.UI;
using Shell.UI.Forms;

namespace Shell.Events
{
    public static class EventsDrawing
    {
        public static void DocumentManager_DocumentClosing(object sender, DocumentCancelEventArgs e)
        {
            var save = true;
            // Only the exact string "true" turns on the prompt; any other value, including null,
            // lets the close go ahead without asking.
            if (Globals.Active.PlatformService.GetOptionValue("AskBeforeClosingTab") == "true")
            {
                form_TaskDialog dlgClose = new form_TaskDialog(_T("Close") + " " + e.Document.Text, _T("Do you want to close") + " " + e.Document.Text, 400);
                // Any answer other than Yes, including dismissing the dialog, cancels the close
                // and skips saving.
                if (dlgClose.Show() != (int)DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // save starts as true, so when this option is not "true" SaveAll runs without asking.
            if(Globals.Active.PlatformService.GetOptionValue("AskToSaveBeforeClosing") == "true")
            {
                form_TaskDialog dlgSave = new form_TaskDialog(_T("Save ") + e.Document.Text, _T("Do you want to save ")+e.Document.Text, 400);
                if (dlgSave.Show() != (int)DialogResult.Yes) save = false;
            }

            if(save) Shell.Classes.Drawing.DrawingUtil.SaveAll();

            //if close Drawing, clear selected system and close all windows
            if (e.Document.Text == (Globals.Active.SelectedSystem == null ? "" : Globals.Active.SelectedSystem.Name))
            {
                if (save) Shell.Classes.Drawing.DrawingUtil.SaveAll();

                // Collects the tabs to close first, because removing documents while iterating the
                // manager's collection would change it mid-loop. The welcome tab and the tab
                // being closed are kept out.
                List<NUIDocument> openDocs = new List<NUIDocument>();
                foreach (var doc in Globals.Active.DocumentManager.Documents)
                {
                    if (doc == e.Document) continue;
                    if (doc.Client != null && doc.Client == Globals.Forms.Welcome) continue;
                    if (doc.Tag != null)
                    {
                        if (doc.Tag.ToString().ToLower() == "welcome") continue;
                    }
                    openDocs.Add(doc);
                }
                // The handler is detached while removing tabs so each removal does not re-enter it
                // and show the prompts again; it is reattached afterwards.
                Globals.Active.DocumentManager.DocumentClosing -= DocumentManager_DocumentClosing;
                foreach (var doc in openDocs)
                {
                    // The Contains check skips a tab that has already left the collection before
                    // its turn comes.
                    if(Globals.Active.DocumentManager.Documents.Contains(doc))Globals.Active.DocumentManager.RemoveDocument(doc);
                }
                Globals.Active.DocumentManager.DocumentClosing += DocumentManager_DocumentClosing;

                // Clearing the selection after the tabs close leaves no system selected.
                Globals.Active.SelectedSystem = null;
                Globals.Forms.PinWindows(true);
            }
        }

        static string _T(string text) { return Globals.Text._T(text); }

        public static void DocumentManager_DocumentClosed(object sender, Diagram.DocumentEventArgs e)
        {
            // The first tab in collection order with non-empty text other than "welcome" becomes
            // active; if none qualifies, the active document stays as it is.
            foreach (var doc in Globals.Active.DocumentManager.Documents)
            {
                if (
                     doc != null &&
                    (!string.IsNullOrEmpty(doc.Text)) &&
                    (doc.Text.ToLower() != "welcome")
                    )
                {
                    Globals.Active.DocumentManager.ActiveDocument = doc;
                    break;
                }
            }
        }

        public static void DocumentManager_ActiveDocumentChanged(object sender, DocumentEventArgs e)
        {
            RefreshWelcome(e);
        }

        private static void RefreshWelcome(DocumentEventArgs e)
        {
            // The null check on Client comes first, so tabs without a client form never reach the
            // comparison.
            if (e.Document.Client != null) if (e.Document.Client == Globals.Forms.Welcome) Globals.Forms.Welcome.RefreshIcons();
        }
    }
}
