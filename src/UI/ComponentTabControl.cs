using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;

namespace ScenarioBuilder.UI
{
	public class ComponentTabControl  : XtraTabControl
	{
		public ComponentTabControl()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
        
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		protected override void OnSelectedPageChanged(object sender, ViewInfoTabPageChangedEventArgs e) 
		{
			// The page is handled before the base call, so the undo and redo state is refreshed
			// before other handlers of the change run.
			ProcessTabSelection(e.Page);
			//Don't forget the original DesignerHost selection events.
			base.OnSelectedPageChanged(sender, e);
		}
		public void ProcessTabSelection(IXtraTabPage tabPage)
		{
			// The page can be null, for example when no page is left selected, and then nothing is
			// refreshed.
			if( null != tabPage )
			{
				//Call a display function for the corresponding tab, the display function may produce a perspective view

				BlockTabPage block = tabPage as BlockTabPage;
				block.OnSelecting();

				ScenarioBuilder.Utils.Singleton.s_singleton.GetMainForm().SetDoUndoButtonsState();
            }
		}


	}
}
