using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms
{
    /// <summary>
    /// Asks the name of a favorite and saves the step under that name in the favorites folder,
    /// where the Actions catalogue lists it under "Favorites".
    /// </summary>
    public partial class Favorites : XtraForm
    {
        /// <summary>
        /// The step to keep; set by the caller before the dialog is shown.
        /// </summary>
        public BelmetoCommand m_theFavCommand;

        public Favorites()
        {
            InitializeComponent();
            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;
        }

        private void Favorites_Load(object sender, EventArgs e)
        {
            textFavoriteName.Text = m_theFavCommand.GetDisplayName();
        }

        /// <summary>
        /// The name must be a valid file name; an existing favorite of that name is replaced only
        /// when the user agrees.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = textFavoriteName.Text.Trim();
            if (!SBEManager.isValidString(name))
            {
                MessageBox.Show("Please give the favorite a name made of letters, digits, spaces, '.', '-' or '_'.", "Favorites", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string file = Path.Combine(ProjectManager.sManager.getFavoriteFolder(), name + ".xml");
            if (File.Exists(file) && MessageBox.Show("A favorite named \"" + name + "\" exists. Replace it?", "Favorites",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            m_theFavCommand.SaveCommand(file);
            Singleton.s_singleton.GetMainForm().treeListNavigator.ReloadFavorites();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
