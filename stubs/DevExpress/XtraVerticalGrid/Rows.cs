// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Rows), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>Settings of a row: caption, bound field, read-only flag and in-place editor.</summary>
    public partial class RowProperties
    {
        public string Caption { get; set; } = "";

        public string FieldName { get; internal set; } = "";

        public bool ReadOnly { get; set; }

        /// <summary>The editor of the row's value; null takes the grid's default for the value type.</summary>
        public RepositoryItem RowEdit { get; set; }
    }

    /// <summary>
    /// A row of a property grid: a property of the selected object (or of a property's value, for
    /// child rows), shown as caption and value.
    /// </summary>
    public partial class BaseRow
    {
        private bool m_expanded;
        private int m_height = -1;
        internal VGridRows m_owner;
        internal PropertyDescriptor m_descriptor;
        internal string m_key;

        public BaseRow()
        {
            ChildRows = new VGridRows(this);
        }

        public RowProperties Properties { get; } = new RowProperties();

        public VGridRows ChildRows { get; }

        /// <summary>The row that holds this one, or null for a top row.</summary>
        public BaseRow ParentRow
        {
            get { return m_owner != null ? m_owner.m_parentRow : null; }
        }

        /// <summary>The position of the row among its parent's rows (or the grid's top rows).</summary>
        public int Index
        {
            get { return m_owner != null ? m_owner.IndexOf(this) : -1; }
        }

        public bool Expanded
        {
            get { return m_expanded; }
            set
            {
                m_expanded = value;
                Grid?.LayoutChanged();
            }
        }

        /// <summary>Height in pixels; a negative value takes the grid's default.</summary>
        public int Height
        {
            get { return m_height; }
            set
            {
                m_height = value;
                Grid?.LayoutChanged();
            }
        }

        internal PropertyGridControl Grid
        {
            get { return m_owner != null ? m_owner.Grid : null; }
        }

        internal int Level
        {
            get { return ParentRow != null ? ParentRow.Level + 1 : 0; }
        }
    }

    /// <summary>A row that groups the rows of one category.</summary>
    public partial class CategoryRow : BaseRow
    {
    }

    /// <summary>The rows of a grid, or the child rows of a row.</summary>
    public partial class VGridRows : IEnumerable<BaseRow>
    {
        private readonly List<BaseRow> m_rows = new List<BaseRow>();
        internal readonly BaseRow m_parentRow;
        internal PropertyGridControl m_grid;

        internal VGridRows(BaseRow parentRow)
        {
            m_parentRow = parentRow;
        }

        internal VGridRows(PropertyGridControl grid)
        {
            m_grid = grid;
        }

        internal PropertyGridControl Grid
        {
            get { return m_grid ?? (m_parentRow != null ? m_parentRow.Grid : null); }
        }

        public int Count
        {
            get { return m_rows.Count; }
        }

        public BaseRow this[int index]
        {
            get { return m_rows[index]; }
        }

        public void Add(BaseRow row)
        {
            row.m_owner = this;
            m_rows.Add(row);
            Grid?.LayoutChanged();
        }

        public int IndexOf(BaseRow row)
        {
            return m_rows.IndexOf(row);
        }

        /// <summary>Removes all rows; clearing the grid's rows also closes its editor.</summary>
        public void Clear()
        {
            PropertyGridControl grid = Grid;
            if (grid != null && m_grid != null)
            {
                grid.CloseEditor(false);
            }
            foreach (BaseRow row in m_rows)
            {
                row.m_owner = null;
            }
            m_rows.Clear();
            grid?.LayoutChanged();
        }

        public IEnumerator<BaseRow> GetEnumerator()
        {
            return m_rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
