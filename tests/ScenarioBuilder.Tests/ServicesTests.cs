/*
 * Checks the shared services through their public calls: ini key lookup and rewrite, attribute
 * reading on an XML element, validation of user-given names and file paths, and the project folder
 * paths. Each test starts from TestBase's fresh temporary projects folder, where P is selected and
 * both P and Q exist.
 */
using System.IO;
using System.Xml;
using ScenarioBuilder.Utils;
using Xunit;

namespace ScenarioBuilder.Tests
{
    /// <summary>
    /// The shared services the jobs rest on (J35): the ini file, the XML helpers, the checks of the
    /// names a user gives, and the project folders.
    /// </summary>
    public class ServicesTests : TestBase
    {
        [Fact]
        public void IniKeysAreReadWhateverTheirCaseAndWriteKeepsTheOtherLines()
        {
            string file = Path.Combine(ProjectFolder, "test.ini");
            // The key case differs from the lookup below, and a comment line leads, so both case
            // handling and line keeping get checked.
            File.WriteAllText(file, "; settings\nServer = http://a\nhotkey=Ctrl+F5\n");
            IniReader ini = new IniReader();
            ini.Init(file);
            Assert.Equal("http://a", ini.GetValue("SERVER"));
            Assert.Equal("", ini.GetValue("hotkey"));
            // No loglevel line is in the file, yet a value is expected.
            Assert.Equal("info", ini.GetValue("loglevel"));

            ini.SetValue("Server", "http://b");
            ini.SetValue("projectfolder", "/p");
            ini.Write();

            // The expected lines keep the comment, lowercase the keys, leave out the hotkey line
            // and add loglevel with its value.
            Assert.Equal(new[] { "; settings", "server=http://b", "loglevel=info", "projectfolder=/p" }, File.ReadAllLines(file));
        }

        [Fact]
        public void XmlHelpersFindAttributesWhateverTheirCase()
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml("<command Type=\"wait\" delay=\"soon\"/>");
            XmlElement command = document.DocumentElement;
            string value = "";
            int number = 0;

            Assert.Equal("wait", XmlUtils.getCommandType(command));
            // The attribute is found despite the case, but "soon" is not a number, so false is
            // expected.
            Assert.False(command.getIntAttributeValue("DELAY", ref number));
            // An absent attribute also gives false.
            Assert.False(command.getAttributeValue("name", ref value));
        }

        [Fact]
        public void NamesMayHoldLettersDigitsSpacesDotsDashesAndUnderscoresOnly()
        {
            Assert.True(SBEManager.isValidString("Login 2-a_b.c"));
            Assert.False(SBEManager.isValidString("a/b"));
            // An empty name is refused.
            Assert.False(SBEManager.isValidString(""));
            Assert.True(Misc.IsValidFileName("C:\\images\\Login 2.bmp", true));
            // A path segment or a file name left empty is refused.
            Assert.False(Misc.IsValidFileName("C:\\images\\\\Login.bmp", true));
            Assert.False(Misc.IsValidFileName("C:\\images\\.bmp", true));
            // A '*' in the file name is refused.
            Assert.False(Misc.IsValidFileName("C:\\images\\a*b.bmp", true));
        }

        [Fact]
        public void ProjectFoldersFollowTheWorkingProjectAndADeletedProjectIsGone()
        {
            ProjectManager projects = ProjectManager.sManager;
            // Before any switch the folders follow P, which TestBase marks selected.
            Assert.Equal(Path.Combine(ProjectFolder, "P", "variables"), projects.GetCsvFolder());

            projects.SetWorkingProject("Q");

            Assert.Equal("Q", projects.GetWorkingProject());
            Assert.Equal(Path.Combine(ProjectFolder, "Q", "scenarios"), projects.GetScenarioFolder());
            Assert.Equal(Path.Combine(ProjectFolder, "Q", "images"), projects.GetImagesFolder());
            // The component image folder must exist on disk, not just be named.
            Assert.True(Directory.Exists(projects.getComponentImageFolder()));
            Assert.True(projects.deleteProject("P"));
            // Once P is gone, deleting it again reports false.
            Assert.False(projects.deleteProject("P"));
            Assert.Equal(new[] { "Q" }, projects.GetExistingProjects());
            Assert.False(Directory.Exists(Path.Combine(ProjectFolder, "P")));
        }
    }
}
