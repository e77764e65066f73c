// Stand-in for DevExpress (DevExpress.XtraEditors PictureEdit/ImageEdit), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Shows the image that is EditValue (an Image, or its bytes); any other value is shown as
    /// text. The item's ContextMenuStrip is the editor's context menu.
    /// </summary>
    public partial class PictureEdit : BaseEdit
    {
        private readonly PictureBox m_pictureBox = new PictureBox();

        public PictureEdit()
        {
            BorderStyle = BorderStyle.FixedSingle;
            m_pictureBox.Dock = DockStyle.Fill;
            m_pictureBox.Paint += PictureBox_Paint;
            ForwardEvents(m_pictureBox);
            Controls.Add(m_pictureBox);
        }

        public new RepositoryItemPictureEdit Properties
        {
            get { return (RepositoryItemPictureEdit)base.Properties; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemPictureEdit();
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                base.EditValue = value;
                m_pictureBox.Image = RepositoryItemPictureEdit.ToImage(value);
                m_pictureBox.Invalidate();
            }
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            m_pictureBox.BackColor = BackColor;
            ContextMenuStrip = Properties.ContextMenuStrip;
            m_pictureBox.ContextMenuStrip = Properties.ContextMenuStrip;
        }

        private void PictureBox_Paint(object sender, PaintEventArgs e)
        {
            if (m_pictureBox.Image == null && EditValue != null)
            {
                TextRenderer.DrawText(e.Graphics, Properties.GetDisplayText(EditValue), Font, m_pictureBox.ClientRectangle, ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
            }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Describes a picture editor.</summary>
    public partial class RepositoryItemPictureEdit : RepositoryItem
    {
        private ContextMenuStrip m_contextMenuStrip;

        public PictureSizeMode SizeMode { get; set; }

        /// <summary>The context menu of the editors.</summary>
        public ContextMenuStrip ContextMenuStrip
        {
            get { return m_contextMenuStrip; }
            set { m_contextMenuStrip = value; OnPropertiesChanged(); }
        }

        public override BaseEdit CreateEditor()
        {
            return ConnectEditor(new PictureEdit());
        }

        internal override void PaintValue(Graphics g, Rectangle bounds, object editValue, Font font, Color foreColor)
        {
            Image image = ToImage(editValue);
            if (image == null)
            {
                base.PaintValue(g, bounds, editValue, font, foreColor);
                return;
            }
            // Clipped at its top left, as SizeMode Clip shows it.
            Region clip = g.Clip;
            g.SetClip(bounds);
            g.DrawImage(image, new Rectangle(bounds.Location, image.Size));
            g.Clip = clip;
        }

        /// <summary>The image a value holds: an Image, or image bytes; null for anything else.</summary>
        internal static Image ToImage(object value)
        {
            Image image = value as Image;
            if (image != null)
            {
                return image;
            }
            byte[] bytes = value as byte[];
            if (bytes != null && bytes.Length > 0)
            {
                try
                {
                    return Image.FromStream(new MemoryStream(bytes));
                }
                catch (ArgumentException)
                {
                    return null;
                }
            }
            return null;
        }
    }

    /// <summary>Describes a drop-down image editor.</summary>
    public partial class RepositoryItemImageEdit : RepositoryItemPopupBase
    {
        public bool AutoHeight { get; set; } = true;
    }
}
