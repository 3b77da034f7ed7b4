/*
 * Stores open diagram documents through the platform service and provides helpers for drawing on a
 * diagram. Saving walks the table nodes of a function document's diagram and looks up the element,
 * variable or function that each node's tag points at. It creates and stores a default record for
 * any that is missing, and gathers the variables marked as parameters. It then loads or creates
 * the record for the document itself, attaches those parameters and the serialized diagram, and
 * adds it to a toolbox tree. The other members build a cached context menu, add styled text and
 * image nodes, and let the user pick an image file, all reading shared state from Globals.Active.
 */
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using MindFusion.Drawing;
using Nevron.UI.WinForm.Controls;
using PlatformInterface;
using Shell.Classes.Tree;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using UxDto;
using Image = System.Drawing.Image;

namespace Shell.Classes.Drawing
{
    public static class DrawingUtil
    {
        /// <summary>
        /// Cache for DiagramContextMenu; null until the property is first read, after which the
        /// same menu instance is returned every time.
        /// </summary>
        static NContextMenu m_diagramcontextmenu;

        /// <summary>
        /// Finds the first open document whose title equals name and saves it through the active
        /// platform service, but only when its Tag holds a GUID; when no title matches, nothing
        /// happens.
        /// </summary>
        public static void Save(string name, string elementGuid)
        {
            var doc = Globals.Active.DocumentManager.Documents.Where(d => d.Text == name).FirstOrDefault();
            if (doc != null && DocIsFunction(doc))
                DrawingUtil.Save(Globals.Active.PlatformService, doc);
        }
        /// <summary>
        /// Treats a document as a function drawing when the text of its Tag parses as a GUID in any
        /// format Guid.TryParse accepts; the parsed value is discarded and only the success flag is
        /// returned. Tag is dereferenced, so it must be set on the document passed in.
        /// </summary>
        public static bool DocIsFunction(NUIDocument document)
        {
            Guid g = new Guid();
            return Guid.TryParse(document.Tag.ToString(), out g);
        }
        /// <summary>
        /// Saves one document in two passes. The first makes sure every element referenced from the
        /// diagram exists in the store. The second stores the document's own function record with
        /// its parameters and diagram XML. Non-function documents return at once, so SaveAll can
        /// pass every open document.
        /// </summary>
        public static void Save(PlatformInterface.IPlatformService platformService, NUIDocument document)
        {
            if (!DocIsFunction(document))
                return;
            // The current cursor is kept so it can be put back once the save finishes.
            var originalCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            DiagramView diagramView = null;
            var parameters = new List<uxDtoVariable>();
            string functionReturnType = "void";
            if (document.Tag != null)
            {
                functionReturnType = platformService.GetFunctionReturnType(document.Tag.ToString());
            }
            // Only a DiagramView client has nodes to walk; for any other client diagramView stays
            // null, parameters stays empty and the method goes straight to the document's own
            // record.
            if (document.Client is DiagramView)
            {
                diagramView = document.Client as DiagramView;
                foreach (DiagramNode item in diagramView.Diagram.Nodes)
                {
                    // Only TableNodes carrying a uxDtoTagType are considered; other nodes, such as
                    // the text and image ShapeNodes added below, are passed over.
                    if (item is TableNode)
                    {
                        TableNode diagramTableNode = item as TableNode;
                        if (item.Tag != null && item.Tag is uxDtoTagType)
                        {
                            uxDtoTagType tag = item.Tag as uxDtoTagType;
                            uxDtoElement uxElement;
                            uxDtoVariable variable;
                            uxDtoFunction system;
                            // The tag value is compared lower-cased and trimmed, so " Variable "
                            // matches "variable"; a value matching no case leaves the node
                            // untouched.
                            switch (tag.Value.ToLower().Trim())
                            {
                                case "start":
                                case "logic":
                                    // Start and logic nodes only need a record to exist: an
                                    // existing element is left as is, while a missing one gets a
                                    // default named after the node caption, bound to the selected
                                    // system, typed by the tag value and then saved.
                                    uxElement = platformService.GetUxElement(tag.ElementGuid);
                                    if (uxElement == null)
                                    {
                                        // Comment and ToolTip both join caption, system name and
                                        // GUID with single spaces, e.g. caption "Init", system
                                        // "Alpha" and GUID g give "Init Alpha g".
                                        uxElement = new uxDtoElement("")
                                        {
                                            Name = diagramTableNode.CaptionPlainText,
                                            ElementGuid = tag.ElementGuid,
                                            SystemName = Globals.Active.SelectedSystem.Name,
                                            SystemGuid = Globals.Active.SelectedSystem.ElementGuid,
                                            Type = tag.Value.ToLower().Trim(),
                                            Version = "1.0",
                                            bReadOnly = false,
                                            Comment = diagramTableNode.CaptionPlainText + " " + Globals.Active.SelectedSystem.Name + " " + tag.ElementGuid,
                                            TimeStamp = DateTime.Now.ToString(),
                                            bAllowClone = true,
                                            ToolTip = diagramTableNode.CaptionPlainText + " " + Globals.Active.SelectedSystem.Name + " " + tag.ElementGuid,
                                            Author = "user",
                                            Platform = Globals.Active.PlatformService.GetPlatform(),
                                            Offset = new uxDtoOffset() { ElementGuid = tag.ElementGuid },
                                            Tag = new uxDtoTag { ElementGuid = tag.ElementGuid },
                                            Dependencies = new List<uxDtoDependency>(),
                                            DisplayInfoes = new List<uxDtoDisplayInfo>(),
                                            Messages = new List<uxDtoMessage>(),
                                            NVPs = new List<uxDtoNVP>(),
                                            Managers = new List<uxDtoManager>(),
                                            Conditions = new List<uxDtoCondition>(),
                                        };
                                        platformService.SaveToDatabase(uxElement);
                                    }
                                    break;
                                case "variable":
                                case "end":
                                    // Variable and end nodes reuse a stored variable when one
                                    // exists; otherwise a default is built whose DataType is
                                    // "void" for an end node and "double" for a variable node,
                                    // with Value "0" and VarType "system".
                                    variable = platformService.GetVariable(tag.ElementGuid);
                                    if (variable == null)
                                    {
                                        variable = new uxDtoVariable()
                                        {
                                            Name = diagramTableNode.CaptionPlainText,
                                            ElementGuid = tag.ElementGuid,
                                            SystemName = Globals.Active.SelectedSystem.Name,
                                            SystemGuid = Globals.Active.SelectedSystem.ElementGuid,
                                            Type = tag.Value.ToLower().Trim(),
                                            Version = "1.0",
                                            bReadOnly = false,
                                            Comment = diagramTableNode.CaptionPlainText + " " + Globals.Active.SelectedSystem.Name + " " + tag.ElementGuid,
                                            TimeStamp = DateTime.Now.ToString(),
                                            bAllowClone = true,
                                            ToolTip = diagramTableNode.CaptionPlainText + " " + Globals.Active.SelectedSystem.Name + " " + tag.ElementGuid,
                                            Author = "user",
                                            Platform = Globals.Active.PlatformService.GetPlatform(),
                                            Offset = new uxDtoOffset() { ElementGuid = tag.ElementGuid },
                                            Tag = new uxDtoTag { ElementGuid = tag.ElementGuid },
                                            Dependencies = new List<uxDtoDependency>(),
                                            DisplayInfoes = new List<uxDtoDisplayInfo>(),
                                            Messages = new List<uxDtoMessage>(),
                                            NVPs = new List<uxDtoNVP>(),
                                            Managers = new List<uxDtoManager>(),
                                            Conditions = new List<uxDtoCondition>(),
                                            DataType = tag.Value.ToLower().Trim() == "end" ? "void" : "double",
                                            Value = "0",
                                            VarType = "system",
                                            HelpTopic = "variable"
                                        };
                                    }
                                    // Unlike the other cases, this path runs for existing
                                    // variables too; the variable is passed by ref, so the
                                    // instance used below may be the one SaveAsToSystem hands
                                    // back.
                                    platformService.SaveAsToSystem(ref variable, Globals.Active.SelectedSystem, "treeview-variable", Globals.Active.PlatformService.TreeviewVariableMenu, (int)KnownIconIndex.VariableSystem);
                                    // A fresh default has VarType "system", so only a variable
                                    // whose VarType is "parameter" in any letter case is cloned
                                    // into the parameter list; the drawing record keeps the clone,
                                    // not this instance.
                                    if (variable.VarType.ToLower() == "parameter")
                                    {
                                        var parm = platformService.Clone<uxDtoVariable>(variable, "");
                                        parameters.Add(parm);
                                    }
                                    // Every variable or end node is written to the database on
                                    // each save, whether or not it was just created.
                                    platformService.SaveToDatabase(variable);
                                    break;
                                case "function":
                                case "function-drawing":
                                case "function-mql":
                                case "function-platform":
                                case "function-icustom":
                                    // All five function tag values share one lookup by GUID. A new
                                    // record keeps the exact tag value in FunctionTypeType but
                                    // always has Type "function", return type "int" and no
                                    // parameters.
                                    system = platformService.GetSystem(tag.ElementGuid);
                                    if (system == null)
                                    {
                                        system = new uxDtoFunction()
                                        {
                                            Name = diagramTableNode.CaptionPlainText,
                                            ElementGuid = tag.ElementGuid,
                                            SystemName = Globals.Active.SelectedSystem.Name,
                                            SystemGuid = Globals.Active.SelectedSystem.ElementGuid,
                                            Type = "function",
                                            Version = "1.0",
                                            bReadOnly = false,
                                            Comment = diagramTableNode.CaptionPlainText + " " + Globals.Active.SelectedSystem.Name + " " + tag.ElementGuid,
                                            TimeStamp = DateTime.Now.ToString(),
                                            bAllowClone = true,
                                            ToolTip = diagramTableNode.CaptionPlainText + " " + Globals.Active.SelectedSystem.Name + " " + tag.ElementGuid,
                                            Author = "user",
                                            Platform = Globals.Active.PlatformService.GetPlatform(),
                                            Offset = new uxDtoOffset() { ElementGuid = tag.ElementGuid },
                                            Tag = new uxDtoTag { ElementGuid = tag.ElementGuid },
                                            Dependencies = new List<uxDtoDependency>(),
                                            DisplayInfoes = new List<uxDtoDisplayInfo>(),
                                            Messages = new List<uxDtoMessage>(),
                                            NVPs = new List<uxDtoNVP>(),
                                            Managers = new List<uxDtoManager>(),
                                            Conditions = new List<uxDtoCondition>(),
                                            FunctionTypeType = tag.Value.ToLower().Trim(),
                                            ReturnType = "int",
                                            bEntryPoint = false,
                                            Parameters = new List<uxDtoVariable>()
                                        };
                                        // The two display entries list the function under the
                                        // function menu with the user-function icon at
                                        // DisplayOrder 1, and under a folder named after the
                                        // selected system at DisplayOrder 2.
                                        system.DisplayInfoes.Add(new uxDtoDisplayInfo() { TreeviewName = "treeview-function", TreeviewMenuPath = Globals.Active.PlatformService.TreeviewFunctionMenu, IconIndexMedium = (int)KnownIconIndex.FunctionUser, ElementGuid = system.ElementGuid, DisplayOrder = 1 });
                                        system.DisplayInfoes.Add(new uxDtoDisplayInfo() { TreeviewName = "treeview-function", TreeviewMenuPath = Globals.Active.SelectedSystem.Name, IconIndexMedium = (int)KnownIconIndex.FolderSystem, ElementGuid = system.ElementGuid, DisplayOrder = 2 });
                                        platformService.SaveToDatabase(system);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            // Second pass: the record for the document itself, keyed by the GUID in its Tag. It
            // stays null when no record exists and no system is selected, and then nothing further
            // is saved.
            uxDtoFunction drawing = null;
            if (document.Tag != null)
            {
                var elementGuid = document.Tag.ToString();
                drawing = platformService.GetSystem(elementGuid);
                if (drawing == null && Globals.Active.SelectedSystem != null)
                {
                    drawing = new uxDtoFunction()
                    {
                        Name = document.Text,
                        ElementGuid = elementGuid,
                        SystemName = Globals.Active.SelectedSystem.Name,
                        SystemGuid = Globals.Active.SelectedSystem.ElementGuid,
                        Type = "function",
                        Version = "1.0",
                        bReadOnly = false,
                        Comment = Globals.Active.SelectedSystem.Name + " " + elementGuid,
                        TimeStamp = DateTime.Now.ToString(),
                        bAllowClone = true,
                        ToolTip = Globals.Active.SelectedSystem.Name + " " + elementGuid,
                        Author = "user",
                        Platform = Globals.Active.PlatformService.GetPlatform(),
                        Offset = new uxDtoOffset() { ElementGuid = elementGuid },
                        Tag = new uxDtoTag { ElementGuid = elementGuid },
                        Dependencies = new List<uxDtoDependency>(),
                        DisplayInfoes = new List<uxDtoDisplayInfo>(),
                        Messages = new List<uxDtoMessage>(),
                        NVPs = new List<uxDtoNVP>(),
                        Managers = new List<uxDtoManager>(),
                        Conditions = new List<uxDtoCondition>(),
                        ReturnType = "int",
                        bEntryPoint = false,
                        Parameters = new List<uxDtoVariable>()
                    };
                    drawing.DisplayInfoes.Add(new uxDtoDisplayInfo() { TreeviewName = "treeview-function", TreeviewMenuPath = Globals.Active.PlatformService.TreeviewFunctionMenu, IconIndexMedium = (int)KnownIconIndex.FunctionPortRed, ElementGuid = drawing.ElementGuid, DisplayOrder = 1 });
                    drawing.DisplayInfoes.Add(new uxDtoDisplayInfo() { TreeviewName = "treeview-function", TreeviewMenuPath = Globals.Active.SelectedSystem.Name, IconIndexMedium = (int)KnownIconIndex.FolderSystem, ElementGuid = drawing.ElementGuid, DisplayOrder = 2 });
                    // A document titled exactly like the selected system becomes the system
                    // drawing, with FunctionTypeType and Type "system" and marked as entry point.
                    // Any other title gives a "function-drawing" of Type "function" that is not an
                    // entry point.
                    drawing.FunctionTypeType = document.Text == Globals.Active.SelectedSystem.Name ? "system" : "function-drawing";
                    drawing.bEntryPoint = drawing.FunctionTypeType == "system" ? true : false;
                    drawing.Type = document.Text == Globals.Active.SelectedSystem.Name ? "system" : "function";
                    drawing.ReturnType = "int";
                    drawing.bAllowClone = false;
                    // A tooltip of "loop" overrides this: CodeType "loop", return type void and no
                    // entry point even for a system drawing, so the entry-point block below is
                    // then skipped.
                    if (document.TooltipText != null && document.TooltipText == "loop")
                    {
                        drawing.CodeType = "loop";
                        drawing.ReturnType = "void";
                        drawing.bEntryPoint = false;
                    }
                    // An entry point copies the return type of the existing entry function when
                    // one is found, and keeps "int" otherwise.
                    if (drawing.bEntryPoint)
                    {
                        var f = Globals.Active.PlatformService.GetEntryFunction();
                        if (f != null)
                            drawing.ReturnType = f.ReturnType;
                    }
                    // The new record is stored here and stored again below once parameters and
                    // diagram XML are attached.
                    platformService.SaveToDatabase(drawing);
                }
            }
            if (drawing != null)
            {
                // SystemGuid comes from the selected system's SystemGuid and overwrites the
                // ElementGuid set on a new record; this assignment runs on every save.
                drawing.SystemGuid = Globals.Active.SelectedSystem.SystemGuid;
                // Parameters are replaced, not merged, so the record ends up with exactly the
                // parameters found in this diagram; a diagram without parameter variables clears
                // them.
                drawing.Parameters.Clear();
                drawing.Parameters.AddRange(parameters);
                // Parameters is non-empty only when the client was a DiagramView, so diagramView
                // is set whenever this call is reached; the boolean it returns is ignored here.
                if (drawing.FunctionTypeType == "function-drawing" && drawing.Parameters.Count > 0)
                    DrawingUtil.UpdateParameters(drawing.Parameters, diagramView.Diagram);
                if (diagramView != null)
                {
                    if (diagramView.Diagram != null)
                        drawing.DrawingXml = Encoding.ASCII.GetBytes(diagramView.Diagram.SaveToString());
                }
                platformService.SaveToDatabase(drawing);

                // The system drawing is not added to a tree. For any other drawing, the node goes
                // into the first toolbox tree whose Tag text ends with the record's Type, normally
                // "function". When no tree matches, nothing is added.
                if (document.Text != Globals.Active.SelectedSystem.Name)
                {
                    NTreeViewEx treeView = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(drawing.Type)).FirstOrDefault();
                    if (treeView != null)
                        TreeUtil.AddTreeNode(drawing, ref treeView);
                }
            }
            Cursor.Current = originalCursor;
        }
        /// <summary>
        /// Links the first variable node whose name matches a parameter to that parameter and
        /// reports whether one matched. The name is the caption before the first '=', trimmed, so
        /// "Lots = 0.1" gives "Lots"; a caption without '=' is used whole and untrimmed. On a match
        /// the node gets a new tag holding the parameter's GUID and that GUID as tooltip. The
        /// method then returns at once, so later matching nodes keep their old tags.
        /// </summary>
        public static bool UpdateParameters(List<uxDtoVariable> parameters, Diagram diagram)
        {
            foreach (DiagramNode item in diagram.Nodes)
            {
                if (item is TableNode)
                {
                    TableNode diagramTableNode = item as TableNode;
                    if (item.Tag != null && item.Tag is uxDtoTagType)
                    {
                        uxDtoTagType tag = item.Tag as uxDtoTagType;
                        if (tag.Value.ToLower().Trim() == "variable")
                        {
                            var ix = diagramTableNode.CaptionPlainText.IndexOf('=');
                            var name = ix < 0 ? diagramTableNode.CaptionPlainText : diagramTableNode.CaptionPlainText.Substring(0, ix).Trim();
                            // Names compare case-sensitively, and when several parameters share a
                            // name the first in the list is used.
                            uxDtoVariable variable = parameters.Where(i => i.Name == name).FirstOrDefault();
                            if (variable != null)
                            {
                                item.Tag = new uxDtoTagType
                                {
                                    ElementGuid = variable.ElementGuid,
                                    Value = "variable",
                                    Name = "nodetype"
                                };
                                item.ToolTip = variable.ElementGuid;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Sends every open document through Save, which skips documents whose Tag is not a GUID.
        /// </summary>
        public static void SaveAll()

        {
            foreach (NUIDocument doc in Globals.Active.DocumentManager.Documents)
                DrawingUtil.Save(Globals.Active.PlatformService, doc);
        }
        /// <summary>
        /// Builds the menu on first access and hands out the same instance afterwards, so a change
        /// made to it through one caller is seen by all.
        /// </summary>
        public static NContextMenu DiagramContextMenu { get {
                if (m_diagramcontextmenu == null)
                    m_diagramcontextmenu = BuildDiagramContextMenu();
                return m_diagramcontextmenu;

            } }
        /// <summary>
        /// Creates a menu with two commands whose Tag values, "text" and "image", equal the Tag
        /// strings DrawTextNode and DrawImageNode put on their nodes. Clicks on either command go
        /// to the one CommandClick handler wired below, and each image index refers to
        /// Globals.Images.AllImages.
        /// </summary>
        static NContextMenu BuildDiagramContextMenu()
        {
            NContextMenu diagramMenu = new NContextMenu();
            diagramMenu.ImageList = Globals.Images.AllImages;
            diagramMenu.CommandClick += new CommandEventHandler(Shell.Events.EventsDiagram.Diagram_ContextMenuCommandClick);
            diagramMenu.MenuOptions.DisplayTooltips = true;

            NCommand drawText = new NCommand();
            drawText.Checked = true;
            drawText.Properties.ImageIndex = (int)KnownIconIndex.FunctionProperty;
            drawText.Properties.Text = Globals.Text._T("Text");
            drawText.Properties.Tag = "text";
            drawText.Properties.TooltipText = Globals.Text._T("Draw an editable Text element");

            NCommand addImage = new NCommand();
            addImage.Checked = true;
            addImage.Properties.ImageIndex = (int)KnownIconIndex.FunctionCopy;
            addImage.Properties.Text = Globals.Text._T("Image");
            addImage.Properties.Tag = "image";
            addImage.Properties.TooltipText = Globals.Text._T("Add an image to the drawing");

            diagramMenu.Commands.AddRange(new NCommand[] { drawText, addImage });

            return diagramMenu;
        }
        /// <summary>
        /// Adds a 40 by 40 rounded box showing text, with the same text as tooltip and "text" as
        /// Tag. The node is created from a rectangle at (40,40) and then moved so its top-left
        /// corner sits at location with the size kept; location (100,50) gives bounds
        /// (100,50,40,40).
        /// </summary>
        public static void DrawTextNode(ref Diagram diagram, string text, PointF location)
        {
            var width = 40;
            Rectangle r = new Rectangle(width, width, width, width);
            var shapeNode = diagram.Factory.CreateShapeNode(r) as ShapeNode;
            shapeNode.EnableStyledText = true;
            shapeNode.Text = text;
            var baseFont = new Font("arial", 12, FontStyle.Bold);
            shapeNode.Font = baseFont;
            shapeNode.Shape = Shapes.RoundRect;
            shapeNode.ToolTip = text;
            shapeNode.Tag = "text";
            // The fill runs from a pale yellow (255,255,192) to a darker (191,191,144) along a
            // 90-degree gradient, the same fill used for image nodes.
            shapeNode.Brush = new LinearGradientBrush(Color.FromArgb(255, 255, 255, 192),
                        Color.FromArgb(255, 191, 191, 144), 90);
            // The compound array keeps the bands 0 to 0.25 and 0.75 to 1 of the pen width, so the
            // border is drawn as two thin lines with a gap between them.
            shapeNode.Pen.CompoundArray = new float[]{0f, 0.25f, 0.75f, 1f};
            shapeNode.Pen.Width = 0.7f;
            shapeNode.Bounds = new RectangleF(location.X, location.Y, r.Width, r.Height);
            diagram.Nodes.Add(shapeNode);
        }
        /// <summary>
        /// Adds a 65 by 65 rounded box that shows the image from imagefilename scaled to fit, with
        /// the file name without extension as caption, text as tooltip and "image" as Tag; for
        /// "C:\pics\logo.png" the caption is "logo". Image.FromFile throws when the file is missing
        /// or not a supported image, before the node is added.
        /// </summary>
        public static void DrawImageNode(ref Diagram diagram, string text, PointF location, string imagefilename)
        {
            var width = 65;
            Rectangle r = new Rectangle(width, width, width, width);
            var shapeNode = diagram.Factory.CreateShapeNode(r) as ShapeNode;
            
            shapeNode.EnableStyledText = true;
            var baseFont = new Font("arial", 12, FontStyle.Bold);
            shapeNode.Font = baseFont;
            shapeNode.Shape = Shapes.RoundRect;
            shapeNode.Brush = new LinearGradientBrush(Color.FromArgb(255, 255, 255, 192),
                        Color.FromArgb(255, 191, 191, 144), 90);
            shapeNode.Pen.CompoundArray = new float[] { 0f, 0.25f, 0.75f, 1f };
            shapeNode.Pen.Width = 0.7f;
            shapeNode.Bounds = new RectangleF(location.X, location.Y, r.Width, r.Height);
            shapeNode.Image = Image.FromFile(imagefilename);
            shapeNode.Text = Path.GetFileNameWithoutExtension(imagefilename);
            shapeNode.ToolTip = text;
            shapeNode.Tag = "image";

            // align image
            StringFormat format = new StringFormat();
            // Far line alignment with centred alignment places the caption at the bottom middle of
            // the node, leaving the image above it.
            format.LineAlignment = StringAlignment.Far;
            format.Alignment = StringAlignment.Center;
            shapeNode.TextFormat = format;
            shapeNode.ImageAlign = ImageAlign.Fit;
            Globals.Forms.PPropertyGrid.Grid.SelectedObject = shapeNode;
            diagram.Nodes.Add(shapeNode);
        }
        /// <summary>
        /// Shows an open-file dialog limited to JPEG and PNG extensions, starting in the user's
        /// Documents folder. It returns the chosen path, or an empty string when the dialog ends
        /// any other way than OK, so "" means no file was picked.
        /// </summary>
        public static string GetImageFilePath()
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title = Globals.Text._T("Add Image");
            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            openFileDialog1.Filter = "Image files (*.jpg, *.jpeg, *.jpe, *.jfif, *.png) | *.jpg; *.jpeg; *.jpe; *.jfif; *.png";
            openFileDialog1.FilterIndex = 1;
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so browsing in it does not change how relative paths resolve elsewhere.
            openFileDialog1.RestoreDirectory = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                return openFileDialog1.FileName;
            }
            return "";
        }

        /// <summary>
        /// Constant 0.1 on every read, distinct from the 0.7 border width set on the text and image
        /// nodes above.
        /// </summary>
        public static float PenWidth { get { return 0.1f; } }
    }
}
