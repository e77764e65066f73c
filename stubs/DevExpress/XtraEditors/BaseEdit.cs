// Stand-in for DevExpress (DevExpress.XtraEditors), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Base of the editors: a control whose value is EditValue, described by a RepositoryItem
    /// (its Properties). Grids and tree lists edit a cell in place with the editor that
    /// the cell's RepositoryItem creates (RepositoryItem.CreateEditor). The editor's Click, Enter,
    /// MouseDown and MouseWheel are raised on its item too, with the editor as sender.
    /// </summary>
    public partial class BaseEdit : UserControl
    {
        private object m_editValue;
        private RepositoryItem m_properties;

        public event EventHandler EditValueChanged;

        /// <summary>The repository item that describes this editor.</summary>
        [Browsable(false)]
        public RepositoryItem Properties
        {
            get
            {
                if (m_properties == null)
                {
                    SetProperties(CreateRepositoryItem());
                }
                return m_properties;
            }
            protected set { SetProperties(value); }
        }

        /// <summary>Binds this editor to the given item (used for in-place editors).</summary>
        public virtual void SetProperties(RepositoryItem item)
        {
            if (m_properties != null)
            {
                m_properties.PropertiesChanged -= Item_PropertiesChanged;
            }
            m_properties = item;
            if (m_properties != null)
            {
                m_properties.PropertiesChanged += Item_PropertiesChanged;
                OnPropertiesChanged();
            }
        }

        /// <summary>The item of a stand-alone editor.</summary>
        protected virtual RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItem();
        }

        private void Item_PropertiesChanged(object sender, EventArgs e)
        {
            OnPropertiesChanged();
        }

        /// <summary>Shows the settings of the item; editors override this to apply their own.</summary>
        protected virtual void OnPropertiesChanged()
        {
            m_properties.Appearance.ApplyTo(this);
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

        /// <summary>
        /// Makes the mouse and key events of an inner control count as this editor's own, so the
        /// handlers of the editor and of its item see them (mouse positions in editor coordinates).
        /// </summary>
        protected void ForwardEvents(Control inner)
        {
            inner.Click += (sender, e) => OnClick(e);
            inner.DoubleClick += (sender, e) => OnDoubleClick(e);
            inner.MouseDown += (sender, e) => OnMouseDown(ToEditor(inner, e));
            inner.MouseUp += (sender, e) => OnMouseUp(ToEditor(inner, e));
            inner.MouseMove += (sender, e) => OnMouseMove(ToEditor(inner, e));
            inner.MouseWheel += (sender, e) => OnMouseWheel(ToEditor(inner, e));
            inner.KeyDown += (sender, e) => OnKeyDown(e);
            inner.KeyUp += (sender, e) => OnKeyUp(e);
            inner.KeyPress += (sender, e) => OnKeyPress(e);
        }

        private static MouseEventArgs ToEditor(Control inner, MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + inner.Left, e.Y + inner.Top, e.Delta);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            m_properties?.RaiseClick(this, e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            m_properties?.RaiseEnter(this, e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_properties?.RaiseMouseDown(this, e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            m_properties?.RaiseMouseWheel(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_properties != null)
            {
                m_properties.PropertiesChanged -= Item_PropertiesChanged;
            }
            base.Dispose(disposing);
        }
    }
}
