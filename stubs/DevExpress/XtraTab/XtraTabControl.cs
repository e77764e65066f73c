// Stand-in for DevExpress (DevExpress.XtraTab), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
    /// <summary>Side of the control where the page headers are.</summary>
    public enum TabHeaderLocation
    {
        Top,
        Bottom,
        Left,
        Right
    }

    /// <summary>Which page headers carry a close button.</summary>
    public enum ClosePageButtonShowMode
    {
        Default,
        InActiveTabPageHeader,
        InAllTabPageHeaders
    }

    /// <summary>Arguments of SelectedPageChanged: the page left and the page now selected.</summary>
    public partial class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    /// <summary>Arguments of a page change about to happen: the page left and the page to be selected.</summary>
    public partial class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page)
        {
        }
    }

    /// <summary>Arguments of CloseButtonClick: the page whose close button was clicked.</summary>
    public partial class ClosePageButtonEventArgs : EventArgs
    {
        public ClosePageButtonEventArgs(XtraTabPage page)
        {
            Page = page;
        }

        public XtraTabPage Page { get; }
    }

    /// <summary>The pages of an XtraTabControl, kept in the TabControl's own page list.</summary>
    public partial class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly XtraTabControl m_owner;

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            m_owner = owner;
        }

        private TabControl.TabPageCollection Pages
        {
            get { return ((TabControl)m_owner).TabPages; }
        }

        public int Count
        {
            get { return Pages.Count; }
        }

        public XtraTabPage this[int index]
        {
            get { return (XtraTabPage)Pages[index]; }
        }

        /// <summary>Adds a new page with the given header text and returns it.</summary>
        public XtraTabPage Add(string text)
        {
            XtraTabPage page = new XtraTabPage();
            page.Text = text;
            Add(page);
            return page;
        }

        public void Add(XtraTabPage page)
        {
            Pages.Add(page);
            m_owner.CheckSelectedPage();
        }

        public void AddRange(XtraTabPage[] pages)
        {
            foreach (XtraTabPage page in pages)
            {
                Add(page);
            }
        }

        public void Remove(XtraTabPage page)
        {
            Pages.Remove(page);
            m_owner.CheckSelectedPage();
        }

        public void Clear()
        {
            Pages.Clear();
            m_owner.CheckSelectedPage();
        }

        public int IndexOf(XtraTabPage page)
        {
            return Pages.IndexOf(page);
        }

        /// <summary>
        /// Moves the page to the given position, counted before the page is taken out; the
        /// selection stays on the page that had it and no page events are raised.
        /// </summary>
        public void Move(int newPosition, XtraTabPage page)
        {
            int oldPosition = IndexOf(page);
            if (oldPosition < 0)
            {
                return;
            }
            if (newPosition > oldPosition)
            {
                newPosition--;
            }
            newPosition = Math.Max(0, Math.Min(newPosition, Count - 1));
            if (newPosition == oldPosition)
            {
                return;
            }
            m_owner.MovePage(page, newPosition);
        }

        public IEnumerator<XtraTabPage> GetEnumerator()
        {
            List<XtraTabPage> pages = new List<XtraTabPage>();
            foreach (TabPage page in Pages)
            {
                pages.Add((XtraTabPage)page);
            }
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Tab control on WinForms' TabControl: the page changed event raised for every change of
    /// the selected page (by the user or by code, with or without a window handle), close buttons
    /// drawn on the page headers, and hit testing of the headers.
    /// </summary>
    public partial class XtraTabControl : TabControl, ISupportInitialize
    {
        private const int CloseGlyphSize = 11;
        private XtraTabPage m_lastPage;
        private bool m_moving;
        private ClosePageButtonShowMode m_closeMode = ClosePageButtonShowMode.Default;

        public event TabPageChangedEventHandler SelectedPageChanged;
        /// <summary>Raised with ClosePageButtonEventArgs when a page's close button is clicked.</summary>
        public event EventHandler CloseButtonClick;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        public new XtraTabPageCollection TabPages { get; }

        public new AppearanceObject Appearance { get; } = new AppearanceObject();

        public PageAppearance AppearancePage { get; } = new PageAppearance();

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public ClosePageButtonShowMode ClosePageButtonShowMode
        {
            get { return m_closeMode; }
            set
            {
                m_closeMode = value;
                // Room for the glyph to the right of the header text.
                Padding = value == ClosePageButtonShowMode.Default ? new Point(6, 3) : new Point(6 + CloseGlyphSize, 3);
                Invalidate();
            }
        }

        public TabHeaderLocation HeaderLocation
        {
            get { return (TabHeaderLocation)Alignment; }
            set { Alignment = (TabAlignment)value; }
        }

        [Browsable(false)]
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set
            {
                if (value == SelectedTabPage)
                {
                    return;
                }
                SelectedTab = value;
                CheckSelectedPage();
            }
        }

        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set
            {
                if (value >= 0 && value < TabPages.Count)
                {
                    SelectedTabPage = TabPages[value];
                }
            }
        }

        /// <summary>The page whose header is at the point (client coordinates), if any.</summary>
        public XtraTabHitInfo CalcHitInfo(Point point)
        {
            XtraTabHitInfo info = new XtraTabHitInfo();
            for (int i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(point))
                {
                    info.Page = TabPages[i];
                    break;
                }
            }
            return info;
        }

        /// <summary>
        /// Called after the selected page changed; raises SelectedPageChanged. Subclasses override
        /// it to act on the change.
        /// </summary>
        protected virtual void OnSelectedPageChanged(object sender, ViewInfoTabPageChangedEventArgs e)
        {
            SelectedPageChanged?.Invoke(this, e);
        }

        /// <summary>Raises the page events when the selected page differs from the last one seen.</summary>
        internal void CheckSelectedPage()
        {
            if (m_moving)
            {
                return;
            }
            XtraTabPage page = SelectedTabPage;
            if (page == m_lastPage)
            {
                return;
            }
            XtraTabPage prev = m_lastPage;
            m_lastPage = page;
            Invalidate();
            OnSelectedPageChanged(this, new ViewInfoTabPageChangedEventArgs(prev, page));
        }

        /// <summary>Takes the page out and puts it back at the position, keeping the selection.</summary>
        internal void MovePage(XtraTabPage page, int position)
        {
            XtraTabPage selected = SelectedTabPage;
            m_moving = true;
            try
            {
                SuspendLayout();
                base.TabPages.Remove(page);
                base.TabPages.Insert(position, page);
                SelectedTab = selected;
                ResumeLayout();
            }
            finally
            {
                m_moving = false;
            }
            Invalidate();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            CheckSelectedPage();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control == m_lastPage)
            {
                BeginInvokeCheck();
            }
        }

        /// <summary>The selection moves after a page is taken out; it is checked once that settled.</summary>
        private void BeginInvokeCheck()
        {
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(CheckSelectedPage));
            }
        }

        private bool HasCloseButton(int index)
        {
            return m_closeMode == ClosePageButtonShowMode.InAllTabPageHeaders
                || (m_closeMode == ClosePageButtonShowMode.InActiveTabPageHeader && index == SelectedIndex);
        }

        private Rectangle CloseGlyphRect(int index)
        {
            Rectangle tab = GetTabRect(index);
            return new Rectangle(tab.Right - CloseGlyphSize - 4, tab.Top + (tab.Height - CloseGlyphSize) / 2, CloseGlyphSize, CloseGlyphSize);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= TabCount)
            {
                return;
            }
            Rectangle bounds = GetTabRect(e.Index);
            bool selected = e.Index == SelectedIndex;
            Color back = selected ? SystemColors.Window : SystemColors.Control;
            if (AppearancePage.Header.Options.UseBackColor && !AppearancePage.Header.BackColor.IsEmpty && AppearancePage.Header.BackColor.A == 255)
            {
                back = AppearancePage.Header.BackColor;
            }
            using (SolidBrush brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, bounds);
            }
            Rectangle textBounds = bounds;
            if (HasCloseButton(e.Index))
            {
                textBounds.Width -= CloseGlyphSize + 4;
                Rectangle glyph = CloseGlyphRect(e.Index);
                using (Pen pen = new Pen(SystemColors.ControlDarkDark, 2))
                {
                    e.Graphics.DrawLine(pen, glyph.Left + 2, glyph.Top + 2, glyph.Right - 2, glyph.Bottom - 2);
                    e.Graphics.DrawLine(pen, glyph.Right - 2, glyph.Top + 2, glyph.Left + 2, glyph.Bottom - 2);
                }
            }
            Font font = selected ? new Font(Font, FontStyle.Bold) : Font;
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, font, textBounds, SystemColors.ControlText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            if (selected)
            {
                font.Dispose();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                for (int i = 0; i < TabCount; i++)
                {
                    if (HasCloseButton(i) && CloseGlyphRect(i).Contains(e.Location))
                    {
                        // The page is selected first so that handlers acting on the selected page
                        // close the one whose button was clicked.
                        XtraTabPage page = TabPages[i];
                        SelectedTabPage = page;
                        CloseButtonClick?.Invoke(this, new ClosePageButtonEventArgs(page));
                        return;
                    }
                }
            }
            base.OnMouseDown(e);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            CheckSelectedPage();
        }
    }
}
