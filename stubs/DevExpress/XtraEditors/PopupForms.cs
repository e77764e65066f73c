// Stand-in for DevExpress (DevExpress.XtraEditors.Popup), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>
    /// The borderless window a popup editor opens below itself. It closes when a window of
    /// another form is clicked or it loses the focus (keeping its value), on Escape (dropping it)
    /// and on Ctrl+Enter (keeping it).
    /// </summary>
    public partial class PopupBaseForm : Form, IMessageFilter
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_MBUTTONDOWN = 0x0207;
        private bool m_closing;

        internal PopupBaseForm(PopupBaseEdit ownerEdit)
        {
            OwnerEdit = ownerEdit;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            KeyPreview = true;
            Padding = new Padding(1);
            BackColor = SystemColors.ControlDark;
        }

        /// <summary>The editor that opened this popup.</summary>
        internal PopupBaseEdit OwnerEdit { get; }

        /// <summary>Shows the popup under its editor, at least as wide as the editor.</summary>
        internal void ShowUnder(Size size)
        {
            Rectangle editor = OwnerEdit.RectangleToScreen(OwnerEdit.ClientRectangle);
            Rectangle screen = Screen.FromControl(OwnerEdit).WorkingArea;
            int width = Math.Max(size.Width, editor.Width);
            int x = Math.Max(screen.Left, Math.Min(editor.Left, screen.Right - width));
            int y = editor.Bottom + size.Height <= screen.Bottom ? editor.Bottom : Math.Max(screen.Top, editor.Top - size.Height);
            Bounds = new Rectangle(x, y, width, size.Height);
            Application.AddMessageFilter(this);
            Show(OwnerEdit.FindForm());
            Activate();
        }

        /// <summary>A click into another form (not into a menu opened from the popup) closes the popup.</summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN || m.Msg == WM_MBUTTONDOWN)
            {
                Control target = Control.FromHandle(m.HWnd);
                Form form = target?.FindForm();
                if (form != null && form != this)
                {
                    BeginInvoke(new Action(() => ClosePopup(true, false)));
                }
            }
            return false;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Application.RemoveMessageFilter(this);
            base.OnFormClosed(e);
        }

        /// <summary>Closes the popup through its editor, keeping the value when accept is true.</summary>
        internal void ClosePopup(bool accept)
        {
            ClosePopup(accept, true);
        }

        /// <summary>Closes the popup; the editor gets the focus back unless the user went elsewhere.</summary>
        private void ClosePopup(bool accept, bool refocus)
        {
            if (m_closing)
            {
                return;
            }
            m_closing = true;
            OwnerEdit.ClosePopup(accept);
            if (refocus)
            {
                OwnerEdit.Focus();
            }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (Visible)
            {
                BeginInvoke(new Action(() => ClosePopup(true, false)));
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                ClosePopup(false);
            }
            else if (e.KeyCode == Keys.Enter && e.Control)
            {
                e.Handled = true;
                ClosePopup(true);
            }
        }
    }

    /// <summary>The popup of a MemoExEdit: a memo with OK and Cancel buttons.</summary>
    public partial class MemoExPopupForm : PopupBaseForm
    {
        private readonly MemoEdit m_memoEdit = new MemoEdit();

        internal MemoExPopupForm(MemoExEdit ownerEdit) : base(ownerEdit)
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                AutoSize = true,
                BackColor = SystemColors.Control
            };
            SimpleButton cancel = new SimpleButton { Text = "Cancel", Size = new Size(70, 23) };
            SimpleButton ok = new SimpleButton { Text = "OK", Size = new Size(70, 23) };
            cancel.Click += (sender, e) => ClosePopup(false);
            ok.Click += (sender, e) => ClosePopup(true);
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            m_memoEdit.Dock = DockStyle.Fill;
            m_memoEdit.BorderStyle = BorderStyle.None;
            Controls.Add(m_memoEdit);
            Controls.Add(buttons);
            m_memoEdit.Text = Convert.ToString(ownerEdit.EditValue);
        }

        /// <summary>The memo the text is edited in.</summary>
        public MemoEdit GetTheMemoEdit()
        {
            return m_memoEdit;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            BeginInvoke(new Action(() =>
            {
                Activate();
                m_memoEdit.Focus();
                m_memoEdit.MoveCaretToEnd();
            }));
        }
    }
}
