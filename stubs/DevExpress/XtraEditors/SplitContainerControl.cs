// Stand-in for DevExpress (DevExpress.XtraEditors SplitContainerControl), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    /// <summary>Which panel of a split container keeps its size when the container is resized.</summary>
    public enum SplitFixedPanel
    {
        None,
        Panel1,
        Panel2
    }

    /// <summary>One of the two panels of a split container.</summary>
    public partial class SplitGroupPanel : Panel
    {
    }

    /// <summary>
    /// Two panels with a splitter between them: side by side when Horizontal, else one above the
    /// other. SplitterPosition is the size of the fixed panel (Panel2 when FixedPanel is Panel2,
    /// else Panel1); dragging the splitter changes it.
    /// </summary>
    public partial class SplitContainerControl : Panel, ISupportInitialize
    {
        private readonly Splitter m_splitter = new Splitter();
        private SplitFixedPanel m_fixedPanel = SplitFixedPanel.Panel1;
        private bool m_horizontal = true;
        private int m_splitterPosition = 100;

        public SplitContainerControl()
        {
            Panel1.Name = "Panel1";
            Panel2.Name = "Panel2";
            m_splitter.MinSize = 10;
            m_splitter.MinExtra = 10;
            m_splitter.SplitterMoved += Splitter_SplitterMoved;
            Arrange();
        }

        public SplitGroupPanel Panel1 { get; } = new SplitGroupPanel();

        public SplitGroupPanel Panel2 { get; } = new SplitGroupPanel();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public SplitFixedPanel FixedPanel
        {
            get { return m_fixedPanel; }
            set { m_fixedPanel = value; Arrange(); }
        }

        public bool Horizontal
        {
            get { return m_horizontal; }
            set { m_horizontal = value; Arrange(); }
        }

        public int SplitterPosition
        {
            get { return m_splitterPosition; }
            set
            {
                if (m_splitterPosition == value)
                {
                    return;
                }
                m_splitterPosition = value;
                SizeFixedPanel();
            }
        }

        private Panel FixedPanelControl
        {
            get { return m_fixedPanel == SplitFixedPanel.Panel2 ? Panel2 : Panel1; }
        }

        /// <summary>Docks the fixed panel at its side, the splitter next to it and the other panel in the rest.</summary>
        private void Arrange()
        {
            SuspendLayout();
            Controls.Clear();
            bool panel2Fixed = m_fixedPanel == SplitFixedPanel.Panel2;
            DockStyle side = m_horizontal ? (panel2Fixed ? DockStyle.Right : DockStyle.Left) : (panel2Fixed ? DockStyle.Bottom : DockStyle.Top);
            Panel fixedPanel = FixedPanelControl;
            Panel otherPanel = panel2Fixed ? Panel1 : Panel2;
            fixedPanel.Dock = side;
            m_splitter.Dock = side;
            otherPanel.Dock = DockStyle.Fill;
            // Docking takes the controls from the last added to the first.
            Controls.Add(otherPanel);
            Controls.Add(m_splitter);
            Controls.Add(fixedPanel);
            SizeFixedPanel();
            ResumeLayout();
        }

        private void SizeFixedPanel()
        {
            if (m_horizontal)
            {
                FixedPanelControl.Width = m_splitterPosition;
            }
            else
            {
                FixedPanelControl.Height = m_splitterPosition;
            }
        }

        private void Splitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            SplitterPosition = m_horizontal ? FixedPanelControl.Width : FixedPanelControl.Height;
        }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout();
        }
    }
}
