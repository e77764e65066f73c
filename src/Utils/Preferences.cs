/*
 * Persists user preferences in preferences.xml and recorder hotkeys in recorderhotkey.xml, both in
 * the project folder. Each preference is an attribute on a <preference type="..."> element under a
 * <preferences> root, and each public property maps to one type name and one attribute, with
 * booleans stored as 1 or 0. Every read and every write loads the file again first, and every
 * write saves it at once, so in-memory state lasts only until the next call. Hotkeys are read from
 * their file on each request and filtered by kind; an update either changes one entry's keys or
 * rewrites the whole list.
 */
using System;
using System.Xml.Linq;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using ScenarioBuilder.DataTypes;

namespace ScenarioBuilder.Utils
{
    public class Preferences
    {
        /// <summary>
        /// The document layout is &lt;preferences&gt;&lt;preference type="..."
        /// attr="..."/&gt;&lt;/preferences&gt;; these names are the element and attribute names
        /// used in the file.
        /// </summary>
        static readonly string PreferencesName = "preferences";
        static readonly string OnePreferenceName = "preference";
        static readonly string TypeName = "type";

        //"promptToPickAnotherImage"
        static readonly string PromptToPickAnotherImageName = "promptToPickAnotherImage";
        /// <summary>
        /// Boolean preferences are kept in the "show" attribute, and numeric ones in "value".
        /// </summary>
        static readonly string ShowName = "show";
        static readonly string ValueName = "value";

        //"findImageConfirmation"
        static readonly string FindImageConfirmationName = "findImageConfirmation";

        //"promptAboutMouseWheel"
        static readonly string PromptAboutMouseWheelName = "promptAboutMouseWheel";
        
        //"AutoUpdate"
        static readonly string AutoUpdateName = "AutoUpdate";

        //"ImageChange"
        static readonly string ImageChangeContrastName = "ImageChangeContrast";
        static readonly string ImageChangeTestPeriodName = "ImageChangeTestPeriod";

        /// <summary>
        /// Replaced on each successful Load; it stays null until the first Load succeeds, and then
        /// every lookup finds nothing.
        /// </summary>
        private XDocument preferencesDocument = null;

