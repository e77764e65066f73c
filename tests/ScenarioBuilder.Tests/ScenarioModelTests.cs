/*
 * Exercises the command model on its own, opening the main window only where a test needs it.
 * Scenarios are assembled from CommandFactory commands with the helpers Command, Append and
 * Template, saved to files under ProjectFolder and loaded back, then compared either as XML text
 * (Xml) or as a flattened text tree (Tree). SampleScenario builds one tree that holds most kinds
 * of container, and SaveAndLoad takes it through a real save and load. Some tests read
 * DoUndoList.Current, which records adds, removes and property changes, so their counts and undo
 * steps depend on what the test did before them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;
using Xunit;

namespace ScenarioBuilder.Tests
{
    /// <summary>
    /// The command model (J34): templates, saving and loading scenarios, undo and redo, and the
    /// rules the tree relies on when steps are added and dropped.
    /// </summary>
    public class ScenarioModelTests : TestBase
    {
        /// <summary>
        /// Returns the XML of the scenario's current state, for before-and-after comparisons of an
        /// edit.
        /// </summary>
        string Xml(ScenarioCommandContainer scenario)
        {
            // A fresh random file name on each call, so two snapshots taken in one test never
            // overwrite each other.
            string file = Path.Combine(ProjectFolder, Guid.NewGuid().ToString("N") + ".xml");
            scenario.FakeSave(file);
            return File.ReadAllText(file);
        }

        /// <summary>
        /// Every command, parents first, with its type, member values and number of children.
        /// </summary>
        static string Tree(ScenarioCommandContainer scenario)
        {
            List<BelmetoCommand> commands = scenario.GetAllCommands();
            // The scenario row is put first so that its own members and child count take part in
            // the comparison too.
            commands.Insert(0, scenario);
            // One line per command: the type, the child count in brackets, then name=value pairs
            // joined by bars. For example, the sample's loop gives a line that starts "loop(1) "
            // because it holds one wait. Two trees compare equal only if every line matches, in
            // the same order.
            return string.Join("\n", commands.Select(c => c.CommandType + "(" + c.Count + ") " + string.Join("|", c.GetAllCommandMembers().Select(m => m.GetName() + "=" + m.GetValue()))));
        }

        /// <summary>
        /// A scenario with a component, a loop, an if/else, a switch/case, a failure handler, a
        /// comment and an image step.
        /// </summary>
        ScenarioCommandContainer SampleScenario()
        {
            ScenarioCommandContainer scenario = CommandFactory.CreateScenario();
            BelmetoCommand component = Command("block", "name", "Login");
            Append(component, Command("typetext", "text", "%user%"));
            // The component goes in through AddBlock, not Append. After loading, it is what
            // GetBlocks returns, and the saved XML writes it as its own block container.
            scenario.AddBlock((BlockCommandContainer)component);
            // The execute step refers to the component only by its name, "Login".
            Append(scenario, Command("execute", "block", "Login"));

            BelmetoCommand loop = Command("loop", "iterations", "3");
            Append(loop, Command("wait", "delay", "2.5"));
            Append(scenario, loop);

            BelmetoCommand ifCommand = Template("if");
            ifCommand.GetAttributeMember("expression").SetValue("%n% > 1", false);
            // The if template already holds its branches as children. ifCommand[1] is the else
            // branch, which gets the exit, while the setvariable is dropped into the if itself.
            ifCommand.DropHere(Command("setvariable", "variable", "n"), null);
            Append(ifCommand[1], CommandFactory.CreateCommand("exit"));
            Append(scenario, ifCommand);

            BelmetoCommand switchCommand = Template("switch");
            BelmetoCommand caseCommand = Command("case", "value", "a");
            Append(caseCommand, Command("label", "label", "start"));
            Append(switchCommand, caseCommand);
            Append(scenario, switchCommand);

            BelmetoCommand onfail = CommandFactory.CreateCommand("onfail");
            Append(onfail, Command("throwerror", "message", "failed"));
            Append(scenario, onfail);

            Append(scenario, Command("comment", "comment", "check the login"));

            BelmetoCommand findImage = CommandFactory.CreateCommand("findbitmap");
            // The image step's members live in a child node named "bitmap", not among the step's
            // own attributes.
            CommandMembersInChildNode image = findImage.GetCommandMembersInChildNodeIfExists("bitmap");
            image.Get("image").SetValue(Path.Combine(ProjectFolder, "shot.bmp"), false);
            image.Get("xpos").SetValue("120", false);
            Append(findImage, Command("readtext", "variable", "title"));
            Append(scenario, findImage);
            return scenario;
        }

        /// <summary>
        /// Saves the scenario and opens the file again, as the program does when a scenario is
        /// opened.
        /// </summary>
        ScenarioCommandContainer SaveAndLoad(ScenarioCommandContainer scenario, string name)
        {
            string file = Path.Combine(ProjectFolder, name);
            // Save reports success as a bool, so a failed write stops the test here instead of at
            // a confusing comparison later.
            Assert.True(scenario.Save(file));
            ScenarioCommandContainer loaded = CommandFactory.CreateScenario();
            loaded.Load(file, false);
            return loaded;
        }

        [Fact]
        public void SavedScenarioLoadsBackToAnEqualTreeThatSavesToIdenticalXml()
        {
            ScenarioCommandContainer scenario = SampleScenario();
            ScenarioCommandContainer loaded = SaveAndLoad(scenario, "sample.xml");

            // The loaded tree must match the built one in types, child counts and every member
            // value.
            Assert.Equal(Tree(scenario), Tree(loaded));
            Assert.Equal("Login", loaded.GetBlocks().Single().GetBlockName());
            Assert.Equal("sample", loaded.GetScenarioNameNoPathNoExt());
            string xml = File.ReadAllText(loaded.GetScenarioName());
            // Searching from index 1 skips the file's first tag, so the scenario container must be
            // the second tag in the file.
            Assert.StartsWith("<commandcontainer type=\"scenario\"", xml.Substring(xml.IndexOf('<', 1)));
            Assert.Contains("<commandcontainer type=\"block\" name=\"Login\"", xml);
            string copy = Path.Combine(ProjectFolder, "copy.xml");
            Assert.True(loaded.Save(copy));
            // A loaded scenario saved again must give byte-identical XML, which is what makes the
            // round trip stable.
            Assert.Equal(xml, File.ReadAllText(copy));

            // A step number that is no number loads as none.
            File.WriteAllText(copy, xml.Replace("step=\"2\"", "step=\"two\""));
            ScenarioCommandContainer edited = CommandFactory.CreateScenario();
            edited.Load(copy, false);
            // -1 is the step value for no step. In this sample the first top-level step carries
            // step 2, which is why edited[0] is the one checked.
            Assert.Equal(-1, edited[0].GetStep());
        }

        [Fact]
        public void ATemplateMayHoldACommentBetweenItsMembers()
        {
            // The window answers the error box a template that fails to load shows.
            OpenWindow();
            // The installed definitions are copied into the project folder, with base_wait edited,
            // so that the installed files stay untouched.
            string definitions = Path.Combine(Install, "resources", "actions", "definitions");
            string copy = Path.Combine(ProjectFolder, "resources", "actions", "definitions");
            Directory.CreateDirectory(copy);
            File.Copy(Path.Combine(definitions, "base_command.xml"), Path.Combine(copy, "base_command.xml"));
            // An XML comment is inserted before every commandmember element of the wait template.
            File.WriteAllText(Path.Combine(copy, "base_wait.xml"), File.ReadAllText(Path.Combine(definitions, "base_wait.xml")).Replace("<commandmember", "<!-- how long -->\n  <commandmember"));
            // Template files are looked up from this path, which needs a trailing separator, so
            // the edited copy is the one loaded.
            FileManager.s_initialCurrentPath = ProjectFolder + Path.DirectorySeparatorChar;

            // "1" is the wait template's default delay. Reading it back shows the edited template
            // loaded with its members intact.
            Assert.Equal("1", CommandFactory.CreateCommand("wait").GetAttributeMember("delay").GetValue());
            // The path is set back to the install folder so later template loads use the installed
            // files again.
            FileManager.s_initialCurrentPath = Install;
        }

        [Fact]
        public void UndoAndRedoRestoreTheXmlBeforeAndAfterAnAddARemoveAndAPropertyChange()
        {
            OpenWindow();
            ScenarioCommandContainer scenario = SaveAndLoad(SampleScenario(), "undo.xml");
            m_form.scenarioTabControl.AddScenario(scenario);
            // A fresh undo list, so Undo and Redo can only reach the changes made below.
            DoUndoList.Current = new DoUndoList("test");

            Action[] changes =
            {
                () => Append(scenario, CommandFactory.CreateCommand("resume")),
                () => scenario[1].RemoveFromParent(),
                () => scenario[0].GetAttributeMember("block").SetValue("Logout", true),
            };
            // Each change is undone and redone straight away, so Undo and Redo always act on that
            // one change. The XML must then match the earlier snapshots exactly.
            foreach (Action change in changes)
            {
                string before = Xml(scenario);
                change();
                string after = Xml(scenario);
                Assert.NotEqual(before, after);

                DoUndoList.Current.Undo();
                Assert.Equal(before, Xml(scenario));
                DoUndoList.Current.Redo();
                Assert.Equal(after, Xml(scenario));
            }
        }

        [Fact]
        public void AddChildAtPositionKeepsStepsBeforeTheFailureHandlerAndRecordsEachAdd()
        {
            ScenarioCommandContainer scenario = CommandFactory.CreateScenario();
            BelmetoCommand first = CommandFactory.CreateCommand("wait");
            BelmetoCommand second = CommandFactory.CreateCommand("exit");
            BelmetoCommand onfail = CommandFactory.CreateCommand("onfail");
            BelmetoCommand comment = CommandFactory.CreateCommand("comment");

            // AddChildAtPosition returns the index at which the command actually ended up, which
            // can differ from the index asked for.
            Assert.Equal(0, scenario.AddChildAtPosition(first, 0));
            // A failure handler asked to go first is moved down past the steps.
            Assert.Equal(1, scenario.AddChildAtPosition(onfail, 0));
            // Past the end: placed by sort index, so still before the failure handler.
            Assert.Equal(1, scenario.AddChildAtPosition(second, 5));
            // A comment goes wherever it is put.
            Assert.Equal(0, scenario.AddChildAtPosition(comment, 0));

            // Final order: the comment first, the two steps in the order they were placed, and the
            // failure handler last.
            Assert.Equal(new[] { comment, first, second, onfail }, scenario.ToArray());
            Assert.Same(scenario, second.GetParent());
            // Four adds give four undo records, one for each call.
            Assert.Equal(4, DoUndoList.Current.Count());
            // At(2) is the third record, which is the add of the exit. Its stored index is the
            // corrected 1, not the 5 that was asked for.
            AddCommand last = (AddCommand)DoUndoList.Current.At(2);
            Assert.Same(second, last.m_command);
            Assert.Equal(1, last.m_nodeIndex);
        }

        [Fact]
        public void DropHereInsertsAfterThePositionAndRefusesADropOntoItself()
        {
            BelmetoCommand loop = CommandFactory.CreateCommand("loop");
            BelmetoCommand a = CommandFactory.CreateCommand("wait");
            BelmetoCommand b = CommandFactory.CreateCommand("exit");
            BelmetoCommand c = CommandFactory.CreateCommand("resume");

            // A null position inserts at index 0, so the next drop with null goes in front of a.
            Assert.Equal(0, loop.DropHere(a, null));
            Assert.Equal(0, loop.DropHere(b, null));
            // Dropping on b inserts directly after b, at index 1, which gives b, c, a.
            Assert.Equal(1, loop.DropHere(c, b));
            Assert.Equal(new[] { b, c, a }, loop.ToArray());
            // Dropping a command onto itself is refused with -1, and so is dropping the loop into
            // a position inside itself.
            Assert.Equal(-1, loop.DropHere(a, a));
            Assert.Equal(-1, loop.DropHere(loop, a));
        }

        [Fact]
        public void FailureHandlersRaiseFailuresAndCasesGoOnlyWhereTheyBelong()
        {
            ScenarioCommandContainer scenario = CommandFactory.CreateScenario();
            BelmetoCommand loop = CommandFactory.CreateCommand("loop");
            BelmetoCommand onfail = CommandFactory.CreateCommand("onfail");
            // A failure handler is accepted only at the scenario's top level, and only while none
            // is there yet.
            Assert.True(scenario.CanAcceptDropFrom(onfail));
            Assert.False(loop.CanAcceptDropFrom(onfail));
            scenario.AddChildAtPosition(onfail, 0);
            Assert.False(scenario.CanAcceptDropFrom(CommandFactory.CreateCommand("onfail")));

            BelmetoCommand throwError = CommandFactory.CreateCommand("throwerror");
            Assert.False(loop.CanAcceptDropFrom(throwError));
            // throwerror is accepted only inside a failure handler, and only once.
            Assert.True(onfail.CanAcceptDropFrom(throwError));
            onfail.DropHere(throwError, null);
            Assert.False(onfail.CanAcceptDropFrom(CommandFactory.CreateCommand("throwerror")));

            BelmetoCommand switchCommand = Template("switch");
            BelmetoCommand caseCommand = CommandFactory.CreateCommand("case");
            // case is accepted only by a switch, and a switch accepts nothing but cases. A plain
            // step such as wait accepts no children at all.
            Assert.True(switchCommand.CanAcceptDropFrom(caseCommand));
            Assert.False(loop.CanAcceptDropFrom(caseCommand));
            Assert.False(switchCommand.CanAcceptDropFrom(CommandFactory.CreateCommand("wait")));
            Assert.False(CommandFactory.CreateCommand("wait").CanAcceptDropFrom(CommandFactory.CreateCommand("exit")));
        }

        [Fact]
        public void AnIfShowsItsThenStepsAndItsElseAndTakesDropsIntoThen()
        {
            BelmetoCommand ifCommand = Template("if");
            BelmetoCommand then = ifCommand[0];
            BelmetoCommand elseBranch = ifCommand[1];

            // FakeChildListCommand shows the then branch's children followed by the else branch.
            // An empty then branch is shown as a FillerCommand row, so there is still a row to
            // drop onto.
            FakeChildListCommand rows = new FakeChildListCommand(then);
            rows.CloneFromOriginal();
            Assert.IsType<FillerCommand>(rows[0]);
            Assert.Same(elseBranch, rows[1]);
            // A drop on the filler row lands at index 0 of the then branch.
            Assert.Equal(0, ifCommand.DropHere(CommandFactory.CreateCommand("wait"), rows[0]));

            BelmetoCommand step = CommandFactory.CreateCommand("exit");
            // A drop on the else row adds the step to the end of the then branch, after then[0],
            // instead of into the else.
            ifCommand.DropHere(step, elseBranch);
            rows.CloneFromOriginal();
            Assert.Equal(new[] { then[0], step, elseBranch }, rows.ToArray());
            Assert.Same(then, step.GetParent());
            // The else branch reports the then branch as its parent.
            Assert.Same(then, elseBranch.GetParent());
        }

        [Fact]
        public void FilePathsAreStoredRelativeToTheProjectAndAsFileNamesWhenSent()
        {
            string project = Path.Combine(ProjectFolder, "P");
            string inProject = Path.Combine(project, "images", "shot.bmp");
            string outside = Path.Combine(ProjectFolder, "outside.bmp");
            CommandMember image = CommandFactory.CreateCommand("findbitmap").GetCommandMembersInChildNodeIfExists("bitmap").Get("image");
            // File paths are made relative against this directory. The finally block clears it and
            // the send flag so other tests see the defaults.
            ProjectManager.sManager.CurrentDirectory = project;
            try
            {
                image.SetValue(inProject, false);
                // A file inside the project is written as its bare file name. A file outside the
                // project keeps its full path.
                Assert.Equal("shot.bmp", image.GetValueToXml());
                image.SetValue(outside, false);
                Assert.Equal(outside, image.GetValueToXml());

                Singleton.s_singleton.m_bSaveForSend = true;
                // In send mode every path is cut to its file name, whether it is inside the
                // project, outside it, or on another drive.
                Assert.Equal("outside.bmp", image.GetValueToXml());
                image.SetValue("C:\\shots\\sent.bmp", false);
                Assert.Equal("sent.bmp", image.GetValueToXml());
            }
            finally
            {
                Singleton.s_singleton.m_bSaveForSend = false;
                ProjectManager.sManager.CurrentDirectory = null;
            }

            // Reading from XML turns the bare name back into the full path under the project's
            // images folder. A full path stays as it is, and a %variable% value is kept unchanged.
            image.SetValueFromXml("shot.bmp");
            Assert.Equal(inProject, image.GetValue());
            image.SetValueFromXml(outside);
            Assert.Equal(outside, image.GetValue());
            image.SetValueFromXml("%picture%");
            Assert.Equal("%picture%", image.GetValue());
        }

        [Fact]
        public void AnEncryptedSetVariableKeepsItsValueEncodedOnceThroughSavingAndLoading()
        {
            OpenWindow();
            BelmetoCommand set = Command("setvariable", "encrypted", "1");
            m_form.AddANewCommand(set);
            // Because encrypted is "1", SetValue stores the expression in encoded form instead of
            // as plain text.
            set.GetAttributeMember("expression").SetValue("secret", true);
            string stored = set.GetAttributeMember("expression").GetValue();
            Assert.NotEqual("secret", stored);

            BelmetoCommand loaded = SaveAndLoad(m_form.scenarioTabControl.GetSelectedScenario(), "secret.xml")[0];
            // Changing another member after loading must not encode the already encoded expression
            // a second time.
            loaded.GetAttributeMember("variable").SetValue("password", true);

            Assert.Equal(stored, loaded.GetAttributeMember("expression").GetValue());
            // A single decryption gives back the plain text, which shows the value was encoded
            // exactly once.
            Assert.Equal("secret", BelmetoUtils.Decrypt(stored, "<ENCRYPTION_KEY>"));
        }
    }
}
