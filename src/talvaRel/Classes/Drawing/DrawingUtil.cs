/*
 * Stores function drawings that are open as documents, and builds the diagram type used to edit
 * them. Save walks a document's diagram and creates any missing database rows for its start,
 * logic, variable, end and function nodes. It then makes sure a Function row exists for the
 * document itself and writes the collected parameters into that row through Function.Set. Next it
 * retags the matching parameter nodes, stores the diagram as ASCII-encoded XML and adds the
 * function to a toolbox tree. Drawing is the diagram type. Its constructor builds a DiagramView
 * around itself, wires the shared EventsDiagram handlers and reloads the XML that Save wrote.
 */
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using Nevron.UI.WinForm.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using talvaRel.BLL;
using talvaRel.Classes.Tree;
using talvaRel.Events;
using talvaRel.Model;

namespace talvaRel.Classes.Drawing
{
    #region Drawing
    /// <summary>
    /// Class contains static utility functions related to saving, building, validating, etc drawings
    /// </summary>
    public static class DrawingUtil
    {
        #region General Methods

        /// <summary>
        /// Saves the open function document with the given name
        /// </summary>
        public static void Save(string name, string elementGuid)
        {
            // Documents are matched by their display text, and the first match wins.
            NUIDocument document = Globals.Active.DocumentManager.Documents
                .Where(d => d.Text == name).FirstOrDefault();

            // If no document matches, or the match is not a function drawing, nothing is saved.
            if (document != null && DocIsFunction(document))
            {
                Save(document);
            }
        }

        /// <summary>
        /// A document counts as a function drawing only when its Tag text parses as a Guid.
        /// Documents with no Tag, or with any other Tag text, are skipped by both Save overloads
        /// and so by SaveAll.
        /// </summary>
        public static bool DocIsFunction(NUIDocument document)
        {
            Guid guid;
            return document.Tag != null && Guid.TryParse(document.Tag.ToString(), out guid);
        }

