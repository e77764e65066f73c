// Stand-in for DevExpress (DevExpress.XtraEditors ColorEdit), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A colour editor: EditValue is a Color, shown as a swatch and its name; the drop-down button
    /// opens a colour dialog, and a typed name or "R, G, B" sets the colour.
    /// </summary>
    public partial class ColorEdit : PopupBaseEdit
    {
        private readonly Panel m_swatch = new Panel();

        public ColorEdit()
        {
            m_swatch.Dock = DockStyle.Left;
            m_swatch.Width = 18;
            m_swatch.Paint += (sender, e) => e.Graphics.DrawRectangle(SystemPens.ControlDark, 1, 1, m_swatch.Width - 4, m_swatch.Height - 3);
            m_swatch.Click += (sender, e) => ShowPopup();
            Controls.Add(m_swatch);
            m_swatch.SendToBack();
        }

        public new RepositoryItemColorEdit Properties
        {
            get { return (RepositoryItemColorEdit)base.Properties; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemColorEdit();
        }

        /// <summary>The colour being edited.</summary>
        private Color Color
        {
            get { return EditValue is Color color ? color : Color.Empty; }
            set { EditValue = value; }
        }

        protected override void OnEditValueChanged()
        {
            m_swatch.BackColor = Color.IsEmpty ? SystemColors.Window : Color.FromArgb(255, Color);
            base.OnEditValueChanged();
        }

        protected override object ParseEditText(string text)
        {
            Color color = RepositoryItemColorEdit.ParseColor(text);
            return color.IsEmpty ? base.EditValue : color;
        }

        /// <summary>
        /// Unlike the library's ColorEdit, which drops down an in-place colour palette, this stub
        /// opens a modal ColorDialog and writes the colour only when it closes with OK. Because it
        /// returns false, ShowPopup clears IsPopupOpen again and never raises the item's Popup
        /// event; QueryPopUp is still raised first.
        /// </summary>
        protected override bool DoShowPopup()
        {
            using (ColorDialog dialog = new ColorDialog { Color = Color, FullOpen = true })
            {
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    EditValue = dialog.Color;
                }
            }
            return false;
        }

        protected override void DoClosePopup(bool accept)
        {
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Describes a colour editor.</summary>
    public partial class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public override BaseEdit CreateEditor()
        {
            return ConnectEditor(new ColorEdit());
        }

        public override string GetDisplayText(object editValue)
        {
            if (!(editValue is Color))
            {
                return base.GetDisplayText(editValue);
            }
            Color color = (Color)editValue;
            if (color.IsEmpty)
            {
                return "";
            }
            return color.IsNamedColor ? color.Name : color.R + ", " + color.G + ", " + color.B;
        }

        internal override void PaintValue(Graphics g, Rectangle bounds, object editValue, Font font, Color foreColor)
        {
            Rectangle swatch = new Rectangle(bounds.X + 2, bounds.Y + 2, 14, Math.Max(4, bounds.Height - 4));
            if (editValue is Color color && !color.IsEmpty)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, color)))
                {
                    g.FillRectangle(brush, swatch);
                }
            }
            g.DrawRectangle(SystemPens.ControlDark, swatch);
            base.PaintValue(g, Rectangle.FromLTRB(swatch.Right + 4, bounds.Top, bounds.Right, bounds.Bottom), editValue, font, foreColor);
        }

        /// <summary>The colour a text names: a colour name or "R, G, B"; Color.Empty when it names none.</summary>
        internal static Color ParseColor(string text)
        {
            string[] parts = text.Split(',');
            if (parts.Length == 3 && int.TryParse(parts[0].Trim(), out int r) && int.TryParse(parts[1].Trim(), out int g)
                && int.TryParse(parts[2].Trim(), out int b) && r >= 0 && r < 256 && g >= 0 && g < 256 && b >= 0 && b < 256)
            {
                return Color.FromArgb(r, g, b);
            }
            Color named = Color.FromName(text.Trim());
            return named.IsKnownColor ? named : Color.Empty;
        }
    }
}
