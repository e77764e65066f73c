// Stand-in for DevExpress (DevExpress.XtraEditors MemoExEdit), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A memo editor that shows its text on one line and edits it in a popup memo; the popup's
    /// value becomes EditValue when it closes with OK (or loses the focus).
    /// </summary>
    public partial class MemoExEdit : PopupBaseEdit
    {
        private MemoExPopupForm m_popupForm;

        public new RepositoryItemMemoExEdit Properties
        {
            get { return (RepositoryItemMemoExEdit)base.Properties; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemMemoExEdit();
        }

        protected override bool IsTextReadOnly
        {
            get { return true; }
        }

        /// <summary>The open popup, or null while none is open.</summary>
        public PopupBaseForm GetThePopupForm()
        {
            return m_popupForm;
        }

        protected override bool DoShowPopup()
        {
            m_popupForm = new MemoExPopupForm(this);
            m_popupForm.ShowUnder(new Size(Math.Max(250, Width), 160));
            return true;
        }

        protected override void DoClosePopup(bool accept)
        {
            MemoExPopupForm form = m_popupForm;
            m_popupForm = null;
            if (accept)
            {
                EditValue = form.GetTheMemoEdit().Text;
            }
            form.Close();
            form.Dispose();
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Describes a popup memo editor.</summary>
    public partial class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        public override BaseEdit CreateEditor()
        {
            return ConnectEditor(new MemoExEdit());
        }

        /// <summary>The text on one line: line breaks show as spaces.</summary>
        public override string GetDisplayText(object editValue)
        {
            return base.GetDisplayText(editValue).Replace("\r\n", " ").Replace('\n', ' ');
        }
    }
}
