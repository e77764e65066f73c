/*
 * Holds the per-item data for a diagram item (its command, level, name, image and descriptive
 * strings) and offers events that a host subscribes to for focus, leave, double-click,
 * right-click, help and several drag-drop cases. The protected On methods are how the control
 * raises those events. InitializeComponent sets the control up to accept drops.
 */
using System;
using System.Windows.Forms;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

namespace DiagramItem
{
    //----------------------------------------------------------
    // Interactive properties names of new object on the diagram
    //----------------------------------------------------------
    public class ItemProperty : UserControl
    {
        /// <summary>
        /// Every event here shares this signature, so one handler method can be attached to several
        /// of them.
        /// </summary>
        public delegate void DiagramEventHandler(object sender, EventArgs e);

        //P R O P E R T I E S
        //-------------------
        public BelmetoCommand m_command; //Tag
        public int m_level;
        public string m_previoustext;
        /// <summary>
        /// Virtual so a derived item can supply its own storage or behaviour for the name; the
        /// other members are plain public fields.
        /// </summary>
        public virtual string m_name { get; set; }

        public string m_imagename;
        public string m_type;
        public string m_description;
        public string m_variable;
        public bool isMouseDown;

        // E V E N T s
        public event DiagramEventHandler ItemOnFocus;
        public event DiagramEventHandler ItemOnLeave;
        public event DiagramEventHandler DoubleClickEx;
        public event DiagramEventHandler RightClick;
        public event DiagramEventHandler HelpClick;
        public event DiagramEventHandler DragDropEx;
        public event DiagramEventHandler DragDropItem;
        public event DiagramEventHandler ThenDragDrop;
        public event DiagramEventHandler ElseDragDrop;

        /// <summary>
        /// Each On method below follows the same rule: the event fires only when it has
        /// subscribers, and the control itself is passed as sender instead of the sender argument,
        /// so handlers always receive the item.
        /// </summary>
        protected void OnItemOnFocus(object sender, EventArgs e)
        {
            if(ItemOnFocus != null)
            {
                ItemOnFocus(this, e);
            }
        }

        protected void OnItemOnLeave(object sender, EventArgs e)
        {
            if(ItemOnLeave != null)
            {
                ItemOnLeave(this, e);
            }
        }

        protected void OnDoubleClickEx(object sender, EventArgs e)
        {
            if(DoubleClickEx != null)
            {
                DoubleClickEx(this, e);
            }
        }

        protected void OnRightClick(object sender, EventArgs e)
        {
            if (RightClick != null)
            {
                RightClick(this, e);
            }
        }

        protected void OnHelpClick(object sender, EventArgs e)
        {
            if(HelpClick != null)
            {
                HelpClick(this, e);
            }
        }

        protected void OnDragDropEx(object sender, EventArgs e)
        {
            if(DragDropEx != null)
            {
                DragDropEx(this, e);
            }
        }

        protected void OnDragDropItem(object sender, EventArgs e)
        {
            if(DragDropItem != null)
            {
                DragDropItem(this, e);
            }
        }

        protected void OnThenDragDrop(object sender, EventArgs e)
        {
            if(ThenDragDrop != null)
            {
                ThenDragDrop(this, e);
            }
        }

        protected void OnElseDragDrop(object sender, EventArgs e)
        {
            if(ElseDragDrop != null)
            {
                ElseDragDrop(this, e);
            }
        }

        /// <summary>
        /// Sets AllowDrop so the control accepts drops; layout is suspended while the properties
        /// are set and resumed without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ItemProperty
            // 
            this.AllowDrop = true;
            this.Name = "ItemProperty";
            this.ResumeLayout(false);
        }
    }
} //end namespace
