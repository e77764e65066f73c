// Stand-in for DevExpress (DevExpress.XtraEditors TextEdit/MemoEdit), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A text box editor. EditValue is the value it was given until the text is changed, then the
    /// typed text. When m_variables is set (a variable-aware field hands it over on a right click),
    /// the right click opens a menu of the variables, and of the CSV files' columns, that puts the
    /// chosen one as %name% at the caret.
    /// </summary>
    public partial class TextEdit : BaseEdit
    {
        private readonly Control m_textControl;
        private bool m_syncing;
        private string m_acceptedText = "";

        /// <summary>The variables the right-click menu offers.</summary>
        public List<string> m_variables;

        /// <summary>The variables of each CSV file (by file name) the right-click menu offers.</summary>
        public Dictionary<string, List<string>> m_thelistofcsvfiles;

        public TextEdit()
        {
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = SystemColors.Window;
            m_textControl = CreateTextControl();
            m_textControl.Dock = DockStyle.Fill;
            m_textControl.TextChanged += TextControl_TextChanged;
            ForwardEvents(m_textControl);
            Controls.Add(m_textControl);
            Size = new Size(100, 20);
        }

        /// <summary>The settings of this editor.</summary>
        public new RepositoryItemTextEdit Properties
        {
            get { return (RepositoryItemTextEdit)base.Properties; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemTextEdit();
        }

        /// <summary>Creates the inner control: a borderless one-line text box.</summary>
        protected virtual Control CreateTextControl()
        {
            return new TextBox { BorderStyle = BorderStyle.None };
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return m_textControl.Text; }
            set { m_textControl.Text = value; }
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                base.EditValue = value;
                ShowEditValue();
            }
        }

        /// <summary>Puts the display text of EditValue into the inner control.</summary>
        protected void ShowEditValue()
        {
            m_syncing = true;
            try
            {
                m_textControl.Text = Properties.GetDisplayText(base.EditValue);
                m_acceptedText = m_textControl.Text;
            }
            finally
            {
                m_syncing = false;
            }
        }

        /// <summary>The value that typed text stands for.</summary>
        protected virtual object ParseEditText(string text)
        {
            return text;
        }

        private void TextControl_TextChanged(object sender, EventArgs e)
        {
            if (m_syncing)
            {
                return;
            }
            TextBox textBox = m_textControl as TextBox;
            if (!Properties.Mask.Accepts(m_textControl.Text) && textBox != null)
            {
                // A keystroke that would break the mask is taken back.
                int caret = Math.Max(0, textBox.SelectionStart - 1);
                m_syncing = true;
                textBox.Text = m_acceptedText;
                textBox.SelectionStart = Math.Min(caret, textBox.TextLength);
                m_syncing = false;
                return;
            }
            m_acceptedText = m_textControl.Text;
            base.EditValue = ParseEditText(m_textControl.Text);
            OnTextChanged(e);
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            Properties.Appearance.ApplyTo(m_textControl);
            TextBoxBase textBox = m_textControl as TextBoxBase;
            if (textBox != null)
            {
                textBox.ReadOnly = Properties.ReadOnly || IsTextReadOnly;
                // A read-only text keeps the editor's background, as a popup editor's text is read-only.
                textBox.BackColor = BackColor;
            }
        }

        /// <summary>Whether the text can't be typed into whatever the item says (e.g. a popup memo).</summary>
        protected virtual bool IsTextReadOnly
        {
            get { return false; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            m_textControl.Focus();
        }

        /// <summary>Puts the caret after the text, selecting nothing.</summary>
        internal void MoveCaretToEnd()
        {
            (m_textControl as TextBoxBase)?.Select(m_textControl.Text.Length, 0);
        }

        /// <summary>
        /// After the handlers of a right click (which may hand over the variables), the variables
        /// menu becomes the text box's context menu.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            TextBoxBase textBox = m_textControl as TextBoxBase;
            if (e.Button != MouseButtons.Right || textBox == null || textBox.ReadOnly || m_variables == null)
            {
                return;
            }
            ContextMenuStrip menu = new ContextMenuStrip();
            AddVariableItems(menu.Items, m_variables, textBox);
            if (m_thelistofcsvfiles != null)
            {
                foreach (KeyValuePair<string, List<string>> csv in m_thelistofcsvfiles)
                {
                    ToolStripMenuItem csvItem = new ToolStripMenuItem(csv.Key);
                    AddVariableItems(csvItem.DropDownItems, csv.Value, textBox);
                    menu.Items.Add(csvItem);
                }
            }
            textBox.ContextMenuStrip?.Dispose();
            // Mono shows its own text box menu unless the old-style menu is cleared explicitly.
            textBox.ContextMenu = null;
            textBox.ContextMenuStrip = menu;
        }

        private static void AddVariableItems(ToolStripItemCollection items, List<string> variables, TextBoxBase textBox)
        {
            foreach (string variable in variables)
            {
                if (variable.Trim().Length == 0)
                {
                    continue;
                }
                ToolStripMenuItem item = new ToolStripMenuItem(variable);
                item.Click += (sender, e) =>
                {
                    textBox.SelectedText = "%" + variable + "%";
                    textBox.Focus();
                };
                items.Add(item);
            }
        }
    }

    /// <summary>A multi-line text editor.</summary>
    public partial class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Size = new Size(100, 96);
        }

        public new RepositoryItemMemoEdit Properties
        {
            get { return (RepositoryItemMemoEdit)base.Properties; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemMemoEdit();
        }

        protected override Control CreateTextControl()
        {
            return new TextBox
            {
                BorderStyle = BorderStyle.None,
                Multiline = true,
                AcceptsReturn = true,
                AcceptsTab = false,
                WordWrap = true,
                ScrollBars = ScrollBars.Vertical
            };
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Describes a text editor.</summary>
    public partial class RepositoryItemTextEdit : RepositoryItem
    {
        /// <summary>The input mask that typed text is held to.</summary>
        public MaskProperties Mask { get; } = new MaskProperties();

        public override BaseEdit CreateEditor()
        {
            return ConnectEditor(new TextEdit());
        }
    }

    /// <summary>Describes a multi-line text editor.</summary>
    public partial class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override BaseEdit CreateEditor()
        {
            return ConnectEditor(new MemoEdit());
        }
    }
}
