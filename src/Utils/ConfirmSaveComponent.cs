using System.Collections.Generic;

namespace ScenarioBuilder.Utils
{
    /// <summary>
    /// The components the user agreed to write back to the project's components folder, by the
    /// name SaveComponent looks them up with.
    /// </summary>
    public static class ConfirmSaveComponent
    {
        public static List<string> confirmedSaveComponents = new List<string>();
    }
}
