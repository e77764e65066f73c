// Stand-in for DevExpress (DevExpress.XtraTreeList.Columns), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>What the user may do with a column's cells.</summary>
    public partial class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// A column of a tree list: its header caption, the field its cells show (a property of the bound
    /// record, or the column itself for unbound and virtual data), its width and its place among the
    /// visible columns.
    /// </summary>
    public partial class TreeListColumn
    {
        private bool m_visible;
        private int m_visibleIndex = -1;
        private int m_width = 75;

        public string Name { get; set; } = "";
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public object Tag { get; set; }

        /// <summary>The editor that edits this column's cells; null edits them as text.</summary>
        public RepositoryItem ColumnEdit { get; set; }

        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public FormatInfo Format { get; } = new FormatInfo();

        /// <summary>The tree list that holds the column.</summary>
        internal TreeList TreeList { get; set; }

        /// <summary>The column's index in the tree list's Columns.</summary>
        internal int AbsoluteIndex
        {
            get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); }
        }

        /// <summary>The header text: the caption, or the field name when there is none.</summary>
        internal string HeaderText
        {
            get { return string.IsNullOrEmpty(Caption) ? FieldName : Caption; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible == value)
                {
                    return;
                }
                m_visible = value;
                if (value && m_visibleIndex < 0)
                {
                    m_visibleIndex = TreeList == null ? 0 : TreeList.VisibleColumns.Count;
                }
                else if (!value)
                {
                    m_visibleIndex = -1;
                }
                Changed();
            }
        }

        /// <summary>The position among the visible columns; a negative value hides the column.</summary>
        public int VisibleIndex
        {
            get { return m_visibleIndex; }
            set
            {
                m_visibleIndex = value < 0 ? -1 : value;
                m_visible = value >= 0;
                Changed();
            }
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = value < 1 ? 1 : value; Changed(); }
        }

        private void Changed()
        {
            TreeList?.OnColumnsChanged();
        }

        public override string ToString()
        {
            return HeaderText;
        }
    }

    /// <summary>The columns of a tree list; a string index finds a column by its field name.</summary>
    public partial class TreeListColumnCollection : ReadOnlyCollection<TreeListColumn>
    {
        private readonly TreeList m_treeList;

        internal TreeListColumnCollection(TreeList treeList) : base(new List<TreeListColumn>())
        {
            m_treeList = treeList;
        }

        public TreeListColumn this[string fieldName]
        {
            get
            {
                foreach (TreeListColumn column in Items)
                {
                    if (column.FieldName == fieldName)
                    {
                        return column;
                    }
                }
                return null;
            }
        }

        public void Add(TreeListColumn column)
        {
            column.TreeList = m_treeList;
            Items.Add(column);
            m_treeList.OnColumnsChanged();
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
            {
                Add(column);
            }
        }
    }
}
