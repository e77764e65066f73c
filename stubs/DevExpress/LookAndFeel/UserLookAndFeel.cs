// Stand-in for DevExpress (DevExpress.LookAndFeel), which can't be had here: the members ScenarioBuilder uses, on WinForms.

namespace DevExpress.LookAndFeel
{
    /// <summary>Paint styles.</summary>
    public enum LookAndFeelStyle
    {
        Flat,
        UltraFlat,
        Style3D,
        Office2003,
        Skin
    }

    /// <summary>Skin settings of a control; WinForms draws with its own look, so these are only kept.</summary>
    public partial class UserLookAndFeel
    {
        public string SkinName { get; set; } = "";
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}
