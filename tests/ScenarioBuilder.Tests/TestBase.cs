using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid.Rows;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Forms;
using ScenarioBuilder.UI;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Tests
{
    /// <summary>
    /// The state each test starts from: the install folder is the test output (where the build puts
    /// the program's data and the stand-ins), a new projects folder holds the projects P (selected)
    /// and Q with the settings seeds, and what an earlier run left in the user's folders (dock
    /// layouts, recent files, window bounds) is gone. OpenWindow constructs the main window as
    /// Program.Main does behind the licence check; its message boxes are closed and remembered.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        protected static readonly string Install = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

        protected readonly string ProjectFolder = Path.Combine(Path.GetTempPath(), "sbtest" + Guid.NewGuid().ToString("N"));
        protected mainForm m_form;

        /// <summary>
        /// "title: text" of each message box, in the order they were shown.
        /// </summary>
        protected readonly List<string> m_messages = new List<string>();

        protected IEnumerable<string> Titles
        {
            get { return m_messages.Select(m => m.Substring(0, m.IndexOf(": "))); }
        }

        readonly string m_ini = File.ReadAllText(Install + "ScenarioBuilder.ini");
        readonly List<Process> m_processes = new List<Process>();
        readonly List<System.Windows.Forms.Timer> m_timers = new List<System.Windows.Forms.Timer>();
        System.Windows.Forms.Timer m_messageBoxes;
        bool m_timedOut;

        protected TestBase()
        {
            FileManager.s_initialCurrentPath = Install;
            foreach (string project in new[] { "P", "Q" })
            {
                foreach (string folder in new[] { "scenarios", "images", "variables", "components" })
                {
                    Directory.CreateDirectory(Path.Combine(ProjectFolder, project, folder));
                }
            }
            File.WriteAllText(Path.Combine(ProjectFolder, "projectconfig.xml"), "<projects>" + Project("P", true) + Project("Q", false) + "</projects>");
            // The settings seeds, which the program copies from its install folder on first use.
            foreach (string seed in new[] { "preferences.xml", "recorderhotkey.xml" })
            {
                File.Copy(Path.Combine(Install, "Resources", "Configuration", seed), Path.Combine(ProjectFolder, seed));
            }
            FileManager.SetProjectFolder(ProjectFolder);
            foreach (string file in new[] { "ApplicationLayout.xml", "MinimalLayout.xml", "RecentFiles.txt" })
            {
                File.Delete(CommonData.configFolder + file);
            }
            // The window bounds the program stores start from their defaults.
            foreach (SettingsProperty setting in Properties.Settings.Default.Properties)
            {
                Properties.Settings.Default[setting.Name] = TypeDescriptor.GetConverter(setting.PropertyType).ConvertFromInvariantString((string)setting.DefaultValue);
            }
            DoUndoList.Current = new DoUndoList("test");
        }

        static string Project(string name, bool selected)
        {
            return "<project name=\"" + name + "\" selected=\"" + (selected ? "1" : "0") + "\" csvfolder=\"variables\" bmpfolder=\"images\" scenariofolder=\"scenarios\" componentfolder=\"components\" documentfolder=\"documents\"/>";
        }

        protected void OpenWindow()
        {
            m_form = new mainForm();
            m_form.Show();
            m_messageBoxes = new System.Windows.Forms.Timer { Interval = 100 };
            m_messageBoxes.Tick += (sender, e) => AnswerMessageBoxes();
            m_messageBoxes.Start();
            // A dialog nobody answers would hang the run: after a minute every window but the
            // main one is closed, and the test fails.
            System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer { Interval = 60000 };
            m_timers.Add(watchdog);
            watchdog.Tick += (sender, e) =>
            {
                watchdog.Stop();
                m_timedOut = true;
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != m_form && f.Visible).ToList())
                {
                    form.Close();
                }
            };
            watchdog.Start();
            Pump();
        }

        void AnswerMessageBoxes()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
            {
                m_messages.Add(box.Text + ": " + Field<string>(box, "msgbox_text"));
                box.Close();
            }
        }

        public virtual void Dispose()
        {
            foreach (System.Windows.Forms.Timer timer in m_timers)
            {
                timer.Dispose();
            }
            if (m_form != null)
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != m_form && f.Visible).ToList())
                {
                    form.Close();
                }
                if (!m_form.IsDisposed)
                {
                    foreach (ScenarioTabPage page in m_form.scenarioTabControl.TabPages.OfType<ScenarioTabPage>())
                    {
                        page.IsSaved = true;
                    }
                    m_form.timerAwPlayer.Enabled = false;
                    m_form.Close();
                }
                m_messageBoxes.Dispose();
                Singleton.s_singleton.SetMainForm(null);
            }
            foreach (Process process in m_processes.Where(p => !p.HasExited))
            {
                process.Kill();
            }
            File.WriteAllText(Install + "ScenarioBuilder.ini", m_ini);
            Singleton.s_singleton.m_bSaveForSend = false;
            // The desktop's opener, started on one of the test's files, finishes before they go.
            PumpUntil(() => !Directory.GetDirectories("/proc").Any(IsOpener));
            Directory.Delete(ProjectFolder, true);
            Xunit.Assert.False(m_timedOut, "A window was left open for a minute.");
        }

        /// <summary>
        /// Whether the process folder in /proc is xdg-open's, by its command line.
        /// </summary>
        static bool IsOpener(string process)
        {
            try
            {
                return File.ReadAllText(Path.Combine(process, "cmdline")).Contains("xdg-open");
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Lets the windows handle their messages and timers for a moment.
        /// </summary>
        protected static void Pump(int times = 10)
        {
            for (int i = 0; i < times; i++)
            {
                Application.DoEvents();
                Thread.Sleep(30);
            }
        }

        /// <summary>
        /// Pumps until the condition holds (at most about 20 seconds).
        /// </summary>
        protected static void PumpUntil(Func<bool> condition)
        {
            for (int i = 0; i < 700 && !condition(); i++)
            {
                Pump(1);
            }
        }

        /// <summary>
        /// Runs the answer on the form of type T once it shows, from a timer, so a modal dialog can
        /// be answered while its caller waits.
        /// </summary>
        protected void WhenShown<T>(Action<T> answer, Func<T, bool> which = null) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            m_timers.Add(timer);
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (form != null)
                {
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Picks the file or folder in the next file or folder dialog that shows, and presses its
        /// OK button.
        /// </summary>
        protected void PickInDialog(string path)
        {
            WhenShown<Form>(form =>
            {
                object dialog = Field<object>(form, "owner");
                if (dialog is FolderBrowserDialog)
                {
                    ((FolderBrowserDialog)dialog).SelectedPath = path;
                    Field<Button>(dialog, "okButton").PerformClick();
                }
                else
                {
                    Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
                    Field<Button>(dialog, "openSaveButton").PerformClick();
                }
            }, form => form.GetType().Name == "DialogForm");
        }

        /// <summary>
        /// A field of the object, public or not, declared by its class or a base class.
        /// </summary>
        protected static T Field<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(target);
                }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        protected static object Invoke(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// Clicks the main window's menu item or tool button, once the window has caught up (its
        /// timer enables the items) as it has before a user clicks.
        /// </summary>
        protected void Click(string item)
        {
            Pump();
            Field<ToolStripItem>(m_form, item).PerformClick();
            Pump();
        }

        /// <summary>
        /// Calls the main window's event handler as its control would.
        /// </summary>
        protected void Raise(string handler, object sender = null)
        {
            Invoke(m_form, handler, sender, EventArgs.Empty);
            Pump();
        }

        /// <summary>
        /// A command as its template defines it (with its fixed children, as an if's then and else).
        /// </summary>
        protected static BelmetoCommand Template(string type)
        {
            return CommandFactory.LoadCommand(Path.Combine(Install, "resources", "actions", "definitions", "base_" + type + ".xml"));
        }

        protected static BelmetoCommand Command(string type, string member, string value)
        {
            BelmetoCommand command = CommandFactory.CreateCommand(type);
            command.GetAttributeMember(member).SetValue(value, false);
            return command;
        }

        protected static void Append(BelmetoCommand parent, BelmetoCommand child)
        {
            ((CommandContainer)parent).AddChildAtPosition(child, parent.Count);
        }

        /// <summary>
        /// Focuses the property grid row at the path of captions (child rows after a '/').
        /// </summary>
        protected void FocusRow(string path)
        {
            BaseRow row = null;
            PumpUntil(() => (row = FindRow(path)) != null);
            m_form.propertyGridControl1.FocusedRow = row;
        }

        /// <summary>
        /// The row once the grid shows the focused step (it is redrawn from a timer); each caption
        /// is looked for below the row of the one before.
        /// </summary>
        BaseRow FindRow(string path)
        {
            BaseRow row = null;
            IEnumerable<BaseRow> rows = m_form.propertyGridControl1.Rows;
            foreach (string caption in path.Split('/'))
            {
                row = Below(rows).FirstOrDefault(r => r.Properties.Caption == caption);
                if (row == null)
                {
                    return null;
                }
                rows = row.ChildRows;
            }
            return row;
        }

        static IEnumerable<BaseRow> Below(IEnumerable<BaseRow> rows)
        {
            return rows.SelectMany(r => new[] { r }.Concat(Below(r.ChildRows)));
        }

        /// <summary>
        /// A small one-coloured image in the working project's images folder.
        /// </summary>
        protected static string Image(string name, Color color)
        {
            string file = Path.Combine(ProjectManager.sManager.GetImagesFolder(), name);
            using (Bitmap bitmap = new Bitmap(30, 20))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                }
                bitmap.Save(file, ImageFormat.Bmp);
            }
            return file;
        }

        /// <summary>
        /// A saved scenario of project P with a reference time, naming a parameter file and an
        /// image of P.
        /// </summary>
        protected string ScenarioWithFiles(string name)
        {
            string csv = Path.Combine(ProjectFolder, "P", "variables", "users.csv");
            File.WriteAllText(csv, "user,password\n");
            ScenarioCommandContainer scenario = CommandFactory.CreateScenario();
            scenario.GetAttributeMember("csvfilename").SetValue(csv, false);
            scenario.GetAttributeMember("referencetime").SetValue("1.5", false);
            BelmetoCommand find = CommandFactory.CreateCommand("findbitmap");
            find.GetCommandMembersInChildNodeIfExists("bitmap").Get("image").SetValue(Image("logo.bmp", Color.Red), false);
            scenario.Add(find);
            string file = Path.Combine(ProjectFolder, "P", "scenarios", name + ".xml");
            scenario.Save(file);
            return file;
        }

        /// <summary>
        /// Starts the Base server stand-in (alserver.exe from the test output) on a free port of
        /// this machine, serving the folder; returns its address. It is stopped after the test.
        /// </summary>
        protected string StartBase(string folder)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Process server = Process.Start(new ProcessStartInfo("mono", "\"" + Install + "alserver.exe\" \"" + folder + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            m_processes.Add(server);
            server.StandardOutput.ReadLine();
            return "http://127.0.0.1:" + port;
        }
    }
}
