/*
 * A small tool window that hosts the application's shared tree-list navigator and adds the command
 * behind a chosen node to the main form. While visible, it takes over the navigator's double-click
 * from the main form's handler, gives it back when hidden, and then raises onVisibleChanged.
 * QuickAdd by name finds a matching node and calls the node overload. That overload loads the
 * command from the node's descriptor file and adds it. It may then show a property dialog and play
 * the new step or the whole scenario.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using ScenarioBuilder.UI;
using ScenarioBuilder.Utils;
using ScenarioBuilder.Properties;
using ScenarioBuilder.DataTypes;

namespace ScenarioBuilder.Forms
{
	public class SBEQuickAdd : System.Windows.Forms.Form
	{
		public delegate void SBEQuickAddEventHandler ();
		public event SBEQuickAddEventHandler onVisibleChanged;
		/// <summary>
		/// Extra gap in pixels that SetLocation leaves between the form's bottom edge and the
		/// bottom of the working area.
		/// </summary>
		public int heightdeduction;
		int removecount;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;

		public SBEQuickAdd()
		{
			// These settings run after InitializeComponent, so FixedDialog replaces the designer's
			// FixedSingle border.
			InitializeComponent();
			
			Icon = ScenarioBuilder.Properties.Resources.Builder7;
			ControlBox = false;
			MaximizeBox = false;
			MinimizeBox = false;
			FormBorderStyle = FormBorderStyle.FixedDialog;
		}

		private void SBEQuickAdd_Load(object sender, System.EventArgs e)
		{
			Singleton.s_singleton.GetTreeListNavigator().ExpandAll();
			
			// Adding the shared navigator here makes this form its parent; WinForms removes a
			// control from its previous container when it is added to another.
			this.Controls.Add(Singleton.s_singleton.GetTreeListNavigator());
		}

		/// <summary>
		/// Adds whatever node has focus; QuickAdd ignores a null focused node.
		/// </summary>
		private void SBEQuickAdd_DoubleClick(object sender, System.EventArgs e)
		{
		    TreeListNode node = Singleton.s_singleton.GetTreeListNavigator().FocusedNode;

		    QuickAdd(node);
		}
		
		/// <summary>
		/// Searches only the children of top-level nodes and compares the first column's text
		/// exactly, so matching is case-sensitive. The first match wins, and nothing happens if no
		/// node matches.
		/// </summary>
		public void QuickAdd(string actionName)
    {
        for (int i = 0; i < Singleton.s_singleton.GetTreeListNavigator().Nodes.Count; ++i)
        {
            for (int j = 0; j < Singleton.s_singleton.GetTreeListNavigator().Nodes[i].Nodes.Count; ++j)
            {
                if (Singleton.s_singleton.GetTreeListNavigator().Nodes[i].Nodes[j][0].ToString() == actionName)
                {
                    QuickAdd(Singleton.s_singleton.GetTreeListNavigator().Nodes[i].Nodes[j]);
                    return;
                }
            }
        }
    }

    public void QuickAdd(TreeListNode node)
    {
        if (node != null)
        {
            TreeListNavigatorDescriptor tld = (node.Tag as TreeListNavigatorDescriptor);

            if (tld != null)
            {
                string filename = tld.m_filename;

                // Nodes whose descriptor has an empty filename add nothing.
                if (filename.Length > 0)
                {
                    bool playThisStep = false;
                    bool playAll = false;

                    BelmetoCommand newCmd = CommandFactory.LoadCommand(filename);

                    Singleton.s_singleton.GetMainForm().AddANewCommand(newCmd);

                    // A separately loaded instance only decides whether the command has grid data;
                    // the dialog edits newCmd, which is already added.
                    BelmetoCommand temp = CommandFactory.LoadCommand(filename);
                    if (temp.BuildCustomDataForGrid() != null)
                    {
                        using (PropertyGrid propGrid = new PropertyGrid())
                        {
                            propGrid.propertyGridControl1.SetCommand(newCmd);
                            propGrid.propertyGridControl1.SelectedObject = newCmd.BuildCustomDataForGrid();

                            // When the grid reports quick add, no dialog appears and both play
                            // flags stay false, so the command is added without playing.
                            if (propGrid.propertyGridControl1.HasQuickAdd() == false)
                            {
                                propGrid.StartPosition = FormStartPosition.CenterScreen;
                                propGrid.ShowDialog();

                                // Cancelling keeps the added command but skips recording
                                // sbePrevCommand and any playback.
                                if (propGrid.m_bOk == false)
                                    return;

                                Singleton.s_singleton.GetMainForm().sbePrevCommand = newCmd;

                                playThisStep = propGrid.m_playthisstep;
                                playAll = propGrid.m_playall;
                            }
                        }
                    }


                    Singleton.s_singleton.GetMainForm().m_pressTheButton = true;
                    Singleton.s_singleton.GetMainForm().m_pressTheButton = false;

                    // Transaction commands (compared case-insensitively) are never played from
                    // here, and playing this step takes precedence over playing all.
                    if (playThisStep == true && newCmd.CommandType.ToLower() != "transaction")
                    {
                        Singleton.s_singleton.GetMainForm().m_displayFormOnlyOnError = true;

                        Singleton.s_singleton.GetMainForm().PlaySelection(true, false, true, false);
                        this.Hide();
                    }
                    else if (playAll == true && newCmd.CommandType.ToLower() != "transaction")
                    {
                        Singleton.s_singleton.GetMainForm().Play(this);
                        this.Hide();
                    }
                }
            }
        }
    }

		public void SetLocation()
		{
			StartPosition = FormStartPosition.Manual;
			// Places the form at the bottom-right of the primary screen, e.g. a 1920x1040 working
			// area, a 235x230 form and heightdeduction 40 give (1685, 770).
			Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - this.Width, Screen.PrimaryScreen.WorkingArea.Height - this.Height - this.heightdeduction);
		}

		private void SBEQuickAdd_VisibleChanged(object sender, EventArgs e)
		{
            // Hide() triggers this handler, so hiding returns double-clicks to the main form.
            // onVisibleChanged is invoked directly, so it must have a subscriber before the form
            // is hidden.
            if (this.Visible == false)
            {
                Singleton.s_singleton.GetTreeListNavigator().DoubleClick -= new System.EventHandler(this.SBEQuickAdd_DoubleClick);
                Singleton.s_singleton.GetTreeListNavigator().DoubleClick += new System.EventHandler(Singleton.s_singleton.GetMainForm().treeListNavigator_DoubleClick);
                onVisibleChanged();
            }
            else
            {
                // Removing the main form's handler works because delegate equality compares target
                // and method, not the delegate instance.
                Singleton.s_singleton.GetTreeListNavigator().DoubleClick += new System.EventHandler(this.SBEQuickAdd_DoubleClick);
                Singleton.s_singleton.GetTreeListNavigator().DoubleClick -= new System.EventHandler(Singleton.s_singleton.GetMainForm().treeListNavigator_DoubleClick);
            }
		}

		private void simpleButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SBEQuickAdd));
			this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// simpleButtonCancel
			// 
			this.simpleButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonCancel.Image")));
			this.simpleButtonCancel.Location = new System.Drawing.Point(204, 2);
			this.simpleButtonCancel.Name = "simpleButtonCancel";
			this.simpleButtonCancel.Size = new System.Drawing.Size(24, 23);
			this.simpleButtonCancel.TabIndex = 14;
			this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
			// 
			// SBEQuickAdd
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(229, 203);
			this.ControlBox = false;
			this.Controls.Add(this.simpleButtonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "SBEQuickAdd";
			this.Text = "Actions";
			this.Load += new System.EventHandler(this.SBEQuickAdd_Load);
			this.VisibleChanged += new System.EventHandler(this.SBEQuickAdd_VisibleChanged);
			this.ResumeLayout(false);
		}
	}
}
