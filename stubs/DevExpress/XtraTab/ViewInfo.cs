// Stand-in for DevExpress (DevExpress.XtraTab.ViewInfo), which can't be had here: the members ScenarioBuilder uses, on WinForms.

namespace DevExpress.XtraTab.ViewInfo
{
    /// <summary>Arguments that XtraTabControl.OnSelectedPageChanged receives.</summary>
    public partial class ViewInfoTabPageChangedEventArgs : TabPageChangedEventArgs
    {
        public ViewInfoTabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page)
        {
        }
    }

    /// <summary>What lies under a point of an XtraTabControl: the page whose header is there.</summary>
    public partial class XtraTabHitInfo
    {
        public XtraTabPage Page { get; internal set; }
    }
}
