/*
 * Builds and wires the main IDE window. The constructor copies bundled data, loads text and
 * images, licenses the UI library, then creates the status bar, docking panels, command bars and
 * toolbox trees, and stores each in Globals.Forms or Globals.Active for the rest of the program to
 * use. The command bars come from the Context and Command rows of the current culture in the
 * configuration store, and the contexts are created before the menu bar and toolbar that show
 * them. Any exception thrown during construction ends the application with an error dialog. When
 * the form is first shown, it refreshes the language button, updates the start counter and
 * compiler option, closes the splash screen and writes the start-up log.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

using Nevron.Collections;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using talvaRel;
using Nevron.UI;
using MindFusion.Diagramming.WinForms;
using talvaRel.BLL;
using talvaRel.BLL.Engines;
using talvaRel.Classes.Tree;
using talvaRel.Events;
using talvaRel.Model;
using talvaRel.Resources;
using talvaRel.UX.Controls;

namespace talvaRel.Main {

    public class DalsafenIDE : NForm {
        private IContainer components;
        /// <summary>
        /// Filled from Globals.Text before InitializeComponent runs, because InitializeComponent
        /// uses it as the form's Name and Text.
        /// </summary>
        private string m_ProductAndFolderName = "";
        private CultureInfo m_CultureInfo = CultureInfo.CurrentCulture;

        public DalsafenIDE() {

            //Create a new license object using your License Key
            Splash.ShowSplashScreen();
            // Runs first, so the data folder and DataDirectory are in place before any DAL below
            // opens a database.
            LoadExportFiles();
            Globals.Text.BuildLanguageTables();
            Globals.Images.Load();
            talvaRel.Resources.Images.ResourceManager.IgnoreCase = true;
            Nevron.NLicense license = new Nevron.NLicense("YOUR-NEVRON-LICENSE-KEY");
            Nevron.NLicenseManager.Instance.SetLicense(license);
            //Lock the license below making it impossible to modify it programmatically
            Nevron.NLicenseManager.Instance.LockLicense = true;
            m_ProductAndFolderName = Globals.Text.ProductAndFolderName;
            // Subscribed early, but it fires only if construction finishes and the form is
            // actually shown; the catch path closes the form instead.
            this.Shown += new System.EventHandler(DalsafenIDE_Shown);
            try {
            // InitializeComponent creates Globals.Forms.StatusBar, which the SendToBack call below
            // depends on.
            this.InitializeComponent();
            this.ResizeRedraw = false;
            // Docking is set up before the command bars. InitDockManager fills
            // Globals.Active.DocumentManager, which the Welcome object needs at the end of the
            // constructor.
            this.LoadDockingFramework();
            this.LoadCommandBars();
            Globals.Forms.StatusBar.SendToBack();
            Globals.Forms.MainForm = this;
            // These palette settings are applied after the command bar manager and dock manager
            // have copied NUIManager.Palette. Each copy takes the palette as it stood at that
            // moment.
            NUIManager.Palette.Scheme = ColorScheme.Office11;
            NUIManager.ApplyPalette(this);
            NUIManager.Palette.Border = Color.Blue;
            this.Font = Globals.Forms.MainFont;
            this.Size = new System.Drawing.Size(700, 500);
            // Size and StartPosition only matter once the window leaves the maximized state.
            this.WindowState = FormWindowState.Maximized;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(EventsTree.DalsafenIDE_Exit);
            this.Text = _T("Welcome");
            Globals.Forms.PinWindows(true);
                Globals.Forms.ZoomControl = new ZoomControl(Globals.Forms.DefaultZoomFactor);

                // Tree loading needs the toolbox trees that LoadPanels builds through
                // FormFactory.BuildToolbox. Because it sits inside the try, a database failure
                // here also aborts start-up.
                LoadTreeViews();
            }
            catch (Exception ex) {
                string strMsg = string.Empty;
                string caption = _T("Start up Error");
                // The dialog joins the translated heading, the exception message and the stack
                // trace into one text.
                strMsg = _T("DALSAFEN encountered the following problem during system start up") + ":\n" + ex.Message;
                MessageBox.Show(strMsg + ex.StackTrace + "\n\nPlease contact priteTo support at support@helpdesk.example or visit www.helpdesk.example for help.", caption);
                Globals.Flags.ConfirmClose = false;
                // Application.Exit comes first, and then this form is closed. The return skips
                // creating the Welcome object, so that object exists only after a successful
                // start.
                Application.Exit();
                this.Close();
                return;
            }
            // Reached only when the whole try block succeeded. It depends on
            // Globals.Active.DocumentManager, which InitDockManager assigned.
            Globals.Forms.Welcome = new cWelcome(Globals.Active.DocumentManager, false);
        }

        #region Data Dir, Tree Views, Tools

        /// <summary>
        /// Holds the data directory as it was before DataDirectory is pointed at the database
        /// folder. It is empty if the copy step throws first.
        /// </summary>
        private string m_datadirSave = "";
        /// <summary>
        /// Collects start-up messages, one line per entry. It is handed to Globals.Message.Log
        /// once, in DalsafenIDE_Shown, after the splash screen closes.
        /// </summary>
        private string m_log = "";
        /// <summary>
        /// Copies the bundled Export folder into Globals.Folder.Base, then points DataDirectory at
        /// the database folder. A failure is shown to the user and recorded in m_log, which is
        /// written out only in DalsafenIDE_Shown. SetTools runs even when the copy fails.
        /// </summary>
        private void LoadExportFiles() {
            try {
                string source = System.IO.Path.Combine(talvaRel.BLL.Utils.GetDataDirectory(), "Export");
                string dest = Globals.Folder.Base;
                m_log += "Copy All:" + source + " -> " + dest + Environment.NewLine;
                talvaRel.BLL.Utils.Copy(source, dest);
                m_datadirSave = talvaRel.BLL.Utils.GetDataDirectory();
                // Sets the AppDomain DataDirectory value. Connection strings that use the
                // DataDirectory placeholder resolve to the database folder from here on.
                AppDomain.CurrentDomain.SetData("DataDirectory", Globals.Folder.DatabaseFolder);
                m_log += "DataDirectory:" + Globals.Folder.DatabaseFolder + Environment.NewLine;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
                m_log += "ex:" + ex.Message + Environment.NewLine;
            }
            SetTools();
        }
        /// <summary>
        /// Each branch opens its own DAL. The branches run one after the other on the calling
        /// thread. Any failure reaches the constructor's catch, which turns it into the start-up
        /// error dialog.
        /// </summary>
        private void LoadTreeViews() {
            Array.ForEach(new Action[] { () => {
                using (PlatformDAL<Element> dal = new PlatformDAL<Element>()) {
                    // If no toolbox tree has a Tag ending in "function", treeFunctions is null and
                    // is still passed by ref to AddTreeNode.
                    NTreeViewEx treeFunctions = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith("function")).FirstOrDefault();
                    // ToList reads all matching rows into memory while the DAL is open, and only
                    // then does tree work start. Only function elements from the two fixed author
                    // values are added.
                    foreach (Element element in dal.Table.Where(e => e.Type == "function" && (e.Author == "MetaQuotes" ||
                                                                                       e.Author == "priteTo")).ToList()) {
                        TreeUtil.AddTreeNode(element, ref treeFunctions, null);
                    }
                }
            }, () => {
                using (PlatformDAL<Element> dal = new PlatformDAL<Element>()) {
                    // Favorites rows can be of any element type. Each row picks its target tree by
                    // matching the end of the tree Tag to the element Type; for example, a row of
                    // Type "function" goes to the tree whose Tag ends with "function".
                    foreach (var element in dal.Table.Where(e => e.SystemName == "Favorites").ToList()) {
                        NTreeViewEx sourceTree = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(element.Type)).FirstOrDefault();
                        TreeUtil.AddTreeNode(element.Name, element.ElementGuid, element.DisplayInfoes, ref sourceTree, null);
                    }
                }
            } }, a => a());
        }
        #endregion
        #region Events
        /// <summary>
        /// Short-hand for the global translation lookup, so that UI strings can be written in
        /// English and shown in the active language.
        /// </summary>
        private string _T(string text) {
            return Globals.Text._T(text);
        }

        private void DalsafenIDE_Shown(object sender, EventArgs e) {
            // Looks up the command with ID 110. It is used only if it is a CommandContext tagged
            // "button-language", which InitContexts builds from a button row with that Tag.
            var context = Globals.Forms.CommandBarsManager.Contexts.ContextFromID(110) as CommandContext;
            if (context != null && context.Properties.Tag != null && context.Properties.Tag.ToString() == "button-language") {
                using (ConfigDAL<talvaRel.Model.Language> dal = new ConfigDAL<talvaRel.Model.Language>()) {
                    // Finds the Language row whose Lang equals the active culture. If there is
                    // none, the button keeps the flag that InitContexts chose from the culture.
                    var c = dal.Table.Where(o => o.Lang == Globals.Active.Culture).FirstOrDefault();
                    if (c != null) {
                        context.Properties.Text = c.Name;
                        context.Properties.ImageIndex = (new talvaRel.BLL.Language()).GetIndex(c.Name);
                        // UpdateText is needed so the command bar redraws with the new text and
                        // image.
                        context.UpdateText();
                    }
                }
            }
            // Start-up tasks run while the splash screen is still up, and the log is written only
            // after it closes, so the log includes anything that LoadExportFiles recorded.
            StartUpTasks();
            Splash.CloseForm();
            Globals.Message.Log(m_log);
        }
        #endregion
        #region LocalMethods
        
        
       
        /// <summary>
        /// Writes one JSON file per non-user function and one per "dalsafen" variable that is not a
        /// parameter. Files are named after the element, so two elements with the same Name
        /// overwrite each other's file.
        /// </summary>
        private void BuildJsonFiles() {
            // Output goes to a fixed absolute folder with "functions" and "variables" subfolders,
            // no matter where the program is installed.
            string dir = @"C:\Dev\local\sample-code\v7\trunk\talvaRel\bin\Debug\data\scripts\platform";
            using (PlatformDAL<Function> dal = new PlatformDAL<Function>()) {
                // The Author comparison uses ToLower, so "User" and "USER" are also excluded. A
                // null Author would throw here.
                foreach(Function p in dal.Table.Where(f => f.Author.ToLower() != "user")) {
                    dtoFunction jf = new dtoFunction(p, p.ElementGuid);
                    foreach (dtoVariable parameter in jf.Parameters) {
                        // Each dto parameter takes the ElementGuid of the source parameter with
                        // the same Name. The first match wins when names repeat.
                        parameter.ElementGuid = p.Parameters.FirstOrDefault(i => i.Name == parameter.Name).ElementGuid;
                    }
                    JsonEngine<dtoFunction> jfJson = new JsonEngine<dtoFunction>(jf);
                    jfJson.Save(System.IO.Path.Combine(dir, "functions", p.Name + ".json"));
                }
            }

            using (PlatformDAL<Variable> dal = new PlatformDAL<Variable>()) {
                // Only variables whose author, compared in lower case, is the fixed value and
                // whose VarType is not "parameter" are exported; parameters are written inside
                // their function's file.
                foreach (Variable p in dal.Table.Where(v => v.Author.ToLower() == "dalsafen" && 
                                            v.VarType.ToLower() != "parameter"))
                {
                    JsonEngine<dtoVariable> jfJson = new JsonEngine<dtoVariable>(new dtoVariable(p, p.ElementGuid));
                    jfJson.Save(System.IO.Path.Combine(dir, "variables", p.Name + ".json"));
                }
            }
        }

        /// <summary>
        /// Fills the Compiler and Include Folder options from the bundled tools folder. An option
        /// that already holds an existing path is kept. Each found value is passed to SetValue with
        /// true as its third argument.
        /// </summary>
        private void SetTools() {
            try {
                Options opt = new Options();
                string cTemp = "";
                // Directory.GetFiles returns full paths and throws if the tools folder is missing.
                // In that case the catch logs the error and the include-folder step is skipped
                // too.
                string[] files = Directory.GetFiles(Path.Combine(Globals.Folder.Base, "tools"), "mql.exe");
                if (files != null && files.Count() > 0) {
                    cTemp = files[0];
                }
                // cTemp stays empty when no match is found, and File.Exists on an empty string
                // returns false, so nothing is set.
                if (File.Exists(cTemp)) {
                    string cCompilerProgram = opt.GetValue("Compiler");
                    if (string.IsNullOrEmpty(cCompilerProgram) || !System.IO.File.Exists(cCompilerProgram)) {
                        opt.SetValue("Compiler", cTemp, true);
                    }
                }
                // The include folder is accepted only if it holds at least one .mqh file.
                cTemp = System.IO.Path.Combine(Globals.Folder.Base, "tools\\mql4\\include");
                if (System.IO.Directory.Exists(cTemp)) {
                    files = System.IO.Directory.GetFiles(cTemp, "*.mqh");
                    if (files != null && files.Count() > 0) {
                        string cIncludeFolder = opt.GetValue("Include Folder");
                        if (string.IsNullOrEmpty(cIncludeFolder) || !System.IO.Directory.Exists(cIncludeFolder)) {
                            opt.SetValue("Include Folder", cTemp, true);
                        }
                    }
                }
            }
            catch (Exception ex) {
                Globals.Message.Log(ex);
            }
        }
        /// <summary>
        /// Keeps a start counter in the options store. The first run with no NumStarts row creates
        /// it and also adjusts the compiler name. Any failure, such as a non-numeric NumStarts
        /// value, is logged, and start-up continues.
        /// </summary>
        private void StartUpTasks() {
            try {
                // The registry first-run flag is set once. After that, the else branch reads the
                // count but does not use it.
                if (talvaRel.BLL.vRegistry.IsFirst()) {
                    talvaRel.BLL.vRegistry.SetFirst();
                }
                else {
                    string n = talvaRel.BLL.vRegistry.GetCount();
                }
                talvaRel.BLL.Options opt = new talvaRel.BLL.Options();
                dtoOption dO = opt.Get("NumStarts");
                if (dO != null) {
                    int n = System.Convert.ToInt32(dO.Value);
                    // Increments the stored count. For example, a Value of "4" becomes "5" and is
                    // saved with false as the third argument.
                    opt.SetValue("NumStarts", (++n).ToString(), false);
                }
                else {
                    // Created with Value "0", so the first start stores 0 and the second stores 1.
                    // DisplayOrder -1 and Category "system" set it apart from the user options.
                    dO = new dtoOption() {
                        Name = "NumStarts"
                        ,
                        DisplayOrder = -1
                        ,
                        Value = "0"
                        ,
                        Category = "system"
                        ,
                        DisplayName = "Starts"
                        ,
                        Lang = "en"
                        ,
                        DataType = "string"
                    };
                    opt.Save(dO);
                    // Runs only when the NumStarts row is first created. On a 64-bit OS the
                    // compiler path is rewritten, for example "...\tools\mql.exe" becomes
                    // "...\tools\mql64.exe"; a path without "mql.exe" is left as it is.
                    if (System.Environment.Is64BitOperatingSystem) {
                        dO = opt.Get("Compiler");
                        if (dO != null) {
                            dO.Value = dO.Value.Replace("mql.exe", "mql64.exe");
                            opt.Save(dO);
                        }
                    }
                }
            }
            catch (Exception ex) {
                Globals.Message.Log(ex);
            }
        }
        #endregion
        #region Plug-ins
        private void LoadPlugIns() {
        }
        #endregion

        #region Local Methods
        /// <summary>
        /// Besides the designer components, it disposes the global command bar manager and dock
        /// manager that this form created. Other code must not use them after the main form is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                
                Globals.Forms.CommandBarsManager.Dispose();
                Globals.Forms.DockManager.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Order matters. The manager must exist before contexts are added, and the contexts must
        /// exist before the menu bar and toolbar are Reset.
        /// </summary>
        internal void LoadCommandBars()
        {
            this.InitCommandBarsManager();
            this.InitContexts();
            this.InitMainMenu();
            this.InitStandardCommandBar();
        }

        internal void InitCommandBarsManager()
        {
            Globals.Forms.CommandBarsManager = new NCommandBarsManager(this);
            // Palette.Copy takes the shared palette's values as they are at this call.
            Globals.Forms.CommandBarsManager.Contexts.UniqueIDOnly = false;

            Globals.Forms.CommandBarsManager.Palette.Copy(NUIManager.Palette);
        }

        /// <summary>
        /// Casts every element to NCommand, so the list must contain only NCommand objects or an
        /// InvalidCastException is thrown.
        /// </summary>
        internal void SetFadeImageAndImageShadow(ArrayList commands, bool fade, bool shadow)
        {
            int count = commands.Count;

            for (int i = 0; i < count; i++)
            {
                NCommand command = (NCommand)commands[i];
                command.Properties.FadeImage = fade;
                command.Properties.ImageShadow = shadow;
            }
        }

        /// <summary>
        /// Walks the context tree depth first. Each child is updated and then its own children; the
        /// parent itself is not changed.
        /// </summary>
        internal void SetFadeImageAndImageShadow(NCommandContext parent, bool fade, bool shadow)
        {
            int count = parent.Contexts.Count;
            for (int i = 0; i < count; i++)
            {
                NCommandContext context = parent.Contexts[i];
                context.Properties.FadeImage = fade;
                context.Properties.ImageShadow = shadow;

                this.SetFadeImageAndImageShadow(context, fade, shadow);
            }
        }

        /// <summary>
        /// Builds the UI contexts. First come the grouped menu items from Context rows of the
        /// active culture, each group becoming a parent menu context. Then come the buttons and
        /// drop-downs from Command rows, which fall back to English. Errors are logged rather than
        /// aborting start-up, so some menus may be missing.
        /// </summary>
        private void InitContexts() {
            try {
                NCommandContext context;
                // get context groups
                IEnumerable<Context> ctx2;
                using (ConfigDAL<Context> dal = new ConfigDAL<Context>()) {
                    ctx2 = dal.Table.Where(i => i.Lang == Globals.Active.Culture).ToList();
                    // Keeps one row per GroupName and orders the groups by that row's RangeId. For
                    // example, if "Edit" rows start with RangeId 2 and "File" rows with RangeId 1,
                    // File is built first.
                    foreach (string group in ctx2.GroupBy(c => c.GroupName).Select(g => g.First())
                                .OrderBy(c => c.RangeId).Select(c => c.GroupName) ) {
                        // The "admin" group is skipped in any letter case.
                        if (group.ToLower() == "admin") {
                            continue;
                        }
                        
                        List<Context> contextsInGroup = ctx2.Where(c => c.GroupName.Equals(group))
                                                        .OrderBy(c => c.DisplayOrder).ToList();

                        foreach (Context c in contextsInGroup) {
                            string cmd = c.Name;
                            int? i = c.DisplayOrder;
                            // A null DisplayOrder compares as false, so rows with null or
                            // non-positive DisplayOrder are not shown. For example, 3 is shown,
                            // while 0, -1 and null are not.
                            if (i > 0) {
                                ImageList m_ContextImageList = new ImageList();
                                // The image resource is looked up by file name without extension,
                                // for example "save.ico" is looked up as "save", and cast to Icon.
                                m_ContextImageList.Images.Add(((Icon)Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(c.Image))).ToBitmap());
                                context = NCommandContext.CreateContext(c.Name, c.Id, m_ContextImageList, 0,
                                    Convert.ToInt32(c.RangeId), null, Convert.ToBoolean(c.BeginGroup));
                                context.Properties.Tag = c.Tag;
                                Globals.Forms.CommandBarsManager.Contexts.Add(context);
                                // The handler is attached through ContextFromID. With UniqueIDOnly
                                // false this finds the first context that has that ID.
                                Globals.Forms.CommandBarsManager.Contexts.ContextFromID(c.Id).Executed += new CommandContextEventHandler(EventsTree.MainIDE_Executed);
                            }
                        }

                        // create a context for the group, and add the context to the group
                        context = NCommandContext.CreateContext(group, -1, null, -1, 0, null, false);
                        context.Properties.Tag = group;
                        foreach (Context c in contextsInGroup) {
                            int? i = c.DisplayOrder;
                            if (i > 0) {
                                context.Contexts.Add(Globals.Forms.CommandBarsManager.Contexts.ContextFromID(c.Id));
                            }
                        }
                        // A group with no shown children is left out, so no empty menu appears.
                        if (context.Contexts.Count > 0) {
                            Globals.Forms.CommandBarsManager.Contexts.Add(context);
                        }
                    }
                }
                string lang = Globals.Active.Culture;
                using (ConfigDAL<Command> dal = new ConfigDAL<Command>()) {
                    // If the active culture has no Command rows, English rows are used. The
                    // Context rows above have no such fallback.
                    int n = dal.Table.Where(i => i.Lang == Globals.Active.Culture).ToList().Count();
                    if (n == 0) {
                        lang = "en";
                    }
                    foreach (Command c in dal.Table.Where(i => i.Lang == lang).ToList()) {
                        int? i = c.DisplayOrder;
                        if (i > 0) {
                            string fg = c.Name;

                            if (c.Type == "button") {

                                ImageList m_ContextImageList = new ImageList();
                                m_ContextImageList.Images.Add(((Icon)Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(c.Image))).ToBitmap());

                                CommandContext command = new CommandContext();
                                command.Properties.Text = c.Name;
                                command.Properties.ID = c.Id;
                                command.Properties.ImageList = m_ContextImageList;
                                command.Properties.ImageIndex = 0;
                                // Every button gets RangeID 1, the standard toolbar's
                                // DefaultRangeID, and starts a new group there.
                                command.RangeID = 1;
                                command.Properties.BeginGroup = true;
                                command.Properties.Designable = true;
                                command.Properties.Tag = c.Tag;
                                command.Properties.Style = CommandStyle.ImageAndText;
                                command.Properties.TooltipHeading = true;
                                command.Properties.TooltipImage = true;
                                command.Properties.TooltipText = c.ToolTip;

                                // A command row with a null Tag makes this throw. The language
                                // button shows the flag chosen by culture; DalsafenIDE_Shown later
                                // replaces its text and image from the Language table.
                                if (command.Properties.Tag.ToString() == "button-language") {
                                    // The flag image list replaces the single-icon list built
                                    // above, and ImageIndex selects the flag for the active
                                    // culture.
                                    command.Properties.ImageList = Globals.Images.FlagImageList;
                                    Options opt = new Options();
                                    command.Properties.ImageIndex = (new talvaRel.BLL.Language()).GetIndexByCulture(Globals.Active.Culture);
                                }
                                Globals.Forms.CommandBarsManager.Contexts.Add(command);
                                Globals.Forms.CommandBarsManager.Contexts.ContextFromID(c.Id).Executed += new CommandContextEventHandler(EventsTree.MainIDE_Executed);
                            }
                            else if (c.Type == "pulldown") {
                                NComboBoxCommandContext dropdown = new NComboBoxCommandContext();
                                dropdown.Properties.Tag = c.Tag;
                                dropdown.Properties.ID = c.Id;
                                dropdown.ListProperties.ColumnOnLeft = false;
                                dropdown.ListProperties.ItemHeight = 15;
                                dropdown.ComboBox.DropDownWidth = 160;
                                dropdown.Properties.Text = c.Name;
                                // Drop-downs also use range 1, so they sit on the standard toolbar
                                // next to the buttons.
                                dropdown.RangeID = 1;
                                if (!string.IsNullOrWhiteSpace(c.Items)) {
                                    // Items is a pipe-separated list, so "A|B|C" gives three
                                    // entries in that order. Empty parts between pipes become
                                    // empty entries.
                                    foreach (string cn in c.Items.Split('|')) {
                                        dropdown.Items.Add(cn);
                                    }
                                }
                                dropdown.ComboBox.SelectedIndex = 0;
                                Globals.Forms.CommandBarsManager.Contexts.Add(dropdown);
                                // Unlike buttons, the handler is attached to the object directly
                                // rather than looked up by ID.
                                dropdown.Executed += new CommandContextEventHandler(EventsTree.MainIDE_Executed);
                            }
                        }
                    }
                }

            }
            catch (Exception ex) {
                Globals.Message.Log(ex);
            }
        }

        /// <summary>
        /// The menu bar uses range 0, matching the group contexts, and cannot be renamed or hidden.
        /// Reset(false) runs after all contexts are added.
        /// </summary>
        internal void InitMainMenu()
        {
            NMenuBar mainMenu = new NMenuBar();
            mainMenu.Text = _T("Menu Bar");
            mainMenu.AllowRename = false;
            mainMenu.AllowHide = false;
            mainMenu.DefaultRangeID = 0;
            Globals.Forms.CommandBarsManager.Toolbars.Add(mainMenu);

            mainMenu.Reset(false);
        }

        /// <summary>
        /// The standard toolbar uses range 1, the range given to every button and drop-down in
        /// InitContexts.
        /// </summary>
        internal void InitStandardCommandBar()
        {
            NDockingToolbar standardToolBar = new NDockingToolbar(Globals.Forms.CommandBarsManager);
            standardToolBar.DefaultRangeID = 1;
            standardToolBar.Text = _T("Standard");
            Globals.Forms.CommandBarsManager.Toolbars.Add(standardToolBar);

            standardToolBar.Reset(false);
        }
        #endregion
        #region Docking Framework
        /// <summary>
        /// Exceptions are logged here instead of reaching the constructor's catch. If a panel
        /// fails, start-up continues with the panels that were created.
        /// </summary>
        internal void LoadDockingFramework() {
        
            try {
                this.InitDockManager();
                this.LoadPanels();
            }
            catch (Exception ex) {
                Globals.Message.Log(ex);
            }

        }

        internal void InitDockManager() {

            // The dock manager is hosted by this form. Its DocumentManager becomes
            // Globals.Active.DocumentManager, and the document events are routed to EventsDrawing.
            Globals.Forms.DockManager = new NDockManager();
            Globals.Forms.DockManager.Palette.Copy(NUIManager.Palette);


            Globals.Forms.DockManager.Form = this;

            Globals.Forms.DockManager.DocumentStyle.ImageList = Globals.Images.AllIcons;
            Globals.Forms.DockManager.ImageList = Globals.Images.AllIcons;

            // Only palette changes raised by the dock manager's palette are handled.
            // Palette_PaletteChanged passes them on to the command bars and the form.
            Globals.Forms.DockManager.Palette.PaletteChanged +=
             new PaletteChangeEventHandler(this.Palette_PaletteChanged);

            Globals.Active.DocumentManager = Globals.Forms.DockManager.DocumentManager;

            Globals.Active.DocumentManager.DocumentClosing += new DocumentCancelEventHandler(EventsDrawing.DocumentManager_DocumentClosing);
            Globals.Active.DocumentManager.DocumentClosed += new DocumentEventHandler(EventsDrawing.DocumentManager_DocumentClosed);
            Globals.Active.DocumentManager.ActiveDocumentChanged += new DocumentEventHandler(EventsDrawing.DocumentManager_ActiveDocumentChanged);
        }

        internal void LoadPanels() {

            INDockZone rootZone;
            INDockZone containerZone;

            INDockZone FZone;
            rootZone = Globals.Forms.DockManager.RootContainer.RootZone;
            // The Output and task-list panels dock against the document view host, so they stay
            // below the documents. The toolbox and properties panels dock against the root zone,
            // at the window edges.
            containerZone = Globals.Forms.DockManager.DocumentManager.DocumentViewHost;

            Globals.Forms.PanelOutputOutput = new NDockingPanel();
            Globals.Forms.PanelOutputOutput.Text = Globals.Text._T("Output");
            Globals.Forms.PanelOutputOutput.Controls.Add(FormFactory.GetOutputWindow());
            Globals.Forms.PanelOutputOutput.TabInfo.ImageIndex = 70;
            Globals.Forms.PanelOutputOutput.PerformDock(containerZone, DockStyle.Bottom);
            // The zone that the Output panel creates is reused. The task list docks into it with
            // Fill and shares its space, with a preferred size of 200 by 75.
            FZone = Globals.Forms.PanelOutputOutput.ParentZone;
            FZone.SizeInfo.PrefferedSize = new Size(200, 75);

            Globals.Forms.PanelOutputTaskList = new NDockingPanel();
            Globals.Forms.PanelOutputTaskList.Text = _T("Errors and Warnings");
            Globals.Forms.PanelOutputTaskList.Controls.Add(FormFactory.GetTaskList());
            Globals.Forms.PanelOutputTaskList.TabInfo.ImageIndex = 30;
            Globals.Forms.PanelOutputTaskList.PerformDock(FZone, DockStyle.Fill);

            Globals.Forms.PanelToolBox = new NDockingPanel();
            Globals.Forms.PanelToolBox.Text = _T("ToolBox");
            NNavigationPane toolBox = FormFactory.BuildToolbox();
            Globals.Forms.PanelToolBox.Controls.Add(toolBox);
            Globals.Forms.PanelToolBox.PerformDock(rootZone, DockStyle.Left);
            FZone = Globals.Forms.PanelToolBox.ParentZone;
            Globals.Forms.PanelToolBox.PerformDock(rootZone, DockStyle.Left);

            Globals.Forms.PanelProperties = new NDockingPanel();
            Globals.Forms.PanelProperties.Text = _T("System Properties");
            Globals.Forms.PanelProperties.BorderStyle = BorderStyle.None;
            Globals.Forms.PanelProperties.PerformDock(rootZone, DockStyle.Right);
            Globals.Forms.PanelProperties.Closed += new PanelEventHandler(EventsTree.PanelProperties_Closed);
            // PPropertyGrid is read from Globals.Forms and must already exist when this runs.
            Globals.Forms.PPropertyGrid.Dock = DockStyle.Fill;
            Globals.Forms.PanelProperties.Controls.Add(Globals.Forms.PPropertyGrid);
        }
        #endregion
        /// <summary>
        /// BeginUpdate and EndUpdate batch the command bar changes. Fading and image shadows are
        /// turned on only for the Office12 scheme and off for any other scheme.
        /// </summary>
        private void Palette_PaletteChanged(NPalette Palette, PaletteChangeEventArgs e)
        {
            
            Globals.Forms.CommandBarsManager.BeginUpdate();
            bool fade = Palette.Scheme == ColorScheme.Office12;
            this.SetFadeImageAndImageShadow(Globals.Forms.CommandBarsManager.CommandManager.GetAllCommands(false), fade, fade);
            NUIManager.ApplyPalette(this, Palette);
            Globals.Forms.CommandBarsManager.Palette.Copy(Palette);
            Globals.Forms.CommandBarsManager.EndUpdate(true);
        }
        /// <summary>
        /// Creates the status bar with three panels and stores the bar and each panel in
        /// Globals.Forms. Each panel is a third of the 810-pixel bar, 270 each. The middle panel
        /// holds a hidden waiting bar and the left one stretches. The form's Name and Text come
        /// from m_ProductAndFolderName, so the constructor must fill that field first.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager idePkgResources = new System.ComponentModel.ComponentResourceManager(typeof(DalsafenIDE));
            Globals.Forms.StatusBar = new NStatusBar();
            Globals.Forms.StatusBar.Font = Globals.Forms.StatusBarFont;
            Globals.Forms.StatusBarPanelLeft = new NStatusBarPanel();
            Globals.Forms.StatusBarPanelMiddle = new NStatusBarPanel();
            Globals.Forms.StatusBarPanelRight = new NStatusBarPanel();
            ((System.ComponentModel.ISupportInitialize)(Globals.Forms.StatusBarPanelRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(Globals.Forms.StatusBarPanelRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(Globals.Forms.StatusBarPanelRight)).BeginInit();
            this.SuspendLayout();
            // 
            // StatusBar
            // 
            Globals.Forms.StatusBar.Location = new System.Drawing.Point(0, 507);
            Globals.Forms.StatusBar.Name = "nStatusBar1";
            Globals.Forms.StatusBar.Panels.AddRange(new NStatusBarPanel[] {
            Globals.Forms.StatusBarPanelLeft,
            Globals.Forms.StatusBarPanelMiddle,
            Globals.Forms.StatusBarPanelRight});
            Globals.Forms.StatusBar.Separators = false;
            Globals.Forms.StatusBar.ShowPanels = true;
            Globals.Forms.StatusBar.Size = new System.Drawing.Size(810, 20);
            Globals.Forms.StatusBar.TabIndex = 2;
            Globals.Forms.StatusBar.Text = "nStatusBar1";
            Globals.Forms.StatusBar.PanelClick += new StatusBarPanelClickEventHandler(EventsTree.StatusBar_PanelClick);
            // 
            // statusBarPanelLeft
            // 
            Globals.Forms.StatusBarPanelLeft.AutoSize = StatusBarPanelAutoSize.Spring;
            Globals.Forms.StatusBarPanelLeft.Name = "nStatusBarPanel1";
            Globals.Forms.StatusBarPanelLeft.Text = "Ready";
            Globals.Forms.StatusBarPanelLeft.Width = Globals.Forms.StatusBar.Size.Width / 3;
            Globals.Forms.StatusBarPanelLeft.MinWidth = 100;
            Globals.Forms.StatusBarPanelLeft.Alignment = HorizontalAlignment.Left;
            // 
            // statusBarPanelMiddle
            // 
            Globals.Forms.StatusBarPanelMiddle.Name = "nStatusBarPanel2";
            Globals.Forms.StatusBarPanelMiddle.Width = 30;
            Globals.Forms.WaitingBar = new NWaitingBar();
            Globals.Forms.StatusBarPanelMiddle.Control = Globals.Forms.WaitingBar;

            Globals.Forms.StatusBarPanelMiddle.Width = Globals.Forms.StatusBar.Size.Width / 3;
            Globals.Forms.StatusBarPanelMiddle.Alignment = HorizontalAlignment.Center;
            // 
            // waitingBar
            // 
            Globals.Forms.WaitingBar.Visible = false;
            // 
            // statusBarPanelRight
            // 
            Globals.Forms.StatusBarPanelRight.Name = "nStatusBarPanel3";
            Globals.Forms.StatusBarPanelRight.Width = Globals.Forms.StatusBar.Size.Width / 3;
            Globals.Forms.StatusBarPanelRight.MinWidth = 100;
            Globals.Forms.StatusBarPanelRight.Alignment = HorizontalAlignment.Right;
            // 
            // DalsafenIDE
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(810, 527);
            this.Controls.Add(Globals.Forms.StatusBar);
            this.Icon = ((System.Drawing.Icon)(idePkgResources.GetObject("$this.Icon")));
            this.Name = m_ProductAndFolderName;
            this.Text = m_ProductAndFolderName;
            ((System.ComponentModel.ISupportInitialize)(Globals.Forms.StatusBarPanelLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(Globals.Forms.StatusBarPanelMiddle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(Globals.Forms.StatusBarPanelRight)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
