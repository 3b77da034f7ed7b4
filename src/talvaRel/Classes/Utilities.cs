using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;
using talvaRel.BLL;
using talvaRel.BLL.Engines;
using talvaRel.Classes.Drawing;
using talvaRel.Classes.Tree;
using talvaRel.Model;

namespace talvaRel.Classes
{
    /// <summary>
    /// Opening, closing, importing and removing systems, and leaving the program.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Opens the saved system with this guid. Once it is open, its TimeStamp is renewed, which
        /// is what the Welcome page sorts the recent systems on.
        /// </summary>
        public static void LoadSystem(string guid)
        {
            dtoFunction system = null;
            using (PlatformDAL<Function> dal = new PlatformDAL<Function>())
            {
                Function head = dal.Table.Where(f => f.ElementGuid == guid).FirstOrDefault();
                if (head != null)
                    system = new dtoFunction(head.ElementGuid, head.SystemName).Set(head);
            }
            if (system == null)
            {
                Globals.Message.Log(_T("System not found") + ": " + guid);
                return;
            }
            if (!OpenSystem(system))
                return;
            using (PlatformDAL<Function> dal = new PlatformDAL<Function>())
            {
                dal.Table.Where(f => f.ElementGuid == guid).First().TimeStamp = DateTime.Now.ToString();
                dal.SaveChanges();
            }
        }

        /// <summary>
        /// Creates a new system with this name and opens it with the default drawing, which the
        /// first save of its tab writes into the database.
        /// </summary>
        public static void LoadSystem(string name, dtoFunction system)
        {
            if (system == null)
            {
                string guid = Guid.NewGuid().ToString();
                system = new dtoFunction(guid, name) { Name = name, SystemGuid = guid, Type = "system", FunctionTypeType = "system" };
            }
            if (OpenSystem(system))
                DrawingUtil.Save(Globals.Active.ActiveDocument);
        }

        private static bool OpenSystem(dtoFunction system)
        {
            if (Globals.Active.SelectedSystem != null)
            {
                CloseSystem();
                // the user kept the open system
                if (Globals.Active.SelectedSystem != null)
                    return false;
            }
            Globals.Active.SelectedSystem = system;
            DrawingTab tab = new DrawingTab(ref system, false);
            Globals.Active.DocumentManager.AddDocument(tab);
            Globals.Active.DocumentManager.ActiveDocument = tab;

            using (PlatformDAL<Element> dal = new PlatformDAL<Element>())
            {
                foreach (Element element in dal.Table.Where(e => e.SystemGuid == system.SystemGuid && e.ElementGuid != system.ElementGuid).ToList())
                {
                    NTreeViewEx tree = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(element.Type)).FirstOrDefault();
                    TreeUtil.AddTreeNode(element, ref tree);
                }
            }
            Globals.Forms.PinWindows(false);
            return true;
        }

        /// <summary>
        /// Closes the system through its tab, so the tab-closing rules (ask, save, close the
        /// other drawings) apply.
        /// </summary>
        public static void CloseSystem()
        {
            dtoFunction system = Globals.Active.SelectedSystem;
            if (system == null)
                return;
            NUIDocument tab = Globals.Active.DocumentManager.Documents
                .FirstOrDefault(d => d is DrawingTab && d.Text == system.Name);
            if (tab != null)
            {
                Globals.Active.DocumentManager.RemoveDocument(tab);
            }
            else
            {
                DrawingUtil.SaveAll();
                Globals.Active.SelectedSystem = null;
                Globals.Forms.PinWindows(true);
            }
        }

        /// <summary>
        /// Asks before leaving; a No keeps the program open (and cancels the window's closing).
        /// </summary>
        public static void ApplicationExit(FormClosingEventArgs e)
        {
            string name = Globals.Active.SelectedSystem != null ? Globals.Active.SelectedSystem.Name : Globals.Text.ProductAndFolderName;
            if (FormFactory.ConfirmClose(name) != DialogResult.Yes)
            {
                if (e != null)
                    e.Cancel = true;
                return;
            }
            if (Globals.Active.SelectedSystem != null)
                DrawingUtil.SaveAll();
            Globals.Active.ForceExit = true;
            if (e == null)
                Globals.Forms.MainForm.Close();
        }

        /// <summary>
        /// Deletes the system and its elements; an open system is closed first.
        /// </summary>
        public static void RemoveSystem(string name, string guid)
        {
            if (Globals.Active.SelectedSystem != null && Globals.Active.SelectedSystem.ElementGuid == guid)
            {
                CloseSystem();
                if (Globals.Active.SelectedSystem != null)
                    return;
            }
            Utils.DeleteSystem(guid);
            Globals.Message.Log(Globals.MessageType.Info, _T("Removed") + ": " + name);
        }

        /// <summary>
        /// Imports a function or system exported from the toolbox (the dtoFunction JSON) into the
        /// platform database, and opens the system it belongs to when asked.
        /// </summary>
        public static void LoadJsonFile(string fileName, bool open)
        {
            dtoFunction function = new JsonEngine<dtoFunction>(new dtoFunction()).Load(File.ReadAllText(fileName));
            Utils.Save(function);
            Globals.Message.Log(Globals.MessageType.Info, _T("Imported") + ": " + function.Name);

            NTreeViewEx tree = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith("function")).FirstOrDefault();
            if (tree != null && function.Type != "system")
                TreeUtil.AddTreeNode(function, ref tree);

            string systemGuid = function.Type == "system" ? function.ElementGuid : function.SystemGuid;
            if (open && !string.IsNullOrEmpty(systemGuid))
                LoadSystem(systemGuid);
        }

        /// <summary>
        /// The tree icon of an element, as TreeUtil.GetTreeViewIndex gives it for a stored one.
        /// </summary>
        public static int GetTreeViewIndex(dtoElement element)
        {
            if (element is dtoVariable)
                return (int)Globals.Images.TreeviewImageIndex.Variable;
            if (element is dtoFunction)
            {
                switch ((element as dtoFunction).FunctionTypeType)
                {
                    case "function-mql": return (int)Globals.Images.TreeviewImageIndex.Mql;
                    case "function-platform": return (int)Globals.Images.TreeviewImageIndex.Function;
                    case "function-drawing": return (int)Globals.Images.TreeviewImageIndex.Drawing;
                }
            }
            if (element.Type != null && element.Type.ToLower() == "logic")
                return (int)Globals.Images.TreeviewImageIndex.Logic;
            return (int)Globals.Images.TreeviewImageIndex.iExpert;
        }

        private static string _T(string text)
        {
            return Globals.Text._T(text);
        }
    }
}
