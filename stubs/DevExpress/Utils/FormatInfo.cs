// Stand-in for DevExpress (DevExpress.Utils), which can't be had here: the members ScenarioBuilder uses, on WinForms.

namespace DevExpress.Utils
{
    /// <summary>Kinds of value formatting.</summary>
    public enum FormatType
    {
        None,
        Numeric
    }

    /// <summary>How a column's values are formatted; numbers keep their own text.</summary>
    public partial class FormatInfo
    {
        public FormatType FormatType { get; set; }
    }
}
