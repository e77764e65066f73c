using System;
using System.Drawing;
using System.Windows.Forms;
using ScenarioBuilder.DataTypes;

namespace ScenarioBuilder.SBGraphical
{
    /// <summary>
    /// One step of the graphical view: a box showing a command. The diagram (SBGSubTabControl)
    /// places the boxes and listens to the sbgOn* events, which the derived items raise from
    /// their own controls with the item as sender.
    /// </summary>
    public class SBGItem : UserControl
    {
        /// <summary>
        /// The command the box shows.
        /// </summary>
        public BelmetoCommand m_command;

        /// <summary>
        /// Help type of the component an Execute Component step runs; names its help page.
        /// </summary>
        public string m_type;

        /// <summary>
        /// Nesting depth in if/else branches; 0 for the diagram's own steps.
        /// </summary>
        public int m_level;

        /// <summary>
        /// Set by a left press on the box, cleared once the press became a drag or a click.
        /// </summary>
        public bool isMouseDown;

        public event EventHandler sbgOnClick;
        public event EventHandler sbgOnRightClick;
        public event EventHandler sbgOnMouseDown;
        public event EventHandler sbgOnMouseHover;
        public event EventHandler sbgOnMouseLeave;
        public event EventHandler sbgOnDragDrop;
        public event EventHandler sbgOnChildClick;
        public event EventHandler sbgOnChildDragDrop;
        public event EventHandler sbgOnHelpClick;

        /// <summary>
        /// The centre of the box in its page's coordinates; box selection takes the items whose
        /// centre lies in the box.
        /// </summary>
        public Point getCenter()
        {
            return new Point(this.Left + this.Width / 2, this.Top + this.Height / 2);
        }

        public virtual void setLabel(string text, Image image)
        {
            this.Text = text;
        }

        /// <summary>
        /// The texts of a commented-out command are shown in italics.
        /// </summary>
        public virtual void setCommentedOutStyle()
        {
            FontStyle style = this.m_command != null && this.m_command.IsCommentedOut() ? FontStyle.Italic : FontStyle.Regular;

            foreach (Control control in this.Controls)
            {
                control.Font = new Font(control.Font, style);
            }
        }

        public virtual void setSelect()
        {
            this.BorderStyle = BorderStyle.Fixed3D;
        }

        public virtual void setDeSelect()
        {
            this.BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Accepts, as a drop on the box, catalogue nodes and other steps of the diagram.
        /// </summary>
        protected void item_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode))
                || e.Data.GetDataPresent(typeof(SBGRegularItem)) || e.Data.GetDataPresent(typeof(SBGIfElseItem))
                ? DragDropEffects.Copy : DragDropEffects.None;
        }

        protected void OnsbgOnClick(SBGItem sender, EventArgs e)
        {
            this.Raise(this.sbgOnClick, sender, e);
        }

        protected void OnsbgOnRightClick(SBGItem sender, MouseEventArgs e)
        {
            this.Raise(this.sbgOnRightClick, sender, e);
        }

        protected void OnsbgOnMouseDown(SBGItem sender, MouseEventArgs e)
        {
            this.Raise(this.sbgOnMouseDown, sender, e);
        }

        protected void OnsbgOnMouseHover(SBGItem sender, EventArgs e)
        {
            this.Raise(this.sbgOnMouseHover, sender, e);
        }

        protected void OnsbgOnMouseLeave(SBGItem sender, EventArgs e)
        {
            this.Raise(this.sbgOnMouseLeave, sender, e);
        }

        protected void OnsbgOnDragDrop(SBGItem sender, DragEventArgs e)
        {
            this.Raise(this.sbgOnDragDrop, sender, e);
        }

        protected void OnsbgOnChildClick(SBGItem sender, EventArgs e)
        {
            this.Raise(this.sbgOnChildClick, sender, e);
        }

        protected void OnsbgOnChildDragDrop(SBGItem sender, DragEventArgs e)
        {
            this.Raise(this.sbgOnChildDragDrop, sender, e);
        }

        protected void OnsbgOnHelpClick(SBGItem sender, EventArgs e)
        {
            this.Raise(this.sbgOnHelpClick, sender, e);
        }

        private void Raise(EventHandler handler, SBGItem sender, EventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
