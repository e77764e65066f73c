namespace ScenarioBuilder.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml;
    using ScenarioBuilder.Utils;

    /// <summary>
    /// A scenario: its steps (the items of the list), the components defined in it
    /// (ComponentBlocks, each on its own tab) and the file it is saved to. The file holds the
    /// scenario as a "commandcontainer" element with the steps followed by the components; steps
    /// are numbered on every save, and awplayer.exe reports these numbers back.
    /// </summary>
    public class ScenarioCommandContainer : BlockCommandContainer
    {
        /// <summary>
        /// The next step number while a scenario is written (see BelmetoCommand.toXmlNode).
        /// </summary>
        public static int s_linenumber = 1;

        private string m_scenarioName = "";
        private List<BlockCommandContainer> m_componentBlocks = new List<BlockCommandContainer>();

        public ScenarioCommandContainer()
            : base()
        {
        }

        /// <summary>
        /// The components in the order they are saved; the tabs rebuild this order before a save.
        /// </summary>
        public List<BlockCommandContainer> ComponentBlocks
        {
            get { return m_componentBlocks; }
        }

        /// <summary>
        /// A scenario that has no file yet (a new, untitled one).
        /// </summary>
        public bool IsTemporary
        {
            get { return string.IsNullOrEmpty(m_scenarioName); }
        }

        public ResourceUsageInfo ResourceUsage
        {
            get { return new ResourceUsageInfo(this); }
        }

        #region Name

        public string GetScenarioName()
        {
            return m_scenarioName;
        }

        public void SetScenarioName(string fileName)
        {
            m_scenarioName = fileName;
        }

        public string GetScenarioNameNoPath()
        {
            return Path.GetFileName(FileManager.StripPath(m_scenarioName));
        }

        public string GetScenarioNameNoPathNoExt()
        {
            return Path.GetFileNameWithoutExtension(GetScenarioNameNoPath());
        }

        #endregion

        #region Components

        public void AddBlock(BlockCommandContainer block)
        {
            m_componentBlocks.Add(block);
        }

        public void RemoveBlock(BlockCommandContainer block)
        {
            m_componentBlocks.Remove(block);
        }

        /// <summary>
        /// A copy of the component list, so callers may remove blocks while they walk it.
        /// </summary>
        public List<BlockCommandContainer> GetBlocks()
        {
            return new List<BlockCommandContainer>(m_componentBlocks);
        }

        public List<string> GetBlockNames()
        {
            return m_componentBlocks.Select(block => block.GetBlockName()).Where(name => name.Length > 0).Distinct().ToList();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Every command of the scenario, parents before their children: the scenario itself (its
        /// members, such as the parameters file, belong to it), its steps, then each component
        /// followed by its steps.
        /// </summary>
        public List<BelmetoCommand> GetAllCommands()
        {
            List<BelmetoCommand> commands = GetAllCommands(new List<BelmetoCommand>() { this }, this);
            foreach (BlockCommandContainer block in m_componentBlocks)
            {
                commands.Add(block);
                GetAllCommands(commands, block);
            }
            return commands;
        }

        /// <summary>
        /// Appends every command under the block, parents before their children, and returns the
        /// list.
        /// </summary>
        public List<BelmetoCommand> GetAllCommands(List<BelmetoCommand> commands, BlockCommandContainer block)
        {
            AddDescendants(commands, block);
            return commands;
        }

        private static void AddDescendants(List<BelmetoCommand> commands, BelmetoCommand parent)
        {
            foreach (BelmetoCommand command in parent)
            {
                commands.Add(command);
                AddDescendants(commands, command);
            }
        }

        public IEnumerable<BelmetoCommand> GetListOfCommands(Type type)
        {
            return GetAllCommands().Where(command => type.IsInstanceOfType(command));
        }

        /// <summary>
        /// The distinct, non-empty values of one member of every command of type T.
        /// </summary>
        private List<string> GetValuesOf<T>(Func<T, CommandMember> member) where T : BelmetoCommand
        {
            return GetAllCommands().OfType<T>().Select(command => member(command).GetValue()).Where(value => value.Length > 0).Distinct().ToList();
        }

        /// <summary>
        /// The component names that Execute steps call, offered when a component is named.
        /// </summary>
        public List<string> GetExecuteBlockNames()
        {
            return GetValuesOf<ExecuteCommand>(command => command.m_block);
        }

        /// <summary>
        /// The labels defined by Label steps, offered to Skip To steps.
        /// </summary>
        public List<string> GetLabelNames()
        {
            return GetValuesOf<LabelCommand>(command => command.m_label);
        }

        /// <summary>
        /// The labels Skip To steps jump to, offered when a Label step is named.
        /// </summary>
        public List<string> GetSkipToNames()
        {
            return GetValuesOf<SkipToCommand>(command => command.m_label);
        }

        #endregion

        #region Variables

        /// <summary>
        /// Collects the variables that the steps under container define (every "variable"
        /// member) and, for each CSV file a container names in "csvfilename", the columns of its
        /// first line. With includeBlocks, the components of any scenario found are walked too.
        /// </summary>
        public void GetVariableListFromSubcommands(BelmetoCommand container, ref List<string> variables, ref Dictionary<string, List<string>> csvfiles, bool includeBlocks)
        {
            List<BelmetoCommand> commands = new List<BelmetoCommand>();
            commands.Add(container);
            AddDescendants(commands, container);
            if (includeBlocks)
            {
                foreach (ScenarioCommandContainer scenario in commands.OfType<ScenarioCommandContainer>().ToList())
                {
                    foreach (BlockCommandContainer block in scenario.m_componentBlocks)
                    {
                        commands.Add(block);
                        AddDescendants(commands, block);
                    }
                }
            }
            foreach (BelmetoCommand command in commands)
            {
                CommandMember variable = command.GetAttributeMemberIfExists("variable");
                if (variable != null && variable.GetValue().Length > 0 && !variables.Contains(variable.GetValue()))
                {
                    variables.Add(variable.GetValue());
                }
                CommandMember csvfile = command.GetAttributeMemberIfExists("csvfilename");
                if (csvfile != null && csvfile.GetValue().Length > 0)
                {
                    csvfiles[csvfile.GetValue()] = ReadCsvColumns(csvfile.GetValue());
                }
            }
        }

        /// <summary>
        /// The column names on the first line of a CSV file; none when the file is missing.
        /// </summary>
        internal static List<string> ReadCsvColumns(string fileName)
        {
            string file = fileName.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(file))
            {
                return new List<string>();
            }
            string header = File.ReadLines(file).FirstOrDefault() ?? "";
            return header.Split(',').Select(column => column.Trim()).Where(column => column.Length > 0).ToList();
        }

        /// <summary>
        /// The variables the scenario's properties use, written as %name%.
        /// </summary>
        public void GetVariablesFromOtherProperties(ScenarioCommandContainer scenario, ref List<string> variables)
        {
            List<BelmetoCommand> commands = scenario.GetAllCommands();
            foreach (BelmetoCommand command in commands)
            {
                foreach (CommandMember member in command.GetAllCommandMembers())
                {
                    foreach (Match match in Regex.Matches(member.GetValue(), "%([^%]+)%"))
                    {
                        if (!variables.Contains(match.Groups[1].Value))
                        {
                            variables.Add(match.Groups[1].Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The variables that hold an image (set by Image Into Variable steps).
        /// </summary>
        public void GetImageVariableListFromSubcommands(ScenarioCommandContainer scenario, ref List<string> variables)
        {
            foreach (string variable in scenario.GetValuesOf<ImageIntoVariableCommand>(command => command.GetAttributeMember("variable")))
            {
                if (!variables.Contains(variable))
                {
                    variables.Add(variable);
                }
            }
        }

        /// <summary>
        /// The files the scenario's own file members name (its CSV file) and the variable values
        /// set by Set Variable steps that are existing files; they are sent with the scenario.
        /// </summary>
        public List<string> GetVariableValuesWithFiles()
        {
            List<CommandMember> members = GetAllCommandMembers();
            members.AddRange(GetAllCommands().OfType<SetVariableCommand>().Select(command => command.m_expression));
            List<string> files = new List<string>();
            foreach (CommandMember member in members)
            {
                string value = member.GetValue();
                if (value.Length > 0 && (member.IsFilePath() || File.Exists(value)) && !files.Contains(value))
                {
                    files.Add(value);
                }
            }
            return files;
        }

        public object GetCommandWaitTime()
        {
            return GetAttributeMember("commandwaittime").GetValue();
        }

        public void SetCommandWaitTime(object waitTime)
        {
            GetAttributeMember("commandwaittime").SetValue(waitTime.ToString(), false);
        }

        #endregion

        #region Load and save

        /// <summary>
        /// Reads the scenario from a file. A temporary load keeps the scenario untitled, so it
        /// is not saved over the file it came from.
        /// </summary>
        public void Load(string fileName, bool asTemporary)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(fileName);
            fromXmlNode(xmldoc.DocumentElement);
            if (!asTemporary)
            {
                SetScenarioName(fileName);
            }
        }

        /// <summary>
        /// Components are read from the "commandcontainer" elements after the steps.
        /// </summary>
        public override void fromXmlNode(XmlElement xmlNode)
        {
            base.fromXmlNode(xmlNode);
            foreach (XmlNode node in xmlNode)
            {
                XmlElement xmlBlock = node as XmlElement;
                if (xmlBlock != null && xmlBlock.Name.ToLower().CompareTo("commandcontainer") == 0)
                {
                    BlockCommandContainer block = (BlockCommandContainer)CommandFactory.CreateCommand(XmlUtils.getCommandType(xmlBlock));
                    block.fromXmlNode(xmlBlock);
                    AddBlock(block);
                }
            }
        }

        protected override IEnumerable<BelmetoCommand> ChildrenForXml()
        {
            return this.Concat(m_componentBlocks);
        }

        /// <summary>
        /// The scenario as an XML document, with every step renumbered from 1.
        /// </summary>
        private XmlDocument ToXmlDocument()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", null, null));
            XmlUtils.s_indentValue = 0;
            s_linenumber = 1;
            s_updatelinenumbers = true;
            try
            {
                XmlElement rootnode = CreateSubNodeForToXml(xmldoc);
                xmldoc.AppendChild(rootnode);
                toXmlNode(xmldoc, rootnode);
            }
            finally
            {
                s_updatelinenumbers = false;
            }
            return xmldoc;
        }

        /// <summary>
        /// Saves to the scenario's file; an untitled scenario or a failed write gives false.
        /// </summary>
        public bool Save()
        {
            if (IsTemporary)
            {
                return false;
            }
            try
            {
                ToXmlDocument().Save(m_scenarioName);
                return true;
            }
            catch (Exception e)
            {
                TopMostMessageBox.Show(e.Message, "Error!", System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
        }

        /// <summary>
        /// Saves to another file, which becomes the scenario's file.
        /// </summary>
        public bool Save(string fileName)
        {
            SetScenarioName(fileName);
            return Save();
        }

        /// <summary>
        /// Writes the scenario for awplayer.exe (or for sending) without changing its file or its
        /// saved state. The steps are renumbered either way; an empty file name only renumbers
        /// them, so the tree shows the numbers the player will report.
        /// </summary>
        public void FakeSave(string fileName)
        {
            XmlDocument xmldoc = ToXmlDocument();
            if (fileName.Length > 0)
            {
                xmldoc.Save(fileName);
            }
        }

        /// <summary>
        /// Drops the steps, the components and the file name of a scenario whose tab is closed.
        /// </summary>
        public void Close()
        {
            Clear();
            m_componentBlocks.Clear();
            m_scenarioName = "";
        }

        #endregion
    }
}
