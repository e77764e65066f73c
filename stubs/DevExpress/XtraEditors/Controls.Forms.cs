// Stand-in for DevExpress (DevExpress.XtraEditors forms, buttons, labels, groups, lists), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>Where a button's image sits.</summary>
    public enum ImageLocation
    {
        Default,
        MiddleCenter
    }

    /// <summary>How a label sizes itself.</summary>
    public enum LabelAutoSizeMode
    {
        Default,
        Vertical
    }

    /// <summary>A form; its Appearance.BackColor is its background.</summary>
    public partial class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance.Changed += (sender, e) => Appearance.ApplyTo(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>
        /// This form never reads its LookAndFeel, so a skin set there changes nothing, unlike
        /// DevExpress, whose XtraForm paints itself in the skin its LookAndFeel names.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    /// <summary>A user control.</summary>
    public partial class XtraUserControl : UserControl
    {
    }

    /// <summary>
    /// A push button. BorderStyle/ButtonStyle give its flat look (NoBorder: no frame; Simple and
    /// Office2003: flat; Style3D: raised); Appearance gives its font and text alignment; ToolTip
    /// shows over it.
    /// </summary>
    public partial class SimpleButton : Button
    {
        private static readonly ToolTip s_toolTip = new ToolTip();
        private BorderStyles m_borderStyle;
        private string m_toolTip = "";
        private bool m_painting;

        public SimpleButton()
        {
            // As in the library, the image sits left of the text unless ImageLocation says otherwise.
            ImageAlign = ContentAlignment.MiddleLeft;
            Appearance.Changed += (sender, e) => ApplyAppearance();
            LookAndFeel.Changed += (sender, e) => ApplyAppearance();
        }

        /// <summary>The text; while the button paints, the base sees none, as the text is drawn here.</summary>
        public override string Text
        {
            get { return m_painting ? "" : base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// Draws the text itself: Mono's button draws no text at all when the font is a little
        /// taller than the space inside the frame.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            m_painting = true;
            try
            {
                base.OnPaint(pevent);
            }
            finally
            {
                m_painting = false;
            }
            Rectangle bounds = Rectangle.Inflate(ClientRectangle, -3, -1);
            if (Image != null && ImageAlign == ContentAlignment.MiddleLeft && Text.Length > 0)
            {
                bounds.X += Image.Width + 4;
                bounds.Width -= Image.Width + 4;
            }
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            if (TextAlign == ContentAlignment.MiddleLeft || TextAlign == ContentAlignment.TopLeft || TextAlign == ContentAlignment.BottomLeft)
            {
                flags |= TextFormatFlags.Left;
            }
            else if (TextAlign == ContentAlignment.MiddleRight || TextAlign == ContentAlignment.TopRight || TextAlign == ContentAlignment.BottomRight)
            {
                flags |= TextFormatFlags.Right;
            }
            else
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            TextRenderer.DrawText(pevent.Graphics, Text, Font, bounds, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public BorderStyles BorderStyle
        {
            get { return m_borderStyle; }
            set { m_borderStyle = value; ApplyBorderStyle(); }
        }

        public BorderStyles ButtonStyle
        {
            get { return m_borderStyle; }
            set { m_borderStyle = value; ApplyBorderStyle(); }
        }

        public ImageLocation ImageLocation
        {
            get { return ImageAlign == ContentAlignment.MiddleCenter ? ImageLocation.MiddleCenter : ImageLocation.Default; }
            set { ImageAlign = value == ImageLocation.MiddleCenter ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft; }
        }

        public string ToolTip
        {
            get { return m_toolTip; }
            set
            {
                m_toolTip = value ?? "";
                s_toolTip.SetToolTip(this, m_toolTip);
            }
        }

        private void ApplyAppearance()
        {
            Color skinColor = LookAndFeel.GetSkinBackColor();
            if (!skinColor.IsEmpty)
            {
                BackColor = skinColor;
            }
            Appearance.ApplyTo(this);
            TextAlign = Appearance.GetContentAlignment(ContentAlignment.MiddleCenter);
        }

        private void ApplyBorderStyle()
        {
            switch (m_borderStyle)
            {
                case BorderStyles.NoBorder:
                    FlatStyle = FlatStyle.Flat;
                    FlatAppearance.BorderSize = 0;
                    break;
                case BorderStyles.Simple:
                case BorderStyles.Office2003:
                    FlatStyle = FlatStyle.Flat;
                    FlatAppearance.BorderSize = 1;
                    break;
                default:
                    FlatStyle = FlatStyle.Standard;
                    break;
            }
        }
    }

    /// <summary>
    /// A label. With AllowHtmlString the text may hold HTML-like tags: &lt;br&gt; breaks the line
    /// and other tags are not shown. AutoSizeMode Vertical keeps the width and fits the height.
    /// </summary>
    public partial class LabelControl : Label
    {
        private bool m_allowHtmlString;
        private LabelAutoSizeMode m_autoSizeMode;
        private bool m_painting;

        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (sender, e) => Appearance.ApplyTo(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public bool AllowHtmlString
        {
            get { return m_allowHtmlString; }
            set { m_allowHtmlString = value; ShowText(); }
        }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return m_autoSizeMode; }
            set
            {
                m_autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default;
                FitHeight();
            }
        }

        public new BorderStyles BorderStyle
        {
            get
            {
                return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Simple;
            }
            set
            {
                base.BorderStyle = value == BorderStyles.Simple || value == BorderStyles.Style3D
                    ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None;
            }
        }

        /// <summary>The text; while the label paints, the base sees it without the tags.</summary>
        public override string Text
        {
            get { return m_painting ? ShownText : base.Text; }
            set { base.Text = value; ShowText(); }
        }

        private string ShownText
        {
            get
            {
                string shown = base.Text;
                if (m_allowHtmlString)
                {
                    shown = Regex.Replace(shown, @"<br\s*/?>", Environment.NewLine, RegexOptions.IgnoreCase);
                    // Tags other than line breaks are simply dropped, so bold, italic, color and
                    // similar tags show as plain text, unlike DevExpress, which formats the text
                    // by them.
                    shown = Regex.Replace(shown, "<[^>]*>", "");
                }
                return shown;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            m_painting = true;
            try
            {
                base.OnPaint(e);
            }
            finally
            {
                m_painting = false;
            }
        }

        private void ShowText()
        {
            Invalidate();
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        private void FitHeight()
        {
            if (m_autoSizeMode != LabelAutoSizeMode.Vertical || Dock == DockStyle.Fill || Width <= 0)
            {
                return;
            }
            int height = TextRenderer.MeasureText(ShownText, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak).Height;
            if (Height != height)
            {
                Height = height;
            }
        }
    }

    /// <summary>A group box with a caption (its Text).</summary>
    public partial class GroupControl : GroupBox, ISupportInitialize
    {
        /// <summary>
        /// This LookAndFeel is held but never read, so the group and its caption keep the plain
        /// WinForms look, unlike DevExpress, which draws them in the chosen skin.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout();
        }
    }

    /// <summary>A list box.</summary>
    public partial class ListBoxControl : ListBox, ISupportInitialize
    {
        /// <summary>
        /// The list box likewise ignores its LookAndFeel, unlike the DevExpress control, which
        /// paints itself in the chosen skin.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }
    }
}
