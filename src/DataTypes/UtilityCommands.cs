using System.Linq;

namespace ScenarioBuilder.DataTypes
{
    public class Comment : BelmetoCommand
    {
        public Comment()
            : base()
        { }
        #region BelmetoCommand Members

        /// <summary>
        /// -1 sorts comments ahead of every command with a non-negative index.
        /// </summary>
        public override int SortIndex()
        {
            // We want comments to be handled completely seperate from 
            // the rest of the commands. They'll always be loaded first,
            // then everything else after.
            return -1;
        }

        #endregion

        public override string ToString()
        {
            // A comment shows as its description text in lists and trees.
            return GetDescription();
        }
    }

    public class Exit : BelmetoCommand
    {
        public Exit()
            : base()
        { }
    }
}
