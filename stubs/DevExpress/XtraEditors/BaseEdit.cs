// Stand-in for DevExpress (DevExpress.XtraEditors), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Base of the editors: a control whose value is EditValue, described by a RepositoryItem
    /// (its Properties). Grids and tree lists edit a cell in place with the editor that
    /// the cell's RepositoryItem creates (RepositoryItem.CreateEditor).
    /// </summary>
    public partial class BaseEdit : UserControl
    {
        private object m_editValue;
        private RepositoryItem m_properties;

        public event EventHandler EditValueChanged;

        public BaseEdit()
        {
        }

        /// <summary>The repository item that describes this editor.</summary>
        [Browsable(false)]
        public RepositoryItem Properties
        {
            get { return m_properties ?? (m_properties = CreateRepositoryItem()); }
            protected set { m_properties = value; }
        }

        /// <summary>Binds this editor to the given item (used for in-place editors).</summary>
        public virtual void SetProperties(RepositoryItem item)
        {
            m_properties = item;
        }

        /// <summary>The item of a stand-alone editor.</summary>
        protected virtual RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItem();
        }

        /// <summary>The edited value.</summary>
        [Browsable(false)]
        public virtual object EditValue
        {
            get { return m_editValue; }
            set
            {
                if (Equals(m_editValue, value))
                {
                    return;
                }
                m_editValue = value;
                OnEditValueChanged();
            }
        }

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
