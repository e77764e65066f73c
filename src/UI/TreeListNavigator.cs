using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.UI
{
    /// <summary>
    /// A tree of named entries. As the Actions catalogue it lists, under one node per category,
    /// the commands of the command templates, then the working project's components and the
    /// favorite commands; each node's Tag is its TreeListNavigatorDescriptor and its first cell
    /// its name. Other forms (the execution report) fill it with their own nodes instead.
    /// </summary>
    public class TreeListNavigator : TreeList
    {
        public const string ComponentsCategory = "Components";
        public const string FavoritesCategory = "Favorites";

        /// <summary>
        /// Fills the catalogue from the template folder, the project's components folder and the
        /// favorites folder. The categories that were open and the focused entry stay so.
        /// </summary>
        public void LoadActions()
        {
            List<string> expanded = new List<string>();
            foreach (TreeListNode category in Nodes)
            {
                if (category.Expanded)
                {
                    expanded.Add(category.GetDisplayText(0));
                }
            }
            TreeListNode focused = FocusedNode;
            string focusedCategory = focused != null && focused.ParentNode != null ? focused.ParentNode.GetDisplayText(0) : null;
            string focusedName = focused != null ? focused.GetDisplayText(0) : null;

            ClearNodes();
            Dictionary<string, string> iconOfType = new Dictionary<string, string>();
            SortedDictionary<string, List<TreeListNavigatorDescriptor>> categories = ReadTemplates(iconOfType);
            AddEntries(categories, ComponentsCategory, ReadComponents());
            AddEntries(categories, FavoritesCategory, ReadFavorites(iconOfType));
            foreach (string name in Order(categories.Keys))
            {
                TreeListNode category = AppendNode(new object[] { name }, null);
                category.Tag = new TreeListNavigatorDescriptor("category", name, "", "", GetImageIndex("FolderOpen"));
                foreach (TreeListNavigatorDescriptor entry in categories[name])
                {
                    TreeListNode node = AppendNode(new object[] { entry.m_displayname }, category);
                    node.Tag = entry;
                    if (name == focusedCategory && entry.m_displayname == focusedName)
                    {
                        FocusedNode = node;
                    }
                }
                category.Expanded = expanded.Contains(name);
            }
        }

        /// <summary>
        /// Lists the favorites folder again, after a favorite was added or removed.
        /// </summary>
        public void ReloadFavorites()
        {
            LoadActions();
        }

        /// <summary>
        /// The command categories by name, then the components and the favorites.
        /// </summary>
        private static IEnumerable<string> Order(IEnumerable<string> names)
        {
            List<string> ordered = new List<string>();
            foreach (string name in names)
            {
                if (name != ComponentsCategory && name != FavoritesCategory)
                {
                    ordered.Add(name);
                }
            }
            ordered.Add(ComponentsCategory);
            ordered.Add(FavoritesCategory);
            return ordered;
        }

        /// <summary>
        /// One entry per command template that names its category (templates without one, such as
        /// base_command.xml and the inner parts of other commands, are not offered). The name,
        /// icon and help come from the template's first image and its help body.
        /// </summary>
        private SortedDictionary<string, List<TreeListNavigatorDescriptor>> ReadTemplates(Dictionary<string, string> iconOfType)
        {
            SortedDictionary<string, List<TreeListNavigatorDescriptor>> categories = new SortedDictionary<string, List<TreeListNavigatorDescriptor>>();
            string folder = Path.Combine(FileManager.s_initialCurrentPath, "resources", "actions", "definitions");
            foreach (string file in FileManager.GetFiles(folder, "base_*.xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                XmlElement root = doc.DocumentElement;
                string type = root.GetAttribute("type");
                XmlElement image = root.SelectSingleNode("image") as XmlElement;
                string icon = image != null ? image.GetAttribute("name") : type;
                iconOfType[type] = icon;
                string category = root.GetAttribute("category");
                if (category.Length == 0)
                {
                    continue;
                }
                string displayname = image != null ? image.GetAttribute("displayname") : "";
                if (displayname.Length == 0)
                {
                    displayname = icon;
                }
                XmlNode help = root.SelectSingleNode("helpbody");
                string tooltip = help != null ? help.InnerText.Trim() : (image != null ? image.GetAttribute("help") : "");
                AddEntries(categories, category, new List<TreeListNavigatorDescriptor>()
                {
                    new TreeListNavigatorDescriptor("command", displayname, file, tooltip, GetImageIndex(icon))
                });
            }
            foreach (List<TreeListNavigatorDescriptor> entries in categories.Values)
            {
                entries.Sort((a, b) => string.Compare(a.m_displayname, b.m_displayname, StringComparison.CurrentCultureIgnoreCase));
            }
            return categories;
        }

        private static void AddEntries(SortedDictionary<string, List<TreeListNavigatorDescriptor>> categories, string category, List<TreeListNavigatorDescriptor> entries)
        {
            if (!categories.ContainsKey(category))
            {
                categories[category] = new List<TreeListNavigatorDescriptor>();
            }
            categories[category].AddRange(entries);
        }

        /// <summary>
        /// The components saved in the working project, by their name and description.
        /// </summary>
        private List<TreeListNavigatorDescriptor> ReadComponents()
        {
            List<TreeListNavigatorDescriptor> entries = new List<TreeListNavigatorDescriptor>();
            foreach (string file in GetSortedFiles(ProjectManager.sManager.GetComponentFolder(), "*.xml"))
            {
                BriefComponentInfo info = BriefComponentInfo.Read(file);
                entries.Add(new TreeListNavigatorDescriptor("command", info.ToString(), file, info.description, GetImageIndex(info.CommandType)));
            }
            return entries;
        }

        /// <summary>
        /// The favorite commands, each saved in its own file under the name the user gave it.
        /// </summary>
        private List<TreeListNavigatorDescriptor> ReadFavorites(Dictionary<string, string> iconOfType)
        {
            List<TreeListNavigatorDescriptor> entries = new List<TreeListNavigatorDescriptor>();
            foreach (string file in GetSortedFiles(ProjectManager.sManager.getFavoriteFolder(), "*.xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                string icon;
                iconOfType.TryGetValue(doc.DocumentElement.GetAttribute("type"), out icon);
                entries.Add(new TreeListNavigatorDescriptor("command", Path.GetFileNameWithoutExtension(file), file, "", GetImageIndex(icon)));
            }
            return entries;
        }

        /// <summary>
        /// The files of the folder that match the pattern, by name; none when the folder is missing.
        /// </summary>
        internal static string[] GetSortedFiles(string folder, string pattern)
        {
            string[] files = FileManager.GetFiles(folder, pattern);
            Array.Sort(files, StringComparer.CurrentCultureIgnoreCase);
            return files;
        }

        private int GetImageIndex(string icon)
        {
            return ScenarioTreeList.GetImageIndex(StateImageList, icon);
        }
    }
}
