using System;
using ScenarioBuilder.DataTypes;

namespace ScenarioBuilder.Utils
{
    /// <summary>
    /// The image the recorder captured last (kept in SBEManager.SBEImageargs): its Find Image
    /// step, inside which the steps recorded after it go.
    /// </summary>
    public class AssignImageHandlerArgs : EventArgs
    {
        public AssignImageHandlerArgs(BelmetoCommand imageCommand)
        {
            ImageCommand = imageCommand;
        }

        public BelmetoCommand ImageCommand { get; private set; }
    }
}
