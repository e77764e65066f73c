/*
 * Lets the user reorder the tabs of an XtraTabControl by dragging their headers. A mouse-down on a
 * header records that page and the press point. Moving with the left button beyond the system drag
 * size starts a drag whose data is the control itself. Each drag-over on a different header moves
 * the recorded page next to it and raises PageOrderChanged. The handlers share the page and
 * dragStart fields, so every drag relies on the mouse-down before it.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraTab;
using System.Drawing;
using DevExpress.XtraTab.ViewInfo;
namespace ScenarioBuilder.UI
{
    public class TabControlReorderer
    {
        XtraTabControl tabControl;
        XtraTabPage page;
        public event EventHandler PageOrderChanged;
        public TabControlReorderer(XtraTabControl tabControl)
        {
            this.tabControl = tabControl;
            // Drop must be allowed, or DragOver never fires.
            if (!this.tabControl.AllowDrop)
            {
                this.tabControl.AllowDrop = true;
            }
            this.tabControl.DragOver += new DragEventHandler(tabControl_DragOver);
            this.tabControl.MouseDown += new MouseEventHandler(tabControl_MouseDown);
            this.tabControl.MouseMove += new MouseEventHandler(tabControl_MouseMove);
        }
        void tabControl_DragOver(object sender, DragEventArgs e)
        {
            XtraTabControl tc = sender as XtraTabControl;
            if (tc == null)
            {
                return;
            }
            // DragEventArgs carries screen coordinates, so they are converted before hit-testing.
            Point p = tc.PointToClient(new Point(e.X, e.Y));
            XtraTabHitInfo info = tc.CalcHitInfo(p);
            // Only a page drag started on this control carries the control as its data.
            if (info.Page != null && e.Data.GetData(tc.GetType()) == tc)
            {
                if (info.Page != page)
                {
                    // A header to the left of the dragged page gives its own index as the target,
                    // and a header to the right gives one past it. For example, with the dragged
                    // page at index 1, hovering index 3 calls Move(4, page), and hovering index 0
                    // calls Move(0, page).
                    if (tc.TabPages.IndexOf(info.Page) < tc.TabPages.IndexOf(page))
                    {
                        tc.TabPages.Move(tc.TabPages.IndexOf(info.Page),
                           page);
                    }
                    else
                    {
                        tc.TabPages.Move(tc.TabPages.IndexOf(info.Page) + 1,
                           page);
                    }
                    if (PageOrderChanged != null)
                    {
                        // Raised with null event args after every move, so one drag can raise it
                        // several times.
                        PageOrderChanged(this, null);
                    }
                }
                // Move is reported only for this control's page drag over a tab header; anything
                // else shows None.
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        Point dragStart = Point.Empty;
        private void tabControl_MouseDown(object sender, MouseEventArgs e)
        {
            XtraTabControl tc = sender as XtraTabControl;
            // Mouse events give client coordinates, which CalcHitInfo takes directly.
            dragStart = new Point(e.X, e.Y);
            XtraTabHitInfo info = tc.CalcHitInfo(dragStart);
            page = info.Page;
            if (info.Page == null)
            {
                // Clear the record if the mouse is not on a page header.
                dragStart = Point.Empty;
            }
        }
        void tabControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && dragStart != Point.Empty)
            {
                // The drag starts only once the pointer leaves the system drag rectangle around
                // the press point, so ordinary clicks on a tab do not start one.
                if (Math.Abs(e.X - dragStart.X) > SystemInformation.DragSize.Width
                   || Math.Abs(e.Y - dragStart.Y) > SystemInformation.DragSize.Height)
                {
                    // The control itself is the drag data, which is what the DragOver check
                    // compares against. The page being moved comes from the page field.
                    tabControl.DoDragDrop(sender, DragDropEffects.Move);
                }
            }
        }
    }
}
