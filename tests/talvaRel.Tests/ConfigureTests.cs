/*
 * Drives the element configuration dialogs of a freshly created system through their controls. It
 * checks what each dialog stores through PlatformDAL and what it shows when opened again. Each
 * test opens its own system with Open and closes it in a finally block with Close. A dialog's
 * answer is queued with App.AnswerNext before the call that shows it. Configure queues that
 * answer, calls CfgElement, lets fill work on the open dialog and, with done, clicks OK so the
 * dialog's own save runs. Inner answers the nested dialogs a click opens, and Row and Library read
 * stored rows back for the assertions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MindFusion.Diagramming;
using Nevron.UI.WinForm.Controls;
using talvaRel.BLL;
using talvaRel.Classes.Drawing;
using talvaRel.Classes.Node;
using talvaRel.Model;
using talvaRel.UX.Controls;
using talvaRel.UX.Forms;
using Xunit;

namespace talvaRel.Tests
{
    public class ConfigureTests
    {
        /// <summary>
        /// Queues an OK for the new-system dialog, naming the system "cfg" plus the first six hex
        /// digits of a fresh GUID so each test gets a distinct name. It then runs file-new and
        /// returns the active document as a DrawingTab.
        /// </summary>
        static DrawingTab Open()
        {
            var main = App.Main;
            App.AnswerNext(DialogResult.OK, d => ((form_NewSystem)d).Value = "cfg" + Guid.NewGuid().ToString("N").Substring(0, 6));
            App.Execute("file-new");
            return (DrawingTab)Globals.Active.ActiveDocument;
        }

        // closes the open system: yes to closing, no to saving
        static void Close()
        {
            App.AnswerNext(DialogResult.Yes, d => App.AnswerNext(DialogResult.No));
            App.Execute("file-close");
        }

        /// <summary>
        /// Places a node through NodeFactory and ties it to the selected system's GUID. Each node
        /// sits 10 units lower per node already on the diagram, so with 3 nodes present the new one
        /// lands at y 40 + 30 = 70. The tests pass source "new" with a fresh GUID for elements
        /// created on the spot.
        /// </summary>
        static TableNode Add(DrawingTab tab, string name, string type, string guid, string source = "treeview")
        {
            return NodeFactory.Build(name, type, source, tab, new PointF(60, 40 + tab.Diagram.Nodes.Count * 10), guid, Globals.Active.SelectedSystem.SystemGuid);
        }

        /// <summary>
        /// Returns the ElementGuid of the library row of that name, matched by an empty SystemGuid
        /// rather than any system's. First throws when no such row exists.
        /// </summary>
        static string Library(string name)
        {
            using (var dal = new PlatformDAL<Function>())
                return dal.Table.First(f => f.Name == name && f.SystemGuid == "").ElementGuid;
        }

        /// <summary>
        /// Yields every descendant control, each one before its own children, so controls nested at
        /// any depth can be found.
        /// </summary>
        static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        /// <summary>
        /// Fires a protected Control method such as OnClick by reflection, as user input would. The
        /// method is looked up on Control but invoked virtually, so a subclass override still runs.
        /// </summary>
        static void Raise(Control c, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        // answers the next dialog opened over outer, as App.AnswerNext does
        static void Inner(Form outer, DialogResult result, Action<Form> fill = null)
        {
            // A WinForms timer ticks on the UI thread, so it keeps polling every 100 ms while the
            // outer dialog's click handler waits on the nested dialog.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only a modal, visible form other than outer counts, and LastOrDefault takes the
                // most recently opened one.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f != outer);
                if (dialog == null)
                    return;
                // Disposing on the first match means each Inner call answers exactly one dialog.
                timer.Dispose();
                if (fill != null)
                    fill(dialog);
                // Setting DialogResult on a modal form closes it and makes its ShowDialog return
                // that value.
                dialog.DialogResult = result;
            };
            timer.Start();
        }

        /// <summary>
        /// Single throws unless the form holds exactly one cButtonsSave, the strip that carries OK,
        /// Details, Help, the Value name box and ErrorMessage.
        /// </summary>
        static cButtonsSave Buttons(Form f)
        {
            return All(f).OfType<cButtonsSave>().Single();
        }

        // opens the node's dialog; fill sees it, then Done (a face click) saves it, or it is cancelled
        static void Configure<T>(TableNode node, Action<T> fill, bool done = true) where T : Form
        {
            // The answer is queued before CfgElement runs because the dialog that call opens is
            // answered only through this queue.
            App.AnswerNext(done ? DialogResult.OK : DialogResult.Cancel, d =>
            {
                fill((T)d);
                // Clicking ButtonOk runs the dialog's save path. With done false, Cancel closes
                // the dialog unsaved, so fill can only read what the dialog shows.
                if (done)
                    Buttons(d).ButtonOk.PerformClick();
            });
            talvaRel.Classes.Node.Configure.CfgElement(node);
        }

        /// <summary>
        /// First throws when no parameter editor has that PName.
        /// </summary>
        static cParameterBase Parm(Form f, string name)
        {
            return All(f).OfType<cParameterBase>().First(p => p.PName == name);
        }

        /// <summary>
        /// Opens a fresh PlatformDAL per call and returns null when no row matches, which the
        /// deletion checks assert on.
        /// </summary>
        static T Row<T>(Func<T, bool> match) where T : Element, new()
        {
            using (var dal = new PlatformDAL<T>())
                return dal.Table.Where(match).FirstOrDefault();
        }

        [Fact]
        public void StartKeepsEaOptionsNotesAndMessage()
        {
            var tab = Open();
            // Records the current values of the two options the start dialog edits, so the finally
            // block can write them back.
            var options = new[] { "MagicNumber", "Slippage" }.ToDictionary(n => n, n => new Options().GetValue(n));
            try
            {
                // The start node is found by its caption on the new system's diagram.
                var start = tab.Diagram.Nodes.OfType<TableNode>().First(n => n.Caption == "start");
                Configure<form_ConfigureStart>(start, f =>
                {
                    f.OptionControls.First(o => o.OptionName == "MagicNumber").OptionValue = "777";
                    f.OptionControls.First(o => o.OptionName == "Slippage").OptionValue = "5";
                    f.Notes.NoteText = "hold on Fridays";
                    f.Message.MessageData.CheckBoxSendMessage.Checked = true;
                    f.Message.MessageData.TextBoxMessage.Text = "entered";
                });
                string[] shown = null;
                // The second opening is cancelled, so it only reads back what the first one saved.
                Configure<form_ConfigureStart>(start, f => shown = new[] { f.OptionControls.First(o => o.OptionName == "MagicNumber").OptionValue,
                    f.OptionControls.First(o => o.OptionName == "Slippage").OptionValue, f.Notes.NoteText,
                    f.Message.MessageData.TextBoxMessage.Text, f.Message.MessageData.CheckBoxSendMessage.Checked.ToString() }, false);
                // The check box state is compared as the text "True".
                Assert.Equal(new[] { "777", "5", "hold on Fridays", "entered", "True" }, shown);

                // a cleared message is gone when the dialog opens again
                Configure<form_ConfigureStart>(start, f => f.Message.MessageData.TextBoxMessage.Text = "");
                Configure<form_ConfigureStart>(start, f => shown = new[] { f.Message.MessageData.TextBoxMessage.Text }, false);
                Assert.Equal(new[] { "" }, shown);
            }
            finally
            {
                // Options are restored even when an assertion fails, so later tests see the
                // original values.
                foreach (var o in options)
                    new Options().SetValue(o.Key, o.Value);
                Close();
            }
        }

        [Fact]
        public void FunctionIsSavedAsTheSystemsOwnCopyWithItsChoices()
        {
            var tab = Open();
            try
            {
                // The library iMA is placed as a platform function; saving it must produce a
                // system copy and leave the library row unchanged.
                var ima = Add(tab, "iMA", "function-platform", Library("iMA"));
                Configure<form_ConfigureFunction>(ima, f =>
                {
                    Parm(f, "ma_period").PValue = "21";
                    // Inner is armed before the click that opens the choice dialog, so its timer
                    // is already running when that dialog appears.
                    Inner(f, DialogResult.OK, c => ((form_Choose)c).TextValue = "PERIOD_H1");
                    All(Parm(f, "timeframe")).OfType<Button>().First().PerformClick();
                    Inner(f, DialogResult.OK, s => ((form_ShiftSelect)s).ShiftValue = "3");
                    All(Parm(f, "shift")).OfType<Button>().First().PerformClick();
                    var method = All(Parm(f, "ma_method")).OfType<NComboBox>().First();
                    // FindStringExact gives the item's index, or -1 when the text is not listed.
                    method.SelectedIndex = method.FindStringExact("MODE_EMA");
                    Buttons(f).Value.Text = "fastMA";
                });
                Assert.Equal("fastMA", ima.Caption);
                // After saving, the node's Tag carries the GUID of the stored copy.
                var copy = Row<Function>(r => r.ElementGuid == ((TagType)ima.Tag).ElementGuid);
                Assert.Equal(new[] { "iMA", Globals.Active.SelectedSystem.SystemGuid }, new[] { copy.LibraryFunctionName, copy.SystemGuid });
                using (var dal = new PlatformDAL<Variable>())
                {
                    // Parameter values are Variable rows keyed by FunctionParameterGuid, here the
                    // copy's GUID. ToDictionary throws if a name occurs twice.
                    var values = dal.Table.Where(v => v.FunctionParameterGuid == copy.ElementGuid).ToList().ToDictionary(v => v.Name, v => v.Value);
                    Assert.Equal(new[] { "21", "PERIOD_H1", "3", "MODE_EMA" }, new[] { values["ma_period"], values["timeframe"], values["shift"], values["ma_method"] });
                    string library = Library("iMA");
                    // The library's own ma_period still reads 14, so the 21 went to the copy only.
                    Assert.Equal("14", dal.Table.First(v => v.FunctionParameterGuid == library && v.Name == "ma_period").Value);
                }

                // one page of parameters per category
                string[] pages = null;
                // Only the first two page titles are compared, so further category pages do not
                // fail the check.
                Configure<form_ConfigureFunction>(Add(tab, "OrderSend", "function-platform", Library("OrderSend")),
                    f => pages = f.DockManager.DocumentManager.Documents.Select(d => d.Text).ToArray(), false);
                Assert.Equal(new[] { "Parameter", "Advanced" }, pages.Take(2));

                // an MQL function: its order selection and its code
                var select = Add(tab, "SelectOrder", "function-mql", Library("SelectOrder"));
                // An MQL function's dialog carries an order-selection control and a code box. Each
                // order filter takes effect with its check box ticked.
                Configure<form_ConfigureFunction>(select, f =>
                {
                    var order = All(f).OfType<cOrderSelection>().Single();
                    order.m_cbOrderType.Checked = true;
                    order.m_cbOrderTypeValue.SelectedIndex = order.m_cbOrderTypeValue.FindStringExact("OP_SELL");
                    order.m_cbMagic.Checked = true;
                    order.m_tbMagic.Text = "777";
                    All(f).OfType<cFunctionConfigureCode>().Single().CodeTextBox.Text = "Print(\"sell\");";
                });
                var mql = Row<Function>(r => r.ElementGuid == ((TagType)select.Tag).ElementGuid);
                Assert.Equal("Print(\"sell\");", mql.Code);
                // The order filters are stored as Variable rows named magic and type under the
                // copy's GUID.
                using (var dal = new PlatformDAL<Variable>())
                    Assert.Equal(new[] { "777", "OP_SELL" }, new[] { "magic", "type" }.Select(n => dal.Table.First(v => v.FunctionParameterGuid == mql.ElementGuid && v.Name == n).Value));
            }
            finally { Close(); }
        }

        /// <summary>
        /// Type and scope are set only when a cVariableConfigure is present, since FirstOrDefault
        /// allows it to be absent. A null offset unticks the offset box. Otherwise the offset goes
        /// into the entry's editable drop-down other than Value.
        /// </summary>
        static void Assign(form_ConfigureVariable f, string type, string scope, string value, string offset)
        {
            var config = All(f).OfType<cVariableConfigure>().FirstOrDefault();
            if (config != null)
            {
                config.DataType = type;
                config.Scope = scope;
            }
            var entry = All(f).OfType<cValueEntry>().Single();
            entry.Value.Text = value;
            entry.OffsetEnable.Checked = offset != null;
            if (offset != null)
                All(entry).OfType<ComboBox>().Single(c => c != entry.Value && c.DropDownStyle == ComboBoxStyle.DropDown).Text = offset;
        }

        [Fact]
        public void VariableAndEndKeepTypeScopeValueAndOffset()
        {
            var tab = Open();
            try
            {
                // A fresh GUID with source "new" places a variable that has no stored row yet.
                var count = Add(tab, "variable1", "variable", Guid.NewGuid().ToString(), "new");
                Configure<form_ConfigureVariable>(count, f => { Assign(f, "integer", "Global", "5", "2"); Buttons(f).Value.Text = "count"; });
                // The caption joins the name and the value, here "count = 5".
                Assert.Equal("count = 5", count.Caption);
                var row = Row<Variable>(v => v.ElementGuid == ((TagType)count.Tag).ElementGuid);
                // VarType is lowered so the check does not depend on how the scope's case is
                // stored.
                Assert.Equal(new[] { "integer", "global", "5", "2" }, new[] { row.DataType, row.VarType.ToLower(), row.Value, row.Offset.OffsetValue });

                // the same variable placed again from the toolbox is its own copy; the first one keeps its type
                var again = Add(tab, "count", "variable", row.ElementGuid);
                Configure<form_ConfigureVariable>(again, f => Assign(f, "double", "Global", "7", null));
                Assert.Equal("count = 7", again.Caption);
                // A GUID different from row's shows the second placement was saved as its own
                // copy.
                Assert.NotEqual(row.ElementGuid, ((TagType)again.Tag).ElementGuid);
                Assert.Equal("integer", Row<Variable>(v => v.ElementGuid == row.ElementGuid).DataType);

                // The end node is found by its Tag value, not its caption, because this test
                // renames it.
                var end = tab.Diagram.Nodes.OfType<TableNode>().First(n => ((TagType)n.Tag).Value == "end");
                Configure<form_ConfigureVariable>(end, f => Buttons(f).Value.Text = "finish");
                Assert.StartsWith("finish = ", end.Caption);
                // Renaming leaves the stored Type as end.
                Assert.Equal("end", Row<Variable>(v => v.ElementGuid == ((TagType)end.Tag).ElementGuid).Type);
            }
            finally { Close(); }
        }

        /// <summary>
        /// The operator is selected by exact text; an unlisted one gives -1 and clears the
        /// selection.
        /// </summary>
        static void Fill(cLogicCondition c, string left, string op, string right)
        {
            c.LeftOperand.Text = left;
            c.Operator.SelectedIndex = c.Operator.FindStringExact(op);
            c.RightOperand.Text = right;
        }

        // a click on the face of the row's Add button, or a pick from its arrow
        static void Press(cLogicCondition c, string pick = null)
        {
            var b = c.AddButton;
            b.Focus();
            // With a pick, the NOptionButton's private CommandClick delegate is read by reflection
            // and called with the command whose text matches, as choosing from the arrow menu
            // would. Without a pick, OnClick stands for a click on the face.
            if (pick != null)
                ((CommandEventHandler)typeof(NOptionButton).GetField("CommandClick", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(b))
                    (b, new CommandEventArgs(b.Commands.Cast<NCommand>().First(x => x.Properties.Text == pick)));
            else
                Raise(b, "OnClick", EventArgs.Empty);
            Raise(b, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
        }

        /// <summary>
        /// Sorting by Index makes [0] and [1] the first and second rows whatever the child-control
        /// order is.
        /// </summary>
        static List<cLogicCondition> Rows(Form f)
        {
            return All(f).OfType<cLogicCondition>().OrderBy(c => c.Index).ToList();
        }

        [Fact]
        public void LogicRowsAreAddedRemovedAndSaved()
        {
            var tab = Open();
            try
            {
                var logic = Add(tab, "logic1", "logic", Guid.NewGuid().ToString(), "new");
                int alone = 0;
                Configure<form_ConfigureLogic>(logic, f =>
                {
                    // Removing the sole row still leaves one row, which alone records.
                    Press(Rows(f)[0], "Remove");
                    alone = Rows(f).Count;
                    Fill(Rows(f)[0], "Close[1]", "GREATER_THAN", "Open[1]");
                    // Each of OpenP and CloseP adds one parenthesis, stored as 1 on each side of
                    // the first condition.
                    Rows(f)[0].OpenP.PerformClick();
                    Rows(f)[0].CloseP.PerformClick();
                    Press(Rows(f)[0]);
                    Fill(Rows(f)[1], "Bid", "LESS_THAN", "Ask");
                    // A row is added after the first and then removed at index 1, leaving Bid
                    // LESS_THAN Ask as the second row, as the saved result shows.
                    Press(Rows(f)[0]);
                    Press(Rows(f)[1], "Remove");
                    Fill(Rows(f)[0], "Close[1]", "GREATER_THAN", "Open[1]");
                    Buttons(f).Value.Text = "entry";
                });
                Assert.Equal(1, alone);
                Assert.Equal("entry", logic.Caption);
                // Each saved condition is flattened to open count, operands, operator, close count
                // and next operation. The first row ends in AND and the last in RETURN_TRUE.
                var saved = Row<Element>(e => e.ElementGuid == ((TagType)logic.Tag).ElementGuid).Conditions.OrderBy(c => c.ConditionOrder)
                    .Select(c => c.NumOpenParenthesis + c.LeftOperand + c.Operator + c.RightOperand + c.NumCloseParenthesis + c.NextOperation);
                Assert.Equal(new[] { "1Close[1]GREATER_THANOpen[1]1AND", "0BidLESS_THANAsk0RETURN_TRUE" }, saved);

                // reopened, the rows are shown again in order
                string[] shown = null;
                // Title rebuilds each row's text, with stored parenthesis counts shown as ( and ).
                Configure<form_ConfigureLogic>(logic, f => shown = Rows(f).Select(r => r.Title).ToArray(), false);
                Assert.Equal(new[] { "( Close[1] GREATER_THAN Open[1] ) AND", "Bid LESS_THAN Ask RETURN_TRUE" }, shown);
            }
            finally { Close(); }
        }

        [Fact]
        public void AConfiguredLogicBelongsToItsSystemAndIsDeletedWithIt()
        {
            var tab = Open();
            // The system GUID is taken while the system is open, because the check after Close
            // still needs it.
            string system = Globals.Active.SelectedSystem.SystemGuid, guid = null;
            try
            {
                var logic = Add(tab, "logic1", "logic", Guid.NewGuid().ToString(), "new");
                Configure<form_ConfigureLogic>(logic, f =>
                {
                    Fill(Rows(f)[0], "Bid", "LESS_THAN", "Ask");
                    Buttons(f).Value.Text = "exitRule";
                });
                guid = ((TagType)logic.Tag).ElementGuid;
                // The stored logic row carries the open system's SystemGuid.
                Assert.Equal(system, Row<Element>(e => e.ElementGuid == guid).SystemGuid);
            }
            finally { Close(); }
            // The system is deleted only after Close; Row returning null shows the logic went with
            // it.
            Utils.DeleteSystem(system);
            Assert.Null(Row<Element>(e => e.ElementGuid == guid));
        }

        [Fact]
        public void WrongEntriesAreReportedAndNotSaved()
        {
            var tab = Open();
            try
            {
                var node = Add(tab, "variable1", "variable", Guid.NewGuid().ToString(), "new");
                string error = null, operand = null;
                bool ok = true, details = false;
                Configure<form_ConfigureVariable>(node, f =>
                {
                    var b = Buttons(f);
                    // A name containing a space disables OK and sets ErrorMessage.
                    b.Value.Text = "my var";
                    ok = b.ButtonOk.Enabled;
                    error = b.ErrorMessage;
                    int height = f.Height;
                    b.ButtonDetails.PerformClick();
                    // Details counts only if the form grew and a cDetailView now sits directly on
                    // it.
                    details = f.Height > height && f.Controls.OfType<cDetailView>().Any();
                    b.ButtonHelp.PerformClick();
                }, false);
                Assert.False(ok);
                Assert.Equal("No spaces allowed", error);
                Assert.True(details);
                Assert.Contains("help", Globals.Forms.StatusBarPanelLeft.Text);
                // The dialog was cancelled with OK disabled, so no row named "my var" exists.
                Assert.Null(Row<Variable>(v => v.Name == "my var"));

                // a new logic row with an empty operand
                Configure<form_ConfigureLogic>(Add(tab, "logic1", "logic", Guid.NewGuid().ToString(), "new"), f =>
                {
                    Press(Rows(f)[0]);
                    // The added row's left operand is emptied, which disables OK with its own
                    // message.
                    Rows(f)[1].LeftOperand.Text = "";
                    ok = Buttons(f).ButtonOk.Enabled;
                    operand = Buttons(f).ErrorMessage;
                }, false);
                Assert.False(ok);
                Assert.Equal("Can not be empty or blank", operand);
            }
            finally { Close(); }
        }

        static void Click(Control manager, string text)
        {
            // Buttons are matched by trimmed text, and OnClick is raised directly on the round
            // button.
            Raise(All(manager).OfType<cButtonRound>().First(b => b.Text.Trim() == text), "OnClick", EventArgs.Empty);
        }

        // the input dialog: the name, value and category entered, then OK
        static bool Input(Form d, string name, string value, string category)
        {
            // The first two text boxes take name and value, and the last combo box takes the
            // category. The return value is true only if OK left the dialog with an OK result.
            var boxes = All(d).OfType<TextBox>().ToList();
            boxes[0].Text = name;
            boxes[1].Text = value;
            All(d).OfType<ComboBox>().Last().Text = category;
            All(d).OfType<NButton>().First(b => b.Text == "OK").PerformClick();
            return d.DialogResult == DialogResult.OK;
        }

        [Fact]
        public void InputsAreAddedEditedOrderedRemovedAndSavedAsExterns()
        {
            var tab = Open();
            var system = Globals.Active.SelectedSystem;
            bool wrong = true;
            try
            {
                App.AnswerNext(DialogResult.OK, d =>
                {
                    var m = All(d).OfType<cManagerInputEx>().Single();
                    // wrong stays false only if the name "1lots" is refused and "Lots" is then
                    // accepted, both in the same dialog.
                    Inner(d, DialogResult.OK, x => wrong = Input(x, "1lots", "0.1", "User") || !Input(x, "Lots", "0.1", "User"));
                    Click(m, "Add");
                    Inner(d, DialogResult.OK, x => Input(x, "Stop", "30", "Risk"));
                    Click(m, "Add");
                    Inner(d, DialogResult.OK, x => Input(x, "Gone", "1", "User"));
                    Click(m, "Add");
                    // The input list is the ListView whose Tag is a string.
                    var list = All(m).OfType<ListView>().First(l => l.Tag is string);
                    // Items are Lots, Stop and Gone; Gone is selected, and the delete confirmation
                    // is answered Yes.
                    list.Items[2].Selected = true;
                    Inner(d, DialogResult.Yes);
                    Click(m, "Delete");
                    // After the move of item 1 the stored order puts Stop before Lots, so item 1
                    // is then Lots, which Edit changes to 0.2.
                    list.Items[1].Selected = true;
                    Click(m, ">");
                    list.Items[1].Selected = true;
                    Inner(d, DialogResult.OK, x => Input(x, "Lots", "0.2", "User"));
                    Click(m, "Edit");
                });
                // CfgManager opens the input manager answered above; its inputs are stored as
                // extern Variable rows of the system, ordered by DisplayOrder.
                talvaRel.Classes.Manager.Configure.CfgManager(system, "input");
                Assert.False(wrong);
                using (var dal = new PlatformDAL<Variable>())
                {
                    var inputs = dal.Table.Where(v => v.SystemGuid == system.SystemGuid && v.VarType == "extern").OrderBy(v => v.DisplayOrder).ToList();
                    // An empty Category is shown as User in the check, so either form passes.
                    Assert.Equal(new[] { "Stop 30 Risk", "Lots 0.2 User" }, inputs.Select(v => v.Name + " " + v.Value + " " + (v.Category == "" ? "User" : v.Category)));
                }

                // opened again: a page per category; removing a stored input deletes it
                App.AnswerNext(DialogResult.OK, d =>
                {
                    var m = All(d).OfType<cManagerInputEx>().Single();
                    // m_categories lists Risk and the empty category, one per page.
                    Assert.Equal(new[] { "Risk", "" }, m.m_categories);
                    // Item 0 is Stop, the stored input this deletion removes.
                    All(m).OfType<ListView>().First(l => l.Tag is string).Items[0].Selected = true;
                    Inner(d, DialogResult.Yes);
                    Click(m, "Delete");
                });
                talvaRel.Classes.Manager.Configure.CfgManager(system, "input");
                Assert.Null(Row<Variable>(v => v.SystemGuid == system.SystemGuid && v.Name == "Stop"));

                // the open-trade manager only reads the inputs
                talvaRel.Classes.Manager.Configure.CfgManager(system, "opentrade");
                // Lots is still stored after the open-trade manager runs.
                Assert.NotNull(Row<Variable>(v => v.SystemGuid == system.SystemGuid && v.Name == "Lots"));
            }
            finally { Close(); }
        }

        [Fact]
        public void EnumerationsAreListedOncePerValue()
        {
            // Every ListName|Name pair must occur once; a repeat would make the distinct count
            // smaller than the full one.
            var all = new ListBuilder().GetAllEnumerations(true);
            Assert.Equal(all.Count, all.Select(i => i.ListName + "|" + i.Name).Distinct().Count());
            Assert.Contains(all, i => i.ListName == "timeframe" && i.Name == "PERIOD_H1");

            // with no enumeration of that name and no system open, there is nothing to offer
            var open = Globals.Active.SelectedSystem;
            // SelectedSystem is cleared for the call and restored in finally, so later tests still
            // see the open system.
            Globals.Active.SelectedSystem = null;
            try { Assert.Empty(new ListBuilder().GetParameterEnumeration("", "nosuch", "nosuch", "double")); }
            finally { Globals.Active.SelectedSystem = open; }
        }

        [Fact]
        public void ASystemsCopyOfAnElementTakesItsNameValuePairsAlong()
        {
            var copy = new dtoVariable();
            copy.AddNvp("locked", "true");
            // SaveAsToSystem gives the copy its element GUID, and the name-value pair added
            // beforehand must carry that same GUID.
            copy.SaveAsToSystem(new dtoFunction { Name = "copysys" }, "treeview-variable", Globals.TreeviewMenuNames.VariableMenu, 4);
            Assert.Equal(copy.ElementGuid, copy.NVPs.Single().ElementGuid);
        }

        [Fact]
        public void ValueEqualRecordsAreOneEntryOfAHashSet()
        {
            // Each pair of equal instances must collapse into one HashSet entry, which needs
            // Equals and GetHashCode to agree on value.
            Assert.Single(new HashSet<dtoElement> { new dtoElement(), new dtoElement() });
            Assert.Single(new HashSet<dtoNVP> { new dtoNVP { Name = "n", Value = "v" }, new dtoNVP { Name = "n", Value = "v" } });
            Assert.Single(new HashSet<dtoOffset> { new dtoOffset { OffsetValue = "5" }, new dtoOffset { OffsetValue = "5" } });
            Assert.Single(new HashSet<dtoCondition> { new dtoCondition { LeftOperand = "x" }, new dtoCondition { LeftOperand = "x" } });
            Assert.Single(new HashSet<dtoDependency> { new dtoDependency { Name = "d" }, new dtoDependency { Name = "d" } });
            Assert.Single(new HashSet<dtoManager> { new dtoManager { ManagerTypeType = "input" }, new dtoManager { ManagerTypeType = "input" } });
        }
    }
}