        /// <summary>
        /// Runs in three passes, each with its own data context. First it adds a row for every
        /// untracked node. Then it makes sure a Function row exists for the document. Finally it
        /// writes the parameters and the diagram XML to that row.
        /// </summary>
        public static void Save(NUIDocument document)
        {
            if (!DocIsFunction(document))
                return;

            // The previous cursor is kept so it can be restored once all three passes are done.
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            DiagramView diagramview = null;
            List<dtoVariable> parameters = new List<dtoVariable>();

            // Stays "void" when no stored Function matches the document's guid. It is later
            // written into the DataType of every end variable.
            string returnType = "void";

            if (document.Tag != null)
            {
                using (PlatformDAL<Function> dal = new PlatformDAL<Function>())
                {
                    Function drawing = dal.Table.Where(el => el.ElementGuid == document.Tag.ToString()).FirstOrDefault();
                    if (drawing != null)
                        returnType = drawing.ReturnType;
                }     
            }

            // Make sure all of the elements are added to the elements table in case of errors
            if (document.Client is DiagramView)
            {
                // If the client is not a DiagramView, diagramview stays null. The node pass and
                // the XML write are then skipped, and no parameters are collected.
                diagramview = document.Client as DiagramView;
                foreach (DiagramNode node in diagramview.Diagram.Nodes)
                {
                    if (node is MindFusion.Diagramming.TableNode)
                    {
                        TableNode tablenode = node as MindFusion.Diagramming.TableNode;
                        if (node.Tag != null && node.Tag is TagType)
                        {
                            TagType tag = node.Tag as TagType;
                            // The value is lowercased and trimmed, so " Start" and "start" take
                            // the same branch. Any value not listed here is ignored.
                            switch (tag.Value.ToLower().Trim())
                            {
                                case "start":
                                case "logic":
                                    using (PlatformDAL<Element> dal = new PlatformDAL<Element>())
                                    {
                                        // An existing row is left as it is. Only a missing row is
                                        // created, named after the node caption and stamped with
                                        // the selected system.
                                        Element element = dal.Table.Where(el => el.ElementGuid == tag.ElementGuid).FirstOrDefault();
                                        if (element == null)
                                        {
                                            // The selected system's ElementGuid is passed as the
                                            // system guid argument here, not its SystemGuid.
                                            element = new Element(tablenode.CaptionPlainText, tag.ElementGuid, Globals.Active.SelectedSystem.Name, Globals.Active.SelectedSystem.ElementGuid);
                                            element.Type = tag.Value.ToLower().Trim();
                                            dal.Table.Add(element);
                                            dal.SaveChanges();
                                        }
                                    }
                                    break;
                                case "variable":
                                case "end":
                                    using (PlatformDAL<Variable> dal = new PlatformDAL<Variable>())
                                    {
                                        Variable variable = dal.Table.Where(el => el.ElementGuid == tag.ElementGuid).FirstOrDefault();
                                        if (variable == null)
                                        {
                                            variable = new Variable(tablenode.CaptionPlainText, tag.ElementGuid, Globals.Active.SelectedSystem.Name, Globals.Active.SelectedSystem.ElementGuid);
                                            variable.Type = tag.Value.ToLower().Trim();
                                            dal.Table.Add(variable);
                                            dal.SaveChanges();
                                        }
                                        // An end variable takes the function's return type on
                                        // every save, even when its row already existed. A changed
                                        // return type therefore reaches it the next time the
                                        // drawing is saved.
                                        if (variable.Type == "end")
                                        {
                                            variable.DataType = returnType;
                                            dal.SaveChanges();
                                        }

                                        // A Variable created just above starts with VarType
                                        // "system", so only rows already marked "parameter" (in
                                        // any case) are collected as parameters.
                                        if (variable.VarType.ToLower() == "parameter")
                                        {
                                            parameters.Add(new dtoVariable(variable, variable.ElementGuid));
                                        }
                                    }
                                    break;
                                case "function":
                                case "function-drawing":
                                case "function-mql":
                                case "function-platform":
                                case "function-icustom":
                                    using (PlatformDAL<Function> dal = new PlatformDAL<Function>())
                                    {
                                        // A newly created row records the node's kind in
                                        // FunctionTypeType, for example "function-mql".
                                        Function function = dal.Table.Where(el => el.ElementGuid == tag.ElementGuid).FirstOrDefault();
                                        if (function == null)
                                        {
                                            function = new Function(tablenode.CaptionPlainText, tag.ElementGuid, Globals.Active.SelectedSystem.Name, Globals.Active.SelectedSystem.ElementGuid);
                                            function.FunctionTypeType = tag.Value.ToLower().Trim();
                                            dal.Table.Add(function);
                                            dal.SaveChanges();
                                        }
                                    }; break;
                            }
                        }
                    }
                }
            }

            // Second pass: dtoFunc stays null, and the rest of the save is skipped, unless a
            // Function row for the document is found or can be created.
            dtoFunction dtoFunc = null;
            if (document.Tag != null)
            {
                string guid = document.Tag.ToString();
                using (PlatformDAL<Function> dal = new PlatformDAL<Function>())
                {
                    Function function = dal.Table.Where(el => el.ElementGuid == guid).FirstOrDefault();
                    // A missing row is created only while a system is selected.
                    if (function == null && Globals.Active.SelectedSystem != null)
                    {
                        string systemName = Globals.Active.SelectedSystem.Name;
                        string systemguid = Globals.Active.SelectedSystem.SystemGuid;
                        // Example: a document titled with the selected system's name gets the
                        // system's ElementGuid. Any other title keeps the document's own guid.
                        string elementguid = document.Text != Globals.Active.SelectedSystem.Name ? guid : Globals.Active.SelectedSystem.ElementGuid;
                        function = new Function(document.Text, elementguid, systemName, systemguid);

                        // This is a tricky fill in situation due to the various scenarios that may cause a system to not have an entrypoint
                        // there are several accomodations taken to try to eliminate wordy exceptions

                        // Set the function's function type (system, function, ??) based on the document text = system.  

                        function.FunctionTypeType = document.Text == Globals.Active.SelectedSystem.Name ? "system" : "function-drawing";

                        // Set the function entry point based on the above ternary logic
                        function.EntryPoint = function.FunctionTypeType == "system" ? true : false;

                        // If we have an entry point, the system has been saved before
                        // Get the return type from the entry point for use when for remaining diagram cleanup below
                        if (function.EntryPoint)
                        {
                            // Takes the first row in the table with bEntryPoint above zero. If
                            // there is none, ReturnType keeps the constructor's default of "int".
                            Function firstFunction = dal.Table.Where(el => el.bEntryPoint > 0).FirstOrDefault();
                            if (firstFunction != null)
                            {
                                function.ReturnType = firstFunction.ReturnType;
                            }
                            // This branch is reached only when the document text equals the system
                            // name, so Type is always "system" here.
                            function.Type = document.Text == Globals.Active.SelectedSystem.Name ? "system" : "function";
                        }
                        else // Set defaults
                        {
                            function.ReturnType = "int";
                            function.Type = "function";
                        }
                        function.bAllowClone = 0;
                        dal.Table.Add(function);
                        dal.SaveChanges();
                    }
                    if (function != null)
                    {
                        // The dto is built from the found or newly created row, whichever applies.
                        dtoFunc = new dtoFunction(function.ElementGuid, function.SystemName).Set(function);
                    }
                }
            }

            if (dtoFunc != null)
            {
                // Overwrites the dto's SystemGuid with the selected system's SystemGuid.
                if (Globals.Active.SelectedSystem != null)
                    dtoFunc.SystemGuid = Globals.Active.SelectedSystem.SystemGuid;
                // The stored parameter list is replaced by exactly the parameters collected from
                // the nodes during this save.
                dtoFunc.Parameters.Clear();
                dtoFunc.Parameters.AddRange(parameters);

                using (PlatformDAL<Function> dal = new PlatformDAL<Function>())
                {
                    // Third pass: the row is looked up again in a fresh context, so it is tracked
                    // by the context that commits at the end.
                    Function func = dal.Table.Where(el => el.ElementGuid == dtoFunc.ElementGuid).FirstOrDefault();
                    if (func == null)
                    {
                        func = new Function();
                        func.Set(dtoFunc);
                        dal.Table.Add(func);
                    }
                    else
                    {
                        // Function.Set also deletes the stored Variable rows that match the
                        // parameters and rebuilds dtoFunc.Parameters. The list that
                        // UpdateParameters reads below is therefore the rebuilt one.
                        func.Set(dtoFunc);
                    }
                    // This must run after func.Set, so that it sees the rebuilt parameter list. It
                    // must also run before the diagram is serialized, so the retagged node is
                    // included in the stored XML.
                    if (dtoFunc.FunctionTypeType == "function-drawing" && dtoFunc.Parameters.Count > 0)
                    {   // Finish updating parameter.  Can come from drogged variable/Parameter without assigned Guid
                        UpdateParameters(dtoFunc.Parameters, diagramview.Diagram);
                    }
                    if (diagramview != null && diagramview.Diagram != null)
                    {
                        // Drawing's constructor decodes these bytes with ASCII too. Encoding.ASCII
                        // turns any non-ASCII character in the XML into '?'.
                        func.DrawingXml = System.Text.Encoding.ASCII.GetBytes(diagramview.Diagram.SaveToString());
                    }
                    // A single commit stores the new or updated row together with its XML.
                    dal.SaveChanges();
                }
                // Update the tree view with the document name
                if (Globals.Active.SelectedSystem == null || document.Text != Globals.Active.SelectedSystem.Name)
                {
                    // Picks the toolbox tree whose Tag text ends with the function's Type, for
                    // example "function". The system's main document is never added to a tree.
                    NTreeViewEx treeView = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(dtoFunc.Type)).FirstOrDefault();
                    if (treeView != null)
                    {
                        TreeUtil.AddTreeNode(dtoFunc, ref treeView);
                    }
                }
            }
            // Restores the cursor that was saved before the passes began.
            Cursor.Current = cursor;
        }

