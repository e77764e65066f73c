// Stand-in for DevExpress (DevExpress.XtraBars.Docking), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace DevExpress.XtraBars.Docking
{
    /// <summary>The dock panels docked straight to the form, outermost first.</summary>
    public partial class DockPanelCollection : List<DockPanel>
    {
        private readonly DockManager m_manager;

        internal DockPanelCollection(DockManager manager)
        {
            m_manager = manager;
        }

        public new void Add(DockPanel panel)
        {
            base.Add(panel);
            panel.m_manager = m_manager;
            m_manager.Arrange();
        }

        public new void AddRange(IEnumerable<DockPanel> panels)
        {
            foreach (DockPanel panel in panels)
            {
                Add(panel);
            }
        }
    }

    /// <summary>
    /// Docks its root panels to the form, keeps them laid out as their visibility changes, and
    /// saves and restores the layout (visibility, sizes, front tabs) to and from an XML file.
    /// </summary>
    public partial class DockManager : Component, ISupportInitialize
    {
        private ContainerControl m_form;
        private bool m_initializing;

        public DockManager()
        {
            RootPanels = new DockPanelCollection(this);
        }

        public DockManager(IContainer container) : this()
        {
            container.Add(this);
        }

        /// <summary>The form the root panels dock to.</summary>
        public ContainerControl Form
        {
            get { return m_form; }
            set
            {
                m_form = value;
                Arrange();
            }
        }

        public BarAndDockingController Controller { get; set; }

        public DockPanelCollection RootPanels { get; }

        /// <summary>Every dock panel, containers and their children included.</summary>
        public List<DockPanel> Panels
        {
            get
            {
                List<DockPanel> panels = new List<DockPanel>();
                foreach (DockPanel root in RootPanels)
                {
                    CollectPanels(root, panels);
                }
                return panels;
            }
        }

        private static void CollectPanels(DockPanel panel, List<DockPanel> panels)
        {
            panels.Add(panel);
            foreach (DockPanel child in panel.ChildPanels)
            {
                CollectPanels(child, panels);
            }
        }

        internal void Arrange()
        {
            if (m_initializing || m_form == null)
            {
                return;
            }
            m_form.SuspendLayout();
            DockPanel.ArrangeDocked(m_form, RootPanels, DockStyle.None);
            m_form.ResumeLayout(true);
        }

        public void BeginInit()
        {
            m_initializing = true;
        }

        public void EndInit()
        {
            m_initializing = false;
            Arrange();
        }

        /// <summary>Writes each panel's visibility, size and front tab to the file.</summary>
        public void SaveLayoutToXml(string xmlFile)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement rootElement = doc.CreateElement("DockLayout");
            doc.AppendChild(rootElement);
            foreach (DockPanel panel in Panels)
            {
                XmlElement element = doc.CreateElement("Panel");
                element.SetAttribute("Name", panel.Name);
                element.SetAttribute("ID", panel.ID.ToString());
                element.SetAttribute("Visibility", panel.Visibility.ToString());
                element.SetAttribute("Width", panel.DockedSize.Width.ToString());
                element.SetAttribute("Height", panel.DockedSize.Height.ToString());
                if (panel.ActiveChild != null)
                {
                    element.SetAttribute("ActiveChild", panel.ActiveChild.Name);
                }
                rootElement.AppendChild(element);
            }
            doc.Save(xmlFile);
        }

        /// <summary>Applies a layout written by SaveLayoutToXml; panels are found by name, then by ID.</summary>
        public void RestoreLayoutFromXml(string xmlFile)
        {
            // This stub restores only visibility, docked size and front tab, matching what
            // SaveLayoutToXml writes. It leaves each panel's dock side and nesting as the code set
            // them, and it reads its own DockLayout list, unlike DevExpress, which also restores
            // dock positions and floating state from its own layout format.
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFile);
            List<DockPanel> panels = Panels;
            m_initializing = true;
            try
            {
                foreach (XmlElement element in doc.DocumentElement.SelectNodes("Panel"))
                {
                    DockPanel panel = panels.Find(p => p.Name == element.GetAttribute("Name"))
                        ?? panels.Find(p => p.ID.ToString() == element.GetAttribute("ID"));
                    if (panel == null)
                    {
                        continue;
                    }
                    panel.Visibility = (DockVisibility)Enum.Parse(typeof(DockVisibility), element.GetAttribute("Visibility"));
                    panel.DockedSize = new Size(int.Parse(element.GetAttribute("Width")), int.Parse(element.GetAttribute("Height")));
                    string active = element.GetAttribute("ActiveChild");
                    if (active.Length > 0)
                    {
                        panel.ActiveChild = panels.Find(p => p.Name == active);
                    }
                }
            }
            finally
            {
                m_initializing = false;
            }
            Arrange();
        }
    }
}
