namespace ScenarioBuilder.Utils
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using ScenarioBuilder.DataTypes;

    /// <summary>
    /// What a scenario uses, for the Scenario Resources window: the variables its steps and CSV
    /// files define, the CSV files, its layout (the scenario, its components and its begin
    /// transactions) and the images each component's steps use.
    /// </summary>
    public class ResourceUsageInfo
    {
        public IEnumerable<UserVariableDetails> AllUserVariables { get; private set; }

        public IEnumerable<CsvDetails> AllCsvFiles { get; private set; }

        /// <summary>
        /// A list of ComponentDetails, the scenario first and then its components; the
        /// ResourceUsage of each holds, as its own ImagesHierarchy, one ComponentDetails per
        /// image (Name the file, Icon the picture when the file can be read).
        /// </summary>
        public object ImagesHierarchy { get; private set; }

        /// <summary>
        /// A list of ComponentDetails: a ScenarioDetails, one entry per component and a
        /// TransactionDetails per begin transaction.
        /// </summary>
        public object Layout { get; private set; }

        public ResourceUsageInfo(ScenarioCommandContainer scenario)
        {
            List<UserVariableDetails> variables = new List<UserVariableDetails>();
            List<CsvDetails> csvFiles = new List<CsvDetails>();
            List<ComponentDetails> components = new List<ComponentDetails>();
            List<ComponentDetails> layout = new List<ComponentDetails>();

            List<BlockCommandContainer> blocks = scenario.GetBlocks();
            blocks.Insert(0, scenario);
            foreach (BlockCommandContainer block in blocks)
            {
                ComponentDetails component = block == scenario ? new ScenarioDetails() : new ComponentDetails();
                component.Name = block == scenario ? scenario.GetScenarioNameNoPathNoExt() : block.GetBlockName();
                List<BelmetoCommand> commands = scenario.GetAllCommands(new List<BelmetoCommand>() { block }, block);
                component.ResourceUsage = new ResourceUsageInfo(ImagesOf(commands));
                components.Add(component);
                layout.Add(component);

                foreach (BelmetoCommand command in commands)
                {
                    CommandMember variable = command.GetAttributeMemberIfExists("variable");
                    if (variable != null && variable.GetValue().Length > 0)
                    {
                        CommandMember expression = command is SetVariableCommand ? ((SetVariableCommand)command).m_expression : null;
                        variables.Add(new UserVariableDetails(variable.GetValue(), expression != null ? expression.GetValue() : "", component.Name, expression));
                    }
                    CommandMember csvfile = command.GetAttributeMemberIfExists("csvfilename");
                    if (csvfile != null && csvfile.GetValue().Length > 0)
                    {
                        string csvName = Path.GetFileName(FileManager.StripPath(csvfile.GetValue()));
                        csvFiles.Add(new CsvDetails(csvName, component.Name));
                        foreach (string column in ScenarioCommandContainer.ReadCsvColumns(csvfile.GetValue()))
                        {
                            variables.Add(new UserVariableDetails(column, "", csvName, null));
                        }
                    }
                    TransactionCommand transaction = command as TransactionCommand;
                    if (transaction != null && transaction.m_begin.GetValue() == "1")
                    {
                        TransactionDetails details = new TransactionDetails();
                        details.Name = transaction.m_thename.GetValue();
                        layout.Add(details);
                    }
                }
            }
            AllUserVariables = variables;
            AllCsvFiles = csvFiles;
            ImagesHierarchy = components;
            Layout = layout;
        }

        private ResourceUsageInfo(List<ComponentDetails> images)
        {
            AllUserVariables = new List<UserVariableDetails>();
            AllCsvFiles = new List<CsvDetails>();
            ImagesHierarchy = images;
            Layout = new List<ComponentDetails>();
        }

        /// <summary>
        /// One entry per distinct image file the commands name (members with the screenshot
        /// editor); a variable (%name%) has no picture.
        /// </summary>
        private static List<ComponentDetails> ImagesOf(List<BelmetoCommand> commands)
        {
            List<ComponentDetails> images = new List<ComponentDetails>();
            IEnumerable<string> files = commands.SelectMany(command => command.GetAllCommandMembers())
                .Where(member => member.GetEditor() == "screenshot" && member.GetValue().Length > 0)
                .Select(member => member.GetValue()).Distinct();
            foreach (string file in files)
            {
                ComponentDetails image = new ComponentDetails();
                image.Name = file;
                string path = file.Replace('\\', Path.DirectorySeparatorChar);
                if (!file.Contains("%") && File.Exists(path))
                {
                    using (Image picture = Image.FromFile(path))
                    {
                        image.Icon = new Bitmap(picture);
                    }
                }
                images.Add(image);
            }
            return images;
        }
    }
}
