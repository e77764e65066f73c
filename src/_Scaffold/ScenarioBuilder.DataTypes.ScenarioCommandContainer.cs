// TEMPORARY SCAFFOLD (placeholder generated from the gap notes; replaced by the real class, then deleted)
using System; using System.Collections.Generic; using System.Drawing; using System.Windows.Forms; using System.ComponentModel;
using ScenarioBuilder; using ScenarioBuilder.DataTypes; using ScenarioBuilder.Utils; using ScenarioBuilder.UI; using ScenarioBuilder.Forms; using ScenarioBuilder.SBGraphical; using DevExpress.XtraEditors; using DevExpress.XtraTreeList; using DevExpress.XtraTreeList.Nodes; using DevExpress.XtraTab; using DevExpress.XtraNavBar; using DevExpress.XtraTreeList.Columns; using System.Collections;
namespace ScenarioBuilder.DataTypes
{
    public partial class ScenarioCommandContainer : BlockCommandContainer
    {
        public IEnumerable<BelmetoCommand> GetListOfCommands(Type a0) { throw new System.NotImplementedException(); }
        public List<BelmetoCommand> GetAllCommands() { throw new System.NotImplementedException(); }
        public List<BelmetoCommand> GetAllCommands(List<BelmetoCommand> a0, BlockCommandContainer a1) { throw new System.NotImplementedException(); }
        public List<BlockCommandContainer> GetBlocks() { throw new System.NotImplementedException(); }
        public List<string> GetBlockNames() { throw new System.NotImplementedException(); }
        public List<string> GetExecuteBlockNames() { throw new System.NotImplementedException(); }
        public List<string> GetLabelNames() { throw new System.NotImplementedException(); }
        public List<string> GetSkipToNames() { throw new System.NotImplementedException(); }
        public List<string> GetVariableValuesWithFiles() { throw new System.NotImplementedException(); }
        public bool Save() { throw new System.NotImplementedException(); }
        public bool Save(string a0) { throw new System.NotImplementedException(); }
        public object GetCommandWaitTime() { throw new System.NotImplementedException(); }
        public string GetScenarioName() { throw new System.NotImplementedException(); }
        public string GetScenarioNameNoPath() { throw new System.NotImplementedException(); }
        public string GetScenarioNameNoPathNoExt() { throw new System.NotImplementedException(); }
        public void AddBlock(BlockCommandContainer a0) { }
        public void Close() { }
        public void FakeSave(string a0) { }
        public void GetImageVariableListFromSubcommands(ScenarioCommandContainer a0, ref List<string> a1) { }
        public void GetVariableListFromSubcommands(object a0, ref List<string> a1, ref Dictionary<string, List<string>> a2, bool a3) { }
        public void GetVariablesFromOtherProperties(ScenarioCommandContainer a0, ref List<string> a1) { }
        public void Load(string a0, bool a1) { }
        public void RemoveBlock(BlockCommandContainer a0) { }
        public void SetCommandWaitTime(object a0) { }
        public void SetScenarioName(string a0) { }
        public List<BlockCommandContainer> ComponentBlocks { get; set; }
        public bool IsTemporary { get; set; }
        public ResourceUsageInfo ResurceUsage { get; set; }
        public static int s_linenumber { get; set; }
    }
}
