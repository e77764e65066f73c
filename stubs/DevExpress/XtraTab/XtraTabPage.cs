// Stand-in for DevExpress (DevExpress.XtraTab), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    /// <summary>A page of a tab control, as seen by the handlers of page events.</summary>
    public interface IXtraTabPage
    {
        string Text { get; set; }
    }

    /// <summary>Appearances of a page: its header and its client area.</summary>
    public partial class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    /// <summary>A page of an XtraTabControl: a TabPage whose client colour comes from its appearance.</summary>
    public partial class XtraTabPage : TabPage, IXtraTabPage
    {
        public XtraTabPage()
        {
            UseVisualStyleBackColor = false;
        }

        public PageAppearance Appearance { get; } = new PageAppearance();

        /// <summary>The tab control that holds this page, or null.</summary>
        public XtraTabControl TabControl
        {
            get { return Parent as XtraTabControl; }
        }

        /// <summary>
        /// The page's own client colour wins over the control's; a transparent or unset colour
        /// leaves the TabPage colour.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Color color = Color.Empty;
            if (Appearance.PageClient.Options.UseBackColor)
            {
                color = Appearance.PageClient.BackColor;
            }
            else if (TabControl != null && TabControl.AppearancePage.PageClient.Options.UseBackColor)
            {
                color = TabControl.AppearancePage.PageClient.BackColor;
            }
            if (!color.IsEmpty && color.A == 255)
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }
        }
    }
}
