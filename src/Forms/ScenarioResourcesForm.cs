/*
 * Dialog that shows one scenario's resource usage in four tabs: user variables, CSV files, an
 * image hierarchy and a layout tree. The constructor reads everything from Scenario.ResourceUsage
 * once and binds each part to its own control. The CSV name column gets a read-only button editor,
 * and its click opens the focused file from the project's CSV folder with the shell. Two image
 * handlers draw Image cell values at their natural size and raise node height to fit them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms
{
    public partial class ScenarioResourcesForm : XtraForm
    {
        public ScenarioResourcesForm(ScenarioCommandContainer scenario)
        {
            InitializeComponent();
            Icon = Properties.Resources.Builder7;

            Scenario = scenario;

            // The variable and CSV sequences are materialised with ToList, so those grids hold
            // snapshots taken here, while the image and layout sources are bound as given.
            ResourceUsageInfo resources = Scenario.ResourceUsage;
            listViewVariables.DataSource = resources.AllUserVariables.ToList();
            treeListCsvFiles.DataSource = resources.AllCsvFiles.ToList();
            imageResourceView.DataSource = resources.ImagesHierarchy;
            treeListLayout.DataSource = resources.Layout;
            // Whenever the layout data is reloaded, the whole tree is expanded so that every node
            // stays visible.
            treeListLayout.NodesReloaded += treeListLayout_NodesReloaded;

            // The editor is read-only, so the cell text can't be typed into; only its button acts,
            // and that button shows the OK glyph.
            var riEditCsv = new RepositoryItemButtonEdit();
            riEditCsv.ReadOnly = true;
            riEditCsv.ButtonClick += riEditCsv_ButtonClick;
            riEditCsv.Buttons[0].Kind = ButtonPredefines.OK;

            treeListCsvFiles.ShowButtonMode = ShowButtonModeEnum.Default;
            treeListCsvFiles.RepositoryItems.Add(riEditCsv);
            treeListColumnName.ColumnEdit = riEditCsv;
        }

        void treeListLayout_NodesReloaded(object sender, EventArgs e)
        {
            treeListLayout.ExpandAll();
        }

        void riEditCsv_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The button acts on the focused node; with no focus, or with a record that has no
            // name, nothing happens.
            if (treeListCsvFiles.FocusedNode != null)
            {
                var csvDetails = (CsvDetails)treeListCsvFiles.GetDataRecordByNode(treeListCsvFiles.FocusedNode);

                if (csvDetails != null && !String.IsNullOrEmpty(csvDetails.Name))
                {
                    // For example, a name of "data.csv" yields the CSV folder path followed by
                    // data.csv; if the name is already rooted, Path.Combine returns it unchanged.
                    string filePathToEdit = Path.Combine(ProjectManager.sManager.GetCsvFolder(), csvDetails.Name);
                    try
                    {
                        // Starting a bare file path opens it with the shell's associated program;
                        // a launch failure is told to the user.
                        using (Process process = new Process()
                            {
                                StartInfo = FileManager.ShellOpen(filePathToEdit)
                            })
                        {
                            process.Start();
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("The file " + filePathToEdit + " cannot be opened", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        public ScenarioCommandContainer Scenario { get; set; }

        private void treeListImages_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            if (e.CellValue is Image)
            {
                var image = e.CellValue as Image;

                // The image is drawn at its natural size from the cell's top-left corner, and
                // Handled suppresses the default drawing of the cell.
                var x = e.Bounds.Left;
                var y = e.Bounds.Top;

                e.Graphics.DrawImage(image, x, y);
                e.Handled = true;
            }
        }

        private void treeListImages_CalcNodeHeight(object sender, CalcNodeHeightEventArgs e)
        {
            // Only column index 1 is read. Height is raised but never lowered: a default of 16
            // with a 40-pixel image gives 40.
            object value = e.Node.GetValue(1);

            if (value is Image)
            {
                var image = value as Image;

                e.NodeHeight = Math.Max(e.NodeHeight, image.Height);
            }
        }
    }
}
