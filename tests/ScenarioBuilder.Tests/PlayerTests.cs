using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Forms;
using ScenarioBuilder.Utils;
using Xunit;

namespace ScenarioBuilder.Tests
{
    /// <summary>
    /// Playing scenarios with the player (the awplayer stand-in next to the exe) from the Run menu
    /// (J13) and stopping them from the menu or with the global hot key (J29), and the messages the
    /// player and the builder exchange while an image retake run goes (J14).
    /// </summary>
    public class PlayerTests : TestBase
    {
        public PlayerTests()
        {
            OpenWindow();
        }

        /// <summary>
        /// Opens a saved scenario of project P: set variable n, wait (the given seconds), comment.
        /// </summary>
        ScenarioCommandContainer OpenScenario(string waitSeconds)
        {
            ScenarioCommandContainer scenario = CommandFactory.CreateScenario();
            scenario.SetCommandWaitTime("0");
            BelmetoCommand set = CommandFactory.CreateCommand("setvariable");
            set.GetAttributeMember("variable").SetValue("n", false);
            scenario.Add(set);
            BelmetoCommand wait = CommandFactory.CreateCommand("wait");
            wait.GetAttributeMember("delay").SetValue(waitSeconds, false);
            scenario.Add(wait);
            scenario.Add(CommandFactory.CreateCommand("label"));
            string file = Path.Combine(ProjectFolder, "P", "scenarios", "played.xml");
            scenario.Save(file);
            m_form.LoadScenario(file);
            Pump();
            return m_form.scenarioTabControl.GetSelectedScenario();
        }

        static bool PlayerRuns
        {
            get { return Process.GetProcessesByName("awplayer").Length > 0; }
        }

        /// <summary>
        /// The rows under the report's scenario row: step type and status.
        /// </summary>
        static string[] ReportedSteps(XmlForm report)
        {
            TreeListNode scenarioRow = Field<TreeList>(report, "treeList1").Nodes[0].Nodes[0];
            return scenarioRow.Nodes.Select(n => n.GetDisplayText(1) + " " + n.GetDisplayText(2)).ToArray();
        }

        [Fact]
        public void PlayRunsTheScenarioAndShowsItsReport()
        {
            OpenScenario("0");
            string[] reported = null;
            WhenShown<XmlForm>(report =>
            {
                reported = ReportedSteps(report);
                report.Close();
            });

            Click("playToolStripMenuItem1");
            Assert.EndsWith("--- PLAYING ---", m_form.Text);
            PumpUntil(() => reported != null);

            Assert.Equal(new[] { "setvariable success", "wait success", "label success" }, reported);
            Assert.DoesNotContain("PLAYING", m_form.Text);
            Assert.False(m_form.timerAwPlayer.Enabled);
        }

        [Fact]
        public void PlayStepPlaysTheSelectedStepAfterTheVariablesSetAboveIt()
        {
            ScenarioCommandContainer scenario = OpenScenario("0");
            m_form.GetTreelist().selectCommand(scenario[1]);

            Click("playToolStripMenuItem");
            PumpUntil(() => !m_form.timerAwPlayer.Enabled);

            Assert.Equal(new[] { "setvariable success", "wait success" }, ReportedSteps(m_form.m_xmlForm));
            // A successful run of a selection shows no report.
            Assert.Empty(Application.OpenForms.OfType<XmlForm>());
        }

        /// <summary>
        /// Starts playing a scenario whose wait lasts 30 seconds, and answers the report of the
        /// stopped run with its status (m_reportStatus).
        /// </summary>
        void PlayLongScenarioAndTakeTheReport()
        {
            OpenScenario("30");
            Click("playToolStripMenuItem1");
            Assert.True(PlayerRuns);
            WhenShown<XmlForm>(report =>
            {
                m_reportStatus = Field<TreeList>(report, "treeList1").Nodes[0].GetDisplayText(2);
                report.Close();
            });
        }

        string m_reportStatus;

        [Fact]
        public void StopEndsThePlayerAndShowsTheReportOfTheStoppedRun()
        {
            PlayLongScenarioAndTakeTheReport();

            Click("stopToolStripMenuItem");

            Assert.False(PlayerRuns);
            Assert.Equal(m_form.m_baseText, m_form.Text);
            Assert.True(Field<ToolStripItem>(m_form, "playToolStripMenuItem1").Enabled);
            PumpUntil(() => m_reportStatus != null);
            Assert.Equal("stopped", m_reportStatus);
        }

