using DevExpress.XtraEditors;

namespace ScenarioBuilder.Forms
{
    /// <summary>
    /// The small "Loading" window LoadThread keeps open while something long is loaded.
    /// </summary>
    public partial class Loading : XtraForm
    {
        public Loading()
        {
            InitializeComponent();
        }
    }
}
