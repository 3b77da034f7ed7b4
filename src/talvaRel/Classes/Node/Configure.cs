/*
 * Opens a modal configuration dialog for a diagram node or a library function, then writes the
 * edited data to the platform database and refreshes the editor views that show it. Each editor
 * follows the same path: take the node's element guid, or create one, and load any stored row with
 * that guid into a dto. It then shows a form bound to that dto and, on OK, writes the dto through
 * a PlatformDAL, updating the found row or adding a new one. Most editors then rewrite the node's
 * caption and TagType and refresh the matching toolbox tree. CfgElement picks the editor from the
 * tag's Value, and each editor logs its exceptions through Globals.Message instead of rethrowing
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using talvaRel.BLL;
using talvaRel.Classes.Drawing;
using talvaRel.Classes.Tree;
using talvaRel.Model;
using talvaRel.UX.Controls;
using talvaRel.UX.Forms;
using System.Text;

namespace talvaRel.Classes.Node
{
    /// <summary>
    /// Holds no state of its own; every editor reads the selected system, the open documents and
    /// the toolbox trees from Globals and FormFactory at the moment it runs.
    /// </summary>
    public static class Configure
    {
        #region Start Editor

        /// <summary>
        /// Edits a start node's Element row. Nothing happens unless the node's Tag is a TagType. A
        /// missing guid is written onto the tag itself, so the node keeps that guid even if the
        /// dialog is cancelled.
        /// </summary>
        public static void CfgStart(TableNode tablenode)
        {
            if (tablenode.Tag != null && tablenode.Tag is TagType)
            {
                var tag = tablenode.Tag as TagType;
                if (string.IsNullOrEmpty(tag.ElementGuid)) tag.ElementGuid = Guid.NewGuid().ToString();
                try
                {
                    var dtoStart = new dtoElement(tag.ElementGuid);
                    // Stays empty when no stored row exists; the read-only check after the dialog
                    // compares the edited name against it.
                    var originalName = "";
                    using (var dal = new PlatformDAL<Element>())
                    {
                        var op = dal.Table.Where(el => el.ElementGuid == tag.ElementGuid).FirstOrDefault();
                        if (op != null)
                        {
                            originalName = op.Name;
                            dtoStart.Set(op);
                            // A loaded element is shown with cloning turned off; only the dto's
                            // flag changes, and that dto is what op.Set receives on save.
                            if (dtoStart.bAllowClone) dtoStart.bAllowClone = false;
                        }
                    }
                    var frmStart = new form_ConfigureStart(dtoStart);
                    if (frmStart.ShowDialog() == DialogResult.OK)
                    {
                        // A read-only element is refused only when its name was left unchanged.
                        // For example, a stored read-only element named A is not saved when OK is
                        // pressed with the name A, but it is saved when the name is changed to B.
                        if (dtoStart.bReadOnly && originalName == dtoStart.Name)
                        {
                            MessageBox.Show(dtoStart.Name + " is read-only. Not saved.");
                            return;
                        }
                        // A new DAL context re-reads the row after the dialog, by the dto's
                        // ElementGuid. Saving the same node a second time therefore updates the
                        // row that the first save added.
                        using (var dal = new PlatformDAL<Element>())
                        {
                            var op = dal.Table.Where(el => el.ElementGuid == dtoStart.ElementGuid).FirstOrDefault();
                            if (op != null) op.Set(dtoStart, false);
                            else
                            {
                                op = new Element();
                                op.Set(dtoStart, false);
                                dal.Table.Add(op);
                            }
                            dal.SaveChanges();
                        }
                        // Each option control on the form saves its own Option after the element
                        // row is committed; this happens only on OK.
                        var opt = new Options();
                        foreach (cOptionBase c in frmStart.OptionControls) opt.Save(c.Option);
                    }
                }
                catch (Exception ex) { Globals.Message.Log(ex); }
            }
        }

		#endregion
		
        #region Function Editor

        /// <summary>
        /// Edits a function picked by guid rather than by a diagram node, optionally in admin mode.
        /// A blank or whitespace guid gets a fresh one, so the dialog then starts a new function of
        /// type function-mql.
        /// </summary>
        public static void CfgFunction(string guid, bool admin, bool edit=false)
        {
            var tag = new TagType()
            {
                ElementGuid = string.IsNullOrWhiteSpace(guid) ? Guid.NewGuid().ToString() : guid,
                Value = "function-mql"
            };
            try
            {
                // With no selected system, the name and guid fall back to empty strings, so this
                // overload can run without a selected system.
                var sName = Globals.Active.SelectedSystem == null ? "" : Globals.Active.SelectedSystem.Name;
                var sGuid = Globals.Active.SelectedSystem == null ? "" : Globals.Active.SelectedSystem.SystemGuid;
                var dtoFunc = new dtoFunction(tag.ElementGuid, sName)
                                  {
                                      SystemGuid = sGuid,
                                      FunctionTypeType = tag.Value
                                  };
                // In admin mode, the system name and guid are cleared so the saved row is tied to
                // no system, and the author field is set to a fixed string.
                if (admin)
                {
                    dtoFunc.SystemName = "";
                    dtoFunc.SystemGuid = "";
                    dtoFunc.Author = "priteTo";
                }
                using (var dal = new PlatformDAL<Function>())
                {
                    var op = dal.Table.Where(el => el.ElementGuid == tag.ElementGuid).FirstOrDefault();
                    if (op != null)
                    {
                        // When the stored row's name differs from its library name, the dto gets
                        // the next name from Utils.GetNextName and its clone and read-only flags
                        // are cleared. dtoFunc.Set(op) runs afterwards, so any of these fields it
                        // copies from the row replace the values set here.
                        if (op.Name != op.LibraryFunctionName)
                        {
                            dtoFunc.Name = Utils.GetNextName(dtoFunc.Name);
                            dtoFunc.bAllowClone = false;
                            dtoFunc.bReadOnly = false;
                        }
                        dtoFunc.Set(op);
                        dtoFunc.Configured = true;
                    }
                }
                // HelpTopic falls back to the function type, for example function-mql, when
                // neither the row nor the dto supplied one.
                if (string.IsNullOrEmpty(dtoFunc.HelpTopic)) dtoFunc.HelpTopic = dtoFunc.FunctionTypeType;

                // The wait cursor covers only the form's construction. The previous cursor is
                // restored before ShowDialog, so the user edits with the normal pointer.
                var cursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                // The second argument is true when the function's name differs from its library
                // name.
                var frmFunc = new form_ConfigureFunction(dtoFunc, dtoFunc.Name != dtoFunc.LibraryFunctionName, new ListBuilder(), admin);
                Cursor.Current = cursor;

                if (frmFunc.ShowDialog() == DialogResult.OK)
                {
                    // An admin may overwrite a read-only function after confirming with Yes, and
                    // Code is cleared for every type other than function-mql. A non-admin save is
                    // refused when the function is read-only or still has its library name, so a
                    // library function must be renamed before a user's version is stored.
                    if (admin)
					{
						if (dtoFunc.bReadOnly && MessageBox.Show(dtoFunc.Name + " is read-only. Overwrite?", "Overwrite?", MessageBoxButtons.YesNo) == DialogResult.No) return;
						if (dtoFunc.FunctionTypeType != "function-mql") dtoFunc.Code = "";
					}	
					else if (dtoFunc.bReadOnly || (dtoFunc.Name == dtoFunc.LibraryFunctionName && !admin))
                    {
                        MessageBox.Show(dtoFunc.Name + " is read-only. Not saved.");
                        return;
                    }
                    dtoFunc.Configured = true;

                    // Only a function whose name differs from its library name is added to the
                    // selected system, passing the function tree-view name, the function menu name
                    // and the value 3.
                    if (dtoFunc.Name != dtoFunc.LibraryFunctionName)
                        dtoFunc.SaveAsToSystem(Globals.Active.SelectedSystem, "treeview-function", Globals.TreeviewMenuNames.FunctionMenu, 3);

                    // Writes the function row: an existing row with the dto's guid is updated,
                    // otherwise a new Function is added.
                    using (var dal = new PlatformDAL<Function>())
                    {
                        var op = dal.Table.Where(el => el.ElementGuid == dtoFunc.ElementGuid).FirstOrDefault();
                        if (op != null)
                            op.Set(dtoFunc);
                        else
                        {
                            op = new Function();
                            op.Set(dtoFunc);
                            dal.Table.Add(op);
                        }
                        dal.SaveChanges();
                    }

                    // Every Variable row whose FunctionParameterGuid equals this literal marker is
                    // deleted in its own context and commit, after the function row is saved.
                    using (var dal = new PlatformDAL<Variable>())
                    {
                        var parmsx = dal.Table.Where(v => v.FunctionParameterGuid == "_666_").ToList();
                        foreach (var p in parmsx) dal.Table.Remove(p);
                        dal.SaveChanges();
                    }

                    // For a drawing function, the edited parameters must reach a diagram. If a
                    // document whose Tag equals the guid is open with a DiagramView, its tab is
                    // renamed and its live Diagram is used.
                    if (dtoFunc.FunctionTypeType == "function-drawing")
                    {
                        Diagram diagram = null;
                      
                        foreach (NUIDocument doc in Globals.Active.DocumentManager.Documents)
                            if (doc.Tag.ToString() == dtoFunc.ElementGuid)
                            {
                                // A matching document whose client is not a DiagramView stops the
                                // search without renaming it, leaving diagram null so stored
                                // drawings are updated instead.
                                if (doc.Client == null || ((doc.Client as DiagramView) == null)) break;
								diagram = ((doc.Client as DiagramView).Diagram);
                                doc.Text = dtoFunc.Name;
                                break;
                            }
						// A function with no parameters touches no diagram at all.
						if (dtoFunc.Parameters.Count > 0)
						{
							// With no open diagram, each stored drawing function of the same
							// system that has non-empty DrawingXml is loaded and updated in turn.
							// The loop commits and stops at the first one for which
							// UpdateParameters returns true, so at most one stored drawing is
							// rewritten per save.
							if (diagram == null)
							{
								using (var dal = new PlatformDAL<Function>())
								{
									var lsDrawings = dal.Table.Where(el=>el.SystemGuid == dtoFunc.SystemGuid && el.FunctionTypeType == "function-drawing").ToList();
									foreach (var drawingfunction in lsDrawings)
										if (drawingfunction.DrawingXml.Length > 0)
										{
											diagram = new Diagram();
											// DrawingXml holds the diagram's saved string as ASCII
											// bytes; it is decoded the same way it is encoded
											// below.
											diagram.LoadFromString(Encoding.ASCII.GetString(drawingfunction.DrawingXml));
											if (DrawingUtil.UpdateParameters(dtoFunc.Parameters, diagram))
											{
												drawingfunction.DrawingXml = Encoding.ASCII.GetBytes(diagram.SaveToString());
												dal.SaveChanges();
												break;
											}
										}
								}
							}
							else
							{
								// An open diagram is updated in memory only; nothing is written to
								// DrawingXml in the database here.
								DrawingUtil.UpdateParameters(dtoFunc.Parameters, diagram);
							}
						}
                    }

                    // The toolbox tree is found by a Tag ending with the dto's Type. The
                    // function's node is removed and added again so the tree shows the new name;
                    // with no matching tree, this step is skipped.
                    NTreeViewEx treeview = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(dtoFunc.Type)).FirstOrDefault();
                    if (treeview != null) { TreeUtil.RemoveFromTree(dtoFunc, ref treeview); TreeUtil.AddTreeNode(dtoFunc, ref treeview); }
                }
            }
            catch (Exception ex) { Globals.Message.Log(ex); }
        }

        /// <summary>
        /// Edits the function behind a diagram node. SelectedSystem is dereferenced directly, so
        /// with no selected system the constructor throws and the catch only logs it.
        /// </summary>
        public static void CfgFunction(TableNode tablenode)
        {
            if (tablenode.Tag != null && tablenode.Tag is TagType)
            {
                var tag = tablenode.Tag as TagType;
                if (string.IsNullOrEmpty(tag.ElementGuid)) tag.ElementGuid = Guid.NewGuid().ToString();
                try
                {
                    var dtoFunc = new dtoFunction(tag.ElementGuid, Globals.Active.SelectedSystem.Name)
                                      {
                                          SystemGuid = Globals.Active.SelectedSystem.SystemGuid
                                      };
                    // The function type comes from the node's tag, for example function-drawing,
                    // and may be replaced by the stored row through Set(op).
                    dtoFunc.FunctionTypeType = tag.Value;
                    using (var dal = new PlatformDAL<Function>())
                    {
                        var op = dal.Table.Where(el => el.ElementGuid == tag.ElementGuid).FirstOrDefault();
                        if (op != null)
                        {
                            dtoFunc.Set(op);

                            // Here the test is equality: a stored function that still has its
                            // library name gets the next name from Utils.GetNextName, and its
                            // clone and read-only flags are cleared. This runs after Set(op), so
                            // the changed values reach the dialog.
                            if (dtoFunc.Name == dtoFunc.LibraryFunctionName)
                            {
                                dtoFunc.Name = Utils.GetNextName(dtoFunc.Name);
                                dtoFunc.bAllowClone = false;
                                dtoFunc.bReadOnly = false;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(dtoFunc.HelpTopic)) dtoFunc.HelpTopic = dtoFunc.FunctionTypeType;

                    var cursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    // The last argument false opens the form in non-admin mode.
                    var frmFunc = new form_ConfigureFunction(dtoFunc, (dtoFunc.Name != dtoFunc.LibraryFunctionName), new ListBuilder(), false);
                    Cursor.Current = cursor;

                    if (frmFunc.ShowDialog() == DialogResult.OK)
                    {
                        // Any read-only function is refused here; there is no confirmation path as
                        // in the admin branch of the guid overload.
                        if (dtoFunc.bReadOnly) { MessageBox.Show(dtoFunc.Name + " is read-only. Not saved."); return; }
                        dtoFunc.Configured = true;

                        // As in the guid overload, only a function with a name that differs from
                        // its library name is added to the system's function menu.
                        if (dtoFunc.Name != dtoFunc.LibraryFunctionName)
                            dtoFunc.SaveAsToSystem(Globals.Active.SelectedSystem, "treeview-function", Globals.TreeviewMenuNames.FunctionMenu, 3);

                        using (var dal = new PlatformDAL<Function>())
                        {
                            var op = dal.Table.Where(el => el.ElementGuid == dtoFunc.ElementGuid).FirstOrDefault();
                            if (op != null)
                                op.Set(dtoFunc);
                            else
                            {
                                op = new Function();
                                op.Set(dtoFunc);
                                dal.Table.Add(op);
                            }
                            dal.SaveChanges();
                        }

                        // Deletes the Variable rows that carry the same marker
                        // FunctionParameterGuid as in the guid overload.
                        using (var dal = new PlatformDAL<Variable>())
                        {
                            var parms = dal.Table.Where(v => v.FunctionParameterGuid == "_666_").ToList();
                            foreach (var p in parms) dal.Table.Remove(p);
                            dal.SaveChanges();
                        }
                        // Relabels the node with the saved name and rewrites its TagType with the
                        // saved guid and function type, so a later CfgElement call sends it back
                        // to this editor.
                        tablenode.Caption = dtoFunc.Name;
						// The TagType is recreated if the node's Tag is no longer one, so the
						// casts on the next three lines cannot yield null.
						if ((tablenode.Tag == null || !(tablenode.Tag is TagType))) tablenode.Tag = new TagType();
						(tablenode.Tag as TagType).ElementGuid = dtoFunc.ElementGuid;
						(tablenode.Tag as TagType).Name = "nodetype";
						(tablenode.Tag as TagType).Value = dtoFunc.FunctionTypeType;
                        // Uses the same drawing update as the guid overload: rename and update an
                        // open diagram, or rewrite at most one stored drawing.
                        if (dtoFunc.FunctionTypeType == "function-drawing")
                        {
							Diagram diagram = null;
							foreach (NUIDocument doc in Globals.Active.DocumentManager.Documents)
								if (doc.Tag.ToString() == dtoFunc.ElementGuid)
								{
									if (doc.Client == null || ((doc.Client as DiagramView) == null)) break;
									diagram = (doc.Client as DiagramView).Diagram;
									doc.Text = dtoFunc.Name;
									break;
								}
							if (dtoFunc.Parameters.Count > 0)
							{
								// drawings are not open, open them to update the parameters
								if (diagram == null)
								{
									using (var dal = new PlatformDAL<Function>())
									{
                                        var lsDrawings = dal.Table.Where(el=>el.SystemGuid == dtoFunc.SystemGuid && el.FunctionTypeType == "function-drawing").ToList();
										foreach (var drawingfunction in lsDrawings)
											if (drawingfunction.DrawingXml.Length > 0)
											{
												diagram = new Diagram();
												diagram.LoadFromString(Encoding.ASCII.GetString(drawingfunction.DrawingXml));
												if (DrawingUtil.UpdateParameters(dtoFunc.Parameters, diagram))
												{
													drawingfunction.DrawingXml = Encoding.ASCII.GetBytes(diagram.SaveToString());
													dal.SaveChanges();
													break;
												}
											}
									}
								}
								else
								{
									DrawingUtil.UpdateParameters(dtoFunc.Parameters, diagram);
								}
							}
						}
					
                        // Only AddTreeNode is called here; unlike the guid overload, no
                        // RemoveFromTree comes first.
                        NTreeViewEx treeview = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(dtoFunc.Type)).FirstOrDefault();
                        if (treeview != null) { TreeUtil.AddTreeNode(dtoFunc, ref treeview); }
                    }
                }
                catch (Exception ex) { Globals.Message.Log(ex); }
            }
        }

        #endregion

        #region End Editor

        /// <summary>
        /// Edits an end node, stored as a Variable row with Type end and DataType void. The node's
        /// trimmed caption text seeds the dto's name.
        /// </summary>
        public static void CfgEnd(TableNode tablenode)
        {
            if (tablenode.Tag != null && tablenode.Tag is TagType)
            {
                var tag = tablenode.Tag as TagType;
                if (string.IsNullOrEmpty(tag.ElementGuid)) tag.ElementGuid = Guid.NewGuid().ToString();
                try
                {
                    // Becomes true only when a stored row is found, and is passed to the form as
                    // its second argument.
                    var forceUserToCongifure = false;
                    var dtoEnd = new dtoVariable(tag.ElementGuid, Globals.Active.SelectedSystem.Name, tablenode.CaptionPlainText.Trim()) { Type = "end", HelpTopic = "end", ToolTip = "End tooltip from dtoEnd", DataType = "void" };

                    using (var dal = new PlatformDAL<Variable>())
                    {
                        var op = dal.Table.Where(el => el.ElementGuid == tag.ElementGuid).FirstOrDefault();
                        if (op != null)
                        {
                            dtoEnd.Set(op);
                            forceUserToCongifure = true;
                        }
                    }

                    // True when the active document's title differs from the selected system's
                    // name, ignoring case. For example, a document titled Sys1 with a system named
                    // sys1 gives false.
                    var bStandalone = Globals.Active.ActiveDocument.Text.ToLower() == Globals.Active.SelectedSystem.Name.ToLower() ? false : true;
                    var frmEnd = new form_ConfigureVariable(dtoEnd, forceUserToCongifure, new ListBuilder(), bStandalone, false, true, true, false);

                    if (frmEnd.ShowDialog() == DialogResult.OK)
                    {
                        using (var dal = new PlatformDAL<Variable>())
                        {
                            var op = dal.Table.Where(el => el.ElementGuid == dtoEnd.ElementGuid).FirstOrDefault();
                            if (op != null)
                            {
                                // The stored row is wrapped in a dto and compared with the edited
                                // one using !=; the database changes only when this reports a
                                // difference.
                                var opOriginal = new dtoVariable(op, "");
                                if (dtoEnd != opOriginal)
                                {
                                    // A changed name does not rename the stored row. The edited
                                    // dto is cloned under a fresh guid and added as a new
                                    // Variable, the old row stays in place, and dtoEnd becomes the
                                    // clone so the node is retagged with the new guid. An
                                    // unchanged name updates the row in place.
                                    if (dtoEnd.Name != op.Name)
                                    {
                                        var t = dtoEnd.Clone(Guid.NewGuid().ToString());
                                        var c = new Variable();
                                        c.Set(t, false);
                                        dal.Table.Add(c);
                                        dtoEnd = t;
                                    }
                                    else op.Set(dtoEnd, false);
                                }
                            }
                            else
                            {
                                // A new row gets fresh Offset and Tag objects and
                                // FunctionParameterGuid "0" before the dto's values are copied
                                // into it.
                                var c = new Variable { Offset = new Offset(), Tag = new Tag(), FunctionParameterGuid = "0" };
                                c.Set(dtoEnd, false);
                                dal.Table.Add(c);
                            }
                            dal.SaveChanges();
                        }
                        // The caption shows name and value, for example "Exit = true", and the
                        // tooltip holds the element guid.
                        tablenode.Caption = dtoEnd.Name + " = " + dtoEnd.Value;
                        tablenode.ToolTip = dtoEnd.ElementGuid;
                        if ((tablenode.Tag == null || !(tablenode.Tag is TagType))) tablenode.Tag = new TagType();
                        (tablenode.Tag as TagType).ElementGuid = dtoEnd.ElementGuid;
                        (tablenode.Tag as TagType).Name = "nodetype";
                        (tablenode.Tag as TagType).Value = "end";
                    }
                }
                catch (Exception ex) { Globals.Message.Log(ex); }
            }
        }

        #endregion

        #region Variable Editor

        /// <summary>
        /// Edits a variable node. The variable is added to the system's variable menu, its Variable
        /// row is written, and changes to its definition are copied to other variables with the
        /// same name.
        /// </summary>
        public static void CfgVariable(TableNode tablenode)
        {
            if (tablenode.Tag != null && tablenode.Tag is TagType)
            {
                var tag = tablenode.Tag as TagType;
                if (string.IsNullOrEmpty(tag.ElementGuid)) tag.ElementGuid = Guid.NewGuid().ToString();
                try
                {
                    var forceUserToCongifure = false;
                    var dtoVar = new dtoVariable(tag.ElementGuid, Globals.Active.SelectedSystem.Name, tablenode.CaptionPlainText.Trim())
                                     {
                                         SystemGuid = Globals.Active.SelectedSystem.SystemGuid
                                     };
                    using (var dal = new PlatformDAL<Variable>())
                    {
                        var op = dal.Table.Where(el => el.ElementGuid == tag.ElementGuid).FirstOrDefault();
                        if (op != null)
                        {
                            dtoVar.Set(op);
                            forceUserToCongifure = true;
                        }
                    }
                    var bStandalone = Globals.Active.ActiveDocument.Text.ToLower() == Globals.Active.SelectedSystem.Name.ToLower() ? false : true;
                    var frmVar = new form_ConfigureVariable(dtoVar, forceUserToCongifure, new ListBuilder(), bStandalone, true, true, true, false);
                    if (frmVar.ShowDialog() == DialogResult.OK)
                    {
                        // SaveAsToSystem runs before the row is written and uses the dto's guid at
                        // that point; a clone made below gets a different guid.
                        dtoVar.SaveAsToSystem(Globals.Active.SelectedSystem, "treeview-variable", Globals.TreeviewMenuNames.VariableMenu, 4);
                        using (var dal = new PlatformDAL<Variable>())
                        {
                            var op = dal.Table.Where(el => el.ElementGuid == dtoVar.ElementGuid).FirstOrDefault();
                            if (op != null)
                            {
                                var opOriginal = new dtoVariable(op, "");
                                if (dtoVar != opOriginal)
                                {
                                    // A new row is cloned when the name changed or when the tag's
                                    // Source is treeview. In both cases the stored row keeps its
                                    // values and the node moves to the clone's guid.
                                    if ((dtoVar.Name != op.Name) || tag.Source == "treeview")
                                    {
                                        var t = dtoVar.Clone(Guid.NewGuid().ToString());
                                        var c = new Variable();
                                        c.Set(t, false);
                                        dal.Table.Add(c);
                                        dtoVar = t;
                                    } else op.Set(dtoVar, false);
                                    // Propagation runs only after an in-place update: after a
                                    // clone, dtoVar holds a new guid and this test fails. The
                                    // targets are the other rows with the same name whose Type,
                                    // compared in lower case, is variable.
                                    if (dtoVar.Name == op.Name && dtoVar.ElementGuid == op.ElementGuid)
                                        foreach (var x in dal.Table.Where(el => el.Name == op.Name && el.Type.ToLower()=="variable" && el.ElementGuid != dtoVar.ElementGuid).ToList())
                                        {
                                            // The test depends only on dtoVar and opOriginal, so
                                            // its result is the same for every row. When the edit
                                            // changed only Value, the other rows are left alone
                                            // and each keeps its own value; any other change
                                            // copies every field, Value included.
                                            if (!dtoVar.EqualsExceptValue(opOriginal))
                                            {
                                                x.DataType = dtoVar.DataType;
                                                x.VarType = dtoVar.VarType;
                                                x.DefaultValue = dtoVar.DefaultValue;
                                                x.Value = dtoVar.Value;
                                                x.Category = dtoVar.ParmCategory;
                                                x.bOnOpenTradeList = dtoVar.bOnOpenTradeList.ToString();
                                                x.bOnInputList = dtoVar.bOnInputList.ToString();
                                                x.EnumName = dtoVar.EnumName;
                                                x.DisplayOrder = dtoVar.DisplayOrder;
                                                // A null FunctionParameterGuid is stored as "0", the
                                                // same default that new rows receive.
                                                x.FunctionParameterGuid = dtoVar.FunctionParameterGuid == null ? "0" : dtoVar.FunctionParameterGuid;
                                                x.bReadOnly = Utils.Convert(dtoVar.bReadOnly);
                                                x.Comment = dtoVar.Comment;
                                                x.TimeStamp = dtoVar.TimeStamp;
                                                x.bAllowClone = Utils.Convert(dtoVar.bAllowClone);
                                                x.Type = dtoVar.Type;
                                                x.ToolTip = dtoVar.ToolTip;
                                                x.Author = dtoVar.Author;
                                                x.Name = dtoVar.Name;
                                                x.SystemName = dtoVar.SystemName;
                                                x.SystemGuid = dtoVar.SystemGuid;
                                                x.Version = dtoVar.Version;
                                                x.Platform = dtoVar.Platform;

                                                // Each child collection is cleared and then replaced
                                                // by a list of new entities built from the dto, so
                                                // the other rows get their own children rather than
                                                // sharing the edited row's.
                                                x.DisplayInfoes.Clear();
                                                x.DisplayInfoes = dtoVar.DisplayInfoes.ToList().ConvertAll(displayinfo => new DisplayInfo().Set(displayinfo, false));
                                                x.Messages.Clear();
                                                x.Messages = dtoVar.Messages.ToList().ConvertAll(message => new talvaRel.Model.Message().Set(message, false));
                                                // Offset and Tag are copied field by field only when
                                                // the target row already has them; a row whose
                                                // Offset or Tag is null keeps null.
                                                if (x.Offset != null) {
												    x.Offset.Action = dtoVar.Offset.Action;
												    x.Offset.OffsetValue = dtoVar.Offset.OffsetValue;
                                                    x.Offset.Point = dtoVar.Offset.Point;
                                                    x.Offset.bOffsetEnabled = Utils.Convert(dtoVar.Offset.bOffsetEnabled);
                                                }
                                                if (x.Tag != null)
                                                {
                                                    x.Tag.Name = dtoVar.Tag.Name;
                                                    x.Tag.Value = dtoVar.Tag.Value;
                                                }
												x.Dependencies.Clear();
												// Dependencies are built with the edited variable's
												// guid as the second Set argument, while the other
												// collections pass false.
												x.Dependencies = dtoVar.Dependencies.ToList().ConvertAll(dependency => new Dependency().Set(dependency, dtoVar.ElementGuid));
                                                x.NVPs.Clear();
                                                x.NVPs = dtoVar.NVPs.ToList().ConvertAll(nvp => new NVP().Set(nvp, false));
                                                x.Managers.Clear();
                                                x.Managers = dtoVar.Managers.ToList().ConvertAll(manager => new talvaRel.Model.Manager().Set(manager, false));
                                                x.Conditions.Clear();
                                                x.Conditions = dtoVar.Conditions.ToList().ConvertAll(condition => new Condition().Set(condition, false));
                                            }
                                        }
                                }
                            }
                            else
                            {
                                // A brand-new variable row gets the same defaults as a new end
                                // row: empty Offset and Tag and FunctionParameterGuid "0".
                                var c = new Variable { Offset = new Offset(), Tag = new Tag(), FunctionParameterGuid = "0" };
                                c.Set(dtoVar, false);
                                dal.Table.Add(c);
                            }
                            dal.SaveChanges();
                        }
                        // Written after the commit, so when a clone was made the caption, tooltip
                        // and tag all carry the clone's guid.
                        tablenode.Caption = dtoVar.Name + " = " + dtoVar.Value;
                        tablenode.ToolTip = dtoVar.ElementGuid;
                        if ((tablenode.Tag == null || !(tablenode.Tag is TagType))) tablenode.Tag = new TagType();
                        (tablenode.Tag as TagType).ElementGuid = dtoVar.ElementGuid;
                        (tablenode.Tag as TagType).Name = "nodetype";
                        (tablenode.Tag as TagType).Value = "variable";
                        NTreeViewEx treeview = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(dtoVar.Type)).FirstOrDefault();
                        if (treeview != null)
                        {
                            // Parameter and extern variables are removed from the toolbox tree,
                            // and every other VarType is added; the test is case-insensitive
                            // through ToLower.
                            if((dtoVar.VarType.ToLower() != "parameter") && (dtoVar.VarType.ToLower() != "extern"))
								TreeUtil.AddTreeNode(dtoVar, ref treeview);
                            else
                                TreeUtil.RemoveFromTree(dtoVar, ref treeview);
                        }
                    }
                }
                catch (Exception ex) { Globals.Message.Log(ex); }
            }
        }
        #endregion

        #region Logic Editor

        /// <summary>
        /// Edits a logic node stored as an Element row. The tag's guid is used only to find a
        /// stored row; the guid written back to the tag afterwards is the dto's own ElementGuid.
        /// </summary>
        public static void CfgLogic(TableNode tablenode)
        {
            if (tablenode.Tag != null && tablenode.Tag is TagType)
            {
                var tag = tablenode.Tag as TagType;
                if (string.IsNullOrEmpty(tag.ElementGuid)) tag.ElementGuid = Guid.NewGuid().ToString();
                try
                {
                    var dtoLogic = new dtoLogic(Globals.Active.SelectedSystem.Name, "")
                                     {
                                         SystemGuid = Globals.Active.SelectedSystem.SystemGuid
                                     };

                    // Configure from existing dtoLogic with passed in guid...
                    var originalName = "";
                    using (var dal = new PlatformDAL<Element>())
                    {
                        var op = dal.Table.Where(el => el.ElementGuid == tag.ElementGuid).FirstOrDefault();
                        if (op != null) {
                            originalName = op.Name;
                            dtoLogic.Set(op);
                            if (dtoLogic.bAllowClone) dtoLogic.bAllowClone = false;
                        }
                    }
                    // The second argument is true when a stored row with a non-empty name was
                    // found.
                    var frmLogic = new form_ConfigureLogic(dtoLogic, (originalName != ""), new ListBuilder());
                    if (frmLogic.ShowDialog() == DialogResult.OK)
                    {
                        // Follows the same rule as the start editor: a read-only logic is refused
                        // only when its name was not changed.
                        if (dtoLogic.bReadOnly && originalName == dtoLogic.Name)
                        {
                            MessageBox.Show(dtoLogic.Name + " is read-only. Not saved.");
                            return;
                        }
                        // The logic is added to the system's logic menu before its Element row is
                        // written.
                        dtoLogic.SaveAsToSystem(Globals.Active.SelectedSystem, "treeview-logics", Globals.TreeviewMenuNames.LogicMenu, 5);
                        using (var dal = new PlatformDAL<Element>())
                        {
                            var op = dal.Table.Where(el => el.ElementGuid == dtoLogic.ElementGuid).FirstOrDefault();
                            if (op != null) op.Set(dtoLogic, false);
                            else
                            {
                                op = new Element();
                                op.Set(dtoLogic, false);
                                dal.Table.Add(op);
                            }
                            dal.SaveChanges();
                        }
                        tablenode.Caption = dtoLogic.Name;
                        if ((tablenode.Tag == null || !(tablenode.Tag is TagType))) tablenode.Tag = new TagType();
                        (tablenode.Tag as TagType).ElementGuid = dtoLogic.ElementGuid;
                        (tablenode.Tag as TagType).Name = "nodetype";
                        (tablenode.Tag as TagType).Value = "logic";
                        // The logic's node is added to the matching toolbox tree without first
                        // being removed.
                        NTreeViewEx treeview = FormFactory.ToolBoxTreeviews.Where(t => t.Tag.ToString().EndsWith(dtoLogic.Type)).FirstOrDefault();
                        if (treeview != null) { TreeUtil.AddTreeNode(dtoLogic, ref treeview); }
                    }
                }
                catch (Exception ex) { Globals.Message.Log(ex); }
            }
        }

        #endregion
		
		/// <summary>
		/// Sends a node to its editor based on the tag's Value, compared in lower case. The five
		/// function types all go to the TableNode overload of CfgFunction. Any other value is only
		/// logged, and a node whose Tag is not a TagType is ignored.
		/// </summary>
		public static void CfgElement(TableNode tablenode)
		{
			if (tablenode.Tag != null && tablenode.Tag is TagType)
			{
                var tag = tablenode.Tag as TagType;
				// There is no try block here, so if Value is null the exception from ToLower
				// leaves this method instead of being logged.
				switch (tag.Value.ToLower())
				{
					case "start" :
                        CfgStart(tablenode);
                        break;
					case "variable" :
						CfgVariable(tablenode);
						break;

					case "function" :
					case "function-drawing" :
					case "function-mql" :
					case "function-platform" :
					case "function-icustom" :
						CfgFunction(tablenode);
						break;
					case "end" :
						CfgEnd(tablenode);
						break;

					case "logic" :
						CfgLogic(tablenode);
						break;
						
					default :
						Globals.Message.Log("Unknown NodeType:" + tag.Value);
						break;
				}
			}			
		}
    }
}
