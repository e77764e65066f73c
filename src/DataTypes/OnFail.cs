/*
 * An internal container that can be dropped only onto a scenario or block container that has no
 * on-fail block yet.
 */
namespace ScenarioBuilder.DataTypes
{
    class OnFail : InternalCommandContainer
    {
        public OnFail()
        {
        }

        /// <summary>
        /// The value is fixed here, so SetSortIndex does not change the order of this type.
        /// </summary>
        public override int SortIndex() { return 10; }

        public override bool CanBeDroppedOnto(BelmetoCommand target)
        {
            if (target is ScenarioCommandContainer || target is BlockCommandContainer)
            {
                if (!target.HasAlreadyOnFailBlock())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
