/*
 * Carries out ADD lines, which create elements in the selected system and place them on the active
 * drawing. Execute switches on the second word and checks a minimum token count for each noun
 * before calling a helper. Tokens come from a single-space split of the already lowercased line,
 * so each argument sits at a fixed index. Variables, logic and functions are saved through the
 * platform service, reloaded, added to the matching toolbox tree and then drawn; end nodes and
 * links only touch the drawing, and conditions only update stored logic. Any exception, including
 * those rethrown by helpers, becomes a false result in Execute.
 */
using System;
using System.Linq;
using UxDto;
using Nevron.UI.WinForm.Controls;
using MindFusion.Diagramming.WinForms;
using Shell.Classes.Node;
using System.Drawing;
using Shell.Classes.Tree;
using Shell.Classes.Drawing;
using Shell.Classes;
using Nevron.UI.WinForm.Controls.Docking;
using Interface;
using ShellInterface;
using System.Data;
using PlatformInterface;
using System.Windows.Forms;

namespace Shell.Main.Classes.Drawing.Scripting
{
    public class VerbAdd : VerbBase
    {
        public VerbAdd(IPlatformService platformService, string line)
            : base(platformService, line)
        {
        }

        public override string ErrorMessage { get ; set; }

        public override string Output { get ; set ; }

