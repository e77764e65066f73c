// Stand-in for awplayer.exe, the player engine that ScenarioBuilder starts to play a scenario (Utils/Awplayer.cs).
// It reads the scenario XML it is given, walks the steps in order (into executed components and into played
// scenarios written beside it), writes <folder>\<scenario>\<report> in the form Forms/XmlForm.cs reads, and in
// step mode reports every step to ScenarioBuilder's Receiver (Utils/Receiver.cs) and waits until it plays on.
// It does nothing to the desktop: a step passes unless it cannot be done here (its type has no definition, a
// component is not defined, a played scenario or an image file of a FindBitmap step is missing) or it is a
// Raise Failure step.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace AwPlayer
{
    /// <summary>
    /// One scenario file being played: its file, the name it was given by, and its component definitions.
    /// </summary>
    class PlayedScenario
    {
        public string m_file;
        public string m_givenName;
        /// <summary>
        /// The scenario's "Wait Between Steps" in milliseconds; a Wait step waits its own delay instead.
        /// </summary>
        public int m_stepWait;
        public Dictionary<string, XmlElement> m_blocks = new Dictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);
    }

    class Player
    {
        static readonly string[] ImageExtensions = { ".bmp", ".png", ".jpg", ".jpeg", ".gif" };

        Dictionary<string, string> m_args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        string m_folder;
        string m_reportFile;
        string m_logFile;
        string m_definitionsFolder;
        XmlDocument m_report = new XmlDocument();
        XmlElement m_reportRoot;
        List<string> m_playing = new List<string>();
        bool m_onFailDone;
        bool m_exit;

        static int Main(string[] args)
        {
            Player player = new Player();
            foreach (string arg in args)
            {
                int eq = arg.IndexOf('=');
                if (eq > 0)
                {
                    player.m_args[arg.Substring(0, eq)] = arg.Substring(eq + 1).Trim('"');
                }
            }
            if (!player.m_args.ContainsKey("filename"))
            {
                Console.Error.WriteLine("usage: awplayer filename=<scenario.xml> folder=<folder> [report=report.xml] [logfile=] [loglevel=] [predefinedscreenshotfilename=] [checkfullpathfirst=1] [callbackonstep=1 retakeimages=1 server=<host> port=<port>]");
                return 2;
            }
            return player.Run() ? 0 : 1;
        }

        string Arg(string name, string defaultValue)
        {
            string value;
            return m_args.TryGetValue(name, out value) && value.Length > 0 ? value : defaultValue;
        }

        /// <summary>
        /// ScenarioBuilder passes Windows paths; on Linux the backslashes become slashes, as MONO_IOMAP would map them.
        /// </summary>
        static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        bool Run()
        {
            string scenarioFile = LocalPath(m_args["filename"]);
            m_folder = LocalPath(Arg("folder", Path.GetDirectoryName(scenarioFile)));
            string reportFolder = Path.Combine(m_folder, Path.GetFileNameWithoutExtension(scenarioFile));
            Directory.CreateDirectory(reportFolder);
            m_reportFile = Path.Combine(reportFolder, Arg("report", "report.xml"));
            m_logFile = Path.Combine(m_folder, LocalPath(Arg("logfile", "awplayer.log")));
            // The folder of the executable (a bundled program's base directory is the working directory).
            m_definitionsFolder = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "resources", "actions", "definitions");
            Log("info", "playing " + scenarioFile);

            m_reportRoot = m_report.CreateElement("report");
            m_reportRoot.SetAttribute("name", m_args["filename"]);
            m_reportRoot.SetAttribute("status", "stopped");
            m_report.AppendChild(m_reportRoot);
            Stopwatch watch = Stopwatch.StartNew();
            bool ok = PlayScenario(scenarioFile, m_args["filename"], m_reportRoot, true);
            CloseRow(m_reportRoot, watch, ok);
            m_reportRoot.SetAttribute("actualruntime", watch.ElapsedMilliseconds.ToString());
            SaveReport();
            Log("info", "finished: " + (ok ? "success" : "fail"));
            return ok;
        }

        /// <summary>
        /// Plays one scenario file into a "scenario" row under parentRow. Steps of the top-level file also get
        /// "exectime" entries, which the report form maps to the lines of the open scenario.
        /// </summary>
        bool PlayScenario(string file, string givenName, XmlElement parentRow, bool topLevel)
        {
            Stopwatch watch = Stopwatch.StartNew();
            XmlElement row = AddRow(parentRow, "scenario", givenName, null);
            PlayedScenario scenario = new PlayedScenario { m_file = file, m_givenName = givenName };
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.XmlResolver = null;
                doc.Load(file);
            }
            catch (Exception ex)
            {
                Fail(row, null, scenario, "Cannot read the scenario: " + ex.Message);
                CloseRow(row, watch, false);
                return false;
            }
            scenario.m_stepWait = ParseInt(doc.DocumentElement.GetAttribute("commandwaittime"), 0);
            foreach (XmlElement block in doc.DocumentElement.SelectNodes("descendant::*[@type='block' or @type='executeblock']"))
            {
                scenario.m_blocks[block.GetAttribute("name")] = block;
            }
            m_playing.Add(Path.GetFullPath(file));
            bool ok = PlaySteps(doc.DocumentElement, scenario, row, topLevel);
            m_exit = false;
            m_playing.Remove(Path.GetFullPath(file));
            CloseRow(row, watch, ok);
            return ok;
        }

        /// <summary>
        /// The commands directly inside an element: child elements that carry a step number (command members don't).
        /// </summary>
        static IEnumerable<XmlElement> Commands(XmlElement container)
        {
            return container.ChildNodes.OfType<XmlElement>().Where(e => e.HasAttribute("step"));
        }

        static string TypeOf(XmlElement command)
        {
            return (command.HasAttribute("type") ? command.GetAttribute("type") : command.Name).ToLower();
        }

        /// <summary>
        /// Plays the commands of a container in order. Component definitions, failure handlers, comments and else
        /// branches are not played in place (conditions are taken as true; a switch plays its first case or
        /// default). Transactions group the steps between their begin and end; Skip To goes on at the label of
        /// that name in the same container; Exit ends the played scenario. After a failure the nearest failure
        /// handler is played.
        /// </summary>
        bool PlaySteps(XmlElement container, PlayedScenario scenario, XmlElement parentRow, bool topLevel)
        {
            Stack<KeyValuePair<XmlElement, Stopwatch>> transactions = new Stack<KeyValuePair<XmlElement, Stopwatch>>();
            List<XmlElement> commands = Commands(container).ToList();
            XmlElement row = parentRow;
            bool ok = true;
            bool casePlayed = false;
            for (int i = 0; i < commands.Count && ok && !m_exit; i++)
            {
                XmlElement command = commands[i];
                string type = TypeOf(command);
                bool isCase = type == "case" || type == "default";
                if (command.GetAttribute("commentedout") == "1" || type == "block" || type == "executeblock" || type == "onfail" || type == "comment" || type == "else" || (isCase && casePlayed))
                {
                    continue;
                }
                casePlayed |= isCase;
                if (type == "transaction" && command.GetAttribute("begin") == "1")
                {
                    row = AddRow(row, "transaction", command.GetAttribute("name"), command);
                    transactions.Push(new KeyValuePair<XmlElement, Stopwatch>(row, Stopwatch.StartNew()));
                    continue;
                }
                if (type == "transaction" && command.GetAttribute("end") == "1" && transactions.Count > 0)
                {
                    KeyValuePair<XmlElement, Stopwatch> transaction = transactions.Pop();
                    CloseRow(transaction.Key, transaction.Value, true);
                    row = (XmlElement)transaction.Key.ParentNode;
                    continue;
                }
                ok = PlayStep(command, type, scenario, row, topLevel);
                if (type == "skipto")
                {
                    int label = commands.FindIndex(c => TypeOf(c) == "label" && c.GetAttribute("label") == command.GetAttribute("label"));
                    i = label >= 0 ? label - 1 : i;
                }
            }
            while (transactions.Count > 0)
            {
                KeyValuePair<XmlElement, Stopwatch> transaction = transactions.Pop();
                CloseRow(transaction.Key, transaction.Value, ok);
            }
            XmlElement onFail = commands.FirstOrDefault(c => TypeOf(c) == "onfail");
            if (!ok && !m_onFailDone && onFail != null)
            {
                m_onFailDone = true;
                Log("info", "playing the failure handler at step " + onFail.GetAttribute("step"));
                Stopwatch watch = Stopwatch.StartNew();
                XmlElement onFailRow = AddRow(parentRow, "onfail", "onfail", onFail);
                CloseRow(onFailRow, watch, PlaySteps(onFail, scenario, onFailRow, topLevel));
            }
            return ok;
        }

        bool PlayStep(XmlElement command, string type, PlayedScenario scenario, XmlElement parentRow, bool topLevel)
        {
            Stopwatch watch = Stopwatch.StartNew();
            string step = command.GetAttribute("step");
            Log("info", "step " + step + ": " + type);
            if (Arg("callbackonstep", "0") == "1")
            {
                CallBack("step=" + step + "&scenario=" + scenario.m_givenName);
            }
            XmlElement row;
            bool ok = true;
            if (type == "execute")
            {
                XmlElement block;
                row = AddRow(parentRow, "block", command.GetAttribute("block"), command);
                if (!scenario.m_blocks.TryGetValue(command.GetAttribute("block"), out block))
                {
                    ok = Fail(row, command, scenario, "Component \"" + command.GetAttribute("block") + "\" is not defined");
                }
                else
                {
                    if (block.GetAttribute("report") == "0")
                    {
                        parentRow.RemoveChild(row);
                        row = parentRow;
                    }
                    ok = PlaySteps(block, scenario, row, topLevel);
                }
            }
            else if (type == "playscenario")
            {
                row = AddRow(parentRow, "step", type, command);
                string given = command.GetAttribute("filename");
                string file = FindFile(given, scenario);
                if (file == null)
                {
                    ok = Fail(row, command, scenario, "Scenario file not found: " + given);
                }
                else if (m_playing.Contains(Path.GetFullPath(file)))
                {
                    ok = Fail(row, command, scenario, "The scenario plays itself: " + given);
                }
                else
                {
                    ok = PlayScenario(file, given, row, false);
                }
            }
            else
            {
                row = AddRow(parentRow, type == "transactionbox" ? "transaction" : "step", type == "transactionbox" ? command.GetAttribute("name") : type, command);
                if (Directory.Exists(m_definitionsFolder) && !File.Exists(Path.Combine(m_definitionsFolder, "base_" + type + ".xml")))
                {
                    ok = Fail(row, command, scenario, "Unknown step type: " + type);
                }
                if (ok && (type == "findbitmap" || type == "findlinkedbitmaps"))
                {
                    ok = FindImages(row, command, scenario);
                }
                if (ok && type == "throwerror")
                {
                    ok = Fail(row, command, scenario, command.GetAttribute("message"));
                }
                m_exit = type == "exit";
                int iterations = type == "loop" ? Math.Max(1, ParseInt(command.GetAttribute("iterations"), 1)) : 1;
                for (int i = 0; ok && !m_exit && i < iterations; i++)
                {
                    ok = PlaySteps(command, scenario, row, topLevel);
                }
                Thread.Sleep(type == "wait" ? ParseInt(command.GetAttribute("delay"), 0) : scenario.m_stepWait);
            }
            if (row != parentRow)
            {
                CloseRow(row, watch, ok);
            }
            if (topLevel && step.Length > 0)
            {
                XmlElement exectime = m_report.CreateElement("exectime");
                exectime.SetAttribute("step", step);
                exectime.InnerText = watch.ElapsedMilliseconds.ToString();
                m_reportRoot.InsertBefore(exectime, m_reportRoot.FirstChild);
            }
            SaveReport();
            return ok;
        }

        /// <summary>
        /// Checks every image a FindBitmap/FindLinkedBitmaps step names (attribute values with an image extension;
        /// values with a %variable% are taken as found). A missing image is offered to ScenarioBuilder for a retake
        /// in step mode and looked for once more after it plays on.
        /// </summary>
        bool FindImages(XmlElement row, XmlElement command, PlayedScenario scenario)
        {
            int index = 0;
            foreach (XmlElement element in new[] { command }.Concat(command.ChildNodes.OfType<XmlElement>().Where(e => !e.HasAttribute("step"))))
            {
                foreach (XmlAttribute attr in element.Attributes)
                {
                    string value = attr.Value;
                    if (value.Contains("%") || !ImageExtensions.Any(x => value.EndsWith(x, StringComparison.OrdinalIgnoreCase)))
                    {
                        continue;
                    }
                    if (FindFile(value, scenario) == null && Arg("retakeimages", "0") == "1")
                    {
                        CallBack("step=" + command.GetAttribute("step") + "&command=retakeimage&index=" + index + "&found=0&filename=" + value);
                    }
                    if (FindFile(value, scenario) == null)
                    {
                        return Fail(row, command, scenario, "Image not found: " + value);
                    }
                    index++;
                }
            }
            return true;
        }

        /// <summary>
        /// A file a step names: its full path, the file of that name beside the played scenario (where
        /// ScenarioBuilder writes the open scenarios), or in the project folder (the working directory
        /// ScenarioBuilder leaves to the player), under scenarios, variables or images as CommandMember reads a bare
        /// name; checkfullpathfirst=1 tries the full path first, else last.
        /// </summary>
        string FindFile(string given, PlayedScenario scenario)
        {
            string full = LocalPath(given);
            string name = Path.GetFileName(full);
            string beside = Path.Combine(Path.GetDirectoryName(scenario.m_file), name);
            string extension = Path.GetExtension(name).ToLower();
            string project = Path.Combine(extension == ".xml" ? "scenarios" : extension == ".csv" ? "variables" : "images", name);
            string[] candidates = Arg("checkfullpathfirst", "0") == "1" ? new[] { full, beside, project } : new[] { beside, project, full };
            return candidates.FirstOrDefault(f => name.Length > 0 && File.Exists(f));
        }

        XmlElement AddRow(XmlElement parentRow, string tag, string name, XmlElement command)
        {
            XmlElement row = m_report.CreateElement(tag);
            row.SetAttribute("name", name);
            if (command != null)
            {
                row.SetAttribute("step", command.GetAttribute("step"));
            }
            row.SetAttribute("status", "stopped");
            parentRow.AppendChild(row);
            return row;
        }

        void CloseRow(XmlElement row, Stopwatch watch, bool ok)
        {
            row.SetAttribute("status", ok ? "success" : "fail");
            row.SetAttribute("timeelapsed", watch.ElapsedMilliseconds.ToString());
        }

        /// <summary>
        /// Adds the error element the report form shows, with a screenshot of the screen at the failure.
        /// Always returns false.
        /// </summary>
        bool Fail(XmlElement row, XmlElement command, PlayedScenario scenario, string message)
        {
            Log("error", message);
            XmlElement error = m_report.CreateElement("error");
            error.SetAttribute("step", command != null ? command.GetAttribute("step") : "0");
            error.SetAttribute("scenario", scenario.m_givenName);
            error.SetAttribute("type", command != null ? TypeOf(command) : "scenario");
            error.SetAttribute("message", message);
            row.AppendChild(error);
            string screenshot = LocalPath(Arg("predefinedscreenshotfilename", "")) + ".png";
            try
            {
                Rectangle bounds = Screen.PrimaryScreen.Bounds;
                using (Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(screenshot));
                    bitmap.Save(screenshot, System.Drawing.Imaging.ImageFormat.Png);
                }
                row.SetAttribute("screenshot", screenshot);
            }
            catch (Exception ex)
            {
                Log("error", "no screenshot: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Tells ScenarioBuilder's Receiver about this step and waits until it plays again (it pauses on every
        /// message and answers "isplaying" with "yes" once it goes on). Plays on when nobody listens.
        /// </summary>
        void CallBack(string message)
        {
            if (Send(message) == null)
            {
                return;
            }
            while (Send("isplaying") == "no")
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// One message per connection, ended by a newline (the Receiver drops the last byte); returns the answer.
        /// </summary>
        string Send(string message)
        {
            try
            {
                using (TcpClient client = new TcpClient(Arg("server", "127.0.0.1"), ParseInt(Arg("port", ""), -1)))
                {
                    NetworkStream stream = client.GetStream();
                    byte[] bytes = Encoding.ASCII.GetBytes(message + "\n");
                    stream.Write(bytes, 0, bytes.Length);
                    return new StreamReader(stream, Encoding.ASCII).ReadToEnd().Trim();
                }
            }
            catch (Exception ex)
            {
                Log("error", "no answer to \"" + message + "\": " + ex.Message);
                return null;
            }
        }

        static int ParseInt(string text, int valueOnError)
        {
            int value;
            return int.TryParse(text, out value) ? value : valueOnError;
        }

        /// <summary>
        /// Written after every step, so a run that is stopped still leaves what it played.
        /// </summary>
        void SaveReport()
        {
            m_report.Save(m_reportFile);
        }

        /// <summary>
        /// loglevel=error keeps only errors.
        /// </summary>
        void Log(string level, string message)
        {
            if (level != "error" && Arg("loglevel", "info").ToLower() == "error")
            {
                return;
            }
            File.AppendAllText(m_logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + level + " " + message + Environment.NewLine);
        }
    }
}
