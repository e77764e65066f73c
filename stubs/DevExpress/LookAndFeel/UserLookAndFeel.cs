// Stand-in for DevExpress (DevExpress.LookAndFeel), which can't be had here: the members ScenarioBuilder uses, on WinForms.

using System;
using System.Drawing;

namespace DevExpress.LookAndFeel
{
    /// <summary>Paint styles.</summary>
    public enum LookAndFeelStyle
    {
        UltraFlat,
        Style3D,
        Office2003,
        Skin
    }

    /// <summary>
    /// Skin settings of a control. WinForms draws with its own look; a button only takes the
    /// background tint of its skin, so buttons of different skins stay apart.
    /// </summary>
    public partial class UserLookAndFeel
    {
        private string m_skinName = "";

        /// <summary>Raised when the skin changes.</summary>
        internal event EventHandler Changed;

        public string SkinName
        {
            get { return m_skinName; }
            set { m_skinName = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public bool UseDefaultLookAndFeel { get; set; } = true;

        /// <summary>The background tint of the skin, or Color.Empty for a skin without one.</summary>
        internal Color GetSkinBackColor()
        {
            switch (m_skinName)
            {
                case "Lilian":
                    return Color.FromArgb(238, 230, 246);
                case "The Asphalt World":
                    return Color.FromArgb(222, 224, 228);
                case "Money Twins":
                    return Color.FromArgb(227, 241, 254);
                default:
                    return Color.Empty;
            }
        }
    }
}
