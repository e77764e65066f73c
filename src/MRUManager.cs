using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ScenarioBuilder.Utils;

/// <summary>
/// The list of recently used scenario files, shown as the submenu of a "Recent Files" menu item
/// and kept in the user's config folder between runs. A click on an entry asks the owner to open
/// that file.
/// </summary>
public class MRUManager
{
    /// <summary>
    /// The number of files the list keeps; adding one more drops the oldest.
    /// </summary>
    private const int m_maxNumberOfFiles = 10;

    private readonly ToolStripMenuItem m_menuItemMRU;
    private readonly IMRUClient m_owner;
    private readonly string m_listFile;
    private readonly List<string> m_files = new List<string>();
    private string m_currentDir = "";

    /// <summary>
    /// Reads the saved list and fills the submenu of menuItemMRU with it.
    /// </summary>
    public MRUManager(ToolStripMenuItem menuItemMRU, IMRUClient owner)
    {
        m_menuItemMRU = menuItemMRU;
        m_owner = owner;
        m_listFile = CommonData.configFolder + "RecentFiles.txt";
        if (File.Exists(m_listFile))
        {
            foreach (string line in File.ReadAllLines(m_listFile))
            {
                if (line.Length > 0 && m_files.Count < m_maxNumberOfFiles)
                {
                    m_files.Add(line);
                }
            }
        }
        LoadMenu();
    }

    /// <summary>
    /// Files in this folder are listed by their name alone, others by their full path.
    /// </summary>
    public string CurrentDir
    {
        get { return m_currentDir; }
        set
        {
            m_currentDir = value;
            LoadMenu();
        }
    }

    /// <summary>
    /// Puts the file at the top of the list (moving it there when it is listed already) and
    /// saves the list.
    /// </summary>
    public void Add(string file)
    {
        int index = m_files.FindIndex(f => string.Compare(f, file, true) == 0);
        if (index >= 0)
        {
            m_files.RemoveAt(index);
        }
        m_files.Insert(0, file);
        if (m_files.Count > m_maxNumberOfFiles)
        {
            m_files.RemoveAt(m_files.Count - 1);
        }
        File.WriteAllLines(m_listFile, m_files.ToArray());
        LoadMenu();
    }

    private void LoadMenu()
    {
        m_menuItemMRU.DropDownItems.Clear();
        for (int i = 0; i < m_files.Count; i++)
        {
            ToolStripMenuItem item = new ToolStripMenuItem("&" + (i + 1) + " " + GetDisplayName(m_files[i]));
            item.Tag = m_files[i];
            item.ToolTipText = m_files[i];
            item.Click += new EventHandler(OnMRUClicked);
            m_menuItemMRU.DropDownItems.Add(item);
        }
        m_menuItemMRU.Enabled = m_files.Count > 0;
    }

    private string GetDisplayName(string file)
    {
        if (m_currentDir.Length > 0 && string.Compare(Path.GetDirectoryName(file), m_currentDir.TrimEnd('\\', '/'), true) == 0)
        {
            return Path.GetFileName(file);
        }
        return file;
    }

    private void OnMRUClicked(object sender, EventArgs e)
    {
        m_owner.OpenMRUFile((string)((ToolStripMenuItem)sender).Tag);
    }
}
