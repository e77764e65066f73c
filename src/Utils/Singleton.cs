/*
 * One shared instance, s_singleton, gives other code the preferences and the main form's parts.
 * SetMainForm has to run before the getters that read MainForm's members, such as GetPlayer or
 * GetScenarioTabControl, because they dereference the stored form; GetPreferences works from the
 * start, since preferences is created together with the instance.
 */
namespace ScenarioBuilder.Utils
{
    using System.Windows.Forms;
    using ScenarioBuilder.Forms;
    using Microsoft.Win32;
    using ScenarioBuilder.UI;
    class Singleton
    {
        /*
         * Memeber Variables
         */
        ScenarioBuilder.Forms.mainForm MainForm;
        public bool m_bSaveForSend;
        private Preferences preferences = new Preferences();
        #region Singleton Methods
        bool m_ScenarioFromProject = false;
        public bool IsScenarioFromProject
        {
            get
            {
                return m_ScenarioFromProject;
            }
            set
            {
                m_ScenarioFromProject = value;
            }
        }
        /// <summary>
        /// Stores the form that the player, tab control, property grid and navigator getters read
        /// from.
        /// </summary>
        public void SetMainForm(ScenarioBuilder.Forms.mainForm mainform)
        {
            MainForm = mainform;
        }
        public ScenarioBuilder.Forms.mainForm GetMainForm()
        {
            return MainForm;
        }
        public Preferences GetPreferences()
        {
            return preferences;
        }
        public Awplayer GetPlayer()
        {
            return MainForm.awPlayer;
        }
        public ScenarioTreeList GetSelectedScenarioTreeList()
        {
            return MainForm.scenarioTabControl.GetScenarioTreeList();
        }
        public ScenarioTabControl GetScenarioTabControl()
        {
            return MainForm.scenarioTabControl;
        }
        public MyPropertyGridControl GetPropertyGridControl()
        {
            return MainForm.propertyGridControl1;

        }
        public TreeListNavigator GetTreeListNavigator()
        {
            return MainForm.treeListNavigator;
        }
        public MyPropertyGridControl PopupPropertyGrid { get; set; }
        #endregion
        public static Singleton s_singleton = new Singleton();
    }
}
