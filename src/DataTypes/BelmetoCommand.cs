/*
 * Defines the abstract base for a scenario command node, which is both a bindable list of its
 * child commands and a data source for a virtual DevExpress TreeList. Its editable values are
 * command members built from two XML prototype files: first base_<type>.xml, then
 * base_command.xml. They are indexed by three maps (plain attributes, single child elements,
 * repeated child elements) and by a load-ordered list that drives the property grid and the
 * description text. Saving writes attributes, then child elements, then array elements, plus a
 * "step" attribute, and loading matches XML names back to members in lowercase. Undo and redo work
 * through XmlDocument snapshots: fromXmlPrototype and fromXmlNode set the baseline,
 * NotifyPropertiesChanged pairs the old and new snapshots, and SetSnapshot restores one.
 * fromXmlPrototype must therefore run before any member is read or loaded.
 */
namespace ScenarioBuilder.DataTypes
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml;
    using DevExpress.XtraTreeList.Nodes;
    using ScenarioBuilder.Utils;
    using Ionic.Zip;
    using DevExpress.XtraTreeList;
    using System.Windows.Forms;
    using System.Linq;

    #endregion

    /// <summary>
    /// The list items are the child commands, and m_parent points back up the tree. Through
    /// IVirtualTreeListData the TreeList asks each node for its children and its cell values, and
    /// the explicit IBindingList members switch editing and removal on and sorting, searching and
    /// adding off.
    /// </summary>
    public abstract class BelmetoCommand : BindingList<BelmetoCommand>, IBindingList, TreeList.IVirtualTreeListData
    {
        /// <summary>
        /// Also forms part of the prototype file name in fromXmlPrototype. After the first
        /// prototype loads, it is replaced by that file's "type" attribute.
        /// </summary>
        protected string m_type;                            //the type of command, i.e. FieldOfView, Aim, MoveTo, etc.
        /// <summary>
        /// Set only through SetParent and cleared by RemoveFromParent. GetParent may report a
        /// different node when this points to an IfCommand, but GetPreviousSibling and
        /// NotifyPropertiesChangedNoUndo use this field directly.
        /// </summary>
        protected BelmetoCommand m_parent;
        /// <summary>
        /// Static, so it is shared by every command. While it is true, each toXmlNode call takes
        /// the next value of ScenarioCommandContainer.s_linenumber as its step.
        /// </summary>
        public static bool s_updatelinenumbers = false;      //only update line numbers before saving

        /// <summary>
        /// Holds the serialized members as they were after the last recorded change.
        /// NotifyPropertiesChanged uses it as the "before" document of the next undo entry.
        /// </summary>
        private XmlDocument m_lastSnapshot; //used for undo/redo

        public string SourceFilePath { get; set; }

        /// <summary>
        /// Refers to the "commentedout" attribute member, fetched at the end of fromXmlPrototype.
        /// It stays null until then, and both accessors below handle that case.
        /// </summary>
        private CommandMember m_commentedout;

        /// <summary>
        /// Only the exact value "1" counts as commented out. "0", an empty value or any other
        /// string gives false, as does a command whose prototype has not been loaded.
        /// </summary>
        public bool IsCommentedOut()
        {
            if (m_commentedout != null && m_commentedout.GetValue() == "1")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing while m_commentedout is null, that is, before fromXmlPrototype has run.
        /// </summary>
        public void SetCommentedOut(bool val)
        {
            if (m_commentedout == null)
            {
                return;
            }
            if (val)
            {
                m_commentedout.SetValue("1", true);
            }
            else
            {
                m_commentedout.SetValue("0", true);
            }
        }

        //call when the items in the list has changed
        protected override void InsertItem(int index, BelmetoCommand item)
        {
            base.InsertItem(index, item);
        }

        //only used when this command is used for anchoring any other command such as go_to_object and go_to_position actions
        protected virtual void RecalculateCoords()
        {

        }

        /// <summary>
        /// Returns -1 until a step is read from XML or assigned during a numbered save. The tree's
        /// Step column shows the value only when it is greater than zero.
        /// </summary>
        public int GetStep()
        {
            return m_step;
        }
        /// <summary>
        /// Keyed by child element name. Each entry holds one element per repeated XML child element
        /// of that name. Lookups during load use the lowercased XML name, so only lowercase keys
        /// are ever matched.
        /// </summary>
        private Dictionary<string, ArrayOfCommandMembersInChildNode> m_arraysOfCommandMembersInChildNode = new Dictionary<string, ArrayOfCommandMembersInChildNode>();

        /// <summary>
        /// Keyed by child element name, with one CommandMembersInChildNode per name.
        /// LoadCommandMembersFromXml checks this map before the arrays and looks keys up in
        /// lowercase.
        /// </summary>
        public Dictionary<string, CommandMembersInChildNode> m_childNodesMap = new Dictionary<string, CommandMembersInChildNode>();

        /// <summary>
        /// Keyed by member name. AddMember overwrites the entry when the same name arrives again,
        /// yet it still appends the new member to the load-ordered list. Load-time lookups use
        /// lowercased XML attribute names.
        /// </summary>
        protected Dictionary<string, CommandMember> m_attributesMap = new Dictionary<string, CommandMember>();

        //this object/ list is the most important one, used for saving and loading commands and displaying command properties in the properties panel.  It maintains the order in the original xml files as far as possible.  Only arraysOfCommandMembersInChildNode and childNodesMap are allowed, not subNodes.  There can be duplications for display purposes.  This list is reset during every command selection change. 
        public List<CommandMemberBase> m_commandMembersObjectSortedByLoad = new List<CommandMemberBase>();

        /// <summary>
        /// Runs parallel to m_displayNames, with one entry per "image" element in load order.
        /// GetIconName and GetDisplayName index both lists with GetActionIndex.
        /// </summary>
        protected List<string> m_imageNames = new List<string>();
        protected List<string> m_displayNames = new List<string>();

        //owing to problems when saving scenes, values in many components like moveto and faceobject, etc, are wrongly stored in child nodes instead of command node.  This is done to solve the problem.
        public string m_haschildren = "0";

        /// <summary>
        /// Receives each prototype's helpbody text when it is not empty, followed by one help name
        /// per image element, in the order the files and elements are read.
        /// </summary>
        List<string> m_helps = new List<string>();

        /// <summary>
        /// Comes from the prototype's "htmlhelp" attribute. An empty string means HasHtmlHelp
        /// reports no HTML help.
        /// </summary>
        private string m_htmlhelp = "";

        /// <summary>
        /// -1 means the command has no step number. The value is written as the "step" attribute on
        /// every toXmlNode call.
        /// </summary>
        private int m_step = -1;

        /// <summary>
        /// -1 means no time has been recorded. The "Exec time" column shows this value divided by
        /// 1000 and leaves the cell blank for negatives.
        /// </summary>
        private int m_lastExecTime = -1;

        public void SetLastExecTime(int time)
        {
            m_lastExecTime = time;
        }

        public int GetLastExecTime()
        {
            return m_lastExecTime;
        }

        private bool m_nodeSelected = false;
        private bool m_nodeFocused = false;
        private bool m_nodeExpanded = false;
        /// <summary>
        /// Guards LoadNodeInfo, so a node that was never saved keeps whatever state the TreeList
        /// gave it.
        /// </summary>
        private bool m_nodeInfoSaved = false;

        /// <summary>
        /// Copies the TreeList node's selection, focus and expansion into this command so
        /// LoadNodeInfo can later apply them to a node.
        /// </summary>
        public void SaveNodeInfo(TreeListNode node)
        {
            m_nodeSelected = node.Selected;
            m_nodeFocused = node.Focused;
            m_nodeExpanded = node.Expanded;
            m_nodeInfoSaved = true;
        }

        /// <summary>
        /// Only the first member set sticks, and fromXmlPrototype resets it to null.
        /// BuildCustomDataForGridSimple shows this member in preference to the first visible one.
        /// </summary>
        private CommandMemberBase m_selectedCommandMember = null;

        /// <summary>
        /// Restores only selection and expansion. Focus is stored but not applied here.
        /// </summary>
        public void LoadNodeInfo(TreeListNode node)
        {
            if (m_nodeInfoSaved)
            {
                node.Selected = m_nodeSelected;
                node.Expanded = m_nodeExpanded;
            }
        }

        /// <summary>
        /// Returns null for the first child or a command with no parent. It indexes m_parent
        /// directly rather than GetParent, so under an IfCommand it looks at the If's own list.
        /// </summary>
        public BelmetoCommand GetPreviousSibling()
        {
            if (m_parent != null)
            {
                int theIndex = m_parent.IndexOf(this);
                if (theIndex > 0)
                {
                    return m_parent[theIndex - 1];
                }
            }
            return null;
        }

        /// <summary>
        /// Checks only direct children, comparing their type with "onfail" case-insensitively.
        /// Grandchildren are not searched.
        /// </summary>
        public bool HasAlreadyOnFailBlock()
        {
            foreach (BelmetoCommand command in this)
            {
                if(command.GetCommandType().ToLower().CompareTo("onfail") == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like HasAlreadyOnFailBlock, but matches the type "throwerror" among direct children
        /// only.
        /// </summary>
        public bool HasAlreadyThrowError()
        {
            foreach(BelmetoCommand command in this)
            {
                if(command.GetCommandType().ToLower().CompareTo("throwerror") == 0)
                {
                    return true;
                }
            }
            return false;
        }

        //convenient string representation, helps debug over not work
        public override string ToString()
        {
            // A name member that exists but is empty yields an empty string. The type is used only
            // when there is no name member at all.
            if (GetAttributeMemberIfExists("name") != null)
            {
                return GetAttributeMemberIfExists("name").GetValue();
            }
            return CommandType;
        }

        /// <summary>
        /// Returns null instead of throwing when no child element of that name was declared by the
        /// prototypes.
        /// </summary>
        public CommandMembersInChildNode GetCommandMembersInChildNodeIfExists(string name)
        {
            if (m_childNodesMap.ContainsKey(name))
            {
                return m_childNodesMap[name];
            }
            return null;
        }

        /// <summary>
        /// First call wins. Later calls are ignored until fromXmlPrototype clears the field.
        /// </summary>
        public void SetSelectedCommandMember(CommandMemberBase member)
        {
            if (m_selectedCommandMember == null)
            {
                m_selectedCommandMember = member;
            }
        }

        CommandMemberBase m_quickAddCommandMember = null;

        /// <summary>
        /// First call wins, as for the selected member. Once set, BuildCustomDataForGridSimple
        /// returns null.
        /// </summary>
        public void SetQuickAddCommandMember(CommandMemberBase member)
        {
            if (m_quickAddCommandMember == null)
            {
                m_quickAddCommandMember = member;
            }
        }

        List<CommandMemberBase> m_quickAddInGridCommandMembers = new List<CommandMemberBase>();

        /// <summary>
        /// Accumulates rather than replacing, so a member passed twice is shown twice.
        /// fromXmlPrototype empties the list.
        /// </summary>
        public void SetQuickAddInGridCommandMember(CommandMemberBase member)
        {
            m_quickAddInGridCommandMembers.Add(member);
        }

        /// <summary>
        /// Checks in priority order. A quick-add member gives null. Quick-add grid members give one
        /// CustomClass holding all of them. Otherwise one CustomClass is built for the selected
        /// member, or for the first visible entry in load order. Example: if the sorted list is
        /// [hidden attribute, visible child node, visible attribute], the child node is chosen.
        /// </summary>
        public virtual object BuildCustomDataForGridSimple()
        {
            if (m_quickAddCommandMember != null)
            {
                //quickAddCommandMember being not null means the grid will only allow adding which allows the user to select a certain file (transform or trigger) and add it to the command, when the command is added, the source file will be load again and effectively replace the existing config in the command.  This works only for filters and channels.  That's why there's a catch all else to just display the command top level config and hide other command members
                return null;
            }
            if (m_quickAddInGridCommandMembers.Count > 0)
            {
                //this is for add buttons in the grid panel
                CustomClass ret = new CustomClass();
                foreach (CommandMemberBase commandMemberBase in m_quickAddInGridCommandMembers)
                {
                    AddCommandMemberBaseToCustomClass(ret, commandMemberBase);
                }
                return ret;
            }

            CommandMemberBase selected = null;
            //if one or some command member have been selected and the selected member is not hidden, then change the default displayed command member to selected command member, if the selected command member is hidden, then iterate the m_commandMembersObjectSortedByLoad and take the first one that is not hidden and use it to replace the selected one
            if (m_selectedCommandMember != null)
            {
                selected = m_selectedCommandMember;
            }
            if (selected == null)
            {
                // Walks the load-ordered entries and stops at the first one that is not hidden,
                // whichever of the three member kinds it is. An entry of any other type is passed
                // over.
                foreach (object aCommandMemberBase in m_commandMembersObjectSortedByLoad)
                {
                    CommandMember commandMember = aCommandMemberBase as CommandMember;
                    if (commandMember != null)
                    {
                        if (commandMember.IsHidden() == true)
                        {
                            continue;
                        }
                        selected = commandMember;
                        break;
                    }

                    CommandMembersInChildNode commandMembersInChildNode = aCommandMemberBase as CommandMembersInChildNode;
                    if (commandMembersInChildNode != null && !commandMembersInChildNode.IsHidden())
                    {
                        selected = commandMembersInChildNode;
                        break;
                    }

                    ArrayOfCommandMembersInChildNode arrayOfCommandMembersInChildNode = aCommandMemberBase as ArrayOfCommandMembersInChildNode;
                    if (arrayOfCommandMembersInChildNode != null && !arrayOfCommandMembersInChildNode.IsHidden())
                    {
                        selected = arrayOfCommandMembersInChildNode;
                        break;
                    }
                }
            }
            // A selected member that is itself hidden still produces a CustomClass, but an empty
            // one, because AddCommandMemberBaseToCustomClass skips hidden members. Null comes back
            // only when nothing was found.
            if (selected != null)
            {
                CustomClass ret = new CustomClass();
                AddCommandMemberBaseToCustomClass(ret, selected);
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Dispatches on the runtime type. A plain member becomes one CustomProperty carrying its
        /// read-only flag, while child nodes and arrays add their own properties through
        /// BuildCustomDataForGrid. Hidden entries and objects of any other type add nothing.
        /// </summary>
        protected void AddCommandMemberBaseToCustomClass(CustomClass rootClass, object obj)
        {
            CommandMember commandMember = obj as CommandMember;
            if (commandMember != null)
            {
                if (!commandMember.IsHidden())
                {
                    rootClass.Add(new CustomProperty(commandMember.IsReadOnly, true, commandMember, rootClass));
                }
            }
            else
            {
                CommandMembersInChildNode commandMembersInChildNode = obj as CommandMembersInChildNode;
                if (commandMembersInChildNode != null && (!commandMembersInChildNode.IsHidden()))
                {
                    commandMembersInChildNode.BuildCustomDataForGrid(rootClass);
                }
                else
                {
                    ArrayOfCommandMembersInChildNode arrayOfCommandMembersInChildNode = obj as ArrayOfCommandMembersInChildNode;
                    if (arrayOfCommandMembersInChildNode != null && (!arrayOfCommandMembersInChildNode.IsHidden()))
                    {
                        arrayOfCommandMembersInChildNode.BuildCustomDataForGrid(rootClass);
                    }
                }
            }
        }
        //when one command can have more than one major communication node under command
        public virtual object BuildCustomDataForGrid()
        {
            CustomClass rootClass = new CustomClass();
            foreach (object aCommandMemberBase in m_commandMembersObjectSortedByLoad)
            {
                AddCommandMemberBaseToCustomClass(rootClass, aCommandMemberBase);
            }
            return rootClass;
        }

        //used for sorting commands with the same parent, this is just a default index multiplier.
        public virtual int SortIndex()
        {
            return 1;
        }

        /// <summary>
        /// Mirrors the exclusion rule in GetCommandMemberDescription. Empty values and unchecked
        /// "check" editors (value "0") never count, and only ShowsInDescription values 1, 2 and 3
        /// do.
        /// </summary>
        private bool HasCommandMemberDescription(CommandMember commandMember)
        {
            if (commandMember.GetValue().Length == 0 || (commandMember.GetEditor() == "check" && commandMember.GetValue() == "0"))
            {
                return false;
            }
            int showsInDescription = commandMember.ShowsInDescription();
            if (showsInDescription == 1)
            {
                return true;
            }
            if (showsInDescription == 2)
            {
                return true;
            }
            if (showsInDescription == 3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each mode contributes one piece followed by ", ": mode 1 uses the value, mode 2 the
        /// display name, and mode 3 the value passed through FileManager.StripPath. Example: in
        /// mode 1 the value "5" gives "5, ". Any other mode, an empty value or an unchecked
        /// checkbox gives "".
        /// </summary>
        private string GetCommandMemberDescription(CommandMember commandMember)
        {
            string ret = "";
            //check for exclusion attributes, controlled by cpp command itself so we don't have to hard-code here, but pass it into the commandMember instance
            if (commandMember.GetValue().Length == 0 || (commandMember.GetEditor() == "check" && commandMember.GetValue() == "0"))
            {
                return ret;
            }
            int showsInDescription = commandMember.ShowsInDescription();
            if (showsInDescription == 1)
            {
                ret += commandMember.GetValue();
                ret += ", ";
            }
            else if (showsInDescription == 2)
            {
                ret += commandMember.GetDisplayName();
                ret += ", ";
            }
            else if (showsInDescription == 3)
            {
                string tmpfilename = commandMember.GetValue();
                tmpfilename = FileManager.StripPath(tmpfilename);
                ret += tmpfilename;
                ret += ", ";
            }
            return ret;
        }

        /// <summary>
        /// Flattens members in load order. Child nodes contribute their members, and arrays
        /// contribute the members of each element in m_commandMembersInChildNode, so an array with
        /// no elements adds nothing. Entries listed twice in the sorted list add their members
        /// twice.
        /// </summary>
        public List<CommandMember> GetAllCommandMembers()
        {
            List<CommandMember> rets = new List<CommandMember>();
            foreach (object aCommandMemberBase in m_commandMembersObjectSortedByLoad)
            {
                CommandMember commandMember = aCommandMemberBase as CommandMember;
                if (commandMember != null)
                {
                    rets.Add(commandMember);
                    continue;
                }

                CommandMembersInChildNode commandMembersInChildNode = aCommandMemberBase as CommandMembersInChildNode;
                if (commandMembersInChildNode != null)
                {
                    foreach (CommandMember childMember in commandMembersInChildNode.m_commandMembers)
                    {
                        rets.Add(childMember);
                    }
                    continue;
                }

                ArrayOfCommandMembersInChildNode arrayOfCommandMembersInChildNode = aCommandMemberBase as ArrayOfCommandMembersInChildNode;
                if (arrayOfCommandMembersInChildNode != null)
                {
                    foreach (CommandMembersInChildNode element in arrayOfCommandMembersInChildNode.m_commandMembersInChildNode)
                    {
                        foreach (CommandMember elementMember in element.m_commandMembers)
                        {
                            rets.Add(elementMember);
                        }
                    }
                }
            }
            return rets;
        }

        //go and check all command members' show_in_description attribute, if all are 0, then inline description editor will be disabled, if more than one share show_in_description, then no description editor and no custom or default handling, if only one is show_in_description then handle it in the special description editor when ReturnBasicDescriptionOnly returns true
        public CommandMember HasEditableDescription()
        {
            int describedCount = 0;
            CommandMember ret = null;
            // The hidden flag is not checked here, unlike in GetDescription. A hidden member that
            // is described still counts toward describedCount.
            foreach (CommandMember commandMember in GetAllCommandMembers())
            {
                if (HasCommandMemberDescription(commandMember))
                {
                    ret = commandMember;
                    describedCount++;
                }
            }
            if (describedCount == 1)
            {
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Joins the pieces of every visible member and then cuts the trailing ", ". Example: the
        /// pieces "5, " and "fast, " give "5, fast".
        /// </summary>
        public string GetDescription()
        {
            string text = "";
            foreach (CommandMember commandMember in GetAllCommandMembers())
            {
                if (commandMember.IsHidden() == false)
                {
                    text += GetCommandMemberDescription(commandMember);
                }
            }
            if (text.Length > 2)
            {
                text = text.Substring(0, text.Length - 2);
            }
            return text;
        }

        /// <summary>
        /// Same value as GetCommandType.
        /// </summary>
        public string CommandType
        {
            get
            {
                return m_type;
            }
        }

        /// <summary>
        /// Makes CanHaveChildren return true, whatever the prototype declared.
        /// </summary>
        public void SetHasChildren()
        {
            m_haschildren = "1";
        }

        /// <summary>
        /// Returns the prototype's htmlhelpwidth and htmlhelpheight. The fields start at 0.
        /// </summary>
        public void GetHelpSize(ref int width, ref int height)
        {
            width = m_helpwidth;
            height = m_helpheight;
        }

        public bool HasHtmlHelp()
        {
            return m_htmlhelp.Length > 0;
        }

        public string GetHtmlHelp()
        {
            return m_htmlhelp;
        }

        int m_helpwidth = 0;
        int m_helpheight = 0;

        /// <summary>
        /// Loads one prototype file into the maps. Only a root element named "command"
        /// (case-insensitive) is processed. Its direct element children are dispatched by name:
        /// commandmember to AddMember, array and child to a new or reused entry, and image to the
        /// name lists. Because fromXmlPrototype calls this twice, base_command.xml members follow
        /// the type-specific ones in load order. Any exception is shown in a message box and
        /// rethrown, which stops fromXmlPrototype at the failing file.
        /// </summary>
        private void LoadPrototypeFile(string prototypeFile, ref string typeName)
        {
            try
            {
                //try to open the commands and load them into BelmetoCommands in sequence
                XmlDocument xmldoc = new XmlDocument();

                xmldoc.Load(prototypeFile);

                XmlElement node = xmldoc.DocumentElement;
                if (node.Name.ToLower() == "command")
                {
                    node.getAttributeValue("haschildren", ref m_haschildren);
                    node.getAttributeValue("htmlhelp", ref m_htmlhelp);
                    node.getIntAttributeValue("htmlhelpwidth", ref m_helpwidth);
                    node.getIntAttributeValue("htmlhelpheight", ref m_helpheight);
                    node.getAttributeValue("type", ref typeName);
                    string helpBody = ReadHelpBody(node);
                    if (!string.IsNullOrEmpty(helpBody))
                    {
                        m_helps.Add(helpBody);
                    }

                    // Comments and other non-element nodes under the root are skipped.
                    foreach (XmlElement xmlnode in node.ChildNodes.OfType<XmlElement>())
                    {
                        if (xmlnode.Name.ToLower() == "commandmember")
                        {
                            CommandMember commandMember = new CommandMember();
                            commandMember.SetParentCommand(this);
                            commandMember.fromXmlPrototype(xmldoc, xmlnode);
                            AddMember(commandMember);
                        }
                        
                        if(xmlnode.Name.ToLower() == "array")
                        {
                            // An array element without a "name" attribute throws here. The catch
                            // below reports and rethrows that error.
                            string nodename = xmlnode.Attributes["name"].Value;
                            // An array already created by AddMember for this name is reused. The
                            // new definition is merged into it, and no second entry goes into the
                            // sorted list.
                            if (!m_arraysOfCommandMembersInChildNode.ContainsKey(nodename))
                            {
                                CreateArrayOfCommandMembersInChildNode(nodename);
                                m_arraysOfCommandMembersInChildNode[nodename].SetParentCommand(this);
                                m_commandMembersObjectSortedByLoad.Add(m_arraysOfCommandMembersInChildNode[nodename]);
                            }
                            m_arraysOfCommandMembersInChildNode[nodename].fromXmlPrototype(xmldoc, xmlnode);
                        }

                        if (xmlnode.Name.ToLower() == "child")
                        {
                            // Child elements follow the same rule: a name already mapped, for
                            // example by a commandmember that targets this child node, is merged
                            // into the existing entry instead of being added again.
                            string childNodeName = xmlnode.Attributes["name"].Value;
                            if (!m_childNodesMap.ContainsKey(childNodeName))
                            {
                                m_childNodesMap.Add(childNodeName, new CommandMembersInChildNode(childNodeName));
                                m_childNodesMap[childNodeName].SetParentCommand(this);
                                m_childNodesMap[childNodeName].fromXmlPrototype(xmldoc, xmlnode);
                                m_commandMembersObjectSortedByLoad.Add(m_childNodesMap[childNodeName]);
                            }
                            m_childNodesMap[childNodeName].fromXmlPrototype(xmldoc, xmlnode);
                        }

                        // Attribute names are compared in lowercase. The display name falls back
                        // to the name, and the help name falls back to the display name. Example:
                        // <image name="aim"/> adds "aim" to all three lists.
                        if (xmlnode.Name.ToLower() == "image")
                        {
                            string name = "";
                            string displayname = "";
                            string helpname = "";

                            XmlAttributeCollection coll = xmlnode.Attributes;
                            foreach (XmlAttribute xmlattr in coll)
                            {
                                string attrname = xmlattr.Name.ToLower();
                                if (attrname.CompareTo("name") == 0)
                                {
                                    name = xmlattr.Value;
                                }
                                if (attrname.CompareTo("displayname") == 0)
                                {
                                    displayname = xmlattr.Value;
                                }
                                if (attrname.CompareTo("help") == 0)
                                {
                                    helpname = xmlattr.Value;
                                }
                            }
                            if (displayname.Length == 0)
                            {
                                displayname = name;
                            }
                            if (helpname.Length == 0)
                            {
                                helpname = displayname;
                            }
                            m_imageNames.Add(name);
                            m_displayNames.Add(displayname);
                            m_helps.Add(helpname);
                        }
                    }
                }
                // Runs after each prototype file, so m_name points to whichever "name" attribute
                // member is in the map at that moment.
                if (m_attributesMap.ContainsKey("name") == true)
                {
                    m_name = GetAttributeMember("name");
                }
            }
            catch (System.Exception e)
            {
                TopMostMessageBox.Show(e.Message, "Error!", System.Windows.Forms.MessageBoxButtons.OK);
                throw e;
            }
        }

        /// <summary>
        /// Returns "" while no name attribute member exists. GetName, by contrast, returns "" in
        /// every case.
        /// </summary>
        public string GetItemName()
        {
            if (m_name == null)
            {
                return "";
            }
            return m_name.GetValue();
        }

        /// <summary>
        /// The XPath is relative and case-sensitive, so only a direct child element spelled
        /// "helpbody" is read. Its InnerText includes any nested text.
        /// </summary>
        private string ReadHelpBody(XmlElement root)
        {
            XmlNode node = root.SelectSingleNode("helpbody");
            if (node != null)
            {
                return node.InnerText;
            }
            return "";
        }

        /// <summary>
        /// Clears the quick-add and selection state, then loads the type-specific prototype, whose
        /// name is built from m_type under the startup path, followed by the shared
        /// base_command.xml. m_type must already be set, for example through SetType. This method
        /// does not clear the load-ordered list or the image, display and help lists, so each call
        /// appends to them.
        /// </summary>
        public virtual void fromXmlPrototype()
        {
            m_quickAddInGridCommandMembers.Clear();
            m_quickAddCommandMember = null;
            m_selectedCommandMember = null;
            //other commands, such as those come from usercomponents will have only 2 layers of commands, there will be only one prototype file and one root, add subroot to the root.
            string prototypeFile = FileManager.s_initialCurrentPath + "resources\\actions\\definitions\\base_" + m_type + ".xml";

            string tmptypename = "";

            LoadPrototypeFile(prototypeFile, ref tmptypename);

            // m_type takes the first file's "type" attribute. Anything the second call later
            // writes into tmptypename is not copied back.
            m_type = tmptypename;

            //another prototype must be loaded, and that is the root prototype which applies to all other commands
            prototypeFile = FileManager.s_initialCurrentPath + "resources\\actions\\definitions\\base_command.xml";
            LoadPrototypeFile(prototypeFile, ref tmptypename);

            // Uses GetAttributeMember, which throws KeyNotFoundException if neither prototype
            // defines "commentedout". The snapshot that follows becomes the undo baseline.
            m_commentedout = GetAttributeMember("commentedout");
            m_lastSnapshot = GetSnapshot();
        }

        /// <summary>
        /// The base GetActionIndex returns 0, so the first image element is used. An index outside
        /// the list gives the literal "wrong".
        /// </summary>
        public virtual string GetIconName()
        {
            int actionIndex = GetActionIndex();
            if (actionIndex < 0 || actionIndex >= m_imageNames.Count)
            {
                return "wrong";
            }
            return m_imageNames[actionIndex];
        }

        /// <summary>
        /// Falls back to the command type when there is no display name for the current variant.
        /// </summary>
        public virtual string GetDisplayName()
        {
            int actionIndex = GetActionIndex();
            if (actionIndex < 0 || actionIndex >= m_displayNames.Count)
            {
                return m_type;
            }
            return m_displayNames[actionIndex];
        }

        /// <summary>
        /// An index outside m_helps gives the literal "unrecognized".
        /// </summary>
        public string GetHelp()
        {
            int helpIndex = GetHelpIndex();
            if (helpIndex < 0 || helpIndex >= m_helps.Count)
            {
                return "unrecognized";
            }
            return m_helps[helpIndex];
        }

        //command could have different images and help and display names according to different attributes and texts, index is passed from m_node to implement differences, this refers to node[?]
        private int GetHelpIndex()
        {
            // The helps are listed with the images and display names, one per variant.
            return GetActionIndex();
        }

        //command could have different images and help and display names according to different attributes and texts, index is passed from m_node to implement differences, this refers to node[?]
        protected virtual int GetActionIndex()
        {
            // The base class always selects the first variant. Subclasses override this to choose
            // another image, display name and help entry.
            return 0;
        }

        /// <summary>
        /// The base does nothing, so RemoveFromParent detaches a command only when the parent's
        /// type overrides this method.
        /// </summary>
        public virtual void RemoveChild(BelmetoCommand childToBeRemoved)
        {
            //does nothing by default
        }

        /// <summary>
        /// Serves as the root element for both SaveCommand and GetSnapshot, so every snapshot
        /// carries a "type" attribute. On reload that attribute is ignored unless a main attribute
        /// is also named "type".
        /// </summary>
        public virtual XmlElement CreateSubNodeForToXml(XmlDocument xmldoc)
        {
            XmlElement element = xmldoc.CreateElement("command");
            element.SetAttribute("type", GetCommandType());
            return element;
        }

        /// <summary>
        /// The order matters. The component is marked as edited, the index is taken before removal
        /// so undo can reinsert the command at the same place, the RemoveCommand goes onto the undo
        /// list, and only then does the parent detach the command and m_parent get cleared. Nothing
        /// happens when there is no parent.
        /// </summary>
        public void RemoveFromParent()
        {
            if (m_parent == null)
            {
                return;
            }
            Singleton.s_singleton.GetMainForm().editChangedDefineComponent(Singleton.s_singleton.GetSelectedScenarioTreeList().getName(), true);
            int nodeIndex = GetParent().IndexOf(this);
            RemoveCommand removeCommand = new RemoveCommand();
            removeCommand.m_command = this;
            // The `as` cast leaves m_parentCommand null when the parent is not a CommandContainer.
            removeCommand.m_parentCommand = m_parent as CommandContainer;
            removeCommand.m_nodeIndex = nodeIndex;
            DoUndoList.Current.AddToUndoList(removeCommand);
            GetParent().RemoveChild(this);
            m_parent = null;
        }

        /// <summary>
        /// Used by undo and redo. Arrays are emptied first because LoadCommandMembersFromXml appends
        /// one element per XML child. Without this, restoring a snapshot would duplicate the array
        /// entries. Other members are only overwritten when they appear in the snapshot.
        /// </summary>
        public void SetSnapshot(XmlDocument snapshot)
        {
            // Making the restored document the baseline means the next NotifyPropertiesChanged
            // records it as its "before" state.
            m_lastSnapshot = snapshot;

            foreach (KeyValuePair<string, ArrayOfCommandMembersInChildNode> array in m_arraysOfCommandMembersInChildNode)
            {
                array.Value.m_commandMembersInChildNode.Clear();
            }
            // An empty member is left out of a snapshot, so every member is emptied first.
            foreach (CommandMember member in m_attributesMap.Values.Concat(m_childNodesMap.Values.SelectMany(child => child.m_commandMembers)))
            {
                member.SetValue("", false);
            }

            // Members and array elements now hold only what the snapshot contains, since
            // everything was emptied above and LoadCommandMembersFromXml writes only values that
            // are present.
            this.LoadCommandMembersFromXml(snapshot.DocumentElement);
        }

        /// <summary>
        /// Call this after a member has already changed. The previous baseline becomes the "before"
        /// document, and a fresh snapshot becomes both the "after" document and the new baseline.
        /// Then the component is flagged as edited, the graphical view is refreshed if it is
        /// active, the undo entry is pushed and the parent is told the row changed.
        /// </summary>
        public virtual void NotifyPropertiesChanged(CommandMember property)
        {
            ChangeProperties changeProperties = new ChangeProperties();
            changeProperties.m_beforeDocument = m_lastSnapshot;
            m_lastSnapshot = GetSnapshot();
            changeProperties.m_afterDocument = m_lastSnapshot;
            changeProperties.m_command = this;
            Singleton.s_singleton.GetMainForm().editChangedDefineComponent(Singleton.s_singleton.GetSelectedScenarioTreeList().getName(), true);
            if (Singleton.s_singleton.GetMainForm().m_scenariolayoutview == ScenarioLayoutView.Graphical)
            {
                Singleton.s_singleton.GetMainForm().updateScenarioGraphicalView(this);
            }
            DoUndoList.Current.AddToUndoList(changeProperties);
            NotifyPropertiesChangedNoUndo();
        }

        /// <summary>
        /// Static, so setting it to true suppresses ItemChanged events from every command until it
        /// is reset.
        /// </summary>
        public static bool NoPropertyNotify = false;

        /// <summary>
        /// Raises ItemChanged on m_parent at this command's index so bound views refresh the row.
        /// Nothing is raised for a command without a parent, or while NoPropertyNotify is true.
        /// </summary>
        public void NotifyPropertiesChangedNoUndo()
        {
            if (m_parent != null)
            {
                int nodeIndex = m_parent.IndexOf(this);
                if (NoPropertyNotify == false)
                {
                    m_parent.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, nodeIndex));
                }
            }
        }

        /// <summary>
        /// True only for the exact string "1". The string comes from the prototype or from
        /// SetHasChildren.
        /// </summary>
        protected virtual bool CanHaveChildren()
        {
            if (m_haschildren == "1")
            {
                return true;
            }
            return false;
        }

        public virtual bool CanBeCopied()
        {
            return true;
        }

        public virtual bool CanBeCut()
        {
            return true;
        }

        /// <summary>
        /// In the base, any command can be copied, cut and dropped, but nothing can be dropped onto
        /// it. Subclasses override these to allow or restrict drag and drop.
        /// </summary>
        public virtual bool CanAcceptDropFrom(BelmetoCommand source)
        {
            return false;
        }

        public virtual bool CanBeDroppedOnto(BelmetoCommand target)
        {
            return true;
        }

        /// <summary>
        /// For a child of an IfCommand whose type is not "then", this returns the If's first child
        /// instead of the If itself. That matches VirtualTreeGetChildNodes, which lists an If's
        /// children from its first child. Indexing an IfCommand that has no children throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public BelmetoCommand GetParent()
        {
            if (m_parent is IfCommand)
            {
                if (GetCommandType() != "then")
                {
                    return m_parent[0];
                }
            }
            return m_parent;
        }

        /// <summary>
        /// The base returns -1 for every source and position.
        /// </summary>
        public virtual int DropHere(BelmetoCommand source, BelmetoCommand position)
        {
            return -1;
        }

        public void SetParent(BelmetoCommand parent)
        {
            m_parent = parent;
        }

        public string GetCommandType()
        {
            return m_type;
        }

        /// <summary>
        /// Returns null for an unknown name, whereas GetAttributeMember throws.
        /// </summary>
        public ArrayOfCommandMembersInChildNode GetArrayOfCommandMembersInChildNode(string name)
        {
            if (!m_arraysOfCommandMembersInChildNode.ContainsKey(name))
            {
                return null;
            }
            return m_arraysOfCommandMembersInChildNode[name];
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown name. Use GetAttributeMemberIfExists for
        /// members that may be missing.
        /// </summary>
        public CommandMember GetAttributeMember(string name)
        {
            return m_attributesMap[name];
        }

        public CommandMember GetAttributeMemberIfExists(string name)
        {
            if (m_attributesMap.ContainsKey(name))
            {
                return m_attributesMap[name];
            }
            return null;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so every caller checks ContainsKey first.
        /// </summary>
        private void CreateArrayOfCommandMembersInChildNode(string node)
        {
            m_arraysOfCommandMembersInChildNode.Add(node, new ArrayOfCommandMembersInChildNode(node));
        }

        /// <summary>
        /// An ATTRIBUTE member goes into the attribute map and the load-ordered list. A child-node
        /// member goes into the prototype of its array, or into its single child node, and that
        /// container joins the load-ordered list only when it is first created. Example: two
        /// non-array members with m_childNode "pos" create one "pos" entry holding both. Any other
        /// m_isFrom value is ignored.
        /// </summary>
        public void AddMember(CommandMember commandMember)
        {
            if (commandMember.m_isFrom == CommandMemberIsFrom.ATTRIBUTE)
            {
                m_attributesMap[commandMember.GetName()] = commandMember;
                m_commandMembersObjectSortedByLoad.Add(commandMember);
                return;
            }

            if (commandMember.m_isFrom == CommandMemberIsFrom.ATTRIBUTEINCHILDNODE || commandMember.m_isFrom == CommandMemberIsFrom.TEXTINCHILDNODE)
            {
                if (commandMember.IsArray())
                {
                    if (!m_arraysOfCommandMembersInChildNode.ContainsKey(commandMember.m_childNode))
                    {
                        CreateArrayOfCommandMembersInChildNode(commandMember.m_childNode);
                        m_commandMembersObjectSortedByLoad.Add(m_arraysOfCommandMembersInChildNode[commandMember.m_childNode]);
                    }
                    ArrayOfCommandMembersInChildNode arrayOfCommandMembersInChildNode = m_arraysOfCommandMembersInChildNode[commandMember.m_childNode];
                    CommandMembersInChildNode newPrototypeCommandMembersInChildNode = arrayOfCommandMembersInChildNode.GetPrototype();
                    newPrototypeCommandMembersInChildNode.AddCommandMember(commandMember);
                }
                else
                {
                    if (!m_childNodesMap.ContainsKey(commandMember.m_childNode))
                    {
                        m_childNodesMap.Add(commandMember.m_childNode, new CommandMembersInChildNode(commandMember.m_childNode));
                        m_commandMembersObjectSortedByLoad.Add(m_childNodesMap[commandMember.m_childNode]);
                    }
                    m_childNodesMap[commandMember.m_childNode].AddCommandMember(commandMember);
                }
            }
        }

        public bool MainAttributeExists(string attribute)
        {
            if (m_attributesMap.ContainsKey(attribute) == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Callers check MainAttributeExists first, because this indexer throws for a missing name.
        /// </summary>
        private CommandMember GetMainAttribute(string attribute)
        {
            return m_attributesMap[attribute];
        }

        /// <summary>
        /// Writes this command alone as a file with an XML declaration. Because it goes through the
        /// virtual toXmlNode, subclasses can add their own content, and a save with
        /// s_updatelinenumbers set also takes a step number.
        /// </summary>
        public void SaveCommand(string filename)
        {
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", null, null);
            xmldoc.AppendChild(xmldecl);
            var rootnode = CreateSubNodeForToXml(xmldoc);
            this.toXmlNode(xmldoc, rootnode);
            xmldoc.AppendChild(rootnode);
            xmldoc.Save(filename);
        }

        public void SetType(string type)
        {
            m_type = type;
        }

        /// <summary>
        /// Always returns an empty string. The "name" attribute is read through GetItemName.
        /// </summary>
        public string GetName()
        {
            return "";
        }

        /// <summary>
        /// Serializes only the command members, not step numbers or child commands, because it
        /// calls SaveCommandMembersToXml rather than toXmlNode. Undo snapshots therefore never
        /// touch numbering or the tree structure.
        /// </summary>
        public XmlDocument GetSnapshot()
        {
            XmlDocument doc = new XmlDocument();

            XmlElement nodeToSave = CreateSubNodeForToXml(doc);
            doc.AppendChild(nodeToSave);
            SaveCommandMembersToXml(doc, nodeToSave);
            return doc;
        }

        /// <summary>
        /// Output order is fixed (attributes, then single child elements, then array elements)
        /// regardless of load order. Every mapped child node is written as an element even if its
        /// members write nothing. Example: an array "point" with three elements produces three
        /// &lt;point&gt; elements.
        /// </summary>
        public void SaveCommandMembersToXml(XmlDocument xmldoc, XmlElement node)
        {
            //these command members should not have duplicates
            foreach (KeyValuePair<string, CommandMember> attribute in m_attributesMap)
            {
                attribute.Value.toXmlNode(xmldoc, node);
            }

            foreach (KeyValuePair<string, CommandMembersInChildNode> childNode in m_childNodesMap)
            {
                CommandMembersInChildNode childMembers = childNode.Value;
                // Every increment of the shared XmlUtils.s_indentValue is matched by a decrement
                // within the same loop pass, so the counter ends where it started.
                XmlUtils.s_indentValue++;
                XmlUtils.AddIndentationtoXml(xmldoc, node);
                XmlElement newNode = xmldoc.CreateElement(childNode.Key);
                node.AppendChild(newNode);
                foreach (CommandMember commandMember in childMembers.m_commandMembers)
                {
                    commandMember.toXmlNode(xmldoc, newNode);
                }
                XmlUtils.s_indentValue--;
            }

            foreach (KeyValuePair<string, ArrayOfCommandMembersInChildNode> array in m_arraysOfCommandMembersInChildNode)
            {
                foreach (CommandMembersInChildNode element in array.Value.m_commandMembersInChildNode)
                {
                    XmlUtils.s_indentValue++;
                    XmlUtils.AddIndentationtoXml(xmldoc, node);
                    XmlElement newNode = xmldoc.CreateElement(array.Key);
                    node.AppendChild(newNode);
                    foreach (CommandMember commandMember in element.m_commandMembers)
                    {
                        commandMember.toXmlNode(xmldoc, newNode);
                    }
                    XmlUtils.s_indentValue--;
                }
            }
            XmlUtils.AddIndentationtoXml(xmldoc, node);
        }

        /// <summary>
        /// With numbering on, the shared counter is read and then incremented. Example: if the
        /// counter is 7, this command gets step 7 and the next one gets 8, and its row is then
        /// refreshed. The "step" attribute is always written, as "-1" when the command was never
        /// numbered.
        /// </summary>
        public virtual void toXmlNode(XmlDocument xmldoc, XmlElement node)
        {
            SaveCommandMembersToXml(xmldoc, node);

            if (s_updatelinenumbers)
            {
                m_step = ScenarioCommandContainer.s_linenumber;
                ScenarioCommandContainer.s_linenumber++;
                NotifyPropertiesChangedNoUndo();
            }
            node.SetAttribute("step", m_step.ToString());
        }

        /// <summary>
        /// Taking the snapshot right after loading means the first edit's undo entry restores the
        /// loaded values.
        /// </summary>
        public virtual void fromXmlNode(XmlElement xmlNode)
        {
            LoadCommandMembersFromXml(xmlNode);
            m_lastSnapshot = GetSnapshot();
        }

        /// <summary>
        /// XML attributes are lowercased and matched to main attributes. "step" is read only when
        /// no main attribute has that name, and BelmetoUtils.ParseToInt falls back to -1. Other
        /// unknown attributes are ignored. Members absent from the XML keep their current values,
        /// which is why SetSnapshot empties them first.
        /// </summary>
        private void LoadCommandMembersFromXml(XmlElement xmlNode)
        {
            foreach (XmlAttribute xmlattr in xmlNode.Attributes)
            {
                string name = xmlattr.Name.ToLower();
                if (!MainAttributeExists(name))
                {
                    if (name.CompareTo("step") == 0)
                    {
                        m_step = BelmetoUtils.ParseToInt(xmlattr.Value, -1);
                    }
                    continue;
                }

                GetMainAttribute(name).SetValueFromXml(xmlattr.Value);
            }

            foreach (XmlNode xmlchildnode in xmlNode)
            {
                XmlElement xmlchildelem = (xmlchildnode as XmlElement);
                if (xmlchildelem != null)
                {
                    string xmlchildname = xmlchildnode.Name.ToLower();

                    CommandMembersInChildNode childNode = null;

                    // Single child nodes are checked before arrays. For an array, AddNew appends a
                    // fresh element for each matching XML element, so repeated loads keep growing
                    // the array.
                    if (m_childNodesMap.ContainsKey(xmlchildname))
                    {
                        childNode = m_childNodesMap[xmlchildname];
                    }
                    else if (m_arraysOfCommandMembersInChildNode.ContainsKey(xmlchildname))
                    {
                        childNode = m_arraysOfCommandMembersInChildNode[xmlchildname].AddNew();
                    }
                    else
                    {
                        continue;
                    }

                    // Attributes of the child element fill the child's ATTRIBUTEINCHILDNODE
                    // members with the same lowercased name. Attributes that match nothing are
                    // dropped.
                    foreach (XmlAttribute xmlattr in xmlchildnode.Attributes)
                    {
                        string name = xmlattr.Name.ToLower();
                        CommandMember commandMember = childNode.GetIfExists(name, CommandMemberIsFrom.ATTRIBUTEINCHILDNODE);

                        if (commandMember != null)
                        {
                            commandMember.SetValueFromXml(xmlattr.Value);
                        }
                    }

                    // The element's text goes to the TEXTINCHILDNODE member named after the
                    // element itself. Example: <speed>3</speed> sets the "speed" member to "3".
                    CommandMember commandMemberWithoutAttribute = childNode.GetIfExists(xmlchildname, CommandMemberIsFrom.TEXTINCHILDNODE);
                    if (commandMemberWithoutAttribute != null)
                    {
                        commandMemberWithoutAttribute.SetValueFromXml(xmlchildnode.InnerText);
                    }
                }
            }

            return;
        }

        //virtual tree list functions
        public virtual void GetChildrenForTreeList(List<BelmetoCommand> childrenList) { }

        /// <summary>
        /// Each node's children are served as a FakeChildListCommand built over the command and
        /// filled with CloneFromOriginal. For an IfCommand the list is built over its first child,
        /// which matches GetParent.
        /// </summary>
        void TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            BelmetoCommand rootCommand = info.Node as BelmetoCommand;

            if (rootCommand is IfCommand)
            {
                FakeChildListCommand childList = new FakeChildListCommand(rootCommand[0]);
                childList.CloneFromOriginal();
                info.Children = childList;
            }
            else
            {
                FakeChildListCommand childList = new FakeChildListCommand(rootCommand);
                childList.CloneFromOriginal();
                info.Children = childList;
            }
        }

        /// <summary>
        /// True when any direct child is an IfCommand. Deeper levels are not searched.
        /// </summary>
        private bool HasIfChild(BelmetoCommand command)
        {
            return (from z in command where z is IfCommand select z).Any();
        }

        /// <summary>
        /// The edited value is not stored here. The column is only tagged with this command.
        /// </summary>
        void TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
            info.Column.Tag = this;
        }

        /// <summary>
        /// Cells are chosen by column caption text, so renaming a column empties it. FillerCommand
        /// rows get no data, and Comment rows receive the command object itself rather than text in
        /// the Action, Description and Step columns.
        /// </summary>
        void TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
            BelmetoCommand rootCommand = info.Node as BelmetoCommand;
            if (rootCommand is FillerCommand)
            {
                return;
            }

            switch(info.Column.Caption)
            {
                case "Action":
                    if(rootCommand.IsCommentedOut())
                    {
                        // The commented-out marker is checked first, so it also applies to a
                        // commented-out Comment.
                        info.CellData = "*** Commented out ***     " + rootCommand.GetDisplayName();
                    }
                    else if (rootCommand is Comment)
                    {
                        info.CellData = rootCommand;
                    }
                    else
                    {
                        info.CellData = rootCommand.GetDisplayName();
                    }
                break;

                case "Description":
                    if(rootCommand is Comment)
                    {
                        info.CellData = rootCommand;
                    }
                    else
                    {
                    info.CellData = rootCommand.GetDescription();
                    }
                break;

                case "Step":
                    if (rootCommand is Comment)
                    {
                        info.CellData = rootCommand;
                    }
                    else if(rootCommand.GetStep() > 0)
                    {
                        info.CellData = rootCommand.GetStep();
                    }
                    else
                    {
                        info.CellData = "";
                    }
                    break;

                    case "Image":
                        // The base PrepareDebugCellData returns null, so the Image cell stays
                        // empty unless a subclass supplies data.
                        info.CellData = rootCommand.PrepareDebugCellData();
                        break;

                    case "Exec time":
                        int time = rootCommand.GetLastExecTime();
                        if (time >= 0)
                        {
                            // Example: a recorded time of 2500 is shown as 2.5.
                            info.CellData = time / 1000.0f;
                        }
                        else
                        {
                            info.CellData = "";
                        }
                        string[] blockTempTypes = new string[] { "Begin Transaction", "Comment", "End Transaction", "Execute Component", "Exit", "If", "Increment A Variable", "Label", "Loop", "Raise Failure", "Resume", "RendezVous Point", "Skip To", "Switch", "Set A Variable", "Timer" };
                        // Indexes 0 through 15 cover all 16 entries in blockTempTypes. A recorded
                        // time is blanked when the display name exactly matches one of them,
                        // case-sensitively.
                        for (int i = 0; i <= 15; i++)
                        {
                            if (time >= 0 && (rootCommand.GetDisplayName().Equals(blockTempTypes[i])))
                                info.CellData = "";
                        }

                    break;
            }
        }

        //image functions
        public virtual string FindDebugImage() { return null; }
        public virtual bool HasDebugData { get; set; }
        protected virtual object PrepareDebugCellData() { return null; }

        bool IBindingList.AllowEdit
        {
            get { return true; }
        }

        bool IBindingList.AllowNew
        {
            get { return false; }
        }

        bool IBindingList.AllowRemove
        {
            get { return true; }
        }

        bool IBindingList.SupportsChangeNotification
        {
            get { return true; }
        }

        bool IBindingList.SupportsSearching
        {
            get { return false; }
        }

        bool IBindingList.SupportsSorting
        {
            get { return false; }
        }

        ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);

        /// <summary>
        /// Returns null, which is consistent with AllowNew being false.
        /// </summary>
        object IBindingList.AddNew()
        {
            return null;
        }

        bool IBindingList.IsSorted
        {
            // This and the sort and search members below all throw, consistent with
            // SupportsSorting and SupportsSearching being false.
            get { throw new NotSupportedException(); }
        }

        ListSortDirection IBindingList.SortDirection
        {
            get { throw new NotSupportedException(); }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get { throw new NotSupportedException(); }
        }

        void IBindingList.AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveSort()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The getter counts only the exact value "1". The setter does nothing while the static
        /// m_bIsLoading is true or when the prototype has no "useanchor" member. Otherwise it
        /// writes "1" or "0" and calls RecalculateCoords, without adding an undo entry or raising a
        /// change event.
        /// </summary>
        public bool IsAnchored
        {
            get
            {
                CommandMember commandMember = GetAttributeMemberIfExists("useanchor");
                if (commandMember != null && commandMember.GetValue() == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (!m_bIsLoading)
                {
                    CommandMember commandMember = GetAttributeMemberIfExists("useanchor");
                    if (commandMember != null)
                    {
                        commandMember.SetValue(value == true ? "1" : "0", false);
                        RecalculateCoords();
                    }
                }
            }
        }

        /// <summary>
        /// Static, so one flag covers all commands. While it is true, IsAnchored assignments are
        /// ignored.
        /// </summary>
        public static bool m_bIsLoading = false;

        /// <summary>
        /// Set by LoadPrototypeFile to the "name" attribute member, and read by GetItemName.
        /// </summary>
        public CommandMember m_name;

        /// <summary>
        /// The base returns an empty string.
        /// </summary>
        public virtual string GetExecuteBlockName()
        {
            return "";
        }
    }
}
