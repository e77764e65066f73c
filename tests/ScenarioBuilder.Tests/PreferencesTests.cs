using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GlobalHook;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;
using Xunit;

namespace ScenarioBuilder.Tests
{
    /// <summary>
    /// The preferences and hot key files, seeded from the install folder (J29), and the scenario
    /// recorder that turns the input it is fed into steps (J30) and folds repeated ones into loops
    /// (J32).
    /// </summary>
    public class PreferencesTests : TestBase
    {
        [Fact]
        public void PreferencesComeFromTheSeedAndChangesAreSavedInTheProjectsFolder()
        {
            Preferences preferences = new Preferences();

            // A fresh Preferences reads the values seeded from the install folder; nothing has
            // been written to the project folder yet.
            Assert.Equal(70, preferences.ImageChangeContrast);
            Assert.Equal("http://127.0.0.1:8123/version.txt", preferences.ReadUrlSettings("updateurl", ""));
            Assert.True(preferences.ShowCommentedOutItems);

            preferences.ShowCommentedOutItems = false;
            preferences.RecentFreeCaptureDimension = new System.Drawing.Size(120, 40);

            // A second instance reads the file again, so these checks see what was saved rather
            // than what is held in memory. The untouched test period still comes from the seed.
            Preferences reread = new Preferences();
            Assert.False(reread.ShowCommentedOutItems);
            Assert.Equal(new System.Drawing.Size(120, 40), reread.RecentFreeCaptureDimension);
            Assert.Equal(500, reread.ImageChangeTestPeriod);
            // A false flag is stored as show="0" on the element whose type names the preference.
            Assert.Contains("type=\"ShowCommentedOutItems\" show=\"0\"", File.ReadAllText(Path.Combine(ProjectFolder, "preferences.xml")));
        }

        [Fact]
        public void AnUnreadablePreferencesFileGivesTheDefaultsAndIsLeftAsItIs()
        {
            // The window is opened first so the message about the bad file is captured in
            // m_messages.
            OpenWindow();
            string file = Path.Combine(ProjectFolder, "preferences.xml");
            File.WriteAllText(file, "");
            Preferences preferences = new Preferences();

            // An empty file cannot be parsed. The set is dropped, the default 70 stays, and the
            // file is not overwritten.
            preferences.ImageChangeContrast = 40;

            Assert.Equal(70, preferences.ImageChangeContrast);
            Assert.Equal("", File.ReadAllText(file));
            Assert.Contains(m_messages, m => m.Contains("Missing preferences.xml"));
        }

        [Fact]
        public void HotKeysAreReadByKindAndAChangedCombinationIsKept()
        {
            Preferences preferences = new Preferences();

            SBEKey global = preferences.ReadGlobalHotkeys().Single();
            Assert.Equal("stopplaying", global.m_commandname);
            Assert.Equal("Ctrl+Shift+F12", global.ToKeyCombinationString());
            // Assert.Equal compares element by element, so the order of the recorder hot keys
            // matters as well as their set.
            Assert.Equal(new[] { "playall", "pauserecording", "stoprecording", "captureimage", "addtypevariable", "standardcommand" },
                preferences.ReadRecorderHotkeys().Select(k => k.m_type));
            Assert.False(preferences.HasEditorHotkeys);

            SBEKey stop = preferences.ReadRecorderHotkeys().Single(k => k.m_type == "stoprecording");
            // Only the third key changes; Ctrl and Shift stay, which gives Ctrl+Shift+F11.
            stop.Key3 = SBEKeyOption2.F11;
            preferences.UpdateRecorderHotkey(stop);

            // This is read through a new instance, so the change must have reached
            // recorderhotkey.xml.
            Assert.Equal("Ctrl+Shift+F11", new Preferences().ReadRecorderHotkeys().Single(k => k.m_type == "stoprecording").ToKeyCombinationString());
            Assert.Contains("key3=\"F11\"", File.ReadAllText(Path.Combine(ProjectFolder, "recorderhotkey.xml")));
        }

        [Fact]
        public void HotKeyFileWithAnUnknownKeyIsRefused()
        {
            File.WriteAllText(Path.Combine(ProjectFolder, "recorderhotkey.xml"),
                "<hotkeys><hotkey type=\"playall\" commandname=\"playall\" name=\"Play All\" key1=\"Ctrl\" key2=\"Hyper\" key3=\"F5\" /></hotkeys>");

            // One unknown key name makes the whole read throw rather than skipping that entry.
            Assert.Throws<ArgumentException>(() => new Preferences().ReadHotkeys());
        }

        /// <summary>
        /// Starts the recorder from its toolbar button and has it record.
        /// </summary>
        GlobalHookClass StartRecorder()
        {
            OpenWindow();
            Click("toolStripButtonSBExpress");
            // The recorder form is looked up by its name among the open forms.
            GlobalHookClass recorder = (GlobalHookClass)Application.OpenForms["GlobalHookClass"];
            recorder.FireRecord();
            return recorder;
        }

