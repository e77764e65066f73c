// Stand-in for DevExpress (DevExpress.Utils), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System.Drawing;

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
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>Text layout options of an appearance.</summary>
    public partial class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>Colours and font that a control or a cell is drawn with.</summary>
    public partial class AppearanceObject
    {
        private Color m_backColor = Color.Empty;
        private Color m_foreColor = Color.Empty;
        private Font m_font;

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public Color BackColor2 { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;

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
    }
}
