// Stand-in for DevExpress (DevExpress.XtraEditors PictureEdit/ImageEdit), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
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
            m_pictureBox.SizeMode = RepositoryItemPictureEdit.ToPictureBoxSizeMode(Properties.SizeMode);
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

    /// <summary>
    /// A drop-down image editor: shows the image that is EditValue small, and at full size in its
    /// popup.
    /// </summary>
    public partial class ImageEdit : PopupBaseEdit
    {
        private ImagePopupForm m_popupForm;
        private PictureBox m_pictureBox;

        public new RepositoryItemImageEdit Properties
        {
            get { return (RepositoryItemImageEdit)base.Properties; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemImageEdit();
        }

        protected override Control CreateTextControl()
        {
            m_pictureBox = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, BackColor = SystemColors.Window };
            return m_pictureBox;
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                base.EditValue = value;
                m_pictureBox.Image = RepositoryItemPictureEdit.ToImage(value);
            }
        }

        protected override bool DoShowPopup()
        {
            Image image = m_pictureBox.Image;
            if (image == null)
            {
                return false;
            }
            m_popupForm = new ImagePopupForm(this, image);
            m_popupForm.ShowUnder(new Size(Math.Min(image.Width, 800) + 2, Math.Min(image.Height, 600) + 2));
            return true;
        }

        protected override void DoClosePopup(bool accept)
        {
            m_popupForm.Close();
            m_popupForm.Dispose();
            m_popupForm = null;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Describes a picture editor.</summary>
    public partial class RepositoryItemPictureEdit : RepositoryItem
    {
        private PictureSizeMode m_sizeMode;
        private ContextMenuStrip m_contextMenuStrip;

        public PictureSizeMode SizeMode
        {
            get { return m_sizeMode; }
            set { m_sizeMode = value; OnPropertiesChanged(); }
        }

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
            PaintImage(g, bounds, image, ToPictureBoxSizeMode(SizeMode));
        }

        /// <summary>Draws an image into a cell: clipped at its top left, stretched or zoomed.</summary>
        internal static void PaintImage(Graphics g, Rectangle bounds, Image image, PictureBoxSizeMode mode)
        {
            Rectangle target;
            if (mode == PictureBoxSizeMode.StretchImage)
            {
                target = bounds;
            }
            else if (mode == PictureBoxSizeMode.Zoom)
            {
                float scale = Math.Min((float)bounds.Width / image.Width, (float)bounds.Height / image.Height);
                Size size = new Size((int)(image.Width * scale), (int)(image.Height * scale));
                target = new Rectangle(bounds.X + (bounds.Width - size.Width) / 2, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height);
            }
            else
            {
                target = new Rectangle(bounds.Location, image.Size);
            }
            Region clip = g.Clip;
            g.SetClip(bounds);
            g.DrawImage(image, target);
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

        internal static PictureBoxSizeMode ToPictureBoxSizeMode(PictureSizeMode mode)
        {
            switch (mode)
            {
                case PictureSizeMode.Stretch:
                    return PictureBoxSizeMode.StretchImage;
                case PictureSizeMode.Zoom:
                    return PictureBoxSizeMode.Zoom;
                default:
                    return PictureBoxSizeMode.Normal;
            }
        }
    }

    /// <summary>Describes a drop-down image editor.</summary>
    public partial class RepositoryItemImageEdit : RepositoryItemPopupBase
    {
        public bool AutoHeight { get; set; } = true;

        public override BaseEdit CreateEditor()
        {
            return ConnectEditor(new ImageEdit());
        }

        internal override void PaintValue(Graphics g, Rectangle bounds, object editValue, Font font, Color foreColor)
        {
            Image image = RepositoryItemPictureEdit.ToImage(editValue);
            if (image == null)
            {
                base.PaintValue(g, bounds, editValue, font, foreColor);
                return;
            }
            RepositoryItemPictureEdit.PaintImage(g, bounds, image, PictureBoxSizeMode.Zoom);
        }
    }
}
