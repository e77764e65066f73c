/*
 * Describes one hotkey with a type string, a command name, a display name and three key slots,
 * edited in a property grid through the ComponentModel attributes. The type string picks the
 * hotkey's group, and any type other than the editor, find-image and global strings counts as a
 * recorder hotkey. The slots become display text with None slots dropped. WasPressed tests the
 * slots against the keys currently held, and a left or right Ctrl, Shift or Alt counts as the
 * generic modifier. SBEKeyForCombo is an entry with no keys whose text is the full name with its
 * section prefix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ScenarioBuilder.DataTypes
{    
    public class SBEKey
    {
        /// <summary>
        /// Type string matched against SBECommandType values and against the keys of
        /// IdentifyPriority's map; null or unknown values count as a recorder hotkey.
        /// </summary>
        public String m_type;
        public String m_commandname;
        String m_name;

        /// <summary>
        /// A slot holding None takes part in no match and adds nothing to the combination text.
        /// </summary>
        SBEKeyOption2 m_key1;
        SBEKeyOption2 m_key2;
        SBEKeyOption2 m_key3;        
        
        public override String ToString()
        {
            return m_name;
        }

        /// <summary>
        /// ReadOnly only stops editing in the property grid; code can still set the name.
        /// </summary>
        [Category("Scenario Recorder Hotkey")]
        [DisplayName("Combination")]
        [ReadOnly(true)]
        [Description("Assigning a Hotkey Combination for the selected Scenario Recorder functions")]
        public String Name
        {
            get {return m_name;}
            set { m_name = value; }
        }

        [Category("Scenario Recorder Hotkey Combination")]
        [DisplayName("Key1")]
        [TypeConverter(typeof(SBEKeyOption2))]
        [Description("Assign a Hotkey for Key1")]
        public SBEKeyOption2 Key1
        {
            get {return m_key1;}
            set {m_key1 = value;}
        }

        [Category("Scenario Recorder Hotkey Combination")]
        [DisplayName("Key2")]
        [TypeConverter(typeof(SBEKeyOption2))]
        [Description("Assign a Hotkey for Key2")]
        public SBEKeyOption2 Key2
        {
            get {return m_key2;}
            set {m_key2 = value;}
        }

        [Category("Scenario Recorder Hotkey Combination")]
        [DisplayName("Key3")]
        [TypeConverter(typeof(SBEKeyOption2))]
        [Description("Assign a Hotkey for Key3")]
        public SBEKeyOption2 Key3
        {
            get {return m_key3;}
            set {m_key3 = value;}
        }


        [Browsable(false)]
        public Boolean IsEditorHotkey
        {
            get { return m_type == SBECommandType.EditorCommand; }
        }
        [Browsable(false)]
        public Boolean IsRecorderHotkey
        {
            // True for any type that is not one of the other three, including standardcommand,
            // null and unrecognised strings.
            get { return !IsEditorHotkey && !IsFindImageHotkey && !IsGlobalHotkey; }
        }
        [Browsable(false)]
        public Boolean IsFindImageHotkey
        {
            get { return m_type == SBECommandType.FindImageGesture; }
        }
        [Browsable(false)]
        public Boolean IsGlobalHotkey
        {
            get { return m_type == SBECommandType.GlobalCommand; }
        }



        public SBEKey(String type, String commandname, String name, SBEKeyOption2 key1, SBEKeyOption2 key2, SBEKeyOption2 key3)
        {
            m_type = type;
            m_commandname = commandname;
            m_name = name;
            m_key1 = key1;
            m_key2 = key2;
            m_key3 = key3;
        }



        /// <summary>
        /// "None" in any letter case becomes empty and underscores become spaces.
        /// </summary>
        string AddtoCombination(string x)
        {
            if (x.ToLower() == "none")
                return "";
            else
                return x.Replace('_', ' ');
        }

        /// <summary>
        /// Keeps each slot at its own index, so a None slot leaves an empty string in place instead
        /// of shifting the others.
        /// </summary>
        public String[] getCombo()
        {
            String[] combo = {"","","" };
            combo[0] = AddtoCombination((m_key1).ToString());
            combo[1] = AddtoCombination((m_key2).ToString());
            combo[2] = AddtoCombination((m_key3).ToString());
            return combo;
        }
        /// <summary>
        /// A "+" is added only when text is already present and the next key is non-empty, so slots
        /// "Ctrl", "None", "A" give "Ctrl+A" and three None slots give an empty string.
        /// </summary>
        public String getfullCombo()
        {
            String combo = "";
            var keys = new[] { m_key1.ToString(), m_key2.ToString(), m_key3.ToString() };
            foreach (var key in keys)
            {
                var keyInc = AddtoCombination(key);
                if ("" != combo && !string.IsNullOrEmpty(keyInc))
                {
                    combo += "+";
                }
                combo += keyInc;
            }
            return combo;
        }
        public String ToKeyCombinationString()
        {
            return getfullCombo();
        }

        [Browsable(false)]
        public String CompleteName
        {
            get 
            {
                // A recorder entry named X reads "Recorder - X"; the other types show just the
                // name.
                String Section = IsEditorHotkey || IsFindImageHotkey || IsGlobalHotkey ? "" : "Recorder - ";
                return String.Format("{0}{1}", Section, Name);
            }
        }
        [Browsable(false)]
        public Int32[] CombinationVkList
        {
            get 
            {
                return new Int32[] { (Int32)Key1, (Int32)Key2, (Int32)Key3 };
            }
        }
        /// <summary>
        /// Looks up m_type in a fixed map from pauserecording (6) down to standardcommand (1); any
        /// type not in the map, such as editorcommand or globalcommand, also gets 1.
        /// </summary>
        internal int IdentifyPriority()
        {
            var prioMap = new Dictionary<String, Int32>{
                {"pauserecording", 6},                
                {"playall", 5},                
                {"stoprecording", 4},                
                {"captureimage", 3},                
                {"addtypevariable", 2},              
                {"standardcommand", 1}                    
            };
            return prioMap.ContainsKey(m_type) ? prioMap[m_type] : 1;
        }

        internal bool WasPressed(List<Keys> pressedKeys)
        {
            // A slot left as None asks for no key; a combination without any key is never
            // pressed.
            var checks = new[] { m_key1, m_key2, m_key3 };
            // Extra pressed keys are ignored. With slots Ctrl, A, None and pressed keys
            // LControlKey, A, B, both Ctrl and A are found, so the result is true.
            foreach (var k in checks)
            {
                if (k != SBEKeyOption2.None && !HasKey(pressedKeys, k))
                {
                    return false;
                }
            }
            return Array.Exists(checks, k => k != SBEKeyOption2.None);
        }

        /// <summary>
        /// A slot matches when its value cast to Keys equals a pressed key, or when it is the
        /// generic Ctrl, Shift or Alt and a left or right form of that modifier is pressed (LMenu
        /// and RMenu stand for Alt). A pressed key that matches nothing moves the loop on to the
        /// next one.
        /// </summary>
        private bool HasKey(List<Keys> pressedKeys, SBEKeyOption2 k)
        {
            foreach (var pk in pressedKeys)
            {
                if (((Keys)k) == pk)
                {
                    return true;
                }
                else if(pk == Keys.LControlKey || pk == Keys.RControlKey)
                {
                    if(k == SBEKeyOption2.Ctrl)
                    {
                        return true;
                    }
                }
                else if (pk == Keys.LShiftKey || pk == Keys.RShiftKey)
                {
                    if (k == SBEKeyOption2.Shift)
                    {
                        return true;
                    }
                }
                else if (pk == Keys.LMenu|| pk == Keys.RMenu)
                {
                    if (k == SBEKeyOption2.Alt)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// All three slots are None, so WasPressed is always false for it and its combination text is
    /// empty; ToString returns CompleteName so lists show the name with its section prefix.
    /// </summary>
    public class SBEKeyForCombo : SBEKey
    {
        public SBEKeyForCombo(String type, String commandname, String name)
            : base(type, commandname, name, SBEKeyOption2.None, SBEKeyOption2.None, SBEKeyOption2.None)
        { }

        public override string ToString()
        {
            return CompleteName;
        }
    }
}
