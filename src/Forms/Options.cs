using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms
{
    /// <summary>
    /// The settings ScenarioBuilder.ini holds (projects folder, player log level, server) and the
    /// hot keys of recorderhotkey.xml. OK writes them back; the caller then reads the hot keys
    /// again and reloads the lists when the project changed.
    /// </summary>
    public partial class Options : XtraForm
    {
        private IniReader m_ini;
        private List<SBEKey> m_hotkeys;
        private bool m_showingHotkey;

        public Options()
        {
            InitializeComponent();
            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;
            foreach (string level in Enum.GetNames(typeof(LogLevel)))
            {
                comboLogLevel.Properties.Items.Add(level.ToLower());
            }
            foreach (string key in Enum.GetNames(typeof(SBEKeyOption2)))
            {
                comboKey1.Properties.Items.Add(key);
                comboKey2.Properties.Items.Add(key);
                comboKey3.Properties.Items.Add(key);
            }
        }

        /// <summary>
        /// Shows the values the ini and the hot key file hold now.
        /// </summary>
        public void Init(IniReader ini)
        {
            m_ini = ini;
            textProjectFolder.Text = FileManager.GetProjectFolder();
            comboLogLevel.Text = ini.GetValue("loglevel");
            textServer.Text = ini.GetValue("server");
            m_hotkeys = Singleton.s_singleton.GetPreferences().ReadHotkeys().ToList();
            listHotkeys.Items.AddRange(m_hotkeys.ToArray());
            if (m_hotkeys.Count > 0)
            {
                listHotkeys.SelectedIndex = 0;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "Select the folder that holds your projects";
            dialog.SelectedPath = textProjectFolder.Text;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                textProjectFolder.Text = dialog.SelectedPath;
            }
        }

        private void listHotkeys_SelectedIndexChanged(object sender, EventArgs e)
        {
            SBEKey key = listHotkeys.SelectedItem as SBEKey;
            if (key == null)
            {
                return;
            }
            m_showingHotkey = true;
            comboKey1.Text = key.Key1.ToString();
            comboKey2.Text = key.Key2.ToString();
            comboKey3.Text = key.Key3.ToString();
            m_showingHotkey = false;
        }

        /// <summary>
        /// A key chosen (or typed by its name) goes into the selected hot key; other text is
        /// ignored.
        /// </summary>
        private void comboKey_TextChanged(object sender, EventArgs e)
        {
            SBEKey key = listHotkeys.SelectedItem as SBEKey;
            SBEKeyOption2 value;
            if (m_showingHotkey || key == null || !Enum.TryParse(((ComboBoxEdit)sender).Text, true, out value))
            {
                return;
            }
            if (sender == comboKey1)
            {
                key.Key1 = value;
            }
            else if (sender == comboKey2)
            {
                key.Key2 = value;
            }
            else
            {
                key.Key3 = value;
            }
        }

        /// <summary>
        /// The hot keys are saved in the folder they came from, before a new projects folder
        /// takes effect; a folder that does not exist is refused.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string folder = textProjectFolder.Text.Trim();
            if (!Directory.Exists(folder))
            {
                MessageBox.Show("The projects folder " + folder + " does not exist.", "Options", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Singleton.s_singleton.GetPreferences().UpdateAllRecorderHotkeys(m_hotkeys);
            if (folder != FileManager.GetProjectFolder())
            {
                FileManager.SetProjectFolder(folder);
                m_ini.SetValue("projectfolder", folder);
            }
            m_ini.SetValue("loglevel", comboLogLevel.Text.Trim());
            m_ini.SetValue("server", textServer.Text.Trim());
            m_ini.Write();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
