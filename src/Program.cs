using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ScenarioBuilder.Forms;
using ScenarioBuilder.License;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder
{
    /// <summary>
    /// Starts the builder. The main window is created first, because the licence file's folder
    /// comes from its ini, and it runs only when the licence holds.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Callers append file names to it, so it keeps its trailing separator.
            FileManager.s_initialCurrentPath = Application.StartupPath + Path.DirectorySeparatorChar;

            mainForm form = new mainForm();
            ValidateResult result;
            try
            {
                result = new ValidateLicense(form.GetLicenseFilePath()).Result;
            }
            catch (KeyNotFoundException)
            {
                // The key did not decode into the tokens a licence holds.
                result = new ValidateResult(false, "Invalid License File");
            }
            if (!result.Success)
            {
                MessageBox.Show(result.Message, "ScenarioBuilder");
                return;
            }
            Application.Run(form);
        }
    }
}
