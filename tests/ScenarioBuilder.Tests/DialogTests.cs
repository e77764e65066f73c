/*
 * Tests that drive the builder's dialogs the way a user would and then check what each dialog
 * leaves behind. A dialog is reached either by calling a main-form menu handler by name or by
 * constructing it directly. When the dialog only appears after an action, a callback registered
 * beforehand with WhenShown answers it. The results are read back from step members, files on disk
 * and the ini. Each test gets a fresh main window from the constructor, and the private helpers
 * here turn catalogue picks, grid-row buttons and mouse drags into handler calls on that window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Ionic.Zip;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Forms;
using ScenarioBuilder.Forms.CustomCoords;
using ScenarioBuilder.Forms.HTML;
using ScenarioBuilder.UI;
using ScenarioBuilder.Utils;
using Xunit;

namespace ScenarioBuilder.Tests
{
    /// <summary>
    /// The dialogs, opened from their callers as a click would and answered as a user would: image
    /// tools (J12), image retake while playing (J14), the execution report (J15), the scenarios and
    /// components manager (J19), favorites (J20), scenario parameters (J23), find and replace (J24),
    /// the window browser (J25), picking points and areas (J26), options and action help (J03, J08,
    /// J29); then the rules they rest on.
    /// </summary>
    public class DialogTests : TestBase
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so every test starts from its own freshly
        /// opened main window.
        /// </summary>
        public DialogTests()
        {
            OpenWindow();
        }

        static void Click(object form, string button)
        {
            // Looks up the button by its field name and raises its Click through PerformClick, so
            // the dialog's own click handler runs.
            Field<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// Opens an empty scenario saved under the name in project P.
        /// </summary>
        void OpenNewScenario(string name)
        {
            // The file is saved before it is loaded, so LoadScenario reads a real file in the
            // project's scenario folder; ".xml" is appended to the given name.
            string file = Path.Combine(ProjectManager.sManager.GetScenarioFolder(), name + ".xml");
            CommandFactory.CreateScenario().Save(file);
            m_form.LoadScenario(file);
            Pump();
        }

        ScenarioCommandContainer Scenario
        {
            // Whatever tab is selected at the moment of the call; after OpenNewScenario or
            // AddAction this is the scenario the test is editing.
            get { return m_form.scenarioTabControl.GetSelectedScenario(); }
        }

        BelmetoCommand FocusedStep
        {
            // Casts the data record behind the focused tree node. If that record is not a
            // BelmetoCommand, the cast throws.
            get { return (BelmetoCommand)m_form.GetTreelist().GetDataRecordByNode(m_form.GetTreelist().FocusedNode); }
        }

        /// <summary>
        /// Adds the catalogue's action as a double click on it does.
        /// </summary>
        BelmetoCommand AddAction(string category, string name)
        {
            TreeListNavigator catalogue = m_form.treeListNavigator;
            // Matches exact display text in column 0. If the category or the action is not found,
            // First throws, so a renamed catalogue entry fails the test here.
            catalogue.FocusedNode = catalogue.Nodes.First(n => n.GetDisplayText(0) == category).Nodes.First(n => n.GetDisplayText(0) == name);
            // The double-click handler is invoked by name with the navigator as sender, because it
            // adds whatever node is focused.
            Invoke(m_form, "treeListNavigator_DoubleClick", catalogue, EventArgs.Empty);
            Pump();
            // Relies on the double click focusing the step it just added; the callers use the
            // returned step as "the new step".
            return FocusedStep;
        }

        /// <summary>
        /// Clicks the button of the focused row's editor.
        /// </summary>
        void ClickRowButton(string path, int button)
        {
            FocusRow(path);
            // Opens the in-place editor first, so the click below acts on the editor of the
            // focused row.
            m_form.propertyGridControl1.ShowEditor();
            // The cast throws if the row's editor is not a button edit. Index 0 and index 1 reach
            // different buttons on the same row, for example Browse and Set Last Window.
            MyRepositoryItemButtonEdit editor = (MyRepositoryItemButtonEdit)m_form.propertyGridControl1.FocusedRow.Properties.RowEdit;
            editor.SimulateClick(editor.Buttons[button]);
            Pump();
        }

        static void Mouse(Form form, string handler, int x, int y)
        {
            // Left button, one click, wheel delta 0. The form itself is passed as the sender.
            Invoke(form, handler, form, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        /// <summary>
        /// Drags a rectangle on the capture window.
        /// </summary>
        static void Drag(Screenshot screenshot, Rectangle area)
        {
            // Rectangle(40, 30, 60, 25) gives a press at (40, 30) and then a move and a release at
            // (100, 55), so the captured area is 60 by 25.
            Mouse(screenshot, "Screenshot_MouseDown", area.Left, area.Top);
            Mouse(screenshot, "Screenshot_MouseMove", area.Right, area.Bottom);
            Mouse(screenshot, "Screenshot_MouseUp", area.Right, area.Bottom);
        }

        /// <summary>
        /// Names the new image in the Save File dialog the capture asks with.
        /// </summary>
        void NameImage(string name)
        {
            // The capture asks for the image name only after the drag, so the answer is registered
            // before the capture starts. It fills the name box and applies.
            WhenShown<SaveFile>(dialog =>
            {
                Field<TextBox>(dialog, "textFileName").Text = name;
                Invoke(dialog, "btnApplyChanges_Click", dialog, EventArgs.Empty);
            });
        }

        static string Members(CommandMembersInChildNode node)
        {
            // Produces "name=value" pairs joined by spaces in member order, for example "xpos=320
            // ypos=240". An empty value shows as "ypos=".
            return string.Join(" ", node.m_commandMembers.Select(m => m.GetName() + "=" + m.GetValue()));
        }

        [Fact]
        public void ScreenshotMenuCapturesAnAreaIntoTheStepsImage()
        {
            // Focusing the Image row makes the Screenshot menu act on this step's bitmap member.
            BelmetoCommand step = AddAction("Images", "Find Image");
            FocusRow("Image/Image");
            NameImage("button");

            Raise("screenshotToolStripMenuItem_Click");
            // The capture window can appear after the handler returns, so the test pumps messages
            // until a visible one exists.
            PumpUntil(() => Application.OpenForms.OfType<Screenshot>().Any(s => s.Visible));
            Screenshot screenshot = Application.OpenForms.OfType<Screenshot>().First();
            Drag(screenshot, new Rectangle(40, 30, 60, 25));
            Pump();

            string file = Path.Combine(ProjectManager.sManager.GetImagesFolder(), "button.bmp");
            // xpos and ypos come from the drag's top-left corner and xsize and ysize from its
            // size. Tolerance 90 and contrast 67 are what a fresh Find Image step holds; the file
            // is the given name plus ".bmp" in the images folder.
            Assert.Equal("image=" + file + " tolerance=90 xpos=40 ypos=30 contrast=67 xsize=60 ysize=25", Members(step.GetCommandMembersInChildNodeIfExists("bitmap")));
            // Disposing the Bitmap releases the file handle the test opened.
            using (Bitmap image = new Bitmap(file))
            {
                Assert.Equal(new Size(60, 25), image.Size);
            }
            // After the capture, no Screenshot window is left open.
            Assert.Empty(Application.OpenForms.OfType<Screenshot>());
        }

        [Fact]
        public void ContrastDialogStoresTheChosenContrast()
        {
            BelmetoCommand step = AddAction("Images", "Find Image");
            step.GetCommandMembersInChildNodeIfExists("bitmap").Get("image").SetValue(Image("logo.bmp", Color.Gray), true);
            // Redraws the grid so the row shows the new image before it is focused.
            m_form.propertyGridControl1.RedrawGridNow();
            FocusRow("Image/Image");

            Raise("contrastToolStripMenuItem_Click_1");
            Contrast contrast = Application.OpenForms.OfType<Contrast>().Single();
            // Keeps a reference to the image shown before the scroll, so it can be checked
            // afterwards.
            Image shown = Field<PictureBox>(contrast, "contPictBox").Image;
            Field<TrackBar>(contrast, "contrastTrackBar").Value = 30;
            Invoke(contrast, "contrastTrackBar_Scroll", contrast, EventArgs.Empty);
            Assert.NotNull(Field<PictureBox>(contrast, "contPictBox").Image);
            // The test expects reading the earlier image to throw. The scroll handler therefore
            // disposes the preview it replaces rather than leaving it alive.
            Assert.Throws<ArgumentException>(() => shown.Width);
            Invoke(contrast, "updateButton_Click", contrast, EventArgs.Empty);

            // The trackbar value is stored as the string "30".
            Assert.Equal("30", step.GetCommandMembersInChildNodeIfExists("bitmap").Get("contrast").GetValue());
        }

        [Fact]
        public void ContrastDialogOpensAtTheDefaultForAnUnsetContrastAndStoresOnlyANumberInRange()
        {
            BelmetoCommand step = AddAction("Images", "Find Image");
            CommandMembersInChildNode bitmap = step.GetCommandMembersInChildNodeIfExists("bitmap");
            bitmap.Get("image").SetValue(Image("logo.bmp", Color.Gray), true);
            // An empty contrast is the "unset" case the dialog has to cope with.
            bitmap.Get("contrast").SetValue("", true);
            m_form.propertyGridControl1.RedrawGridNow();
            FocusRow("Image/Image");

            Raise("contrastToolStripMenuItem_Click_1");
            Contrast contrast = Application.OpenForms.OfType<Contrast>().Single();
            // The trackbar opens at 67, the same value a fresh Find Image step holds.
            Assert.Equal(67, Field<TrackBar>(contrast, "contrastTrackBar").Value);
            // 150 is typed straight into the text box. The assertions below show it is not stored
            // and the dialog stays open, so the user can correct it.
            Field<TextBox>(contrast, "contrastTextBox").Text = "150";
            Invoke(contrast, "updateButton_Click", contrast, EventArgs.Empty);
            Pump();

            Assert.Equal("", bitmap.Get("contrast").GetValue());
            Assert.True(contrast.Visible);
        }

        [Fact]
        public void ChooseVariableOffersTheImageVariables()
        {
            // An "Image Into Variable" step naming "pic" is what makes a variable count as an
            // image variable here.
            AddAction("Variables", "Image Into Variable").GetAttributeMember("variable").SetValue("pic", true);
            BelmetoCommand step = AddAction("Images", "Find Image");
            FocusRow("Image/Image");
            List<string> offered = null;
            WhenShown<PickVariableForm>(dialog =>
            {
                ListBox list = Field<ListBox>(dialog, "listVariables");
                offered = list.Items.Cast<string>().ToList();
                list.SelectedIndex = 0;
                // Accepts with the first (and only) offered variable selected.
                Click(dialog, "btnOk");
            });

            Raise("chooseVariableToolStripMenuItem_Click");

            Assert.Equal(new[] { "pic" }, offered);
            // The variable is stored wrapped in percent signs, the form the steps use to refer to
            // a variable.
            Assert.Equal("%pic%", step.GetCommandMembersInChildNodeIfExists("bitmap").Get("image").GetValue());
        }

        [Fact]
        public void LinkedImagesAreCapturedOneAfterTheOtherUntilEscape()
        {
            BelmetoCommand step = AddAction("Images", "Find Linked Images");
            ArrayOfCommandMembersInChildNode images = step.GetArrayOfCommandMembersInChildNode("bitmap");
            // Clicking this button starts a series of captures that keeps opening a new Screenshot
            // window after each one.
            new FindLinkedBitmapsButton(images).ButtonClick();
            foreach (string name in new[] { "first", "second" })
            {
                PumpUntil(() => Application.OpenForms.OfType<Screenshot>().Any(s => s.Visible));
                NameImage(name);
                // x = name length × 10, so "first" (5 letters) is captured at x 50 and "second"
                // (6) at x 60, which is the xpos the final assertion reads.
                Drag(Application.OpenForms.OfType<Screenshot>().First(), new Rectangle(name.Length * 10, 5, 20, 10));
                Pump();
            }
            PumpUntil(() => Application.OpenForms.OfType<Screenshot>().Any(s => s.Visible));
            Screenshot third = Application.OpenForms.OfType<Screenshot>().First();
            // Escape on the third window ends the series without adding a third image.
            Invoke(third, "Screenshot_KeyDown", third, new KeyEventArgs(Keys.Escape));
            Pump();

            Assert.Equal(new[] { "first.bmp 50", "second.bmp 60" }, images.m_commandMembersInChildNode.Select(i => Path.GetFileName(i.Get("image").GetValue()) + " " + i.Get("xpos").GetValue()));
            Assert.Empty(Application.OpenForms.OfType<Screenshot>());
        }

        [Fact]
        public void PlayWithRetakeOffersTheMissingImageAndPlaysOnWithTheNewOne()
        {
            OpenNewScenario("retake");
            // The image path points into the images folder, where no such file exists yet.
            string missing = Path.Combine(ProjectManager.sManager.GetImagesFolder(), "missing.bmp");
            AddAction("Images", "Find Image").GetCommandMembersInChildNodeIfExists("bitmap").Get("image").SetValue(missing, true);
            XmlForm report = null;
            // Records the report that appears when the run ends and closes it, so the test can
            // wait for it below.
            WhenShown<XmlForm>(dialog =>
            {
                report = dialog;
                dialog.Close();
            });

            Raise("playWithImageRetakeToolStripMenuItem_Click");
            // Waits until the player has reported the image it could not find: the retake form is
            // visible and holds that path.
            PumpUntil(() => Application.OpenForms.OfType<RetakeBitmapForm>().Any(f => f.Visible && f.CapturedImageForAwPlayer.Length > 0));
            RetakeBitmapForm retake = Application.OpenForms.OfType<RetakeBitmapForm>().Single();
            Assert.Equal(missing, retake.CapturedImageForAwPlayer);
            Click(retake, "btnRetake");
            PumpUntil(() => Application.OpenForms.OfType<Screenshot>().Any(s => s.Visible));
            Drag(Application.OpenForms.OfType<Screenshot>().First(), new Rectangle(10, 10, 30, 20));
            Pump();
            // The retake writes the new capture to the very path that was missing.
            Assert.True(File.Exists(missing));
            Click(retake, "btnContinue");
            PumpUntil(() => report != null);

            // m_success is true, which shows playback went on with the retaken image.
            Assert.True(report.m_success);
        }

        [Fact]
        public void ReportOfAFailedRunShowsTheErrorAndFocusesTheFailingStep()
        {
            AddAction("Flow Control", "Wait");
            AddAction("Flow Control", "Comment");
            // Only the first two steps are written to numbered.xml. The Wait added afterwards is
            // not in that file.
            Scenario.FakeSave(Path.Combine(ProjectFolder, "numbered.xml"));
            AddAction("Flow Control", "Wait");
            // Focus is moved to the first row so that the report's move to the failing step can be
            // seen.
            m_form.GetTreelist().FocusedNode = m_form.GetTreelist().Nodes[0];
            string file = Path.Combine(ProjectFolder, "report.xml");
            // In this report, step 2 is the Wait and step 3 is the Comment, which fails with
            // "Timed out". The Wait step carries no status attribute.
            File.WriteAllText(file, "<report name=\"s.xml\" status=\"fail\" timeelapsed=\"900\"><scenario name=\"C:\\p\\s.xml\" status=\"fail\" timeelapsed=\"800\">"
                + "<step name=\"wait\" step=\"2\" timeelapsed=\"300\"/><step name=\"comment\" step=\"3\" status=\"fail\" timeelapsed=\"400\">"
                + "<error step=\"3\" scenario=\"C:\\p\\s.xml\" message=\"Timed out\"/></step></scenario></report>");
            XmlForm report = new XmlForm(m_form.imageListSmall);
            report.SetScenario(Scenario);

            report.ProcessXml(file);
            report.Show();
            Pump();

            Assert.False(report.m_success);
            // Each error attribute becomes a "key = value" line ending in CRLF, and the scenario
            // path is cut to its file name, "s.xml".
            Assert.Equal("step = 3\r\nscenario = s.xml\r\nmessage = Timed out\r\n", Field<Control>(report, "textBox1").Text);
            Assert.True(Field<Control>(report, "textBox1").Visible);
            // The form focuses the Comment, the row that step 3 in the report names.
            Assert.Equal("comment", FocusedStep.CommandType);
            DevExpress.XtraTreeList.Nodes.TreeListNode scenarioRow = Field<TreeList>(report, "treeList1").Nodes[0].Nodes[0];
            // Column 1 holds the step name and column 2 its status. The Wait step, which had no
            // status, shows "success".
            Assert.Equal(new[] { "wait success", "comment fail" }, scenarioRow.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(n => n.GetDisplayText(1) + " " + n.GetDisplayText(2)));
            // A failed run leaves the reference time untouched.
            Assert.Equal("", Scenario.GetAttributeMember("referencetime").GetValue());
        }

        [Fact]
        public void ReportOfASuccessfulRunFillsOnlyEmptyReferenceTimes()
        {
            // A preset actual run time, used to check that an existing value is kept.
            Scenario.GetAttributeMember("actualruntime").SetValue("7", false);
            string file = Path.Combine(ProjectFolder, "success.xml");
            File.WriteAllText(file, "<report name=\"s.xml\" timeelapsed=\"1600\"><scenario name=\"s.xml\" timeelapsed=\"1500\" actualruntime=\"1500\"/></report>");
            XmlForm report = new XmlForm(m_form.imageListSmall);
            report.SetScenario(Scenario);

            report.ProcessXml(file);

            Assert.True(report.m_success);
            // The 1500 in the report becomes "1.5", the value divided by 1000.
            Assert.Equal("1.5", Scenario.GetAttributeMember("referencetime").GetValue());
            // The actual run time that was already set stays 7, so only empty fields are filled.
            Assert.Equal("7", Scenario.GetAttributeMember("actualruntime").GetValue());
        }

        [Fact]
        public void ManagerCopiesAScenarioWithItsFilesToAnotherProject()
        {
            ScenarioWithFiles("Main");
            string[] offered = null;
            WhenShown<ComponentManager>(manager =>
            {
                TreeList list = Field<TreeList>(manager, "treeComponents");
                // Ticks the Select column of the first row, which is the Main scenario.
                list.Nodes[0].SetValue("Select", true);
                // The project chooser opens during the Copy click, so its answer is registered
                // inside the manager's callback.
                WhenShown<ChooseProject>(choose =>
                {
                    ListBox projects = Field<ListBox>(choose, "listProjects");
                    offered = projects.Items.Cast<string>().ToArray();
                    projects.SelectedIndex = 0;
                    Click(choose, "btnApplyChanges");
                });
                Click(manager, "btnCopy");
                manager.Close();
            });

            // ShowDialog blocks until the callback closes the manager.
            new ComponentManager().ShowDialog();

            // Only Q is offered; P, the working project, is left out.
            Assert.Equal(new[] { "Q" }, offered);
            Assert.Equal("P", ProjectManager.sManager.GetWorkingProject());
            // The scenario, its CSV and its image each land in the matching folder of Q.
            foreach (string file in new[] { "scenarios/Main.xml", "variables/users.csv", "images/logo.bmp" })
            {
                Assert.True(File.Exists(Path.Combine(ProjectFolder, "Q", file)), file);
            }
            // Exactly one window, titled "Alert", is recorded during the copy.
            Assert.Equal(new[] { "Alert" }, Titles);
        }

        [Fact]
        public void ManagerDeletesTheSelectedScenarioAndNotAComponentOfTheSameName()
        {
            string scenario = ScenarioWithFiles("Main");
            string component = Path.Combine(ProjectManager.sManager.GetComponentFolder(), "Main.xml");
            // A component with the same file name as the scenario, which must survive the delete.
            File.WriteAllText(component, "<commandcontainer type=\"block\"/>");
            WhenShown<ComponentManager>(manager =>
            {
                Field<TreeList>(manager, "treeComponents").Nodes[0].SetValue("Select", true);
                Click(manager, "btnDelete");
                manager.Close();
            });

            new ComponentManager().ShowDialog();

            Assert.False(File.Exists(scenario));
            Assert.True(File.Exists(component));
        }

        [Fact]
        public void ImportSkipsAZipEntryThatLeavesTheTemporaryFolder()
        {
            string zip = Path.Combine(ProjectFolder, "crafted.zip");
            using (ZipFile archive = new ZipFile())
            {
                archive.AddEntry("Main/Main.xml", File.ReadAllText(ScenarioWithFiles("Main")));
                archive.AddEntry("../escaped.xml", "<commandcontainer type=\"scenario\"/>");
                archive.Save(zip);
            }
            // Removes Main.xml so that its presence after the import proves the import wrote it.
            File.Delete(Path.Combine(ProjectManager.sManager.GetScenarioFolder(), "Main.xml"));
            string escaped = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Path.Combine(Path.GetTempPath(), "SB_temp_import"))), "escaped.xml");
            // Makes sure the escaped file is not already there before the import runs.
            File.Delete(escaped);

            ComponentsIE.importScenarioComponent(zip);

            // Skipping the bad entry does not mark the import as failed.
            Assert.False(ComponentsIE.isFail);
            Assert.True(File.Exists(Path.Combine(ProjectManager.sManager.GetScenarioFolder(), "Main.xml")));
            Assert.False(File.Exists(escaped));
        }

        /// <summary>
        /// A saved scenario of project P whose one step plays the other scenario of P.
        /// </summary>
        static string ScenarioPlaying(string name, string played)
        {
            ScenarioCommandContainer scenario = CommandFactory.CreateScenario();
            // A playscenario step whose filename points at the other scenario in P's scenario
            // folder.
            scenario.Add(Command("playscenario", "filename", Path.Combine(ProjectManager.sManager.GetScenarioFolder(), played + ".xml")));
            string file = Path.Combine(ProjectManager.sManager.GetScenarioFolder(), name + ".xml");
            scenario.Save(file);
            return file;
        }

        /// <summary>
        /// The files in the zip, in order.
        /// </summary>
        static string[] Entries(string zip)
        {
            using (ZipFile archive = ZipFile.Read(zip))
            {
                // Folder entries end in "/" and are dropped. Ordinal sorting makes the order
                // independent of culture and of the zip's own order, for example "Main/Main.xml"
                // before "Main/logo.bmp" because 'M' (77) sorts before 'l' (108).
                return archive.Select(e => e.FileName).Where(n => !n.EndsWith("/")).OrderBy(n => n, StringComparer.Ordinal).ToArray();
            }
        }

        /// <summary>
        /// Exports the files as the manager's Export does, answering its dialogs with the folder
        /// and the zip's name.
        /// </summary>
        void ExportToZip(string folder, string zip, params string[] files)
        {
            // Answers the folder picker first and then the zip-name dialog, in the order the
            // export asks for them.
            PickInDialog(folder);
            WhenShown<GroupZipFiles>(dialog =>
            {
                Field<Control>(dialog, "textZipName").Text = zip;
                Invoke(dialog, "btnOk_Click", dialog, EventArgs.Empty);
            });
            // Called with false here, while the direct exports in the tests pass true. With true,
            // the output goes to ExportForCopy.zip in the temp folder.
            ComponentsIE.exportScenarioComponent(files.ToList(), false);
        }

        [Fact]
        public void ExportOfOneScenarioZipsItWithTheScenariosItPlays()
        {
            // A plays B and B plays A, so the scenarios refer to each other in a loop.
            string a = ScenarioPlaying("A", "B");
            ScenarioPlaying("B", "A");
            string exported = Path.Combine(ProjectFolder, "exported");
            Directory.CreateDirectory(exported);
            PickInDialog(exported);

            ComponentsIE.exportScenario(a);

            // The zip holds A and B once each under A's folder, so the loop is followed only once.
            Assert.Equal(new[] { "A/A.xml", "A/B.xml" }, Entries(Path.Combine(exported, "A.zip")));
        }

        [Fact]
        public void ExportsZipOnlyTheirOwnItemsAndAFailedItemFailsTheBatch()
        {
            string main = ScenarioWithFiles("Main");
            string other = ScenarioPlaying("Other", "Main");
            string missing = Path.Combine(ProjectManager.sManager.GetScenarioFolder(), "missing.xml");
            // Other is exported first, so the check below shows that Main's zip carries nothing
            // left over from it.
            ComponentsIE.exportScenarioComponent(new List<string> { other }, true);
            ComponentsIE.exportScenarioComponent(new List<string> { main }, true);
            // Main's files are gathered flat under "Main/", whichever project folder they came
            // from.
            Assert.Equal(new[] { "Main/Main.xml", "Main/logo.bmp", "Main/users.csv" }, Entries(Path.Combine(Path.GetTempPath(), "ExportForCopy", "ExportForCopy.zip")));

            // A missing file anywhere in a batch sets isFail, even when the other item exists.
            ComponentsIE.exportScenarioComponent(new List<string> { missing, main }, true);
            Assert.True(ComponentsIE.isFail);

            string exported = Path.Combine(ProjectFolder, "exported");
            Directory.CreateDirectory(exported);
            ExportToZip(exported, "failed", other, missing);
            ExportToZip(exported, "main", main);
            // The batch with the missing file writes no zip at all.
            Assert.False(File.Exists(Path.Combine(exported, "failed.zip")));
            Assert.Equal(new[] { "Main/Main.xml", "Main/logo.bmp", "Main/users.csv" }, Entries(Path.Combine(exported, "main.zip")));
        }

        [Fact]
        public void AddToFavoritesSavesTheStepUnderItsNameForTheCatalogue()
        {
            AddAction("Flow Control", "Wait").GetAttributeMember("delay").SetValue("4", true);
            string proposed = null;
            WhenShown<Favorites>(dialog =>
            {
                // The name the dialog proposes is the action's display name, "Wait".
                proposed = Field<TextEdit>(dialog, "textFavoriteName").Text;
                Field<TextEdit>(dialog, "textFavoriteName").Text = "Long wait";
                Click(dialog, "btnOk");
            });

            Raise("addToFavoritesToolStripMenuItem_Click");

            Assert.Equal("Wait", proposed);
            Assert.True(File.Exists(Path.Combine(ProjectManager.sManager.getFavoriteFolder(), "Long wait.xml")));
            // The saved favorite appears under Favorites in the catalogue, and adding it restores
            // the stored delay of 4.
            BelmetoCommand added = AddAction("Favorites", "Long wait");
            Assert.Equal("4", added.GetAttributeMember("delay").GetValue());
            // Two steps: the original Wait and the one added from the favorite.
            Assert.Equal(2, Scenario.Count);
        }

        [Fact]
        public void FavoriteNeedsAValidName()
        {
            AddAction("Flow Control", "Wait");
            // Snapshots the favorites that already exist; the folder may not exist yet.
            string[] favorites = Directory.Exists(ProjectManager.sManager.getFavoriteFolder()) ? Directory.GetFiles(ProjectManager.sManager.getFavoriteFolder()) : new string[0];
            bool stayedOpen = false;
            WhenShown<Favorites>(dialog =>
            {
                // A name containing "/" is used as the invalid name.
                Field<TextEdit>(dialog, "textFavoriteName").Text = "a/b";
                Click(dialog, "btnOk");
                Pump();
                // Records whether the dialog is still visible after OK was clicked with that name.
                stayedOpen = dialog.Visible;
                Click(dialog, "btnCancel");
            });

            Raise("addToFavoritesToolStripMenuItem_Click");

            Assert.True(stayedOpen);

            // Cancel after the rejected name leaves the favorites folder exactly as it was.
            Assert.Equal(favorites, Directory.GetFiles(ProjectManager.sManager.getFavoriteFolder()));
            Assert.Equal(new[] { "Favorites" }, Titles);
        }

        [Fact]
        public void ComponentPropertiesKeepTheImageAndItsNameWhenThePickedFileIsNoImage()
        {
            string notes = Path.Combine(ProjectFolder, "notes.txt");
            File.WriteAllText(notes, "no image");
            using (ScenarioBuilder.SBGraphical.ComponentProperty dialog = new ScenarioBuilder.SBGraphical.ComponentProperty())
            {
                dialog.Show();
                // A valid image is picked first and then a text file. The second pick must not
                // replace what the first one set.
                foreach (string picked in new[] { Image("login.bmp", Color.Blue), notes })
                {
                    PickInDialog(picked);
                    Invoke(dialog, "btnImageSelection_Click", dialog, EventArgs.Empty);
                }

                Assert.Equal("login.bmp", dialog.textBlockImage);
                // The top-left pixel is still the blue of login.bmp.
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)Field<PictureBox>(dialog, "picComponentImage").Image).GetPixel(0, 0).ToArgb());
            }
        }

        [Fact]
        public void ParametersDialogCreatesACsvFileAndUpdatesTheLastLineUsed()
        {
            OpenNewScenario("params");
            // The scenario's parameters file sits in a folder named after the scenario, under the
            // local application data path.
            string played = Path.Combine(Application.LocalUserAppDataPath, "params");
            Directory.CreateDirectory(played);
            // The second entry's name shares a prefix with the first. The test checks below that
            // updating the first leaves it alone.
            File.WriteAllText(Path.Combine(played, "params_csv.xml"), "<csvmanager><csvfile name=\"C:\\p\\variables\\users.csv\" lastlineused=\"3\"/>"
                + "<csvfile name=\"C:\\p\\variables\\users (1).csv\" lastlineused=\"2\"/></csvmanager>");
            string shown = null;
            WhenShown<NewCSV>(dialog =>
            {
                TreeList files = Field<TreeList>(dialog, "csvTree");
                // The first row shows the short file name and its last line used: "users.csv 3".
                shown = files.Nodes[0].GetValue("CSVShort") + " " + files.Nodes[0].GetValue("lastLineField");
                files.Nodes[0].SetValue("lastLineField", "7");
                // Writes the edited last line, 7, back to params_csv.xml.
                Invoke(dialog, "simpleButtonUpdateCSV_Click", dialog, EventArgs.Empty);
                // The new CSV's name; the file becomes data.csv in the CSV folder.
                Field<TextBox>(dialog, "csvTextBox").Text = "data";
                Invoke(dialog, "okSimpleButton_Click", dialog, EventArgs.Empty);
            });

            new CSVButton(Scenario.GetAttributeMember("csvfilename")).ButtonClick();

            Assert.Equal("users.csv 3", shown);
            Assert.Contains("lastlineused=\"7\"", File.ReadAllText(Path.Combine(played, "params_csv.xml")));
            Assert.Contains("name=\"C:\\p\\variables\\users (1).csv\" lastlineused=\"2\"", File.ReadAllText(Path.Combine(played, "params_csv.xml")));
            string csv = Path.Combine(ProjectManager.sManager.GetCsvFolder(), "data.csv");
            // The new file holds only the header "ColName1,ColName2".
            Assert.Equal("ColName1,ColName2", File.ReadAllText(csv));
            // Backslashes are turned into forward slashes before both paths are made full, so the
            // comparison does not depend on separator style.
            Assert.Equal(Path.GetFullPath(csv), Path.GetFullPath(Scenario.GetAttributeMember("csvfilename").GetValue().Replace('\\', '/')));
        }

        [Fact]
        public void FindSelectsTheNextMatchingStepAndReplaceChangesItsValues()
        {
            AddAction("Flow Control", "Comment").GetAttributeMember("comment").SetValue("log in", true);
            AddAction("Flow Control", "Wait");
            AddAction("Flow Control", "Comment").GetAttributeMember("comment").SetValue("log out", true);
            // The search starts from the first row.
            m_form.GetTreelist().FocusedNode = m_form.GetTreelist().Nodes[0];
            Raise("searchToolStripMenuItem_Click");
            frmSearch search = Application.OpenForms.OfType<frmSearch>().Single();

            // "LOG" finds "log in" because match case is off.
            Field<TextEdit>(search, "txtFind").Text = "LOG";
            Click(search, "btnFind");
            Assert.Equal("log in", FocusedStep.GetAttributeMember("comment").GetValue());
            // A second Find moves to the next match, skipping the Wait that does not match.
            Click(search, "btnFind");
            Assert.Equal("log out", FocusedStep.GetAttributeMember("comment").GetValue());
            Field<TextEdit>(search, "txtReplace").Text = "Sign";
            // Replace changes the focused step only, turning "log out" into "Sign out" and leaving
            // "log in" as it was.
            Click(search, "btnReplace");
            Assert.Equal(new[] { "log in", "Sign out" }, Scenario.OfType<Comment>().Select(c => c.GetAttributeMember("comment").GetValue()));
            // With match case on, "Sign" still finds "Sign out", and the replace below gives "Log
            // out".
            Field<CheckEdit>(search, "chkMatchCase").Checked = true;
            Field<TextEdit>(search, "txtFind").Text = "Sign";
            Click(search, "btnFind");
            Assert.Equal("Sign out", FocusedStep.GetAttributeMember("comment").GetValue());
            Field<TextEdit>(search, "txtReplace").Text = "Log";
            Click(search, "btnReplace");

            Assert.Equal(new[] { "log in", "Log out" }, Scenario.OfType<Comment>().Select(c => c.GetAttributeMember("comment").GetValue()));
        }

        [Fact]
        public void PropertyDialogOpensBesideTheCursor()
        {
            Cursor.Position = new Point(600, 400);
            ScenarioBuilder.Forms.PropertyGrid dialog = new ScenarioBuilder.Forms.PropertyGrid();

            dialog.Show();
            Pump();

            // With the cursor at (600, 400), the dialog opens at (246, 344), that is 354 to the
            // left and 56 above.
            Assert.Equal(new Point(246, 344), dialog.Location);
        }

        [Fact]
        public void WindowBrowserFillsTheStepsWindowWithThePickedWindow()
        {
            BelmetoCommand step = AddAction("Windows", "Window Action");
            // The main form's title is what the browser lists, which gives the test a window it
            // can find by name.
            m_form.Text = "Target window";
            ClickRowButton("Window", 0);
            WindowBrowser browser = Application.OpenForms.OfType<WindowBrowser>().Single();
            ListView windows = Field<ListView>(browser, "listWindows");
            ListViewItem target = windows.Items.Cast<ListViewItem>().First(i => i.Text == "Target window");

            target.Selected = true;
            Click(browser, "btnOk");
            Pump();

            CommandMembersInChildNode window = step.GetCommandMembersInChildNodeIfExists("window");
            Assert.Equal("Target window", window.Get("windowsname").GetValue());
            // The class name comes from the item's second column.
            Assert.Equal(target.SubItems[1].Text, window.Get("classname").GetValue());
            Assert.False(browser.Visible);
        }

        [Fact]
        public void SetLastWindowCopiesTheWindowPickedBefore()
        {
            new WindowBrowser().Show();
            Pump();
            WindowBrowser browser = Application.OpenForms.OfType<WindowBrowser>().Single();
            ListView windows = Field<ListView>(browser, "listWindows");
            // The first listed window is picked in a browser opened on its own, before any step
            // exists.
            windows.Items[0].Selected = true;
            Click(browser, "btnOk");
            BelmetoCommand step = AddAction("Windows", "Window Action");

            // Button 1 on the Window row copies that earlier pick into the new step.
            ClickRowButton("Window", 1);

            Assert.Equal(windows.Items[0].Text, step.GetCommandMembersInChildNodeIfExists("window").Get("windowsname").GetValue());
        }

        [Fact]
        public void CoordsWindowWritesTheClickedScreenPoint()
        {
            BelmetoCommand step = AddAction("Mouse", "Move Mouse");
            // The cursor position when the Coords window opens; it is not the one stored.
            Cursor.Position = new Point(300, 200);
            ClickRowButton("Position", 0);
            Coords coords = Application.OpenForms.OfType<Coords>().Single();
            Cursor.Position = new Point(320, 240);
            Pump();

            // The event carries (0, 0), yet 320 and 240 are stored, so the point is taken from the
            // cursor position and not from the event.
            Invoke(coords, "Coords_MouseUp", coords, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Pump();

            Assert.Equal("xpos=320 ypos=240", Members(step.GetCommandMembersInChildNodeIfExists("coords")));
        }

        [Fact]
        public void EscapeLeavesThePositionAsItWas()
        {
            BelmetoCommand step = AddAction("Mouse", "Move Mouse");
            // xpos is set to 5 and ypos is left empty.
            step.GetCommandMembersInChildNodeIfExists("coords").Get("xpos").SetValue("5", true);
            ClickRowButton("Position", 0);
            Coords coords = Application.OpenForms.OfType<Coords>().Single();
            Pump();

            Invoke(coords, "Coords_KeyDown", coords, new KeyEventArgs(Keys.Escape));
            Pump();

            // After Escape, both values are exactly as they were before.
            Assert.Equal("xpos=5 ypos=", Members(step.GetCommandMembersInChildNodeIfExists("coords")));
        }

        [Fact]
        public void SearchAreaIsDraggedOutWithTheMouse()
        {
            BelmetoCommand step = AddAction("Images", "Find Image");
            // With the cursor at (108, 108), the area window opens; the press then comes at (8, 8)
            // inside it.
            Cursor.Position = new Point(108, 108);
            ClickRowButton("Search Area", 1);
            SearchArea area = Application.OpenForms.OfType<SearchArea>().Single();
            Pump();
            Invoke(area, "SearchArea_MouseDown", area, new MouseEventArgs(MouseButtons.Left, 1, 8, 8, 0));
            Cursor.Position = new Point(208, 158);
            Pump();

            // The mouse-up handler is public and is called directly.
            area.SearchArea_MouseUp(area, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Pump();

            // The start is 108 − 8 = 100 on each axis, and the end is the cursor plus the same 8:
            // 208 + 8 = 216 and 158 + 8 = 166. dx and dy stay empty.
            Assert.Equal("xstart=100 ystart=100 xend=216 yend=166 dx= dy=", Members(step.GetCommandMembersInChildNodeIfExists("searcharea")));
        }

        [Fact]
        public void ConditionIsBuiltFromComparisons()
        {
            // A variable named "count" defined by an earlier step is what the condition dialog
            // offers.
            AddAction("Variables", "Set A Variable").GetAttributeMember("variable").SetValue("count", true);
            BelmetoCommand step = AddAction("Flow Control", "If");
            string[] offered = null;
            WhenShown<IfExpressionForm>(dialog =>
            {
                ComboBoxEdit variable = Field<ComboBoxEdit>(dialog, "comboVariable");
                offered = variable.Properties.Items.Cast<string>().ToArray();
                foreach (string[] comparison in new[] { new[] { ">", "3" }, new[] { "<=", "10" } })
                {
                    variable.Text = "%count%";
                    Field<ComboBoxEdit>(dialog, "comboOperator").Text = comparison[0];
                    Field<ComboBoxEdit>(dialog, "comboValue").Text = comparison[1];
                    // Each Add appends one comparison built from the variable, operator and value.
                    Click(dialog, "btnAdd");
                }
                Click(dialog, "btnOk");
            });

            ClickRowButton("Condition", 0);

            Assert.Equal(new[] { "%count%" }, offered);
            // The comparisons are joined with " AND " in the order they were added.
            Assert.Equal("%count% > 3 AND %count% <= 10", step.GetAttributeMember("expression").GetValue());
        }

        [Fact]
        public void OptionsWriteTheIniAndTheHotKeys()
        {
            string otherFolder = Path.Combine(ProjectFolder, "other");
            Directory.CreateDirectory(otherFolder);
            WhenShown<Options>(dialog =>
            {
                ListBox hotkeys = Field<ListBox>(dialog, "listHotkeys");
                // Selects the Stop Playing hotkey by its name rather than by its position in the
                // list.
                hotkeys.SelectedIndex = hotkeys.Items.Cast<SBEKey>().ToList().FindIndex(k => k.Name == "Stop Playing");
                // Only the key part is set; the stored combination read back afterwards is
                // Ctrl+Shift+F11.
                Field<ComboBoxEdit>(dialog, "comboKey3").Text = "F11";
                Field<ComboBoxEdit>(dialog, "comboLogLevel").Text = "debug";
                Field<TextEdit>(dialog, "textProjectFolder").Text = otherFolder;
                Click(dialog, "btnOk");
            });

            Raise("optionsToolStripMenuItem1_Click");

            // The ini is read from the initial current path plus "ScenarioBuilder.ini".
            string ini = File.ReadAllText(FileManager.s_initialCurrentPath + "ScenarioBuilder.ini");
            Assert.Contains("projectfolder=" + otherFolder, ini);
            Assert.Contains("loglevel=debug", ini);
            Assert.Equal(otherFolder, FileManager.GetProjectFolder());
            // Restores the test's project folder after checking that the dialog changed it.
            FileManager.SetProjectFolder(ProjectFolder);
            Assert.Equal("Ctrl+Shift+F11", Singleton.s_singleton.GetPreferences().ReadHotkeys().Single(k => k.Name == "Stop Playing").ToKeyCombinationString());
        }

        [Fact]
        public void QuickAddPutsTheActionInOnce()
        {
            TreeListNavigator catalogue = m_form.treeListNavigator;
            // Focuses Define Component in the catalogue before Quick Add.
            catalogue.FocusedNode = catalogue.Nodes.First(n => n.GetDisplayText(0) == "Components").Nodes.First(n => n.GetDisplayText(0) == "Define Component");
            // Confirms the dialog that Quick Add opens by invoking its button handler.
            WhenShown<ScenarioBuilder.Forms.PropertyGrid>(dialog => Invoke(dialog, "simpleButton3_Click", dialog, EventArgs.Empty));

            Raise("quickAddToolStripMenuItem_Click");

            // Exactly one block and one step are added, so the action is put in once and not
            // twice.
            Assert.Single(Scenario.GetBlocks());
            Assert.IsType<ExecuteCommand>(Assert.Single(Scenario));
        }

        [Fact]
        public void ActionHelpShowsThePageAndCanBeTurnedOff()
        {
            string page = Path.Combine(ProjectFolder, "help.html");
            File.WriteAllText(page, "<html><head><title>Wait help</title></head><body><h1>Wait</h1><p>Waits <b>a while</b>.</p><ul><li>one</li></ul></body></html>");
            // The last argument is the ini key under which "do not show" is remembered.
            HtmlDisplay help = new HtmlDisplay(page, "donotopen_wait", 300, 200);

            help.Show();
            Pump();
            Assert.Equal("Wait help", help.Text);
            // The HTML becomes plain text: the heading and the paragraph are separated by blank
            // lines, the bold tags are dropped, and the list item gets a "•" prefix. Trailing
            // newlines are trimmed before the comparison.
            Assert.Equal("Wait\n\nWaits a while.\n\n\u2022 one", Field<RichTextBox>(help, "richTextHelp").Text.TrimEnd('\n'));
            Field<CheckEdit>(help, "checkDoNotShow").Checked = true;
            help.Close();

            // Ticking the box and closing the window writes donotopen_wait=1 both to the in-memory
            // ini and to the file on disk.
            Assert.Equal("1", m_form.m_scenarioBuilderIni.GetValue("donotopen_wait"));
            Assert.Contains("donotopen_wait=1", File.ReadAllText(FileManager.s_initialCurrentPath + "ScenarioBuilder.ini"));
        }
    }
}
