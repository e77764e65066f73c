// Stand-in for DevExpress (DevExpress.XtraNavBar), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.XtraNavBar
{
    /// <summary>Arguments of a link click: the link clicked.</summary>
    public partial class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link)
        {
            Link = link;
        }

        public NavBarItemLink Link { get; }
    }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    /// <summary>An item of a nav bar; groups show it through links.</summary>
    public partial class NavBarItem : Component
    {
        public NavBarItem(string caption)
        {
            Caption = caption;
        }

        /// <summary>Raised when one of the item's links is clicked.</summary>
        public event NavBarLinkEventHandler LinkClicked;

        public string Caption { get; set; } = "";

        public string Hint { get; set; } = "";

        public object Tag { get; set; }

        internal void RaiseLinkClicked(NavBarItemLink link)
        {
            LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link));
        }
    }

    /// <summary>An item shown in a group.</summary>
    public partial class NavBarItemLink
    {
        internal NavBarItemLink(NavBarItem item, NavBarGroup group)
        {
            Item = item;
            Group = group;
        }

        public NavBarItem Item { get; }

        public NavBarGroup Group { get; }

        public string Caption
        {
            get { return Item.Caption; }
        }
    }

    /// <summary>The links of a group.</summary>
    public partial class NavBarItemLinkCollection : List<NavBarItemLink>
    {
        private readonly NavBarGroup m_group;

        internal NavBarItemLinkCollection(NavBarGroup group)
        {
            m_group = group;
        }

        /// <summary>Shows the item in the group; returns its new link.</summary>
        public NavBarItemLink Add(NavBarItem item)
        {
            NavBarItemLink link = new NavBarItemLink(item, m_group);
            base.Add(link);
            m_group.Changed();
            return link;
        }

        public new void Clear()
        {
            base.Clear();
            m_group.Changed();
        }
    }

    /// <summary>A collapsible group of item links.</summary>
    public partial class NavBarGroup : Component
    {
        private bool m_expanded = true;
        internal NavBarControl m_navBar;

        public NavBarGroup()
        {
            ItemLinks = new NavBarItemLinkCollection(this);
        }

        public NavBarGroup(string caption) : this()
        {
            Caption = caption;
        }

        public string Caption { get; set; } = "";

        public bool Expanded
        {
            get { return m_expanded; }
            set
            {
                m_expanded = value;
                Changed();
            }
        }

        public NavBarItemLinkCollection ItemLinks { get; }

        internal void Changed()
        {
            if (m_navBar != null)
            {
                m_navBar.LayoutChanged();
            }
        }
    }

    /// <summary>The groups of a nav bar, in display order.</summary>
    public partial class NavGroupCollection : List<NavBarGroup>
    {
        private readonly NavBarControl m_navBar;

        internal NavGroupCollection(NavBarControl navBar)
        {
            m_navBar = navBar;
        }

        public new void Add(NavBarGroup group)
        {
            base.Add(group);
            group.m_navBar = m_navBar;
            m_navBar.LayoutChanged();
        }

        public new void AddRange(IEnumerable<NavBarGroup> groups)
        {
            foreach (NavBarGroup group in groups)
            {
                Add(group);
            }
        }

        public new void Clear()
        {
            base.Clear();
            m_navBar.LayoutChanged();
        }
    }

    /// <summary>The items of a nav bar.</summary>
    public partial class NavItemCollection : List<NavBarItem>
    {
    }
}
