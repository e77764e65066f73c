using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Forms;
using ScenarioBuilder.License;
using ScenarioBuilder.UI;
using ScenarioBuilder.Utils;
using Xunit;

namespace ScenarioBuilder.Tests
{
    /// <summary>
    /// The main window, constructed as Program.Main does behind the licence check, driven through
    /// its menus and handlers as clicks would (J01-J07, J27), and the licence check's refusals (J31).
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// A projects folder with the projects P (selected) and Q, each with a scenarios folder.
        /// </summary>
        static readonly string ProjectFolder = Path.Combine(Path.GetTempPath(), "sbmain" + Guid.NewGuid().ToString("N"));

        readonly mainForm m_form;

        public MainWindowTests()
        {
            FileManager.s_initialCurrentPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Path.Combine(ProjectFolder, "P", "scenarios"));
            Directory.CreateDirectory(Path.Combine(ProjectFolder, "Q", "scenarios"));
            File.WriteAllText(Path.Combine(ProjectFolder, "projectconfig.xml"), "<projects>" + Project("P", true) + Project("Q", false) + "</projects>");
            // The preferences seed, which the program copies from its install folder on first use.
            File.Copy(Path.Combine(FileManager.s_initialCurrentPath, "Resources", "Configuration", "preferences.xml"), Path.Combine(ProjectFolder, "preferences.xml"), true);
            FileManager.SetProjectFolder(ProjectFolder);
            m_form = new mainForm();
            m_form.Show();
            Pump();
        }

        static string Project(string name, bool selected)
        {
            return "<project name=\"" + name + "\" selected=\"" + (selected ? "1" : "0") + "\" csvfolder=\"variables\" bmpfolder=\"images\" scenariofolder=\"scenarios\" componentfolder=\"components\" documentfolder=\"documents\"/>";
        }

        public void Dispose()
        {
            if (!m_form.IsDisposed)
            {
                foreach (ScenarioTabPage page in m_form.scenarioTabControl.TabPages.OfType<ScenarioTabPage>())
                {
                    page.IsSaved = true;
                }
                m_form.Close();
            }
        }

        /// <summary>
        /// Lets the window handle its messages and timers for a moment.
        /// </summary>
        static void Pump()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(30);
            }
        }

        T Field<T>(string name)
        {
            return (T)typeof(mainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(m_form);
        }

        void Click(string item)
        {
            Field<ToolStripItem>(item).PerformClick();
            Pump();
        }

        void Raise(string handler, object sender)
        {
            typeof(mainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_form, new object[] { sender, EventArgs.Empty });
            Pump();
        }

        ScenarioTabPage SelectedPage
        {
            get { return m_form.scenarioTabControl.SelectedTabPage as ScenarioTabPage; }
        }

        /// <summary>
        /// A scenario file of project P holding one wait step.
        /// </summary>
        static string ScenarioFile(string name)
        {
            ScenarioCommandContainer scenario = CommandFactory.CreateScenario();
            scenario.Add(CommandFactory.CreateCommand("wait"));
            string file = Path.Combine(ProjectFolder, "P", "scenarios", name + ".xml");
            scenario.Save(file);
            return file;
        }

        [Fact]
        public void StartShowsTheScenarioPageWithTheActionsPropertiesAndDescription()
        {
            Assert.True(m_form.Visible);
            Assert.Equal(new[] { "&File", "&Edit", "&View", "&Scenario", "&Run", "&Tools", "&Help" }, Field<MenuStrip>("menuStrip1").Items.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.NotNull(SelectedPage);
            Assert.True(SelectedPage.Scenario.IsTemporary);
            foreach (string panel in new[] { "dockPanelActions", "dockPanelProperties", "dockPanelDescription", "dockPanelScenario" })
            {
                Assert.Equal(DockVisibility.Visible, Field<DockPanel>(panel).Visibility);
            }
            Assert.NotEqual(0, m_form.treeListNavigator.Nodes.Count);
            Assert.StartsWith("ScenarioBuilder - [P]", m_form.Text);
        }

        [Fact]
        public void ClosingStoresTheDockLayout()
        {
            string layout = CommonData.configFolder + "ApplicationLayout.xml";
            File.Delete(layout);

            m_form.Close();

            Assert.True(m_form.IsDisposed);
            Assert.Contains("Name=\"dockPanelProperties\"", File.ReadAllText(layout));
        }

        [Fact]
        public void FileMenuSwitchesTheWorkingProject()
        {
            File.WriteAllText(Path.Combine(ProjectFolder, "Q", "scenarios", "inq.xml"), "<scenario/>");
            ToolStripMenuItem switchTo = m_form.switchToProjectToolStripMenuItem;

            Raise("fileToolStripMenuItem_DropDownOpening", Field<ToolStripMenuItem>("fileToolStripMenuItem"));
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
        public void RecentFileOpensTheScenarioOnce()
        {
            string file = ScenarioFile("recent");
            m_form.mruManager.Add(file);
            ToolStripMenuItem recent = Field<ToolStripMenuItem>("recentFilesToolStripMenuItem");

            recent.DropDownItems[0].PerformClick();
            recent.DropDownItems[0].PerformClick();
            Pump();

            Assert.Equal("recent", SelectedPage.Text);
            Assert.Equal(file, SelectedPage.Scenario.GetScenarioName());
            Assert.Single(SelectedPage.Scenario);
            Assert.Single(m_form.scenarioTabControl.TabPages.OfType<ScenarioTabPage>(), p => p.Text == "recent");
        }

        [Fact]
        public void SaveWritesTheChangedScenario()
        {
            string file = ScenarioFile("saved");
            m_form.LoadScenario(file);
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
            Assert.Equal(new[] { "wait", "comment" }, reloaded.Select(c => c.CommandType));
        }

        [Fact]
        public void ClosingAndDeletingScenarioPages()
        {
            string closed = ScenarioFile("closed");
            string deleted = ScenarioFile("deleted");
            m_form.LoadScenario(closed);
            Raise("scenarioTabControl_CloseButtonClick", m_form.scenarioTabControl);
            Assert.Null(m_form.scenarioTabControl.FindScenarioTab(closed));
            Assert.True(File.Exists(closed));

            m_form.LoadScenario(deleted);
            Click("deleteToolStripMenuItem2");

            Assert.Null(m_form.scenarioTabControl.FindScenarioTab(deleted));
            Assert.False(File.Exists(deleted));
            Assert.True(m_form.scenarioTabControl.HasTemporaryPage);
        }

        [Fact]
        public void ViewMenuAndTheSmallLayoutShowAndHidePanels()
        {
            DockPanel properties = Field<DockPanel>("dockPanelProperties");
            properties.Hide();
            Click("propertiesWindowToolStripMenuItem");
            Assert.Equal(DockVisibility.Visible, properties.Visibility);

            Click("switchLayoutToolStripMenuItem");
            Assert.Equal(2, m_form.m_layout);
            Assert.Equal(DockVisibility.Hidden, properties.Visibility);
            Assert.Equal(DockVisibility.Hidden, m_form.dockPanelScenario.Visibility);
            Assert.Equal(DockVisibility.Visible, Field<DockPanel>("dockPanelActions").Visibility);

            Click("switchToDefaultLayoutToolStripMenuItem");
            Assert.Equal(1, m_form.m_layout);
            Assert.Equal(DockVisibility.Visible, properties.Visibility);
            Assert.Equal(DockVisibility.Visible, m_form.dockPanelScenario.Visibility);
        }

        [Fact]
        public void LicenceWithoutFileOrWithARefusedKeyDoesNotPass()
        {
            string missing = m_form.GetLicenseFilePath();
            Assert.Equal(Path.Combine(FileManager.s_initialCurrentPath, "license", "sblicense.lic"), missing);
            Assert.False(File.Exists(missing));
            ValidateResult result = new ValidateLicense(missing).Result;
            Assert.False(result.Success);
            Assert.Equal("Invalid License File", result.Message);

            string keyed = Path.Combine(ProjectFolder, "sblicense.lic");
            File.WriteAllText(keyed, "KEY=products=scenariobuilder&hostname=" + System.Net.Dns.GetHostName() + "\n");
            Assert.Empty(new LicenseKey().getTokenData("products=scenariobuilder"));
            Assert.Throws<KeyNotFoundException>(() => new ValidateLicense(keyed));
        }
    }
}
