// TEMPORARY SCAFFOLD (placeholder generated from the gap notes; replaced by the real class, then deleted)
using System; using System.Collections.Generic; using System.Drawing; using System.Windows.Forms; using System.ComponentModel;
using ScenarioBuilder; using ScenarioBuilder.DataTypes; using ScenarioBuilder.Utils; using ScenarioBuilder.UI; using ScenarioBuilder.Forms; using ScenarioBuilder.SBGraphical; using DevExpress.XtraEditors; using DevExpress.XtraTreeList; using DevExpress.XtraTreeList.Nodes; using DevExpress.XtraTab; using DevExpress.XtraNavBar; using DevExpress.XtraTreeList.Columns; using System.Collections;
namespace ScenarioBuilder.SBGraphical
{
    public partial class SBGItem : System.Windows.Forms.UserControl
    {
        public event EventHandler<EventArgs> sbgOnChildClick;
        public event EventHandler<EventArgs> sbgOnChildDragDrop;
        public event EventHandler<EventArgs> sbgOnDragDrop;
        public event EventHandler<EventArgs> sbgOnHelpClick;
        public event EventHandler<EventArgs> sbgOnMouseDown;
        public event EventHandler<EventArgs> sbgOnMouseHover;
        public event EventHandler<EventArgs> sbgOnMouseLeave;
        public Point getCenter() { throw new System.NotImplementedException(); }
        public void OnsbgOnChildClick(SBGRegularItem a0, EventArgs a1) { }
        public void OnsbgOnChildDragDrop(SBGRegularItem a0, DragEventArgs a1) { }
        public void OnsbgOnClick(SBGRegularItem a0, EventArgs a1) { }
        public void OnsbgOnDragDrop(SBGRegularItem a0, DragEventArgs a1) { }
        public void OnsbgOnHelpClick(SBGRegularItem a0, EventArgs a1) { }
        public void OnsbgOnMouseDown(SBGRegularItem a0, MouseEventArgs a1) { }
        public void OnsbgOnMouseHover(SBGRegularItem a0, EventArgs a1) { }
        public void OnsbgOnMouseLeave(SBGRegularItem a0, EventArgs a1) { }
        public void OnsbgOnRightClick(SBGRegularItem a0, MouseEventArgs a1) { }
        public virtual void setCommentedOutStyle() { throw new System.NotImplementedException(); }
        public virtual void setDeSelect() { throw new System.NotImplementedException(); }
        public virtual void setLabel(string text, Image image) { throw new System.NotImplementedException(); }
        public virtual void setSelect() { throw new System.NotImplementedException(); }
        public bool isMouseDown { get; set; }
        public BelmetoCommand m_command { get; set; }
        public int m_level { get; set; }
        public string m_type { get; set; }
    }
}
