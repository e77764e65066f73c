// TEMPORARY SCAFFOLD (placeholder generated from the gap notes; replaced by the real class, then deleted)
using System; using System.Collections.Generic; using System.Drawing; using System.Windows.Forms; using System.ComponentModel;
using ScenarioBuilder; using ScenarioBuilder.DataTypes; using ScenarioBuilder.Utils; using ScenarioBuilder.UI; using ScenarioBuilder.Forms; using ScenarioBuilder.SBGraphical; using DevExpress.XtraEditors; using DevExpress.XtraTreeList; using DevExpress.XtraTreeList.Nodes; using DevExpress.XtraTab; using DevExpress.XtraNavBar; using DevExpress.XtraTreeList.Columns; using System.Collections;
namespace ScenarioBuilder.Forms
{
    public partial class mainForm
    {
        public bool AskToSaveAllScenariosFirst() { throw new System.NotImplementedException(); }
        public bool AskToSaveCurrentScenarioFirst() { throw new System.NotImplementedException(); }
        public bool HasNewVer(string a0) { throw new System.NotImplementedException(); }
        public bool isDefineBlockDuplicated(string a0) { throw new System.NotImplementedException(); }
        public object getDefineBlock(string name) { throw new System.NotImplementedException(); }
        public string ReadUpdateDetails() { throw new System.NotImplementedException(); }
        public string getHTMLHelpPath() { throw new System.NotImplementedException(); }
        public void AddIntroTab() { }
        public void AddTemporaryScenarioPage() { }
        public void EnableScenarioButtons(bool a0) { }
        public void LoadScenario() { }
        public void LoadScenario(string a0) { }
        public void NewScenario(object a0) { }
        public void OpenMRUFile(string fileName) { }
        public void ReadHotkeys() { }
        public void Relayout() { }
        public void Replace(string a0, string a1, bool a2, bool a3, frmSearch a4) { }
        public void SaveScenario() { }
        public void SaveScenario(ScenarioTabPage a0) { }
        public void Search(string a0, bool a1, bool a2, frmSearch a3) { }
        public void SetAsPlaying() { }
        public void SetAsStopped() { }
        public void ShowNewVerDialog(string a0) { }
        public void UnregisterHotkeys() { }
        public void UpdateScenarioDockSize() { }
        public void addComponentByItemLink(NavBarItemLink a0) { }
        public void defaultLayout() { }
        public void doCopy() { }
        public void generateChangedDefineComponents() { }
        public void loadDockingLayout(string a0) { }
        public void reloadClipboardListView() { }
        public void saveDockingLayout(string a0) { }
        public void toolStripButtonText_Click(object a0, EventArgs a1) { }
        public string MinLayoutDockSettingsFile { get; set; }
        public AccordionNavigator accordionNavigator { get; set; }
        public Awplayer awPlayer { get; set; }
        public string m_baseText { get; set; }
        public int m_layout { get; set; }
        public Point m_layout2Location { get; set; }
        public Size m_layout2Size { get; set; }
        public Point m_location1 { get; set; }
        public Size m_size1 { get; set; }
    }
}
