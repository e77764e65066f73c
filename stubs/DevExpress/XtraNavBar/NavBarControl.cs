// Stand-in for DevExpress (DevExpress.XtraNavBar), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar
{
    /// <summary>What lies under a point of a nav bar.</summary>
    public partial class NavBarHitInfo
    {
        public NavBarGroup Group { get; internal set; }

        public NavBarItemLink Link { get; internal set; }

        public bool InGroupCaption { get; internal set; }
    }

    /// <summary>
    /// Accordion of groups: each group header toggles its group open or shut, the open groups list
    /// their item links. A click on a link raises LinkClicked (the control's and the item's); a
    /// drag from a link starts drag and drop with the NavBarItemLink as data.
    /// </summary>
    public partial class NavBarControl : ScrollableControl, ISupportInitialize
    {
        private const int GroupHeight = 24;
        private const int LinkHeight = 20;
        private NavBarItemLink m_hotLink;
        private NavBarItemLink m_pressedLink;
        private Point m_pressPoint;

        public event NavBarLinkEventHandler LinkClicked;

        public NavBarControl()
        {
            Groups = new NavGroupCollection(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = SystemColors.Window;
            AutoScroll = true;
        }

        public NavGroupCollection Groups { get; }

        public NavItemCollection Items { get; } = new NavItemCollection();

        /// <summary>Group headers and links with their rectangles, in display (unscrolled) coordinates.</summary>
        private IEnumerable<KeyValuePair<object, Rectangle>> Parts()
        {
            int y = 0;
            int width = ClientSize.Width;
            foreach (NavBarGroup group in Groups)
            {
                yield return new KeyValuePair<object, Rectangle>(group, new Rectangle(0, y, width, GroupHeight));
                y += GroupHeight;
                if (!group.Expanded)
                {
                    continue;
                }
                foreach (NavBarItemLink link in group.ItemLinks)
                {
                    yield return new KeyValuePair<object, Rectangle>(link, new Rectangle(0, y, width, LinkHeight));
                    y += LinkHeight;
                }
            }
        }

        internal void LayoutChanged()
        {
            int height = 0;
            foreach (KeyValuePair<object, Rectangle> part in Parts())
            {
                height = part.Value.Bottom;
            }
            AutoScrollMinSize = new Size(0, height);
            Invalidate();
        }

        public NavBarHitInfo CalcHitInfo(Point point)
        {
            NavBarHitInfo info = new NavBarHitInfo();
            Point p = new Point(point.X, point.Y - AutoScrollPosition.Y);
            foreach (KeyValuePair<object, Rectangle> part in Parts())
            {
                if (!part.Value.Contains(p))
                {
                    continue;
                }
                info.Link = part.Key as NavBarItemLink;
                info.Group = info.Link != null ? info.Link.Group : (NavBarGroup)part.Key;
                info.InGroupCaption = info.Link == null;
                break;
            }
            return info;
        }

        /// <summary>
        /// Paints group headers and links with fixed system colors, arrow glyphs and a bold or
        /// underlined font, ignoring any skin, look-and-feel or view setting, unlike DevExpress,
        /// which draws them through the control's paint style.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.TranslateTransform(0, AutoScrollPosition.Y);
            foreach (KeyValuePair<object, Rectangle> part in Parts())
            {
                Rectangle r = part.Value;
                NavBarGroup group = part.Key as NavBarGroup;
                if (group != null)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Control, r);
                    e.Graphics.DrawLine(SystemPens.ControlDark, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
                    string glyph = group.Expanded ? "\u25BC" : "\u25B6";
                    TextRenderer.DrawText(e.Graphics, glyph, Font, new Rectangle(r.Left + 2, r.Top, 16, r.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter);
                    using (Font bold = new Font(Font, FontStyle.Bold))
                    {
                        TextRenderer.DrawText(e.Graphics, group.Caption, bold, new Rectangle(r.Left + 20, r.Top, r.Width - 20, r.Height), SystemColors.ControlText,
                            TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                    }
                    continue;
                }
                NavBarItemLink link = (NavBarItemLink)part.Key;
                int x = r.Left + 32;
                Color color = link == m_hotLink ? SystemColors.HotTrack : SystemColors.ControlText;
                using (Font font = link == m_hotLink ? new Font(Font, FontStyle.Underline) : (Font)Font.Clone())
                {
                    TextRenderer.DrawText(e.Graphics, link.Caption, font, new Rectangle(x, r.Top, r.Width - x, r.Height), color,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutChanged();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            NavBarHitInfo info = CalcHitInfo(e.Location);
            m_pressedLink = e.Button == MouseButtons.Left ? info.Link : null;
            m_pressPoint = e.Location;
            if (e.Button == MouseButtons.Left && info.InGroupCaption)
            {
                info.Group.Expanded = !info.Group.Expanded;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            NavBarItemLink hot = CalcHitInfo(e.Location).Link;
            if (hot != m_hotLink)
            {
                m_hotLink = hot;
                Cursor = hot != null ? Cursors.Hand : Cursors.Default;
                Invalidate();
            }
            if (m_pressedLink != null && e.Button == MouseButtons.Left
                && (Math.Abs(e.X - m_pressPoint.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - m_pressPoint.Y) > SystemInformation.DragSize.Height))
            {
                NavBarItemLink link = m_pressedLink;
                m_pressedLink = null;
                DoDragDrop(link, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            NavBarItemLink link = m_pressedLink;
            m_pressedLink = null;
            if (link != null && CalcHitInfo(e.Location).Link == link)
            {
                link.Item.RaiseLinkClicked(link);
                LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link));
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_hotLink = null;
            Cursor = Cursors.Default;
            Invalidate();
        }

        /// <summary>
        /// BeginInit does nothing in this stub, so every group or link change made before EndInit
        /// still recomputes the scroll size and repaints at once, unlike DevExpress, which holds
        /// layout updates back until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
            LayoutChanged();
        }
    }
}
