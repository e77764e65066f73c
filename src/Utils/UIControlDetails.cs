/*
 * Holds plain data objects for user variables, components and CSV sources, plus a helper that
 * finds the tree node bound to a given command. UserVariableDetails passes later value changes on
 * to its linked expression. FindNodeByCommandTag walks the tree list depth first, keeping the
 * target command in a field that the recursive search reads, and returns the first node whose data
 * record is that same command.
 */
namespace ScenarioBuilder.Utils
{
    using DevExpress.XtraTreeList.Nodes;
    using ScenarioBuilder.DataTypes;
    using ScenarioBuilder.UI;
    using System.Drawing;

    // Summary:
    //  Class that encapsulates data about an User Variable
    public class UserVariableDetails
    {
        string varValue;

        public UserVariableDetails(string name, string value, string aboutParent, CommandMember expression)
        {
            // A null or empty name falls back to "Variable", so Name is not empty right after
            // construction.
            Name = string.IsNullOrEmpty(name) ? "Variable" : name;
            // Writes the field directly, so the initial value is not pushed into Expression; only
            // later sets through Value reach it.
            varValue = value;
            AboutParent = aboutParent;
            Expression = expression;
        }

        public CommandMember Expression
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// Reading returns the stored text; setting also calls SetValue(value, true) on Expression
        /// when one is linked, so the new text reaches the expression as well.
        /// </summary>
        public string Value
        {
            get
            {
                return varValue;
            }
            set
            {
                varValue = value;
                if (Expression != null)
                {
                    Expression.SetValue(value, true);
                }
            }
            }

        public string AboutParent
        {
            get;
            set;
        }
    };

    /// <summary>
    /// Base for TransactionDetails and ScenarioDetails, which add no members of their own; it
    /// carries a display name, an icon and resource usage data.
    /// </summary>
    public class ComponentDetails
    {
        #region Constructors
        public ComponentDetails()
        {
        }
        #endregion Constructors

        #region Properties
        public string Name
        {
            get;
            set;
        }

        public Image Icon
        {
            get;
            set;
        }

        public ResourceUsageInfo ResourceUsage
        {
            get;
            set;
        }
        #endregion Properties
    } // ComponentDetails

    public class TransactionDetails : ComponentDetails
    {
        #region Constructors
        public TransactionDetails()
        {
        }
        #endregion Constructors
    } // TransactionDetails

    public class ScenarioDetails : ComponentDetails
    {
        #region Constructors
        public ScenarioDetails()
        {
        }
        #endregion Constructors
    } // ScenarioDetails

    public class CsvDetails
    {
        #region Properties
        public string Name
        {
            get;
            set;
        }

        public string AboutParent
        {
            get;
            set;
        }

        #endregion Properties

        #region Constructors
        public CsvDetails(string name, string aboutParent)
        {
            Name = name;
            AboutParent = aboutParent;
        }
        #endregion Constructors
    } // CsvDetails

    /// <summary>
    /// Instances can be reused; setScenarioTreeList switches the searched tree between calls.
    /// </summary>
    internal class FindNodeByCommandTag
    {
        #region Fields
        private TreeListNode foundNode;
        private BelmetoCommand m_command = null;
        #endregion Fields

        #region Public Attributes
        public ScenarioTreeList treeList1;
        #endregion Public Attributes

        #region Constructors
        public FindNodeByCommandTag(ScenarioTreeList treeList)
        {
            treeList1 = treeList;
        }
        #endregion Constructors

        #region Helper Methods
        public void setScenarioTreeList(ScenarioTreeList treeList)
        {
            treeList1 = treeList;
        }

        /// <summary>
        /// Stores the target in m_command before descending, since findRecursiveTag reads it rather
        /// than taking it as a parameter; the result is also kept in foundNode. With a null
        /// command, the first node whose record is not a BelmetoCommand matches.
        /// </summary>
        public TreeListNode findByCommandTag(BelmetoCommand command)
        {
            m_command = command;
            DevExpress.XtraTreeList.Nodes.TreeListNodes nodes = treeList1.Nodes;
            foundNode = findRecursiveTag(nodes);
            return foundNode;
        }

        /// <summary>
        /// Each node is tested before its children, and its children are searched before the next
        /// sibling; the search stops at the first match and gives null when nothing in this list or
        /// below it matches.
        /// </summary>
        private TreeListNode findRecursiveTag(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            // Shadows the field of the same name; only the returned value reaches
            // findByCommandTag.
            TreeListNode foundNode;
            foreach (TreeListNode node in nodes)
            {
                // Compares by reference, so only the exact command instance matches, not an equal
                // copy; nodes with no BelmetoCommand record give null and never match a non-null
                // command.
                if ((m_command) == (treeList1.GetDataRecordByNode(node) as BelmetoCommand))
                {
                    foundNode = node;
                    return foundNode;
                }
                else if (node.Nodes.Count > 0)
                {
                    foundNode = findRecursiveTag(node.Nodes);
                    if (foundNode != null)
                    {
                        return foundNode;
                    }
                }
            }
            return null;
        }
        #endregion Helper Methods
    } // FindNodeByCommandTag

}
