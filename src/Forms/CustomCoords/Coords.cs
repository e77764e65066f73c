/*
 * Lets the user pick a point on the primary screen and passes it on through CoordinateEventSet.
 * Once the form is shown, a 50 ms timer feeds the cursor position into NewMouseCoords. The first
 * tick hides the form and captures the screen, then shows the form full screen with that capture
 * as its background. Each later tick repaints the capture with a coordinate label beside the
 * cursor. A mouse release stores the cursor position, Escape stores (-1, -1), and either one
 * closes the form, whose FormClosed handler raises the event with the stored point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace ScenarioBuilder.Forms.CustomCoords
{
    public class Coords : Form
    {
        /// <summary>
        /// Node whose "xpos" and "ypos" members receive the picked point; set only by the
        /// constructor that takes it.
        /// </summary>
        private ScenarioBuilder.DataTypes.CommandMembersInChildNode m_commandMembersInCoordsChildNode;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Last polled cursor position in screen pixels, -1 until the first NewMouseCoords call;
        /// used for the label text and its placement.
        /// </summary>
        private int m_xmousecord = -1;
        private int m_ymousecord = -1;
        /// <summary>
        /// Primary screen size, read once on the first NewMouseCoords call; getBoxParams compares
        /// against it to keep the label on screen.
        /// </summary>
        private int m_screenwidth = -1;
        private int m_screenheight = -1;
        private Font m_font = new System.Drawing.Font("Arial", (float)8);

        /// <summary>
        /// Point reported on close: the cursor position at mouse release, or (-1, -1) after Escape
        /// or if the form closes before any release.
        /// </summary>
        public int x = -1;
        public int y = -1;
        #region eventhandler

        public delegate void CoordinateEventHandler(object sender, ScenarioBuilder.DataTypes.CoordinateHandlerArgs args);

        /// <summary>
        /// Backing delegate kept as a field so FormClosed can invoke it directly.
        /// </summary>
        private CoordinateEventHandler m_coordinateEventSet;
        public event CoordinateEventHandler CoordinateEventSet
        {
            add { m_coordinateEventSet = (CoordinateEventHandler)Delegate.Combine(m_coordinateEventSet, value); }
            remove { m_coordinateEventSet = (CoordinateEventHandler)Delegate.Remove(m_coordinateEventSet, value); }
        }

        #endregion

        /// <summary>
        /// m_fullscreenbmp is the BackgroundImage and gets the label drawn on it each tick;
        /// m_copyOffullscreenbmp is an untouched clone used to wipe the previous label.
        /// </summary>
        private System.Drawing.Bitmap m_fullscreenbmp = null;
        private System.Drawing.Bitmap m_copyOffullscreenbmp = null;

        #region

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // timer1 is created with components as its container, so it is disposed here too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Coords
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(160, 160);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Coords";
            this.Opacity = 0.1;
            this.ShowInTaskbar = false;
            this.Text = "Coords";
            this.TopMost = true;
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Coords_MouseUp);
            this.Shown += new System.EventHandler(this.Coords_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Coords_FormClosed);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Coords_MouseDown);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        public Coords(ScenarioBuilder.DataTypes.CommandMembersInChildNode commandMembersInCoordsChildNode)
        {
            m_commandMembersInCoordsChildNode = commandMembersInCoordsChildNode;
            this.InitializeComponent();
            // Only this constructor links the form to a node; the parameterless one reports the
            // point only to outside subscribers.
            CoordinateEventSet += SetCoordinatesOfNode;
        }

        /// <summary>
        /// Writes the picked point into the node's xpos and ypos; the cancel marker leaves them.
        /// </summary>
        private void SetCoordinatesOfNode(object sender, ScenarioBuilder.DataTypes.CoordinateHandlerArgs args)
        {
            // (-1, -1) is what Escape leaves in x and y, so a cancelled pick leaves the node
            // unchanged.
            if (args.Point.X == -1 && args.Point.Y == -1)
            {
                return;
            }
            m_commandMembersInCoordsChildNode.Get("xpos").SetValue(args.Point.X.ToString(), true);
            m_commandMembersInCoordsChildNode.Get("ypos").SetValue(args.Point.Y.ToString(), true);
            ScenarioBuilder.Utils.Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();
        }

        private bool _started = false;
        private bool _Stopped = false;

        public Coords()
        {
            this.InitializeComponent();
        }

        public void NewMouseCoords(int x, int y)
        {
            // A tick that arrives after mouse release must not move the stored position.
            if (_Stopped) return;
            m_xmousecord = x;
            m_ymousecord = y;

            // Escape handling is hooked here, so it only works after the first timer tick.
            if (!_started)
            {
                this.KeyDown += new KeyEventHandler(Coords_KeyDown);
                m_screenwidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                m_screenheight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                _started = !_started;
            }

            // The capture is taken once; later ticks reuse the same snapshot.
            if (m_fullscreenbmp == null)
            {
                TakeFullScreenScreenshot();
                RecBackground();
            }
        }

        private void Coords_MouseDown(object sender, MouseEventArgs e)
        {
            bool bCtrl = ((int)ModifierKeys & (int)Keys.Control) == (int)Keys.Control;
        }

        private void Coords_MouseUp(object sender, MouseEventArgs e)
        {
            _Stopped = true;

            // Screen coordinates, the same space as the label and the capture, which covers the
            // primary screen from (0, 0).
            this.x = Control.MousePosition.X;
            this.y = Control.MousePosition.Y;

            this.Close();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The first tick also runs the capture and a RecBackground inside NewMouseCoords, so
            // RecBackground runs twice then.
            NewMouseCoords(Control.MousePosition.X, Control.MousePosition.Y);
            RecBackground();
        }

        private void Coords_Shown(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.Cross;
            timer1.Enabled = true;
        }

        /// <summary>
        /// Puts the label 24 px right of and below the cursor, or flips it left or up near the
        /// edge. With spacer 12, screen width 1920 and text 80 px wide: at x 1900, 1900+80+12 =
        /// 1992 ≥ 1920, so x = 1900-80-6 = 1814; at x 100, x = 100+24 = 124.
        /// </summary>
        void getBoxParams(Graphics gfx, String text, out int x, out int y, out int width, out int height)
        {
            int spacer = 12;

            SizeF textSize = gfx.MeasureString(text, m_font);
            width = Convert.ToInt32(textSize.Width);
            height = Convert.ToInt32(textSize.Height);

            if (m_xmousecord + width + spacer >= m_screenwidth)
            {
                //draw to left
                x = m_xmousecord - width - spacer / 2;
            }
            else
            {
                //draw to right
                x = m_xmousecord + spacer * 2;
            }
            if (m_ymousecord + height + spacer >= m_screenheight)
            {
                //draw above
                y = m_ymousecord - height - spacer / 2;
            }
            else
            {
                //draw below
                y = m_ymousecord + spacer * 2;
            }
        }



        public void RecBackground()
        {
            if (m_fullscreenbmp != null)
            {
                // Redrawing the clean copy first erases the previous tick's label.
                Graphics gfx = Graphics.FromImage(m_fullscreenbmp);
                gfx.DrawImage(m_copyOffullscreenbmp, 0, 0);
                int x, y;
                int width, height;

                String text = String.Format("x = {0}, y = {1}", m_xmousecord, m_ymousecord);
                getBoxParams(gfx, text, out x, out y, out width, out height);

                using (SolidBrush back = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(254, 254, 230)))
                {
                    // Box starts 3 px up and left of the text origin and is 3 px larger than the
                    // measured text; fill and border share it.
                    gfx.FillRectangle(back, new Rectangle(x - 3, y - 3, width + 3, height + 3));
                }
                gfx.DrawRectangle(Pens.Red, new Rectangle(x - 3, y - 3, width + 3, height + 3));
                gfx.DrawString(text, m_font, Brushes.Red, new PointF(x, y - 1));
                gfx.Dispose();
            }
            else
            {
                // Before the capture exists, the small translucent form just follows the cursor.
                this.Location = new System.Drawing.Point(m_xmousecord, m_ymousecord);
            }
            // Drawing into the bitmap does not repaint the form by itself.
            this.Invalidate();
        }

        private void TakeFullScreenScreenshot()
        {
            if (!_started) return;
            // Hiding the form, pumping messages and waiting 100 ms lets the window leave the
            // screen so the capture does not include it.
            MakeItDisappear();

            Application.DoEvents();
            System.Threading.Thread.Sleep(100);

            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            Bitmap screenBitmap = new Bitmap(bounds.Right - bounds.Left, bounds.Bottom - bounds.Top,
                                           System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics bmpGraph = Graphics.FromImage(screenBitmap);

            Size copySize = new Size(bounds.Right - bounds.Left, bounds.Bottom - bounds.Top);

            bmpGraph.CopyFromScreen(0, 0, 0, 0, copySize, CopyPixelOperation.SourceCopy);

            this.Location = new System.Drawing.Point(0, 0);
            // The form becomes an opaque full-screen image at (0, 0), so cursor positions match
            // bitmap pixels.
            this.Opacity = 1;
            this.Size = new System.Drawing.Size(bounds.Right - bounds.Left, bounds.Bottom - bounds.Top);
            m_fullscreenbmp = screenBitmap;
            // Cloned before any label is drawn, giving RecBackground a clean source.
            m_copyOffullscreenbmp = screenBitmap.Clone() as Bitmap;
            this.BackgroundImage = m_fullscreenbmp;

            MakeItAppear();
            this.Location = new System.Drawing.Point(0, 0);
        }

        private void MakeItDisappear()
        {
            this.Visible = false;
        }

        private void MakeItAppear()
        {
            this.Visible = true;
        }


        private void Coords_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so only a plain Escape cancels.
            if (e.KeyData == Keys.Escape)
            {
                this.x = -1;
                this.y = -1;
                this.Close();
            }
        }

        private void Coords_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Visible = false;
            // The form is hidden before the event is raised with x and y as set by MouseUp or
            // Escape.
            DataTypes.CoordinateHandlerArgs args = new ScenarioBuilder.DataTypes.CoordinateHandlerArgs(new System.Drawing.Point(this.x, this.y));
            m_coordinateEventSet(this, args);
        }

    }
}
