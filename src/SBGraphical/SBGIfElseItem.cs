/*
 * Draws an if step as one control whose command button and two branch labels all accept drops. A
 * press and move on the button drags the whole item. A drop on any of the three parts first stores
 * its place in SBEManager.sbgDragLocation and then raises the item's drop event, so the place is
 * already set when that event runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.SBGraphical
{
    /// <summary>
    /// The box of an if step: the command on top and, below it, a "then" and an "else" drop
    /// area. The diagram draws the steps of the two branches (successItems, failureItems) as
    /// columns under the left and the right half. A drop tells where it landed through
    /// SBEManager.sbgDragLocation: "normal" on the command, "then" or "else" on a branch.
    /// </summary>
    public class SBGIfElseItem : SBGItem
    {
        private System.ComponentModel.IContainer components;
        internal DevExpress.XtraEditors.SimpleButton btnCommand;
        private System.Windows.Forms.Label lblThen;
        private System.Windows.Forms.Label lblElse;

        /// <summary>
        /// The items of the then branch.
        /// </summary>
        public List<SBGItem> successItems;

        /// <summary>
        /// The items of the else branch.
        /// </summary>
        public List<SBGItem> failureItems;

        public SBGIfElseItem(string caption, Image image, BelmetoCommand command)
        {
            // setLabel writes to btnCommand, so the controls must exist before the caption and
            // image are set.
            InitializeComponent();
            m_command = command;
            setLabel(caption, image);
            setCommentedOutStyle();
        }

        public override void setLabel(string text, Image image)
        {
            this.btnCommand.Image = image;
            this.btnCommand.Text = text;
        }

        private void btnCommand_MouseDown(object sender, MouseEventArgs e)
        {
            isMouseDown = true;
            this.OnsbgOnMouseDown(this, e);
        }

        private void btnCommand_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The item itself is the drag data, as for a regular step.
                if (isMouseDown)
                {
                    this.DoDragDrop(this, DragDropEffects.Copy);
                }
                // Cleared after the first left-button move, so one press starts at most one drag.
                // DoDragDrop returns only when the drop ends, and later moves of the same press
                // start none.
                isMouseDown = false;
            }
        }

        private void btnCommand_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
        }

        private void area_DragDrop(object sender, DragEventArgs e)
        {
            // Any sender other than the two labels, that is the command button, counts as normal.
            SBEManager.sbgDragLocation = sender == this.lblThen ? "then" : sender == this.lblElse ? "else" : "normal";
            this.OnsbgOnDragDrop(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking runs from the last added control back, so the button takes the top 21 pixels
        /// first. The then label takes the left 138, and else fills the remaining 139. That makes
        /// 41 high inside the 43-pixel bordered box.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCommand = new DevExpress.XtraEditors.SimpleButton();
            this.lblThen = new System.Windows.Forms.Label();
            this.lblElse = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCommand
            // 
            this.btnCommand.AllowDrop = true;
            this.btnCommand.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCommand.Appearance.Options.UseFont = true;
            this.btnCommand.Appearance.Options.UseTextOptions = true;
            this.btnCommand.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.btnCommand.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnCommand.Location = new System.Drawing.Point(0, 0);
            this.btnCommand.Name = "btnCommand";
            this.btnCommand.Size = new System.Drawing.Size(277, 21);
            this.btnCommand.TabIndex = 0;
            this.btnCommand.DragDrop += new System.Windows.Forms.DragEventHandler(this.area_DragDrop);
            this.btnCommand.DragEnter += new System.Windows.Forms.DragEventHandler(this.item_DragEnter);
            this.btnCommand.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnCommand_MouseDown);
            this.btnCommand.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnCommand_MouseMove);
            this.btnCommand.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnCommand_MouseUp);
            // 
            // lblThen
            // 
            this.lblThen.AllowDrop = true;
            this.lblThen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblThen.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblThen.Location = new System.Drawing.Point(0, 21);
            this.lblThen.Name = "lblThen";
            this.lblThen.Size = new System.Drawing.Size(138, 20);
            this.lblThen.TabIndex = 1;
            this.lblThen.Text = "then";
            this.lblThen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblThen.DragDrop += new System.Windows.Forms.DragEventHandler(this.area_DragDrop);
            this.lblThen.DragEnter += new System.Windows.Forms.DragEventHandler(this.item_DragEnter);
            // 
            // lblElse
            // 
            this.lblElse.AllowDrop = true;
            this.lblElse.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblElse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblElse.Location = new System.Drawing.Point(138, 21);
            this.lblElse.Name = "lblElse";
            this.lblElse.Size = new System.Drawing.Size(139, 20);
            this.lblElse.TabIndex = 2;
            this.lblElse.Text = "else";
            this.lblElse.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblElse.DragDrop += new System.Windows.Forms.DragEventHandler(this.area_DragDrop);
            this.lblElse.DragEnter += new System.Windows.Forms.DragEventHandler(this.item_DragEnter);
            // 
            // SBGIfElseItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lblElse);
            this.Controls.Add(this.lblThen);
            this.Controls.Add(this.btnCommand);
            this.Name = "SBGIfElseItem";
            this.Size = new System.Drawing.Size(279, 43);
            this.ResumeLayout(false);
        }
    }
}
