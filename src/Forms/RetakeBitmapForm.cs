using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms
{
    /// <summary>
    /// Shown while a run played with image retake waits at a Find Image step: the step's image can
    /// be captured again before the player goes on.
    /// </summary>
    public partial class RetakeBitmapForm : XtraForm
    {
        private BelmetoCommand m_command;

        /// <summary>
        /// The image file the player did not find on the screen; the retake replaces that image
        /// of the step. Empty when the player only paused at the step.
        /// </summary>
        public string CapturedImageForAwPlayer = "";

        public RetakeBitmapForm(BelmetoCommand command)
        {
            m_command = command;
            InitializeComponent();
            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;
            labelStep.Text = "Step " + command.GetStep() + ": " + command.GetDisplayName();
            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(screen.Right - Width - 10, screen.Top + 10);
            ShowImage();
        }

        /// <summary>
        /// The step's images ("bitmap" elements): the one image of a Find Image step, or the linked
        /// images.
        /// </summary>
        private List<CommandMembersInChildNode> GetImages()
        {
            List<CommandMembersInChildNode> images = new List<CommandMembersInChildNode>();
            CommandMembersInChildNode image = m_command.GetCommandMembersInChildNodeIfExists("bitmap");
            if (image != null)
            {
                images.Add(image);
            }
            ArrayOfCommandMembersInChildNode linked = m_command.GetArrayOfCommandMembersInChildNode("bitmap");
            if (linked != null)
            {
                images.AddRange(linked.m_commandMembersInChildNode);
            }
            return images;
        }

        /// <summary>
        /// The image the player asked about, else the first one; null when the step has none.
        /// </summary>
        private CommandMembersInChildNode GetImageToRetake()
        {
            List<CommandMembersInChildNode> images = GetImages();
            foreach (CommandMembersInChildNode image in images)
            {
                CommandMember file = image.GetIfExists("image", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE);
                if (file != null && CapturedImageForAwPlayer.Length > 0
                    && string.Compare(Path.GetFileName(file.GetValue()), FileManager.StripPath(CapturedImageForAwPlayer), true) == 0)
                {
                    return image;
                }
            }
            return images.Count > 0 ? images[0] : null;
        }

        private void ShowImage()
        {
            CommandMembersInChildNode image = GetImageToRetake();
            CommandMember file = image != null ? image.GetIfExists("image", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE) : null;
            if (pictureImage.Image != null)
            {
                pictureImage.Image.Dispose();
                pictureImage.Image = null;
            }
            if (file != null && File.Exists(file.GetValue()))
            {
                using (Image picture = Image.FromFile(file.GetValue()))
                {
                    pictureImage.Image = new Bitmap(picture);
                }
            }
        }

        /// <summary>
        /// Tells that the player did not find the image and offers the retake.
        /// </summary>
        public void ShowImageNotFoundBalloon()
        {
            Show();
            ShowImage();
            labelStep.Text = "Step " + m_command.GetStep() + ": the image " + FileManager.StripPath(CapturedImageForAwPlayer) + " was not found.";
            toolTipBalloon.Show("Capture the image again, then continue.", btnRetake, 0, btnRetake.Height, 5000);
        }

        /// <summary>
        /// Captures the image again in its own file at the position it is taken from; this window
        /// stays out of the capture.
        /// </summary>
        private void btnRetake_Click(object sender, EventArgs e)
        {
            CommandMembersInChildNode image = GetImageToRetake();
            if (image == null)
            {
                return;
            }
            Hide();
            Screenshot screenshot = new Screenshot(false, image);
            screenshot.RequireRecalculateCoordinates = true;
            screenshot.FormClosed += (s, args) =>
            {
                ShowImage();
                Show();
            };
            screenshot.DoItNormally();
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            Hide();
            Singleton.s_singleton.GetPlayer().Continue();
        }
    }
}
