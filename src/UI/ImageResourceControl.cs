/*
 * Builds a two-level, read-only tree of image resources: one row per component showing its icon,
 * and under it one row per image from that component's ResourceUsage. Setting DataSource clears
 * and rebuilds every node. Each picture is scaled down by Thumbnail to fit 160 by 64 pixels, and
 * CalcNodeHeight makes each row tall enough for its thumbnail.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.UI
{
    /// <summary>
    /// The images a scenario uses, under the scenario and each of its components, each shown
    /// with a small picture of it.
    /// </summary>
    public class ImageResourceControl : UserControl
    {
        private const int m_maxPictureHeight = 64;
        private const int m_maxPictureWidth = 160;

        private readonly TreeList treeListImages = new TreeList();

        public ImageResourceControl()
        {
            TreeListColumn name = new TreeListColumn();
            name.Caption = "Name";
            name.Width = 300;
            TreeListColumn picture = new TreeListColumn();
            picture.Caption = "Image";
            // The Image column is 4 pixels wider than the widest thumbnail.
            picture.Width = m_maxPictureWidth + 4;
            treeListImages.Columns.AddRange(new TreeListColumn[] { name, picture });
            name.Visible = true;
            picture.Visible = true;
            treeListImages.OptionsBehavior.Editable = false;
            treeListImages.Dock = DockStyle.Fill;
            treeListImages.CalcNodeHeight += new CalcNodeHeightEventHandler(treeListImages_CalcNodeHeight);
            Controls.Add(treeListImages);
        }

        /// <summary>
        /// A list of ComponentDetails (ResourceUsageInfo.ImagesHierarchy): each component's
        /// ResourceUsage lists its images the same way.
        /// </summary>
        public object DataSource
        {
            set
            {
                treeListImages.ClearNodes();
                // The value must be a sequence of ComponentDetails, or this cast throws
                // InvalidCastException.
                foreach (ComponentDetails component in (IEnumerable<ComponentDetails>)value)
                {
                    // Values go in column order, name then picture, so CalcNodeHeight finds the
                    // thumbnail in column 1.
                    TreeListNode componentNode = treeListImages.AppendNode(new object[] { component.Name, Thumbnail(component.Icon) }, null);
                    foreach (ComponentDetails image in (IEnumerable<ComponentDetails>)component.ResourceUsage.ImagesHierarchy)
                    {
                        treeListImages.AppendNode(new object[] { image.Name, Thumbnail(image.Icon) }, componentNode);
                    }
                }
                treeListImages.ExpandAll();
            }
        }

        /// <summary>
        /// The picture scaled down to fit the Image column; null when there is none.
        /// </summary>
        private static Image Thumbnail(Image image)
        {
            if (image == null)
            {
                return null;
            }
            // Takes the tighter of the two limits, capped at 1 so small images are never enlarged.
            // For example, 320x100 gives min(0.5, 0.64) = 0.5, so 160x50; 40x20 gives 1, so it
            // stays the same size.
            double scale = Math.Min(1.0, Math.Min((double)m_maxPictureWidth / image.Width, (double)m_maxPictureHeight / image.Height));
            // Keeps at least one pixel per side. For example, 1000x2 scales by 0.16 to 160x0.32,
            // which would truncate to 0, so the height becomes 1.
            return new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
        }

        private void treeListImages_CalcNodeHeight(object sender, CalcNodeHeightEventArgs e)
        {
            Image image = e.Node.GetValue(1) as Image;
            if (image != null)
            {
                // Rows only grow: the thumbnail's height plus 2 is used when it exceeds the
                // default row height.
                e.NodeHeight = Math.Max(e.NodeHeight, image.Height + 2);
            }
        }
    }
}
