using DevExpress.XtraEditors;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Properties;
using ScenarioBuilder.Utils.imglib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ScenarioBuilder.Forms {
    // Dialog that allows users to view and choose their B&W contrast for their images.  Invkoed via right-clicking and selecting "Show Contrast" from the menu
    public partial class Contrast : DevExpress.XtraEditors.XtraForm {

        private int contrastInt;                    // The integer value for the current contrast
        private ImgLib imgLib = new ImgLib();       // The imgLib object that performs the conversion
        private AutoImgLibPtr imgLibBmp;            // A struct which holds the converted BMP with converted contrast
        private string displayedImg;                // A string which holds the name of the current image being displayed
        private int displayedContrast;              // The current contrast stored from the previous encounter 
        private List<String> filter = new List<string>() { ".bmp", ".png", ".jpg" };    // A filter of current support file extensions for contrast
        private CommandMember contrastCommand;      // CommandMember which sets the contrast value for the G05

        // Contrast Window's constructor sets the name of the current image and the current contrast value and stores them for usage later
        public Contrast(string currentImg, CommandMember currentContrast)
        {
            InitializeComponent();
            this.Icon = Resources.Builder7;

            displayedImg = currentImg;
            contrastCommand = currentContrast;
            // A stored value that is empty or not a number reads as 0, so the fallback below
            // covers it.
            int.TryParse(currentContrast.GetValue(), out displayedContrast);

            // Another failsafe so that if the contrast is either 0 or some really high number, we default to 67%
            if ((displayedContrast <= 0) || (displayedContrast >= 101))
                displayedContrast = 67;                        
        }

        // Upon startup, the Contrast will display the image with the stored contrast, set the bounds, and display the proper label
        // If the stored contrast is not found (i.e. it's 0 or >100), it defaults to 67
        private void Contrast_Load(object sender, EventArgs e)
        {
            contFileNameLabel.Text = Path.GetFileName(displayedImg);

            // The load uses displayedContrast, so the first preview already matches the stored
            // value before the track bar is set.
            IntPtr retPtr = imgLib.Load(displayedImg, displayedContrast);                           // Load the file
            imgLibBmp = new AutoImgLibPtr(ref retPtr);                                              // Create the image with its tolerance
            paintContrast();                                                                        // Paint the contrast

            // The track bar range is 1-100, and the constructor keeps values in that range.
            contrastTrackBar.Value = displayedContrast;
            // The binding is added after the track bar is set, so the text box starts with that
            // value.
            contrastTextBox.DataBindings.Add("Text", contrastTrackBar, "Value");                    // Bind the contrastTextBox so it updates with the TrackBar value
        }
        
        // Whenever the TrackBar is scrolled, the TextBox will update with the current limit
        private void contrastTrackBar_Scroll(object sender, EventArgs e)
        {
            // The value is read back from the bound text box, which follows the track bar;
            // Convert.ToInt16 throws if the text is empty.
            contrastInt = Convert.ToInt16(contrastTextBox.Text);                        // Convert the Text to the integer and store it

            IntPtr retPtr = imgLib.Load(displayedImg, contrastInt);                     // Invoke the DLL with the selected tolerance
            // Each scroll wraps a new handle and replaces imgLibBmp, so one native load happens
            // per step.
            imgLibBmp = new AutoImgLibPtr(ref retPtr);                                  // Create the image with the tolerance

            paintContrast();                                                            // Call the DLL to convert the image, then call the paint method
        }
        
        private void contrastTextBox_TextChanged(object sender, EventArgs e){ }

        // Private method which performs the contrast conversion
        private void paintContrast()
        {
            // The bitmap is rebuilt from the current imgLibBmp each time, so imgLibBmp must be set
            // before this is called.
            IntPtr retPtr = imgLib.compatiblebitmap(imgLibBmp.GetIntPtr());                       
            // Image.FromHbitmap copies the pixels, and each call assigns a new Image to the
            // picture box and releases the one shown before.
            Image shown = contPictBox.Image;
            contPictBox.Image = Image.FromHbitmap(retPtr);                              // Paint the image with the contrast
            if (shown != null)
                shown.Dispose();
        }  

        // User confirms their changes by accepting the new contrast value, which returns back to the PropertyPanel
        private void updateButton_Click(object sender, EventArgs e)
        {
            // The text is saved as it stands, also when typed without Enter, once it is a number
            // from 1 to 100; otherwise the user is told and the dialog stays open.
            int value;
            if (!int.TryParse(contrastTextBox.Text, out value) || value <= 0 || value > 100)
            {
                MessageBox.Show("That value is out of range. Please input a numerical value between 1-100");
                return;
            }
            contrastCommand.SetValue(contrastTextBox.Text, true);

            this.Close();                                                               // User satisfied, return them to the Panel, new value is stored for a new contrast
        }


        // Method which has three main components: Enter, Tab, Click outside of contrastTextBox
        // Whenever the user has typed a number, the text field recognizes user has finished typing
        // Setting contrastTrackBar will invoke contrastTrackBar_Scroll and perform conversion based upon the inputted value
        private void contrastTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) // If the user has pressed Enter
            {
                int value;
                bool isNumber = int.TryParse(contrastTextBox.Text, out value);   // Facilitate error handling against user inputs

                // This accepts 1 to 100, the same range as the track bar, so the Value assignment
                // below cannot be out of range.
                if (isNumber && value > 0 && value <= 100)
                {
                    contrastTrackBar.Value = int.Parse(contrastTextBox.Text);       // Set the contrastTextBox.Text to the track bar                
                    // Setting Value in code does not raise Scroll, so the handler is called
                    // directly to redraw.
                    contrastTrackBar_Scroll(this, e);                           // Wait until user has typed in something                
                }
                else
                {
                    MessageBox.Show("That value is out of range. Please input a numerical value between 1-100");
                    contrastTextBox.Clear();
                }
            }
        }   // end contrastTextBox_KeyDown
    } // end class Contrast
} // end namespace
