/*
 * Builds a welcome page that the constructor places in a new WelcomeDocument and adds to the given
 * document manager. Init creates the configured icons and HowTo links for the active culture from
 * config tables, and places the icons in two grids. RefreshIcons then lists up to four of the most
 * recently stamped "system" functions down one column of the main grid. Left clicks on icon labels
 * run an action chosen by the icon's name or load a system by its element GUID. Right clicks ask
 * whether to delete the system and then refresh the list. Files dropped on the drop area go one at
 * a time to ProcessFile, which loads only existing ".json" files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Gauge;
using Nevron.UI.WinForm.Layout;
using talvaRel.Model;
namespace talvaRel.UX.Controls
{
    public class cWelcome : UserControl
    {
        /// <summary>
        /// Holds the dot-joined names of the recent systems last placed on this page, e.g.
        /// "Alpha.Beta" for two systems. RefreshIcons compares against it and rebuilds only when
        /// it differs; passing reset clears it so the next refresh always rebuilds.
        /// </summary>
        string m_systems = "";
        INDocumentManager m_docmanager;
        /// <summary>
        /// Icons added by the latest RefreshIcons rebuild. They are removed from m_tableMain before
        /// the next rebuild, so recent systems do not pile up in the grid.
        /// </summary>
        List<cWelcomeIcon> m_lastIcons;
        private bool m_reset;
        /// <summary>
        /// Every config-driven icon created in Init, whether or not it was placed in a grid.
        /// ShowWizards changes the visibility of these icons only, not the recent-system icons.
        /// </summary>
        private List<cWelcomeIcon> m_iconList = new List<cWelcomeIcon>();
        private System.Collections.ArrayList m_icons = new System.Collections.ArrayList();

        System.Globalization.CultureInfo m_CultureInfo = System.Globalization.CultureInfo.CurrentCulture;
        public cWelcome(
            NDocumentManager docmanager,
            bool reset = false)
        {
            // Must run first, because every line below reads or changes the designer-created
            // controls.
            InitializeComponent();

            m_reset = reset;
            if (reset) m_systems = "";

            // Each caption goes through _T so the page shows translated text, replacing the
            // designer's English defaults.
            m_grpNew.HeaderItem.Text = _T("Create new system");
            label2.Text = _T("Drop system file here");
            label3.Text = _T("or");
            m_btnSelectSystem.Text = _T("Select System File");
            m_lblWelcome.Text = _T("Recent systems ...");
            m_lblHelp.Text = _T("Getting started ...");
            label1.Text = _T("Watch a video or read a HowTo manual ...");

            m_docmanager = docmanager;
            m_lastIcons = new List<cWelcomeIcon>();
            Init();

            WelcomeDocument page = new WelcomeDocument();
            page.Text = _T("Welcome");
            page.Tag = "welcome";
            page.ImageIndex = 0;

            // The page hosts this control as its client, filling the whole document area.
            page.Client = this;
            page.Client.Dock = System.Windows.Forms.DockStyle.Fill;

            m_docmanager.AddDocument(page);

            // This assignment comes after the one above, so label1 ends up showing this text.
            label1.Text = _T("HowTo Guides ...");

            m_tableMain.Dock = DockStyle.Fill;
            m_tableNew.Dock = DockStyle.Fill;
            m_grpNew.Dock = DockStyle.Fill;

            Invalidate();
            Refresh();
            ResizeRedraw = true;

            m_btnSelectSystem.Click += m_btnSelectSystem_Click;

            // WinForms raises DragEnter, DragOver and DragDrop only when AllowDrop is true.
            m_gDropArea.AllowDrop = true;
            m_gDropArea.DragEnter += new DragEventHandler(m_gDropArea_DragEnter);
            m_gDropArea.DragOver += new System.Windows.Forms.DragEventHandler(this.m_gDropArea_DragOver);
            m_gDropArea.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_gDropArea_DragDrop);

            // m_systems starts empty, so this first call builds icons whenever at least one system
            // is found. With no systems, the joined names are also "" and the method returns at
            // the comparison.
            RefreshIcons();
        }

        public bool Reset
        {
            get { return m_reset; }
        }

        /// <summary>
        /// Creates a HowTo link label. Its fill, shadow and stroke all use the control's BackColor,
        /// so only the text and an 18x18 icon at 60% alpha show. The hover and leave handlers wired
        /// here bold the text and raise the icon to full alpha. BuildLabels replaces the string Tag
        /// afterwards.
        /// </summary>
        private NRichTextLabel BuildLabel(string text, string tooltip, string iconName,string tag)
        {
            NRichTextLabel rtl = new NRichTextLabel();
            rtl.FillInfo.Color = System.Drawing.Color.Transparent;
            rtl.FillInfo.FillStyle =  Nevron.UI.WinForm.Controls.FillStyle.SolidFill;
            rtl.FillInfo.Color = this.BackColor;
            rtl.ShadowInfo.Color = this.BackColor;
            rtl.StrokeInfo.Color = this.BackColor;
            rtl.ShadowInfo.OffsetX = 0;
            rtl.ShadowInfo.OffsetY = 0;

            rtl.Item.ImageList = Globals.Images.Get(new[] { iconName });
            rtl.Item.ImageIndex = 0;
            rtl.Item.ImageSize = new NSize(18, 18);
            rtl.Item.ImageGrayScale=false;
            rtl.Item.ImageAlpha = 0.6f;

            rtl.Text = text;
            rtl.Tag = (object)tag;
            rtl.TooltipInfo.ContentText = tooltip;
            rtl.Dock = System.Windows.Forms.DockStyle.Fill;

            rtl.MouseHover += new System.EventHandler(this.label_MouseHover);
            rtl.MouseLeave += new System.EventHandler(this.label_MouseLeave);

            return rtl;
        }

        /// <summary>
        /// Removes every "&lt;b&gt;" and "&lt;/b&gt;" from the text. This undoes the wrap added on
        /// hover, and also removes any bold tags that were part of the original title.
        /// </summary>
        private void label_MouseLeave(object sender, System.EventArgs e)
        {
            if (sender is NRichTextLabel)
            {
                (sender as NRichTextLabel).Text = (sender as NRichTextLabel).Text.Replace("<b>", "").Replace("</b>", "");
                (sender as NRichTextLabel).Item.ImageAlpha = 0.6f;
            }
        }

        private void label_MouseHover(object sender, System.EventArgs e)
        {
            if (sender is NRichTextLabel)
            {
                NRichTextLabel rtl = sender as NRichTextLabel;
                // Each hover adds one more pair of tags. The leave handler removes them all at
                // once.
                rtl.Text = "<b>" + rtl.Text +  "</b>";
             
                rtl.Item.ImageAlpha = 1.0f;
            }
        }

         /// <summary>
         /// Adds one link for each HowTo row in the active culture, ordered by DisplayOrder. index
         /// is incremented before the Add call, so the first link goes to row 1, below label1 in
         /// row 0; three rows land in rows 1, 2 and 3.
         /// </summary>
         private void BuildLabels() {
			NRichTextLabel elabel = null;
			int index = 0;

            using (ConfigDAL<HowTo> dal = new ConfigDAL<HowTo>()) {
                foreach (HowTo row in (from x in dal.Table
                                       where x.Lang == Globals.Active.Culture
                                       orderby x.DisplayOrder
                                       select x).ToList()) {
                    index++;
                    elabel = BuildLabel(row.Title, row.ToolTip, row.Image, row.Tag);
                    // The Tag is replaced with a dtoHowTo because m_rtl_Click reads its Link when
                    // the label is clicked.
                    elabel.Tag = new talvaRel.BLL.dtoHowTo().Set(row);
                    tableLayoutPanel1.Controls.Add(elabel, 0, index);
                    elabel.Click += new System.EventHandler(this.m_rtl_Click);
				}

			}
		}
        private void Init()
        {
            // The "new" grouper stays hidden until a "newea" or "newwizard" icon is clicked.
            m_grpNew.Visible = false;
            m_grpNew.FillInfo.Gradient1 = this.BackColor;
            m_grpNew.FillInfo.Gradient2 = this.BackColor;

            BuildLabels();

            using (ConfigDAL<WelcomeIcon> dal = new ConfigDAL<WelcomeIcon>())
            {

                foreach (var row in (from i in dal.Table
                                     where i.Lang == Globals.Active.Culture
                                     select i).ToList())
                {

                    cWelcomeIcon ev = new cWelcomeIcon(row);
                    ev.m_label.MouseHover += new EventHandler(this.MouseHoverEvent);
                    ev.m_label.MouseLeave += new EventHandler(this.MouseLeaveEvent);
                    ev.m_label.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClickEvent);
                    // The icon is added to the list before its position is parsed. A row with a
                    // bad position is still created and wired, and ShowWizards still controls it,
                    // but it is never placed in a grid.
                    m_iconList.Add(ev);

                    try
                    {
                        // Position is read as "column,row": "2,3" puts the icon in column 2, row
                        // 3. A value with no comma leaves the icon unplaced. A value that is not a
                        // number throws, and the exception is logged below.
                        string[] strings = row.Position.Split(',');
                        if (strings.Length > 1)
                        {
                            int left = Convert.ToInt32(strings[0]);
                            int top = Convert.ToInt32(strings[1]);
                            // IconType "new" (in any case) goes into the grid inside m_grpNew;
                            // every other type goes into the main grid.
                            if (row.IconType.ToLower() == "new")
                            {
                                m_tableNew.Controls.Add(ev, left, top);
                            }
                            else
                            {
                                m_tableMain.Controls.Add(ev, left, top);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Globals.Message.Log(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the recent-systems column only when the list of names has changed. Any
        /// exception from the query, the parsing or the icon building is logged, and the page is
        /// left as it is.
        /// </summary>
        public void RefreshIcons()
        {
            m_grpNew.FillInfo.Gradient1 = this.BackColor;
            m_grpNew.FillInfo.Gradient2 = this.BackColor;
            try
            {
                List<talvaRel.BLL.dtoFunction> functions = new List<BLL.dtoFunction>();
                using (var dal = new PlatformDAL<Function>())
                {

                    // The rows are materialized with ToList before sorting, so Convert.ToDateTime
                    // runs in memory. A TimeStamp that cannot be parsed throws, and the catch
                    // below logs it.
                    List<Function> fns = (from s in dal.Table
                                          where s.Type.ToLower() == "system"
                                          && s.TimeStamp != null
                                          select s).ToList().OrderByDescending(
                                           s =>
                                           {
                                               return Convert.ToDateTime(s.TimeStamp);
                                           }).Take(4).ToList();

                    // check to see if same functions


                    string items = string.Join(".", (from i in fns select i.Name).ToArray());
                    // The same names in the same order mean nothing has changed. Returning here
                    // inside the using block still disposes the DAL.
                    if (m_systems == items) return;
                    m_systems = items;
                    foreach (var fn in fns)
                    {
                        functions.Add(new BLL.dtoFunction().Set(fn));
                    }
                }
                cWelcomeIcon te = null;
                // Recent-system icons fill column 1 from row 2 downward. Four systems land in rows
                // 2, 3, 4 and 5.
                int left = 1;
                int top = 2;
                // The old icons are removed and new ones built only when the query found at least
                // one system.
                if (functions.Count > 0)
                {
                    foreach (cWelcomeIcon cc in m_lastIcons)
                    {
                        m_tableMain.Controls.Remove(cc);
                    }
                    m_lastIcons.Clear();
                    foreach (var row in functions)
                    {
                        WelcomeIcon icon = new WelcomeIcon();
                        icon.Name = row.Name;
                        icon.DisplayName = row.Name;
                        icon.Image = "system";
                        icon.IconText = row.Name;
                        icon.ToolTipCaption = "<b>" + row.Name + "</b>";
                        // The tooltip shows the timestamp, the build number, the GUID and the
                        // trimmed tooltip in bold, each on its own line separated by "<br></br>".
                        icon.ToolTipText = row.TimeStamp + "<br></br>" + _T("Build Number:") + row.BuildNumber + "<br></br>" + row.ElementGuid + "<br></br><b>" + row.ToolTip.Trim()+"</b>";
                        icon.SystemType = _T("MT EA");
                        icon.ElementGuid = row.ElementGuid;
                        te = new cWelcomeIcon(icon);
                        te.m_label.MouseHover += new EventHandler(this.MouseHoverEvent);
                        te.m_label.MouseLeave += new EventHandler(this.MouseLeaveEvent);
                        te.m_label.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MouseClickEvent);
                        te.Dock = DockStyle.Fill;
                        // top is post-incremented, so each icon gets the current row and the next
                        // icon goes one row lower.
                        m_tableMain.Controls.Add(te, left, top++);
                        m_lastIcons.Add(te);
                    }
                }
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }


        #region droping of files
        private void m_gDropArea_DragOver(object sender, DragEventArgs e)
        {
            // Offers Move for any dragged data. DragDrop then ignores anything that is not a file
            // list.
            e.Effect = DragDropEffects.Move;
        }
        private void m_gDropArea_DragDrop(object sender, DragEventArgs e)
        {
            // FileDrop data is an array of local paths. For any other kind of data GetData returns
            // null, and nothing happens.
            string[] files = (string[])(e.Data.GetData(DataFormats.FileDrop, false));

            if (files != null && files.Length != 0)
            {
                this.handleDragDrop(DropType.LocalFile, files);
            }
        }

        private void m_gDropArea_DragEnter(object sender, DragEventArgs e)
        {

        }
        #endregion

        private void m_btnSelectSystem_Click(object sender, EventArgs e)
        {
        }

        #region  icon animations

        /// <summary>
        /// Left and right clicks go to separate handlers; other mouse buttons are ignored.
        /// </summary>
        private void MouseClickEvent(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (sender is NRichTextLabel)
            {
                NRichTextLabel rtl = sender as NRichTextLabel;
                if (e.Button == MouseButtons.Left)
                {
                    wMouseClick(ref rtl);
                }
                if (e.Button == MouseButtons.Right)
                {
                    wRightMouseClick(ref rtl);
                }
            }
        }


        private void MouseLeaveEvent(System.Object sender, System.EventArgs e)
        {
            if (sender is NRichTextLabel)
            {
                NRichTextLabel rtl = sender as NRichTextLabel;
                wMouseLeave(ref rtl);
            }
        }


        private void MouseHoverEvent(object sender, System.EventArgs e)
        {
            if (sender is NRichTextLabel)
            {
                NRichTextLabel rtl = sender as NRichTextLabel;
                wMouseHover(ref rtl);
            }
        }


        /// <summary>
        /// Hides the outline that wMouseHover draws around the icon label.
        /// </summary>
        private void wMouseLeave(ref NRichTextLabel label)
        {
            label.StrokeInfo.Draw = false;
        }

        private void wMouseHover(ref NRichTextLabel label)
        {
            label.StrokeInfo.Draw = true;
        }

        /// <summary>
        /// Acts only when the label sits directly inside a cWelcomeIcon. The action is picked by
        /// IconType.Name. Recent-system icons are named after their system, so they reach the
        /// default branch unless a system name equals one of the case keywords.
        /// </summary>
        private void wMouseClick(ref NRichTextLabel label)
        {
            if (label.Parent != null)
            {
                if (label.Parent as cWelcomeIcon != null)
                {
                    cWelcomeIcon pp = label.Parent as cWelcomeIcon;
                    string action = pp.IconType.Name;
                    switch (action)
                    {
                        case "eabuilder":
                            {
                                talvaRel.Classes.UxUtil.CreateNewSystem();
                                break;
                            }
                        case "newea":
                            {
                                m_grpNew.HeaderItem.Text = _T("Create a new System");
                                // Hides wizard icons and shows the other non-start icons before
                                // the drop area is shown.
                                ShowWizards(false);
                                m_grpNew.Visible = true;
                                m_tableDropArea.Visible = true;
                                m_gDropArea.Visible = true;
                                ShowWizards(false);
                                break;
                            }
						case "newwizard":
							{
								m_grpNew.Visible = true;
								// Switches the grouper to wizard mode: the drop area is hidden and
								// only wizard icons (plus start icons) stay visible.
								m_grpNew.HeaderItem.Text = _T("Start a new Wizard");

								m_tableDropArea.Visible = false;
								m_gDropArea.Visible = false;
								ShowWizards(true);
								break;
							}
						default:
                            {
                                // Icons without an element GUID do nothing when clicked. Otherwise
                                // the current cursor is saved, a wait cursor is shown during the
                                // load, and the saved cursor is then restored.
                                if (!string.IsNullOrEmpty(pp.IconType.ElementGuid))
                                {
                                    Cursor cc = Cursor.Current;
                                    Cursor.Current = Cursors.WaitCursor;
                                    talvaRel.Classes.Utilities.LoadSystem(pp.IconType.ElementGuid);
                                    Cursor.Current = cc;
                                }
                                break;
                            }
                    }

                }
            }
        }

        /// <summary>
        /// Icons whose IconType is "start" are left unchanged. With show set to true, icons whose
        /// SystemType is "wizard" become visible and every other icon is hidden; with false it is
        /// the reverse.
        /// </summary>
        private void ShowWizards(bool show)
        {
            foreach (cWelcomeIcon c in m_iconList)
            {
                if (c.IconType.IconType.ToLower() == "start")
                {
                    // always show
                }
                else
                {
                    if (c.IconType.SystemType.ToLower() == "wizard")
                    {
                        c.Visible = show;
                    }
                    else
                    {
                        c.Visible = !show;
                    }
                }
            }
        }

        /// <summary>
        /// Applies to any cWelcomeIcon that is right-clicked. The dialog result is compared as an
        /// int with DialogResult.Yes.
        /// </summary>
        private void wRightMouseClick(ref NRichTextLabel label)
        {
            if (label.Parent != null)
            {
                cWelcomeIcon pp = label.Parent as cWelcomeIcon;
                if (pp != null)
                {
                    talvaRel.UX.Forms.form_TaskDialog dg = new UX.Forms.form_TaskDialog(_T("Delete ") + pp.IconType.DisplayName + " ?", _T("Do you want to delete ") + pp.IconType.DisplayName + " ?", 400);
                    if ((int)System.Windows.Forms.DialogResult.Yes == dg.Show())
                    {

                        talvaRel.Classes.Utilities.RemoveSystem(pp.IconType.DisplayName, pp.IconType.ElementGuid);
                        // The icon is taken out of the grid and out of m_lastIcons first.
                        // RefreshIcons then rebuilds the column only if the recent-system names
                        // differ from m_systems.
                        m_lastIcons.Remove(pp);
                        m_tableMain.Controls.Remove(pp);
                        RefreshIcons();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Opens the link of a HowTo label. Labels whose Tag is not a dtoHowTo are ignored.
        /// </summary>
        private void m_rtl_Click(object sender, EventArgs e)
        {
            NRichTextLabel label = sender as NRichTextLabel;
            if (label != null)
            {

                talvaRel.BLL.dtoHowTo link = label.Tag as talvaRel.BLL.dtoHowTo;
                if (link != null)
                {
                    talvaRel.vProcess.OpenBrowser(link.Link);
                }
            }

        }

        #region droping file 
        /// <summary>
        /// Only local files are handled; each path is processed on its own.
        /// </summary>
        private void handleDragDrop(DropType type, string[] files)
        {
            if (type == DropType.LocalFile)
            {
                foreach (string file in files)
                {
                    ProcessFile(file);
                }
            }
        }

        private void DownloadFromWeb(string url)
        {
        }
        #endregion

        /// <summary>
        /// Passes the text to the application's translation lookup and returns the result.
        /// </summary>
        private string _T(string text)
        {
            return Globals.Text._T(text);
        }

        /// <summary>
        /// Loads only existing files whose extension is exactly ".json"; the comparison is
        /// case-sensitive, so "a.JSON" is skipped. Errors are logged for each file, so one bad file
        /// does not stop the rest of a multi-file drop.
        /// </summary>
        private void ProcessFile(string fileName)
        {
            try
            {
                if (System.IO.File.Exists(fileName) && System.IO.Path.GetExtension(fileName) == ".json")
                {
                    talvaRel.Classes.Utilities.LoadJsonFile(fileName, true);
                }
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        private void ProcessZipFile(string zipfile)
        {
            try
            {
                if (System.IO.File.Exists(zipfile))
                {
                    string[] files = GetZipFiles(zipfile);
                    if (files != null)
                    {
                        foreach (string file in files)
                        {
                            LoadFile(file);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        private string[] GetZipFiles(string zipfile)
        {
            return null;
        }

        private void LoadFile(string fullpathname)
        {
            if (System.IO.Path.GetExtension(fullpathname) == ".zip")
            {
                LoadSystem(fullpathname);
            }
        }

        private void LoadSystem(string fullpathname)
        {
        }

        /// <summary>
        /// Disposes the designer container when the control is disposed, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out m_tableMain as 7 columns by 10 rows. The "new" grouper spans columns 2 to 4 and
        /// rows 2 to 8. The headings sit in row 1, and the HowTo panel occupies column 5 across two
        /// columns. Column 1 is left free for the recent-system icons placed by RefreshIcons.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tableMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_grpNew = new Nevron.UI.WinForm.Controls.NGrouper();
            this.m_tableNew = new System.Windows.Forms.TableLayoutPanel();
            this.m_gDropArea = new Nevron.UI.WinForm.Controls.NGrouper();
            this.m_tableDropArea = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_btnSelectSystem = new System.Windows.Forms.Button();
            this.m_pProgressPanel = new System.Windows.Forms.Panel();
            this.m_lblWelcome = new System.Windows.Forms.Label();
            this.m_lblHelp = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_tableMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_grpNew)).BeginInit();
            this.m_grpNew.SuspendLayout();
            this.m_tableNew.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gDropArea)).BeginInit();
            this.m_gDropArea.SuspendLayout();
            this.m_tableDropArea.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableMain
            // 
            this.m_tableMain.BackColor = System.Drawing.SystemColors.Control;
            this.m_tableMain.ColumnCount = 7;
            this.m_tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.m_tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.2F));
            this.m_tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.2F));
            this.m_tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.2F));
            this.m_tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.2F));
            this.m_tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.2F));
            this.m_tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.m_tableMain.Controls.Add(this.m_grpNew, 2, 2);
            this.m_tableMain.Controls.Add(this.m_lblWelcome, 1, 1);
            this.m_tableMain.Controls.Add(this.m_lblHelp, 5, 1);
            this.m_tableMain.Controls.Add(this.tableLayoutPanel1, 5, 2);
            this.m_tableMain.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.m_tableMain.Location = new System.Drawing.Point(0, 0);
            this.m_tableMain.Name = "m_tableMain";
            this.m_tableMain.RowCount = 10;
            this.m_tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.m_tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6F));
            this.m_tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13F));
            this.m_tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13F));
            this.m_tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13F));
            this.m_tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13F));
            this.m_tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13F));
            this.m_tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13F));
            this.m_tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13F));
            this.m_tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1F));
            this.m_tableMain.Size = new System.Drawing.Size(825, 648);
            this.m_tableMain.TabIndex = 0;
            // 
            // m_grpNew
            // 
            this.m_tableMain.SetColumnSpan(this.m_grpNew, 3);
            this.m_grpNew.Controls.Add(this.m_tableNew);
            this.m_grpNew.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_grpNew.FooterItem.Text = "";
            this.m_grpNew.HeaderItem.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_grpNew.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 12F, Nevron.GraphicsCore.FontStyleEx.Regular);
            this.m_grpNew.HeaderItem.Text = "Create new system";
            this.m_grpNew.HeaderStrokeInfo.Rounding = 5;
            this.m_grpNew.Location = new System.Drawing.Point(177, 53);
            this.m_grpNew.Name = "m_grpNew";
            this.m_tableMain.SetRowSpan(this.m_grpNew, 7);
            this.m_grpNew.Size = new System.Drawing.Size(468, 582);
            this.m_grpNew.StrokeInfo.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.m_grpNew.StrokeInfo.Rounding = 5;
            this.m_grpNew.TabIndex = 4;
            this.m_grpNew.Text = "nGrouper1";
            // 
            // m_tableNew
            // 
            this.m_tableNew.ColumnCount = 5;
            this.m_tableNew.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.m_tableNew.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32F));
            this.m_tableNew.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32F));
            this.m_tableNew.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32F));
            this.m_tableNew.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.m_tableNew.Controls.Add(this.m_gDropArea, 1, 3);
            this.m_tableNew.Location = new System.Drawing.Point(3, 30);
            this.m_tableNew.Name = "m_tableNew";
            this.m_tableNew.RowCount = 7;
            this.m_tableNew.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.5F));
            this.m_tableNew.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19F));
            this.m_tableNew.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19F));
            this.m_tableNew.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19F));
            this.m_tableNew.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19F));
            this.m_tableNew.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19F));
            this.m_tableNew.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.5F));
            this.m_tableNew.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tableNew.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tableNew.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tableNew.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tableNew.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tableNew.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tableNew.Size = new System.Drawing.Size(457, 544);
            this.m_tableNew.TabIndex = 0;
            // 
            // m_gDropArea
            // 
            this.m_tableNew.SetColumnSpan(this.m_gDropArea, 3);
            this.m_gDropArea.Controls.Add(this.m_tableDropArea);
            this.m_gDropArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gDropArea.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_gDropArea.FooterItem.Text = "";
            this.m_gDropArea.HeaderItem.Text = "";
            this.m_gDropArea.Location = new System.Drawing.Point(12, 222);
            this.m_gDropArea.Name = "m_gDropArea";
            this.m_tableNew.SetRowSpan(this.m_gDropArea, 3);
            this.m_gDropArea.Size = new System.Drawing.Size(432, 303);
            this.m_gDropArea.StrokeInfo.Color = System.Drawing.Color.FromArgb(214, 214, 214);
            this.m_gDropArea.StrokeInfo.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.m_gDropArea.StrokeInfo.PenWidth = 5;
            this.m_gDropArea.StrokeInfo.Rounding = 20;
            this.m_gDropArea.TabIndex = 0;
            this.m_gDropArea.Text = "nGrouper1";
            // 
            // m_tableDropArea
            // 
            this.m_tableDropArea.ColumnCount = 3;
            this.m_tableDropArea.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.25F));
            this.m_tableDropArea.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43.03798F));
            this.m_tableDropArea.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.82278F));
            this.m_tableDropArea.Controls.Add(this.label2, 1, 0);
            this.m_tableDropArea.Controls.Add(this.label3, 1, 1);
            this.m_tableDropArea.Controls.Add(this.m_btnSelectSystem, 1, 2);
            this.m_tableDropArea.Controls.Add(this.m_pProgressPanel, 1, 3);
            this.m_tableDropArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableDropArea.Location = new System.Drawing.Point(16, 16);
            this.m_tableDropArea.Name = "m_tableDropArea";
            this.m_tableDropArea.RowCount = 4;
            this.m_tableDropArea.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 37.59399F));
            this.m_tableDropArea.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.518797F));
            this.m_tableDropArea.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.40602F));
            this.m_tableDropArea.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 43.23308F));
            this.m_tableDropArea.Size = new System.Drawing.Size(395, 266);
            this.m_tableDropArea.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.label2.Location = new System.Drawing.Point(128, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(158, 20);
            this.label2.TabIndex = 0;
            this.label2.Text = "Drop system file here";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.label3.Location = new System.Drawing.Point(197, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 16);
            this.label3.TabIndex = 1;
            this.label3.Text = "or";
            // 
            // m_btnSelectSystem
            // 
            this.m_btnSelectSystem.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_btnSelectSystem.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnSelectSystem.Location = new System.Drawing.Point(149, 121);
            this.m_btnSelectSystem.Name = "m_btnSelectSystem";
            this.m_btnSelectSystem.Size = new System.Drawing.Size(116, 23);
            this.m_btnSelectSystem.TabIndex = 2;
            this.m_btnSelectSystem.Text = "Select System File";
            this.m_btnSelectSystem.UseVisualStyleBackColor = false;
            // 
            // m_pProgressPanel
            // 
            this.m_pProgressPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pProgressPanel.Location = new System.Drawing.Point(126, 153);
            this.m_pProgressPanel.Name = "m_pProgressPanel";
            this.m_pProgressPanel.Size = new System.Drawing.Size(163, 110);
            this.m_pProgressPanel.TabIndex = 3;
            // 
            // m_lblWelcome
            // 
            this.m_lblWelcome.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_lblWelcome.AutoSize = true;
            this.m_tableMain.SetColumnSpan(this.m_lblWelcome, 2);
            this.m_lblWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblWelcome.Location = new System.Drawing.Point(19, 19);
            this.m_lblWelcome.Name = "m_lblWelcome";
            this.m_lblWelcome.Size = new System.Drawing.Size(162, 24);
            this.m_lblWelcome.TabIndex = 0;
            this.m_lblWelcome.Text = "Recent systems ...";
            // 
            // m_lblHelp
            // 
            this.m_lblHelp.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_lblHelp.AutoSize = true;
            this.m_tableMain.SetColumnSpan(this.m_lblHelp, 2);
            this.m_lblHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblHelp.Location = new System.Drawing.Point(651, 19);
            this.m_lblHelp.Name = "m_lblHelp";
            this.m_lblHelp.Size = new System.Drawing.Size(168, 24);
            this.m_lblHelp.TabIndex = 1;
            this.m_lblHelp.Text = "Getting started ...";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.m_tableMain.SetColumnSpan(this.tableLayoutPanel1, 2);
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(651, 53);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 14;
            this.m_tableMain.SetRowSpan(this.tableLayoutPanel1, 7);
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.142858F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(171, 582);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(163, 26);
            this.label1.TabIndex = 1;
            this.label1.Text = "Watch a video or read a HowTo manual ...";
            // 
            // cWelcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tableMain);
            this.Name = "cWelcomeBaseEx";
            this.Size = new System.Drawing.Size(825, 648);
            this.m_tableMain.ResumeLayout(false);
            this.m_tableMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_grpNew)).EndInit();
            this.m_grpNew.ResumeLayout(false);
            this.m_tableNew.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_gDropArea)).EndInit();
            this.m_gDropArea.ResumeLayout(false);
            this.m_tableDropArea.ResumeLayout(false);
            this.m_tableDropArea.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// handleDragDrop processes only LocalFile; RemoteFile reaches no handling code.
        /// </summary>
        private enum DropType
        {
            LocalFile, /** One or more local files (file:///) */
            RemoteFile,/** Files from a remote (http://) location */
        }
        private IContainer components;
        private TableLayoutPanel m_tableMain;
        private Label m_lblWelcome;
        private Label m_lblHelp;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private NGrouper m_grpNew;
        private TableLayoutPanel m_tableNew;
        private NGrouper m_gDropArea;
        private TableLayoutPanel m_tableDropArea;
        private Label label2;
        private Label label3;
        private Button m_btnSelectSystem;
        private System.Windows.Forms.Panel m_pProgressPanel;
    }
}
