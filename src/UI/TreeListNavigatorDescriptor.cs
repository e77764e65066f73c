namespace ScenarioBuilder.UI
{
    /// <summary>
    /// What a node of the Actions catalogue stands for, kept in the node's Tag. A category node has
    /// the type "category" and no file; an entry has the type "command" and the file its command is
    /// loaded from (a command template, a component or a favorite).
    /// </summary>
    public class TreeListNavigatorDescriptor
    {
        public string m_type;
        public string m_displayname;
        public string m_filename;
        public string m_tooltip;
        /// <summary>
        /// Index of the node's icon in the tree's state image list; -1 for none.
        /// </summary>
        public int m_imageindex;

        public TreeListNavigatorDescriptor(string type, string displayname, string filename, string tooltip, int imageindex)
        {
            m_type = type;
            m_displayname = displayname;
            m_filename = filename;
            m_tooltip = tooltip;
            m_imageindex = imageindex;
        }
    }
}
