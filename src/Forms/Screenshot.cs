using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms
{
    /// <summary>
    /// Captures a screen area into the image file of a step: the screen is frozen and shown full
    /// size, the user drags a rectangle around the image (Esc cancels), and the area is saved as a
    /// bitmap in the project's images folder. The child node's image, size and position members
    /// get the new values.
    /// </summary>
    public partial class Screenshot : Form
    {
        private CommandMembersInChildNode m_childNode;
        /// <summary>
        /// Set for the linked images of a Find Linked Images step: the array the child node was
        /// added to, where each capture adds the next one.
        /// </summary>
        private ArrayOfCommandMembersInChildNode m_array;
        private bool m_linked;
        private bool m_newImage;
        private Bitmap m_screen;
        private Point m_start;
        private Rectangle m_area = Rectangle.Empty;

        /// <summary>
        /// Whether the captured area's position replaces the step's position; always for a new
        /// image.
        /// </summary>
        public bool RequireRecalculateCoordinates { get; set; }

        /// <summary>
        /// newImage: a capture for a new step, saved under a new name; otherwise the step's own
        /// image file (when it has one) is taken again.
        /// </summary>
        public Screenshot(bool newImage, CommandMembersInChildNode childNode)
        {
            m_newImage = newImage;
            m_childNode = childNode;
            InitializeComponent();
        }

        public Screenshot(ArrayOfCommandMembersInChildNode array, CommandMembersInChildNode childNode)
            : this(true, childNode)
        {
            m_array = array;
        }

        /// <summary>
        /// One capture for the child node.
        /// </summary>
        public void DoItNormally()
        {
            timerCapture.Start();
        }

        /// <summary>
        /// A capture per linked image, each into a new element of the array, until Esc; the
        /// element added for the capture that was cancelled is removed again.
        /// </summary>
        public void DoItLinked()
        {
            m_linked = true;
            DoItNormally();
        }

        /// <summary>
        /// Freezes the screen once the windows hidden for the capture are gone.
        /// </summary>
        private void timerCapture_Tick(object sender, EventArgs e)
        {
            timerCapture.Stop();
            FreezeScreen();
            Bounds = Screen.PrimaryScreen.Bounds;
            Show();
            Activate();
        }

        internal void FreezeScreen()
        {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            m_screen = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(m_screen))
            {
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size, CopyPixelOperation.SourceCopy);
            }
        }

        private void Screenshot_Paint(object sender, PaintEventArgs e)
        {
            if (m_screen == null)
            {
                return;
            }
            e.Graphics.DrawImageUnscaled(m_screen, 0, 0);
            e.Graphics.FillRectangle(Brushes.LightYellow, 0, 0, 420, 20);
            e.Graphics.DrawString("Drag a rectangle around the image to capture; Esc cancels.", Font, Brushes.Black, 4, 4);
            if (m_area.Width > 0 && m_area.Height > 0)
            {
                using (Pen pen = new Pen(Color.Red, 1))
                {
                    e.Graphics.DrawRectangle(pen, m_area.X - 1, m_area.Y - 1, m_area.Width + 1, m_area.Height + 1);
                }
            }
        }

        private void Screenshot_MouseDown(object sender, MouseEventArgs e)
        {
            m_start = e.Location;
            m_area = new Rectangle(e.Location, Size.Empty);
        }

        private void Screenshot_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_area = Rectangle.FromLTRB(Math.Min(m_start.X, e.X), Math.Min(m_start.Y, e.Y), Math.Max(m_start.X, e.X), Math.Max(m_start.Y, e.Y));
                Invalidate();
            }
        }

        private void Screenshot_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || m_area.Width < 2 || m_area.Height < 2)
            {
                return;
            }
            Hide();
            if (!SaveArea(m_area))
            {
                Cancel();
                return;
            }
            if (m_linked)
            {
                // The next linked image.
                m_childNode = m_array.AddNew();
                m_area = Rectangle.Empty;
                Bounds = Screen.PrimaryScreen.Bounds;
                Show();
                return;
            }
            Close();
        }

        private void Screenshot_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Cancel();
            }
        }

        private void Cancel()
        {
            if (m_array != null)
            {
                m_array.RemoveChildNode(m_childNode);
            }
            Close();
        }

        /// <summary>
        /// Saves the area in the step's image file and writes the members. False when no file
        /// name was given.
        /// </summary>
        internal bool SaveArea(Rectangle area)
        {
            string file = GetImageFile();
            if (file.Length == 0)
            {
                return false;
            }
            // A project's folders are made on first use, as its components folder is.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            using (Bitmap image = m_screen.Clone(area, PixelFormat.Format24bppRgb))
            {
                image.Save(file, ImageFormat.Bmp);
            }
            SetMember("image", file);
            SetMember("xsize", area.Width.ToString());
            SetMember("ysize", area.Height.ToString());
            if (m_newImage || RequireRecalculateCoordinates)
            {
                SetMember("xpos", area.X.ToString());
                SetMember("ypos", area.Y.ToString());
            }
            return true;
        }

        /// <summary>
        /// The step's own file when it is taken again; otherwise a new name in the images folder,
        /// made by the image naming preference or asked from the user ("" when cancelled).
        /// </summary>
        private string GetImageFile()
        {
            CommandMember image = m_childNode.GetIfExists("image", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE);
            string current = image != null ? image.GetValue() : "";
            if (!m_newImage && current.Length > 0 && !current.Contains("%"))
            {
                return Path.IsPathRooted(current) ? current : Path.Combine(ProjectManager.sManager.GetImagesFolder(), current);
            }
            string name = SBEManager.GenerateNextImageName();
            if (name.Length > 0)
            {
                return Path.Combine(ProjectManager.sManager.GetImagesFolder(), name + ".bmp");
            }
            SaveFile dialog = new SaveFile();
            dialog.loadFiles();
            dialog.ShowDialog();
            return dialog.isApply ? Path.Combine(dialog.directory, dialog.textSelectedFile) : "";
        }

        private void SetMember(string name, string value)
        {
            CommandMember member = m_childNode.GetIfExists(name, CommandMemberIsFrom.ATTRIBUTEINCHILDNODE);
            if (member != null)
            {
                member.SetValue(value, true);
            }
        }

        /// <summary>
        /// Brings back the main window hidden for the capture, unless a paused run or the recorder
        /// keeps it minimized, and shows the new values.
        /// </summary>
        private void Screenshot_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_screen != null)
            {
                m_screen.Dispose();
            }
            if (!Singleton.s_singleton.GetPlayer().IsPaused() && Singleton.s_singleton.GetMainForm().m_scenariolayoutview != ScenarioLayoutView.Recorder)
            {
                Singleton.s_singleton.GetMainForm().RestoreWindowState();
            }
            Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();
            if (Singleton.s_singleton.PopupPropertyGrid != null)
            {
                Singleton.s_singleton.PopupPropertyGrid.RedrawGridNow();
            }
        }
    }
}
