using System.IO;
using System.Windows.Forms;

namespace ScenarioBuilder.Utils
{
    /// <summary>
    /// Data shared by the whole program that does not belong to a project.
    /// </summary>
    public static class CommonData
    {
        /// <summary>
        /// The user's own folder for the window layout files (ApplicationLayout.xml and the others
        /// next to it). It is created on first use and ends with a separator, because callers
        /// append the file name to it.
        /// </summary>
        public static readonly string configFolder = CreateConfigFolder();

        private static string CreateConfigFolder()
        {
            string folder = Path.Combine(Application.LocalUserAppDataPath, "config");
            Directory.CreateDirectory(folder);
            return folder + Path.DirectorySeparatorChar;
        }
    }
}
