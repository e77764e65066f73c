/*
 * Wraps one editable value, backed by a command member or a nested CustomClass object or just a
 * display name, so that a property grid can show and edit it. Reads turn stored strings into typed
 * values: r/g/b/a child members become a Color, "check" values "1"/"0" become bool, a "screenshot"
 * path becomes a cached Bitmap or an error text, and rooted paths under "name"/"filename" shrink
 * to file names. Writes go the other way through SetValue and then notify the parent command. Name
 * adds a " #n" suffix from the parent class's index of this property.
 */
using System;
using System.Drawing;
using System.IO;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

public class CustomProperty
{
    private bool bReadOnly;
    private string sName = String.Empty;
    private CommandMemberBase m_commandMemberBase = null;
    private bool bVisible = true;
    private string m_editor = "";
    public CustomClass m_theobject = null;
    public CustomClass m_theparent = null;
    /// <summary>
    /// Set only through HasDeleteChildEditor; nothing in this class reads it.
    /// </summary>
    private bool m_deleteChildEditor = false;
    /// <summary>
    /// Cached screenshot, loaded on the first read of Value and cleared when a new screenshot path
    /// is written.
    /// </summary>
    private Image m_image = null;
    /// <summary>
    /// Set after a failed screenshot load so later reads return m_exceptionMessage without
    /// retrying; the screenshot setter clears it.
    /// </summary>
    private bool m_exception = false;
    private string m_exceptionMessage = "";
        private string m_displayName = "";

    public void SetEditor(string editor)
    {
        m_editor = editor;
    }

    /// <summary>
    /// Looks in a fixed order: the member's own editor, then an editor picked from the child node's
    /// name, then the editor given to SetEditor, else "".
    /// </summary>
    public string GetEditor()
    {
        string editor = "";

        if (m_commandMemberBase != null)
            editor = m_commandMemberBase.GetEditor();
        if (editor.Length > 0)
            return editor;

        // The name match ignores case, so a child node named "Window" with no editor of its own
        // gives "windowbrowser".
        CommandMembersInChildNode sub = m_commandMemberBase as CommandMembersInChildNode;
        if (sub != null && sub.GetName().ToLower().CompareTo("window") == 0)
            return "windowbrowser";
        if (sub != null && sub.GetName().ToLower().CompareTo("searcharea") == 0)
            return "searcharea";
        if (sub != null && sub.GetName().ToLower().CompareTo("textarea") == 0)
            return "textarea";
        if (sub != null && sub.GetName().ToLower().CompareTo("coords") == 0)
            return "coords";

            if ( m_editor.Length > 0 )
                return m_editor;

        return "";
    }

    public bool HasDeleteChildEditor
    {
        get { return m_deleteChildEditor; }
        set { m_deleteChildEditor = value; }
    }

    /// <summary>
    /// No display name is stored, so Name relies on the command member's display name.
    /// </summary>
    public CustomProperty(bool bReadOnly, bool bVisible, CommandMemberBase commandMemberBase, CustomClass theparent)
    {
        m_commandMemberBase = commandMemberBase;
        this.bReadOnly = bReadOnly;
        this.bVisible = bVisible;
        m_theparent = theparent;
    }

    /// <summary>
    /// Nested-object property: always writable and visible, and Value returns theobject while its
    /// setter ignores writes.
    /// </summary>
    public CustomProperty(string displayname, CustomClass theobject, CustomClass theparent)
    {
        m_theobject = theobject;
        bReadOnly = false;
        bVisible = true;
        m_displayName = displayname;
        m_theparent = theparent;
    }

    public CustomProperty(string displayname, CustomClass theobject, CustomClass theparent, CommandMemberBase commandMemberBase)
    {
        m_theobject = theobject;
        // Only the display name "color" stays editable; every other display name makes the
        // property read-only.
        bReadOnly = (displayname == "color") ? false : true;
        bVisible = true;
        m_displayName = displayname;
        m_commandMemberBase = commandMemberBase;
        m_theparent = theparent;
    }

