// Stand-in for DevExpress (DevExpress.XtraEditors.Repository), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Describes an editor: grids and tree lists hold these and create the editor control of a cell
    /// from it with CreateEditor when the cell is edited. The events are raised by the editors the
    /// item describes, with the editor as sender.
    /// </summary>
    public partial class RepositoryItem : Component, ISupportInitialize
    {
        private int m_initCount;
        private bool m_readOnly;

        public event EventHandler Click;
        public event EventHandler Enter;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseWheel;

        /// <summary>Raised when a setting changes, so the editors of this item show it.</summary>
        internal event EventHandler PropertiesChanged;

        public RepositoryItem()
        {
            Appearance.Changed += (sender, e) => OnPropertiesChanged();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public string Name { get; set; }

        /// <summary>Whether the editors only show the value.</summary>
        public bool ReadOnly
        {
            get { return m_readOnly; }
            set { m_readOnly = value; OnPropertiesChanged(); }
        }

        /// <summary>Creates the editor control that edits a value with this item's settings.</summary>
        public virtual BaseEdit CreateEditor()
        {
            return ConnectEditor(new BaseEdit());
        }

        /// <summary>Binds an editor this item created to the item, as an in-place (borderless) editor.</summary>
        protected BaseEdit ConnectEditor(BaseEdit editor)
        {
            editor.SetProperties(this);
            editor.BorderStyle = BorderStyle.None;
            return editor;
        }

        /// <summary>The text a cell shows for a value when no editor is open.</summary>
        public virtual string GetDisplayText(object editValue)
        {
            return editValue == null ? "" : editValue.ToString();
        }

        /// <summary>Draws a value in a cell the way this item's editor shows it.</summary>
        internal virtual void PaintValue(Graphics g, Rectangle bounds, object editValue, Font font, Color foreColor)
        {
            TextRenderer.DrawText(g, GetDisplayText(editValue), font, bounds, foreColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        internal void RaiseClick(BaseEdit editor, EventArgs e)
        {
            Click?.Invoke(editor, e);
        }

        internal void RaiseEnter(BaseEdit editor, EventArgs e)
        {
            Enter?.Invoke(editor, e);
        }

        internal void RaiseMouseDown(BaseEdit editor, MouseEventArgs e)
        {
            MouseDown?.Invoke(editor, e);
        }

        internal void RaiseMouseWheel(BaseEdit editor, MouseEventArgs e)
        {
            MouseWheel?.Invoke(editor, e);
        }

        /// <summary>Tells the editors of this item that a setting changed (held back during BeginInit/EndInit).</summary>
        protected void OnPropertiesChanged()
        {
            if (m_initCount == 0)
            {
                PropertiesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual void BeginInit()
        {
            m_initCount++;
        }

        public virtual void EndInit()
        {
            if (m_initCount > 0)
            {
                m_initCount--;
            }
            OnPropertiesChanged();
        }
    }

    /// <summary>The repository items of a grid or tree list.</summary>
    public partial class RepositoryItemCollection : List<RepositoryItem>
    {
        public RepositoryItem this[string name]
        {
            get { return Find(item => item.Name == name); }
        }

        /// <summary>Creates, adds and returns the item of the named editor ("ComboBoxEdit" or "ButtonEdit").</summary>
        public RepositoryItem Add(string editorName)
        {
            RepositoryItem item = CreateItem(editorName);
            Add(item);
            return item;
        }

        private static RepositoryItem CreateItem(string editorName)
        {
            switch (editorName)
            {
                case "ComboBoxEdit":
                    return new RepositoryItemComboBox();
                case "ButtonEdit":
                    return new RepositoryItemButtonEdit();
                default:
                    throw new ArgumentException("Unknown editor: " + editorName, nameof(editorName));
            }
        }
    }
}