        public override bool Execute()
        {
            bool retValue = true;
            try
            {
                string[] tokens = m_line.Split(' ');

                if (tokens.Length > 1)
                {
                    string what = tokens[1];

                    switch (what)
                    {
                        case "system":
                            {
                                // ADD SYSTEM needs at least three tokens. The third is used both
                                // as the system name and as the name of the function object handed
                                // to LoadSystem.
                                if (tokens.Length > 2)
                                {
                                    Utilities.LoadSystem(Globals.Active.PlatformService, tokens[2].Trim(), new uxDtoFunction() { Name = tokens[2].Trim() }, false);
                                }
                                else
                                {
                                    retValue = false;
                                    ErrorMessage = "Error: missing argument after " + what + "\nUsage: ADD SYSTEM {system name}";
                                }
                    
                                break;
                            }
                        case "function":
                            {
                                // Seven tokens are required. In "add function {existing} {new} at
                                // {x} {y}", tokens[2] is the function to look up, tokens[3] its
                                // new name, and tokens[5] and tokens[6] the position. tokens[4] is
                                // never checked, so any word is accepted in that slot.
                                if (tokens.Length > 6)
                                {
                                    AddFunction(tokens);
                                }
                                else
                                {
                                    retValue = false;
                                    ErrorMessage = "Error: missing arguments after " + what + "\nUsage: ADD FUNCTION {function name} {name} AT {X} {Y}";
                                }
                                break;
                            }
                        case "link":
                            {
                                // Each end may carry a ":n" suffix that gives the link order;
                                // AddLink parses it.
                                if (tokens.Length > 3)
                                {
                                    AddLink(tokens[2], tokens[3]);
                                }
                                else
                                {
                                    retValue = false;
                                    ErrorMessage = "Error: missing arguments after " + what + "\nUsage: ADD LINK {name}{:0|1} {name}{:0|1}";
                                }
                                break;
                            }
                        case "variable":
                            {
                                // Six tokens are required: tokens[2] is the name and tokens[4] and
                                // tokens[5] are X and Y. tokens[3] is skipped whatever it says.
                                if (tokens.Length > 5)
                                {
                                    AddVariable(tokens);
                                }
                                else
                                {
                                    retValue = false;
                                    ErrorMessage = "Error: missing arguments after " + what + "\nUsage: ADD VARIABLE {name} AT {X} {Y}";
                                }
                                break;
                            }
                        case "logic":
                            {
                                if (tokens.Length > 5)
                                {
                                    AddLogic(tokens);
                                }
                                else
                                {
                                    retValue = false;
                                    ErrorMessage = "Error: missing arguments after " + what + "\nUsage: ADD LOGIC {logic name} AT X Y";
                                }
                                break;
                            }
                        case "condition":
                            {
                                // Expects seven tokens: "add condition {logic} {left} {op} {right}
                                // {next}". The operator goes through Interpreter.GetOperator, so
                                // "<=" is stored as "LESS_THAN_EQUAL" and an unrecognised symbol
                                // as "EQUAL_TO".
                                if (tokens.Length > 6)
                                {
                                    uxDtoLogic dtoLogic = m_platformService.GetLogicByName(tokens[2].Trim(), "");

                                    if (dtoLogic != null)
                                    {
                                        uxDtoCondition cond = new uxDtoCondition();
                                        cond.LeftOperand = tokens[3].Trim();
                                        cond.RightOperand = tokens[5].Trim();
                                        cond.Operator = Interpreter.GetOperator(tokens[4].Trim());
                                        cond.NextOperation = tokens[6].Trim();
                                        // Every condition added this way gets order 1, whatever
                                        // conditions the logic already holds.
                                        cond.ConditionOrder = 1;

                                        dtoLogic.Conditions.Add(cond);

                                        // The whole logic, with the new condition appended to its
                                        // list, is saved in one call.
                                        m_platformService.SaveToDatabase(dtoLogic);
                                    }
                                    else
                                    {
                                        retValue = false;
                                        ErrorMessage = "Error:logic not found " + tokens[2] + "\nUsage: ADD CONDITION {logic name} {left operand} {operator} {right operand} {TRUE, AND, OR}";
                                    }
                                }
                                else
                                {
                                    retValue = false;
                                    ErrorMessage = "Error: missing arguments after " + what + "\nUsage: ADD CONDITION {logic name} {left operand} {operator} {right operand} {TRUE, AND, OR}";
                                }
                                break;
                            }
                        case "end":
                            {
                                if (tokens.Length > 5)
                                {
                                    // End nodes exist only on the drawing. A fresh guid is
                                    // generated, nothing is saved through the platform service,
                                    // and the noun "end" itself becomes the node type.
                                    AddElementToDrawing(Guid.NewGuid().ToString(), tokens[2], tokens[1], tokens[4], tokens[5]);
                                }
                                else
                                {
                                    retValue = false;
                                    ErrorMessage = "Error: missing arguments after " + what + "\nUsage: ADD END {name} AT {X} {Y}";
                                }
                                break;
                            }
                        case "loop":
                            {
                                break;
                            }
                        case "drawing":
                            {
                                break;
                            }
                        case "mql":
                            {
                                break;
                            }
                        default:
                            {
                                ErrorMessage = "Error: unexpected noun:" + what;
                                retValue = false;
                                break;
                            }
                    }
                }
                else
                {
                    // Reached for a bare verb such as "add" with no noun.
                    ErrorMessage = "Error: missing argument after " + tokens[0];
                    retValue = false;
                }
            }
            catch (Exception ex)
            {
                // Catches failures from every branch and puts the line in the message. These
                // include unparsable coordinates or link orders, access through a null
                // Globals.Active.SelectedSystem, and exceptions rethrown by AddVariable and
                // AddLogic.
                ErrorMessage = "Error in:[" + m_line + "]:" + ex.Message;
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// Exceptions here set ErrorMessage and are rethrown, so Execute returns false.
        /// </summary>
        void AddVariable(string[] tokens)
        {
            try
            {
                // The same guid goes to the variable and to its offset record, which ties the two
                // together before anything is saved.
                string elementGuid = Guid.NewGuid().ToString();
                uxDtoVariable dtoVar = new uxDtoVariable() { ElementGuid = elementGuid, SystemName = Globals.Active.SelectedSystem.Name, Name = tokens[2], SystemGuid = Globals.Active.SelectedSystem.SystemGuid, DataType = "double", Value = "0", VarType = "system", Type = "variable", HelpTopic = "variable", ToolTip = "Variable tooltip from dtoVariable", Offset = new uxDtoOffset() { ElementGuid = elementGuid } };

                // SaveAsToSystem takes the DTO by ref, so dtoVar may refer to a different object
                // afterwards. The save and reload below use whatever it leaves there.
                m_platformService.SaveAsToSystem(ref dtoVar, Globals.Active.SelectedSystem,
                    "treeview-variables", Globals.Active.PlatformService.TreeviewVariableMenu, 4);

                m_platformService.SaveToDatabase(dtoVar);
                // Reloading by guid means the tree node and the drawing node are built from the
                // stored record, not from the local object.
                dtoVar = m_platformService.GetVariable(dtoVar.ElementGuid);

                // Picks the first toolbox tree whose Tag string ends with the element type, here
                // "variable". When none matches, the tree step is skipped and the element is still
                // drawn.
                NTreeViewEx nTreeView = FormFactory.ToolBoxTreeviews.Where(t => ((Control)t).Tag.ToString().EndsWith(dtoVar.Type)).FirstOrDefault();

                if (nTreeView != null) TreeUtil.AddTreeNode(dtoVar, ref nTreeView);

                // tokens[1] is the noun "variable", and it becomes the node type on the drawing.
                AddElementToDrawing(dtoVar.ElementGuid, tokens[2], tokens[1], tokens[4], tokens[5]);
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error in:[" + m_line + "]:" + ex.Message;
                throw;
            }
        }       

        /// <summary>
        /// Like AddVariable, failures set ErrorMessage and are rethrown, so Execute reports failure.
        /// </summary>
        void AddLogic(string[] tokens)
        {
            try
            {
                // Follows the same sequence as AddVariable: build, save into the selected system,
                // save to the database, reload by guid, add to the tree whose Tag ends in "logic",
                // then draw.
                uxDtoLogic dtoLogic = new uxDtoLogic(Globals.Active.SelectedSystem.Name, tokens[2]);

                dtoLogic.Type = "logic";
                dtoLogic.HelpTopic = "logic";
                dtoLogic.SystemGuid = Globals.Active.SelectedSystem.SystemGuid;

                m_platformService.SaveAsToSystem(ref dtoLogic, Globals.Active.SelectedSystem,
                    "treeview-logics", Globals.Active.PlatformService.TreeviewLogicMenu, 5);

                m_platformService.SaveToDatabase(dtoLogic);
                dtoLogic = m_platformService.GetUxLogic(dtoLogic.ElementGuid);

                NTreeViewEx nTreeView = FormFactory.ToolBoxTreeviews.Where(t => ((Control)t).Tag.ToString().EndsWith(dtoLogic.Type)).FirstOrDefault();

                if (nTreeView != null) TreeUtil.AddTreeNode(dtoLogic, ref nTreeView);

                AddElementToDrawing(dtoLogic.ElementGuid, tokens[2], tokens[1], tokens[4], tokens[5]);
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error in:[" + m_line + "]:" + ex.Message;
                throw;
            }
        }       

        /// <summary>
        /// Renames the function found by tokens[2] in the selected system to tokens[3], saves it
        /// through SaveAsToSystem and draws it. It has no catch of its own, so exceptions go
        /// straight to Execute's handler. When the lookup returns null, nothing is saved or drawn,
        /// no error is set, and Execute returns true.
        /// </summary>
        void AddFunction(string[] tokens)
        {
            uxDtoFunction dtoFunc = m_platformService.GetFunctionByName(tokens[2].ToLower().Trim().ToLower(), Globals.Active.SelectedSystem.Name);

            if (dtoFunc != null)
            {
                // The rename has to come before the save, because the reload below looks the
                // function up by this new name.
                dtoFunc.Name = tokens[3].Trim();

                m_platformService.SaveAsToSystem(ref dtoFunc, Globals.Active.SelectedSystem,
                    "treeview-function", Globals.Active.PlatformService.TreeviewFunctionMenu, 3);

                // Configured is set after SaveAsToSystem and before the database save, so the
                // stored record carries it.
                dtoFunc.Configured = true;
                m_platformService.SaveToDatabase(dtoFunc);
                dtoFunc = m_platformService.GetFunctionByName(dtoFunc.Name, Globals.Active.SelectedSystem.Name);

                NTreeViewEx nTreeView = FormFactory.ToolBoxTreeviews.Where(t => ((Control)t).Tag.ToString().EndsWith(dtoFunc.Type)).FirstOrDefault();

                if (nTreeView != null)
                {
                    TreeUtil.RemoveFromTree(dtoFunc, ref nTreeView);

                    TreeUtil.AddTreeNode(dtoFunc, ref nTreeView);
                }

                // Unlike variables and logic, this node's type comes from the function's
                // FunctionTypeType, not from the script noun.
                AddElementToDrawing(dtoFunc.ElementGuid, tokens[3].Trim(), dtoFunc.FunctionTypeType, tokens[5].Trim(), tokens[6].Trim());
            }
        }

        /// <summary>
        /// Parses the coordinates and asks NodeFactory to place a node on the active document, cast
        /// to DrawingTab. A non-numeric coordinate makes float.Parse throw, and the caller's catch
        /// reports it.
        /// </summary>
        void AddElementToDrawing(string guid, string name, string type, string x, string y)
        {
            float fx = float.Parse(x.Trim());
            float fy = float.Parse(y.Trim());

            PointF point = new PointF(fx, fy);

            DrawingTab activeDrawingTab = Globals.Active.DocumentManager.ActiveDocument as DrawingTab;

            NodeFactory.Build(name, type, "treeview", activeDrawingTab, point, guid, Globals.Active.SelectedSystem.SystemGuid);
        }

        /// <summary>
        /// Splits each end into a name and an optional order after a colon. "gate1:1" gives the
        /// name "gate1" and order 1, while a bare "gate1" keeps order 0. Only an exact two-part
        /// split is read, so "a:1:2" keeps the whole text as the name with order 0. A non-numeric
        /// order makes Convert.ToInt32 throw.
        /// </summary>
        void AddLink(string start, string end)
        {
            int startOrder = 0;
            int endOrder = 0;

            string sstart = start;
            string send = end;

            string[] sStartOrder = start.Split(':');

            if (sStartOrder.Count() == 2)
            {
                sstart = sStartOrder[0];
                startOrder = Convert.ToInt32(sStartOrder[1]);
            }

            string[] sEndOrder = end.Split(':');

            if (sEndOrder.Count() == 2)
            {
                send = sEndOrder[0];
                endOrder = Convert.ToInt32(sEndOrder[1]);
            }

            // If the active document is not a DrawingTab, the cast yields null and the AddLink
            // call throws; Execute then reports the line as failed.
            DrawingTab activeDrawingTab = Globals.Active.DocumentManager.ActiveDocument as DrawingTab;

            activeDrawingTab.AddLink(sstart, send, startOrder, endOrder);
        }
    }
}
