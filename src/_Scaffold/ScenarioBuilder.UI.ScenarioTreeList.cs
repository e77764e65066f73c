// TEMPORARY SCAFFOLD (placeholder generated from the gap notes; replaced by the real class, then deleted)
using System; using System.Collections.Generic; using System.Drawing; using System.Windows.Forms; using System.ComponentModel;
using ScenarioBuilder; using ScenarioBuilder.DataTypes; using ScenarioBuilder.Utils; using ScenarioBuilder.UI; using ScenarioBuilder.Forms; using ScenarioBuilder.SBGraphical; using DevExpress.XtraEditors; using DevExpress.XtraTreeList; using DevExpress.XtraTreeList.Nodes; using DevExpress.XtraTab; using DevExpress.XtraNavBar; using DevExpress.XtraTreeList.Columns; using System.Collections;
namespace ScenarioBuilder.UI
{
    public partial class ScenarioTreeList : TreeList
    {
        public BelmetoCommand GetCommandWithLine(int a0) { throw new System.NotImplementedException(); }
        public BelmetoCommand[] GetTopLevelOfSelectedCommands(bool a0, bool a1) { throw new System.NotImplementedException(); }
        public bool CanAddFavorites() { throw new System.NotImplementedException(); }
        public bool CanCopy() { throw new System.NotImplementedException(); }
        public bool CanCut() { throw new System.NotImplementedException(); }
        public bool CanMoveDown() { throw new System.NotImplementedException(); }
        public bool CanMoveLeft() { throw new System.NotImplementedException(); }
        public bool CanMoveRight() { throw new System.NotImplementedException(); }
        public bool CanMoveUp() { throw new System.NotImplementedException(); }
        public bool CanPaste() { throw new System.NotImplementedException(); }
        public bool CanRemove() { throw new System.NotImplementedException(); }
        public bool CanSelectSimilar() { throw new System.NotImplementedException(); }
        public bool FocusNodeWithLine(int a0) { throw new System.NotImplementedException(); }
        public bool IsCacheValid() { throw new System.NotImplementedException(); }
        public bool selectCommand(BelmetoCommand command) { throw new System.NotImplementedException(); }
        public string getName() { throw new System.NotImplementedException(); }
        public void Copy() { }
        public void Cut(bool a0) { }
        public void Delete() { }
        public void DropHere(BelmetoCommand a0, BelmetoCommand a1, BelmetoCommand a2, bool a3) { }
        public void DropHere(object a0, BelmetoCommand a1, BelmetoCommand a2) { }
        public void MoveLeft() { }
        public void MoveRight() { }
        public void Paste() { }
        public void SelectSimilarItems() { }
        public void SetColorsToError() { }
        public void SetDragDropArrowAfter() { }
        public void ShowExectimeInThisTree(bool a0) { }
        public void ShowHideComments(bool a0) { }
        public void ShowLineNumbersInThisTree(bool a0) { }
        public void pasteInGraphical(object a0, object a1) { }
        public void selectCommands(List<BelmetoCommand> a0) { }
        public bool AllowAutoExpand { get; set; }
        public System.Collections.ICollection Clipboard { get; set; }
    }
}
