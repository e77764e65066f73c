/*
 * Editor repository items and property-grid buttons for editing the values of scenario commands.
 * The three repository item subclasses pass their variable list and CSV-file dictionary down to
 * the editor control they act for: the text edit on a right mouse press, and the memo-ex edit when
 * its popup opens. Each CustomButton subclass holds a CommandMember, a CommandMembersInChildNode
 * or an array of them from its constructor, and acts on it in ButtonClick. Some open a form or
 * dialog. Others write values with SetValue(value, true) and then ask the shared property grid,
 * reached through Singleton.s_singleton, to invalidate the button's row and redraw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;

using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;
using ScenarioBuilder.Forms;
using ScenarioBuilder.Forms.CustomCoords;



/// <summary>
/// Text-edit repository item that lends its variable list and CSV-file dictionary to the TextEdit
/// that raised a right mouse press.
/// </summary>
internal class MyRepositoryItemTextEditForVariables : MyRepositoryItemTextEdit
{
    /// <summary>
    /// Assigned from outside; only the references are handed to editors, so later changes to these
    /// collections are seen by every editor that received them.
    /// </summary>
    public List<string> m_variables;
    public Dictionary<string, List<string>> m_thelistofcsvfiles;

        

    public MyRepositoryItemTextEditForVariables() : base()
    {
        // The handler is attached to the repository item, so it runs for the editor that raised
        // the event, and that editor arrives as the sender.
        this.MouseDown += new MouseEventHandler(mouseDown);
    }

    public void mouseDown(object sender, MouseEventArgs e)
    {
        // Left and middle presses return at once; only a right press updates the editor's fields.
        if (e.Button != MouseButtons.Right)
        {
            return;
        }
        // The "as" cast gives null for a sender that is not a TextEdit, and such senders are
        // skipped.
        TextEdit txt = sender as TextEdit;
        if (txt != null)
        {
            txt.m_variables = this.m_variables;
            txt.m_thelistofcsvfiles = this.m_thelistofcsvfiles;
         

        }

      
    }


    /// <summary>
    /// Overrides the base SimulateClick with an empty body, so a simulated click does nothing for
    /// this item.
    /// </summary>
    public override void SimulateClick() 
    {
    }

    
}

/// <summary>
/// Picture-edit repository item with a parameterless constructor and a SimulateClick that does
/// nothing.
/// </summary>
public class MyRepositoryItemPictureEdit : RepositoryItemPictureEdit
{

    public MyRepositoryItemPictureEdit() : base()
    {
    }

    public void SimulateClick()
    {
    }

}
/// <summary>
/// Memo-ex repository item that opens its popup when the editor is entered or clicked, then copies
/// the variable list and CSV-file dictionary into the MemoEdit inside that popup.
/// </summary>
public class MyRepositoryItemMemoExEdit: RepositoryItemMemoExEdit
{
    /// <summary>
    /// Set from outside and handed by reference to the popup's MemoEdit each time the popup opens.
    /// </summary>
    public List<string> m_variables;
    public Dictionary<string, List<string>> m_thelistofcsvfiles;


    public MyRepositoryItemMemoExEdit() : base()
    {
       
        // Popup runs afterShowMenuEventHandler once the popup is open, when its inner MemoEdit can
        // be reached. The QueryPopUp handler is empty, so it never sets Cancel.
        this.Popup += new EventHandler(afterShowMenuEventHandler);
        this.QueryPopUp += new CancelEventHandler(queryPopup);
         
        // Enter and Click share one handler, so either focusing or clicking the editor opens the
        // popup.
        this.Enter += new EventHandler(MyRepositoryItemMemoExEdit_Enter);
        this.Click += new EventHandler(MyRepositoryItemMemoExEdit_Enter);
    }

    void MyRepositoryItemMemoExEdit_Enter(object sender, EventArgs e)
    {
        MemoExEdit memo = sender as MemoExEdit;
        // Opening the popup raises Popup, which leads to afterShowMenuEventHandler.
        memo.ShowPopup();

    }

   

    /// <summary>
    /// Empty handler; it has no effect when called.
    /// </summary>
    public void beforeShowMenuEventHandler(object sender, BeforeShowMenuEventArgs e)
    {
    }

    /// <summary>
    /// Leaves e.Cancel untouched, so the popup is not cancelled here.
    /// </summary>
    public void queryPopup(object sender, CancelEventArgs e)
    {
    }
    

    /// <summary>
    /// Walks from the sender to its popup form, then to the MemoExPopupForm, then to its MemoEdit.
    /// Each step is a null check or an "as" cast, so the handler stops quietly at the first missing
    /// link and only assigns the fields when the whole chain exists.
    /// </summary>
    public void afterShowMenuEventHandler(object sender, EventArgs e)
    {
        MemoExEdit txt = sender as MemoExEdit;

        if (txt != null)
        {
            PopupBaseForm popupForm = txt.GetThePopupForm();
            if (popupForm != null)
            {
                MemoExPopupForm memoPopupForm = popupForm as MemoExPopupForm;
                if (memoPopupForm != null)
                {
                    MemoEdit memoEdit = memoPopupForm.GetTheMemoEdit();
                    if (memoEdit != null)
                    {
                        memoEdit.m_variables = this.m_variables;
                        memoEdit.m_thelistofcsvfiles = this.m_thelistofcsvfiles;
                    }
                }

            }
        }
    }


    /// <summary>
    /// Empty; a simulated click has no effect.
    /// </summary>
    public  void SimulateClick()
    {
    }

    
}






namespace ScenarioBuilder.DataTypes
{
    using System.DirectoryServices;
    using ScenarioBuilder.Forms;

    


    /// <summary>
    /// Button that opens a WindowBrowser for the window command's child node.
    /// </summary>
    public class WindowBrowserButton : CustomButton
    {
        CommandMembersInChildNode m_commandMembersInWindowChildNode;
        public WindowBrowser m_windowbrowser;

        public WindowBrowserButton(CommandMembersInChildNode commandMembersInWindowChildNode)
            : base()
        {
            m_commandMembersInWindowChildNode = commandMembersInWindowChildNode;
        }

        public override void ButtonClick()
        {
 
            // A new browser is created on every click and shown without blocking. The field holds
            // only the most recent one.
            m_windowbrowser = new WindowBrowser(m_commandMembersInWindowChildNode);
            m_windowbrowser.Show();
        }
        
    }

    /// <summary>
    /// Button that fills the "classname" and "windowsname" members of a window command from the
    /// static last values kept on BaseWindowCommand.
    /// </summary>
    public class SetLastWindowButton : CustomButton
    {
        CommandMembersInChildNode m_commandMembersInWindowChildNode;
       

        public SetLastWindowButton(CommandMembersInChildNode commandMembersInWindowChildNode)
            : base()
        {
            m_commandMembersInWindowChildNode = commandMembersInWindowChildNode;
        }

        public override void ButtonClick()
        {

            CommandMember c = m_commandMembersInWindowChildNode.Get("classname");
            CommandMember w = m_commandMembersInWindowChildNode.Get("windowsname");
            // Each member is written only when it exists and its stored value is not null, so one
            // can be updated while the other keeps its old value.
            if (c != null && BaseWindowCommand.s_lastClassname != null)
            {
                c.SetValue(BaseWindowCommand.s_lastClassname, true);
            }
            if (w != null && BaseWindowCommand.s_lastWindowsname != null)
            {
                w.SetValue(BaseWindowCommand.s_lastWindowsname, true);
               
               
            }

            // Redraws the grid after both writes so the new values are shown together.
            Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();
        }

    }
    /// <summary>
    /// Button that opens a SearchArea form, without blocking, for the search child node, creating a
    /// new form on each click.
    /// </summary>
    public class SearchAreaButton : CustomButton
    {
        CommandMembersInChildNode m_commandMembersInSearchChildNode;
        public SearchArea m_SearchArea;

        public SearchAreaButton(CommandMembersInChildNode commandMembersInSearchChildNode)
            : base()
        {
            m_commandMembersInSearchChildNode = commandMembersInSearchChildNode;
        }

        public override void ButtonClick()
        {

            m_SearchArea = new SearchArea(m_commandMembersInSearchChildNode);
           m_SearchArea.Show();
        }

    }

    /// <summary>
    /// Button that clears the search area by setting all four coordinates to empty strings.
    /// </summary>
    public class SearchAreaNullButton : CustomButton
    {
        CommandMembersInChildNode m_commandMembersInSearchChildNode;
        public SearchArea m_SearchArea;

        public SearchAreaNullButton(CommandMembersInChildNode commandMembersInSearchChildNode)
            : base()
        {
            m_commandMembersInSearchChildNode = commandMembersInSearchChildNode;
        }

        public override void ButtonClick()
        {
            // Get is not null-checked, so the child node must contain xstart, ystart, xend and
            // yend before this runs.
            m_commandMembersInSearchChildNode.Get("xstart").SetValue("", true);
            m_commandMembersInSearchChildNode.Get("ystart").SetValue("", true);
            m_commandMembersInSearchChildNode.Get("xend").SetValue("", true);
            m_commandMembersInSearchChildNode.Get("yend").SetValue("", true);
            
            
            
            Singleton.s_singleton.GetPropertyGridControl().RedrawGridNow();
        }

    }

    /// <summary>
    /// Button that opens a Coords form, without blocking, for the child node given to the
    /// constructor, along with an x and y offset.
    /// </summary>
    public class CoordsButton : CustomButton
    {
        CommandMembersInChildNode m_commandMembersInSearchChildNode;
        int m_xoffset;
        int m_yoffset;
        public Coords m_Coords;

        public CoordsButton(CommandMembersInChildNode commandMembersInSearchChildNode, int xoffset, int yoffset)
            
            : base()
        {
            m_commandMembersInSearchChildNode = commandMembersInSearchChildNode;
            m_xoffset = xoffset;
            m_yoffset = yoffset;
        }

        public override void ButtonClick()
        {

            m_Coords = new Coords(m_commandMembersInSearchChildNode);
            m_Coords.Show();
        }

    }

    /// <summary>
    /// Button that takes a screenshot for a child node in the mode started by DoItNormally.
    /// </summary>
    public class ScreenshotButton : CustomButton
    {
        CommandMembersInChildNode m_childNode;
        public Screenshot m_screenshot;

        public ScreenshotButton(CommandMembersInChildNode childNode)
            : base()
        {
            m_childNode = childNode;
        }

        public override void ButtonClick()
        {

            // The main form is hidden first. The value from getBlockName is discarded, and the
            // Screenshot is then built with true and the child node.
            Singleton.s_singleton.GetMainForm().MakeItInvisible();
            SBEManager.getBlockName();
            m_screenshot = new Screenshot(true, m_childNode);
            m_screenshot.DoItNormally();

        }

    }

    /// <summary>
    /// Button that appends a new child node to the array and starts a linked screenshot that fills
    /// it.
    /// </summary>
    public class FindLinkedBitmapsButton : CustomButton
    {
        public ArrayOfCommandMembersInChildNode m_array;
        public Screenshot m_screenshot;

        public FindLinkedBitmapsButton(ArrayOfCommandMembersInChildNode array)
            : base()
        {
            m_array = array;
        }

        public override void ButtonClick()
        {

            // The node is added before the Screenshot is built, because both the array and the new
            // node are passed to its constructor.
            CommandMembersInChildNode childNode = m_array.AddNew();
            m_screenshot = new Screenshot(m_array, childNode);
            // The main form is hidden after the Screenshot is constructed and before DoItLinked
            // starts.
            Singleton.s_singleton.GetMainForm().MakeItInvisible();
            m_screenshot.DoItLinked();

        }

    }


    /// <summary>
    /// Button that lets the user pick a folder and stores the chosen path in the CommandMember.
    /// </summary>
    public class FolderdialogButton : CustomButton
    {
        CommandMember m_folderName;

        public FolderdialogButton(CommandMember folderName) : base()
        {
            m_folderName = folderName;
        }

        public override void ButtonClick()
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            // A non-empty current value opens the dialog at that folder; an empty value leaves the
            // dialog's default.
            if (m_folderName.GetValue() != "")
            {
                fd.SelectedPath = m_folderName.GetValue();
            }
            if (fd.ShowDialog() == DialogResult.OK)
            {
               
                // A path rejected by Misc.IsValidFileName starts a loop that shows a message and
                // reopens the dialog. The loop ends either with a valid path or with Cancel, which
                // returns without changing the value.
                if (Misc.IsValidFileName(fd.SelectedPath, true) == false)
                {
                    while (true)
                    {
                        TopMostMessageBox.Show("The selected filepath contains some invalid characters: \n\n" + fd.SelectedPath + "\n\nScenarioBuilder only allows these characters in the file path: \n\nAlphabets: (a-z, A-Z), Numbers: (0-9), space ( ), comma (,), hyphen (-), underscore (_)\n",
                           "Invalid characters in filename",
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Asterisk);
                        // The rejected path is cleared so the reopened dialog does not start on
                        // it.
                        fd.SelectedPath = "";
                        DialogResult result = fd.ShowDialog();
                        if (result == DialogResult.Cancel)
                        {
                            return;
                        }
                        if (Misc.IsValidFileName(fd.SelectedPath, true))
                        {

                            break;
                        }
                    }


                }

                m_folderName.SetValue(fd.SelectedPath , true);
                // m_row comes from CustomButton. When it is null the value is still stored, but
                // the grid is not refreshed here.
                if (m_row != null)
                {
                    Singleton.s_singleton.GetPropertyGridControl().InvalidateRow(m_row);
                    Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();
                }
                
            }

       
        }
        
    }

    /// <summary>
    /// Button that picks a file with a standard open dialog. Callers may set m_filter, m_title and
    /// m_initialFolder beforehand; an empty string leaves the dialog's default, except for the
    /// title, which falls back to "Select a  file".
    /// </summary>
    public class FiledialogButton : CustomButton
    {
        CommandMember  m_fileName;
        public string m_filter = "";
        public string m_title = "";
        public string m_initialFolder = "";


        public FiledialogButton(CommandMember fileName)
            : base()
        {
            m_fileName = fileName;
        }

        public override void ButtonClick()
        {
            OpenFileDialog of = new OpenFileDialog();
            if (m_initialFolder.Length > 0)
            {
                of.InitialDirectory = m_initialFolder;
            }
            if (m_filter.Length > 0)
            {
                of.Filter = m_filter;
            }
            if (m_title.Length == 0)
            {
                of.Title = "Select a  file";
            }
            else
            {
                of.Title = m_title;
            }
            if (of.ShowDialog() == DialogResult.OK)
            {

                // Same loop as the folder button: the dialog reopens until the path passes
                // Misc.IsValidFileName, and Cancel leaves the value unchanged.
                if (Misc.IsValidFileName(of.FileName, true) == false)
                {
                    while (true)
                    {
                        TopMostMessageBox.Show("The selected file path contains some invalid characters: \n\n" + of.FileName + "\n\nScenarioBuilder only allows these characters in the file path: \n\nAlphabets: (a-z, A-Z), Numbers: (0-9), space ( ), comma (,), hyphen (-), underscore (_)\n",
                           "Invalid characters in filename",
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Asterisk);
                        of.FileName = "";
                        DialogResult result = of.ShowDialog();
                        if (result == DialogResult.Cancel)
                        {
                            return;
                        }
                        if (Misc.IsValidFileName (of.FileName, true))
                        {

                            break;
                        }
                    }


                }
                // Written only after validation, so an invalid path is never stored through this
                // button.
                m_fileName.SetValue(of.FileName, true);

                if (m_row != null)
                {
                    Singleton.s_singleton.GetPropertyGridControl().InvalidateRow(m_row);
                    Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();
                }
            }
        }

    }

    /// <summary>
    /// Button that asks to save the current scenario, then opens a NewCSV dialog named after the
    /// selected scenario and stores the CSV file it returns.
    /// </summary>
    public class CSVButton : CustomButton
    {
        CommandMember m_fileName;
        public string m_type;
        public List<string> m_filter = new List<string>();
        public string m_title = "";
        public string m_initialFolder = "";


        public CSVButton(CommandMember fileName)
            : base()
        {
            m_fileName = fileName;
        }

        public override void ButtonClick()
        {
            Singleton.s_singleton.GetMainForm().AskToSaveCurrentScenarioFirst();
            // GetScenarioNameNoPathNoExt is called on the selected scenario with no null check, so
            // a scenario must be selected.
            NewCSV n = new NewCSV(Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario().GetScenarioNameNoPathNoExt());
            n.ShowDialog();
            try
            {
                // A null csvFileString leaves the value unchanged. Unlike the file buttons, the
                // grid is redrawn even when m_row is null; only InvalidateRow depends on it.
                if (n.csvFileString != null)
                {
                    m_fileName.SetValue(n.csvFileString, true);
                    if (m_row != null)
                    {
                        Singleton.s_singleton.GetPropertyGridControl().InvalidateRow(m_row);
                    }
                    Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();
                }
            }
            catch (Exception ex)
            {
                // An exception from storing the value or refreshing the grid is shown to the user
                // in a message box and not rethrown.
                TopMostMessageBox.Show(ex.Message, "Error!", MessageBoxButtons.OK);
            }

           
        }

    }
    /// <summary>
    /// Button whose file picker depends on m_type: "openapp" uses the standard open dialog, and any
    /// other value, including null, uses the LoadFile form built from m_initialFolder and m_filter.
    /// </summary>
    public class RestrictedFiledialogButton : CustomButton
    {
        CommandMember m_fileName;
        public string m_type;
        public List<string> m_filter = new List<string>();
        public string m_title = "";
        public string m_initialFolder = "";
        public RestrictedFiledialogButton(CommandMember fileName, string type)
            : base()
        {
            m_fileName = fileName;
            m_type = type;
        }

        public override void ButtonClick()
        {
            if (m_type == "openapp")
            {
                regularLoadFile();
            }
            else
            {
                restrictedLoadFile();
            }
            
        }

        /// <summary>
        /// Open-dialog path: m_initialFolder and m_title are applied as in FiledialogButton,
        /// followed by the same validation loop and grid refresh.
        /// </summary>
        private void regularLoadFile()
        {
            string filter = "";
            OpenFileDialog of = new OpenFileDialog();
            if (m_initialFolder.Length > 0)
            {
                of.InitialDirectory = m_initialFolder;
            }
            if (filter.Length > 0)
            {
                of.Filter = filter;
            }
            if (m_title.Length == 0)
            {
                of.Title = "Select a  file";
            }
            else
            {
                of.Title = m_title;
            }
            if (of.ShowDialog() == DialogResult.OK)
            {

                if (Misc.IsValidFileName(of.FileName, true) == false)
                {
                    while (true)
                    {
                        TopMostMessageBox.Show("The selected file path contains some invalid characters: \n\n" + of.FileName + "\n\nScenarioBuilder only allows these characters in the file path: \n\nAlphabets: (a-z, A-Z), Numbers: (0-9), space ( ), comma (,), hyphen (-), underscore (_)\n",
                           "Invalid characters in filename",
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Asterisk);
                        of.FileName = "";
                        DialogResult result = of.ShowDialog();
                        if (result == DialogResult.Cancel)
                        {
                            return;
                        }

                        if (Misc.IsValidFileName(of.FileName, true))
                        {
                            break;
                        }
                    }
                }
                m_fileName.SetValue(of.FileName, true);

                if (m_row != null)
                {
                    Singleton.s_singleton.GetPropertyGridControl().InvalidateRow(m_row);
                    Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();
                }
            }
           
        }

        /// <summary>
        /// LoadFile path: loadFiles is called before every ShowDialog, including retries. isApply
        /// tells whether the user confirmed, and textSelectedFile holds the choice.
        /// </summary>
        private void restrictedLoadFile()
        {
            LoadFile loadFileForm = new LoadFile(m_initialFolder, m_filter, m_initialFolder);
            loadFileForm.loadFiles();

            loadFileForm.ShowDialog();
            if (loadFileForm.isApply == true)
            {
                // If the path is invalid, it is cleared and the form is reloaded and shown again.
                // The loop ends with a valid path or returns without writing when isApply comes
                // back false.
                if (Misc.IsValidFileName(loadFileForm.textSelectedFile, true) == false)
                {
                    while (true)
                    {
                        TopMostMessageBox.Show("The selected file path contains some invalid characters: \n\n" + loadFileForm.textSelectedFile + "\n\nScenarioBuilder only allows these characters in the file path: \n\nAlphabets: (a-z, A-Z), Numbers: (0-9), space ( ), comma (,), hyphen (-), underscore (_)\n",
                           "Invalid characters in filename",
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Asterisk);
                        loadFileForm.textSelectedFile = "";
                        loadFileForm.loadFiles();
                        loadFileForm.ShowDialog();
                        if (loadFileForm.isApply == false)
                        {
                            return;
                        }

                        if (Misc.IsValidFileName(loadFileForm.textSelectedFile, true))
                        {
                            break;
                        }


                    }


                }
                m_fileName.SetValue(loadFileForm.textSelectedFile, true);

                // As in the other file buttons, the row is invalidated and the grid redrawn only
                // when m_row is set.
                if (m_row != null)
                {
                    Singleton.s_singleton.GetPropertyGridControl().InvalidateRow(m_row);
                    Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();
                }
            }
        }
    } 
   

    
}
