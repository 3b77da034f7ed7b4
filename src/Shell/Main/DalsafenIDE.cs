/*
 * Builds and runs the main window of the shell. The constructor validates the installation through
 * the shell service and prepares the platform: SQL files, language tables, images and the Nevron
 * license. It then creates the status bar, the docking framework with its output, task list,
 * toolbox and properties panels, and the command bars, which are filled from context and command
 * records supplied by the platform service. Most created controls and managers are stored in
 * shared Globals.Forms and Globals.Active fields, which is how other code reaches them. Order
 * matters: the dock manager must exist before the welcome control receives its DocumentManager,
 * and the command bars manager must exist before contexts are added. When the form is first shown,
 * a failed validation brings up an offer dialog and closes the form; otherwise the language button
 * is refreshed and the platform's start-up tasks run.
 */
using PlatformInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using Shell.Classes.Tree;
using UxDto;
using Shell.Resources;
using UI.Forms;
using ShellInterface;

namespace Shell.Main
{
    /// <summary>
    /// Main form. The constructor does all of the setup, and any exception inside its try block
    /// ends the application.
    /// </summary>
    public class DalsafenIDE : NForm
    {
        private PlatformInterface.IPlatformService m_platformService;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Read from the platform service before InitializeComponent runs, because
        /// InitializeComponent uses it as the form's Name and initial Text.
        /// </summary>
        private string m_ProductAndFolderName = "";
        private System.Globalization.CultureInfo m_CultureInfo = System.Globalization.CultureInfo.CurrentCulture;
        /// <summary>
        /// Filled by the shell service's Validate call in the constructor. False makes the Shown
        /// handler show an offer and close the form.
        /// </summary>
        private bool m_ok = false;
        /// <summary>
        /// Written to the message log once the form has been shown.
        /// </summary>
        private string m_log = "";

        public DalsafenIDE(PlatformInterface.IPlatformService platformService)
        {
            m_platformService = platformService;
            // Publishing the service in Globals first lets the helpers called below reach it
            // through Globals.Active.PlatformService.
            Globals.Active.PlatformService = platformService;
            // m_ok is passed by reference, so Validate decides its value for the whole lifetime of
            // the form.
            GetShellService().Validate(ref m_ok, platformService.GetPlatform());

            Shell.Classes.Utilities.RunSqlFiles();

            m_platformService.BuildLanguageTables();

            Globals.Images.Load();

            // Makes resource lookups ignore letter case, which matters for the icon names derived
            // from file names in InitContexts.
            Shell.Resources.Images.ResourceManager.IgnoreCase = true;

            // The license is set and locked on the shared license manager before any Nevron
            // control is created in InitializeComponent.
            Nevron.NLicense license = new Nevron.NLicense("NEVRON-LICENSE-KEY");
            Nevron.NLicenseManager.Instance.SetLicense(license);
            Nevron.NLicenseManager.Instance.LockLicense = true;

            m_ProductAndFolderName = Globals.Active.PlatformService.GetProductAndFolderName();
            this.Shown += DalsafenIDE_Shown;

            try
            {


                InitializeComponent();

                ResizeRedraw = false;
                // The docking framework is loaded before the command bars. Both fill globals that
                // later steps, including the welcome control, depend on.
                LoadDockingFramework();
                LoadCommandBars();
                Globals.Forms.StatusBar.SendToBack();
                Globals.Forms.MainForm = this;

                NUIManager.Palette.Scheme = ColorScheme.NightClouds;
                NUIManager.ApplyPalette((Control)this);
                NUIManager.Palette.Border = Color.Blue;
                Font = Globals.Forms.MainFont;
                // Replaces the 810 by 527 client size set in InitializeComponent, so the form
                // opens 700 by 500 pixels and centered.
                Size = new Size(700, 500);                
                StartPosition = FormStartPosition.CenterScreen;
                this.FormClosing += Shell.Events.EventsTree.DalsafenIDE_Exit;
                // Replaces the Text that InitializeComponent took from the product and folder
                // name.
                Text = m_platformService.GetProductNameForWindowFrame();
                Globals.Forms.PinWindows(true);
                Globals.Forms.ZoomControl = new ZoomControl(Globals.Forms.DefaultZoomFactor);
                LoadTreeViews();
            }
            catch (System.Exception exception)
            {
                // The setup failure is shown with its message and stack trace. ConfirmClose is
                // cleared before Exit and Close so the closing handler sees it. The return skips
                // creating the welcome control.
                string q = string.Empty;
                string t = _T("Start up Error");
                q = _T("DALSAFEN encountered the following problem during system start up") + ":\n" + exception.Message;
                q += exception.StackTrace;
                q += "\n\nPlease contact priteTo support at support@priteTo.com or visit www.priteTo.com for help.";
                MessageBox.Show(q, t);
                Globals.Flags.ConfirmClose = false;
                System.Windows.Forms.Application.Exit();
                Close();
                return;
            }

            // Created last, once InitDockManager has set Globals.Active.DocumentManager, which is
            // passed in here.
            Globals.Forms.Welcome = new UI.Controls.cWelcome(GetShellService(), Globals.Active.PlatformService, Globals.Active.DocumentManager, false);
        }

