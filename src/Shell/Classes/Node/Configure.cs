/*
 * Opens configuration dialogs for the elements placed on a diagram and saves what the user
 * confirms. CfgElement reads a node's uxDtoTagType value and sends it to the matching Cfg method,
 * or to an extension registered under that value. Each Cfg method follows the same order: load the
 * element by guid through the platform service, or build a default one if none is stored; show a
 * modal form; on OK, save it with SaveAsToSystem (where used) and then SaveToDatabase; read it
 * back; then update the node caption and tag, the title of any open document with that guid, and
 * the matching toolbox tree. All methods share Globals.Active, which supplies the selected system,
 * open documents, active document and shell service, and FormFactory.ToolBoxTreeviews. Every
 * failure inside a dialog flow is logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Drawing.Text;
using ShellInterface;
using MindFusion.Diagramming;
using MindFusion.Common;
using MindFusion.Drawing;
using MindFusion.Diagramming.Layout;
using MindFusion.Diagramming.WinForms;
using PlatformInterface;
using MindFusion.Diagramming.WinForms.Serialization;
using System.Net.NetworkInformation;
using UxDto;
using System.Text;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using Serialization;
using Shell.Classes.Tree;
using ExtensionInterfaces;
using Shell.Classes.Drawing;

namespace Shell.Classes.Node
{
    /// <summary>
    /// Holds no state of its own. Every method reads and writes through Globals.Active and the
    /// platform service passed in, so calls only make sense while a system is selected in the
    /// shell.
    /// </summary>
    public static class Configure
    {
        /// <summary>
        /// Configures a loop node. It loads the loop stored under the node tag's guid, or builds a
        /// new one named after the node caption. It then shows the configuration form. On OK it
        /// saves the loop, rewrites the node caption and tag, retitles an open diagram document
        /// with the same guid and adds the loop to the toolbox tree.
        /// </summary>
        public static void CfgLoop(IPlatformService platformService, TableNode tablenode)
        {
            // Only nodes whose Tag is a uxDtoTagType carry an element guid. Any other node is left
            // untouched and no dialog is shown.
            if (tablenode.Tag != null && tablenode.Tag is uxDtoTagType)
            {
                uxDtoTagType tag = tablenode.Tag as uxDtoTagType;
                // A missing guid is generated and written back onto the node's own tag. The node
                // therefore keeps this guid even if the dialog is later cancelled.
                if (String.IsNullOrEmpty(tag.ElementGuid)) tag.ElementGuid = Guid.NewGuid().ToString();
                try
                {
                    // Stays empty for a newly built loop. That empty value is what marks the
                    // element as new in the form arguments below.
                    string originalName = "";
                    // A null result means no loop is stored under this guid yet, so a default one
                    // is built.
                    uxDtoLoop dtoLoop = platformService.GetUxLoop(tag.ElementGuid);
                    if (dtoLoop == null)
                    {
                        // The new loop takes the plain caption text of the node as its name and
                        // the current system's name. Globals.Active.SelectedSystem must therefore
                        // be set at this point.
                        dtoLoop = new uxDtoLoop(Globals.Active.SelectedSystem.Name, tablenode.CaptionPlainText);
                        dtoLoop.Type = "loop";
                        dtoLoop.HelpTopic = "loop";
                        dtoLoop.FunctionTypeType = "loop";
                        dtoLoop.CodeType = "loop";
                        dtoLoop.Parameters = new List<uxDtoVariable>();
                        dtoLoop.ElementGuid = tag.ElementGuid;
                        dtoLoop.ReturnType = "void";
                        uxDtoElement element = dtoLoop as uxDtoElement;
                        // Fills the display info for the loop tree view. The trailing 9 is the
                        // same value passed to SaveAsToSystem below, so the two calls must change
                        // together.
                        UI.UxUtil.SetDisplayInfo(Globals.Active.ShellService, platformService, ref element, Globals.Active.SelectedSystem.Name, "treeview-loop", Globals.Active.PlatformService.TreeviewLoopMenu, 9); //loop
                    }
                    else
                    {
                        originalName = dtoLoop.Name; // this is how we check whether name has changed later, so copy by value not reference
                    }
                    // Config Loop
                    var args = new Dictionary<string, string>
                    {
                        { "newElement", (originalName == "").ToString().ToLower() } //if name is not empty then it is not a new element
                    };
                    // The factory picks the form that fits the DTO. It passes the args dictionary,
                    // whose values are lowercase "true" or "false" strings. For example, an empty
                    // originalName yields newElement = "true".
                    IFormElementConfigurationInterface form = Factories.FactoryFormElementConfiguration.GetConfigurationForm(Globals.Active.ShellService, platformService, dtoLoop, args);
                    // The dialog is modal. Nothing is saved or changed on the node unless it
                    // returns OK.
                    DialogResult result = form.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        // A read-only loop is refused only when the form returns it with its
                        // original name unchanged. A read-only loop the user renamed falls through
                        // to the save path below.
                        if (dtoLoop.bReadOnly && originalName == (form.ExtensionData as uxDtoLoop).Name)
                        {
                            MessageBox.Show(dtoLoop.Name + " is read-only. Not saved.");
                            return;
                        }
                        // From here on, the form's edited copy replaces the local DTO. The form
                        // must hand back a uxDtoLoop for the following calls to work.
                        dtoLoop = form.ExtensionData as uxDtoLoop;
                        // The DTO is passed by ref, so the platform may replace the object before
                        // SaveToDatabase writes it.
                        platformService.SaveAsToSystem(ref dtoLoop, Globals.Active.SelectedSystem, "treeview-loop", Globals.Active.PlatformService.TreeviewLoopMenu, 9);
                        platformService.SaveToDatabase(dtoLoop);
                        // Reads the loop back from the store, so the caption, document title and
                        // tree show the stored values rather than the form's copy.
                        dtoLoop = platformService.GetUxLoop(dtoLoop.ElementGuid);
                        tablenode.Caption = dtoLoop.Name;
                        // If the node's Tag is not a uxDtoTagType, a new one is created. Then
                        // guid, name "nodetype" and value "loop" are written, so a later
                        // CfgElement call on this node routes back to CfgLoop.
                        if (tablenode.Tag != null && tablenode.Tag is uxDtoTagType)
                        { }
                        else tablenode.Tag = new uxDtoTagType();
                        (tablenode.Tag as uxDtoTagType).ElementGuid = dtoLoop.ElementGuid;
                        (tablenode.Tag as uxDtoTagType).Name = "nodetype";
                        (tablenode.Tag as uxDtoTagType).Value = "loop";
                        Diagram diagram = null;
                        // Looks for the open document whose Tag string equals the loop guid and
                        // renames its tab to the loop name. The search stops at the first guid
                        // match, whether or not that document hosts a DiagramView.
                        foreach (NUIDocument document in Globals.Active.DocumentManager.Documents)
                        {
                            if (document.Tag.ToString() == dtoLoop.ElementGuid)
                            {
                                if (document.Client != null && document.Client is DiagramView)
                                {
                                    diagram = (document.Client as DiagramView).Diagram;
                                    document.Text = dtoLoop.Name;
                                }
                                break;
                            }
                        }
                        // Picks the first toolbox tree whose Tag string ends with the element
                        // type, here "loop". If no tree matches, the toolbox is left as it was.
                        NTreeViewEx tv = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(dtoLoop.Type)).FirstOrDefault();
                        if (tv != null)
                            TreeUtil.AddTreeNode(dtoLoop, ref tv);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including one from a failed save, is logged and swallowed, so
                    // callers never see it.
                    Globals.Message.Log(ex);
                }
            }
        }

        /// <summary>
        /// Configures the start node. Unlike the other node types, it always uses the dedicated
        /// form_ConfigureStart rather than the factory. After saving, it also sends each option
        /// edited on that form to the platform's option store.
        /// </summary>
        public static void CfgStart(IPlatformService platformService, TableNode tablenode)
        {
            if (tablenode.Tag != null && tablenode.Tag is uxDtoTagType)
            {
                uxDtoTagType tag = tablenode.Tag as uxDtoTagType;
                if (String.IsNullOrEmpty(tag.ElementGuid)) tag.ElementGuid = Guid.NewGuid().ToString();
                try
                {
                    // Builds a default start element whose comment holds include-statement hints.
                    // This default is dropped when a stored element exists for the guid.
                    uxDtoElement dtoElement = new uxDtoElement(tag.ElementGuid);
                    dtoElement.Type = "start";
                    dtoElement.Name = "start";
                    dtoElement.Comment = "// Add include statements for dependent header files below." + System.Environment.NewLine + "// For example: #include<strings/string.mqh>" + System.Environment.NewLine + "// NOTE: The path location of the header file must be added to the compiler arguments." + System.Environment.NewLine + "// For example, the argument would be: /Include: \"C:\\Program Files\\MetaTrader 5\\MQL5\\Include\"";
                    // A stored element, when present, replaces the defaults built above, including
                    // the hint comment.
                    uxDtoElement temp = platformService.GetUxElement(tag.ElementGuid);
                    if (temp != null)
                    {
                        dtoElement = temp;
                    }
                    // Config Start
                    UI.Forms.form_ConfigureStart form = new UI.Forms.form_ConfigureStart(Globals.Active.ShellService, platformService, dtoElement);
                    DialogResult result = form.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        // Any read-only start element is refused, whatever the user changed. This
                        // is stricter than loop and logic, which allow a renamed copy through.
                        if (dtoElement.bReadOnly)
                        {
                            MessageBox.Show(dtoElement.Name + " is read-only. Not saved.");
                            return;
                        }
                        // The start element goes straight to the database; there is no
                        // SaveAsToSystem step and no tree update for it.
                        platformService.SaveToDatabase(dtoElement);
                        dtoElement = platformService.GetUxElement(dtoElement.ElementGuid);
                        // Each option held by a control on the form is copied field by field into
                        // a new uxDtoOption before SetOption. The option sent to the platform is
                        // therefore a separate object from the one the control holds.
                        foreach (UI.Controls.cOptionBase optCtl in form.OptionControls)
                        {
                            Globals.Active.PlatformService.SetOption(new uxDtoOption(){ Name= optCtl.Option.Name, DisplayName= optCtl.Option.DisplayName, Category= optCtl.Option.Category, DataType= optCtl.Option.DataType, Value= optCtl.Option.Value, EnumType= optCtl.Option.EnumType, Icon= optCtl.Option.Icon, DisplayOrder= optCtl.Option.DisplayOrder, Lang= optCtl.Option.Lang, ToolTip= optCtl.Option.ToolTip, DefaultValue= optCtl.Option.DefaultValue });
                        }
                    }
                }
                catch (Exception ex)
                {
                    Globals.Message.Log(ex);
                }
            }
        }

        /// <summary>
        /// Configures a function identified by a guid rather than by a diagram node. A blank or
        /// whitespace guid creates a new function. The admin flag detaches the function from the
        /// selected system, allows read-only functions to be overwritten after confirmation and
        /// clears the code of non-"function-mql" functions.
        /// </summary>
        public static void CfgFunction(IPlatformService platformService, string guid, bool admin, bool edit = false)
        {
            // This tag is local and only supplies the guid and initial type. Nothing is written
            // back to any node in this overload.
            uxDtoTagType tag = new uxDtoTagType { 
                ElementGuid = String.IsNullOrWhiteSpace(guid) ? Guid.NewGuid().ToString() : guid,
                Value = "function-mql"
            };
            try
            {
                // SelectedSystem may be null at this point; empty strings are then used for both
                // the system name and the system guid.
                string systemName = Globals.Active.SelectedSystem == null ? "" : Globals.Active.SelectedSystem.Name;
                string systemGuid = Globals.Active.SelectedSystem == null ? "" : Globals.Active.SelectedSystem.SystemGuid;
                uxDtoFunction dtoFunc = new uxDtoFunction { ElementGuid = tag.ElementGuid, SystemName = systemName, SystemGuid = systemGuid, FunctionTypeType = tag.Value };
                // A new function gets the next generated name for "function". A stored function
                // found below replaces the whole object, including this name.
                dtoFunc.Name = platformService.GetNextName("function");
                dtoFunc.Parameters = new List<uxDtoVariable>();
                dtoFunc.ReturnType = "int";
                dtoFunc.Type = "function";
                // This overrides the "function-mql" value set from the tag just above, so a new
                // function here starts as a drawing function.
                dtoFunc.FunctionTypeType = "function-drawing";
                dtoFunc.ToolTip = dtoFunc.Name + ":" + dtoFunc.FunctionTypeType;
                dtoFunc.Platform = platformService.GetPlatform();
                dtoFunc.HelpTopic = "function";
                uxDtoElement element = dtoFunc as uxDtoElement;
                // The trailing 3 is the same value passed to SaveAsToSystem for functions further
                // down.
                UI.UxUtil.SetDisplayInfo(Globals.Active.ShellService, platformService, ref element, systemName, "treeview-function", Globals.Active.PlatformService.TreeviewFunctionMenu, 3);
                // Admin functions belong to no system: the system name and guid are cleared and a
                // fixed author string is set.
                if (admin)
                {
                    dtoFunc.SystemName = "";
                    dtoFunc.SystemGuid = "";
                    dtoFunc.Author = "priteTo";
                }
                // GetSystem is called with the element guid and returns a function. A non-null
                // result means the function already exists and replaces the default built above.
                uxDtoFunction temp = platformService.GetSystem(tag.ElementGuid);
                if (temp != null)
                {
                    dtoFunc = temp;
                    // A function whose name equals its library function name is a library
                    // original. It is given a fresh generated name and made editable and
                    // non-clonable, so the form works on it under the new name.
                    if(dtoFunc.Name == dtoFunc.LibraryFunctionName)
                    {
                        dtoFunc.Name = platformService.GetNextName(dtoFunc.Name);
                        dtoFunc.bAllowClone = false;
                        dtoFunc.bReadOnly = false;
                    }
                    dtoFunc.Configured = true;
                }
                // Fallback help topic. For example, a stored drawing function with no topic gets
                // "function-drawing".
                if (String.IsNullOrEmpty(dtoFunc.HelpTopic))
                    dtoFunc.HelpTopic = dtoFunc.FunctionTypeType;
                // The wait cursor covers only the construction of the form. It is restored before
                // the dialog is shown, so it is not left on while the user works in the form.
                Cursor cursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                // The fourth argument is true unless the function still carries its library name.
                // After the rename above it is also true for library originals loaded here.
                UI.Forms.form_ConfigureFunction form = new UI.Forms.form_ConfigureFunction(Globals.Active.ShellService, platformService, dtoFunc, dtoFunc.Name != dtoFunc.LibraryFunctionName, admin);
                Cursor.Current = cursor;
                DialogResult result = form.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // Admin path: a read-only function may still be overwritten after the user
                    // answers Yes. The edited copy is then taken from the form's ExtensionData.
                    if(admin)
                    {
                        if (dtoFunc.bReadOnly)
                        {
                            DialogResult dialogResult = MessageBox.Show(dtoFunc.Name + " is read-only. Overwrite?", "Overwrite?", MessageBoxButtons.YesNo);
                            if (dialogResult == DialogResult.No)
                                return;
                        }
                        dtoFunc = form.ExtensionData as uxDtoFunction; // update dtoFunction 
                        // Only functions typed "function-mql" keep their code text on the admin
                        // path; every other type is saved with an empty Code.
                        if (dtoFunc.FunctionTypeType != "function-mql")
                        {
                            dtoFunc.Code = "";
                        }
                    }
                    else
                    {
                        // Non-admin path: read-only functions and functions still named after
                        // their library function are refused. This path does not read
                        // form.ExtensionData, so dtoFunc stays the object originally handed to the
                        // form.
                        if (dtoFunc.bReadOnly || dtoFunc.Name == dtoFunc.LibraryFunctionName && !admin)
                        {
                            MessageBox.Show(dtoFunc.Name + " is read-only. Not saved.");
                            return;
                        }
                    }
                    // The function is marked configured whichever path led here.
                    dtoFunc.Configured = true;
                    // A function still named after its library function skips SaveAsToSystem and
                    // goes only to the database.
                    if(dtoFunc.Name != dtoFunc.LibraryFunctionName) platformService.SaveAsToSystem(ref dtoFunc, Globals.Active.SelectedSystem, "treeview-function", Globals.Active.PlatformService.TreeviewFunctionMenu, 3);
                    platformService.SaveToDatabase(dtoFunc);
                    // Reads the function back by name within the selected system. This lookup uses
                    // SelectedSystem.Name, so it needs a selected system.
                    dtoFunc = platformService.GetFunctionByName(dtoFunc.Name, Globals.Active.SelectedSystem.Name);
                    // For drawing functions, the parameters are pushed into a diagram. The diagram
                    // of the open document with the same guid is used when there is one; otherwise
                    // the system's stored drawings are searched.
                    if (dtoFunc.FunctionTypeType == "function-drawing")
                    {
                        Diagram diagram = null;
                        foreach (NUIDocument document in Globals.Active.DocumentManager.Documents)
                        {
                            if (document.Tag.ToString() == dtoFunc.ElementGuid)
                            {
                                if (document.Client != null && document.Client is DiagramView)
                                {
                                    diagram = (document.Client as DiagramView).Diagram;
                                    document.Text = dtoFunc.Name;
                                }
                                break;
                            }
                        }
                        // With no parameters, no diagram is loaded or changed.
                        if (dtoFunc.Parameters.Count > 0)
                        {
                            if (diagram == null)
                            {
                                // Scans the system's drawing functions in order. Each non-empty
                                // DrawingXml is decoded as ASCII, loaded and updated. Only when
                                // UpdateParameters returns true is that drawing re-encoded, saved
                                // and the scan stopped. For example, if the first drawing returns
                                // false and the second true, only the second is saved.
                                List<uxDtoFunction> functions = platformService.GetDrawingFunctions(dtoFunc.SystemGuid);
                                foreach (uxDtoFunction function in functions)
                                {
                                    if (function.DrawingXml.Length > 0)
                                    {
                                        diagram = new Diagram();
                                        diagram.LoadFromString(Encoding.ASCII.GetString(function.DrawingXml));
                                        if (DrawingUtil.UpdateParameters(dtoFunc.Parameters, diagram))
                                        {
                                            function.DrawingXml = Encoding.ASCII.GetBytes(diagram.SaveToString());
                                            platformService.SaveToDatabase(function);
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The open diagram is updated in place. This branch saves nothing
                                // to the database.
                                DrawingUtil.UpdateParameters(dtoFunc.Parameters, diagram);
                            }
                        }
                    }
                    // Removes the function's existing tree entry before adding it again. The
                    // node-based overload below only adds.
                    NTreeViewEx tv = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(dtoFunc.Type)).FirstOrDefault();
                    if (tv != null)
                    {
                        TreeUtil.RemoveFromTree(dtoFunc, ref tv);
                        TreeUtil.AddTreeNode(dtoFunc, ref tv);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, as in the other dialog flows.
                Globals.Message.Log(ex);
            }
        }

        /// <summary>
        /// Configures a function node. It loads the stored function or builds a new one whose
        /// function type comes from the tag's Value. Native users may edit library originals in
        /// place; other users get a renamed, editable copy. On OK it saves the function, retags the
        /// node, syncs drawing parameters and adds the function to the toolbox tree.
        /// </summary>
        public static void CfgFunction(IPlatformService platformService, TableNode tablenode)
        {
            if (tablenode.Tag != null && tablenode.Tag is uxDtoTagType)
            {
                uxDtoTagType tag = tablenode.Tag as uxDtoTagType;
                if (String.IsNullOrEmpty(tag.ElementGuid)) tag.ElementGuid = Guid.NewGuid().ToString();
                try
                {
                    // A non-null result means a function is already stored under this guid.
                    uxDtoFunction function = platformService.GetSystem(tag.ElementGuid);
                    if (function != null)
                    {
                        // The name matches the library function name, so this is a library
                        // original.
                        if (function.Name == function.LibraryFunctionName)
                        {
                            // Native users keep the library name and therefore edit the original
                            // itself.
                            if (platformService.IsNativeUser(function))
                            {
                                // Load configuration form for native users
                            }
                            else
                            {
                                // Other users get a new generated name and lose the clone and
                                // read-only flags, so the form opens an editable copy.
                                function.Name = platformService.GetNextName(function.Name);
                                function.bAllowClone = false;
                                function.bReadOnly = false;
                            }
                        }
                        function.Configured = true;
                    }
                    else
                    {
                        // New function: its type comes from tag.Value. For example, a node that
                        // CfgElement routed here with "function-mql" starts as that type.
                        function = new uxDtoFunction
                        {
                            ElementGuid = tag.ElementGuid,
                            SystemName = Globals.Active.SelectedSystem.Name,
                            SystemGuid = Globals.Active.SelectedSystem.SystemGuid,
                            FunctionTypeType = tag.Value,
                            Tag = new uxDtoTag()
                        };
                        function.Name = platformService.GetNextName("function");
                        function.Parameters = new List<uxDtoVariable>();
                        function.ReturnType = "int";
                        function.Type = "function";
                        function.FunctionTypeType = tag.Value;
                        function.ToolTip = function.Name + ":" + function.FunctionTypeType;
                        function.Platform = platformService.GetPlatform();
                        function.HelpTopic = "function";
                        uxDtoElement element = function as uxDtoElement;
                        UI.UxUtil.SetDisplayInfo(Globals.Active.ShellService, platformService, ref element, Globals.Active.SelectedSystem.Name, "treeview-function", Globals.Active.PlatformService.TreeviewFunctionMenu, 3);
                    }
                    // Fallback help topic taken from the function type when none is set.
                    if (String.IsNullOrEmpty(function.HelpTopic))
                        function.HelpTopic = function.FunctionTypeType;
                    Cursor cursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    // newElement is "true" unless the function still carries its library name. A
                    // renamed library copy therefore opens as new, while a native user's library
                    // original does not.
                    var args = new Dictionary<string, string>
                    {
                        { "newElement", (function.Name != function.LibraryFunctionName).ToString().ToLower() }
                    };
                    IFormElementConfigurationInterface form = Factories.FactoryFormElementConfiguration.GetConfigurationForm(Globals.Active.ShellService, platformService, function, args);
                    Cursor.Current = cursor;
                    DialogResult result = form.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        // Read-only functions are refused unless the platform reports a native
                        // user. For those users the empty branch lets the save go ahead.
                        if (function.bReadOnly)
                        {
                            if (platformService.IsNativeUser(function))
                            {
                                // Allow overwite of library items for native users
                            }
                            else
                            {
                                MessageBox.Show(function.Name + " is read-only. Not saved.");
                                return;
                            }
                        }
                        function = form.ExtensionData as uxDtoFunction; // update dtoFunc to show we are configured
                        function.Configured = true;
                        // SaveAsToSystem runs only when no function of this name exists in the
                        // selected system and the name differs from the library name. An existing
                        // name or a library original is written straight to the database.
                        uxDtoFunction temp = platformService.GetFunctionByName(function.Name, Globals.Active.SelectedSystem.Name);
                        if (temp == null && function.Name != function.LibraryFunctionName) platformService.SaveAsToSystem(ref function, Globals.Active.SelectedSystem, "treeview-function", Globals.Active.PlatformService.TreeviewFunctionMenu, 3);
                        platformService.SaveToDatabase(function);
                        // Reads the function back from the store, so the caption, document title
                        // and drawing sync use the stored values.
                        function = platformService.GetFunctionByName(function.Name, Globals.Active.SelectedSystem.Name);
                        tablenode.Caption = function.Name;
                        // The node is retagged with the function's type. A later CfgElement call
                        // on this node routes back here for any of the function values.
                        if (tablenode.Tag != null && tablenode.Tag is uxDtoTagType)
                        { }
                        else tablenode.Tag = new uxDtoTagType();
                        (tablenode.Tag as uxDtoTagType).ElementGuid = function.ElementGuid;
                        (tablenode.Tag as uxDtoTagType).Name = "nodetype";
                        (tablenode.Tag as uxDtoTagType).Value = function.FunctionTypeType;
                        // Uses the same parameter sync as the guid overload: the open diagram
                        // first, otherwise the first stored drawing that UpdateParameters changes.
                        if (function.FunctionTypeType == "function-drawing")
                        {
                            Diagram diagram = null;
                            foreach (NUIDocument document in Globals.Active.DocumentManager.Documents)
                            {
                                if (document.Tag.ToString() == function.ElementGuid)
                                {
                                    if (document.Client != null && document.Client is DiagramView )
                                    {
                                        diagram = (document.Client as DiagramView).Diagram;
                                        document.Text = function.Name;
                                    }
                                    break;
                                }
                            }
                            if (function.Parameters.Count > 0)
                            {
                                if (diagram == null)
                                {
                                    List<uxDtoFunction> functions = platformService.GetDrawingFunctions(function.SystemGuid);
                                    foreach (uxDtoFunction f in functions)
                                    {
                                        if (f.DrawingXml.Length > 0)
                                        {
                                            diagram = new Diagram();
                                            diagram.LoadFromString(Encoding.ASCII.GetString(f.DrawingXml));
                                            if (DrawingUtil.UpdateParameters(function.Parameters, diagram))
                                            {
                                                f.DrawingXml = Encoding.ASCII.GetBytes(diagram.SaveToString());
                                                platformService.SaveToDatabase(f);
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    DrawingUtil.UpdateParameters(function.Parameters, diagram);
                                }
                            }
                        }
                        // The function is only added to the tree here; there is no prior removal.
                        NTreeViewEx tv = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(function.Type)).FirstOrDefault();
                        if (tv != null)
                            TreeUtil.AddTreeNode(function, ref tv);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed.
                    Globals.Message.Log(ex);
                }
            }
        }

        /// <summary>
        /// Configures an end node, which is stored as a variable of type "end" with data type
        /// "void". There is no read-only check, no SaveAsToSystem step and no tree update: the
        /// form's result goes straight to the database.
        /// </summary>
        public static void CfgEnd(IPlatformService platformService, TableNode tablenode)
        {
            if (tablenode.Tag != null && tablenode.Tag is uxDtoTagType)
            {
                uxDtoTagType tag = tablenode.Tag as uxDtoTagType;
                if (String.IsNullOrEmpty(tag.ElementGuid)) tag.ElementGuid = Guid.NewGuid().ToString();
                try
                {
                    // Set to true when a stored variable exists. It drives the newElement form
                    // argument.
                    bool beenConfigured = false;
                    uxDtoVariable dtoEnd = platformService.GetVariable(tag.ElementGuid);
                    if (dtoEnd == null)
                    {
                        // A new end element takes its name from the trimmed caption and a value of
                        // "0". Its offset carries the same guid.
                        dtoEnd = new uxDtoVariable
                        {
                            ElementGuid = tag.ElementGuid,
                            SystemName = Globals.Active.SelectedSystem.Name,
                            Name = tablenode.CaptionPlainText.Trim(),
                            SystemGuid = Globals.Active.SelectedSystem.SystemGuid,
                            DataType = "void",
                            Value = "0",
                            VarType = "system", // to tell platform not to register name until configuration has been saved
                            Type = "end",
                            HelpTopic = "end",
                            ToolTip = "End tooltip from dtoEnd",
                            Offset = new uxDtoOffset
                            {
                                ElementGuid = tag.ElementGuid
                            }
                        };
                    }
                    else
                    {
                        beenConfigured = true;
                    }
                    uxDtoElement element = dtoEnd as uxDtoElement;
                    // Uses the same variable tree menu and the value 4 that CfgVariable uses.
                    UI.UxUtil.SetDisplayInfo(Globals.Active.ShellService, platformService, ref element, Globals.Active.SelectedSystem.Name, "treeview-variable", Globals.Active.PlatformService.TreeviewVariableMenu, 4); //end
                    
                    // enableParameter compares the active document's title with the system name,
                    // ignoring case. For example, document "MySys" and system "mysys" give
                    // "false"; any other title gives "true". An active document is required.
                    var args = new Dictionary<string, string>
                    {
                        { "newElement", (!beenConfigured).ToString().ToLower() }, //if not been configured, it is a new element
                        { "enableParameter",(Globals.Active.ActiveDocument.Text.ToLower()!=Globals.Active.SelectedSystem.Name.ToLower()).ToString().ToLower() }
                    };
                    IFormElementConfigurationInterface form = Factories.FactoryFormElementConfiguration.GetConfigurationForm(Globals.Active.ShellService, platformService, dtoEnd, args);
                    DialogResult result = form.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        // The form's edited copy replaces the local DTO before saving.
                        dtoEnd = form.ExtensionData as uxDtoVariable;
                        platformService.SaveToDatabase(dtoEnd);
                        dtoEnd = platformService.GetVariable(dtoEnd.ElementGuid);
                        // The caption shows the name and value together, for example "x = 0".
                        tablenode.Caption = dtoEnd.Name + " = " + dtoEnd.Value;
                        tablenode.ToolTip = dtoEnd.ElementGuid; // use to store element guid -- used when adding element from drag between treeviews
                        // The node is retagged as "end" under the stored guid.
                        if (tablenode.Tag != null && tablenode.Tag is uxDtoTagType)
                        { }
                        else tablenode.Tag = new uxDtoTagType();
                        (tablenode.Tag as uxDtoTagType).ElementGuid = dtoEnd.ElementGuid;
                        (tablenode.Tag as uxDtoTagType).Name = "nodetype";
                        (tablenode.Tag as uxDtoTagType).Value = "end";
                    }
                }
                catch (Exception ex)
                {
                    Globals.Message.Log(ex);
                }
            }
        }

        /// <summary>
        /// Configures a variable node. It follows the end-node flow but adds SaveAsToSystem and a
        /// toolbox tree update that depends on VarType. It also tracks whether this node has been
        /// saved before through the tag Source "beenSaved".
        /// </summary>
        public static void CfgVariable(IPlatformService platformService, TableNode tablenode)
        {
            if (tablenode.Tag != null && tablenode.Tag is uxDtoTagType)
            {
                uxDtoTagType tag = tablenode.Tag as uxDtoTagType;
                if (String.IsNullOrEmpty(tag.ElementGuid)) tag.ElementGuid = Guid.NewGuid().ToString();
                try
                {
                    bool beenConfigured = false;
                    uxDtoVariable uxDtoVar = platformService.GetVariable(tag.ElementGuid);
                    if (uxDtoVar == null)
                    {
                        uxDtoVar = new uxDtoVariable
                        {
                            ElementGuid = tag.ElementGuid,
                            SystemName = Globals.Active.SelectedSystem.Name,
                            Name = tablenode.CaptionPlainText.Trim(),
                            SystemGuid = Globals.Active.SelectedSystem.SystemGuid,
                            DataType = "double",
                            Value = "0",
                            VarType = "system", // to tell platform not to register name until configuration has been saved
                            Type = "variable",
                            HelpTopic = "variable",
                            ToolTip = "Variable tooltip from dtoVariable",
                            Offset = new uxDtoOffset
                            {
                                ElementGuid = tag.ElementGuid
                            }
                        };
                    }
                    else
                    {
                        beenConfigured = true;
                    }
                    // Name and value are captured before the form runs, so a value-only edit can
                    // be detected afterwards.
                    var originalName = uxDtoVar.Name;
                    var originalValue = uxDtoVar.Value;
                    // Source is set to "beenSaved" further down after each successful save. A node
                    // that has already been through this dialog therefore skips the clone step.
                    bool beenSaved = (tag.Source == "beenSaved");
                    uxDtoElement element = uxDtoVar as uxDtoElement;
                    // The trailing 4 is the same value used in the SaveAsToSystem call for
                    // variables below.
                    UI.UxUtil.SetDisplayInfo(Globals.Active.ShellService, platformService, ref element, Globals.Active.SelectedSystem.Name, "treeview-variable", Globals.Active.PlatformService.TreeviewVariableMenu, 4);

                    var args = new Dictionary<string, string>
                    {
                        { "newElement", (!beenConfigured).ToString().ToLower() }, //if not been configured, it is a new element
                        { "enableParameter",(Globals.Active.ActiveDocument.Text.ToLower()!=Globals.Active.SelectedSystem.Name.ToLower()).ToString().ToLower() }
                    };
                    IFormElementConfigurationInterface form = Factories.FactoryFormElementConfiguration.GetConfigurationForm(Globals.Active.ShellService, platformService, uxDtoVar, args);
                    DialogResult result = form.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        uxDtoVar = form.ExtensionData as uxDtoVariable;
                        if (!beenSaved)
                        {
                            // Example: a node never saved holds "x" with value "0", and the form
                            // returns "x" with "5". The variable is cloned under a fresh guid and
                            // the node is re-pointed at the clone. A rename, or any edit on an
                            // already saved node, keeps the current guid.
                            if (originalName == uxDtoVar.Name && originalValue != uxDtoVar.Value) // Value was changed, so create a new one and save as
                            {
                                uxDtoVariable newUxDtoVar = platformService.Clone(uxDtoVar, Guid.NewGuid().ToString());
                                uxDtoVar = newUxDtoVar;
                            }
                        }
                        // Unlike end nodes, variables pass through SaveAsToSystem before the
                        // database write.
                        platformService.SaveAsToSystem(ref uxDtoVar, Globals.Active.SelectedSystem, "treeview-variable", Globals.Active.PlatformService.TreeviewVariableMenu, 4);
                        platformService.SaveToDatabase(uxDtoVar);
                        uxDtoVar = platformService.GetVariable(uxDtoVar.ElementGuid);
                        // The caption shows the stored name and value, for example "x = 5".
                        tablenode.Caption = uxDtoVar.Name + " = " + uxDtoVar.Value;
                        tablenode.ToolTip = uxDtoVar.ElementGuid; // use to store element guid -- used when adding element from drag between treeviews
                        // The node is retagged, and Source is set so later runs of this method
                        // treat the node as already saved.
                        if (tablenode.Tag != null && tablenode.Tag is uxDtoTagType)
                        { }
                        else tablenode.Tag = new uxDtoTagType();
                        (tablenode.Tag as uxDtoTagType).ElementGuid = uxDtoVar.ElementGuid;
                        (tablenode.Tag as uxDtoTagType).Name = "nodetype";
                        (tablenode.Tag as uxDtoTagType).Value = "variable";
                        (tablenode.Tag as uxDtoTagType).Source = "beenSaved";
                        // Picks the first toolbox tree whose Tag ends with the variable's type.
                        NTreeViewEx tv = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(uxDtoVar.Type)).FirstOrDefault();
                        if (tv != null)
                        {

                            // The comparison ignores case. "parameter" and "extern" variables are
                            // removed from the tree and all others are added. For example, VarType
                            // "Parameter" is removed.
                            if (uxDtoVar.VarType.ToLower() != "parameter" && uxDtoVar.VarType.ToLower() != "extern")
                            {
                                TreeUtil.AddTreeNode(uxDtoVar, ref tv);
                            }
                            else
                            {
                                TreeUtil.RemoveFromTree(uxDtoVar, ref tv);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Globals.Message.Log(ex);
                }
            }
        }

        /// <summary>
        /// Configures a logic node. A new logic element is named by GetNextName("logic") rather
        /// than by the node caption. It uses the same read-only rule as loops.
        /// </summary>
        public static void CfgLogic(IPlatformService platformService, TableNode tablenode)
        {
            if (tablenode.Tag != null && tablenode.Tag is uxDtoTagType)
            {
                uxDtoTagType tag = tablenode.Tag as uxDtoTagType;
                if (String.IsNullOrEmpty(tag.ElementGuid)) tag.ElementGuid = Guid.NewGuid().ToString();
                try
                {
                    bool beenConfigured = false;
                    string originalName = "";
                    uxDtoLogic dtoLogic = platformService.GetUxLogic(tag.ElementGuid);
                    if (dtoLogic == null)
                    {
                        dtoLogic = new uxDtoLogic(Globals.Active.SelectedSystem.Name, platformService.GetNextName("logic"));
                        dtoLogic.Type = "logic";
                        dtoLogic.HelpTopic = "logic";
                    }
                    else
                    {
                        // The stored name is kept, so the read-only check below can tell whether
                        // the form renamed the element.
                        beenConfigured = true;
                        originalName = dtoLogic.Name;
                    }
                    uxDtoElement element = dtoLogic as uxDtoElement;
                    // The trailing 5 is the same value passed to SaveAsToSystem for logic below.
                    UI.UxUtil.SetDisplayInfo(Globals.Active.ShellService, platformService, ref element, Globals.Active.SelectedSystem.Name, "treeview-logic", Globals.Active.PlatformService.TreeviewLogicMenu, 5);
                    var args = new Dictionary<string, string>
                    {
                        { "newElement", (!beenConfigured).ToString().ToLower() } //if not been configured, it is a new element
                    };
                    IFormElementConfigurationInterface form = Factories.FactoryFormElementConfiguration.GetConfigurationForm(Globals.Active.ShellService, platformService, dtoLogic, args);
                    DialogResult result = form.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        // A read-only logic element is refused only when the form returns it with
                        // its original name unchanged.
                        if (dtoLogic.bReadOnly && originalName == (form.ExtensionData as uxDtoLogic).Name)
                        {
                            MessageBox.Show(dtoLogic.Name + " is read-only. Not saved.");
                            return;
                        }
                        dtoLogic = form.ExtensionData as uxDtoLogic;
                        // Passed by ref, so the platform may replace the object before
                        // SaveToDatabase writes it.
                        platformService.SaveAsToSystem(ref dtoLogic, Globals.Active.SelectedSystem, "treeview-logics", Globals.Active.PlatformService.TreeviewLogicMenu, 5);
                        platformService.SaveToDatabase(dtoLogic);
                        // Reads the logic back so the caption and tree show the stored name.
                        dtoLogic = platformService.GetUxLogic(dtoLogic.ElementGuid);
                        tablenode.Caption = dtoLogic.Name;
                        if (tablenode.Tag != null && tablenode.Tag is uxDtoTagType)
                        { }
                        else tablenode.Tag = new uxDtoTagType();
                        // Keeps a typed reference to the tag so its three fields are set without
                        // casting again.
                        uxDtoTagType dto = (tablenode.Tag as uxDtoTagType);
                        dto.ElementGuid = dtoLogic.ElementGuid;
                        dto.Name = "nodetype";
                        dto.Value = "logic";
                        // Picks the first toolbox tree whose Tag ends with "logic" and adds the
                        // element; nothing happens if no tree matches.
                        NTreeViewEx tv = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(dtoLogic.Type)).FirstOrDefault();
                        if (tv != null)
                            TreeUtil.AddTreeNode(dtoLogic, ref tv);
                    }
                }
                catch (Exception ex)
                {
                    Globals.Message.Log(ex);
                }
            }
        }

        /// <summary>
        /// Routes a node to the right configuration method according to its tag value. Nodes
        /// without a uxDtoTagType tag are ignored.
        /// </summary>
        public static void CfgElement(IPlatformService platformService, TableNode tablenode)
        {
            if (tablenode.Tag != null && tablenode.Tag is uxDtoTagType)
            {
                uxDtoTagType tag = tablenode.Tag as uxDtoTagType;
                // The value is lowercased before matching, so for example "Loop" also reaches
                // CfgLoop.
                switch (tag.Value.ToLower())
                {
                    case "start":
                        CfgStart(platformService, tablenode);
                        break;
                    case "variable":
                        CfgVariable(platformService, tablenode);
                        break;
                    // All five function values share the node-based CfgFunction, which reads the
                    // exact type from the tag itself.
                    case "function":
                    case "function-drawing":
                    case "function-mql":
                    case "function-platform":
                    case "function-icustom":
                        CfgFunction(platformService, tablenode);
                        break;
                    case "end":
                        CfgEnd(platformService, tablenode);
                        break;
                    case "logic":
                        CfgLogic(platformService, tablenode);
                        break;
                    case "loop":
                        CfgLoop(platformService, tablenode);
                        break;
                    default:
                        // Any other value is treated as an extension name. The lookup uses
                        // tag.Value in its original case, and the extension receives the trimmed
                        // caption and the tag. If no extension is found, the unknown value is
                        // logged.
                        INodeElementConfigurationInterface extension = Globals.Active.ShellService.GetExtension<INodeElementConfigurationInterface>(tag.Value);
                        if (extension != null)
                            extension.Run(tablenode.CaptionPlainText.Trim(),tag);
                        else
                            Globals.Message.Log("Unknown NodeType:" + tag.Value);
                        break;
                }
            }
        }
    }


}
