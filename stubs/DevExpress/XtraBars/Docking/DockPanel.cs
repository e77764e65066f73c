// Stand-in for DevExpress (DevExpress.XtraBars.Docking), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    /// <summary>Side of the form (or of the parent container) a dock panel sits on.</summary>
    public enum DockingStyle
    {
        Top,
        Bottom,
        Left,
        Right,
        Fill
    }

    /// <summary>Whether a dock panel is shown.</summary>
    public enum DockVisibility
    {
        Visible,
        Hidden
    }

    /// <summary>The client area of a dock panel; the panel's controls go in here.</summary>
    public partial class ControlContainer : Panel
    {
    }

    /// <summary>
    /// A dock panel: a captioned panel with a close button, docked to a side of its form with a
    /// splitter to resize it. A dock panel that holds other dock panels is a container: it lays them
    /// out one after another with splitters between, or, when Tabbed, shows one at a time with a
    /// tab strip at its bottom.
    /// </summary>
    public partial class DockPanel : Panel
    {
        private const int CaptionHeight = 20;
        private const int TabStripHeight = 22;
        private DockingStyle m_dock = DockingStyle.Left;
        private DockVisibility m_visibility = DockVisibility.Visible;
        private bool m_tabbed;
        private DockPanel m_activeChild;
        private readonly List<DockPanel> m_children = new List<DockPanel>();
        private Size m_dockSize;
        internal Splitter m_splitter;
        internal DockManager m_manager;

        public DockPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Padding = new Padding(0, CaptionHeight, 0, 0);
        }

        public Guid ID { get; set; } = Guid.NewGuid();

        /// <summary>The side the panel docks to.</summary>
        public new DockingStyle Dock
        {
            get { return m_dock; }
            set
            {
                m_dock = value;
                Arrange();
            }
        }

        /// <summary>Whether the child panels show as tabs (only one at a time) or side by side.</summary>
        public bool Tabbed
        {
            get { return m_tabbed; }
            set
            {
                m_tabbed = value;
                Arrange();
            }
        }

        /// <summary>The child panel in front of a tabbed container.</summary>
        public DockPanel ActiveChild
        {
            get { return m_activeChild; }
            set
            {
                m_activeChild = value;
                Arrange();
            }
        }

        public DockVisibility Visibility
        {
            get { return m_visibility; }
            set
            {
                m_visibility = value;
                Arrange();
            }
        }

        /// <summary>The size the panel has when docked to a side (kept while it fills its container).</summary>
        internal Size DockedSize
        {
            get { return m_dockSize.IsEmpty ? Size : m_dockSize; }
            set
            {
                m_dockSize = value;
                Size = value;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (base.Dock != DockStyle.Fill)
            {
                m_dockSize = Size;
            }
        }

        /// <summary>The container panel this one sits in, or null for a panel docked to the form.</summary>
        public DockPanel ParentPanel
        {
            get { return Parent as DockPanel; }
        }

        internal IList<DockPanel> ChildPanels
        {
            get { return m_children; }
        }

        internal bool IsContainer
        {
            get { return m_children.Count > 0; }
        }

        /// <summary>Shown: set visible, and for a container, at least one child shown.</summary>
        internal bool IsShown
        {
            get { return m_visibility == DockVisibility.Visible && (!IsContainer || m_children.Exists(c => c.IsShown)); }
        }

        public new void Show()
        {
            Visibility = DockVisibility.Visible;
        }

        public new void Hide()
        {
            Visibility = DockVisibility.Hidden;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            DockPanel child = e.Control as DockPanel;
            if (child != null && !m_children.Contains(child))
            {
                m_children.Add(child);
                Padding = m_tabbed ? new Padding(0, 0, 0, TabStripHeight) : Padding.Empty;
                Arrange();
            }
            else if (e.Control is ControlContainer)
            {
                e.Control.Dock = DockStyle.Fill;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
            if (ParentPanel != null)
            {
                ParentPanel.Invalidate();
            }
        }

        /// <summary>Lays out the whole dock tree this panel belongs to.</summary>
        private void Arrange()
        {
            DockPanel root = this;
            while (root.ParentPanel != null)
            {
                root = root.ParentPanel;
            }
            if (root.m_manager != null)
            {
                root.m_manager.Arrange();
            }
            else
            {
                root.ArrangeChildren();
            }
        }

        /// <summary>Lays out the child panels of a container, then theirs.</summary>
        internal void ArrangeChildren()
        {
            if (!IsContainer)
            {
                Padding = new Padding(0, CaptionHeight, 0, 0);
                return;
            }
            if (m_tabbed)
            {
                Padding = new Padding(0, 0, 0, TabStripHeight);
                DockPanel front = VisibleActiveChild;
                foreach (DockPanel child in m_children)
                {
                    child.SetDock(DockStyle.Fill, child == front);
                    child.HideSplitter();
                    child.ArrangeChildren();
                }
                Invalidate();
            }
            else
            {
                Padding = Padding.Empty;
                bool vertical = m_dock != DockingStyle.Top && m_dock != DockingStyle.Bottom;
                ArrangeDocked(this, m_children, vertical ? DockStyle.Top : DockStyle.Left);
            }
        }

        /// <summary>
        /// Docks the panels one after another in the host, each but the last shown one on the given
        /// side with a splitter after it, the last one filling the rest (side None: each panel on its
        /// own side). Puts them in front of the host's other controls in that order.
        /// </summary>
        internal static void ArrangeDocked(Control host, IList<DockPanel> panels, DockStyle side)
        {
            DockPanel last = null;
            foreach (DockPanel panel in panels)
            {
                if (panel.IsShown && (side != DockStyle.None || panel.m_dock == DockingStyle.Fill))
                {
                    last = panel;
                }
            }
            List<Control> order = new List<Control>();
            foreach (Control control in host.Controls)
            {
                if (control.Dock == DockStyle.Fill && !(control is DockPanel) && !(control is Splitter))
                {
                    order.Add(control);
                }
            }
            for (int i = panels.Count - 1; i >= 0; i--)
            {
                DockPanel panel = panels[i];
                if (panel.Parent != host)
                {
                    host.Controls.Add(panel);
                }
                DockStyle style = side == DockStyle.None ? ToDockStyle(panel.m_dock) : side;
                if (panel == last)
                {
                    style = DockStyle.Fill;
                }
                panel.SetDock(style, panel.IsShown);
                if (style == DockStyle.Fill)
                {
                    panel.HideSplitter();
                    order.Insert(0, panel);
                }
                else
                {
                    panel.ShowSplitter(host, style);
                    order.Add(panel.m_splitter);
                    order.Add(panel);
                }
                panel.ArrangeChildren();
            }
            for (int i = order.Count - 1; i >= 0; i--)
            {
                host.Controls.SetChildIndex(order[i], 0);
            }
        }

        private static DockStyle ToDockStyle(DockingStyle style)
        {
            switch (style)
            {
                case DockingStyle.Top: return DockStyle.Top;
                case DockingStyle.Bottom: return DockStyle.Bottom;
                case DockingStyle.Right: return DockStyle.Right;
                case DockingStyle.Fill: return DockStyle.Fill;
                default: return DockStyle.Left;
            }
        }

        private void SetDock(DockStyle style, bool visible)
        {
            if (style != DockStyle.Fill && base.Dock == DockStyle.Fill && !m_dockSize.IsEmpty)
            {
                Size = m_dockSize;
            }
            base.Dock = style;
            base.Visible = visible;
        }

        private void ShowSplitter(Control host, DockStyle style)
        {
            if (m_splitter == null)
            {
                m_splitter = new Splitter();
                m_splitter.Size = new Size(4, 4);
                m_splitter.MinSize = CaptionHeight;
            }
            if (m_splitter.Parent != host)
            {
                host.Controls.Add(m_splitter);
            }
            m_splitter.Dock = style;
            m_splitter.Visible = base.Visible;
        }

        private void HideSplitter()
        {
            if (m_splitter != null)
            {
                m_splitter.Visible = false;
            }
        }

        /// <summary>The child in front of a tabbed container: the active one, or the first shown.</summary>
        private DockPanel VisibleActiveChild
        {
            get
            {
                if (m_activeChild != null && m_children.Contains(m_activeChild) && m_activeChild.IsShown)
                {
                    return m_activeChild;
                }
                return m_children.Find(c => c.IsShown);
            }
        }

        private Rectangle CaptionRect
        {
            get { return new Rectangle(0, 0, Width, CaptionHeight); }
        }

        private Rectangle CloseGlyphRect
        {
            get { return new Rectangle(Width - CaptionHeight + 3, 4, CaptionHeight - 8, CaptionHeight - 8); }
        }

        /// <summary>Header rectangles of the shown children of a tabbed container, in order.</summary>
        private List<KeyValuePair<DockPanel, Rectangle>> TabRects(Graphics g)
        {
            List<KeyValuePair<DockPanel, Rectangle>> rects = new List<KeyValuePair<DockPanel, Rectangle>>();
            int x = 2;
            foreach (DockPanel child in m_children)
            {
                if (!child.IsShown)
                {
                    continue;
                }
                int width = TextRenderer.MeasureText(g, child.Text, Font).Width + 12;
                rects.Add(new KeyValuePair<DockPanel, Rectangle>(child, new Rectangle(x, Height - TabStripHeight, width, TabStripHeight - 2)));
                x += width;
            }
            return rects;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!IsContainer)
            {
                Rectangle caption = CaptionRect;
                using (Brush brush = new SolidBrush(ContainsFocus ? SystemColors.ActiveCaption : SystemColors.InactiveCaption))
                {
                    e.Graphics.FillRectangle(brush, caption);
                }
                Rectangle text = new Rectangle(4, 0, Width - CaptionHeight - 4, CaptionHeight);
                TextRenderer.DrawText(e.Graphics, Text, Font, text, ContainsFocus ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                Rectangle glyph = CloseGlyphRect;
                using (Pen pen = new Pen(SystemColors.ControlText, 2))
                {
                    e.Graphics.DrawLine(pen, glyph.Left, glyph.Top, glyph.Right, glyph.Bottom);
                    e.Graphics.DrawLine(pen, glyph.Right, glyph.Top, glyph.Left, glyph.Bottom);
                }
            }
            else if (m_tabbed)
            {
                DockPanel front = VisibleActiveChild;
                foreach (KeyValuePair<DockPanel, Rectangle> tab in TabRects(e.Graphics))
                {
                    e.Graphics.FillRectangle(tab.Key == front ? SystemBrushes.Window : SystemBrushes.Control, tab.Value);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, tab.Value);
                    TextRenderer.DrawText(e.Graphics, tab.Key.Text, Font, tab.Value, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (!IsContainer && CloseGlyphRect.Contains(e.Location))
            {
                Visibility = DockVisibility.Hidden;
            }
            else if (m_tabbed)
            {
                using (Graphics g = CreateGraphics())
                {
                    foreach (KeyValuePair<DockPanel, Rectangle> tab in TabRects(g))
                    {
                        if (tab.Value.Contains(e.Location))
                        {
                            ActiveChild = tab.Key;
                            break;
                        }
                    }
                }
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Invalidate(CaptionRect);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Invalidate(CaptionRect);
        }
    }
}
