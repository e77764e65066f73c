/*
 * Drives the main window, opened fresh for each test, through its scenario tree, its Actions
 * catalogue (treeListNavigator) and its property grid, and reads results back as text. Rows and
 * VisibleRows flatten the tree into strings indented by one space per level, so an expected list
 * such as { "Scenario", " Wait" } checks both order and nesting. Add goes through AddANewCommand,
 * which inserts after the focused step, so consecutive Adds line up in the order they are made.
 * Undo checks go through the menu items, which act on whichever DoUndoList is current for the
 * selected tab.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Forms;
using ScenarioBuilder.UI;
using ScenarioBuilder.Utils;
using Xunit;

namespace ScenarioBuilder.Tests
{
    /// <summary>
    /// The scenario tree and the Actions catalogue of the main window (J08-J10, J20), and the rules
    /// the tree's editing rests on.
    /// </summary>
    public class ScenarioTreeTests : TestBase
    {
        public ScenarioTreeTests()
        {
            // xUnit creates a new instance for every test, so each test starts from its own newly
            // opened window and empty scenario.
            OpenWindow();
        }

        ScenarioTreeList Tree
        {
            get { return m_form.GetTreelist(); }
        }

        ScenarioCommandContainer Scenario
        {
            get { return m_form.scenarioTabControl.GetSelectedScenario(); }
        }

        /// <summary>
        /// Adds a step of the given type where the program adds new steps (after the focused one).
        /// </summary>
        BelmetoCommand Add(string type)
        {
            BelmetoCommand command = CommandFactory.CreateCommand(type);
            m_form.AddANewCommand(command);
            return command;
        }

        TreeListNode CatalogueEntry(string category, string name)
        {
            // First throws if the category is missing, while FirstOrDefault returns null for a
            // missing entry. This is what the Assert.Null checks on catalogue entries rely on.
            return m_form.treeListNavigator.Nodes.First(n => n.GetDisplayText(0) == category).Nodes.FirstOrDefault(n => n.GetDisplayText(0) == name);
        }

        /// <summary>
        /// The nodes of the scenario's steps, in the order the tree shows them.
        /// </summary>
        List<string> Rows()
        {
            List<string> rows = new List<string>();
            AddRows(Tree.Nodes, rows);
            return rows;
        }

        void AddRows(TreeListNodes nodes, List<string> rows)
        {
            foreach (TreeListNode node in nodes)
            {
                // Level 0 is the scenario row, so top-level steps get one leading space and their
                // children get two.
                rows.Add(new string(' ', node.Level) + node.GetDisplayText("Action"));
                AddRows(node.Nodes, rows);
            }
        }

        void Select(params BelmetoCommand[] commands)
        {
            Tree.selectCommands(commands.ToList());
        }

        /// <summary>
        /// Adds a wait, a label and an exit step, then cuts the first two.
        /// </summary>
        void CutWaitAndLabelBeforeExit()
        {
            BelmetoCommand wait = Add("wait");
            BelmetoCommand label = Add("label");
            Add("exit");
            Select(wait, label);
            // Leaves exit as the only step and the two cut steps on Tree.Clipboard, which the
            // cut-and-paste and undo tests both start from.
            Tree.Cut(false);
        }

        [Fact]
        public void DoubleClickOnACatalogueEntryAddsItsStepAfterTheFocusedStep()
        {
            Add("wait");
            Add("exit");
            // Focusing the Wait makes the new step go in between Wait and Exit.
            Tree.selectCommand(Scenario[0]);
            m_form.treeListNavigator.FocusedNode = CatalogueEntry("Variables", "Set A Variable");

            // The double-click handler is called directly, with the catalogue node focused as the
            // entry to add.
            m_form.treeListNavigator_DoubleClick(m_form.treeListNavigator, EventArgs.Empty);

            Assert.Equal(new[] { "Scenario", " Wait", " Set A Variable", " Exit" }, Rows());
            Assert.Equal("setvariable", ((BelmetoCommand)Tree.GetDataRecordByNode(Tree.FocusedNode)).GetCommandType());
            // Adding from the catalogue marks the scenario's page as unsaved.
            Assert.False(m_form.scenarioTabControl.SelectedScenarioPage.IsSaved);
        }

        [Fact]
        public void DroppingACatalogueEntryOnAStepInsertsItAfterThatStep()
        {
            BelmetoCommand wait = Add("wait");
            Add("exit");
            // Pumping lets the tree lay out its rows before RowPoint hit-tests them.
            Pump();
            // The drop point is the Wait row's screen position, set both as the cursor position
            // and as the event's coordinates.
            Cursor.Position = Tree.PointToScreen(RowPoint(wait));
            DataObject data = new DataObject(CatalogueEntry("Flow Control", "Label"));

            // OnDragDrop is not public, so it is called through reflection with a DataObject that
            // carries the catalogue node.
            typeof(ScenarioTreeList).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Tree, new object[] { new DragEventArgs(data, 0, Cursor.Position.X, Cursor.Position.Y, DragDropEffects.All, DragDropEffects.Copy) });

            Assert.Equal(new[] { "Scenario", " Wait", " Label", " Exit" }, Rows());
        }

        /// <summary>
        /// A point inside the row of the command.
        /// </summary>
        System.Drawing.Point RowPoint(BelmetoCommand command)
        {
            // Scans down the tree at x = 100, one pixel row at a time, and returns the first point
            // whose hit node holds the command. It throws if no visible row shows it.
            for (int y = 0; y < Tree.Height; y++)
            {
                System.Drawing.Point point = new System.Drawing.Point(100, y);
                if (Tree.GetDataRecordByNode(Tree.CalcHitInfo(point).Node) == command)
                {
                    return point;
                }
            }
            throw new InvalidOperationException("no row shows " + command);
        }

        [Fact]
        public void TheCatalogueListsCategorizedTemplatesThenTheComponentsAndTheFavorites()
        {
            BelmetoCommand block = CommandFactory.CreateCommand("block");
            block.GetAttributeMember("name").SetValue("Login", false);
            // The component is saved into the project's components folder, where
            // PopulateComponents looks for entries.
            block.SaveCommand(Path.Combine(ProjectFolder, "P", "components", "Login.xml"));

            m_form.accordionNavigator.PopulateComponents();

            List<string> categories = m_form.treeListNavigator.Nodes.Select(n => n.GetDisplayText(0)).ToList();
            // The fixed categories come first, and Components and Favorites are always the last
            // two.
            Assert.Equal(new[] { "Components", "Favorites" }, categories.Skip(categories.Count - 2));
            Assert.Contains("Flow Control", categories);
            Assert.NotNull(CatalogueEntry("Components", "Define Component"));
            // A component entry's Tag holds a descriptor that points at the file it was read from.
            Assert.Equal(Path.Combine(ProjectFolder, "P", "components", "Login.xml"), ((TreeListNavigatorDescriptor)CatalogueEntry("Components", "Login").Tag).m_filename);
            // The then branch is part of an if and is not offered as an entry of its own.
            Assert.Null(CatalogueEntry("Flow Control", "Then"));
            // Reading the catalogue leaves the component's file free to be saved again.
            block.SaveCommand(Path.Combine(ProjectFolder, "P", "components", "Login.xml"));
        }

        [Fact]
        public void CutThenPasteMovesTheSelectedStepsAfterTheFocusedStep()
        {
            CutWaitAndLabelBeforeExit();
            Assert.Equal(new[] { "Scenario", " Exit" }, Rows());
            Assert.Equal(2, Tree.Clipboard.Count);
            // Pasting after a cut puts the steps after the focused Exit, in their original order.
            Tree.Paste();

            Assert.Equal(new[] { "Scenario", " Exit", " Wait", " Label" }, Rows());
        }

        [Fact]
        public void CopyLeavesTheStepsAndEachPasteAddsNewCopies()
        {
            BelmetoCommand wait = Add("wait");
            Select(wait);

            m_form.doCopy();
            Tree.Paste();
            Tree.Paste();

            Assert.Equal(new[] { "Scenario", " Wait", " Wait", " Wait" }, Rows());
            // Each paste inserts new copies. Three distinct objects means neither paste reused the
            // original or an earlier copy.
            Assert.Equal(3, Scenario.Distinct().Count());
            Assert.DoesNotContain(Tree.Clipboard, command => ReferenceEquals(command, wait));
        }

        [Fact]
        public void DeleteTakesTheStepOutWithoutTheClipboardAndFocusesTheNextStep()
        {
            BelmetoCommand wait = Add("wait");
            Select(wait);
            // The wait is copied first so the test can show that Delete leaves the clipboard as it
            // was.
            Tree.Copy();
            BelmetoCommand label = Add("label");
            BelmetoCommand exit = Add("exit");
            Select(label);

            Tree.Delete();

            Assert.Equal(new[] { "Scenario", " Wait", " Exit" }, Rows());
            Assert.Equal("wait", Tree.Clipboard.Single().GetCommandType());
            // After the delete, focus moves to the step that followed the deleted one.
            Assert.Same(exit, Tree.GetDataRecordByNode(Tree.FocusedNode));
        }

        [Fact]
        public void AValueTypedInThePropertyGridChangesTheStepAndUndoTakesItBack()
        {
            BelmetoCommand wait = Add("wait");
            // Focuses the Delay row of the new wait in the grid and opens its editor, so the value
            // can be typed as a user would.
            FocusRow("Delay");
            m_form.propertyGridControl1.ShowEditor();

            m_form.propertyGridControl1.Controls.OfType<BaseEdit>().Single().EditValue = "4";
            // PostEditor writes the editor's value into the step.
            m_form.propertyGridControl1.PostEditor();

            Assert.Equal("4", wait.GetAttributeMember("delay").GetValue());
            // A cleared editor gives no value at all; it passes as an empty one.
            DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs cleared = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(null);
            // The validation handler is called directly with a null value, as a cleared editor
            // would give it.
            m_form.propertyGridControl1.propertyGridControl1_ValidatingEditor(m_form.propertyGridControl1, cleared);
            Assert.True(cleared.Valid);
            Click("undoToolStripMenuItem");
            // Undo brings back the template default of "1".
            Assert.Equal("1", wait.GetAttributeMember("delay").GetValue());
        }

        [Fact]
        public void MoveRightPutsTheStepsIntoTheContainerAboveAndMoveLeftTakesThemOut()
        {
            BelmetoCommand loop = Add("loop");
            // Focusing the scenario row makes the next Adds go in as top-level steps after the
            // loop, not inside it.
            Tree.selectCommand(Scenario);
            BelmetoCommand wait = Add("wait");
            BelmetoCommand exit = Add("exit");
            Tree.selectCommand(loop);
            Select(wait, exit);

            // Both selected steps move into the loop above them.
            Tree.MoveRight();
            Assert.Equal(new[] { "Scenario", " Loop", "  Wait", "  Exit" }, Rows());
            // Inside the loop no container sits above them, so they cannot move further right.
            Assert.False(Tree.CanMoveRight());
            Tree.MoveLeft();

            Assert.Equal(new[] { "Scenario", " Loop", " Wait", " Exit" }, Rows());
        }

        [Fact]
        public void TheBlockRowCanBeNeitherCutCopiedNorMoved()
        {
            Add("wait");
            Tree.selectCommand(Scenario);

            // With the scenario row selected, every cut, copy, remove, move and select-similar
            // check answers false.
            Assert.False(Tree.CanCut() || Tree.CanCopy() || Tree.CanRemove() || Tree.CanMoveLeft() || Tree.CanMoveRight() || Tree.CanMoveDown() || Tree.CanSelectSimilar());
            // Calling Cut anyway leaves the tree unchanged.
            Tree.Cut(true);
            Assert.Equal(new[] { "Scenario", " Wait" }, Rows());
        }

        [Fact]
        public void SelectSimilarSelectsEveryStepOfTheFocusedKindForOneEdit()
        {
            BelmetoCommand wait = Add("wait");
            BelmetoCommand loop = Add("loop");
            BelmetoCommand inner = Add("wait");
            Tree.selectCommand(wait);

            Tree.SelectSimilarItems();

            // Both waits are selected, including the one added after the loop. The property grid
            // then edits them through one MultiSelectionCommand.
            Assert.Equal(new[] { wait, inner }, Tree.Selection.Select(n => Tree.GetDataRecordByNode(n)));
            Assert.IsType<MultiSelectionCommand>(m_form.propertyGridControl1.GetCommand());
        }

        [Fact]
        public void HidingCommentsHidesTheCommentedOutSteps()
        {
            Add("wait");
            BelmetoCommand label = Add("label");
            label.SetCommentedOut(true);

            // false hides the commented-out label. true shows it again, giving three visible rows:
            // Scenario, Wait and Label.
            Tree.ShowHideComments(false);
            Assert.Equal(new[] { "Scenario", " Wait" }, VisibleRows());
            Tree.ShowHideComments(true);

            Assert.Equal(3, VisibleRows().Count);
        }

        List<string> VisibleRows()
        {
            List<string> rows = new List<string>();
            // Walks visible indices in order, using rows.Count as the next index, and stops at the
            // first index past the last visible row, where the lookup returns null.
            for (TreeListNode node = Tree.GetNodeByVisibleIndex(0); node != null; node = Tree.GetNodeByVisibleIndex(rows.Count))
            {
                rows.Add(new string(' ', node.Level) + node.GetDisplayText("Action"));
            }
            return rows;
        }

        [Fact]
        public void OneUndoTakesBackACutOfSeveralStepsAndRedoCutsThemAgain()
        {
            CutWaitAndLabelBeforeExit();

            // A single undo brings back both cut steps at once, and a single redo removes them
            // again.
            Click("undoToolStripMenuItem");
            Assert.Equal(new[] { "Scenario", " Wait", " Label", " Exit" }, Rows());
            Click("redoToolStripMenuItem");

            Assert.Equal(new[] { "Scenario", " Exit" }, Rows());
        }

        [Fact]
        public void EachComponentTabKeepsItsOwnUndoList()
        {
            Add("wait");
            DoUndoList scenarioList = DoUndoList.Current;
            Add("executeblock");
            // After the executeblock is added, the selected component page's own list becomes the
            // current one.
            BlockTabPage componentPage = m_form.scenarioTabControl.SelectedComponentPage;

            Assert.NotSame(scenarioList, componentPage.DoUndoListOfThisTab);
            Assert.Same(componentPage.DoUndoListOfThisTab, DoUndoList.Current);
            // Going back to the scenario tab makes the scenario's list current again.
            m_form.scenarioTabControl.SelectTabPage("Scenario");
            Assert.Same(scenarioList, DoUndoList.Current);
        }

        [Fact]
        public void RemovingAFavoriteFromTheCatalogueDeletesItsFile()
        {
            // The favorite is saved as a file in the project's favorites folder, and the catalogue
            // is reloaded so it shows up.
            string folder = ProjectManager.sManager.getFavoriteFolder();
            Directory.CreateDirectory(folder);
            CommandFactory.CreateCommand("wait").SaveCommand(Path.Combine(folder, "Short wait.xml"));
            m_form.treeListNavigator.ReloadFavorites();
            m_form.treeListNavigator.FocusedNode = CatalogueEntry("Favorites", "Short wait");

            // Removing the focused favorite deletes its file and takes its entry out of the
            // catalogue.
            Raise("removeToolStripMenuItem2_Click");

            Assert.False(File.Exists(Path.Combine(folder, "Short wait.xml")));
            Assert.Null(CatalogueEntry("Favorites", "Short wait"));
        }

        [Fact]
        public void PlayingToTheEndOfTheLevelTakesTheStepsAfterTheSelectedOne()
        {
            Add("wait");
            BelmetoCommand label = Add("label");
            BelmetoCommand exit = Add("exit");
            Select(label);

            // With the label selected, the method returns the label and every step after it on the
            // same level, here label and exit.
            Assert.Equal(new[] { label, exit }, Tree.GetTopLevelOfSelectedCommands(false, true));
            Tree.Selection.Clear();
            // With nothing selected and the second flag false, the method returns null.
            Assert.Null(Tree.GetTopLevelOfSelectedCommands(false, false));
        }

        [Fact]
        public void TheResourcesWindowShowsTheImagesTheScenarioUses()
        {
            string image = Path.Combine(ProjectFolder, "P", "images", "button.png");
            Directory.CreateDirectory(Path.GetDirectoryName(image));
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(200, 40))
            {
                // A 200 x 40 image, saved where the project's images live, for the find step to
                // point at.
                bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            }
            BelmetoCommand find = Add("findbitmap");
            find.GetCommandMembersInChildNodeIfExists("bitmap").GetIfExists("image", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE).SetValue(image, false);

            Raise("scenarioResourcesToolStripMenuItem_Click");
            ScenarioResourcesForm resources = Application.OpenForms.OfType<ScenarioResourcesForm>().Single();
            TreeList images = (TreeList)FindControl<ImageResourceControl>(resources).Controls[0];
            // The form is closed before its nodes are read. The image tree's nodes are still
            // checked afterwards.
            resources.Close();

            TreeListNode imageNode = images.Nodes[0].Nodes.Single();
            Assert.EndsWith("button.png", imageNode.GetDisplayText(0));
            // The preview is scaled down while keeping the aspect ratio: 200 x 40 times 0.8 gives
            // 160 x 32.
            Assert.Equal(new System.Drawing.Size(160, 32), ((System.Drawing.Image)imageNode.GetValue(1)).Size);
        }

        static T FindControl<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                // Depth-first search that returns the first control of type T found below the
                // parent, or null if there is none.
                T found = child as T ?? FindControl<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