        static void Feed(GlobalHookClass recorder, params UserInputData[] input)
        {
            foreach (UserInputData data in input)
            {
                recorder.ProcessQueuedActivity(data);
            }
            // Lets queued work run before anything is asserted.
            Pump(20);
        }

        static UserInputData Mouse(MouseButtonAction action, int x, int y)
        {
            return new UserInputData(new MouseEventArgsSb(MouseButtons.Left, 1, x, y, action));
        }

        static UserInputData Key(Keys key, bool isDown)
        {
            return new UserInputData(new KeyEventArgsSb(key), isDown);
        }

        static string Describe(BelmetoCommand command)
        {
            // Empty members and the commentedout flag are left out, so a step reads like "typetext
            // text=hi".
            return command.CommandType + " " + string.Join("|", command.GetAllCommandMembers().Where(m => m.GetValue().Length > 0 && m.GetName() != "commentedout").Select(m => m.GetName() + "=" + m.GetValue()));
        }

        [Fact]
        public void RecorderTurnsAClickTypingAndAKeyIntoStepsAndItsPauseHotKeyStopsRecording()
        {
            GlobalHookClass recorder = StartRecorder();
            Assert.Equal(ScenarioLayoutView.Recorder, m_form.m_scenariolayoutview);

            // A down at 10,20 and an up at 11,20 make one click at the down position. The 'h' and
            // 'i' presses join into one typetext. The '\r' press between Return down and up
            // becomes a single Enter keypress, not text. Ctrl+Shift+F6 pauses, so its keys leave
            // no step.
            Feed(recorder, Mouse(MouseButtonAction.MouseKeyDown, 10, 20), Mouse(MouseButtonAction.MouseKeyUp, 11, 20),
                new UserInputData(new KeyPressEventArgsSb('h')), new UserInputData(new KeyPressEventArgsSb('i')),
                Key(Keys.Return, true), new UserInputData(new KeyPressEventArgsSb('\r')), Key(Keys.Return, false),
                Key(Keys.LControlKey, true), Key(Keys.LShiftKey, true), Key(Keys.F6, true));
            // Fed after the pause, so this click must not appear in the scenario.
            Feed(recorder, Mouse(MouseButtonAction.MouseKeyDown, 30, 40), Mouse(MouseButtonAction.MouseKeyUp, 30, 40));
            recorder.FireStop();
            Pump(20);

            Assert.Equal(new[] { "mousebutton button=left|action=click|xpos=10|ypos=20", "typetext text=hi", "keyboard action=press|key1=Enter" },
                m_form.scenarioTabControl.GetSelectedScenario().Cast<BelmetoCommand>().Select(Describe));
            Assert.True(recorder.IsDisposed);
            Assert.Equal(ScenarioLayoutView.Editor, m_form.m_scenariolayoutview);
        }

        [Fact]
        public void AHotKeyOfTwoKeysFiresWithItsThirdKeyLeftAsNone()
        {
            File.WriteAllText(Path.Combine(ProjectFolder, "recorderhotkey.xml"),
                "<hotkeys><hotkey type=\"pauserecording\" commandname=\"pauserecording\" name=\"Pause Recording\" key1=\"Ctrl\" key2=\"F6\" key3=\"None\" /></hotkeys>");
            GlobalHookClass recorder = StartRecorder();

            // With key3 None, Ctrl+F6 alone pauses, so even the later click is not recorded and
            // the scenario stays empty.
            Feed(recorder, Key(Keys.LControlKey, true), Key(Keys.F6, true));
            Feed(recorder, Mouse(MouseButtonAction.MouseKeyDown, 30, 40), Mouse(MouseButtonAction.MouseKeyUp, 30, 40));
            recorder.FireStop();
            Pump(20);

            Assert.Empty(m_form.scenarioTabControl.GetSelectedScenario());
        }

        [Fact]
        public void RecordedRepeatsOfAKeyFoldIntoALoop()
        {
            GlobalHookClass recorder = StartRecorder();
            // Three identical Tab presses fold into one loop of 3 that holds a single press.
            for (int i = 0; i < 3; i++)
            {
                Feed(recorder, Key(Keys.Tab, true), Key(Keys.Tab, false));
            }
            Feed(recorder, Mouse(MouseButtonAction.MouseKeyDown, 10, 20), Mouse(MouseButtonAction.MouseKeyUp, 10, 20));

            recorder.FireStop();
            Pump(20);

            ScenarioCommandContainer scenario = m_form.scenarioTabControl.GetSelectedScenario();
            Assert.Equal(new[] { "loop iterations=3", "mousebutton button=left|action=click|xpos=10|ypos=20" }, scenario.Cast<BelmetoCommand>().Select(Describe));
            Assert.Equal(new[] { "keyboard action=press|key1=Tab" }, scenario[0].Cast<BelmetoCommand>().Select(Describe));
        }
    }
}
