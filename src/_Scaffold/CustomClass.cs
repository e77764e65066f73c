// TEMPORARY SCAFFOLD (placeholder generated from the gap notes; replaced by the real class, then deleted)
using System; using System.Collections.Generic; using System.Drawing; using System.Windows.Forms; using System.ComponentModel;
using ScenarioBuilder; using ScenarioBuilder.DataTypes; using ScenarioBuilder.Utils; using ScenarioBuilder.UI; using ScenarioBuilder.Forms; using ScenarioBuilder.SBGraphical; using DevExpress.XtraEditors; using DevExpress.XtraTreeList; using DevExpress.XtraTreeList.Nodes; using DevExpress.XtraTab; using DevExpress.XtraNavBar; using DevExpress.XtraTreeList.Columns; using System.Collections;
    public partial class CustomClass : System.Collections.CollectionBase
    {
        public int GetIndexOf(CustomProperty p) { throw new System.NotImplementedException(); }
        public object GetDisplayName() { throw new System.NotImplementedException(); }
        public void Add(CustomProperty a0) { }
    }
