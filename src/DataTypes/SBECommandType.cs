/*
 * Holds the type strings that SBEKey compares its m_type against to tell editor, global,
 * find-image and recorder hotkeys apart.
 */
using System;

namespace ScenarioBuilder.DataTypes
{
    public class SBECommandType
    {
        public static readonly String StandardCommand = "standardcommand";        
        public static readonly String FindImageGesture = "findimageguesture";        
        public static readonly String EditorCommand = "editorcommand";
        public static readonly String GlobalCommand = "globalcommand";
    }
}
