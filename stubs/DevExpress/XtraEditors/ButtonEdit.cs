// Stand-in for DevExpress (DevExpress.XtraEditors ButtonEdit), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A text editor with the item's visible buttons at its right; pressing one raises the item's
    /// ButtonClick with this editor as sender and the pressed EditorButton in the arguments.
    /// </summary>
    public partial class ButtonEdit : TextEdit
    {
        private readonly ToolTip m_toolTip = new ToolTip();
        private readonly FlowLayoutPanel m_buttonPanel = new FlowLayoutPanel();

        public ButtonEdit()
        {
            m_buttonPanel.Dock = DockStyle.Right;
            m_buttonPanel.AutoSize = true;
            m_buttonPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_buttonPanel.WrapContents = false;
            m_buttonPanel.Margin = Padding.Empty;
            m_buttonPanel.Padding = Padding.Empty;
            Controls.Add(m_buttonPanel);
            m_buttonPanel.SendToBack();
        }

        public new RepositoryItemButtonEdit Properties
        {
            get { return (RepositoryItemButtonEdit)base.Properties; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemButtonEdit();
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            CreateButtons();
        }

        /// <summary>Whether the given button of the item is drawn by this editor.</summary>
        protected virtual bool ShowsButton(EditorButton button)
        {
            return button.Visible;
        }

        private void CreateButtons()
        {
            m_buttonPanel.SuspendLayout();
            while (m_buttonPanel.Controls.Count > 0)
            {
                m_buttonPanel.Controls[0].Dispose();
            }
            foreach (EditorButton button in Properties.Buttons)
            {
                if (!ShowsButton(button))
                {
                    continue;
                }
                EditorButtonControl control = new EditorButtonControl(this, button);
                m_toolTip.SetToolTip(control, button.ToolTip);
                m_buttonPanel.Controls.Add(control);
            }
            m_buttonPanel.ResumeLayout();
        }

        /// <summary>The buttons take the whole height of the editor.</summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            foreach (Control button in m_buttonPanel.Controls)
            {
                button.Height = ClientSize.Height;
            }
            base.OnLayout(e);
        }

        /// <summary>Called when one of the buttons is pressed.</summary>
        protected internal virtual void OnButtonPressed(EditorButton button)
        {
            Properties.RaiseButtonClick(this, new ButtonPressedEventArgs(button));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>One editor button: drawn with its image or its kind's glyph, not focusable.</summary>
        private sealed class EditorButtonControl : Control
        {
            private readonly ButtonEdit m_owner;
            private readonly EditorButton m_button;
            private bool m_pressed;

            public EditorButtonControl(ButtonEdit owner, EditorButton button)
            {
                m_owner = owner;
                m_button = button;
                SetStyle(ControlStyles.Selectable, false);
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
                Margin = Padding.Empty;
                int width = button.Image != null ? Math.Max(18, button.Image.Width + 4) : 18;
                Size = new Size(width, owner.ClientSize.Height);
                Cursor = Cursors.Default;
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                if (e.Button == MouseButtons.Left)
                {
                    m_pressed = true;
                    Invalidate();
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                if (!m_pressed)
                {
                    return;
                }
                m_pressed = false;
                Invalidate();
                if (ClientRectangle.Contains(e.Location))
                {
                    m_owner.OnButtonPressed(m_button);
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Rectangle bounds = ClientRectangle;
                ControlPaint.DrawButton(e.Graphics, bounds, m_pressed ? ButtonState.Pushed : ButtonState.Normal);
                if (m_button.Image != null)
                {
                    Image image = m_button.Image;
                    e.Graphics.DrawImage(image, (bounds.Width - image.Width) / 2, (bounds.Height - image.Height) / 2, image.Width, image.Height);
                    return;
                }
                DrawGlyph(e.Graphics, bounds, m_button.Kind, Enabled ? SystemColors.ControlText : SystemColors.GrayText);
            }

            private static void DrawGlyph(Graphics g, Rectangle bounds, ButtonPredefines kind, Color color)
            {
                int cx = bounds.Width / 2;
                int cy = bounds.Height / 2;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                using (SolidBrush brush = new SolidBrush(color))
                using (Pen pen = new Pen(color, 2))
                {
                    switch (kind)
                    {
                        case ButtonPredefines.Ellipsis:
                            for (int i = -1; i <= 1; i++)
                            {
                                g.FillRectangle(brush, cx + i * 4 - 1, cy + 2, 2, 2);
                            }
                            break;
                        case ButtonPredefines.Combo:
                            g.FillPolygon(brush, new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) });
                            break;
                        case ButtonPredefines.Up:
                            g.FillPolygon(brush, new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 3) });
                            break;
                        case ButtonPredefines.Plus:
                            g.DrawLine(pen, cx - 4, cy, cx + 4, cy);
                            g.DrawLine(pen, cx, cy - 4, cx, cy + 4);
                            break;
                        case ButtonPredefines.Delete:
                        case ButtonPredefines.Close:
                            g.DrawLine(pen, cx - 3, cy - 3, cx + 3, cy + 3);
                            g.DrawLine(pen, cx - 3, cy + 3, cx + 3, cy - 3);
                            break;
                        case ButtonPredefines.OK:
                            g.DrawLines(pen, new[] { new Point(cx - 4, cy), new Point(cx - 1, cy + 3), new Point(cx + 4, cy - 3) });
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A button editor with a popup: its first button (or ShowPopup) opens the popup. QueryPopUp
    /// (cancelable) is raised on the item before, Popup after the popup is shown.
    /// </summary>
    public abstract partial class PopupBaseEdit : ButtonEdit
    {
        private bool m_closingPopup;

        /// <summary>Whether the popup is open.</summary>
        internal bool IsPopupOpen { get; private set; }

        public new RepositoryItemPopupBase Properties
        {
            get { return (RepositoryItemPopupBase)base.Properties; }
        }

        /// <summary>Opens the popup unless it is open or a QueryPopUp handler cancels.</summary>
        public void ShowPopup()
        {
            // The focus coming back from a closing popup opens no new one.
            if (IsPopupOpen || m_closingPopup || Properties.ReadOnly)
            {
                return;
            }
            if (!Properties.RaiseQueryPopUp(this))
            {
                return;
            }
            IsPopupOpen = true;
            if (!DoShowPopup())
            {
                IsPopupOpen = false;
                return;
            }
            Properties.RaisePopup(this);
        }

        /// <summary>Shows the popup; returns false when it is already closed again (a modal dialog).</summary>
        protected abstract bool DoShowPopup();

        /// <summary>Closes the popup, keeping its value when accept is true.</summary>
        internal void ClosePopup(bool accept)
        {
            if (!IsPopupOpen)
            {
                return;
            }
            IsPopupOpen = false;
            m_closingPopup = true;
            DoClosePopup(accept);
            BeginInvoke(new Action(() => m_closingPopup = false));
        }

        protected abstract void DoClosePopup(bool accept);

        protected internal override void OnButtonPressed(EditorButton button)
        {
            if (Properties.Buttons.IndexOf(button) == 0)
            {
                ShowPopup();
                return;
            }
            base.OnButtonPressed(button);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Describes a button editor; it starts with one Ellipsis button.</summary>
    public partial class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private EditorButton m_defaultButton;

        public event ButtonPressedEventHandler ButtonClick;

        public RepositoryItemButtonEdit()
        {
            m_defaultButton = new EditorButton(DefaultButtonKind);
            Buttons.Add(m_defaultButton);
            Buttons.Changed += (sender, e) => OnPropertiesChanged();
        }

        /// <summary>
        /// Between BeginInit and EndInit the buttons are given in full (as a designer does), so
        /// the untouched button a new item starts with makes way for them.
        /// </summary>
        public override void BeginInit()
        {
            base.BeginInit();
            if (m_defaultButton != null && Buttons.Count == 1 && Buttons[0] == m_defaultButton)
            {
                Buttons.Clear();
            }
        }

        public override void EndInit()
        {
            if (m_defaultButton != null && Buttons.Count == 0)
            {
                Buttons.Add(m_defaultButton);
            }
            m_defaultButton = null;
            base.EndInit();
        }

        /// <summary>The kind of the button a new item starts with.</summary>
        protected virtual ButtonPredefines DefaultButtonKind
        {
            get { return ButtonPredefines.Ellipsis; }
        }

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        /// <summary>Raises ButtonClick as if the given button of an editor of this item was pressed.</summary>
        public void RaiseButtonClick(ButtonPressedEventArgs e)
        {
            RaiseButtonClick(this, e);
        }

        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ButtonClick?.Invoke(sender, e);
        }

        public override BaseEdit CreateEditor()
        {
            return ConnectEditor(new ButtonEdit());
        }
    }

    /// <summary>Describes an editor with a popup; it starts with one Combo (drop-down) button.</summary>
    public abstract partial class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public event EventHandler Popup;
        public event CancelEventHandler QueryPopUp;

        protected override ButtonPredefines DefaultButtonKind
        {
            get { return ButtonPredefines.Combo; }
        }

        /// <summary>Returns false when a handler cancels the popup.</summary>
        internal bool RaiseQueryPopUp(PopupBaseEdit editor)
        {
            CancelEventArgs e = new CancelEventArgs();
            QueryPopUp?.Invoke(editor, e);
            return !e.Cancel;
        }

        internal void RaisePopup(PopupBaseEdit editor)
        {
            Popup?.Invoke(editor, EventArgs.Empty);
        }
    }
}
