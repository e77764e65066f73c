/*
 * Shows one scenario command as a WinForms user control: a DevExpress button carrying the
 * command's caption and image, a small child button, and a hidden help picture. Clicks, drags,
 * hovers and drops on these parts are passed to the inherited OnsbgOn... methods, with this item
 * as the sender. A selected item gets a 3D border. A deselected item gets a flat border and a skin
 * chosen by command type, and commented-out commands are drawn in italics.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ScenarioBuilder.DataTypes;

namespace ScenarioBuilder.SBGraphical
{
    public class SBGRegularItem : SBGItem
    {
        private System.ComponentModel.IContainer components;
        public DevExpress.XtraEditors.SimpleButton btnChild;
        internal DevExpress.XtraEditors.SimpleButton btnCommand;
        public System.Windows.Forms.PictureBox btnHelp;

        public SBGRegularItem()
        {
            InitializeComponent();
        }

        //constructor
        public SBGRegularItem(string caption, Image image, BelmetoCommand command)
        {
            InitializeComponent();
            // Assigned before setLabel because setLabel's deselect and italic steps both read the
            // command.
            m_command = command;
            setLabel(caption, image);
        }

        public override void setLabel(string text, Image image)
        {
            this.btnCommand.Image = image;
            this.btnCommand.Text = text;
            setDeSelect();
            setCommentedOutStyle();
        }

        public override void setCommentedOutStyle()
        {
            // A null command takes the else branch. The new Font sets exactly the given style, so
            // the style is replaced rather than combined with the old one.
            if (m_command != null && m_command.IsCommentedOut())
                this.btnCommand.Font = new Font(this.btnCommand.Font, FontStyle.Italic);
            else
                this.btnCommand.Font = new Font(this.btnCommand.Font, FontStyle.Regular);
        }
        
        private void btnCommand_Click(object sender, EventArgs e)
        {
            this.OnsbgOnClick(this, e);
        }

        public override void setSelect()
        {
            this.btnCommand.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
        }

        public override void setDeSelect()
        {
            this.btnCommand.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;

            // Only an exact, case-sensitive match on "comment" selects the first skin; every other
            // type, null included, gets the second.
            if (this.m_command.CommandType == "comment")
            {
                this.btnCommand.LookAndFeel.SkinName = "Lilian";
            }
            else
            {
                this.btnCommand.LookAndFeel.SkinName = "The Asphalt World";
            }
        }

        private void btnCommand_Enter(object sender, EventArgs e)
        {
            // Focus entering the button marks it selected; this class has no matching handler that
            // deselects it on leave.
            setSelect();
        }

        private void btnCommand_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts a tree list node or another regular or if-else item and shows a copy cursor
            // for them; any other data is refused.
            if ((e.Data.GetDataPresent(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode)) || e.Data.GetDataPresent(typeof(SBGRegularItem))
                || e.Data.GetDataPresent(typeof(SBGIfElseItem)))
            )
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void btnCommand_DragDrop(object sender, DragEventArgs e)
        {
            this.OnsbgOnDragDrop(this, e);
        }

        private void btnCommand_MouseDown(object sender, MouseEventArgs e)
        {
            // This flag marks a fresh press. MouseMove and MouseUp each clear it, so one press
            // yields either a drag or a click, never both.
            isMouseDown = true;
            this.OnsbgOnMouseDown(this, e);
        }

        private void btnCommand_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (isMouseDown)
                {
                    // The dragged data is this item itself, which the typeof(SBGRegularItem)
                    // checks in the DragEnter handlers recognise.
                    this.DoDragDrop(this, DragDropEffects.Copy);
                }
                isMouseDown = false;
            }
        }

        private void btnCommand_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A click is raised here, and only if the press was not already turned into a
                // drag by MouseMove; the button's own Click event is not wired, so it counts once.
                if (isMouseDown)
                {
                    btnCommand_Click(this, e);
                }
                isMouseDown = false;
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right press is forwarded without the press flag check.
                this.OnsbgOnRightClick(this, e);
            }
        }

        private void btnChild_Click(object sender, EventArgs e)
        {
            this.OnsbgOnChildClick(this, e);
        }

        private void btnChild_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts the same types as the command button, but a drop here goes to the child
            // handler instead.
            if ((e.Data.GetDataPresent(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode)) || e.Data.GetDataPresent(typeof(SBGRegularItem))
                || e.Data.GetDataPresent(typeof(SBGIfElseItem)))
            )
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void btnChild_DragDrop(object sender, DragEventArgs e)
        {
            this.OnsbgOnChildDragDrop(this, e);
        }

        private void btnCommand_MouseHover(object sender, EventArgs e)
        {
            this.OnsbgOnMouseHover(this, e);
        }

        private void btnCommand_MouseLeave(object sender, EventArgs e)
        {
            this.OnsbgOnMouseLeave(this, e);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.OnsbgOnHelpClick(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only when it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the control: the command button is docked left across the 279-pixel width, and
        /// the child and help buttons sit on top of it at x 257 and 237. The help button stays
        /// hidden until code shows it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SBGRegularItem));
            this.btnCommand = new DevExpress.XtraEditors.SimpleButton();
            this.btnChild = new DevExpress.XtraEditors.SimpleButton();
            this.btnHelp = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCommand
            // 
            this.btnCommand.AllowDrop = true;
            this.btnCommand.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCommand.Appearance.Options.UseFont = true;
            this.btnCommand.Appearance.Options.UseTextOptions = true;
            this.btnCommand.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnCommand.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCommand.Location = new System.Drawing.Point(0, 0);
            this.btnCommand.LookAndFeel.SkinName = "Lilian";
            this.btnCommand.LookAndFeel.UseDefaultLookAndFeel = true;
            this.btnCommand.Name = "btnCommand";
            this.btnCommand.Size = new System.Drawing.Size(277, 21);
            this.btnCommand.TabIndex = 0;
            this.btnCommand.Text = "simpleButton1";
            this.btnCommand.DragDrop += new System.Windows.Forms.DragEventHandler(this.btnCommand_DragDrop);
            this.btnCommand.DragEnter += new System.Windows.Forms.DragEventHandler(this.btnCommand_DragEnter);
            this.btnCommand.Enter += new System.EventHandler(this.btnCommand_Enter);
            this.btnCommand.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnCommand_MouseDown);
            this.btnCommand.MouseLeave += new System.EventHandler(this.btnCommand_MouseLeave);
            this.btnCommand.MouseHover += new System.EventHandler(this.btnCommand_MouseHover);
            this.btnCommand.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnCommand_MouseMove);
            this.btnCommand.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnCommand_MouseUp);
            // 
            // btnChild
            // 
            this.btnChild.AllowDrop = true;
            this.btnChild.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChild.Appearance.Options.UseFont = true;
            this.btnChild.Appearance.Options.UseTextOptions = true;
            this.btnChild.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnChild.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnChild.BackgroundImage")));
            this.btnChild.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnChild.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnChild.Image = ((System.Drawing.Image)(resources.GetObject("btnChild.Image")));
            this.btnChild.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnChild.Location = new System.Drawing.Point(257, 5);
            this.btnChild.Name = "btnChild";
            this.btnChild.Size = new System.Drawing.Size(13, 13);
            this.btnChild.TabIndex = 1;
            this.btnChild.Click += new System.EventHandler(this.btnChild_Click);
            this.btnChild.DragDrop += new System.Windows.Forms.DragEventHandler(this.btnChild_DragDrop);
            this.btnChild.DragEnter += new System.Windows.Forms.DragEventHandler(this.btnChild_DragEnter);
            // 
            // btnHelp
            // 
            this.btnHelp.BackColor = System.Drawing.SystemColors.Window;
            this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
            this.btnHelp.Location = new System.Drawing.Point(237, 5);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(13, 13);
            this.btnHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnHelp.TabIndex = 5;
            this.btnHelp.TabStop = false;
            this.btnHelp.Visible = false;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // SBGRegularItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnChild);
            this.Controls.Add(this.btnCommand);
            this.Name = "SBGRegularItem";
            this.Size = new System.Drawing.Size(279, 21);
            ((System.ComponentModel.ISupportInitialize)(this.btnHelp)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
