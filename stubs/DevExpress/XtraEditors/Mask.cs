// Stand-in for DevExpress (DevExpress.XtraEditors.Mask), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System.Globalization;

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>Kinds of input masks.</summary>
    public enum MaskType
    {
        None,
        Numeric
    }

    /// <summary>
    /// The input mask of a text editor. A numeric mask lets only a number be typed: "n0" (or any
    /// mask with no decimals) a whole number, other masks also a decimal separator.
    /// </summary>
    public partial class MaskProperties
    {
        public MaskType MaskType { get; set; }

        public string EditMask { get; set; } = "";

        /// <summary>Whether the text may stand in the editor while it is typed.</summary>
        internal bool Accepts(string text)
        {
            if (MaskType != MaskType.Numeric || text.Length == 0 || text == "-")
            {
                return true;
            }
            NumberStyles styles = AllowsDecimals() ? NumberStyles.Float : NumberStyles.Integer;
            return decimal.TryParse(text, styles, CultureInfo.CurrentCulture, out _)
                || text.EndsWith(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator) && AllowsDecimals()
                    && decimal.TryParse(text + "0", styles, CultureInfo.CurrentCulture, out _);
        }

        private bool AllowsDecimals()
        {
            string mask = EditMask ?? "";
            return !(mask.Length > 1 && mask.Substring(1) == "0");
        }
    }
}