        /// <summary>
        /// Returns the shell service held in Globals.Active. This form never assigns it, so it must
        /// be set before the constructor calls Validate through it.
        /// </summary>
        public IShellService GetShellService()
        {
            return Globals.Active.ShellService;
        }

        /// <summary>
        /// Fills the toolbox tree views from the platform's function and favorite records.
        /// </summary>
        private void LoadTreeViews()
        {
            List<uxDtoFunction> list = m_platformService.GetTreeviewFunctions();

            // Array.ForEach runs the two actions in order on the calling thread. Both share the
            // function list fetched once above.
            Array.ForEach(new Action[] { () =>
            {
                // Every function record goes into the first toolbox tree whose Tag ends with
                // "function".
                NTreeViewEx treeView = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith("function")).FirstOrDefault();
                foreach (uxDtoElement item in list)
                {
                    TreeUtil.AddTreeNode(item, ref treeView);
                }
            },

            () =>
            {
                List<uxDtoElement> favorites = m_platformService.GetTreeviewFavorites();
                // Favorites from the platform are joined by function records whose SystemName is
                // "Favorites". Those records are therefore also added to the function tree by the
                // first action.
                favorites.AddRange(list.Where(e => e.SystemName == "Favorites").ToList());
                foreach (var element in favorites)
                {
                    // Each favorite goes to the first toolbox tree whose Tag ends with that
                    // element's Type. For example, Type "function" lands in the same tree as the
                    // first action. FirstOrDefault gives null when no tree matches.
                    NTreeViewEx treeView = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(element.Type)).FirstOrDefault();
                    TreeUtil.AddTreeNode(element, ref treeView);
                }
            }
         }, a => a());
        }

        /// <summary>
        /// Looks up text through Globals.Text._T. This form uses it for its captions.
        /// </summary>
        private string _T(string text)
        {
            return Globals.Text._T(text);
        }

        /// <summary>
        /// Runs once the form is first displayed, after the constructor finished.
        /// </summary>
        private void DalsafenIDE_Shown(object sender, EventArgs e)
        {
            if (!m_ok)
            {
                // The form is dimmed to half opacity behind the modal offer dialog. OK logs the
                // choice and opens the payment URL with the system's default handler; any other
                // result only logs the cancel.
                string paypalUrl = "https://www.paypal.com/ncp/payment/PAYMENT_LINK_ID";
                Opacity = 0.5;
                UI.Forms.form_Offer frm = new UI.Forms.form_Offer(GetShellService(), m_platformService, "value", 275);
                var r = frm.ShowDialog();
                switch (r)
                {
                    case DialogResult.OK:
                        {
                            Globals.Active.ShellService.DataLog("", "User click OK to BUY", paypalUrl);
                            System.Diagnostics.Process.Start(paypalUrl);
                        }
                        break;

                    default:
                        Globals.Active.ShellService.DataLog("", "User canceled BUY", paypalUrl);
                        break;
                }
                Globals.Active.ForceExit = true;
                Close();
            }

            // Refreshes the context with ID 110 when its Tag is "button-language". Its text and
            // image come from the current culture's language. A null context, Tag or language is
            // skipped.
            UI.Controls.CommandContext context = Globals.Forms.CommandBarsManager.Contexts.ContextFromID(110) as UI.Controls.CommandContext;
            if (context != null)
            {
                if (context.Properties.Tag != null)
                {
                    if (context.Properties.Tag.ToString() == "button-language")
                    {
                        var lang = m_platformService.GetLanguage(Globals.Active.Culture);
                        if (lang != null)
                        {
                            context.Properties.Text = lang.Name;
                            context.Properties.ImageIndex = lang.ImageIndex;
                            context.UpdateText();
                        }
                    }
                }
            }
            // Platform start-up tasks run only after the window is visible.
            m_platformService.StartUpTasks();
            Globals.Message.Log(m_log);
        }

        /// <summary>
        /// Sets ForceExit on the shared state and closes the form, the same two steps the Shown
        /// handler takes after a failed validation.
        /// </summary>
        private void _X()
        {
            Globals.Active.ForceExit = true;
            Close();
        }

        //------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Besides the designer container, this disposes the command bars manager and the dock
            // manager that this form created and stored in Globals.Forms.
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
        /// The manager must exist before contexts are added to it. The toolbars are created last,
        /// after the contexts they show are registered.
        /// </summary>
        internal void LoadCommandBars()
        {
	        // create and setup the command bars manager

	        InitCommandBarsManager();

	        // init contexts

	        InitContexts();

	        // init Main tool bar
            
	        InitMainMenu();

	        // init Standard tool bar

	        InitStandardCommandBar();
        }

        internal void InitCommandBarsManager()
        {
	        // create the command bars manager
	        Globals.Forms.CommandBarsManager = new NCommandBarsManager(this);
	        Globals.Forms.CommandBarsManager.Contexts.UniqueIDOnly = false;
	        
	        // Gives the command bars the same palette as the UI manager. Palette_PaletteChanged
	        // copies any later palette onto it.
	        Globals.Forms.CommandBarsManager.Palette.Copy(NUIManager.Palette);
	    }

        /// <summary>
        /// Applies both flags to every entry of the list. Each entry must be an NCommand, or the
        /// cast throws InvalidCastException.
        /// </summary>
        internal void SetFadeImageAndImageShadow(System.Collections.ArrayList commands, bool fade, bool shadow)
        {
	        // set the fade and shadow flags of the specified commands

	        int count = commands.Count;
	        for (int i=0; i<count; i++)
	        {
		        NCommand command = (NCommand)commands[i];

                command.Properties.FadeImage = fade;
                command.Properties.ImageShadow = shadow;
	        }
        }

        /// <summary>
        /// Walks the context tree depth-first: each child gets the flags, then its own children do.
        /// The parent passed in is left unchanged.
        /// </summary>
        internal void SetFadeImageAndImageShadow(NCommandContext parent, bool fade, bool shadow)
        {
            // recursively set the fade and shadow flags for the parent's command bar contexts
            NCommandContext context;

            int count = parent.Contexts.Count;
            for (int i = 0; i < count; i++)
            {
                context = parent.Contexts[i];

                context.Properties.FadeImage = fade;
                context.Properties.ImageShadow = shadow;
                SetFadeImageAndImageShadow(context, fade, shadow);
            }
        }

        
        /// <summary>
        /// Builds the menu contexts, grouped by GroupName, then the toolbar button and pulldown
        /// commands, all for the active culture.
        /// </summary>
        private void InitContexts()
        {
            try
            {
                //-----------------------------------------------
                // File contexts

                string name = "undefined";


                NCommandContext command_context;

                List<uxDtoContext> contexts =
                    m_platformService.GetContexts(Globals.Active.Culture);

                // Groups are ordered by the RangeId of their first record. For example, "File"
                // with RangeId 2 and "Edit" with RangeId 1 give the order Edit, File.
                List<string> groups = (
                        from c in contexts
                        group c by c.GroupName into g
                        select g.First()
                        into c
                        orderby c.RangeId
                        select c.GroupName)
                      .ToList();

                foreach (string group in groups)
                {
                    // Within a group, records are ordered by DisplayOrder.
                    List<uxDtoContext> ret = (
                from c in contexts
                where c.GroupName.Equals(@group)
                orderby c.DisplayOrder
                select c).ToList();

                    foreach (var item in ret)
                    {
                        name = item.Name;
                        // Only records with DisplayOrder above zero become contexts. A group with
                        // none of them gets no parent context at all.
                        if (item.DisplayOrder > 0)
                        {
                            ImageList images = new ImageList();

                            // The icon resource name is the file name without extension, so an
                            // Image of "icons/Open.ico" looks up "Open". It goes into a one-image
                            // list, so index 0 selects it.
                            images.Images.Add(((Icon)Images.ResourceManager.GetObject(System.IO.Path.GetFileNameWithoutExtension(item.Image))).ToBitmap());

                            command_context = NCommandContext.CreateContext(item.Name, item.Id, images, 0, Convert.ToInt32(item.RangeId), null, Convert.ToBoolean(item.BeginGroup));
                            command_context.Properties.Tag = item.Tag;
                            Globals.Forms.CommandBarsManager.Contexts.Add(command_context);
                            // The Executed handler is attached to the context found again by ID in
                            // the manager's collection.
                            Globals.Forms.CommandBarsManager.Contexts.ContextFromID(item.Id).Executed += Shell.Events.EventsTree.MainIDE_Executed;
                        }
                    }


                    // Each group gets a parent context named after the group, with ID -1, no image
                    // and range 0. Range 0 is the DefaultRangeID of the menu bar. The group's
                    // visible contexts become its children.
                    command_context = NCommandContext.CreateContext(group, -1, (ImageList)null, -1, 0, (NShortcut)null, false);
                    command_context.Properties.Tag = group;

                    foreach (var item in ret)
                    {
                        if (item.DisplayOrder > 0)
                        {
                            command_context.Contexts.Add(Globals.Forms.CommandBarsManager.Contexts.ContextFromID(item.Id));
                        }
                    }
                    if (ret.Any(i => i.DisplayOrder > 0))
                        Globals.Forms.CommandBarsManager.Contexts.Add(command_context);
                }


                // get the actual lang for the current culture
                var actual = Globals.Active.Culture;
                // get commands
                List<uxDtoCommand> command_contexts = m_platformService.GetCommands(actual);

                //if fail to the given culture commands go with the main languate
                if (command_contexts.Count == 0)
                {
                    // If the active culture, for example "fr", has no command records, the English
                    // ones are used and actual becomes "en".
                    actual = "en";
                    command_contexts = m_platformService.GetCommands("en");
                }

                foreach (uxDtoCommand commmand in command_contexts)
                {
                    if (commmand.DisplayOrder > 0)
                    {
                        name = commmand.Name;

                        // Only the "button" and "pulldown" types are built; commands of other
                        // types are skipped.
                        if (commmand.Type == "button")
                        {
                            ImageList images = new ImageList();
                            images.Images.Add(((Icon)Images.ResourceManager.GetObject(System.IO.Path.GetFileNameWithoutExtension(commmand.Image))).ToBitmap());

                            UI.Controls.CommandContext cc = new UI.Controls.CommandContext();
                            cc.Properties.Text = commmand.Name;
                            cc.Properties.ID = commmand.Id;
                            cc.Properties.ImageList = images;
                            cc.Properties.ImageIndex = 0;
                            // RangeID 1 matches the DefaultRangeID of the Standard toolbar built
                            // in InitStandardCommandBar.
                            cc.RangeID = 1;
                            cc.Properties.BeginGroup = true;
                            cc.Properties.Designable = true;
                            cc.Properties.Tag = commmand.Tag;
                            cc.Properties.Style = CommandStyle.Default;
                            cc.Properties.TooltipHeading = true;
                            cc.Properties.TooltipImage = true;
                            cc.Properties.TooltipText = commmand.ToolTip;
                            
                            // The language button shows a flag instead of its resource icon. The
                            // flag is chosen by the ImageIndex of the current culture's language.
                            if (cc.Properties.Tag.ToString() == "button-language")
                            {
                                cc.Properties.ImageList = Globals.Images.FlagImageList;
                                cc.Properties.ImageIndex = m_platformService.GetLanguage(Globals.Active.Culture).ImageIndex;
                            }

                            Globals.Forms.CommandBarsManager.Contexts.Add(cc);
                            Globals.Forms.CommandBarsManager.Contexts.ContextFromID(commmand.Id).Executed += Shell.Events.EventsTree.MainIDE_Executed;
                        }
                        else
                        if (commmand.Type == "pulldown")
                        {
                            NComboBoxCommandContext cc = new NComboBoxCommandContext();

                            cc.Properties.Tag = commmand.Tag;
                            cc.Properties.ID = commmand.Id;

                            cc.ListProperties.ColumnOnLeft = false;
                            cc.ListProperties.ItemHeight = 15;

                            cc.ComboBox.DropDownWidth = 160;

                            cc.Properties.Text = commmand.Name;
                            cc.RangeID = 1;

                            if (!String.IsNullOrWhiteSpace(commmand.Items))
                            {
                                // Items holds pipe-separated entries, so "Small|Medium|Large" adds
                                // three choices.
                                string[] items = commmand.Items.Split('|');

                                if (items.Count() > 0)
                                    foreach (string entry in items)
                                        cc.Items.Add(entry);

                            }
                            cc.ComboBox.SelectedIndex = 0;


                            Globals.Forms.CommandBarsManager.Contexts.Add(cc);
                                // Unlike the buttons, the handler is attached directly to this
                                // combo context instead of being looked up again by ID.
                                cc.Executed += Shell.Events.EventsTree.MainIDE_Executed;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // A failure is only logged. Contexts built before it stay registered, later ones
                // are not created, and construction of the form continues.
                Globals.Message.Log(e);
            }
        }

        /// <summary>
        /// The menu bar's DefaultRangeID 0 matches the range given to the group parent contexts in
        /// InitContexts.
        /// </summary>
        internal void InitMainMenu()
        {
            NMenuBar bar = new NMenuBar();
            bar.Text = _T("Menu Bar");
            bar.AllowRename = false;
	        bar.AllowHide = false;
	        bar.DefaultRangeID = 0;
	
	        Globals.Forms.CommandBarsManager.Toolbars.Add(bar);
	        bar.Reset(false);
        }

        internal void InitStandardCommandBar()
        { 
	        // create the Standard toolbar
	        NDockingToolbar bar = new NDockingToolbar(Globals.Forms.CommandBarsManager);
	        bar.DefaultRangeID = 1;
	        bar.Text= _T("Standard");
	        Globals.Forms.CommandBarsManager.Toolbars.Add(bar);
	        bar.Reset(false);
        }
        
        internal void LoadDockingFramework()
        {
	        // initialize docking framework

	        try
	        {
		        // create and setup the dock manager
		        InitDockManager();

		        // load panels
		        LoadPanels();
	        }
	        catch (Exception e)
	        {
                // Errors while creating the dock manager or panels are logged and the constructor
                // carries on. Any panel not yet created then remains unset in Globals.Forms.
                Globals.Message.Log(e);
	        }
        }
        
        internal void InitDockManager()
        {
	        // create dock manager
	        Globals.Forms.DockManager = new NDockManager();
	        Globals.Forms.DockManager.Palette.Copy(NUIManager.Palette);

	        Globals.Forms.DockManager.Form = this;
	        Globals.Forms.DockManager.DocumentStyle.ImageList = Globals.Images.AllIcons;
	        Globals.Forms.DockManager.ImageList = Globals.Images.AllIcons;

            // Palette changes on the dock manager are forwarded to the command bars and all
            // controls by Palette_PaletteChanged.
            Globals.Forms.DockManager.Palette.PaletteChanged +=Palette_PaletteChanged;

            // The dock manager's document manager is shared as Globals.Active.DocumentManager,
            // which the welcome control receives. Closing and active-document events go to
            // EventsDrawing.
            Globals.Active.DocumentManager = Globals.Forms.DockManager.DocumentManager;
            Globals.Active.DocumentManager.DocumentClosing += Shell.Events.EventsDrawing.DocumentManager_DocumentClosing;
            Globals.Active.DocumentManager.DocumentClosed += Shell.Events.EventsDrawing.DocumentManager_DocumentClosed;
            Globals.Active.DocumentManager.ActiveDocumentChanged += Shell.Events.EventsDrawing.DocumentManager_ActiveDocumentChanged;

        }

        internal void LoadPanels()
        {
	            // create output panel
	       var  PanelZoneDock = Globals.Forms.DockManager.RootContainer.RootZone;
            // The output panel docks below the document view host, and the new parent zone it
            // creates is kept as BottomZone.
            var DocumentZone = Globals.Forms.DockManager.DocumentManager.DocumentViewHost;

            Globals.Forms.PanelOutputOutput = new NDockingPanel();
                Globals.Forms.PanelOutputOutput.Text = Globals.Text._T("Output");
                (Globals.Forms.PanelOutputOutput as Control).Controls.Add(FormFactory.GetOutputWindow());

            Globals.Forms.PanelOutputOutput.TabInfo.ImageIndex = 70;
            Globals.Forms.PanelOutputOutput.PerformDock(DocumentZone, DockStyle.Bottom);
            var BottomZone = Globals.Forms.PanelOutputOutput.ParentZone;
            // Sets the preferred size of the bottom zone that holds the output and task list
            // panels.
            BottomZone.SizeInfo.PrefferedSize = new Size(200, 75);

                // create task list
                Globals.Forms.PanelOutputTaskList = new NDockingPanel();
                    Globals.Forms.PanelOutputTaskList.Text = _T("Errors and Warnings");
                    (Globals.Forms.PanelOutputTaskList as Control).Controls.Add(FormFactory.GetTaskList());

                Globals.Forms.PanelOutputTaskList.TabInfo.ImageIndex = 30;
	            // Docking with Fill into the existing bottom zone puts the task list beside the
	            // output panel instead of creating another zone.
	            Globals.Forms.PanelOutputTaskList.PerformDock(BottomZone, DockStyle.Fill);

                // create Workspace panel
                Globals.Forms.PanelToolBox = new NDockingPanel();
	                Globals.Forms.PanelToolBox.Text = _T("ToolBox");
	
	                // add a Workspace view
                    NNavigationPane bar = FormFactory.BuildToolbox();
                    (Globals.Forms.PanelToolBox as Control).Controls.Add(bar);
                    // The toolbox is docked on the left of the root zone, outside the document
                    // area.
                    Globals.Forms.PanelToolBox.PerformDock(PanelZoneDock, DockStyle.Left);
                    var RightZone = Globals.Forms.PanelToolBox.ParentZone;

                    Globals.Forms.PanelToolBox.PerformDock(PanelZoneDock, DockStyle.Left);

                // create Workspace panel
                Globals.Forms.PanelProperties = new NDockingPanel();
	                 Globals.Forms.PanelProperties.Text = _T("System Properties");
                     Globals.Forms.PanelProperties.BorderStyle = System.Windows.Forms.BorderStyle.None;

                // The properties panel is docked on the right of the root zone. Its Closed event
                // goes to EventsTree.
                Globals.Forms.PanelProperties.PerformDock(PanelZoneDock, DockStyle.Right);

                Globals.Forms.PanelProperties.Closed += Shell.Events.EventsTree.PanelProperties_Closed;
                // The shared property grid fills the whole properties panel.
                Globals.Forms.PPropertyGrid.Dock = DockStyle.Fill;
                (Globals.Forms.PanelProperties as Control).Controls.Add(Globals.Forms.PPropertyGrid);
        }
                
        /// <summary>
        /// Only the Aqua scheme turns on fade and image shadow for all commands. The layout is
        /// suspended between BeginUpdate and EndUpdate while colors are reassigned.
        /// </summary>
        private void Palette_PaletteChanged(NPalette palette, PaletteChangeEventArgs e)
        {
            // disable command bars manager layout doing while reassigning colors
            Globals.Forms.CommandBarsManager.BeginUpdate();

            // enable fade image and image shadow
            bool flag = palette.Scheme == ColorScheme.Aqua;
            SetFadeImageAndImageShadow(Globals.Forms.CommandBarsManager.CommandManager.GetAllCommands(false), flag, flag);

            // reassign nUI manager's palette to all controls on the ContainerControl
            NUIManager.ApplyPalette(this, palette);

            // reassign the command bars manager's palette
            Globals.Forms.CommandBarsManager.Palette.Copy(palette);
            Globals.Forms.CommandBarsManager.EndUpdate(true);
        }
        
        /// <summary>
        /// Creates the shared status bar with three panels, each 810 / 3 = 270 pixels wide. The
        /// left panel springs with a 100-pixel minimum. The middle panel's width of 30 is replaced
        /// by 270, and it hosts the waiting bar, which starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main.DalsafenIDE));
            Globals.Forms.StatusBar = new Nevron.UI.WinForm.Controls.NStatusBar();
            Globals.Forms.StatusBar.Font = Globals.Forms.StatusBarFont;
            Globals.Forms.StatusBarPanelLeft = new Nevron.UI.WinForm.Controls.NStatusBarPanel();
            Globals.Forms.StatusBarPanelMiddle = new Nevron.UI.WinForm.Controls.NStatusBarPanel();
            Globals.Forms.StatusBarPanelRight = new Nevron.UI.WinForm.Controls.NStatusBarPanel();

            ((System.ComponentModel.ISupportInitialize)(Globals.Forms.StatusBarPanelRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(Globals.Forms.StatusBarPanelRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(Globals.Forms.StatusBarPanelRight)).BeginInit();
            this.SuspendLayout();

            Globals.Forms.StatusBar.Location = new System.Drawing.Point(0, 507);
            Globals.Forms.StatusBar.Name = "nStatusBar1";
            Globals.Forms.StatusBar.Panels.AddRange(new Nevron.UI.WinForm.Controls.NStatusBarPanel[] {
            Globals.Forms.StatusBarPanelLeft,
            Globals.Forms.StatusBarPanelMiddle,
            Globals.Forms.StatusBarPanelRight});
            Globals.Forms.StatusBar.Separators = false;
            Globals.Forms.StatusBar.ShowPanels = true;

            Globals.Forms.StatusBar.Size = new System.Drawing.Size(810, 20);
            Globals.Forms.StatusBar.TabIndex = 2;
            Globals.Forms.StatusBar.Text = "nStatusBar1";
            Globals.Forms.StatusBar.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(Shell.Events.EventsTree.StatusBar_PanelClick);

            Globals.Forms.StatusBarPanelLeft.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            Globals.Forms.StatusBarPanelLeft.Name = "nStatusBarPanel1";
            Globals.Forms.StatusBarPanelLeft.Text = "Ready";
            Globals.Forms.StatusBarPanelLeft.Width = Globals.Forms.StatusBar.Size.Width / 3;
            Globals.Forms.StatusBarPanelLeft.MinWidth = 100;
            Globals.Forms.StatusBarPanelLeft.Alignment = System.Windows.Forms.HorizontalAlignment.Left;

            Globals.Forms.StatusBarPanelMiddle.Name = "nStatusBarPanel2";
            Globals.Forms.StatusBarPanelMiddle.Width = 30;

            Globals.Forms.WaitingBar = new Nevron.UI.WinForm.Controls.NWaitingBar();

            Globals.Forms.StatusBarPanelMiddle.Control = Globals.Forms.WaitingBar;
            Globals.Forms.StatusBarPanelMiddle.Width = Globals.Forms.StatusBar.Size.Width / 3;
            Globals.Forms.StatusBarPanelMiddle.Alignment = System.Windows.Forms.HorizontalAlignment.Center;

            Globals.Forms.WaitingBar.Visible = false;

            Globals.Forms.StatusBarPanelRight.Name = "nStatusBarPanel3";
            Globals.Forms.StatusBarPanelRight.Width = Globals.Forms.StatusBar.Size.Width / 3;
            Globals.Forms.StatusBarPanelRight.MinWidth = 100;
            Globals.Forms.StatusBarPanelRight.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // DalsafenIDE
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(810, 527);
            this.Controls.Add(Globals.Forms.StatusBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = m_ProductAndFolderName;
            this.Text = m_ProductAndFolderName;

            ((System.ComponentModel.ISupportInitialize)(Globals.Forms.StatusBarPanelLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(Globals.Forms.StatusBarPanelMiddle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(Globals.Forms.StatusBarPanelRight)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