        /// <summary>
        /// Scans the table nodes tagged "variable" (in any case) and takes each caption's name
        /// part. The first name that exactly equals a parameter's Name gets a new TagType carrying
        /// that parameter's guid, and the guid is also shown as the node's tooltip. Returns true
        /// right after that first retag, so at most one node changes per call. Returns false when
        /// nothing matches.
        /// </summary>
        public static bool UpdateParameters(List<dtoVariable> parameters, Diagram diagram)
        {
            foreach (DiagramNode node in diagram.Nodes)
            {
                if (node is MindFusion.Diagramming.TableNode)
                {
                    MindFusion.Diagramming.TableNode tablenode = node as MindFusion.Diagramming.TableNode;
                    if (node.Tag != null && node.Tag is TagType && (node.Tag as TagType).Value.ToLower().Trim() == "variable")
                    {
                        int ix = tablenode.CaptionPlainText.IndexOf('=');
                        // The text before '=' is the name: "x = 1" and "x=1" both give "x".
                        string parmName = ix < 0 ? tablenode.CaptionPlainText : tablenode.CaptionPlainText.Substring(0, ix).Trim();
                        dtoVariable parameter = parameters.Where(i => i.Name == parmName).FirstOrDefault();
                        if (parameter != null)
                        {
                            node.Tag = new TagType { ElementGuid = parameter.ElementGuid, Value = "variable", Name = "nodetype" };
                            node.ToolTip = parameter.ElementGuid;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Tries every open document. Documents that are not function drawings fall through Save's
        /// guard unchanged.
        /// </summary>
        public static void SaveAll()
        {
            foreach (NUIDocument document in Globals.Active.DocumentManager.Documents)
            {
                Save(document);
            }
        }

        #endregion

    }
    #endregion Drawing

    #region vApper CE Drawing
    /// <summary>
    /// A MindFusion Drawing object with additional vApper properties
    /// </summary>
    public class Drawing : Diagram
    {
        #region Declarations/Properties

        /// <summary>
        /// The dto passed to the constructor. Name and the diagram's TableCaption are read from it.
        /// </summary>
        private dtoFunction m_function;
        private DiagramView m_diagramview;
        private string m_type = "";
        /// <summary>
        /// Returns the list of variable ids in a list
        /// </summary>
        public List<string> VariableGuids
        {
            // Walks the view's diagram, which Build sets to this drawing. Returns the ElementGuid
            // of every table node tagged "variable", in node order, and duplicates are kept.
            get
            {
                List<string> guids = new List<string>();
                foreach (DiagramNode node in DiagramView.Diagram.Nodes)
                {
                    if (node is MindFusion.Diagramming.TableNode)
                    {
                        MindFusion.Diagramming.TableNode tablenode = node as MindFusion.Diagramming.TableNode;
                        if (node.Tag != null && node.Tag is TagType)
                        {
                            TagType tag = node.Tag as TagType;
                            // Matches the tag value exactly, without the lowercasing and trimming
                            // that Save applies.
                            if (tag.Value == "variable")
                            {
                                guids.Add(tag.ElementGuid);
                            }
                        }
                    }
                }
                return guids;
            }
        }

        /// <summary>
        /// Property to retrun the diagram view in the vApper Drawing object
        /// </summary>
        public DiagramView DiagramView
        {
            // Created by Build during construction, with its Diagram set to this drawing.
            get
            {
                return m_diagramview;
            }
        }
        /// <summary>
        /// Name property
        /// </summary>
        public string Name
        {
            get
            {
                return m_function.Name;
            }
        }

        /// <summary>
        /// Returns the element guid held in the tag
        /// </summary>
        public new string ToString()
        {
            // Declared with new, so this runs only through a Drawing-typed reference. Calls
            // through a Diagram or object reference use the base ToString. Returns an empty string
            // when Tag is null.
            if (Tag == null)
                return string.Empty;
            return Tag.ToString();
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor takes a dtoFunction object as input to help fill out the object 
        /// </summary>
        /// <param name="function">The dtoFunction object</param>
        public Drawing(ref dtoFunction function, bool allowDrop = true)
        {
            // Build must run before the load: it creates the view and reads LibraryFunctionName
            // from m_function.
            m_function = function;
            m_type = function.Type;
            Tag = function.ElementGuid;
            Build(allowDrop);
            try
            {
                // A null DrawingXml leaves the empty diagram produced by Build.
                if (function.DrawingXml != null) // Means we're not building
                {
                    this.LoadFromString(System.Text.Encoding.ASCII.GetString(function.DrawingXml));
                    // DiagramView.Diagram is this drawing. The Tag is assigned again after the
                    // load so it stays equal to the function's element guid.
                    DiagramView.Diagram.Tag = function.ElementGuid;
                }
            }
            catch (Exception ex)
            {
                // A load failure is only logged. The drawing keeps Build's settings and whatever
                // content was loaded before the failure.
                Globals.Message.Log(ex);
            }
        }
        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Creates the view and sets its drop, mouse and print options. It then attaches the view
        /// to this diagram, subscribes the diagram events to the static EventsDiagram handlers and
        /// sets the diagram's look and link rules.
        /// </summary>
        void Build(bool allowDrop = true)
        {
            float propertyFontSize = 4.0F;
            System.Drawing.Point point = new System.Drawing.Point(10, 10);
            System.Drawing.Size size = new System.Drawing.Size(300, 300);
            m_diagramview = new DiagramView();
            m_diagramview.ModificationStart = MindFusion.Diagramming.ModificationStart.AutoHandles;
            // Drag events are wired even when allowDrop is false. AllowDrop, set below, decides
            // whether drops are accepted.
            m_diagramview.DragDrop += new System.Windows.Forms.DragEventHandler(EventsDiagram.Diagramview_DragDrop);
            m_diagramview.DragOver += new System.Windows.Forms.DragEventHandler(EventsDiagram.Diagramview_DragOver);
            m_diagramview.MouseClick += new System.Windows.Forms.MouseEventHandler(EventsDiagram.Diagramview_MouseClick);
            m_diagramview.DefaultControlType = typeof(System.Windows.Forms.RichTextBox);
            m_diagramview.ControlHandlesStyle = MindFusion.Diagramming.HandlesStyle.EasyMove;
            m_diagramview.ControlMouseAction = MindFusion.Diagramming.ControlMouseAction.ForwardToControl;
            m_diagramview.InplaceEditFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_diagramview.ZoomFactor = 80F;
            m_diagramview.Location = new System.Drawing.Point(95, 62);
            m_diagramview.MiddleButtonActions = MindFusion.Diagramming.MouseButtonActions.None;
            m_diagramview.ModificationStart = MindFusion.Diagramming.ModificationStart.SelectedOnly;
            m_diagramview.PrintOptions.HyperLinkStyle = MindFusion.Diagramming.HyperLinkStyle.Zone;
            m_diagramview.PrintOptions.HyperLinkTarget = "_self";
            m_diagramview.PrintOptions.RenderTarget = MindFusion.Diagramming.RenderTarget.Screen;
            m_diagramview.PrintOptions.TargetView = null;
            m_diagramview.PrintOptions.VisibleRect = new System.Drawing.RectangleF(point, size);
            m_diagramview.ShowToolTips = true;
            m_diagramview.Size = new System.Drawing.Size(256, 256);
            m_diagramview.Dock = DockStyle.Fill;
            m_diagramview.AllowDrop = allowDrop;
            m_diagramview.Behavior = Behavior.LinkShapes;
            // Links the view to this diagram. From then on, DiagramView.Diagram and this refer to
            // the same object.
            m_diagramview.Diagram = this;

            this.NodeModified += new NodeEventHandler(EventsDiagram.Diagram_NodeMoved);
            this.NodeSelected += new NodeEventHandler(EventsDiagram.Diagram_NodeSelected);
            this.LinkSelected += new LinkEventHandler(EventsDiagram.Diagram_LinkSelected);
            this.LinkDeselected += new LinkEventHandler(EventsDiagram.Diagram_LinkDeselected);
            this.LinkDoubleClicked += new LinkEventHandler(EventsDiagram.Diagram_LinkDoubleClicked);
            this.NodeClicked += new NodeEventHandler(EventsDiagram.Diagram_NodeClicked);
            this.NodeDoubleClicked += new NodeEventHandler(EventsDiagram.Diagram_NodeDoubleClicked);
            this.NodeDeleting += new NodeValidationEventHandler(EventsDiagram.Diagram_NodeDeleting);
            this.NodeTextEdited += new EditNodeTextEventHandler(EventsDiagram.Diagram_NodeTextEdited);
            // The diagram starts as a 300 by 300 area at (10, 10). The same rectangle is used as
            // the print VisibleRect.
            this.Bounds = new System.Drawing.RectangleF(point, size);
            this.ContainerMargin = 10F;
            this.ContainerMinimumSize = new System.Drawing.SizeF(50F, 40F);
            // The font size of 4 is given in world units, not points.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", propertyFontSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.Interaction = null;
            this.LinkSegments = ((short)(2));
            this.LinkStyle = MindFusion.Diagramming.LinkStyle.Cascading;
            this.RouteLinks = true;
            this.ShowGrid = true;
            this.GridColor = System.Drawing.Color.Black;
            MindFusion.Drawing.LinearGradientBrush brush = new MindFusion.Drawing.LinearGradientBrush(System.Drawing.Color.LightSteelBlue, System.Drawing.Color.White, 90F);
            this.BackBrush = brush;
            this.ShowDisabledHandles = false;
            this.AllowUnanchoredLinks = false;
            this.AllowUnconnectedLinks = false;
            this.AllowLinksRepeat = true;
            this.RoundedLinks = true;
            this.AllowSelfLoops = false;

            // The table caption comes from the function's library name, so m_function must be set
            // before Build runs.
            this.TableCaption = m_function.LibraryFunctionName;
            this.SnapToAnchor = SnapToAnchor.OnCreateOrModify;
            this.ShadowsStyle = MindFusion.Diagramming.ShadowsStyle.None;
        }

        #endregion

    }
    #endregion vApper CE Drawing
}
