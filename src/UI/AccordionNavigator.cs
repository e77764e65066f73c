using System.IO;
using DevExpress.XtraNavBar;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.UI
{
    /// <summary>
    /// The working project's scenarios (first group) and components (second group). Each link's
    /// item carries the BriefComponentInfo of its file in its Tag; a click on a link raises
    /// CommandClicked with it (CommandType "scenario" for a scenario).
    /// </summary>
    public class AccordionNavigator : NavBarControl
    {
        private readonly NavBarGroup m_scenarios = new NavBarGroup("Scenarios");
        private readonly NavBarGroup m_components = new NavBarGroup("Components");

        public event AccordionCommandEventHandler CommandClicked;

        public AccordionNavigator()
        {
            Groups.Add(m_scenarios);
            Groups.Add(m_components);
            LinkClicked += new NavBarLinkEventHandler(OnLinkClicked);
        }

        /// <summary>
        /// Lists the scenario files (.xml and .awf) of the project's scenario folder.
        /// </summary>
        public void PopulateScenarios()
        {
            ClearGroup(m_scenarios);
            foreach (string file in TreeListNavigator.GetSortedFiles(ProjectManager.sManager.GetScenarioFolder(), "*"))
            {
                string extension = Path.GetExtension(file).ToLower();
                if (extension == ".xml" || extension == ".awf")
                {
                    AddLink(m_scenarios, new BriefComponentInfo("", Path.GetFileNameWithoutExtension(file), Path.GetFileName(file), "", "scenario"));
                }
            }
        }

        /// <summary>
        /// Lists the components saved in the project's components folder, by their name.
        /// </summary>
        public void PopulateComponents()
        {
            ClearGroup(m_components);
            foreach (string file in TreeListNavigator.GetSortedFiles(ProjectManager.sManager.GetComponentFolder(), "*.xml"))
            {
                AddLink(m_components, BriefComponentInfo.Read(file));
            }
            // The Actions catalogue lists the components too.
            if (Singleton.s_singleton.GetMainForm() != null && Singleton.s_singleton.GetTreeListNavigator() != null)
            {
                Singleton.s_singleton.GetTreeListNavigator().LoadActions();
            }
        }

        private void ClearGroup(NavBarGroup group)
        {
            foreach (NavBarItemLink link in group.ItemLinks)
            {
                Items.Remove(link.Item);
            }
            group.ItemLinks.Clear();
        }

        private void AddLink(NavBarGroup group, BriefComponentInfo info)
        {
            NavBarItem item = new NavBarItem(info.ToString());
            item.Hint = info.description;
            item.Tag = info;
            Items.Add(item);
            group.ItemLinks.Add(item);
        }

        private void OnLinkClicked(object sender, NavBarLinkEventArgs e)
        {
            if (CommandClicked != null)
            {
                CommandClicked((BriefComponentInfo)e.Link.Item.Tag);
            }
        }
    }
}
