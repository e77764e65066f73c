// Stand-in for DevExpress (DevExpress.XtraEditors CheckEdit), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A check box editor: EditValue is a bool; Properties.Caption is its text.</summary>
    public partial class CheckEdit : BaseEdit
    {
        private readonly CheckBox m_checkBox = new CheckBox();
        private bool m_syncing;

        public CheckEdit()
        {
            m_checkBox.Dock = DockStyle.Fill;
            m_checkBox.CheckedChanged += CheckBox_CheckedChanged;
            ForwardEvents(m_checkBox);
            Controls.Add(m_checkBox);
            Size = new Size(75, 19);
            base.EditValue = false;
        }

        public new RepositoryItemCheckEdit Properties
        {
            get { return (RepositoryItemCheckEdit)base.Properties; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemCheckEdit();
        }

        public bool Checked
        {
            get { return m_checkBox.Checked; }
            set { m_checkBox.Checked = value; }
        }

        /// <summary>The value, taken as a bool ("True"/"1" count as checked).</summary>
        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                bool check = RepositoryItemCheckEdit.ToChecked(value);
                m_syncing = true;
                m_checkBox.Checked = check;
                m_syncing = false;
                ShowPicture();
                base.EditValue = check;
            }
        }

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ShowPicture();
            if (!m_syncing)
            {
                base.EditValue = m_checkBox.Checked;
            }
        }

        private void ShowPicture()
        {
            m_checkBox.Image = m_checkBox.Checked ? Properties.PictureChecked : null;
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            m_checkBox.Text = Properties.Caption;
            m_checkBox.AutoCheck = !Properties.ReadOnly;
            m_checkBox.CheckAlign = RepositoryItemCheckEdit.ToCheckAlign(Properties.GlyphAlignment);
            m_checkBox.ImageAlign = m_checkBox.CheckAlign;
            ShowPicture();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            m_checkBox.Focus();
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Describes a check box editor.</summary>
    public partial class RepositoryItemCheckEdit : RepositoryItem
    {
        private string m_caption = "";
        private HorzAlignment m_glyphAlignment;
        private Image m_pictureChecked;

        /// <summary>
        /// AutoHeight is only stored: no code in this stub reads it, so the editor never sizes
        /// itself to its content as the library's AutoHeight does.
        /// </summary>
        public bool AutoHeight { get; set; } = true;

        public CheckStyles CheckStyle { get; set; }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value ?? ""; OnPropertiesChanged(); }
        }

        public HorzAlignment GlyphAlignment
        {
            get { return m_glyphAlignment; }
            set { m_glyphAlignment = value; OnPropertiesChanged(); }
        }

        /// <summary>The picture shown beside the check mark while checked.</summary>
        public Image PictureChecked
        {
            get { return m_pictureChecked; }
            set { m_pictureChecked = value; OnPropertiesChanged(); }
        }

        public override BaseEdit CreateEditor()
        {
            return ConnectEditor(new CheckEdit());
        }

        internal override void PaintValue(Graphics g, Rectangle bounds, object editValue, Font font, Color foreColor)
        {
            bool check = ToChecked(editValue);
            Size glyph = new Size(13, 13);
            int x = GlyphAlignment == HorzAlignment.Center ? bounds.X + (bounds.Width - glyph.Width) / 2
                : GlyphAlignment == HorzAlignment.Far ? bounds.Right - glyph.Width - 2 : bounds.X + 2;
            Rectangle box = new Rectangle(x, bounds.Y + (bounds.Height - glyph.Height) / 2, glyph.Width, glyph.Height);
            if (check && PictureChecked != null)
            {
                g.DrawImage(PictureChecked, box.X, bounds.Y + (bounds.Height - PictureChecked.Height) / 2, PictureChecked.Width, PictureChecked.Height);
                return;
            }
            ControlPaint.DrawCheckBox(g, box, check ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
        }

        public override string GetDisplayText(object editValue)
        {
            return ToChecked(editValue) ? "Checked" : "Unchecked";
        }

        /// <summary>Whether a value means checked: true, "True" or "1".</summary>
        internal static bool ToChecked(object value)
        {
            if (value is bool check)
            {
                return check;
            }
            string text = Convert.ToString(value);
            return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
        }

        internal static ContentAlignment ToCheckAlign(HorzAlignment alignment)
        {
            switch (alignment)
            {
                case HorzAlignment.Center:
                    return ContentAlignment.MiddleCenter;
                case HorzAlignment.Far:
                    return ContentAlignment.MiddleRight;
                default:
                    return ContentAlignment.MiddleLeft;
            }
        }
    }
}
