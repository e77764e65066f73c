/*
 * Tests the main window with only OpenWindow in the constructor, so each test starts from the
 * start-up state with a temporary scenario page. Tests that need content save small scenario files
 * into project P through ScenarioFile and load them, then drive menu items and handlers through
 * the TestBase helpers Click, Raise and Invoke. Dialogs are answered by callbacks registered with
 * WhenShown or PickInDialog before the click that opens them. Results are read back from the form,
 * from files on disk, or from the recorded message texts and titles. Send, export and the update
 * check talk to a local folder served by StartBase, while the licence test calls ValidateLicense
 * directly without the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Forms;
using ScenarioBuilder.Forms.HTML;
using ScenarioBuilder.License;
using ScenarioBuilder.UI;
using ScenarioBuilder.Utils;
using Xunit;

namespace ScenarioBuilder.Tests
{
    /// <summary>
    /// The main window, constructed as Program.Main does behind the licence check, driven through
    /// its menus and handlers as clicks would (J01-J07, J16, J17, J27, J28), and the licence check's
    /// refusals (J31).
    /// </summary>
    public class MainWindowTests : TestBase
    {
        public MainWindowTests()
        {
            OpenWindow();
        }

        ScenarioTabPage SelectedPage
        {
            // Null when the selected tab is not a scenario page, because of the as-cast.
            get { return m_form.scenarioTabControl.SelectedTabPage as ScenarioTabPage; }
        }

        /// <summary>
        /// A scenario file of project P holding one wait step.
        /// </summary>
        string ScenarioFile(string name)
        {
            ScenarioCommandContainer scenario = CommandFactory.CreateScenario();
            // One step only, which the recent-files test checks with Assert.Single and the save
            // test expects ahead of the added comment.
            scenario.Add(CommandFactory.CreateCommand("wait"));
            string file = Path.Combine(ProjectFolder, "P", "scenarios", name + ".xml");
            scenario.Save(file);
            return file;
        }

        [Fact]
        public void StartShowsTheScenarioPageWithTheActionsPropertiesAndDescription()
        {
            Assert.True(m_form.Visible);
            Assert.Equal(new[] { "&File", "&Edit", "&View", "&Scenario", "&Run", "&Tools", "&Help" }, Field<MenuStrip>(m_form, "menuStrip1").Items.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.NotNull(SelectedPage);
            // At start the page holds a temporary scenario, not one loaded from a file.
            Assert.True(SelectedPage.Scenario.IsTemporary);
            foreach (string panel in new[] { "dockPanelActions", "dockPanelProperties", "dockPanelDescription", "dockPanelScenario" })
            {
                Assert.Equal(DockVisibility.Visible, Field<DockPanel>(m_form, panel).Visibility);
            }
            Assert.NotEmpty(m_form.treeListNavigator.Nodes);
            // The window title names the working project, which TestBase sets to P.
            Assert.StartsWith("ScenarioBuilder - [P]", m_form.Text);
        }

        [Fact]
        public void ClosingStoresTheDockLayout()
        {
            string layout = CommonData.configFolder + "ApplicationLayout.xml";
            // Deleted first, so the file checked below can only have been written by Close.
            File.Delete(layout);

            m_form.Close();

            Assert.True(m_form.IsDisposed);
            Assert.Contains("Name=\"dockPanelProperties\"", File.ReadAllText(layout));
        }

        [Fact]
        public void DecliningTheRestartKeepsTheSavedLayout()
        {
            string layout = CommonData.configFolder + "ApplicationLayout.xml";
            // A minimal layout file is written so its presence after the restart prompt shows the
            // saved layout was left in place.
            File.WriteAllText(layout, "<XtraSerializer/>");

            Click("restartAndRestoreLayoutToolStripMenuItem");

            // The shut-down prompt is the last message recorded, and the layout file is still on
            // disk afterwards.
            Assert.Contains("ScenarioBuilder: Scenario Builder will shut down now.", m_messages.Last());
            Assert.True(File.Exists(layout));
        }

        [Fact]
        public void FileMenuSwitchesTheWorkingProject()
        {
            // Project Q gets a scenario so its navigator group has something to list after the
            // switch.
            File.WriteAllText(Path.Combine(ProjectFolder, "Q", "scenarios", "inq.xml"), "<scenario/>");
            ToolStripMenuItem switchTo = m_form.switchToProjectToolStripMenuItem;

            // The project list is built when the File menu opens, so the opening event must be
            // raised before the items are read; index 1 is then Q.
            Raise("fileToolStripMenuItem_DropDownOpening", Field<ToolStripMenuItem>(m_form, "fileToolStripMenuItem"));
            Assert.Equal(new[] { "P", "Q" }, switchTo.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            switchTo.DropDownItems[1].PerformClick();
            Pump();

            Assert.Equal("Q", ProjectManager.sManager.GetWorkingProject());
            Assert.Equal(new[] { "inq" }, m_form.accordionNavigator.Groups[0].ItemLinks.Select(l => l.Caption));
        }

        [Fact]
        public void NewScenarioOpensAnEmptyPage()
        {
            int pages = m_form.scenarioTabControl.ScenarioTabCount;

            Click("scenarioToolStripMenuItem");

            Assert.Equal(pages + 1, m_form.scenarioTabControl.ScenarioTabCount);
            Assert.Empty(SelectedPage.Scenario);
        }

        [Fact]
        public void RecentFileOpensTheScenarioOnceAndTheListIsKeptForTheNextStart()
        {
            string file = ScenarioFile("recent");
            // The first recent entry shows an access-key prefix and just the file name.
            m_form.mruManager.Add(file);
            ToolStripMenuItem recent = Field<ToolStripMenuItem>(m_form, "recentFilesToolStripMenuItem");
            Assert.Equal("&1 recent.xml", recent.DropDownItems[0].Text);

            recent.DropDownItems[0].PerformClick();
            // Clicked twice to show a second open of the same file does not add a second page.
            recent.DropDownItems[0].PerformClick();
            Pump();

            Assert.Equal("recent", SelectedPage.Text);
            Assert.Equal(file, SelectedPage.Scenario.GetScenarioName());
            Assert.Single(SelectedPage.Scenario);
            Assert.Single(m_form.scenarioTabControl.TabPages.OfType<ScenarioTabPage>(), p => p.Text == "recent");
            ToolStripMenuItem nextStart = new ToolStripMenuItem();
            // A new manager on a fresh menu item lists the entry again, showing the full path, so
            // the list outlives this window.
            new MRUManager(nextStart, m_form);
            Assert.Equal("&1 " + file, nextStart.DropDownItems[0].Text);
        }

        [Fact]
        public void SaveWritesTheChangedScenario()
        {
            string file = ScenarioFile("saved");
            m_form.LoadScenario(file);
            // Adding a step marks the page unsaved, and the window title then ends in an asterisk.
            m_form.AddANewCommand(CommandFactory.CreateCommand("comment"));
            Pump();
            Assert.False(SelectedPage.IsSaved);
            Assert.EndsWith("*", m_form.Text);
            // The scenario has no On Failure block; the warning about it counts as shown.
            m_form.IsOnFailureMissingWarningShown = true;

            Click("saveScenarioToolStripMenuItem");

            Assert.True(SelectedPage.IsSaved);
            Assert.False(m_form.Text.EndsWith("*"));
            ScenarioCommandContainer reloaded = CommandFactory.CreateScenario();
            reloaded.Load(file, false);
            // Reloading from disk shows the saved file holds the original wait followed by the
            // added comment.
            Assert.Equal(new[] { "wait", "comment" }, reloaded.Select(c => c.CommandType));
        }

        [Fact]
        public void SaveAsNamesEachEndTransactionAfterItsBegin()
        {
            m_form.LoadScenario(ScenarioFile("timed"));
            // The begin transaction carries the name login. The end transaction is given begin and
            // end attributes but no name.
            m_form.AddANewCommand(Command("transaction", "name", "login"));
            BelmetoCommand end = Command("transaction", "begin", "0");
            end.GetAttributeMember("end").SetValue("1", false);
            m_form.AddANewCommand(end);
            Pump();
            // Registered before the click so it runs once the Save As dialog is up; it types
            // timed2 and applies, which writes timed2.xml into project P.
            WhenShown<SaveFile>(dialog =>
            {
                Field<TextBox>(dialog, "textFileName").Text = "timed2";
                Invoke(dialog, "btnApplyChanges_Click", dialog, EventArgs.Empty);
            });

            Click("saveScenarioAsToolStripMenuItem");

            ScenarioCommandContainer reloaded = CommandFactory.CreateScenario();
            reloaded.Load(Path.Combine(ProjectFolder, "P", "scenarios", "timed2.xml"), false);
            // After Save As both transactions are named login, so the end took its name from its
            // begin.
            Assert.Equal(new[] { "login", "login" }, reloaded.OfType<TransactionCommand>().Select(t => t.m_thename.GetValue()));
        }

        [Fact]
        public void AFileDraggedOverTheTabsAfterAClickOnATabMovesNoPage()
        {
            m_form.LoadScenario(ScenarioFile("first"));
            m_form.LoadScenario(ScenarioFile("second"));
            ScenarioTabControl tabs = m_form.scenarioTabControl;
            List<string> order = tabs.TabPages.Select(p => p.Text).ToList();
            // The rectangles are in tab-control coordinates; the drag point is turned into screen
            // coordinates because DragEventArgs carries screen positions.
            System.Drawing.Rectangle first = tabs.GetTabRect(0);
            System.Drawing.Rectangle last = tabs.GetTabRect(order.Count - 1);
            // A press and release on the first tab come before the drag, the case where a file
            // dragged over the tabs must not move a page.
            Invoke(tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, first.X + 5, first.Y + 5, 0));
            Invoke(tabs, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, first.X + 5, first.Y + 5, 0));

            System.Drawing.Point over = tabs.PointToScreen(new System.Drawing.Point(last.X + 5, last.Y + 5));
            DragEventArgs drag = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { Path.Combine(ProjectFolder, "users.csv") }), 0, over.X, over.Y, DragDropEffects.Copy, DragDropEffects.Copy);
            Invoke(tabs, "OnDragOver", drag);

            Assert.Equal(order, tabs.TabPages.Select(p => p.Text));
            // The page order is unchanged and the dragged file is refused.
            Assert.Equal(DragDropEffects.None, drag.Effect);
        }

        [Fact]
        public void ClosingAndDeletingScenarioPages()
        {
            string closed = ScenarioFile("closed");
            string deleted = ScenarioFile("deleted");
            m_form.LoadScenario(closed);
            // Closing a page removes only the tab; the file stays on disk.
            Raise("scenarioTabControl_CloseButtonClick", m_form.scenarioTabControl);
            Assert.Null(m_form.scenarioTabControl.FindScenarioTab(closed));
            Assert.True(File.Exists(closed));

            m_form.LoadScenario(deleted);
            Click("deleteToolStripMenuItem2");

            Assert.Null(m_form.scenarioTabControl.FindScenarioTab(deleted));
            Assert.False(File.Exists(deleted));
            // Deleting removes both the page and its file, and a temporary page is left.
            Assert.True(m_form.scenarioTabControl.HasTemporaryPage);
        }

        [Fact]
        public void ViewMenuAndTheSmallLayoutShowAndHidePanels()
        {
            DockPanel properties = Field<DockPanel>(m_form, "dockPanelProperties");
            // Hidden first so the menu item's effect is visible as a change.
            properties.Hide();
            Click("propertiesWindowToolStripMenuItem");
            Assert.Equal(DockVisibility.Visible, properties.Visibility);

            Click("switchLayoutToolStripMenuItem");
            // The small layout sets m_layout to 2, hides the properties and scenario panels and
            // keeps the actions panel. The default layout sets 1 and shows the hidden panels
            // again.
            Assert.Equal(2, m_form.m_layout);
            Assert.Equal(DockVisibility.Hidden, properties.Visibility);
            Assert.Equal(DockVisibility.Hidden, m_form.dockPanelScenario.Visibility);
            Assert.Equal(DockVisibility.Visible, Field<DockPanel>(m_form, "dockPanelActions").Visibility);

            Click("switchToDefaultLayoutToolStripMenuItem");
            Assert.Equal(1, m_form.m_layout);
            Assert.Equal(DockVisibility.Visible, properties.Visibility);
            Assert.Equal(DockVisibility.Visible, m_form.dockPanelScenario.Visibility);
        }

        [Fact]
        public void SendToBaseUploadsTheScenarioAndTheFilesItNamesUnderTheirFileNames()
        {
            string server = Path.Combine(ProjectFolder, "base");
            // The local base address is stored as the server in the window's settings before the
            // scenario is sent.
            string address = StartBase(server);
            m_form.m_scenarioBuilderIni.SetValue("server", address);
            m_form.LoadScenario(ScenarioWithFiles("Main"));

            Click("sendToolStripMenuItem");

            Assert.Equal(new[] { "Send sucessfull!: Scenario has been successfully sent to " + address + "\n" }, m_messages);
            // Ordinal order is used because 'M' (77) sorts before 'l' (108), giving a fixed result
            // whatever the culture.
            Assert.Equal(new[] { "Main.xml", "logo.bmp", "users.csv" }, Directory.GetFiles(Path.Combine(server, "Main")).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            string sent = File.ReadAllText(Path.Combine(server, "Main", "Main.xml"));
            // The sent scenario names the image and CSV by bare file name, matching the files
            // uploaded beside it.
            Assert.Contains("image=\"logo.bmp\"", sent);
            Assert.Contains("csvfilename=\"users.csv\"", sent);
        }

        [Fact]
        public void AScenarioExportedToAFolderImportsIntoAnotherProjectWithItsFiles()
        {
            m_form.m_scenarioBuilderIni.SetValue("server", StartBase(Path.Combine(ProjectFolder, "base")));
            m_form.LoadScenario(ScenarioWithFiles("Main"));
            string exported = Path.Combine(ProjectFolder, "exported");
            Directory.CreateDirectory(exported);
            // The two dialog answers are used in order: the export folder first, then the file to
            // import.
            PickInDialog(exported);
            Click("toolStripMenuItem10");
            // The import goes into Q, so the scenario's files must be copied into Q's own folders.
            ProjectManager.sManager.SetWorkingProject("Q");
            PickInDialog(Path.Combine(exported, "Main.xml"));

            Click("importToolStripMenuItem");

            Assert.Equal(new[] { "Export sucessfull!", "Import sucessfull!" }, Titles);
            string imported = Path.Combine(ProjectFolder, "Q", "scenarios", "Main.xml");
            Assert.Equal(imported, SelectedPage.Scenario.GetScenarioName());
            // The imported bitmap step points at the image's path in project Q, not at the
            // exported copy.
            Assert.Equal(Path.Combine(ProjectFolder, "Q", "images", "logo.bmp"), SelectedPage.Scenario[0].GetCommandMembersInChildNodeIfExists("bitmap").Get("image").GetValue());
            Assert.True(File.Exists(Path.Combine(ProjectFolder, "Q", "images", "logo.bmp")));
            Assert.True(File.Exists(Path.Combine(ProjectFolder, "Q", "variables", "users.csv")));
        }

        [Fact]
        public void ExportToAFolderNeedsNoServerAndKeepsTheFilesAlreadyThere()
        {
            // The server setting points at no local base, yet exporting to a folder still
            // succeeds.
            m_form.m_scenarioBuilderIni.SetValue("server", "http://127.0.0.1:9");
            m_form.LoadScenario(ScenarioWithFiles("Main"));
            string images = ProjectManager.sManager.GetImagesFolder();
            // The target is the project's own images folder, where logo.bmp already lives; the
            // file is still there after the export.
            PickInDialog(images);

            Click("toolStripMenuItem10");

            Assert.Equal(new[] { "Export sucessfull!" }, Titles);
            Assert.True(File.Exists(Path.Combine(images, "logo.bmp")));
        }

        [Fact]
        public void ImportAnsweredNoKeepsTheProjectsScenario()
        {
            string shared = Path.Combine(ProjectFolder, "shared");
            Directory.CreateDirectory(shared);
            File.Copy(ScenarioFile("Plain"), Path.Combine(shared, "Plain.xml"));
            string kept = Path.Combine(ProjectFolder, "P", "scenarios", "Plain.xml");
            // Project P already holds Plain.xml with other content. After the warning and the
            // failed import, that content is unchanged.
            File.WriteAllText(kept, "<commandcontainer type=\"scenario\"/>");
            PickInDialog(Path.Combine(shared, "Plain.xml"));

            Click("importToolStripMenuItem");

            Assert.Equal(new[] { "Warning", "Import failure!" }, Titles);
            Assert.Equal("<commandcontainer type=\"scenario\"/>", File.ReadAllText(kept));
        }

        [Fact]
        public void AboutShowsTheVersionAndCheckForUpdatesTellsOfANewerOne()
        {
            string site = Path.Combine(ProjectFolder, "site");
            Directory.CreateDirectory(site);
            File.WriteAllText(Path.Combine(site, "version.txt"), "ver=7.6\nnotes=Faster playing\n");
            string preferences = Path.Combine(ProjectFolder, "preferences.xml");
            // The preferences file's update address is swapped for the local site that serves
            // version.txt.
            File.WriteAllText(preferences, File.ReadAllText(preferences).Replace("http://127.0.0.1:8123", StartBase(site)));

            Click("aboutScenarioBuilderToolStripMenuItem");
            Click("checkForUpdatesToolStripMenuItem");

            Assert.Equal("About: Copyright © Contoso\n\nBuilds automation scenarios and plays them with awplayer.\n\nVersion : 7.5", m_messages[0]);
            // 7.6 is newer than the installed 7.5, so the notice names both versions and repeats
            // the whole version.txt text.
            Assert.Equal("Check for Updates: ScenarioBuilder 7.6 is available (installed: 7.5).\n\nver=7.6\nnotes=Faster playing\n", m_messages[1]);
        }

        [Fact]
        public void SampleScenariosOpensTheSampleChosen()
        {
            string page = Path.Combine(ProjectFolder, "help.html");
            File.WriteAllText(page, "<html><body>Wait</body></html>");
            // A help window shown from inside the dialog callback; picking a sample is expected to
            // close it.
            HtmlDisplay help = new HtmlDisplay(page, "donotopen_wait", 300, 200);
            WhenShown<LoadFile>(dialog =>
            {
                help.Show();
                // The first listed sample is Counting Loop.xml from the install's samples folder.
                Field<ListView>(dialog, "listViewDisplay").Items[0].Selected = true;
                Invoke(dialog, "btnApplyChanges_Click", dialog, EventArgs.Empty);
            });

            Click("mnuSampleScenarios");

            Assert.Equal(Path.Combine(Install, "Resources", "Samples", "Counting Loop.xml"), SelectedPage.Scenario.GetScenarioName());
            Assert.NotEmpty(SelectedPage.Scenario);
            Assert.True(help.IsDisposed);
        }

        [Fact]
        public void LicenceWithoutFileWithoutKeyOrWithARefusedKeyDoesNotPass()
        {
            string missing = m_form.GetLicenseFilePath();
            // The licence path is license\sblicense.lic under the start-up folder, and no such
            // file exists in the tests.
            Assert.Equal(Path.Combine(FileManager.s_initialCurrentPath, "license", "sblicense.lic"), missing);
            Assert.False(File.Exists(missing));
            ValidateResult result = new ValidateLicense(missing).Result;
            Assert.False(result.Success);
            Assert.Equal("Invalid License File", result.Message);

            string keyless = Path.Combine(ProjectFolder, "keyless.lic");
            File.WriteAllText(keyless, "products=scenariobuilder\n");
            // A file without a KEY line gets the same message as a missing file.
            Assert.Equal("Invalid License File", new ValidateLicense(keyless).Result.Message);

            // A key the decoder refuses gives no tokens; Program.Main takes that as an invalid file.
            string license = Path.Combine(ProjectFolder, "sblicense.lic");
            // The line starts with KEY= and carries the product and this machine's host name.
            File.WriteAllText(license, "KEY=products=scenariobuilder&hostname=" + System.Net.Dns.GetHostName() + "\n");
            Assert.Empty(new LicenseKey().getTokenData("products=scenariobuilder"));
            Assert.Throws<KeyNotFoundException>(() => new ValidateLicense(license));
        }
    }
}
