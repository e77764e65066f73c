/*
 * Preference records: SBEPref carries only a type string, and CaptureImagePref adds a display
 * name, an image-naming option and a playback mouse action, edited in a property grid through the
 * ComponentModel attributes.
 */
using System;
using System.ComponentModel;

namespace ScenarioBuilder.DataTypes
{
    public class SBEPref
    {
        /// <summary>
        /// Each CaptureImagePref constructor sets this; the parameterless one uses "captureimage",
        /// the same string IdentifyPriority maps to 3.
        /// </summary>
        public String pref_type;
    }

    public class CaptureImagePref : SBEPref
    {
        String m_name;
        SBEImageNameOption m_nameoption;
        SBEMouseAction m_mouseaction;

        /// <summary>
        /// The property grid and lists show the preference by its name.
        /// </summary>
        public override String ToString()
        {
            return m_name;
        }

        [Category("Scenario Recorder Image Preferences")]
        [DisplayName("Preference")]
        [ReadOnly(true)]
        [Description("Preferences for image name and setting the mouse action for playback.")]
        public String Name
        {
            get { return m_name; }
            set { m_name = value; }
        }


        [Category("Scenario Recorder Image Preferences")]
        [DisplayName("Image Name")]
        [TypeConverter(typeof(SBEImageNameOption))]
        [Description("Setting the naming conventions of your images." + 
        "\nComp: Will fill in the name for the component name" + 
        "\nTrx: Will fill in the name for the transaction name" +
        "\nImg: A constant name that will be incremented by one each time an image is captured" +
        "\nNone: Will not set a name for the image\n")]

        public SBEImageNameOption ImageNameOption
        {
            get { return m_nameoption; }
            set { m_nameoption = value; }
        }


        [Category("Scenario Recorder Image Preferences")]
        [DisplayName("Mouse Action")]
        [TypeConverter(typeof(SBEMouseAction))]
        [Description(" Choosing a default action for the mouse cursor during playback.")]
        public SBEMouseAction MouseAction
        {
            get { return m_mouseaction; }
            set { m_mouseaction = value; }
        }

        /// <summary>
        /// Defaults are the "captureimage" type, a fixed display name, no image naming and a left
        /// double-click as the playback mouse action.
        /// </summary>
        public CaptureImagePref()
        {
            pref_type = "captureimage";
            m_name = "Capture Image Preference";
            m_nameoption = SBEImageNameOption.None;
            m_mouseaction = SBEMouseAction.Left_DoubleClick;
         }

        /// <summary>
        /// Takes every value as given, with no check on the type string or the name.
        /// </summary>
        public CaptureImagePref(String type, String name, SBEImageNameOption nameoption, SBEMouseAction mouseaction)
        {
            pref_type = type;
            m_name = name;
            m_nameoption = nameoption;
            m_mouseaction = mouseaction;
        }
    }
}