    public CommandMemberBase CommandMemberBase
    {
        get
        {
            return m_commandMemberBase;
        }
    }
    public bool ReadOnly
    {
        get
        {
            return bReadOnly;
        }
    }
    public string Name
    {
        get
        {
            // If this custom property belongs to a CustomClass, and that class 
            // belongs to a CustomClassCollection, then the name of this property
            // should have a subscript value indicating which element of the collection
            // it belongs to.
            int index = 0;
            if (m_theparent != null)
            {
                // A lookup result of -1 gives index 0 and no suffix; a result of 2 gives the
                // suffix " #3".
                index = (m_theparent.GetIndexOf(this)) + 1;
            }

            string name = "";
            // The command member's display name wins over the stored display name.
            if (m_commandMemberBase != null)
                name = m_commandMemberBase.GetDisplayName();
            else
                name = m_displayName;


            if (index > 0)
                return name + " #" + index;
            else
                return name;
        }
    }
    public bool Visible
    {
        get
        {
            return bVisible;
        }
    }
    public object Value
    {
        get
        {
            // The nested-object constructor leaves the command member null; such a property is
            // no colour and returns its object below.
            if (m_commandMemberBase != null && m_commandMemberBase.GetEditor().CompareTo("color") == 0)
            {
                // Color.FromArgb takes alpha first, so r=255, g=0, b=0, a=255 gives opaque red.
                CommandMembersInChildNode col = m_commandMemberBase as CommandMembersInChildNode;
                int rr = 128;
                int.TryParse(col.Get("r").GetValue(), out rr);
                int gg = 128;
                int.TryParse(col.Get("g").GetValue(), out gg);
                int bb = 128;
                int.TryParse(col.Get("b").GetValue(), out bb);
                int aa = 128;
                int.TryParse(col.Get("a").GetValue(), out aa);

                return Color.FromArgb(aa, rr, gg, bb);
            }

            // An object-backed property returns its object before any command-member handling.
            if (m_theobject != null)
                return m_theobject;

            CommandMember cmd = m_commandMemberBase as CommandMember;
            // Only the exact string "1" reads as true; "", "0" and "true" all read as false.
            if (cmd.GetEditor().CompareTo("check") == 0)
            {
                // The actual values that are expected are 0 and 1
                // Not true and false
                if (cmd.GetValue().CompareTo("1") == 0)
                    return true;
                else
                    return false;
            }
            else if (cmd.GetEditor().CompareTo("screenshot") == 0)
            {
                // Loads at most once: it is skipped when an image is cached, when an earlier
                // attempt failed, or when the path is empty, and the last case returns the stored
                // message.
                if (m_image == null && !m_exception && cmd.GetValue().Length > 0)
                {
                    // Try to render the image
                    try
                    {
                        string path;
                        // A value containing "%" shows a fixed placeholder image from the
                        // resources folder under the initial current path, instead of being opened
                        // as a file.
                        if (cmd.GetValue().Contains("%"))                   
                            path = System.IO.Path.Combine(FileManager.s_initialCurrentPath, @"Resources\Images\misc\variable.png");                                                
                        else
                            path = cmd.GetValue();
                        // The grid gets a copy, as GDI+ reads an image's stream again when it draws.
                        using (FileStream rendered = new FileStream(path, FileMode.Open, FileAccess.Read))
                        using (Image img = Image.FromStream(rendered))
                        {
                            m_image = new Bitmap(img);
                        }
                    }
                    catch
                    {
                        // Message choice: a "%" value is shown as it stands, a missing file gives
                        // "could not find <value>", and an existing file that fails to load gives
                        // "could not display <value>".
                        m_exception = true;
                        if (!File.Exists(cmd.GetValue()))
                        {
                            if (cmd.GetValue().Contains("%"))
                                m_exceptionMessage = cmd.GetValue();                               
                            else
                                m_exceptionMessage = "could not find " + cmd.GetValue();
                        }
                        else
                        {
                            m_exceptionMessage = "could not display " + cmd.GetValue();
                        }

                    }
                }

                // On failure the grid gets the message string in place of an Image.
                if (m_image == null)
                    return m_exceptionMessage;

                return m_image;
            }else if  (cmd.GetName() == "name" || cmd.GetName() == "filename")
            {
                // Only rooted paths are cut: "C:\scenes\shot.bmp" shows as "shot.bmp", while a
                // relative path is returned unchanged.
                string Pvalue = cmd.GetValue();
                if (Path.IsPathRooted(Pvalue)){                    
                    return Path.GetFileName(Pvalue);
                }
            }

            return cmd.GetValue();
            
        }
        set
        {
            if (m_commandMemberBase != null && m_commandMemberBase.GetEditor().CompareTo("color") == 0)
            {
                // The value must be a Color; each channel is stored as a decimal string, and this
                // branch returns before the notification at the end.
                Color color = (Color)value;
                CommandMembersInChildNode col = m_commandMemberBase as CommandMembersInChildNode;
                col.Get("r").SetValue(color.R.ToString(), false);
                col.Get("g").SetValue(color.G.ToString(), false);
                col.Get("b").SetValue(color.B.ToString(), false);
                col.Get("a").SetValue(color.A.ToString(), false);
                return;
            }

            if (m_theobject != null)
                return;

            CommandMember cmd = m_commandMemberBase as CommandMember;
            if (cmd == null)
                return;

            if (cmd.GetEditor().CompareTo("check") == 0)
            {
                // The actual values expected are 0 and 1
                // Not true and false
                if (value.ToString() == "True")
                    cmd.SetValue("1", false);
                else
                    cmd.SetValue("0", false);
            }
            else if (cmd.GetEditor().CompareTo("screenshot") == 0)
            {
                // Clearing the cache and the failure flag makes the next read load the image from
                // the new path.
                m_image = null;
                m_exception = false;
                cmd.SetValue(value.ToString(), false);
            }
            else
                cmd.SetValue(value.ToString(), false);

            // Runs after the value is stored, so the parent command sees the new value of the
            // member it is told about.
            cmd.GetParentCommand().NotifyPropertiesChanged(cmd);
        }
    }
}
