// Stand-in for DevExpress (DevExpress.Utils), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>Horizontal text alignment of an appearance.</summary>
    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    /// <summary>Which parts of an appearance are in force.</summary>
    public partial class AppearanceOptions
    {
        private bool m_useBackColor;
        private bool m_useForeColor;
        private bool m_useFont;
        private bool m_useTextOptions;

        internal event EventHandler Changed;

        public bool UseBackColor
        {
            get { return m_useBackColor; }
            set { m_useBackColor = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public bool UseForeColor
        {
            get { return m_useForeColor; }
            set { m_useForeColor = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public bool UseFont
        {
            get { return m_useFont; }
            set { m_useFont = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public bool UseTextOptions
        {
            get { return m_useTextOptions; }
            set { m_useTextOptions = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    /// <summary>Text layout options of an appearance.</summary>
    public partial class TextOptions
    {
        private HorzAlignment m_hAlignment;

        internal event EventHandler Changed;

        public HorzAlignment HAlignment
        {
            get { return m_hAlignment; }
            set { m_hAlignment = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    /// <summary>Colours and font that a control or a cell is drawn with.</summary>
    public partial class AppearanceObject
    {
        private Color m_backColor = Color.Empty;
        private Color m_foreColor = Color.Empty;
        private Color m_backColor2 = Color.Empty;
        private Color m_borderColor = Color.Empty;
        private Font m_font;

        /// <summary>Raised when any setting changes, so the owner can show it.</summary>
        internal event EventHandler Changed;

        public AppearanceObject()
        {
            Options.Changed += (sender, e) => OnChanged();
            TextOptions.Changed += (sender, e) => OnChanged();
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        /// <summary>
        /// This stub only stores BackColor2 and BorderColor and raises Changed for them. Nothing
        /// here draws them, and ApplyTo ignores them, whereas DevExpress paints BackColor2 as the
        /// end colour of a gradient background and BorderColor as the border.
        /// </summary>
        public Color BackColor2
        {
            get { return m_backColor2; }
            set { m_backColor2 = value; OnChanged(); }
        }

        public Color BorderColor
        {
            get { return m_borderColor; }
            set { m_borderColor = value; OnChanged(); }
        }

        public Color BackColor
        {
            get { return m_backColor; }
            set { m_backColor = value; Options.UseBackColor = !value.IsEmpty; }
        }

        public Color ForeColor
        {
            get { return m_foreColor; }
            set { m_foreColor = value; Options.UseForeColor = !value.IsEmpty; }
        }

        public Font Font
        {
            get { return m_font; }
            set { m_font = value; Options.UseFont = value != null; }
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Gives a control the colours and font that are in force.</summary>
        internal void ApplyTo(Control control)
        {
            if (Options.UseBackColor && !BackColor.IsEmpty)
            {
                control.BackColor = BackColor;
            }
            if (Options.UseForeColor && !ForeColor.IsEmpty)
            {
                control.ForeColor = ForeColor;
            }
            if (Options.UseFont && Font != null)
            {
                control.Font = Font;
            }
        }

        /// <summary>The alignment in force, as a WinForms content alignment on the middle line.</summary>
        internal ContentAlignment GetContentAlignment(ContentAlignment defaultAlignment)
        {
            if (!Options.UseTextOptions)
            {
                return defaultAlignment;
            }
            switch (TextOptions.HAlignment)
            {
                case HorzAlignment.Near:
                    return ContentAlignment.MiddleLeft;
                case HorzAlignment.Center:
                    return ContentAlignment.MiddleCenter;
                case HorzAlignment.Far:
                    return ContentAlignment.MiddleRight;
                default:
                    return defaultAlignment;
            }
        }
    }
}
