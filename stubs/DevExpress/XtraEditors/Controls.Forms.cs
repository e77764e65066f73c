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
        None,
        Horizontal,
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

        public SimpleButton()
        {
            Appearance.Changed += (sender, e) => ApplyAppearance();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new AppearanceObject Appearance { get; } = new AppearanceObject();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public new BorderStyles BorderStyle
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
        private string m_text = "";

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
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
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

        public override string Text
        {
            get { return m_text; }
            set
            {
                m_text = value ?? "";
                ShowText();
            }
        }

        private void ShowText()
        {
            string shown = m_text;
            if (m_allowHtmlString)
            {
                shown = Regex.Replace(shown, @"<br\s*/?>", Environment.NewLine, RegexOptions.IgnoreCase);
                shown = Regex.Replace(shown, "<[^>]*>", "");
            }
            base.Text = shown;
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
            int height = TextRenderer.MeasureText(base.Text, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak).Height;
            if (Height != height)
            {
                Height = height;
            }
        }
    }

    /// <summary>A group box with a caption (its Text).</summary>
    public partial class GroupControl : GroupBox, ISupportInitialize
    {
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
