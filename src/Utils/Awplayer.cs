/*
 * Runs a scenario through an external awplayer.exe process and tracks play, pause and stop state
 * for the main form. Play writes the scenario and the other open scenarios as XML under the local
 * app data folder, kills running players, launches the process and enables the main form's
 * timerAwPlayer. Each tick then polls for an awplayer process: while one runs, it handles a
 * message the Receiver collected or ends a timed pause; once none is left, FinalReport loads
 * report.xml and shows the result. Step callbacks that name a FindBitmap or FindLinkedBitmaps line
 * pause the player and offer screenshot retakes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using GlobalHook;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Forms;
namespace ScenarioBuilder.Utils
{
	public class Awplayer
	{
		/// <summary>
		/// Starts at Stop; Play sets Play, Stop sets Stop, and Pause switches only from Play.
		/// </summary>
		private Awplayer.PlayerStatus playerStatus = Awplayer.PlayerStatus.Stop;

		
		/// <summary>
		/// Started by Play only when step callbacks are on; its m_port goes to the player, and
		/// timerAwPlayer_Tick drains m_receivedmessage.
		/// </summary>
		public Receiver m_receiver = new Receiver();

		
		/// <summary>
		/// FinalReport resumes recording instead of showing the report when this is a
		/// GlobalHookClass.
		/// </summary>
		private Form calledForm = new Form();

		
		/// <summary>
		/// Bare scenario name that builds the XML file path, the report path and the screenshot
		/// folder path.
		/// </summary>
		private string m_playedscenarioname = "";

		
		/// <summary>
		/// Deadline for a timed pause, set by Continue(int).
		/// </summary>
		private DateTime m_stopPause = DateTime.Now;

		/// <summary>
		/// Set by Continue(int) and cleared by the tick once the deadline passes; it is checked
		/// only while paused.
		/// </summary>
		private bool m_unpauseWithStopPause;

		
		/// <summary>
		/// Set by Play; FinalReport replaces it with the selected scenario.
		/// </summary>
		private ScenarioCommandContainer m_scenario;

		
		/// <summary>
		/// When true, Play starts the receiver and passes callbackonstep, retakeimages and the
		/// receiver's port to the player.
		/// </summary>
		public bool m_bTellPlayerToStopAtEveryStep;

		private enum PlayerStatus
		{
			
			Play,
			
			Pause,
			
			Stop
		}

		
		public string ParseMessageFromReceiver(string message)
		{
			string[] pairs = message.Split(new char[]
			{
				'&'
			});
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			for (int i = 0; i < pairs.Length; i++)
			{
				string pair = pairs[i];
				int equalPos = pair.IndexOf('=');
				if (equalPos >= 0)
				{
					string key = pair.Substring(0, equalPos);
					string value = pair.Substring(equalPos + 1);
					dictionary[key] = value;
				}
			}
			// A step callback: if the line holds a FindBitmap or FindLinkedBitmaps, the node is
			// focused, Pause is called and retake buttons are shown for it.
			if (dictionary.ContainsKey("step") && dictionary.ContainsKey("scenario"))
			{
				int lineNumber = -1;
				// A step that does not parse leaves 0, not -1, because TryParse zeroes its out
				// value on failure.
				int.TryParse(dictionary["step"], out lineNumber);
				Singleton.s_singleton.GetMainForm().HidePreviousRetakeBitmapButtons();
				BelmetoCommand commandWithLine = Singleton.s_singleton.GetScenarioTabControl().GetCommandWithLine(lineNumber);
				if (commandWithLine is FindBitmap || commandWithLine is FindLinkedBitmaps)
				{
					Singleton.s_singleton.GetScenarioTabControl().FocusNodeWithLine(lineNumber);
					Pause();
					Singleton.s_singleton.GetMainForm().ShowRetakeBitmapButtons(commandWithLine, dictionary["scenario"]);
				}
			}
			else if (dictionary.ContainsKey("step") && dictionary.ContainsKey("command") && dictionary["command"] == "retakeimage")
			{
				// A retake request missing index, found or filename only resumes play.
				if (!dictionary.ContainsKey("index") || !dictionary.ContainsKey("found") || !dictionary.ContainsKey("filename"))
				{
					Continue();
					return "";
				}
				int lineNumber2 = -1;
				int.TryParse(dictionary["step"], out lineNumber2);
				if (lineNumber2 > 0)
				{
					int index = -1;
					int.TryParse(dictionary["index"], out index);
					int found = -1;
					int.TryParse(dictionary["found"], out found);
					// xpos and ypos stay -1 when absent; when present but not numeric TryParse
					// makes them 0.
					int xpos = -1;
					if (dictionary.ContainsKey("xpos"))
					{
						int.TryParse(dictionary["xpos"], out xpos);
					}
					int ypos = -1;
					if (dictionary.ContainsKey("ypos"))
					{
						int.TryParse(dictionary["ypos"], out ypos);
					}
					BelmetoCommand commandWithLine2 = Singleton.s_singleton.GetScenarioTabControl().GetCommandWithLine(lineNumber2);
					if (commandWithLine2 is FindBitmap || commandWithLine2 is FindLinkedBitmaps)
					{
						Singleton.s_singleton.GetScenarioTabControl().FocusNodeWithLine(lineNumber2);
						Pause();
						// found == 1 becomes true; any other value, including 0 from a failed
						// parse, is false.
						Singleton.s_singleton.GetMainForm().RetakeScreenshotForBitmaps(commandWithLine2, dictionary["filename"], index, found == 1, xpos, ypos);
						// Returning here skips the Continue below, so the status stays Pause for
						// the retake.
						return "";
					}
				}
			}
			Continue();
			return "";
		}

		
		public bool IsPaused()
		{
			return this.playerStatus == Awplayer.PlayerStatus.Pause;
		}

		
		public bool IsPlaying()
		{
			return this.playerStatus == Awplayer.PlayerStatus.Play;
		}

		
		/// <summary>
		/// Launches a run unless one is already in progress. The order is: write the XML files,
		/// stop old players, minimize, clear the old report, build the arguments, set Play, start
		/// the process, then enable the timer.
		/// </summary>
		public void Play(ScenarioCommandContainer scenario, Form calledForm)
		{
			// Stored even when the early return below skips the run.
			this.calledForm = calledForm;
			// An enabled timer means a run is already going, so a second call does nothing more.
			if (Singleton.s_singleton.GetMainForm().timerAwPlayer.Enabled)
			{
				return;
			}
			this.m_scenario = scenario;
			Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();
			this.m_playedscenarioname = Awplayer.PlayedName(scenario);
			// Writes the played scenario to LocalUserAppDataPath\name.xml, the file passed as
			// filename= below.
			this.FakeSaveScenario(scenario);
			// Writes the other open scenarios too; one whose bare name equals the played one
			// (case-sensitive compare) is skipped, since it would be written to the same path.
			foreach (ScenarioCommandContainer openScenario in Singleton.s_singleton.GetMainForm().OpenScenarioList)
			{
				if (string.Compare(scenario.GetScenarioNameNoPathNoExt(), openScenario.GetScenarioNameNoPathNoExt()) != 0)
				{
					this.FakeSaveScenario(openScenario);
				}
			}
			// Kills any leftover awplayer processes and resets the status before the new run.
			this.Stop();
			Singleton.s_singleton.GetMainForm().Minimize();
			// Deletes the previous report so FinalReport does not read a stale one; a failed
			// delete is ignored.
			if (File.Exists(Application.LocalUserAppDataPath + "\\" + this.m_playedscenarioname + "\\report.xml"))
			{
				try
				{
					File.Delete(Application.LocalUserAppDataPath + "\\" + this.m_playedscenarioname + "\\report.xml");
				}
				catch
				{
				}
			}
			string screenshotPath = Application.LocalUserAppDataPath + "\\" + this.m_playedscenarioname + "\\screenshot";
			string fileName = FileManager.s_initialCurrentPath + "awplayer.exe";
			// For a scenario named Login, filename is LocalUserAppDataPath\Login.xml, and
			// FinalReport later reads LocalUserAppDataPath\Login\report.xml.
			string arguments = string.Concat(new string[]
			{
				"filename=\"",
				Application.LocalUserAppDataPath,
				"\\",
				this.m_playedscenarioname,
				".xml\"  minimize=1 logfile=awplayer.log predefinedscreenshotfilename=\"",
				screenshotPath,
				"\"   report=report.xml checkfullpathfirst=1 folder=\"",
				Application.LocalUserAppDataPath,
				"\""
			});
			// The loglevel value from the ini file is appended as it stands, with no check.
			arguments = arguments + " loglevel=" + Singleton.s_singleton.GetMainForm().m_scenarioBuilderIni.GetValue("loglevel");
			if (this.m_bTellPlayerToStopAtEveryStep)
			{
				this.m_receiver.Start();
				// The receiver is started before its port is put into the arguments, so the player
				// can call back on each step.
				arguments = arguments + " callbackonstep=1 retakeimages=1 server=127.0.0.1 port=" + this.m_receiver.m_port;
			}
			// Status becomes Play before the process starts; if the launch fails, the catch calls
			// Stop to undo it.
			this.Play();
			ProcessStartInfo processStartInfo = new ProcessStartInfo(fileName, arguments);
			processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			processStartInfo.CreateNoWindow = true;
			processStartInfo.UseShellExecute = false;
			try
			{
				Process.Start(processStartInfo);
			}
			catch (Exception ex)
			{
				// On a failed launch the error is shown, the window is restored unless in Recorder
				// view, isDisabledSBE is cleared, and the timer stays off.
				TopMostMessageBox.Show(ex.Message, "Error");
				this.Stop();
				if (Singleton.s_singleton.GetMainForm().m_scenariolayoutview != ScenarioLayoutView.Recorder)
				{
					Singleton.s_singleton.GetMainForm().RestoreWindowState();
				}
				SBEManager.isDisabledSBE = false;
				return;
			}
			// The timer is enabled only after the launch and a one-second wait; any tick that
			// finds no awplayer process ends the run with FinalReport.
			System.Threading.Thread.Sleep(1000);
			this.m_scenario = scenario;
			Singleton.s_singleton.GetMainForm().timerAwPlayer.Enabled = true;
			Singleton.s_singleton.GetScenarioTabControl().ShowLineNumbers(true);
		}

		/// <summary>
		/// The name is read first and set back after FakeSave, so any change FakeSave makes to it
		/// is undone.
		/// </summary>
		private void FakeSaveScenario(ScenarioCommandContainer scenario)
		{
			string fileName = scenario.GetScenarioName();
			scenario.FakeSave(Application.LocalUserAppDataPath + "\\" + Awplayer.PlayedName(scenario) + ".xml");
			scenario.SetScenarioName(fileName);
		}

		/// <summary>
		/// The bare name a scenario is written and reported under: "Untitled Scenario" when it has
		/// none, as for a selection, which plays as a new scenario.
		/// </summary>
		private static string PlayedName(ScenarioCommandContainer scenario)
		{
			string text = scenario.GetScenarioNameNoPathNoExt();
			if (text.Length == 0)
			{
				text = "Untitled Scenario";
			}
			return text;
		}

		
		/// <summary>
		/// Switches to Play and marks the main form's title and state; if already playing, nothing
		/// changes.
		/// </summary>
		public void Play()
		{
			if (this.playerStatus != Awplayer.PlayerStatus.Play)
			{
				this.playerStatus = Awplayer.PlayerStatus.Play;
				// Adds the playing marker to m_baseText; Stop sets the title back to plain
				// m_baseText.
				Singleton.s_singleton.GetMainForm().Text = Singleton.s_singleton.GetMainForm().m_baseText + "   --- PLAYING ---";
				Singleton.s_singleton.GetMainForm().SetAsPlaying();
			}
		}

		
		/// <summary>
		/// Switches to Pause only from Play; from Stop it does nothing, and the title is left
		/// unchanged.
		/// </summary>
		public void Pause()
		{
			if (this.playerStatus == Awplayer.PlayerStatus.Play)
			{
				this.playerStatus = Awplayer.PlayerStatus.Pause;
			}
		}

		
		/// <summary>
		/// Schedules a resume without changing the status: after Continue(500) at time T, the first
		/// tick at or after T+500 ms that finds the player paused calls Continue.
		/// </summary>
		public void Continue(int millisecs)
		{
			this.m_stopPause = DateTime.Now;
			this.m_stopPause = this.m_stopPause.AddMilliseconds(millisecs);
			this.m_unpauseWithStopPause = true;
		}

		
		/// <summary>
		/// Resumes only from Pause; from Stop it does nothing, so it cannot restart a finished run.
		/// </summary>
		public void Continue()
		{
			if (this.playerStatus == Awplayer.PlayerStatus.Pause)
			{
				this.Play();
			}
		}

		
		/// <summary>
		/// Kills every process named awplayer, not only the one Play started, and ignores kill
		/// failures such as a process that has already exited.
		/// </summary>
		public void Stop()
		{
			Process[] processesByName = Process.GetProcessesByName("awplayer");
			for (int i = 0; i < processesByName.Length; i++)
			{
				Process process = processesByName[i];
				try
				{
					process.Kill();
				}
				catch (Exception)
				{
				}
			}
			this.playerStatus = Awplayer.PlayerStatus.Stop;
			Singleton.s_singleton.GetMainForm().Text = Singleton.s_singleton.GetMainForm().m_baseText;
			Singleton.s_singleton.GetMainForm().SetAsStopped();
		}

		
		/// <summary>
		/// Ends a run: it stops the player, turns the timer off and loads the report into a new
		/// XmlForm. It then resumes recording, shows nothing, or shows the report as a dialog.
		/// </summary>
		public void FinalReport()
		{
			Singleton.s_singleton.GetMainForm().HidePreviousRetakeBitmapButtons();
			this.Stop();
			Singleton.s_singleton.GetMainForm().timerAwPlayer.Enabled = false;
			// The only-on-error setting covers this run alone: it is read here and reset to false.
			bool onlyOnError = Singleton.s_singleton.GetMainForm().m_displayFormOnlyOnError;
			Singleton.s_singleton.GetMainForm().m_displayFormOnlyOnError = false;
			// Any earlier report form is closed before the new one takes its place.
			if (Singleton.s_singleton.GetMainForm().m_xmlForm != null)
			{
				Singleton.s_singleton.GetMainForm().m_xmlForm.Close();
			}
			Singleton.s_singleton.GetMainForm().m_xmlForm = new XmlForm(Singleton.s_singleton.GetMainForm().imageListSmall);
			Singleton.s_singleton.GetMainForm().m_xmlForm.Owner = Singleton.s_singleton.GetMainForm();
			ScenarioCommandContainer selectedScenario = Singleton.s_singleton.GetMainForm().scenarioTabControl.GetSelectedScenario();
			this.m_scenario = selectedScenario;
			// The report is read from the played file's folder, which for a selection is not the
			// selected scenario's.
			if (this.m_scenario.Equals(Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario()))
			{
				Singleton.s_singleton.GetMainForm().m_xmlForm.SetScenario(this.m_scenario);
			}
			try
			{
				// If the report cannot be processed, the method only clears isDisabledSBE and
				// returns, showing nothing and leaving the window minimized from Play.
				Singleton.s_singleton.GetMainForm().m_xmlForm.ProcessXml(Application.LocalUserAppDataPath + "\\" + this.m_playedscenarioname + "\\report.xml");
			}
			catch (Exception)
			{
				SBEManager.isDisabledSBE = false;
				return;
			}
			Application.DoEvents();
			
			// A run started from the recorder form neither refocuses the tree nor shows the
			// report; it resumes recording instead.
			bool calledFromRecorder = this.calledForm is GlobalHookClass;
			if (Singleton.s_singleton.GetMainForm().m_xmlForm.m_success)
			{
				try
				{
					// On success, SBEManager.lastNode is selected and focused again; any exception
					// here, including one from the log line, is swallowed.
					if (SBEManager.lastNode != null && calledFromRecorder == false)
					{
						Singleton.s_singleton.GetSelectedScenarioTreeList().Selection.Clear();
						Singleton.s_singleton.GetSelectedScenarioTreeList().FocusedNode = SBEManager.lastNode;
						Singleton.s_singleton.GetSelectedScenarioTreeList().Selection.Add(SBEManager.lastNode);
						Console.WriteLine("Set FocusedNode in FinalReport: {0}, {1} - {2}", new object[]
						{
							Singleton.s_singleton.GetSelectedScenarioTreeList().FocusedNode.GetDisplayText(0),
							Singleton.s_singleton.GetSelectedScenarioTreeList().Handle,
							Singleton.s_singleton.GetSelectedScenarioTreeList().Parent.Text
						});
					}
				}
				catch
				{
				}
			}
			// The main window is restored and activated except in Recorder view.
			if (Singleton.s_singleton.GetMainForm().m_scenariolayoutview != ScenarioLayoutView.Recorder)
			{
				Singleton.s_singleton.GetMainForm().RestoreWindowState();
				Singleton.s_singleton.GetMainForm().Activate();
				Application.DoEvents();
			}
			// The dialog is skipped when called from the recorder, or when only errors should show
			// and the run succeeded.
			if (calledFromRecorder || (onlyOnError && Singleton.s_singleton.GetMainForm().m_xmlForm.m_success))
			{
				if (calledFromRecorder)
				{
					(this.calledForm as GlobalHookClass).ResumeRecording();
				}
			}
			else
			{
				// The dialog sits 20 pixels right of and below the main form unless that edge is
				// within 40 pixels of the primary screen's edge; on a 1920-pixel-wide screen, x
				// 100 becomes 120 and x 1890 stays.
				int x = Singleton.s_singleton.GetMainForm().Location.X;
				int y = Singleton.s_singleton.GetMainForm().Location.Y;
				if (x <= Screen.PrimaryScreen.Bounds.Width - 40)
				{
					x += 20;
				}
				if (y <= Screen.PrimaryScreen.Bounds.Height - 40)
				{
					y += 20;
				}
				Application.DoEvents();
				// After a failed run outside Editor view, toolStripButtonText_Click is invoked
				// before the report appears.
				if (!Singleton.s_singleton.GetMainForm().m_xmlForm.m_success && Singleton.s_singleton.GetMainForm().m_scenariolayoutview != ScenarioLayoutView.Editor)
				{
					Singleton.s_singleton.GetMainForm().toolStripButtonText_Click(this, new EventArgs());
				}
				Singleton.s_singleton.GetMainForm().m_xmlForm.TopMost = true;
				Singleton.s_singleton.GetMainForm().m_xmlForm.Location = new Point(x, y);
				// ShowDialog blocks until the report form closes, so isDisabledSBE is cleared only
				// afterwards.
				Singleton.s_singleton.GetMainForm().m_xmlForm.ShowDialog(Singleton.s_singleton.GetMainForm());
			}
			SBEManager.isDisabledSBE = false;
		}

		/// <summary>
		/// Each tick does at most one thing: handle a received message, end a timed pause, or, when
		/// no awplayer process exists, call FinalReport.
		/// </summary>
		public void timerAwPlayer_Tick()
		{
			Process[] processesByName = Process.GetProcessesByName("awplayer");
			if (processesByName.Length > 0)
			{
				if (this.m_receiver.m_receivedmessage.Length > 0)
				{
					string message = this.m_receiver.m_receivedmessage;
					// Cleared before parsing, so the next tick does not handle the same message
					// again.
					this.m_receiver.m_receivedmessage = "";
					this.ParseMessageFromReceiver(message);
					return;
				}
				if (this.playerStatus == Awplayer.PlayerStatus.Pause && this.m_unpauseWithStopPause)
				{
					// CompareTo at or below 0 means the deadline is now or already past.
					if (this.m_stopPause.CompareTo(DateTime.Now) <= 0)
					{
						this.m_unpauseWithStopPause = false;
						this.Continue();
					}
					return;
				}
			}
			else
			{
				// No awplayer process remains, so the run is over; FinalReport disables the timer,
				// which stops further ticks.
				this.FinalReport();
			}
		}
	}
}
