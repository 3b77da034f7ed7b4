/*
 * Opens or creates a system through modal dialogs and passes the chosen name or guid to
 * Utilities.LoadSystem, showing a wait cursor during the load. OpenSystemPrompt reads the Function
 * rows whose Type is "system" and shows them in an open dialog. When there are none, it falls back
 * to CreateNewSystem, so the user is asked to create a system instead. ShowPoint is a separate
 * data-type test on a variable.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.IO.Compression;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Nevron.Collections;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.Controls;
using Nevron.UI.Win;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;

using Nevron.UI.WinForm.Controls;
using talvaRel.UX.Forms;
using talvaRel.BLL;
using talvaRel.Classes.Drawing;

namespace talvaRel.Classes
{
    public static class UxUtil
    {
        public static void CreateNewSystem()
        {
            // The dialog is pre-filled with the next free name that BLL.Utils.GetNextName produces
            // for "system".
            form_NewSystem form = new form_NewSystem(BLL.Utils.GetNextName("system"), 275);
            if (form.ShowDialog() == DialogResult.OK)
            {
                // A dialog that returns OK with an empty value loads nothing.
                if (!string.IsNullOrEmpty(form.Value))
                {
                    Cursor currentCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    Utilities.LoadSystem(form.Value, null);
                    Cursor.Current = currentCursor;
                }
            }

        }

        public static void OpenSystemPrompt()
        {
            List<BLL.dtoFunction> systems = null;
            using (talvaRel.Model.PlatformDAL<talvaRel.Model.Function> fdb = new Model.PlatformDAL<Model.Function>())
            {
                // Type is lowered before the comparison, so "System" and "SYSTEM" rows are also
                // listed; each row becomes a dtoFunction keyed by its ElementGuid and SystemName.
                systems = (from el in fdb.Table where (el.Type.ToLower() == "system") select el).ToList()
                        .ConvertAll(x => new dtoFunction(x.ElementGuid, x.SystemName).Set(x));
            }
            // An empty result goes straight to CreateNewSystem, so the open dialog is never shown
            // with an empty list.
            if (systems != null && systems.Count > 0)
            {
                form_OpenSystem form = new form_OpenSystem(systems);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(form.SystemGuid))
                    {
                        Cursor currentCursor = Cursor.Current;
                        Cursor.Current = Cursors.WaitCursor;
                        Utilities.LoadSystem(form.SystemGuid);
                        Cursor.Current = currentCursor;
                    }
                }
                // The form is disposed whatever the dialog result was.
                form.Dispose();
            }
            else
                CreateNewSystem();
        }

        /// <summary>
        /// determine if we show second variableNode that indicates a point.
        /// </summary>
        /// <param name="variable"></param>
        /// <returns></returns>
        public static bool ShowPoint(dtoVariable variable)
        {
            // The comparison is exact and case-sensitive: "double" returns true, but "Double" or
            // "float" return false.
            if (variable.DataType == "double")
                return true;

            return false;
        }
    }


}