        public bool Load()
        {
            try
            {
                // If the preference file check fails, this returns false without touching the
                // document, which keeps whatever an earlier load put there.
                if (!SBEManager.checkPreferenceFile()) return false;

                if (File.Exists(PreferencesPath))
                {
                    preferencesDocument = XDocument.Load(PreferencesPath);
                }
                else
                {
                    // A missing file yields an empty root that exists only in memory; it is
                    // written to disk by the next successful Save.
                    preferencesDocument = new XDocument(new XElement(PreferencesName));
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Missing preferences.xml ({0}). Please contact Contoso Support Team. \n Visit us at http://www.contoso.example", e.Message));
                return false;
            }
        }

        public bool Save()
        {
            // Returns false without writing when no document has ever been loaded.
            if (preferencesDocument == null)
                return false;
            try
            {
                preferencesDocument.Save(PreferencesPath);
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Can't write to preferences.xml ({0}). Please contact Contoso Support Team. \n Visit us at http://www.contoso.example", e.Message));
            }
            return false;
        }

        protected string PreferencesPath
        {
            get
            {
                return Path.Combine(FileManager.GetProjectFolder(), "preferences.xml");
            }
        }

        XElement PreferencesItem
        {
            get
            {
                if (preferencesDocument == null)
                    return null;
                // Returns null when the loaded file's root is not a <preferences> element; lookups
                // then find nothing, and creation is skipped.
                return preferencesDocument.Element(PreferencesName);
            }
        }

        /// <summary>
        /// Reloads from disk, finds or creates the element and attribute, stores the number, and
        /// saves right away, so each call costs one read and one write of the file.
        /// </summary>
        private void WritePropertyInt(string typeName, string attributeName, int value)
        {
            Load();

            bool isNewlyCreated;
            XAttribute xAttribute = FindPropertyAttribute(typeName, attributeName, true, out isNewlyCreated);
            if (xAttribute != null)
            {
                xAttribute.SetValue(value);
                Save();
            }
        }

        /// <summary>
        /// An absent or empty attribute gives the default, but text that does not parse as an int
        /// gives 0: with no ImageChangeContrast entry the result is 70, while value="abc" gives 0.
        /// </summary>
        private int ReadPropertyInt(string typeName, string attributeName, int defaultValue)
        {
            string val = ReadPropertyString(typeName, attributeName, "");
            if (string.IsNullOrEmpty(val))
                return defaultValue;

            int result;
            return int.TryParse(val, out result) ? result : 0;
        }

        /// <summary>
        /// Searches without creating anything, so reads never add elements to the file; a missing
        /// type or a missing attribute both fall back to the default.
        /// </summary>
        private string ReadPropertyString(string propertyName, string attributeName, string defaultValue)
        {
            Load();

            bool isNewlyCreated;
            XAttribute xAttribute = FindPropertyAttribute(propertyName, attributeName, false, out isNewlyCreated);
            if (isNewlyCreated || xAttribute == null)
                return defaultValue;
            if (xAttribute != null)
                return xAttribute.Value;
            return defaultValue;
        }

        /// <summary>
        /// The type is matched case-insensitively across all depths, and the first match wins, so
        /// later duplicates are ignored. The attribute name is matched case-sensitively.
        /// isNewlyCreated is also true when no element matched and nothing was created. With no
        /// document loaded, the result is null.
        /// </summary>
        private XAttribute FindPropertyAttribute(string typeName, string attributeName, bool doForceCreate, out bool isNewlyCreated)
        {
            isNewlyCreated = false;
            if (PreferencesItem == null)
                return null;
            // Descendants matches <preference> elements at any depth under the root, and elements
            // without a type attribute are skipped.
            IEnumerable<XElement> preferenceItems = from XElement v in PreferencesItem.Descendants(OnePreferenceName)
                                                    where v.Attribute(TypeName) != null
                                                        && 0 == string.Compare(v.Attribute(TypeName).Value, typeName, true)
                                                    select v;

            if (preferenceItems.Any())
            {
                XElement anItem = preferenceItems.First();
                XAttribute targetingAttribute = anItem.Attribute(attributeName);
                if (targetingAttribute == null)
                {
                    if (doForceCreate)
                    {
                        targetingAttribute = new XAttribute(attributeName, "");
                        anItem.Add(targetingAttribute);
                        isNewlyCreated = true;
                    }
                }
                return targetingAttribute;
            }

            isNewlyCreated = true;
            if (doForceCreate)
            {
                XAttribute targetingAttribute = new XAttribute(attributeName, "");
                // A new element keeps the caller's spelling of the type and is appended to the
                // root; because of the case-insensitive match, later calls with other casings find
                // this same element.
                XElement xElement = new XElement(OnePreferenceName,
                                                 new XAttribute(TypeName, typeName),
                                                 targetingAttribute);
                PreferencesItem.Add(xElement);
                return targetingAttribute;
            }

            return null;
        }

        /// <summary>
        /// Writes true as 1 and false as 0.
        /// </summary>
        private void WritePropertyBool(string typeName, string attributeName, bool value)
        {
            WritePropertyInt(typeName, attributeName, value ? 1 : 0);
        }

        private bool ReadPropertyBool(string typeName, string attributeName, bool defaultValue)
        {
            // A default of true maps to 1; a stored 0 reads as false, any other integer reads as
            // true, and text that does not parse reads as false because ReadPropertyInt returns 0
            // for it.
            return 0 != ReadPropertyInt(typeName, attributeName, defaultValue ? 1 : 0);
        }

        public bool PromptToPickAnotherImage
        {
            get { return ReadPropertyBool(PromptToPickAnotherImageName, ShowName, true); }
            set { WritePropertyBool(PromptToPickAnotherImageName, ShowName, value); }
        }
        
        public bool ShowFindImageConfirmation
        {
            get { return ReadPropertyBool(FindImageConfirmationName, ShowName, true); }
            set { WritePropertyBool(FindImageConfirmationName, ShowName, value); }
        }

        public bool PromptAboutMouseWheel
        {
            get { return ReadPropertyBool(PromptAboutMouseWheelName, ShowName, true); }
            set { WritePropertyBool(PromptAboutMouseWheelName, ShowName, value); }
        }

        public bool AutoUpdate
        {
            get { return ReadPropertyBool(AutoUpdateName, ShowName, true); }
            set { WritePropertyBool(AutoUpdateName, ShowName, value); }
        }

        /// <summary>
        /// Defaults to 70 when the preference is absent or empty.
        /// </summary>
        public int ImageChangeContrast
        {
            get { return ReadPropertyInt(ImageChangeContrastName, ValueName, 70); }
            set { WritePropertyInt(ImageChangeContrastName, ValueName, value); }
        }

        /// <summary>
        /// Defaults to 500 when the preference is absent or empty.
        /// </summary>
        public int ImageChangeTestPeriod
        {
            get { return ReadPropertyInt(ImageChangeTestPeriodName, ValueName, 500); }
            set { WritePropertyInt(ImageChangeTestPeriodName, ValueName, value); }
        }

        #region Recorder Hotkeys

        public string HotkeysDefinitionPath
        {
            get { return Path.Combine(FileManager.GetProjectFolder(), "recorderhotkey.xml"); }
        }

        /// <summary>
        /// Each of these filters loads and parses the hotkey file again through ReadHotkeys.
        /// </summary>
        public IEnumerable<SBEKey> ReadFindImageHotkeys()
        {
            IEnumerable<SBEKey> allKeys = ReadHotkeys();
            return allKeys.Where(sbeKey => SBECommandType.FindImageGesture == sbeKey.m_type);
        }

        public IEnumerable<SBEKey> ReadEditorHotkeys()
        {
            IEnumerable<SBEKey> allKeys = ReadHotkeys();
            return allKeys.Where(sbeKey => sbeKey.IsEditorHotkey);
        }

        public IEnumerable<SBEKey> ReadGlobalHotkeys()
        {
            IEnumerable<SBEKey> allKeys = ReadHotkeys();
            return allKeys.Where(sbeKey => sbeKey.IsGlobalHotkey);
        }

        public IEnumerable<SBEKey> ReadRecorderHotkeys()
        {
            IEnumerable<SBEKey> allKeys = ReadHotkeys();
            return allKeys.Where(sbeKey => sbeKey.IsRecorderHotkey);
        }

        public IEnumerable<SBEKey> ReadHotkeys()
        {
            var keyDefinitions = new List<SBEKey>();

            // A failed hotkey file check yields an empty list, not an error.
            if (!SBEManager.checkHotKeyFile()) return keyDefinitions;

            XDocument  xDoc = XDocument.Load(HotkeysDefinitionPath);
            if (xDoc == null)
                return keyDefinitions;

            IEnumerable<XElement> keys = xDoc.Descendants("hotkey");
            foreach (XElement element in keys)
            {
                // Every <hotkey> element must carry type, commandname, name, key1, key2 and key3;
                // a missing attribute or a key name that is not an SBEKeyOption2 member makes the
                // call throw. Key names are parsed case-insensitively.
                var sbeKey = new SBEKey(element.Attribute("type").Value,
                                        element.Attribute("commandname").Value,
                                        element.Attribute("name").Value,
                                         (SBEKeyOption2)Enum.Parse(typeof(SBEKeyOption2), element.Attribute("key1").Value, true),
                                         (SBEKeyOption2)Enum.Parse(typeof(SBEKeyOption2), element.Attribute("key2").Value, true),
                                         (SBEKeyOption2)Enum.Parse(typeof(SBEKeyOption2), element.Attribute("key3").Value, true));

                keyDefinitions.Add(sbeKey);
            }

            return keyDefinitions;
        }

        public void UpdateRecorderHotkey(SBEKey sbeKey)
        {
            
            // XDocument.Load throws when the file is missing, unlike UpdateAllRecorderHotkeys,
            // which starts a new document instead.
            XDocument xDoc = XDocument.Load(HotkeysDefinitionPath);
            if (xDoc == null)
                return;

            // Matches by name and changes only the three keys; type and command name stay as
            // stored. The file is saved even when no hotkey has that name.
            XElement xElement = FindHotKeyByName(xDoc, sbeKey.Name);
            if (xElement != null)
            {
                xElement.Attribute("key1").Value = sbeKey.Key1.ToString();
                xElement.Attribute("key2").Value = sbeKey.Key2.ToString();
                xElement.Attribute("key3").Value = sbeKey.Key3.ToString();
            }
            xDoc.Save(HotkeysDefinitionPath);
        }

        private XElement FindHotKeyByName(XDocument xDoc, string name)
        {
            var keys = xDoc.Descendants("hotkey");
            foreach (XElement element in keys)
            {
                // The two-argument string.Compare is case-sensitive, and the first element with a
                // matching name is returned.
                if (0 == string.Compare(element.Attribute("name").Value, name))
                    return element;
            }
            return null;
        }

        public void UpdateAllRecorderHotkeys(List<SBEKey> sbeKeyList)
        {
            XDocument xDoc = null;
            if ( File.Exists(HotkeysDefinitionPath) )
            {
                xDoc = XDocument.Load(HotkeysDefinitionPath);
            }
            else
            {
                xDoc = new XDocument();
            }

            if (xDoc == null)
                return;

            // Reuses the <hotkeys> root, or creates it for a new document.
            var xElement = xDoc.Element("hotkeys");
            if (xElement == null)
            {
                xElement = new XElement("hotkeys");
                xDoc.Add(xElement); 
            }

            if (xElement.HasElements)
            {
                // RemoveAll drops every child hotkey, and any attributes on the root as well, so
                // the file ends up holding exactly the keys passed in, in list order.
                xElement.RemoveAll();
            }

            foreach (var sbeKey in sbeKeyList)
            {
                xElement.Add(KeyToXml(sbeKey));
            }

            xDoc.Save(HotkeysDefinitionPath);
        }

        private XElement KeyToXml(SBEKey sbeKey)
        {
            // Writes the same attribute names that ReadHotkeys reads, with the keys stored as
            // their enum names so that its case-insensitive Enum.Parse can read them back.
            return new XElement("hotkey",
                                                   new XAttribute("key3", sbeKey.Key3),
                                                   new XAttribute("key2", sbeKey.Key2),
                                                   new XAttribute("key1", sbeKey.Key1),
                                                   new XAttribute("commandname", sbeKey.m_commandname),
                                                   new XAttribute("type", sbeKey.m_type),
                                                   new XAttribute("name", sbeKey.Name));
        }

        /// <summary>
        /// Loads the hotkey file on every access.
        /// </summary>
        public bool HasEditorHotkeys
        {
            get
            {
                return ReadEditorHotkeys().Any();
            }
        }
        #endregion //Recorder Hotkeys

        #region Add FreeCapture to Recent Dimension

        static readonly string RecentFreeCaptureDimensionName = "RecentFreeCaptureDimension";
        static readonly string WidthName = "Width";
        static readonly string HeightName = "Height";

        public Size RecentFreeCaptureDimension
        {
            get
            {
                // Width and height are separate attributes of one element, with defaults of 80 and
                // 26 when either is absent.
                return new Size
                           {
                               Width = ReadPropertyInt(RecentFreeCaptureDimensionName, WidthName, 80),
                               Height = ReadPropertyInt(RecentFreeCaptureDimensionName, HeightName, 26)
                           };
            }

            set
            {
                // Each dimension goes through its own load and save, so the file is written twice.
                WritePropertyInt(RecentFreeCaptureDimensionName, WidthName, value.Width);
                WritePropertyInt(RecentFreeCaptureDimensionName, HeightName, value.Height);
            }
        }
        #endregion //Add FreeCapture to Recent Dimension

        #region Show or Hide Commented Out Items

        static readonly string ShowCommentedOutItemsName = "ShowCommentedOutItems";

        public bool ShowCommentedOutItems
        {
            get { return ReadPropertyBool(ShowCommentedOutItemsName, ShowName, true); }
            set { WritePropertyBool(ShowCommentedOutItemsName, ShowName, value); }
        }
        #endregion //Show or Hide Commented Out Items

        #region Prompt About Missing OnFailure
        static readonly string PromptAboutMissingOnFailureName = "PromptAboutMissingOnFailure";

        public bool PromptAboutMissingOnFailure
        {
            get { return ReadPropertyBool(PromptAboutMissingOnFailureName, ShowName, true); }
            set { WritePropertyBool(PromptAboutMissingOnFailureName, ShowName, value); }
        }
        #endregion //Prompt About Missing OnFailure


        #region ShowPredefinedCapturingBox
        static readonly string ShowPredefinedCapturingBoxName = "PredefinedCapturingBox";

        public bool ShowPredefinedCapturingBox
        {
            get { return ReadPropertyBool(ShowPredefinedCapturingBoxName, ShowName, true); }
            set { WritePropertyBool(ShowPredefinedCapturingBoxName, ShowName, value); }
        }
        #endregion //ShowPredefinedCapturingBox


        #region Check for updates

        static readonly string UrlName = "url";

        /// <summary>
        /// urlName selects the &lt;preference&gt; element by type, and the value comes from its
        /// "url" attribute, with defaultValue used when either is absent.
        /// </summary>
        public string ReadUrlSettings(string urlName, string defaultValue)
        {
            return ReadPropertyString(urlName, UrlName, defaultValue);
        }

        #endregion //Check for updates

        static readonly string ScenarioTreeColumnsName = "ScenarioTreeColumns";
        static readonly string ColName = "col";

        /// <summary>
        /// Reads widths col0 through col4 and returns true only when all five exist. At the first
        /// missing one it returns false, and the list holds just the widths read so far. A stored
        /// -1 counts as missing, since it equals the default.
        /// </summary>
        internal bool GetScenarioTreeColumns(out IList<int> columnWidthList)
        {
            columnWidthList = new List<int>();

            const int defaultValue = -1;
            for (int i = 0; i < 5; i++)
            {
                string name = GetNextColumnName(i);
                int value = ReadPropertyInt(ScenarioTreeColumnsName, name, defaultValue);

                if (value == defaultValue)
                    return false;

                columnWidthList.Add(value);
            }

            return true;
        }

        private string GetNextColumnName(int i)
        {
            // Column 2 becomes the attribute name "col2".
            return ColName + i.ToString();
        }

        internal void WriteScenarioTreeColumns(IList<int> columnWidthList)
        {
            // Writes one attribute per list entry; a list shorter than five makes
            // GetScenarioTreeColumns report false afterwards, and entries past the fifth are
            // written but never read back.
            for (int i = 0; i < columnWidthList.Count; i++)
            {
                string name = GetNextColumnName(i);
                WritePropertyInt(ScenarioTreeColumnsName, name, columnWidthList[i]);
            }
        }
    }
}
