/*
 * Lets the user pick a point on screen by clicking, then writes that point into the "xpos" and
 * "ypos" members of a command node. The form is borderless, topmost, black, at 0.1 opacity and
 * shows a cross cursor. When shown, it passes the bitmap filename to the native findbitmap routine
 * and then starts a 50 ms timer. Each tick calls NewMouseCoords, which minimizes the main form
 * outside Recorder view and stretches this form over the primary screen. Mouse-up stores the
 * cursor position, redraws the property grid and closes the form; closing then restores the main
 * window, or redraws the popup grid in Recorder view.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms
{
    public class BitmapCoords : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// Native bitmap search routine
        /// </summary>
        /// <param name="inp"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        [DllImport("scenariobuilder.dll", EntryPoint = "findbitmap", CharSet = CharSet.Unicode)]
        // C# version of Win32 Find Bitmap Routine... calls native MFC Code (haha)
        public static extern void findbitmap(string inp, StringBuilder x, StringBuilder y);

        /// <summary>
        /// Target node whose "xpos" and "ypos" members receive the clicked screen position in
        /// Coords_MouseUp.
        /// </summary>
        private CommandMembersInChildNode m_commandMembersInCoordsChildNode = null;
        private String m_bitmapfilename = null;
        /// <summary>
        /// Set on the first timer tick once the form has been stretched over the screen, so
        /// resizing happens only once.
        /// </summary>
        private bool _started = false;
        /// <summary>
        /// Set by mouse-up; from then on NewMouseCoords returns at once, even if more timer ticks
        /// arrive before the form is gone.
        /// </summary>
        private bool _Stopped = false;
        /// <summary>
        /// Ensures the main form is minimized at most once per picker session.
        /// </summary>
        private bool _MainFormMinimized = false;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            // BitmapCoords
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(160, 160);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BitmapCoords";
            this.Opacity = 0.1;
            this.ShowInTaskbar = false;
            this.Text = "BitmapCoords";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Coords_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Coords_MouseUp);
            this.Shown += new System.EventHandler(this.Coords_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Coords_MouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Coords_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Constructed
        /// </summary>
        public BitmapCoords(CommandMembersInChildNode commandMembersInCoordsChildNode, String bitmapfilename)
        {
            m_commandMembersInCoordsChildNode = commandMembersInCoordsChildNode;
            m_bitmapfilename = bitmapfilename;

            InitializeComponent();
            Icon = Properties.Resources.Builder7 ;
        }

        private void MakeItDisappear()
        {
            Visible = false;
        }
        private void MakeItAppear()
        {
            Visible = true;
        }

        /// <summary>
        /// Take Full Screenshot ... yet mess around and find just coords of bitmap in question ...
        /// </summary>
        /// <returns></returns>
        private void TakeFullScreenScreenshot ()
        {
            // Make us disappear
            MakeItDisappear();

            // Leaves 100 ms between hiding this form and capturing the screen, so the capture is
            // taken after the form has been hidden.
            System.Threading.Thread.Sleep(100);

            // Take Full Screenshot
            Rectangle scrsize = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            Bitmap screenshot = new Bitmap(
                scrsize.Right - scrsize.Left,
                scrsize.Bottom - scrsize.Top,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            Graphics screenGraphics = Graphics.FromImage(screenshot);
            Size size = new Size(scrsize.Right - scrsize.Left, scrsize.Bottom - scrsize.Top);
            // Copies from the screen origin to the bitmap origin, so only the primary screen's
            // area is captured.
            screenGraphics.CopyFromScreen(0, 0, 0, 0, size, CopyPixelOperation.SourceCopy);

            // now browse through the entire screen for a location match
            Bitmap smallbitmap = new Bitmap(m_bitmapfilename);
            int smallbitmapx = 0; int smallbitmapy = 0;
            // A match's position comes back through the ref arguments; with no match both stay 0.
            FindBitmapInBitmap(smallbitmap, screenshot, ref smallbitmapx, ref smallbitmapy);

            MakeItAppear();
        }

        /// <summary>
        /// Find smallBitmap in bigBitmap and return smallBitmap x/y in bigBitmap if found ...
        /// </summary>
        /// <param name="smallBitmap"></param>
        /// <param name="bigBitmap"></param>
        /// <param name="xfound"></param>
        /// <param name="yfound"></param>
        /// <returns></returns>
        public bool FindBitmapInBitmap(Bitmap smallBitmap, Bitmap bigBitmap, ref int xfound, ref int yfound)
        {
            // Candidate origins run while X is below the width difference: with a 1920-pixel
            // screen and a 100-pixel bitmap, X goes 0 to 1819. If the small bitmap is as wide or
            // wider than the big one, the loop never runs and the method returns false.
            for (int bigBitmapX = 0; bigBitmapX < bigBitmap.Size.Width - smallBitmap.Size.Width; bigBitmapX++)
            {
                for (int bigBitmapY = 0; bigBitmapY < bigBitmap.Size.Height - smallBitmap.Size.Height; bigBitmapY++)
                {
                    bool notMatching = false;

                    for (int smallBitmap_X = 0; smallBitmap_X < smallBitmap.Width; smallBitmap_X++)
                    {
                        for (int smallBitmap_Y = 0; smallBitmap_Y < smallBitmap.Height; smallBitmap_Y++)
                        {
                            // Pixels must be exactly equal Color values; the first differing pixel
                            // drops this candidate origin and skips the rest of its comparison.
                            if (smallBitmap.GetPixel(smallBitmap_X, smallBitmap_Y) != bigBitmap.GetPixel(bigBitmapX + smallBitmap_X, bigBitmapY + smallBitmap_Y))
                            {
                                notMatching = true;
                                break;
                            }
                        }
                        if (notMatching == true)
                            break;
                    }
                    // Because X is the outer loop, the first hit is the leftmost matching column
                    // and, within it, the topmost row.
                    if (notMatching == false)
                    {
                        xfound = bigBitmapX;
                        yfound = bigBitmapY;
                        return true;
                    }
                }
            }
            // On failure xfound and yfound keep whatever the caller passed in.
            return false;
        }

        /// <summary>
        /// Coords
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        // only update the coordinates of screen when we are told ...
        public void NewMouseCoords(int x, int y)
        {
            // Ignores ticks once a click has been taken.
            if (_Stopped) return;

            if (!_MainFormMinimized)
            {
                // In Recorder view the main form stays as it is, and Coords_FormClosing likewise
                // skips restoring it.
                if (Singleton.s_singleton.GetMainForm().m_scenariolayoutview != ScenarioLayoutView.Recorder)
                {
                    Singleton.s_singleton.GetMainForm().Minimize();
                    _MainFormMinimized = true;
                }
            }

            if (!_started)
            {
                // make this slightly larger sp they cannot use screen corner for other things...
                Rectangle scrsize = System.Windows.Forms.Screen.PrimaryScreen.Bounds;

                // this is painneful -- but mouseenter and mouseexit hadf lots of flicker so we do it this way
                this.Location = new System.Drawing.Point(0, 0);
                // Covering the whole primary screen makes the mouse-up land on this form wherever
                // the user clicks.
                this.Size = new System.Drawing.Size(scrsize.Right - scrsize.Left, scrsize.Bottom - scrsize.Top);
                _started = true;
            }
        }

        private void Coords_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void Coords_MouseUp(object sender, MouseEventArgs e)
        {
            _Stopped = true;

            // Finally Place Coords into drop down...
            int x , y;
            // MousePosition is in screen coordinates, so the stored values are absolute screen
            // positions.
            System.Drawing.Point pt = System.Windows.Forms.Control.MousePosition;
            x = pt.X;
            y = System.Windows.Forms.Control.MousePosition.Y;

            m_commandMembersInCoordsChildNode.Get("xpos").SetValue(x.ToString(), true);
            m_commandMembersInCoordsChildNode.Get("ypos").SetValue(y.ToString(), true);

            // renew grids valuse as we just restored the editor and they would not have it...
            Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();

            // Done
            Close();
        }

        private void Coords_Load(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Cross;
        }

        // Strobe this forever
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Runs every 50 ms once Coords_Shown enables the timer; the position passed in is not
            // stored by NewMouseCoords.
            NewMouseCoords(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
        }

        private void Coords_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Singleton.s_singleton.GetMainForm().m_scenariolayoutview != ScenarioLayoutView.Recorder)
            {
                // Undoes the minimize done in NewMouseCoords, using the same Recorder-view check.
                Singleton.s_singleton.GetMainForm().RestoreWindowState();
            }
            else
            {
                // The popup grid may not exist, hence the null check before redrawing.
                if(Singleton.s_singleton.PopupPropertyGrid != null)
                {
                    Singleton.s_singleton.PopupPropertyGrid.RedrawGridNow();
                }
            }
        }

        private void Coords_Shown(object sender, EventArgs e)
        {
            // describe to find bitmap the filename ot find
            StringBuilder x = new StringBuilder(4096);
            StringBuilder y = new StringBuilder(4096);
            // Both output buffers are given a capacity of 4096 characters for the native routine
            // to fill.
            findbitmap(m_bitmapfilename, x, y);

            // The timer starts only after the native call returns, so stretching the form waits
            // until then.
            timer1.Enabled = true;
        }
    }
}
