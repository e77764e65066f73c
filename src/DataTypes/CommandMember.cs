/*
 * Models the parameters of a scenario command: each member reads its settings from attributes of
 * an XML prototype element and holds a string value that is converted between its in-memory form
 * and its XML form. CommandMemberBase keeps the shared metadata, stores flags as text that counts
 * as set only when it equals "1", and finds the owning command by walking up the parent chain.
 * CommandMember adds the value type, where the value lives in XML, the allowed values and the
 * value itself. fromXmlPrototype should run first, because it fixes the type and the default
 * editor. SetValueFromXml and GetValueToXml then rely on both for their path and time conversions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;

namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// Holds the metadata that every member has. A member's owning command is either set directly
    /// or inherited from an ancestor through m_parent.
    /// </summary>
    public class CommandMemberBase
    {
        /// <summary>
        /// The flag fields below are free text. Only an exact "1" counts as set, so "true" or " 1"
        /// leave a flag off. m_hide starts as "0", so a new member is visible.
        /// </summary>
        protected string m_name = "";
        protected string m_displayName = "";
        protected string m_editor = "";
        protected string m_help = "";
        protected string m_selected = "";
        protected string m_quickadd = "";
        protected string m_quickaddingrid = "";
        protected string m_hide = "0";
        
        /// <summary>
        /// Parent member in a nested structure. GetParentCommand climbs these links when no command
        /// is set directly.
        /// </summary>
        protected CommandMemberBase m_parent;
        protected bool m_readonly;

        public bool IsReadOnly
        {
            get
            {
                return m_readonly;
            }
        }
        public BelmetoCommand m_parentCommand;

        public void SetAsHidden()
        {
            m_hide = "1";
        }
        public void SetAsVisible()
        {
            m_hide = "0";
        }
        public bool IsHidden()
        {
            return m_hide.CompareTo("1") == 0;
        }
        public void SetParent(CommandMemberBase parent)
        {
            m_parent = parent;
        }
        public bool IsSelected()
        {
            if (m_selected.CompareTo("1") == 0)
            {
                return true;
            }
            return false;
        }
        public CommandMemberBase GetParent()
        {            
            return m_parent;
        }
        /// <summary>
        /// Falls back to the internal name when no display name is set. After fromXmlPrototype the
        /// display name is normally filled in from the name.
        /// </summary>
        public string GetDisplayName()
        {
            if (m_displayName.Length > 0)
            {
                return m_displayName;
            }
            return m_name;

        }
        public string GetName()
        {
            return m_name;
        }
        public bool HasQuickAdd()
        {
            if (m_quickadd.CompareTo("1") == 0)
            {
                return true;
            }
            return false;
        }
        public virtual string GetEditor()
        {
            return m_editor;
        }
        public string GetHelp()
        {
            return m_help;
        }
        public void SetDisplayName(string displayname)
        {
            m_displayName = displayname;
        }
        public void SetName(string name)
        {
            m_name = name;
        }
        public void SetEditor(string editor)
        {
            m_editor = editor;
        }
        public void SetHelp(string help)
        {
            m_help = help;
        }
        public void SetParentCommand(BelmetoCommand command)
        {
            m_parentCommand = command;
        }
        /// <summary>
        /// Returns the nearest command found along the parent chain. The member's own command wins
        /// over any ancestor's, and the result is null when no member in the chain has one.
        /// </summary>
        public virtual BelmetoCommand GetParentCommand()
        {
            if (m_parentCommand != null)
            {
                return m_parentCommand;
            }
            if (GetParent() != null)
            {
                return GetParent().GetParentCommand();
            }
            return null;
        }
        /// <summary>
        /// Attribute names are matched case-insensitively. name and editor values are lowercased,
        /// so editor comparisons elsewhere can use lowercase literals. help and displayname keep
        /// their case.
        /// </summary>
        public virtual void fromXmlPrototype(XmlDocument xmldoc, XmlElement node)
        {
            string name;
            foreach (XmlAttribute val in node.Attributes)
            {
                name = val.Name.ToLower();
                if (name.CompareTo("name") == 0)
                {
                    this.m_name = val.Value.ToLower();
                }
                else if (name.CompareTo("editor") == 0)
                {
                    this.m_editor = val.Value.ToLower();
                }
                else if (name.CompareTo("help") == 0)
                {
                    this.m_help = val.Value;
                }
                else if (name.CompareTo("quickaddingrid") == 0)
                {
                    // Registers this member with the command for any value of the attribute,
                    // including "0". If no command is reachable yet, the registration is silently
                    // skipped.
                    m_quickaddingrid = val.Value;
                    if (GetParentCommand() != null)
                    {
                        GetParentCommand().SetQuickAddInGridCommandMember(this);
                    }
                }
                else if (name.CompareTo("quickadd") == 0 && val.Value == "1")
                {

                    if (GetParentCommand() != null)
                    {
                        GetParentCommand().SetQuickAddCommandMember(this);
                    }
                    m_quickadd = val.Value;
                }
                else if (name.CompareTo("displayname") == 0)
                {
                    m_displayName = val.Value;
                }
                else if (name.CompareTo("selected") == 0)
                {
                    // Registration happens for any value, but IsSelected later reports true only
                    // when the stored text is "1".
                    if (GetParentCommand() != null)
                    {
                        GetParentCommand().SetSelectedCommandMember(this);
                    }
                    m_selected = val.Value;
                }
                else if (name.CompareTo("hide") == 0)
                {
                    m_hide = val.Value;
                }

            }
            // Derives a display name from the lowercased name by capitalising the first ASCII
            // letter. For example, name "delay" becomes "Delay". A first character outside a-z, as
            // in "_x", is kept unchanged.
            if (m_displayName.Length == 0)
            {
                m_displayName = m_name;
                if (m_displayName.Length > 0)
                {
                    char c = m_displayName[0];
                    if (c >= 'a' && c <= 'z')
                    {
                        c = (char)(c - 32);
                    }
                    m_displayName = m_displayName.Substring(1);
                    m_displayName = c + m_displayName;
                }
            }
            // Turns the two-character sequence backslash-n written in the XML into a Windows line
            // break, so help text can span lines.
            m_help = m_help.Replace("\\n", "\r\n");
        }

    }

    /// <summary>
    /// A member with a typed value, stored in XML either as an attribute or as a child node's text
    /// or attribute.
    /// </summary>
    public class CommandMember : CommandMemberBase
    {
        public CommandMemberType m_type;
        public CommandMemberIsFrom m_isFrom;
        public string m_childNode = "";
        private List<String> m_allowedValues = new List<String>();
        /// <summary>
        /// Comma-separated allowed values, used by combo validation and GetIndexOfValue.
        /// m_valuesList is a lazily built lowercase copy of it and must be reset whenever m_values
        /// changes.
        /// </summary>
        private string m_values = "";
        private List<String> m_valuesList;
        private string m_displayInParent = "";
        /// <summary>
        /// Holds "0" to "3". ShowsInDescription turns it into a number.
        /// </summary>
        private string m_showsindescription = "0";
        private string m_value;
        private bool m_allowShowInDescription = true;
        /// <summary>
        /// Set by SetValueFromXml. It lets toXmlNode write back a value read from XML even when
        /// that value is empty.
        /// </summary>
        private bool m_bValueSetFromXml;

        public CommandMember()
        {
            m_value = "";
            m_childNode = "";
        }

        public void AllowShowInDescription(bool val)
        {
            m_allowShowInDescription = val;
        }


        /// <summary>
        /// Goes through the overridable GetValue. It returns false, with val at 0, for text that is
        /// not an integer.
        /// </summary>
        public bool GetIntValue(out int val)
        {
            return Int32.TryParse(GetValue(), out val);
        }
        
        /// <summary>
        /// The editor is compared case-sensitively. fromXmlPrototype lowercases the editor, but
        /// SetEditor stores it as given.
        /// </summary>
        public bool IsFilePath()
        {
            if (m_editor.CompareTo("file") == 0 || m_editor.CompareTo("screenshot") == 0 || m_editor.CompareTo("csvfile") == 0 || m_editor.CompareTo("xmlfile") == 0)
            {
                return true;
            }
            return false;
        }

        public bool HasValueSetFromXml()
        {
            return m_bValueSetFromXml;
        }
        
        /// <summary>
        /// Maps "1", "2" and "3" to numbers and anything else to 0. AllowShowInDescription(false)
        /// forces 0 whatever the XML said.
        /// </summary>
        public int ShowsInDescription()
        {
            if (!m_allowShowInDescription)
            {
                return 0;
            }
            if (m_showsindescription.CompareTo("1") == 0)
            {
                return 1;
            }
            if (m_showsindescription.CompareTo("2") == 0)
            {
                return 2;
            }
            if (m_showsindescription.CompareTo("3") == 0)
            {
                return 3;
            }
            return 0;
        }


        public string GetValues()
        {
            return m_values;
        }

        public void SetValues(string values)
        {
            m_values = values;
            m_valuesList = null;
        }

        /// <summary>
        /// For combo editors the value must equal one comma-separated entry, ignoring case, and the
        /// method returns there. Entries are not trimmed, so with values "a, b" the input "b" fails
        /// against " b". Other members can be rejected by the duplicate block check or by the
        /// name-string check, in that order.
        /// </summary>
        public bool Validate(string value)
        {
            if (m_editor.CompareTo("combo") == 0)
            {
                string[] vals = m_values.Split(new char[] { ',' });
                foreach (string s in vals)
                {
                    if (value.ToLower().CompareTo(s.ToLower()) == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            if (m_editor.CompareTo("executeblock") == 0)
            {
                if (Utils.Singleton.s_singleton.GetMainForm().isDefineBlockDuplicated(value))
                {
                    return false;
                }
            }
            if (m_name.CompareTo("name") == 0 && m_displayName.CompareTo("Scenario Name") != 0)
            {
                if (!Utils.SBEManager.isValidString(value))
                {
                    return false;
                }

            }
            return true;
        }
        
        public CommandMember CloneForArray()
        {
            CommandMember m = new CommandMember();
            CloneForArray(m);
            return m;
        }
        /// <summary>
        /// Copies template and value fields into an existing member and drops its cached value
        /// list, so value indexes follow the copied values. m_parent, m_quickaddingrid,
        /// m_allowShowInDescription and m_bValueSetFromXml are not copied. A clone therefore holds
        /// no parent member and writes no empty value unless it is set from XML.
        /// </summary>
        public void CloneForArray(CommandMember member)
        {
            member.m_name = this.m_name;
            member.m_isFrom = this.m_isFrom;
            member.m_childNode = this.m_childNode;
            member.m_type = this.m_type;
            member.m_value = this.m_value;
            member.m_editor = this.m_editor;
            member.m_values = this.m_values;
            member.m_valuesList = null;
            member.m_displayName = this.m_displayName;
            member.m_help = this.m_help;
            member.m_parentCommand = this.m_parentCommand;
            member.m_displayInParent = this.m_displayInParent;
            member.m_showsindescription = this.m_showsindescription;
            member.m_hide = this.m_hide;
            member.m_quickadd = this.m_quickadd;
            member.m_selected = this.m_selected;
            member.m_readonly = this.m_readonly;
        }
        
        public bool GetDisplayInParent()
        {
            if (m_displayInParent.CompareTo("1") == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Runs the base parsing first so that name, editor and display name are set. It then reads
        /// the member-specific attributes. The value attribute is stored raw: it gets no path or
        /// time conversion and does not set m_bValueSetFromXml.
        /// </summary>
        public override void fromXmlPrototype(XmlDocument xmldoc, XmlElement node)
        {
            base.fromXmlPrototype(xmldoc, node);
            string name;
            foreach (XmlAttribute val in node.Attributes)
            {
                name = val.Name.ToLower();
                if (name.CompareTo("value") == 0)
                {
                    m_value = val.Value;
                }
                if (name.CompareTo("values") == 0)
                {
                    m_values = val.Value;

                }
                if (name.CompareTo("childnode") == 0)
                {
                    m_childNode = val.Value.ToLower();
                }
                if (name.CompareTo("showsindescription") == 0)
                {
                    m_showsindescription = val.Value;
                }


                if (name.CompareTo("type") == 0)
                {
                    // Enum.Parse needs the uppercased text to match a member name, so "intType"
                    // matches INTTYPE. An unknown name throws ArgumentException.
                    m_type = (CommandMemberType)Enum.Parse(typeof(CommandMemberType), val.Value.ToUpper());
                }
                if (name.CompareTo("isfrom") == 0)
                {
                    m_isFrom = (CommandMemberIsFrom)Enum.Parse(typeof(CommandMemberIsFrom), val.Value.ToUpper());
                }
                if (name.CompareTo("displayinparent") == 0)
                {
                    m_displayInParent = val.Value;
                }
                if (name.CompareTo("hide") == 0)
                {
                    m_hide = val.Value;
                }
                // Only "1" sets read-only, and nothing here resets it to false.
                if (name.CompareTo("readonly") == 0 && val.Value == "1")
                {
                    m_readonly = true;
                }
            }
            // Fills in a default editor from the type when the prototype gave none: "int" for int
            // types, "float", "seconds" for time, and "string" for string types. An explicit
            // editor attribute always wins.
            if (m_type == CommandMemberType.INTARRAYTYPE || m_type == CommandMemberType.INTTYPE)
            {
                if (GetEditor().Length == 0)
                {
                    SetEditor("int");
                }
            }
            if (m_type == CommandMemberType.FLOATTYPE)
            {
                if (GetEditor().Length == 0)
                {
                    SetEditor("float");
                }
            }
            
            if (m_type == CommandMemberType.TIMETYPE)
            {
                if (GetEditor().Length == 0)
                {
                    SetEditor("seconds");
                }
            }
            if (m_type == CommandMemberType.STRINGARRAYTYPE || m_type == CommandMemberType.STRINGTYPE)
            {
                if (GetEditor().Length == 0)
                {
                    SetEditor("string");
                }
            }

        }
        /// <summary>
        /// Builds the lowercase cache on first use and then looks up case-insensitively. With
        /// values "Low,Medium,High", "medium" gives 1. Empty values or an unknown entry give -1.
        /// </summary>
        public int GetIndexOfValue(string value)
        {
            if (m_valuesList == null)
            {
                m_valuesList = new List<string>();
                if (m_values != null && m_values.Length > 0)
                {
                    string[] vals = m_values.Split(new char[] { ',' });
                    foreach (string s in vals)
                    {
                        m_valuesList.Add(s.ToLower());
                    }
                }
            }
            return m_valuesList.IndexOf(value.ToLower());
        }
        /// <summary>
        /// An empty value is written only if it was read from XML; otherwise the member is left out
        /// entirely. ATTRIBUTE and ATTRIBUTEINCHILDNODE both set an attribute on the node passed
        /// in. TEXTINCHILDNODE replaces that node's text, and any other source writes nothing.
        /// </summary>
        public virtual void toXmlNode(XmlDocument xmldoc, XmlElement node)
        {
            if (m_value == null)
            {
                m_value = "";
            }
            if (m_value.Length == 0 && !m_bValueSetFromXml)
            {
                return;
            }
            if (m_isFrom == CommandMemberIsFrom.ATTRIBUTE)
            {
                node.SetAttribute(m_name, GetValueToXml());
            }
            else if (m_isFrom == CommandMemberIsFrom.TEXTINCHILDNODE)
            {
                node.InnerText = GetValueToXml();
            }
            else if (m_isFrom == CommandMemberIsFrom.ATTRIBUTEINCHILDNODE)
            {
                node.SetAttribute(m_name, GetValueToXml());
            }
        }
        /// <summary>
        /// Notifies the command only when notify is true and the value actually changes. The value
        /// is stored first, so listeners see the new value. With notify false the value is stored
        /// silently.
        /// </summary>
        public virtual void SetValue(string value, bool notify)
        {
            if (notify && m_value != value)
            {
                m_value = value;

                if (GetParentCommand() != null)
                {
                    GetParentCommand().NotifyPropertiesChanged(this);
                }
            }
            else
            {
                m_value = value;
            }
        }
        /// <summary>
        /// Converts an XML value to its in-memory form. File-path members keep values wrapped in %
        /// and absolute paths as they are. A relative path keeps only its file name and is placed
        /// under a project subfolder chosen by extension. For example, "sub\shot.bmp" becomes
        /// projectFolder\images\shot.bmp, while other extensions resolve against the process's
        /// current directory. Time values go from milliseconds to seconds, so 1500 becomes 1.5.
        /// Every path through the method sets the from-XML flag.
        /// </summary>
        public void SetValueFromXml(string value)
        {
            if (IsFilePath() && value.Length > 0)
            {
                if (value.StartsWith("%", StringComparison.CurrentCulture) && value.EndsWith("%", StringComparison.CurrentCulture))
                {
                    m_value = value;
                }
                else if (value.Contains(':') || System.IO.Path.IsPathRooted(value))
                {
                    // it's a full path, so just leave it as it is
                    m_value = value;
                }
                else
                {
                    // it's a relative path, so prepend the project path
                    int lastIndex = value.LastIndexOf("\\");
                    String relPath = value;
                    if (lastIndex != -1)
                    {
                        relPath = value.Substring(lastIndex + 1);
                    }
                    String projectFolder = Utils.ProjectManager.sManager.stripProjectSubFolders(Utils.ProjectManager.sManager.GetImagesFolder());
					if (Utils.FileManager.HasExtension(value, ".bmp"))
                    {
                        m_value = System.IO.Path.Combine(projectFolder, "images", relPath);
                    }
					else if (Utils.FileManager.HasExtension(value, ".csv"))
                    {
                        m_value = System.IO.Path.Combine(projectFolder, "variables", relPath);
                    }
					else if (Utils.FileManager.HasExtension(value, ".xml"))
                    {
                        m_value = System.IO.Path.Combine(projectFolder, "scenarios", relPath);
                    }
                    else
                    {
                        m_value = System.IO.Path.GetFullPath(relPath);
                    }

                }
            }
            else if (m_type == CommandMemberType.TIMETYPE && value.Length > 0)
            {
                float v = Utils.BelmetoUtils.ParseToInt(value, 0);
                v = v / 1000.0f;
                m_value = v.ToString();
            }
            else
            {
                m_value = value;
            }
            m_bValueSetFromXml = true;

        }
        public virtual string GetValue()
        {
            return m_value;
        }
        /// <summary>
        /// Backslash is listed along with the platform separator, so Windows-style paths also split
        /// on other systems. On Windows both entries are backslash.
        /// </summary>
        private static readonly char[] s_pathSeparators = { '\\', System.IO.Path.DirectorySeparatorChar };
        /// <summary>
        /// Reverses SetValueFromXml. A path can be cut to its bare file name, which SetValueFromXml
        /// later rebuilds under the extension's subfolder. Otherwise the full path is written.
        /// </summary>
        public string GetValueToXml()
        {
            if (IsFilePath() && m_value.Length > 0)
            {
                // strip out the project path
                String currentDirectory = Utils.ProjectManager.sManager.CurrentDirectory;
                String projectPath = System.IO.Path.Combine(Utils.FileManager.GetProjectFolder(), Utils.ProjectManager.sManager.GetWorkingProject());

                // if we're sending, then append only the file name
                if (Utils.Singleton.s_singleton.m_bSaveForSend)
                {
                    // When saving for sending, only the file name after the last separator is
                    // written. A value with no separator drops through to the checks below.
                    if (m_value.LastIndexOfAny(s_pathSeparators) >= 0)
                    {
                        return m_value.Substring(m_value.LastIndexOfAny(s_pathSeparators) + 1);
                    }
                    
                }
                else if (currentDirectory.ToLower().StartsWith(projectPath.ToLower()) &&
                    m_value.ToLower().StartsWith(projectPath.ToLower()))
                {
                    return m_value.Substring(m_value.LastIndexOfAny(s_pathSeparators) + 1);
                }
            }
            // Seconds go back to milliseconds, truncated toward zero: "1.5" gives 1500 and
            // "0.0015" gives 1.
            if (m_type == CommandMemberType.TIMETYPE && m_value.Length > 0)
            {
                float v = Utils.BelmetoUtils.ParseToFloat(m_value, 0.0f);
                v = v * 1000.0f;
                return ((int)v).ToString();
            }
            return m_value;
        }

        /// <summary>
        /// Only the string and int array types count as arrays.
        /// </summary>
        public bool IsArray()
        {
            if (m_type == CommandMemberType.STRINGARRAYTYPE || m_type == CommandMemberType.INTARRAYTYPE)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True for both child-node sources. For either one, the caller must pass the child element
        /// to toXmlNode.
        /// </summary>
        public bool IsInChildNode()
        {
            if ( m_isFrom == CommandMemberIsFrom.ATTRIBUTEINCHILDNODE || m_isFrom == CommandMemberIsFrom.TEXTINCHILDNODE)
            {
                return true;
            }
            return false;
        }

    }

}
