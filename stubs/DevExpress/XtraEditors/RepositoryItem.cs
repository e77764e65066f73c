// Stand-in for DevExpress (DevExpress.XtraEditors.Repository), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Describes an editor: grids and tree lists hold these and create the editor control of a cell
    /// from it with CreateEditor when the cell is edited.
    /// </summary>
    public partial class RepositoryItem : Component, ISupportInitialize
    {
        public event EventHandler Click;
        public event MouseEventHandler MouseWheel;

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public string Name { get; set; }

        /// <summary>Creates the editor control that edits a value with this item's settings.</summary>
        public virtual BaseEdit CreateEditor()
        {
            BaseEdit edit = new BaseEdit();
            edit.SetProperties(this);
            ConnectEditor(edit);
            return edit;
        }

        /// <summary>Hooks the item's events to an editor it created.</summary>
        protected void ConnectEditor(Control editor)
        {
            editor.Click += (sender, e) => Click?.Invoke(sender, e);
            editor.MouseWheel += (sender, e) => MouseWheel?.Invoke(sender, e);
        }

        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }
    }

    /// <summary>The repository items of a grid or tree list.</summary>
    public partial class RepositoryItemCollection : List<RepositoryItem>
    {
        public RepositoryItem this[string name]
        {
            get { return Find(item => item.Name == name); }
        }

        public new int Add(RepositoryItem item)
        {
            base.Add(item);
            return Count - 1;
        }
    }
}
