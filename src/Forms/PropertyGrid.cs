/*
 * A top-most, sizable dialog shows a MyPropertyGridControl above an HTML help label and places
 * itself near the mouse when it loads. On load it wires the grid's key, editor, focus, validation
 * and custom-edit events, passing the last three to the grid's own public handlers, and it
 * registers the grid as the singleton's PopupPropertyGrid until the form closes. Enter in the
 * grid, the play buttons and OK all end in Ok, which invokes onPlayStep subscribers, then sets
 * m_bOk and closes. Callers read m_bOk, m_playthisstep and m_playall after the dialog ends, while
 * Cancel cuts from the main tree list and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.Utils;
using System.Windows.Forms.VisualStyles;

namespace ScenarioBuilder.Forms {	
	/// <summary>
	/// Pairs a component name with a value string; nothing in this form creates or reads it.
	/// </summary>
	public struct VariableValue {
		public String componentName;
		public String value;

		public VariableValue(String _componentName, String _value) {
			componentName = _componentName;
			value = _value;
		}
	}
	public class PropertyGrid : XtraForm {
		#region Form Declarations

		private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private LabelControl helpBox;
        private SimpleButton simpleButtonPlayAll;
        private SimpleButton simpleButtonPlaySteps;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonCancel;
        
        #endregion

        #region Variables
        /// <summary>
        /// Public so the owner can fill and read the grid; the constructor hands it the help label.
        /// </summary>
        public MyPropertyGridControl propertyGridControl1;
        private Button okButton;

        /// <summary>
        /// Set by Ok and by FormClosing when the close reason is None; nothing here resets it to
        /// false.
        /// </summary>
        public bool m_bOk = false;
        /// <summary>
        /// Becomes true on the first paint and stays true.
        /// </summary>
        public bool m_clicked = false;
        public bool m_clicked2 = false;
        /// <summary>
        /// PlaySteps and PlayAll set these before calling Ok, so onPlayStep subscribers and later
        /// readers can tell which action closed the form.
        /// </summary>
        public bool m_playthisstep = false;
        public bool m_playall = false;
        #endregion

        #region Form Initialization Code
        protected override void Dispose(bool disposing) 
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// The splitter position is bound to the QuickAddSplitterPosition setting with
		/// OnPropertyChanged, so dragging it updates the setting. The four image buttons start
		/// hidden. The visible okButton is the AcceptButton, and it shares simpleButton3_Click with
		/// simpleButtonOk, so both run Ok.
		/// </summary>
		private void InitializeComponent() 
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyGrid));
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.propertyGridControl1 = new ScenarioBuilder.MyPropertyGridControl();
            this.helpBox = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonPlayAll = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonPlaySteps = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.splitContainerControl2.DataBindings.Add(new System.Windows.Forms.Binding("SplitterPosition", global::ScenarioBuilder.Properties.Settings.Default, "QuickAddSplitterPosition", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.splitContainerControl2.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.propertyGridControl1);
            this.splitContainerControl2.Panel2.Controls.Add(this.helpBox);
            this.splitContainerControl2.Size = new System.Drawing.Size(356, 262);
            this.splitContainerControl2.SplitterPosition = global::ScenarioBuilder.Properties.Settings.Default.QuickAddSplitterPosition;
            this.splitContainerControl2.TabIndex = 1;
            // 
            // propertyGridControl1
            // 
            this.propertyGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridControl1.Location = new System.Drawing.Point(0, 0);
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.ShowButtonMode = DevExpress.XtraVerticalGrid.ShowButtonModeEnum.ShowOnlyInEditor;
            this.propertyGridControl1.Size = new System.Drawing.Size(356, 171);
            this.propertyGridControl1.TabIndex = 0;
            // 
            // helpBox
            // 
            this.helpBox.AllowHtmlString = true;
            this.helpBox.Appearance.BackColor = System.Drawing.Color.White;
            this.helpBox.Appearance.Options.UseBackColor = true;
            this.helpBox.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.helpBox.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpBox.Location = new System.Drawing.Point(0, 0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(356, 85);
            this.helpBox.TabIndex = 0;
            // 
            // simpleButtonPlayAll
            // 
            this.simpleButtonPlayAll.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonPlayAll.Image")));
            this.simpleButtonPlayAll.Location = new System.Drawing.Point(0, 263);
            this.simpleButtonPlayAll.Name = "simpleButtonPlayAll";
            this.simpleButtonPlayAll.Size = new System.Drawing.Size(24, 23);
            this.simpleButtonPlayAll.TabIndex = 6;
            this.simpleButtonPlayAll.Visible = false;
            this.simpleButtonPlayAll.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // simpleButtonPlaySteps
            // 
            this.simpleButtonPlaySteps.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonPlaySteps.Image")));
            this.simpleButtonPlaySteps.Location = new System.Drawing.Point(30, 263);
            this.simpleButtonPlaySteps.Name = "simpleButtonPlaySteps";
            this.simpleButtonPlaySteps.Size = new System.Drawing.Size(24, 23);
            this.simpleButtonPlaySteps.TabIndex = 7;
            this.simpleButtonPlaySteps.Visible = false;
            this.simpleButtonPlaySteps.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // simpleButtonOk
            // 
            this.simpleButtonOk.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonOk.Image")));
            this.simpleButtonOk.Location = new System.Drawing.Point(60, 263);
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Size = new System.Drawing.Size(24, 23);
            this.simpleButtonOk.TabIndex = 8;
            this.simpleButtonOk.Visible = false;
            this.simpleButtonOk.Click += new System.EventHandler(this.simpleButton3_Click);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonCancel.Image")));
            this.simpleButtonCancel.Location = new System.Drawing.Point(332, 263);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(24, 23);
            this.simpleButtonCancel.TabIndex = 9;
            this.simpleButtonCancel.Visible = false;
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButton4_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(141, 263);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 10;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.simpleButton3_Click);
            // 
            // PropertyGrid
            // 
            this.AcceptButton = this.okButton;
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 288);
            this.ControlBox = false;
            this.Controls.Add(this.simpleButtonPlayAll);
            this.Controls.Add(this.simpleButtonPlaySteps);
            this.Controls.Add(this.simpleButtonOk);
            this.Controls.Add(this.simpleButtonCancel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.splitContainerControl2);
            this.LookAndFeel.SkinName = "Money Twins";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PropertyGrid";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PropertyGrid_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PropertyGrid_FormClosed);
            this.Load += new System.EventHandler(this.PropertyGrid_Load);
            this.Shown += new System.EventHandler(this.PropertyGrid_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PropertyGrid_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            this.ResumeLayout(false);

		}

      
        #endregion

        #region Constructors
        /// <summary>
        /// Gives the grid the help label to write into, and makes the border sizable after the
        /// designer settings are applied.
        /// </summary>
        public PropertyGrid()
		{
			InitializeComponent();

            this.Icon = global::ScenarioBuilder.Properties.Resources.Builder7;
            propertyGridControl1.helpLabel = helpBox;
            this.FormBorderStyle = FormBorderStyle.Sizable;
        }
		#endregion

		#region Event handlers
        public delegate void PropertyGridEventHandler();
        private PropertyGridEventHandler playStepHandler;
        /// <summary>
        /// Custom accessors with a compare-and-swap retry loop: if another thread changes
        /// playStepHandler between the read and the swap, the exchange returns a different delegate
        /// and the combine is redone on the new list.
        /// </summary>
        public event PropertyGridEventHandler onPlayStep
        {
            add
            {
                PropertyGridEventHandler oldHandler;
                PropertyGridEventHandler currentHandler;
                do
                {
                    oldHandler = playStepHandler;
                    currentHandler = (PropertyGridEventHandler)
                       System.Threading.Interlocked.CompareExchange(ref playStepHandler,
                                                        (PropertyGridEventHandler)Delegate.Combine(oldHandler, value),
                                                                                         oldHandler);
                } while (currentHandler != oldHandler);
            }
            // Uses the same retry loop with Delegate.Remove; removing a handler that is not
            // subscribed leaves the list as it was.
            remove
            {
                PropertyGridEventHandler oldHandler;
                PropertyGridEventHandler currentHandler;
                do
                {
                    oldHandler = playStepHandler;
                    currentHandler = (PropertyGridEventHandler)
                       System.Threading.Interlocked.CompareExchange(ref playStepHandler,
                                                       (PropertyGridEventHandler)Delegate.Remove(oldHandler, value),
                                                                                         oldHandler);
                } while (currentHandler != oldHandler);
            }
        }
        private void PropertyGrid_Load(object sender, EventArgs e)
        {
            int x = 0, y = 0;
            // With a manual start position, places the form relative to the cursor, then keeps it
            // on the primary screen.
            // Example: screen width 1920, Width 356, x 1700 gives an overflow of 136, so x becomes
            // 1564. The zero clamp runs first, so a form wider than the screen ends with a
            // negative x.
            x = MousePosition.X - 354;
            y = MousePosition.Y - 56;
            if (x < 0)
                x = 0;
            if (y < 0)
                y = 0;
            if ((x + this.Width) > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width)
                x = x - (x + this.Width - System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width);

            if ((y + this.Height) > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height)
                y = y - (y + this.Height - System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
            if (this.StartPosition == FormStartPosition.Manual)
                this.Location = new Point(x, y);
            // These handlers are attached in Load rather than in the constructor, so they are
            // added once per shown form.
            propertyGridControl1.EditorKeyDown += new System.Windows.Forms.KeyEventHandler(propertyGridControl1_EditorKeyDown);
            propertyGridControl1.KeyPress += new KeyPressEventHandler(propertyGridControl1_KeyPress);
            propertyGridControl1.CustomRecordCellEdit += new GetCustomRowCellEditEventHandler(propertyGridControl1_CustomRecordCellEdit);
            propertyGridControl1.FocusedRowChanged += new FocusedRowChangedEventHandler(propertyGridControl1_FocusedRowChanged);
            propertyGridControl1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(propertyGridControl1_ValidatingEditor);
            // Cleared again in PropertyGrid_FormClosed, so the singleton only points at a grid
            // whose form is open.
            Singleton.s_singleton.PopupPropertyGrid = propertyGridControl1;
        }

        /// <summary>
        /// PostEditor commits the value being typed before PlaySteps closes the form; otherwise the
        /// edit would be lost.
        /// </summary>
        void propertyGridControl1_EditorKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                propertyGridControl1.PostEditor();
                PlaySteps();
            }
        }


        /// <summary>
        /// Handles a carriage return that reaches the grid itself rather than an active editor,
        /// using the same commit-then-play path.
        /// </summary>
        void propertyGridControl1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                propertyGridControl1.PostEditor();
                PlaySteps();
            }
        }
        void propertyGridControl1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            propertyGridControl1.propertyGridControl1_FocusedRowChanged(sender,e);
        }

        /// <summary>
        /// Validation is passed to the grid unless simpleButtonCancel has focus.
        /// </summary>
        void propertyGridControl1_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            if (!simpleButtonCancel.Focused)
                propertyGridControl1.propertyGridControl1_ValidatingEditor(sender, e);
        }

        void propertyGridControl1_CustomRecordCellEdit(object sender, GetCustomRowCellEditEventArgs e)
        {
            propertyGridControl1.propertyGridControl1_CustomRecordCellEdit(sender, e);
        }
        
        /// <summary>
        /// Only a close whose reason is None counts as confirmed; any other reason leaves m_bOk
        /// unchanged.
        /// </summary>
        private void PropertyGrid_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.None)
                m_bOk = true;
        }

        /// <summary>
        /// Forces the grid to repaint once the form is on screen.
        /// </summary>
        private void PropertyGrid_Shown(object sender, EventArgs e)
        {
            propertyGridControl1.RedrawGridNow();          
        }
      
        
        /// <summary>
        /// Subscribers run before m_bOk is set and before Close, so they see the posted grid values
        /// and the play flags while the form is still open. With no subscribers, the call is
        /// skipped.
        /// </summary>
        private void Ok()
        {
            if (playStepHandler!=null)
                playStepHandler();
            m_bOk = true;
            this.Close();                       
        }

        /// <summary>
        /// Calls Cut(true) on the main form's tree list before closing. m_bOk is not set here.
        /// </summary>
        private void Cancel()
        {
            Singleton.s_singleton.GetMainForm().GetTreelist().Cut(true);            
            this.Close();
        }  
      

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!m_clicked)
            {
                m_clicked = true;
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Ok();
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Ok();
        }

        private void PropertyGrid_KeyDown(object sender, KeyEventArgs e)
        {            
        }

        /// <summary>
        /// Sets the play-all flag, then commits any pending edit and closes through Ok.
        /// </summary>
        public void PlayAll()
        {
            m_playall = true;
            propertyGridControl1.PostEditor();
            Ok();
        }

        /// <summary>
        /// Sets the single-step flag first, so onPlayStep subscribers invoked by Ok can see it.
        /// </summary>
        public void PlaySteps()
        {
            m_playthisstep = true;
            propertyGridControl1.PostEditor();
            Ok();
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            PlayAll();
        }

        private void simpleButton2_Click(object sender, EventArgs e)
        {
            PlaySteps();
        }

        private void simpleButton3_Click(object sender, EventArgs e)
        {
            Ok();
        }

        private void simpleButton4_Click(object sender, EventArgs e)
        {
            Cancel();
        }
        #endregion

        /// <summary>
        /// Removes the singleton's reference to this grid once the form has closed.
        /// </summary>
        private void PropertyGrid_FormClosed(object sender, FormClosedEventArgs e)
        {
            Singleton.s_singleton.PopupPropertyGrid = null;
        }
    }
}
