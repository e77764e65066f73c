// Stand-in for DevExpress (DevExpress.XtraEditors.Controls), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>Border styles of editors, labels and buttons.</summary>
    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple,
        Style3D,
        Office2003
    }

    /// <summary>The predefined looks of an editor button; Glyph shows the button's Image.</summary>
    public enum ButtonPredefines
    {
        Glyph = 0,
        Ellipsis = 1,
        Combo = 2,
        Delete = 4,
        Close = 8,
        Plus = 16,
        Up = 32,
        OK = 64
    }

    /// <summary>Check box looks.</summary>
    public enum CheckStyles
    {
        Default,
        Standard
    }

    /// <summary>How a picture is fitted into a picture editor.</summary>
    public enum PictureSizeMode
    {
        Clip
    }

    /// <summary>When a combo box opens its list.</summary>
    public enum ShowDropDown
    {
        Never,
        SingleClick,
        DoubleClick
    }

    /// <summary>A button shown at the right of a ButtonEdit; pressing it raises the item's ButtonClick.</summary>
    public partial class EditorButton
    {
        private ButtonPredefines m_kind;
        private Image m_image;
        private string m_toolTip = "";
        private bool m_visible = true;

        /// <summary>Raised when a setting changes, so the editors showing the button redraw it.</summary>
        internal event EventHandler Changed;

        public EditorButton() : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            m_kind = kind;
        }

        public ButtonPredefines Kind
        {
            get { return m_kind; }
            set { m_kind = value; OnChanged(); }
        }

        public Image Image
        {
            get { return m_image; }
            set { m_image = value; OnChanged(); }
        }

        public string ToolTip
        {
            get { return m_toolTip; }
            set { m_toolTip = value ?? ""; OnChanged(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; OnChanged(); }
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The buttons of a ButtonEdit item.</summary>
    public partial class EditorButtonCollection : Collection<EditorButton>
    {
        /// <summary>Raised when buttons are added, removed or changed.</summary>
        internal event EventHandler Changed;

        public new int Add(EditorButton button)
        {
            base.Add(button);
            return Count - 1;
        }

        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton button in buttons)
            {
                Add(button);
            }
        }

        protected override void InsertItem(int index, EditorButton item)
        {
            base.InsertItem(index, item);
            item.Changed += Button_Changed;
            OnChanged();
        }

        protected override void SetItem(int index, EditorButton item)
        {
            this[index].Changed -= Button_Changed;
            base.SetItem(index, item);
            item.Changed += Button_Changed;
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Changed -= Button_Changed;
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void ClearItems()
        {
            foreach (EditorButton button in this)
            {
                button.Changed -= Button_Changed;
            }
            base.ClearItems();
            OnChanged();
        }

        private void Button_Changed(object sender, EventArgs e)
        {
            OnChanged();
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Tells which editor button was pressed.</summary>
    public partial class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    /// <summary>The items of a combo box.</summary>
    public partial class ComboBoxItemCollection : List<object>
    {
        private int m_updateCount;

        /// <summary>Raised when the items changed (once at the end of an update).</summary>
        internal event EventHandler Changed;

        public new void Add(object item)
        {
            base.Add(item);
            OnChanged();
        }

        public void BeginUpdate()
        {
            m_updateCount++;
        }

        public void EndUpdate()
        {
            if (m_updateCount > 0)
            {
                m_updateCount--;
            }
            OnChanged();
        }

        private void OnChanged()
        {
            if (m_updateCount == 0)
            {
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The value an editor is about to give its container, and whether it is accepted.</summary>
    public partial class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; }

        public bool Valid { get; set; } = true;
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    /// <summary>Arguments of an editor's "before the context menu shows" event; a handler names the type, the stand-in raises no such event.</summary>
    public partial class BeforeShowMenuEventArgs : EventArgs
    {
    }
}
