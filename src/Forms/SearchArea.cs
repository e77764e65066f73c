/*
 * Shows a small borderless, topmost, semi-transparent form that follows the mouse and lets the
 * user drag out a screen rectangle, whose corners are then written into the command members. A 50
 * ms timer, started once the form is shown, feeds the cursor position to NewMouseCoords. A
 * non-Shift mouse-down fixes an anchor and starting size, after which ticks grow the form from
 * that anchor. Mouse-up writes the corner values and closes the form, and closing either restores
 * the main window or redraws the popup property grid, depending on the layout view.
 */
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ScenarioBuilder.Forms
{
    public partial class SearchArea : Form
    {
        /// <summary>
        /// Read for optional dx/dy and written with the rectangle corners on mouse-up; set only by
        /// the first constructor.
        /// </summary>
        private CommandMembersInChildNode m_commandMembersInSearchAreaChildNode;
        /// <summary>
        /// True after a non-Shift mouse-down; switches NewMouseCoords from following the cursor to
        /// resizing.
        /// </summary>
        private bool _Resizing;
        /// <summary>
        /// Set on mouse-up so that timer ticks arriving before the close change nothing.
        /// </summary>
        private bool _Stopped;
        /// <summary>
        /// Keeps the main form from being minimized again on every tick.
        /// </summary>
        private bool _MainFormMinimized;
        /// <summary>
        /// Screen point of the mouse-down: client coordinates plus the form location.
        /// </summary>
        private Point _Offset;
        private Size _InitialSize;

        [DllImport("user32.dll")]
        public static extern IntPtr LoadCursorFromFile(String filename);

        public SearchArea(CommandMembersInChildNode commandMembersInSearchAreaChildNode)
        {
            m_commandMembersInSearchAreaChildNode = commandMembersInSearchAreaChildNode;
            InitializeComponent();
            Icon = ScenarioBuilder.Properties.Resources.Builder7;
            InitializeCoords();
        }

        public SearchArea()
        {
            InitializeComponent();
            Icon = ScenarioBuilder.Properties.Resources.Builder7;
            InitializeCoords();
        }

        private void InitializeCoords()
        {
            // Cursor is built from the embedded resource bytes.
            this.Cursor = new Cursor(new MemoryStream(ScenarioBuilder.Properties.Resources.picker));
        }

        /// <summary>
        /// Example of following: cursor at (300,200) without Shift gives Location (292,192),
        /// keeping the cursor 8 px inside the top-left corner; holding Shift uses 48 instead.
        /// </summary>
        public void NewMouseCoords(int x, int y)
        {
            if (_Stopped)
            {
                return;
            }
            int dx = 8;
            int dy = 8;
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                dx = 48;
                dy = 48;
            }
            // Outside the Recorder view, the main form is minimized so it does not cover the area
            // being picked.
            if (!_MainFormMinimized && Singleton.s_singleton.GetMainForm().m_scenariolayoutview != ScenarioLayoutView.Recorder)
            {
                Singleton.s_singleton.GetMainForm().Minimize();
                _MainFormMinimized = true;
            }
            if (_Resizing)
            {
                // Example: anchor (300,200), initial 16x16, cursor (400,260) gives 116x76, with
                // the top-left pinned near the anchor; results under 8 in either direction keep
                // the previous size.
                int newwidth = x - _Offset.X;
                int newheight = y - _Offset.Y;
                int rawwidth = _InitialSize.Width + newwidth;
                int rawheight = _InitialSize.Height + newheight;
                if (rawwidth >= 8 && rawheight >= 8)
                {
                    Size = new Size(rawwidth, rawheight);
                    Location = new Point(_Offset.X - dx, _Offset.Y - dy);
                }
            }
            else
            {
                Location = new Point(x - dx, y - dy);
            }
            this.Invalidate();   
        }

 
        private void SearchArea_MouseDown(object sender, MouseEventArgs e)
        {
            // A Shift-held press starts no resize.
            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                return;
            }
            _Resizing = true;
            _Offset = new Point(e.X + Location.X, e.Y + Location.Y);
            _InitialSize = new Size(this.Width, this.Height);
        }

        public void SearchArea_MouseUp(object sender, MouseEventArgs e)
        {
            // A release without a started resize is ignored.
            if (!_Resizing)
            {
                return;
            }
            _Stopped = true;
            Point p = Location;
            Size s = Size;
            int dx = 0;
            int dy = 0;
            // dx and dy are optional; a missing or unparsable value leaves 0. Example: Location
            // (292,192), size 116x76, dx 10, dy 0 gives start (282,192) and end (398,268).
            if (m_commandMembersInSearchAreaChildNode.GetIfExists("dx", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE) != null)
            {
                int.TryParse(m_commandMembersInSearchAreaChildNode.Get("dx").GetValue(), out dx);
            }
            if (m_commandMembersInSearchAreaChildNode.GetIfExists("dy", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE) != null)
            {
                int.TryParse(m_commandMembersInSearchAreaChildNode.Get("dy").GetValue(), out dy);
            }

            int xstart = p.X - dx;
            int ystart = p.Y - dy;
            m_commandMembersInSearchAreaChildNode.Get("xstart").SetValue(xstart.ToString(), true);
            m_commandMembersInSearchAreaChildNode.Get("ystart").SetValue(ystart.ToString(), true);

            int xend = p.X + s.Width - dx;
            int yend = p.Y + s.Height - dy;

            m_commandMembersInSearchAreaChildNode.Get("xend").SetValue(xend.ToString(), true);
            m_commandMembersInSearchAreaChildNode.Get("yend").SetValue(yend.ToString(), true);
            Close();
        }

        private void SearchArea_Load(object sender, EventArgs e)
        {
            Size = new Size(16, 16);
        }

        private void SearchArea_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Point a = new Point(0, 0);
            Point b, c, d;
            Size s = Size;
            // Draws a 1 px black outline on the innermost pixels, so the last index is size minus
            // one.
            b = new Point(s.Width - 1, 0);
            c = new Point(this.Width - 1, Size.Height - 1);
            d = new Point(0, Size.Height - 1);
            g.DrawLine(Pens.Black, a, b);
            g.DrawLine(Pens.Black, b, c);
            g.DrawLine(Pens.Black, c, d);
            g.DrawLine(Pens.Black, d, a);
        }

        private void SearchArea_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Outside Recorder the main form was minimized while picking, so it is restored here.
            if (Singleton.s_singleton.GetMainForm().m_scenariolayoutview != ScenarioLayoutView.Recorder)
            {
                Singleton.s_singleton.GetMainForm().RestoreWindowState();
                return;
            }
            if (Singleton.s_singleton.PopupPropertyGrid != null)
            {
                Singleton.s_singleton.PopupPropertyGrid.RedrawGridNow();
            }      
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            NewMouseCoords(MousePosition.X, MousePosition.Y);
        }

        private void SearchArea_Shown(object sender, EventArgs e)
        {
            // Tracking begins only after the form is visible.
            timer1.Enabled = true;
        }
    }
}
