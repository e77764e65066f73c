/*
 * Tests the graphical step diagram of the main window against one fixed scenario that each test
 * gets fresh, since xUnit builds a new class instance per test. The constructor copies the
 * install's block icons into project P, opens the window, loads the scenario that ScenarioFile
 * saves, keeps its container in m_scenario and switches the view on. Item finds a drawn step by
 * command type, and Fire calls a control's protected On... or WndProc method by reflection so the
 * handlers a real mouse would trigger run. Press, Menu and Drop build clicks, context-menu picks
 * and drag payloads from Fire. The tests then check layout, selection and edits in both the view
 * and the command model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.SBGraphical;
using ScenarioBuilder.UI;
using Xunit;

namespace ScenarioBuilder.Tests
{
    /// <summary>
    /// The graphical view (J21) of the main window, constructed as Program.Main does behind the
    /// licence check, with a scenario open and the view switched on by its toolbar button; the
    /// steps are driven through the events their boxes and the page raise for the mouse.
    /// </summary>
    public class GraphicalViewTests : TestBase
    {
        /// <summary>
        /// Indexed by position in the tests: [1] is the loop, [2] the if, [2][0] its first branch
        /// and [2][1] its else branch. The component is added with AddBlock, so it is not among
        /// these steps.
        /// </summary>
        readonly ScenarioCommandContainer m_scenario;

        /// <summary>
        /// The graphical button is clicked last, once the loaded scenario is the selected one, so
        /// View draws that scenario.
        /// </summary>
        public GraphicalViewTests()
        {
            // The component icons a new project gets from the install.
            string icons = Path.Combine(ProjectFolder, "P", "components", "icons");
            Directory.CreateDirectory(icons);
            foreach (string icon in Directory.GetFiles(Path.Combine(Install, "Resources", "Images", "blocktypes")))
            {
                // Overwrite is true, so an icon already in the folder is replaced instead of
                // making File.Copy throw.
                File.Copy(icon, Path.Combine(icons, Path.GetFileName(icon)), true);
            }
            OpenWindow();
            m_form.LoadScenario(ScenarioFile());
            m_scenario = m_form.scenarioTabControl.GetSelectedScenario();
            Click("toolStripButtonGraphical");
        }

        /// <summary>
        /// A scenario running the component Login (help type "login"), then a loop, an if/else
        /// and a wait.
        /// </summary>
        string ScenarioFile()
        {
            // Top-level steps end up as execute (0), loop (1), if (2) and wait (3), the indices
            // m_scenario is read with.
            ScenarioCommandContainer scenario = CommandFactory.CreateScenario();
            BelmetoCommand login = Command("block", "name", "Login");
            // Gives the component the type the summary calls its help type; the layout test
            // expects the execute step's help button to be visible.
            login.GetAttributeMember("m_type").SetValue("login", false);
            Append(login, Command("typetext", "text", "%user%"));
            scenario.AddBlock((BlockCommandContainer)login);
            Append(scenario, Command("execute", "block", "Login"));
            BelmetoCommand loop = Command("loop", "iterations", "3");
            Append(loop, Command("wait", "delay", "2"));
            Append(scenario, loop);
            BelmetoCommand ifCommand = Template("if");
            // The if template's child [0] is drawn as successItems and child [1] as failureItems,
            // the else side.
            Append(ifCommand[0], Command("setvariable", "variable", "n"));
            Append(ifCommand[0], Command("wait", "delay", "1"));
            Append(ifCommand[1], CommandFactory.CreateCommand("exit"));
            Append(scenario, ifCommand);
            Append(scenario, Command("wait", "delay", "3"));
            // Saved to disk and loaded by the constructor, so the view draws what the loader reads
            // back.
            string file = Path.Combine(ProjectFolder, "P", "scenarios", "graph.xml");
            scenario.Save(file);
            return file;
        }

        SBGTabControl View
        {
            get { return m_form.sbgTabControl; }
        }

        SBGItem Item(string type, int nth = 0)
        {
            // ElementAt counts only matches, in the view's item order. Item("wait", 1) is the
            // closing wait, as the column test shows, and index 0 is the wait in the first branch.
            // Fewer matches than nth + 1 throws.
            return View.vectsbgItems.Where(i => i.m_command.CommandType == type).ElementAt(nth);
        }

        static void Fire(Control control, string name, EventArgs e)
        {
            // The lookup needs an exact parameter type, taken from e's runtime type, so a
            // MouseEventArgs finds OnMouseDown(MouseEventArgs). Invoke dispatches virtually, so
            // overrides and subscribed handlers run. An unmatched name leaves GetMethod null and
            // the call throws.
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
            Pump();
        }

        static void Press(SBGItem item, MouseButtons button)
        {
            // Only if/else items and regular items are handled; any other item type fails the
            // cast. Both events hit point (5, 5) inside the box.
            Control box = item is SBGIfElseItem ? (Control)((SBGIfElseItem)item).btnCommand : ((SBGRegularItem)item).btnCommand;
            Fire(box, "OnMouseDown", new MouseEventArgs(button, 1, 5, 5, 0));
            Fire(box, "OnMouseUp", new MouseEventArgs(button, 1, 5, 5, 0));
        }

        /// <summary>
        /// Right-clicks the step and picks the entry of the menu that opens.
        /// </summary>
        void Menu(SBGItem item, string entry)
        {
            // A right press opens the context menu. Single throws unless exactly one entry has the
            // text, and Close keeps the menu from staying open for a later call.
            Press(item, MouseButtons.Right);
            View.scenarioTreeListMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == entry).PerformClick();
            View.scenarioTreeListMenuStrip.Close();
            Pump();
        }

        static DragEventArgs Drop(object data)
        {
            // The step item itself is the payload. The drop handlers read it from there, and both
            // the allowed and current effect are Copy.
            return new DragEventArgs(new DataObject(data), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
        }

        [Fact]
        public void GraphicalViewDrawsTheStepsAsAColumnWithTheIfBranchesSideBySide()
        {
            Assert.Same(View, m_form.controlContainer2.Controls.Cast<Control>().Single());
            Assert.Equal(new[] { "Scenario", "Login" }, View.xtraTabControl.TabPages.Select(p => p.Text));

            SBGItem[] column = { Item("execute"), Item("loop"), Item("if"), Item("wait", 1) };
            // A shared Left means the top-level steps form one column, whatever else is drawn
            // beside them.
            Assert.All(column, i => Assert.Equal(column[0].Left, i.Left));
            // Sorting by Top must not change the order, so the steps run downward in scenario
            // order.
            Assert.Equal(column.OrderBy(i => i.Top), column);
            Assert.Equal("Login", ((SBGRegularItem)column[0]).btnCommand.Text);
            Assert.True(((SBGRegularItem)column[0]).btnHelp.Visible);

            SBGIfElseItem ifItem = (SBGIfElseItem)column[2];
            Assert.Equal(new[] { "setvariable", "wait" }, ifItem.successItems.Select(i => i.m_command.CommandType));
            Assert.Equal(new[] { "exit" }, ifItem.failureItems.Select(i => i.m_command.CommandType));
            // The branches sit side by side: the first branch is left of the else branch, and
            // together they reach past both sides of the if box.
            Assert.True(ifItem.successItems[0].Right < ifItem.failureItems[0].Left);
            Assert.True(ifItem.successItems[0].Left < ifItem.Left && ifItem.failureItems[0].Right > ifItem.Right);
            Assert.Equal(ifItem.successItems[0].Top, ifItem.failureItems[0].Top);
            Assert.True(ifItem.successItems[0].Top > ifItem.Bottom);
            // The closing wait sits below the longer first branch (two steps), not just below the
            // if box.
            Assert.True(column[3].Top > ifItem.successItems[1].Bottom);
        }

        [Fact]
        public void ClickingAStepSelectsItAloneAndFocusesItsCommand()
        {
            // The loop is pressed first so the assertion shows a second click replaces the
            // selection instead of adding to it.
            Press(Item("loop"), MouseButtons.Left);
            Press(Item("exit"), MouseButtons.Left);

            Assert.Equal(new[] { Item("exit") }, View.sbgSelectedItems);
            Assert.Same(Item("exit").m_command, m_form.GetTreelist().GetDataRecordByNode(m_form.GetTreelist().FocusedNode));

            // A click as the window system sends it (button down, button up) is one click.
            int clicks = 0;
            Item("exit").sbgOnClick += (sender, e) => clicks++;
            Control box = ((SBGRegularItem)Item("exit")).btnCommand;
            // lParam packs y into the high 16 bits and x into the low ones: (5 << 16) | 5 = 327685
            // gives point (5, 5), the point Press uses.
            Invoke(box, "WndProc", Message.Create(box.Handle, 0x201, (IntPtr)1, (IntPtr)((5 << 16) | 5)));
            Invoke(box, "WndProc", Message.Create(box.Handle, 0x202, IntPtr.Zero, (IntPtr)((5 << 16) | 5)));
            Pump();
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void BoxSelectionTakesTheStepsWhoseCentreIsInside()
        {
            SBGItem loop = Item("loop");
            SBGItem exit = Item("exit");
            Control page = View.xtraTabControl.SelectedTabPage;
            // From inside the left end of the loop box to just right of the centre of the exit box.
            Point start = new Point(loop.Left + 10, loop.getCenter().Y);
            Point end = new Point(exit.getCenter().X + 1, exit.getCenter().Y + 1);

            // Down, move and up must come in this order on the page, not on a step box, for the
            // band to be drawn and applied.
            Fire(page, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, start.X, start.Y, 0));
            Fire(page, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, end.X, end.Y, 0));
            Fire(page, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, end.X, end.Y, 0));

            Assert.Equal(new[] { "loop", "if", "exit" }, View.sbgSelectedItems.Select(i => i.m_command.CommandType));
        }

        [Fact]
        public void CutAndPasteFromTheMenuGoThroughTheModelAndCanBeUndone()
        {
            // Kept so the undo check can require the very same instance back, not an equal copy.
            BelmetoCommand exit = Item("exit").m_command;

            Menu(Item("exit"), "Cut");
            // Cut takes the step out of the model's else branch, not only out of the diagram.
            Assert.Empty(m_scenario[2][1]);
            Assert.DoesNotContain(View.vectsbgItems, i => i.m_command.CommandType == "exit");

            // Paste puts the clipboard step right after the step right-clicked, at model and view
            // index 1.
            Menu(Item("execute"), "Paste");
            Assert.Equal(new[] { "execute", "exit", "loop", "if", "wait" }, m_scenario.Select(c => c.CommandType));
            Assert.Equal("exit", View.vectsbgItems[1].m_command.CommandType);

            // Two undos revert the paste and then the cut, in reverse order.
            Click("undoToolStripMenuItem");
            Click("undoToolStripMenuItem");
            Assert.Equal(new[] { "execute", "loop", "if", "wait" }, m_scenario.Select(c => c.CommandType));
            Assert.Same(exit, m_scenario[2][1].Single());
        }

        [Fact]
        public void CommentOutFromTheMenuMarksEverySelectedStep()
        {
            // The left press makes the loop the whole selection, which the menu entries then act
            // on.
            Press(Item("loop"), MouseButtons.Left);
            Menu(Item("loop"), "Comment out");

            Assert.True(Item("loop").m_command.IsCommentedOut());
            Assert.True(((SBGRegularItem)Item("loop")).btnCommand.Font.Italic);
            // The closing wait was not selected, so it stays active.
            Assert.False(Item("wait", 1).m_command.IsCommentedOut());

            Menu(Item("loop"), "Uncomment");
            Assert.False(Item("loop").m_command.IsCommentedOut());
        }

        [Fact]
        public void DropOnTheElseAreaPutsTheStepFirstInTheElseBranch()
        {
            SBGItem wait = Item("wait", 1);
            // Pressed first so the dragged wait is also the selected step.
            Press(wait, MouseButtons.Left);
            SBGIfElseItem ifItem = (SBGIfElseItem)Item("if");

            // The drop target is the label reading "else" inside the if item, and Single requires
            // exactly one. The wait moves from the top level to the front of the else branch.
            Fire(ifItem.Controls.OfType<Label>().Single(l => l.Text == "else"), "OnDragDrop", Drop(wait));

            Assert.Equal(new[] { "wait", "exit" }, m_scenario[2][1].Select(c => c.CommandType));
            Assert.Equal(new[] { "wait", "exit" }, ((SBGIfElseItem)Item("if")).failureItems.Select(i => i.m_command.CommandType));
            Assert.Equal(new[] { "execute", "loop", "if" }, m_scenario.Select(c => c.CommandType));
        }

        [Fact]
        public void ChildButtonOpensTheNestedStepsInAFloatingDiagram()
        {
            SBGRegularItem wait = (SBGRegularItem)Item("wait", 1);
            Press(wait, MouseButtons.Left);
            // Dropping on the loop's child button adds the wait after the loop's existing wait, so
            // the loop holds two waits.
            Fire(((SBGRegularItem)Item("loop")).btnChild, "OnDragDrop", Drop(wait));
            Assert.Equal(new[] { "wait", "wait" }, m_scenario[1].Select(c => c.CommandType));

            // A click on the same button opens a separate form whose diagram lists the loop's own
            // child commands, the same instances, in order.
            Fire(((SBGRegularItem)Item("loop")).btnChild, "OnClick", EventArgs.Empty);

            SBGSubTabForm window = Application.OpenForms.OfType<SBGSubTabForm>().Single();
            SBGSubTabControl diagram = window.Controls.OfType<SBGSubTabControl>().Single();
            Assert.Equal("Loop", diagram.xtraTabControl.SelectedTabPage.Text);
            Assert.Equal(m_scenario[1].ToList(), diagram.vectsbgItems.Select(i => i.m_command));
        }

        [Fact]
        public void ChoosingAComponentTabBringsThatComponentToTheFront()
        {
            // Tab 1 is the Login component. Choosing it makes that block the selected one, and the
            // view then draws only the block's typetext step.
            View.xtraTabControl.SelectedTabPageIndex = 1;
            Pump();

            Assert.Equal("Login", m_form.scenarioTabControl.GetSelectedBlock().GetBlockName());
            Assert.Equal(new[] { "typetext" }, View.vectsbgItems.Select(i => i.m_command.CommandType));
        }

        [Fact]
        public void DefineComponentAddsATabAndTheStepThatExecutesIt()
        {
            // Searches only second-level navigator nodes; Single throws unless exactly one is
            // titled "Define Component".
            m_form.treeListNavigator.FocusedNode = m_form.treeListNavigator.Nodes.Cast<TreeListNode>()
                .SelectMany(n => n.Nodes.Cast<TreeListNode>()).Single(n => n.GetDisplayText(0) == "Define Component");

            m_form.treeListNavigator_DoubleClick(m_form.treeListNavigator, EventArgs.Empty);
            Pump();

            // The new component comes after Login, gets the name NoName and its tab is selected.
            // It is kept as a block, not as a step in the tree, and exactly one top-level execute
            // step names it.
            Assert.Equal(new[] { "Scenario", "Login", "NoName" }, View.xtraTabControl.TabPages.Select(p => p.Text));
            Assert.Equal("NoName", View.xtraTabControl.SelectedTabPage.Text);
            Assert.Equal(new[] { "Login", "NoName" }, m_scenario.GetBlocks().Select(b => b.GetBlockName()));
            Assert.DoesNotContain(m_scenario.GetAllCommands(new List<BelmetoCommand>(), m_scenario), c => c is BlockCommandContainer);
            Assert.Single(m_scenario, c => c.CommandType == "execute" && c.GetAttributeMember("block").GetValue() == "NoName");
        }

        [Fact]
        public void RemovingAComponentRemovesTheStepsThatExecuteIt()
        {
            // Switches to the text view first, where the component pages live; page 1 of the
            // scenario page is the Login component.
            m_form.toolStripButtonText_Click(null, EventArgs.Empty);
            m_form.scenarioTabControl.SelectedComponentPage = (BlockTabPage)m_form.scenarioTabControl.SelectedScenarioPage.TabPages[1];

            Raise("removeBlockToolStripMenuItem_Click");

            Assert.Empty(m_scenario.GetBlocks());
            // The execute step at the top goes with the component, and the other three steps keep
            // their order.
            Assert.Equal(new[] { "loop", "if", "wait" }, m_scenario.Select(c => c.CommandType));
        }

        [Fact]
        public void HelpButtonOpensTheComponentsHelpAtTheCursor()
        {
            Fire(((SBGRegularItem)Item("execute")).btnHelp, "OnClick", EventArgs.Empty);

            HTMLToolTip help = Application.OpenForms.OfType<HTMLToolTip>().Single();
            // The help window opens 5 pixels right of and 22 below the cursor. The expectation
            // reads Cursor.Position again, so the cursor must not move in between.
            Assert.Equal(new Point(Cursor.Position.X + 5, Cursor.Position.Y + 22), help.Location);
        }
    }
}
