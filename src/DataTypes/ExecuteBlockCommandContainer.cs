/*
 * Keeps the "block" attribute of an optional post-action command equal to this container's "name"
 * attribute whenever a property change is reported, then passes every change on to the base
 * handling.
 */
namespace ScenarioBuilder.DataTypes
{
    public class ExecuteBlockCommandContainer : BlockCommandContainer
    {
        public BelmetoCommand PostAction { get; set; }
        public override void NotifyPropertiesChanged(CommandMember property)
        {
            if (this.PostAction != null)
            {
                if (property.GetName() == "name")
                {
                    var postActionBlockName =
                            this.PostAction.GetAttributeMemberIfExists("block");
                    if (postActionBlockName != null)
                    {
                        // The name is copied with notify set, so the post-action handles it as its
                        // own edit.
                        postActionBlockName.SetValue(
                            this.GetAttributeMemberIfExists("name").GetValue(),
                            true);
                    }
                }
            }
            base.NotifyPropertiesChanged(property);
        }
    }
}
