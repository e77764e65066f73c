/*
 * Holds shared static state for image capture and naming, plus helpers for component images, name
 * validation and settings files. Component images are read from the component image folder, fall
 * back to default.png, and are scaled to fit a box. Image names are built from the capture
 * preference's naming option, the current block and transaction names, and a running counter.
 * GenerateNextImageName restarts that counter at 1 and advances it until no matching .bmp exists
 * in the images folder. Settings files are copied from the resource config folder into the project
 * folder only when missing.
 */
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.DataTypes;
using DevExpress.XtraTreeList;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Linq;
namespace ScenarioBuilder.Utils
{
    class SBEManager
    {
        public static AssignImageHandlerArgs SBEImageargs;
        public static bool isDisabledSBE = false;
        public static bool isScreenShottaking = false;
        /// <summary>
        /// Running number appended to generated names. GenerateNextImageName resets it to 1, and
        /// each generated name advances it by one.
        /// </summary>
        public static int intImageCount = 1;
        /// <summary>
        /// An empty block or transaction name leaves that prefix out of generated names.
        /// </summary>
        public static String currentBlock = "";
        public static String currentTrans = "";
        public static TreeListNode lastNode = null;
        /// <summary>
        /// Starts with naming option None, under which generated names are empty.
        /// </summary>
        public static CaptureImagePref CaptureImgPref = new CaptureImagePref("captureimage", "Capture Image Preferences", SBEImageNameOption.None, SBEMouseAction.Left_DoubleClick);
        public static DiagramItem.ItemProperty focused;
        public static DiagramItem.ItemProperty changed;
        public static string sbgDragLocation;
        public static string onDragDropItemLocation = "";
        /// <summary>
        /// resize image so it fits with in the size given
        /// </summary>
        public static System.Drawing.Image resizeImage(System.Drawing.Image imgToResize, System.Drawing.Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);

            // The smaller scale factor is used so both sides fit and the aspect ratio is kept. For
            // example, 200×100 into 50×50 gives factors 0.25 and 0.5, so 0.25 is used and the
            // result is 50×25. Factors above 1 enlarge the image.
            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;

            // The cast truncates; for example, 99.9 becomes 99.
            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            // A new bitmap is returned, and the source image is left unchanged.
            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            return b;
        }
        /// <summary>
        /// convert image into Image object
        /// </summary>
        public static Image loadComponentImage(string imageName, Size size)
        {
            // The image is loaded at full size first and then scaled to fit the requested size.
            return resizeImage(loadComponentImageRaw(imageName, size), size);
        }
        public static Image loadComponentImageRaw(string imageName, Size size)
        {
            FileStream fs = null;

            try
            {
                // The name is appended to the folder path without a separator being added.
                fs = new FileStream(ProjectManager.sManager.getComponentImageFolder() + imageName, FileMode.Open, FileAccess.Read);
            }
            catch 
            {
                fs = new FileStream(ProjectManager.sManager.getComponentImageFolder() + "default.png", FileMode.Open, FileAccess.Read);
            }

            if (fs != null)
            {
                Image image = new Bitmap(fs);
                fs.Close();

                return image;
            }
            
            return null;
        }
        /// <summary>
        /// Check does the text only contains numbers, letters, _ and .
        /// </summary>
        public static bool isValidString(String inputStr)
        {

            // Empty input is rejected. Otherwise only letters, digits and the characters '_', '.',
            // ' ' and '-' are allowed, so "Img 1-a.b" passes and "a/b" fails. A null string throws
            // from All.
            if (!inputStr.All(c => char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == ' ' || c == '-') || inputStr == String.Empty)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Check and copy settings file if it doesnt exist in current project folders.
        /// </summary>
        public static bool checkPreferenceFile()
        {
            return CheckSettingsFile("preferences");
        }

        public static bool checkHotKeyFile()
        {
            return CheckSettingsFile("recorderhotkey");
        }

        public static bool CheckSettingsFile(string fileName)
        {
            // For example, "preferences" gives preferences.xml in both folders.
            string configFileName = string.Format("{0}.xml", fileName);

            string resourceConfigFile = Path.Combine(ProjectManager.sManager.getResourceConfigFolder(), configFileName);

            string projectConfigFile = Path.Combine(FileManager.GetProjectFolder(), configFileName);

            // An existing project file is kept untouched and counts as success. A copy failure of
            // any kind returns false.
            if (!File.Exists(projectConfigFile))
            {
                try
                {
                    File.Copy(resourceConfigFile, projectConfigFile);
                    return true;
                }
                catch
                {
                    return false;
                }
                
                
            }
            else
            {
                return true;
            }
        }
         /// <summary>
        /// Generate a image name based on the settings in preference.
        /// </summary>
        public static String GenerateNextImageName()
        {
            // Numbering restarts on every call, so the first free number is found by trying Img1,
            // Img2 and so on in turn.
            intImageCount = 1;

            string imageFileName = null;
            string imageFilePath = null;

            do
            {
                imageFileName = GenerateNextImageNameWithoutFileExistCheck();

                // Naming option None gives an empty name, which ends the search at once.
                if (String.IsNullOrEmpty(imageFileName))
                {
                    return "";
                }
                // Existence is checked on the .bmp form. For example, if Img1.bmp and Img2.bmp
                // exist, the third try returns Img3 and leaves intImageCount at 4.
                imageFilePath = Path.Combine(ProjectManager.sManager.GetImagesFolder(), FileManager.AppendExtension(imageFileName, ".bmp"));
            }
            while (File.Exists(imageFilePath));            

            return imageFileName;
        }        
        public static String GenerateNextImageNameWithoutFileExistCheck()
        {
            String imagename = "";

            // For example, block "Login", transaction "T1" and count 2 give Login_T1_Img2 under
            // Comp_Trx_Img, T1_Img2 under Trx_Img and Img2 under Img.
            switch (CaptureImgPref.ImageNameOption)
            {
                case SBEImageNameOption.None:
                    imagename = "";
                    break;
                case SBEImageNameOption.Img:
                    imagename = "Img" + intImageCount;
                    break;
                case SBEImageNameOption.Comp_Trx_Img:
                    {
                        String blockname = (currentBlock == "" ? "" : currentBlock + "_");
                        String transname = (currentTrans == "" ? "" : currentTrans + "_");
                        imagename = blockname + transname + "Img" + intImageCount;
                    }
                    break;
                case SBEImageNameOption.Trx_Img:
                    {
                        String transname = (currentTrans == "" ? "" : currentTrans + "_");
                        imagename = transname + "Img" + intImageCount;
                    }
                    break;
            }
            // The counter advances for option None too.
            intImageCount++;
            return imagename;

        }

        /// <summary>
        /// Sets currentBlock to the text of the selected tab on the scenario tab control and returns it
        /// </summary>
        internal static string getBlockName()
        {
            currentBlock = Singleton.s_singleton.GetScenarioTabControl().SelectedTabPage.Text;
            // A tab titled "scenario", in any letter case, stands for the scenario itself, so the
            // scenario's name without path or extension is used instead.
            if(currentBlock.ToLower() == "scenario")
            {
                currentBlock = Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario().GetScenarioNameNoPathNoExt();
            }
            return currentBlock;
        }
    }
}
