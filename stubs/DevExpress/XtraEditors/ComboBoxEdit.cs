// Stand-in for DevExpress (DevExpress.XtraEditors ComboBoxEdit), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A text editor with a drop-down list of the item's Items, on a WinForms combo box (whose
    /// arrow is the item's Combo button). Typing completes the text from the items when the item
    /// says AutoComplete.
    /// </summary>
    public partial class ComboBoxEdit : PopupBaseEdit
    {
        private ComboBox m_comboBox;

        public ComboBoxEdit()
        {
            // Popup is raised from the combo box's own DropDown event rather than by ShowPopup.
            // DoShowPopup returns false, so ShowPopup skips RaisePopup and leaves IsPopupOpen
            // false, and ClosePopup then does nothing. In the library, IsPopupOpen stays true
            // while the list is open.
            m_comboBox.DropDown += (sender, e) => Properties.RaisePopup(this);
            m_comboBox.MouseDown += ComboBox_MouseDown;
            m_comboBox.KeyPress += ComboBox_KeyPress;
        }

        public new RepositoryItemComboBox Properties
        {
            get { return (RepositoryItemComboBox)base.Properties; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemComboBox();
        }

        protected override Control CreateTextControl()
        {
            m_comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, FlatStyle = FlatStyle.Flat };
            return m_comboBox;
        }

        protected override bool ShowsButton(EditorButton button)
        {
            return base.ShowsButton(button) && button.Kind != ButtonPredefines.Combo;
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            string text = m_comboBox.Text;
            m_comboBox.BeginUpdate();
            m_comboBox.Items.Clear();
            m_comboBox.Sorted = Properties.Sorted;
            m_comboBox.Items.AddRange(Properties.Items.ToArray());
            m_comboBox.EndUpdate();
            // This stub disables the inner combo box when the item is ReadOnly, so it greys out
            // and takes no focus. The library's read-only editors stay enabled and only refuse
            // edits.
            m_comboBox.Enabled = !Properties.ReadOnly;
            if (m_comboBox.Text != text)
            {
                ShowEditValue();
            }
        }

        protected override bool DoShowPopup()
        {
            m_comboBox.DroppedDown = true;
            return false;
        }

        protected override void DoClosePopup(bool accept)
        {
            m_comboBox.DroppedDown = false;
        }

        private void ComboBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (Properties.ShowDropDown == ShowDropDown.SingleClick && e.Button == MouseButtons.Left && !m_comboBox.DroppedDown)
            {
                BeginInvoke(new Action(ShowPopup));
            }
        }

        private void ComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar))
            {
                return;
            }
            if (Properties.ImmediatePopup && !m_comboBox.DroppedDown)
            {
                ShowPopup();
            }
            if (!Properties.AutoComplete)
            {
                return;
            }
            string typed = m_comboBox.Text.Substring(0, m_comboBox.SelectionStart) + e.KeyChar;
            StringComparison comparison = Properties.CaseSensitiveSearch ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            foreach (object item in m_comboBox.Items)
            {
                string itemText = Convert.ToString(item);
                if (itemText.StartsWith(typed, comparison))
                {
                    e.Handled = true;
                    m_comboBox.Text = typed + itemText.Substring(typed.Length);
                    m_comboBox.SelectionStart = typed.Length;
                    m_comboBox.SelectionLength = itemText.Length - typed.Length;
                    return;
                }
            }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Describes a combo box editor.</summary>
    public partial class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        private bool m_sorted;

        public RepositoryItemComboBox()
        {
            Items.Changed += (sender, e) => OnPropertiesChanged();
        }

        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();

        public bool AutoComplete { get; set; } = true;

        public bool CaseSensitiveSearch { get; set; }

        public bool ImmediatePopup { get; set; }

        public ShowDropDown ShowDropDown { get; set; } = ShowDropDown.SingleClick;

        public bool Sorted
        {
            get { return m_sorted; }
            set { m_sorted = value; OnPropertiesChanged(); }
        }

        public override BaseEdit CreateEditor()
        {
            return ConnectEditor(new ComboBoxEdit());
        }
    }
}