        [Fact]
        public void TheStopPlayingHotKeyEndsThePlayer()
        {
            PlayLongScenarioAndTakeTheReport();
            // The hot key of the hot key file, registered for its window; Windows tells the window
            // with WM_HOTKEY (the modifiers in the low word, the key in the high word).
            KeyboardHook stopPlaying = Field<System.Collections.Generic.List<KeyboardHook>>(m_form, "m_hotkeys").Single();
            Assert.Equal("Ctrl+Shift+F12", stopPlaying.shortcutKeys);
            NativeWindow window = Field<NativeWindow>(stopPlaying, "_window");
            Message hotkey = Message.Create(window.Handle, 0x0312, IntPtr.Zero, (IntPtr)(((int)Keys.F12 << 16) | 6));

            Invoke(window, "WndProc", hotkey);
            Pump();

            Assert.False(PlayerRuns);
            Assert.Equal(m_form.m_baseText, m_form.Text);
            PumpUntil(() => m_reportStatus != null);
        }

        /// <summary>
        /// Sends the message to the receiver as the player does, and returns its answer.
        /// </summary>
        static string Send(Receiver receiver, string message)
        {
            using (TcpClient client = new TcpClient("127.0.0.1", receiver.m_port))
            {
                NetworkStream stream = client.GetStream();
                byte[] bytes = Encoding.ASCII.GetBytes(message + "\n");
                stream.Write(bytes, 0, bytes.Length);
                byte[] answer = new byte[16];
                return Encoding.ASCII.GetString(answer, 0, stream.Read(answer, 0, answer.Length));
            }
        }

        [Fact]
        public void ReceiverAnswersWhetherItPlaysAndKeepsACommandOnlyWhilePlaying()
        {
            Awplayer player = m_form.awPlayer;
            Receiver receiver = player.m_receiver;
            receiver.Start();

            Assert.Equal("no", Send(receiver, "isplaying"));
            Assert.Equal("ok", Send(receiver, "step=2&scenario=s"));
            Assert.Equal("", receiver.m_receivedmessage);

            player.Play();
            Assert.Equal("yes", Send(receiver, "isplaying"));
            Assert.Equal("ok", Send(receiver, "step=2&scenario=s"));

            Assert.Equal("step=2&scenario=s", receiver.m_receivedmessage);
            Assert.True(player.IsPaused());
            player.Stop();
        }

        [Fact]
        public void PlayerMessagesOfferTheRetakeAtImageStepsAndARetakeRequestPausesForTheImage()
        {
            ScenarioCommandContainer scenario = m_form.scenarioTabControl.GetSelectedScenario();
            m_form.AddANewCommand(CommandFactory.CreateCommand("wait"));
            m_form.AddANewCommand(CommandFactory.CreateCommand("findbitmap"));
            scenario.FakeSave("");
            Awplayer player = m_form.awPlayer;
            player.Play();

            player.ParseMessageFromReceiver("step=" + scenario[1].GetStep() + "&scenario=s");
            Assert.Same(scenario[1], m_form.GetTreelist().GetDataRecordByNode(m_form.GetTreelist().FocusedNode));
            RetakeBitmapForm retake = Application.OpenForms.OfType<RetakeBitmapForm>().Single();
            // A retake request without the image's details plays on.
            player.Pause();
            player.ParseMessageFromReceiver("step=" + scenario[1].GetStep() + "&command=retakeimage&index=0");
            Assert.True(player.IsPlaying());
            player.ParseMessageFromReceiver("step=" + scenario[1].GetStep() + "&command=retakeimage&index=0&found=0&filename=shot.bmp");
            Assert.True(player.IsPaused());
            Assert.Equal("shot.bmp", retake.CapturedImageForAwPlayer);
            player.ParseMessageFromReceiver("step=" + scenario[0].GetStep() + "&scenario=s");

            Assert.True(player.IsPlaying());
            Assert.Empty(Application.OpenForms.OfType<RetakeBitmapForm>());
            player.Stop();
        }
    }
}
