// TEMPORARY SCAFFOLD (placeholder generated from the gap notes; replaced by the real class, then deleted)
using System; using System.Collections.Generic; using System.Drawing; using System.Windows.Forms; using System.ComponentModel;
using ScenarioBuilder; using ScenarioBuilder.DataTypes; using ScenarioBuilder.Utils; using ScenarioBuilder.UI; using ScenarioBuilder.Forms; using ScenarioBuilder.SBGraphical; using DevExpress.XtraEditors; using DevExpress.XtraTreeList; using DevExpress.XtraTreeList.Nodes; using DevExpress.XtraTab; using DevExpress.XtraNavBar; using DevExpress.XtraTreeList.Columns; using System.Collections;
namespace ScenarioBuilder.SBGraphical
{
    public partial class SBGTabControl : System.Windows.Forms.UserControl
    {
        public void addCommandFromList(TreeListNode a0) { }
        public void addDefinieComponent(TreeListNode a0) { }
        public void addItemsToFavorite() { }
        public void initTabControl() { }
        public void reloadSBGItems(ScenarioTreeList a0) { }
        public void removeExecuteBlock(string a0) { }
        public void setAndPlaySelectedSteps() { }
        public void updateSelectedItems(BelmetoCommand a0) { }
        public void updateSelectedTabPageName(string a0) { }
        public void updateSnapShotForm() { }
        public List<SBGItem> sbgSelectedItems { get; set; }
        public XtraTabControl xtraTabControl { get; set; }
    }
}
