namespace ScenarioBuilder.DataTypes
{
    using System.Xml;
    using ScenarioBuilder.Utils;

    /// <summary>
    /// Creates commands from their type name: the class that belongs to the type, filled from
    /// the type's template (resources\actions\definitions\base_&lt;type&gt;.xml). A type with no
    /// class of its own is a CommandContainer, whose template says whether it holds steps;
    /// the branches of an if and the default of a switch are InternalCommandContainers.
    /// </summary>
    public static class CommandFactory
    {
        public static BelmetoCommand CreateCommand(string type)
        {
            type = type.ToLower();
            if (type == "executeblock")
            {
                return CreateExecuteBlock();
            }
            BelmetoCommand command = NewCommand(type);
            command.SetType(type);
            command.fromXmlPrototype();
            return command;
        }

        private static BelmetoCommand NewCommand(string type)
        {
            switch (type)
            {
                case "scenario": return new ScenarioCommandContainer();
                case "block": return new BlockCommandContainer();
                case "execute": return new ExecuteCommand();
                case "if": return new IfCommand();
                case "then":
                case "else":
                case "default": return new InternalCommandContainer();
                case "switch": return new SwitchCommand();
                case "case": return new Case();
                case "loop": return new LoopCommand();
                case "onfail": return new OnFail();
                case "throwerror": return new ThrowError();
                case "resume": return new ResumeCommand();
                case "label": return new LabelCommand();
                case "skipto": return new SkipToCommand();
                case "comment": return new Comment();
                case "exit": return new Exit();
                case "setvariable": return new SetVariableCommand();
                case "incvariable": return new IncVariableCommand();
                case "readtext": return new ReadText();
                case "imageintovariable": return new ImageIntoVariableCommand();
                case "findbitmap": return new FindBitmap();
                case "findlinkedbitmaps": return new FindLinkedBitmaps();
                case "windowaction": return new WindowActionCommand();
                case "closeapplication": return new CloseApplicationCommand();
                case "calldll": return new CallDllCommand();
                case "wait": return new WaitCommand();
                case "timer": return new TimerCommand();
                case "transaction": return new TransactionCommand();
                case "transactionbox": return new TransactionBoxCommand();
                case "playscenario": return new PlayScenarioCommand();
                case "mousebutton": return new MouseButtonCommand();
                case "movemouse": return new MoveMouseCommand();
                case "mousemoveclick": return new MouseMoveClickCommand();
                default: return new CommandContainer();
            }
        }

        /// <summary>
        /// "Define Component": a new block together with the Execute step that calls it, which
        /// AddANewCommand inserts where the block is defined.
        /// </summary>
        private static BelmetoCommand CreateExecuteBlock()
        {
            ExecuteBlockCommandContainer block = new ExecuteBlockCommandContainer();
            block.SetType("block");
            block.fromXmlPrototype();
            block.PostAction = CreateCommand("execute");
            return block;
        }

        /// <summary>
        /// Reads a command, component or scenario file (or a template from the Actions catalogue,
        /// which gives a new command with the template's values).
        /// </summary>
        public static BelmetoCommand LoadCommand(string fileName)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(fileName);
            XmlElement root = xmldoc.DocumentElement;
            BelmetoCommand command = CreateCommand(XmlUtils.getCommandType(root));
            command.fromXmlNode(root);
            command.SourceFilePath = fileName;
            return command;
        }

        public static ScenarioCommandContainer CreateScenario()
        {
            return (ScenarioCommandContainer)CreateCommand("scenario");
        }
    }
}
