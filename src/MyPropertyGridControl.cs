/*
 * Shows one command's members in a DevExpress property grid and builds each row's editor from the
 * editor kind its property descriptor names. A command comes in through SetCommand, or goes
 * straight to RedrawRightAway. Its BuildCustomDataForGrid result becomes SelectedObject, and the
 * redraw then expands the rows, flattens the category headers and picks a row to focus. Editors
 * are built in the custom-cell-edit handler for rows that have none and are stored in
 * RepositoryItems, which each redraw clears. The focus, click and validation handlers look up the
 * focused row's member to show its help in helpLabel and to check typed values. RedrawGrid only
 * schedules a rebuild, which RedrawGridIfNeeded performs on its second call afterwards, while
 * RedrawGridNow rebuilds at once.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Properties;
using ScenarioBuilder.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ScenarioBuilder
{
    /// <summary>
    /// Right-button presses are turned into left presses. Editor kinds come from the row's
    /// CustomPropertyDescriptor, and help and validation come from the CommandMemberBase behind
    /// each row.
    /// </summary>
    public class MyPropertyGridControl : PropertyGridControl
    {
        /// <summary>
        /// Only the create-child and delete-child buttons read this command. The deferred redraw
        /// reads m_command instead, so the two fields are set independently of each other.
        /// </summary>
        public BelmetoCommand smycommand = null;
        /// <summary>
        /// Button editor of the last row built whose member reports HasQuickAdd. Each later row of
        /// that kind overwrites it, and the redraw methods never reset it.
        /// </summary>
        public MyRepositoryItemButtonEdit m_lastButtonEdit = null;
        /// <summary>
        /// Button paired with m_lastButtonEdit: the browse, area, coordinates, capture or open
        /// button of that same quick-add row.
        /// </summary>
        public CustomButton m_lastButton = null;
        /// <summary>
        /// Text editor of the row at index 0, set only for the int, float, seconds and
        /// showvariables kinds. Editors of other rows are never kept here.
        /// </summary>
        public MyRepositoryItemTextEdit m_textEdit = null;
        /// <summary>
        /// Memo editor of the last memoedit row whose member reports HasQuickAdd.
        /// </summary>
        public MyRepositoryItemMemoExEdit m_memoEdit = null;
        /// <summary>
        /// Written only through SetRichText. If it is never assigned, that method's exception
        /// handler keeps the missing label from surfacing.
        /// </summary>
        public DevExpress.XtraEditors.LabelControl helpLabel;

        /// <summary>
        /// Command drawn by RedrawGridIfNeeded and RedrawGridNow. RedrawRightAway neither reads nor
        /// changes it.
        /// </summary>
        private BelmetoCommand m_command = null;
        public void SetCommand(BelmetoCommand command) { m_command = command; }

        /// <summary>
        /// Command of the last completed draw by either redraw method. Drawing the same command
        /// again lets the current focused row be kept.
        /// </summary>
        BelmetoCommand m_lastdrawncommand = null;
        /// <summary>
        /// Pending flag, plus the number of RedrawGridIfNeeded calls counted since the flag was
        /// raised. The rebuild runs on the call that lifts the count above 1.
        /// </summary>
        private bool m_needRedrawGrid = false;
        private int m_redrawcount = 0;

        public MyPropertyGridControl()
        {            
            ShowButtonMode = ShowButtonModeEnum.Default;
        }

        public BelmetoCommand GetCommand() { return m_command; }


        /// <summary>
        /// Restarting the count at 0 means the next RedrawGridIfNeeded call only counts, and the
        /// call after that rebuilds.
        /// </summary>
        private void SetMustRedrawGrid()
        {
            m_needRedrawGrid = true;
            m_redrawcount = 0;
        }
        /// <summary>
        /// Deferred: nothing is drawn here. Calling this again before the rebuild restarts the
        /// count, so two more RedrawGridIfNeeded calls are needed from that point.
        /// </summary>
        public void RedrawGrid()
        {
            SetMustRedrawGrid();
        }

        /// <summary>
        /// True once any quick-add target has been stored by the editor builder. The fields are
        /// never cleared in this class, so the answer stays true for this control after that.
        /// </summary>
        public bool HasQuickAdd()
        {
            if (m_memoEdit != null || m_lastButton != null || m_lastButtonEdit != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Starting the count at 1 makes the increment inside RedrawGridIfNeeded reach 2, so the
        /// rebuild runs during this call whenever m_command is set.
        /// </summary>
        public void RedrawGridNow()
        {
            m_needRedrawGrid = true;
            m_redrawcount = 1;
            RedrawGridIfNeeded();
        }
        /// <summary>
        /// Rebuilds the grid at once for the given command, ignoring the pending flag and the
        /// counter. It also clears the flag, which cancels any redraw RedrawGrid had scheduled.
        /// </summary>
        public void RedrawRightAway(BelmetoCommand command)
        {
            this.Rows.Clear();
            this.RepositoryItems.Clear();
            m_needRedrawGrid = false;
            if (command != null)
            {
                BaseRow rowtoset = null;
                // When the same command is drawn again, the row focused at this point is the first
                // choice for focus afterwards.
                if (m_lastdrawncommand == command)
                {
                    rowtoset = FocusedRow;
                }
                // Binding the command's grid data makes the grid create rows for its properties.
                // Those rows are then expanded two levels deep.
                this.SelectedObject = command.BuildCustomDataForGrid();
                foreach (BaseRow row in this.Rows)
                {
                    row.Expanded = true;
                    foreach (BaseRow x in row.ChildRows)
                    {
                        x.Expanded = true;
                    }
                }
                CategoryRow cr = null;
                BaseRow child_torepeat = null;


                // Category rows are flattened: an empty caption and a height of 1 leave only their
                // children visible. The scan looks for a member whose IsSelected is true, first at
                // child depth and then among each child's own children. A match breaks only out of
                // the loop that found it, so when several members report selected, which one is
                // kept depends on where they sit.
                foreach (BaseRow childr in Rows)
                {
                    childr.Expanded = true;
                    cr = childr as CategoryRow;
                    if (cr != null)
                    {
                        cr.Properties.Caption = "";
                        cr.Height = 1;

                        foreach (BaseRow child in cr.ChildRows)
                        {
                            PropertyDescriptor pd = GetPropertyDescriptor(child);
                            CustomPropertyDescriptor cpd = pd as CustomPropertyDescriptor;
                            if (cpd != null)
                            {
                                CommandMemberBase cmb = cpd.m_Property.CommandMemberBase;
                                if (cmb != null)
                                {
                                    if (cmb.IsSelected())
                                    {
                                        child_torepeat = child;
                                        break;
                                    }
                                }
                            }
                            foreach (BaseRow child2 in child.ChildRows)
                            {
                                // Unlike RedrawGridIfNeeded, this path also expands the third
                                // level while it scans.
                                child2.Expanded = true;
                                pd = GetPropertyDescriptor(child2);
                                cpd = pd as CustomPropertyDescriptor;
                                if (cpd != null)
                                {
                                    CommandMemberBase cmb = cpd.m_Property.CommandMemberBase;
                                    if (cmb != null)
                                    {
                                        if (cmb.IsSelected())
                                        {
                                            child_torepeat = child2;
                                            break;
                                        }
                                    }
                                }
                                if (child_torepeat != null) break;
                            }
                        }
                    }
                }


                // Focus priority: first the row kept from the previous draw of this command, then
                // the selected member's row, then the first child of cr. cr holds only the cast of
                // the last top-level row, so if that row is not a category no fallback is used.
                if (rowtoset != null)
                {
                    FocusedRow = rowtoset;
                }
                else if (child_torepeat != null)
                {
                    FocusedRow = child_torepeat;
                }
                else if(cr != null && cr.ChildRows.Count >0)
                {
                    FocusedRow = cr.ChildRows[0];
                }
                // Opens the in-place editor on the focused row. Any exception is swallowed, so the
                // command is still recorded as drawn.
                try
                {
                    ShowEditor();
                }
                catch (Exception) { }
                // Recorded only when a command was drawn. A null command leaves the grid empty and
                // keeps the previous value.
                m_lastdrawncommand = command;
            }
        }
        /// <summary>
        /// Meant to be called repeatedly. Example: RedrawGrid sets the count to 0; the first call
        /// here makes it 1 and returns; the second makes it 2 and rebuilds from m_command.
        /// </summary>
        public void RedrawGridIfNeeded()
        {
            if( !m_needRedrawGrid) return;
            m_redrawcount++;
            if (m_redrawcount <= 1) return;
            // From here the steps match RedrawRightAway, using m_command, except that the third
            // level is not expanded.
            this.Rows.Clear();
            this.RepositoryItems.Clear();
            m_needRedrawGrid = false;
            // With m_command null, the grid stays empty and the flag stays cleared, so nothing is
            // retried.
            if (m_command != null)
            {
                BaseRow rowtoset = null;
                if (m_lastdrawncommand == m_command)
                {
                    rowtoset = FocusedRow;
                }
                this.SelectedObject = m_command.BuildCustomDataForGrid();
                foreach (BaseRow row in this.Rows)
                {
                    row.Expanded = true;
                    foreach (BaseRow x in row.ChildRows)
                    {
                        x.Expanded = true;
                    }
                }
                CategoryRow cr = null;
                BaseRow child_torepeat = null;
                // Same flattening and selected-member scan as RedrawRightAway. cr again ends as
                // the cast of the last top-level row.
                foreach (BaseRow row in this.Rows)
                {
                    cr = row as CategoryRow;
                    if (cr != null)
                    {
                        cr.Properties.Caption = "";
                        cr.Height = 1;

                        foreach (BaseRow child in cr.ChildRows)
                        {
                            PropertyDescriptor pd = GetPropertyDescriptor(child);
                            CustomPropertyDescriptor cpd = pd as CustomPropertyDescriptor;
                            if (cpd != null)
                            {
                                CommandMemberBase cmb = cpd.m_Property.CommandMemberBase;
                                if (cmb != null)
                                {
                                    if (cmb.IsSelected())
                                    {
                                        child_torepeat = child;
                                        break;
                                    }
                                }
                            }
                            foreach (BaseRow child2 in child.ChildRows)
                            {
                                pd = GetPropertyDescriptor(child2);
                                cpd = pd as CustomPropertyDescriptor;
                                if (cpd != null)
                                {
                                    CommandMemberBase cmb = cpd.m_Property.CommandMemberBase;
                                    if (cmb != null)
                                    {
                                        if (cmb.IsSelected())
                                        {
                                            child_torepeat = child2;
                                            break;
                                        }
                                    }
                                }
                                if (child_torepeat != null) break;
                            }
                        }
                    }
                }
                if (rowtoset != null)
                {
                    FocusedRow = rowtoset;
                }
                else if (child_torepeat != null)
                {
                    FocusedRow = child_torepeat;
                }
                else if (cr != null && cr.ChildRows.Count > 0)
                {
                    FocusedRow = cr.ChildRows[0];
                }
                // Exceptions from opening the editor are ignored here as well.
                try
                {
                    ShowEditor();

                }
                catch (Exception)
                {
                }
                
                m_lastdrawncommand = m_command;
            }

        }
        /// <summary>
        /// Right presses are passed on as left presses with the same click count, position and
        /// wheel delta. The base grid therefore handles them as left clicks, which focus the row
        /// under the mouse.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, e.Clicks, e.X, e.Y, e.Delta);
                base.OnMouseDown(args);
                return;
            }

            base.OnMouseDown(e);
        }
        /// <summary>
        /// The title is shown in bold, then a line break, then the content, using the label's
        /// HTML-style tags. Any exception, such as helpLabel being unset, is ignored and the label
        /// keeps its old text.
        /// </summary>
        public void SetRichText(string title, string content)
        {
            try
            {
                helpLabel.Text = string.Format("<b>{0}</b><br>{1}", title, content);
            }
            catch(Exception ex) { }
        }
        /// <summary>
        /// Shows help for FocusedRow rather than for the sender, which is why CustomEditor_Click
        /// can forward editor clicks here. Rows without a member leave the help text unchanged.
        /// </summary>
        internal void propertyGridControl1_Click(object sender, EventArgs e)
        {
            PropertyDescriptor pd = GetPropertyDescriptor(FocusedRow);
            CustomPropertyDescriptor cpd = pd as CustomPropertyDescriptor;
            if (cpd != null)
            {
                if (cpd.m_Property.CommandMemberBase != null)
                {
                    CommandMemberBase cmb = cpd.m_Property.CommandMemberBase;
                    SetRichText(cmb.GetDisplayName(), cmb.GetHelp());
                }
            }
        }
        /// <summary>
        /// Skipped while the grid itself lacks focus, so focus moved by code at such times leaves
        /// the help text alone. A row without a member clears both the title and the content.
        /// </summary>
        public void propertyGridControl1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (e.Row == null) return;
            if (!Focused) return;
            PropertyDescriptor pd = GetPropertyDescriptor(e.Row);
            CustomPropertyDescriptor cpd = pd as CustomPropertyDescriptor;
            if (cpd != null)
            {
                if (cpd.m_Property.CommandMemberBase != null)
                {
                    CommandMemberBase cmb = cpd.m_Property.CommandMemberBase;
                    SetRichText(cmb.GetDisplayName(), cmb.GetHelp());
                }
                else { SetRichText("", ""); }
            }
            else
            {
                SetRichText("", "");
            }
        }
       

        /// <summary>
        /// Only rows backed by a CommandMember are checked, and an empty value always passes.
        /// Example: if Validate("abc") is false the result is false, but if Validate("") is false
        /// the result is still true. With no focused row, the result is true.
        /// </summary>
        public bool IsValidated(string value)
        {
            if (FocusedRow == null) return true;
            PropertyDescriptor pd = GetPropertyDescriptor(FocusedRow);
            CustomPropertyDescriptor cpd = pd as CustomPropertyDescriptor;
            if (cpd != null)
            {
                CommandMember cm = cpd.m_Property.CommandMemberBase as CommandMember;
                if (cm != null)
                {
                    Boolean valid = cm.Validate(value);
                    if (!valid && value != "")
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public void propertyGridControl1_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // A cleared editor gives null, which is checked as an empty value.
            e.Valid = IsValidated(Convert.ToString(e.Value));
        }
        /// <summary>
        /// Adds a Close button that deletes the child node this property belongs to. The node is
        /// the member itself or the parent of a CommandMember, and the node's parent must be an
        /// array.
        /// </summary>
        private void AddDeleteChildEditor(CustomProperty property, RepositoryItemButtonEdit buttonEdit)
        {
            CommandMembersInChildNode childnode = property.CommandMemberBase as CommandMembersInChildNode;
            if (childnode == null)
            {
                CommandMember commandmember = property.CommandMemberBase as CommandMember;
                if (commandmember == null) return;

                childnode = commandmember.GetParent() as CommandMembersInChildNode;
                if (childnode == null) return;

            }

            // If any step of the lookup fails, the method returns without adding a button, and the
            // editor keeps whatever buttons it already had.
            ArrayOfCommandMembersInChildNode array = childnode.GetParent() as ArrayOfCommandMembersInChildNode;
            if (array == null) return;

            DeleteChildButton deletechildbutton = new DeleteChildButton();
            deletechildbutton.m_array = array;
            // Gets smycommand, not m_command, like the create-child button.
            deletechildbutton.m_command = smycommand;
            deletechildbutton.m_childNode = childnode;
            deletechildbutton.Kind = ButtonPredefines.Close;
            deletechildbutton.ToolTip = "Delete";
            buttonEdit.Buttons.Add(deletechildbutton);
            // ButtonClick is raised for a click on any button of this editor. Each handler hooked
            // here receives the pressed button in its event args.
            buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(deletechildbutton._ButtonClick);
        }
        /// <summary>
        /// Wheel turns over the grid's editors move keyboard focus to the selected scenario tree
        /// list, away from the grid.
        /// </summary>
        private void m_MouseWheel(object sender, MouseEventArgs e)
        {
            Singleton.s_singleton.GetSelectedScenarioTreeList().Focus();
        }
        /// <summary>
        /// Builds the editor for a row on demand from the editor kind of its property. Every editor
        /// built here is also added to RepositoryItems, so the next redraw discards it.
        /// </summary>
        public void propertyGridControl1_CustomRecordCellEdit(object sender, DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventArgs e)
        {
            RepositoryItem edit = e.Row.Properties.RowEdit;
            ScenarioCommandContainer scenario = Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario();
            // With no selected scenario, the method ends before the Click hookup at the bottom, so
            // even an existing editor gets no handler.
            if (scenario == null) return;
            // Only rows without an editor get one built. An existing RowEdit is kept and just
            // receives the Click handler below.
            if (edit == null)
            {
                PropertyDescriptor pd = GetPropertyDescriptor(e.Row);
                CustomPropertyDescriptor cpd = pd as CustomPropertyDescriptor;
                if (cpd == null)
                {
                    return;
                }
                // Kinds are compared with CompareTo, which is case-sensitive. A kind that matches
                // no branch, such as "Combo", leaves the row without an editor.
                String editor = cpd.m_Property.GetEditor();


                if (editor.CompareTo("combo") == 0)
                {
                    CommandMember cm = cpd.m_Property.CommandMemberBase as CommandMember;
                    if (cm == null) return;
                    String values = cm.GetValues();
                    // Splitting on commas keeps blanks and spaces: "a, b," gives "a", " b" and "".
                    // An empty string gives one empty item.
                    string[] words = values.Split(',');

                    RepositoryItemComboBox comboItem = (RepositoryItemComboBox)RepositoryItems.Add("ComboBoxEdit");
                    comboItem.MouseWheel += m_MouseWheel;

                    comboItem.Items.BeginUpdate();
                    foreach (string word in words)
                    {

                        comboItem.Items.Add(word);
                    }
                    // The editor is attached before EndUpdate. The items are then sorted and
                    // matched case-insensitively while the user types, and the list opens on a
                    // single click.
                    e.Row.Properties.RowEdit = comboItem;
                    comboItem.Items.EndUpdate();
                    comboItem.CaseSensitiveSearch = false;
                    comboItem.AutoComplete = true;
                    comboItem.Sorted = true;
                    comboItem.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
                    comboItem.ImmediatePopup = true;
                }

                else if (editor.CompareTo("ifwizard") == 0)
                {
                    CommandMember cm = cpd.m_Property.CommandMemberBase as CommandMember;
                    // Builds a button editor whose click opens the wizard button's handler. That
                    // button is hooked to ButtonClick but is not added to Buttons.
                    IfWizardButton ifwz = new IfWizardButton(cm);
                    ifwz.Kind = ButtonPredefines.Ellipsis;
                    ifwz.ToolTip = "Edit";
                    MyRepositoryItemButtonEdit testItem = new MyRepositoryItemButtonEdit();
                    testItem.MouseWheel += m_MouseWheel;
                    testItem.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(ifwz._ButtonClick);

                    List<string> variables = new List<string>();
                    Dictionary<string, List<string>> thelistofcsvfiles = new Dictionary<string, List<string>>();

                    // The flag is false here, and every csv file's column list is merged into the
                    // same list as the plain variables.
                    scenario.GetVariableListFromSubcommands(scenario, ref variables, ref thelistofcsvfiles, false);
                    foreach (List<string> subvariables in thelistofcsvfiles.Values)
                    {
                        variables.AddRange(subvariables);
                    }
                    // Sorting a copy with itself as the keys just sorts the list in Array.Sort's
                    // default order: ["b","a"] becomes ["a","b"].
                    string[] thearray = variables.ToArray();
                    string[] sortedarray = variables.ToArray();
                    Array.Sort(thearray, sortedarray);
                    variables.Clear();
                    variables.AddRange(sortedarray);

                    List<string> scenariovariables = new List<string>();
                    // A second, separate list of variables from the scenario's other properties,
                    // sorted the same way.
                    scenario.GetVariablesFromOtherProperties(scenario, ref scenariovariables);
                    string[] scenariovariablesarray = scenariovariables.ToArray();
                    string[] scenariovariablessortedarray = scenariovariables.ToArray();

                    Array.Sort(scenariovariablesarray, scenariovariablessortedarray);
                    scenariovariables.Clear();
                    scenariovariables.AddRange(scenariovariablessortedarray);

                    // The wizard button receives both sorted lists and the csv map.
                    ifwz.m_scenarioVariables = scenariovariables;
                    ifwz.m_variables = variables;
                    ifwz.m_thelistofcsvfiles = thelistofcsvfiles;

                    RepositoryItems.Add(testItem);
                    e.Row.Properties.RowEdit = testItem;

                }

                else if (editor.CompareTo("showvariables") == 0)
                {
                    // Text editor that offers variable names. Variables are read with the flag
                    // true, and the csv lists stay apart in the map instead of being merged.
                    MyRepositoryItemTextEditForVariables edititem = new MyRepositoryItemTextEditForVariables();

                    RepositoryItems.Add(edititem);
                    edititem.BeginInit();

                    List<string> variables = new List<string>();
                    Dictionary<string, List<string>> thelistofcsvfiles = new Dictionary<string, List<string>>();

                    scenario.GetVariableListFromSubcommands(scenario, ref variables, ref thelistofcsvfiles, true);

                    string[] thearray = variables.ToArray();
                    string[] sortedarray=variables.ToArray();
                    Array.Sort(thearray, sortedarray);
                    variables.Clear();
                    variables.AddRange(sortedarray);


                    edititem.m_variables = variables;
                    edititem.m_thelistofcsvfiles = thelistofcsvfiles;
                    edititem.EndInit();
                    // Only the first row's text editor is remembered in m_textEdit.
                    if(e.Row.Index==0)m_textEdit = edititem;
                    e.Row.Properties.RowEdit = edititem;
                }
                else if (editor.CompareTo("variable") == 0)
                {
                    
                    // Combo of the listed values followed by one entry per environment variable.
                    CommandMember cm = cpd.m_Property.CommandMemberBase as CommandMember;
                    if (cm == null) return;
                    String values = cm.GetValues();

                    string[] words = values.Split(',');
                

                    RepositoryItemComboBox comboItem = (RepositoryItemComboBox)RepositoryItems.Add("ComboBoxEdit");
                    comboItem.MouseWheel += m_MouseWheel;
                    comboItem.Items.BeginUpdate();
                    foreach (string word in words)
                    {

                        comboItem.Items.Add(word);
                    }
                    // Each environment variable is offered as "[Env NAME]"; PATH gives "[Env
                    // PATH]". This combo is not sorted, so these entries follow the values in the
                    // order the dictionary returns them.
                    IDictionary environmentVariables =
                       Environment.GetEnvironmentVariables();
                    foreach (DictionaryEntry de in environmentVariables)
                    {
                        comboItem.Items.Add("[Env " + de.Key.ToString() + "]");
                    }

                    e.Row.Properties.RowEdit = comboItem;
                    comboItem.Items.EndUpdate();

                }
                else if (editor.CompareTo("block") == 0)
                {
                    // This kind and executeblock, label and skipto fill an unsorted combo from a
                    // name list of the selected scenario, keeping the order the scenario returns.
                    List<String> blocknames = Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario().GetBlockNames();
                    RepositoryItemComboBox comboItem = (RepositoryItemComboBox)RepositoryItems.Add("ComboBoxEdit");
                    comboItem.MouseWheel += m_MouseWheel;
                    comboItem.Items.BeginUpdate();
                    foreach (string word in blocknames)
                    {

                        comboItem.Items.Add(word);
                    }
                    e.Row.Properties.RowEdit = comboItem;
                    comboItem.Items.EndUpdate();
                }
                else if (editor.CompareTo("executeblock") == 0)
                {
                    List<String> blocknames = Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario().GetExecuteBlockNames();
                    RepositoryItemComboBox comboItem = (RepositoryItemComboBox)RepositoryItems.Add("ComboBoxEdit");
                    comboItem.MouseWheel += m_MouseWheel;
                    comboItem.Items.BeginUpdate();
                    foreach (string word in blocknames)
                    {

                        comboItem.Items.Add(word);
                    }
                    e.Row.Properties.RowEdit = comboItem;
                    comboItem.Items.EndUpdate();
                }
                else if (editor.CompareTo("label") == 0)
                {
                    List<String> labelnames = Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario().GetLabelNames();
                    RepositoryItemComboBox comboItem = (RepositoryItemComboBox)RepositoryItems.Add("ComboBoxEdit");
                    comboItem.MouseWheel += m_MouseWheel;
                    comboItem.Items.BeginUpdate();
                    foreach (string word in labelnames)
                    {

                        comboItem.Items.Add(word);
                    }
                    e.Row.Properties.RowEdit = comboItem;
                    comboItem.Items.EndUpdate();
                }
                else if (editor.CompareTo("skipto") == 0)
                {
                    List<String> skiptonames = Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario().GetSkipToNames();
                    RepositoryItemComboBox comboItem = (RepositoryItemComboBox)RepositoryItems.Add("ComboBoxEdit");
                    comboItem.MouseWheel += m_MouseWheel;
                    comboItem.Items.BeginUpdate();
                    foreach (string word in skiptonames)
                    {

                        comboItem.Items.Add(word);
                    }
                    e.Row.Properties.RowEdit = comboItem;
                    comboItem.Items.EndUpdate();
                }
                else if (editor.CompareTo("color") == 0)
                {
                    // Color picker with no further setup.
                    RepositoryItemColorEdit colorItem = new RepositoryItemColorEdit();
                    colorItem.MouseWheel += m_MouseWheel;
                    RepositoryItems.Add(colorItem);
                    e.Row.Properties.RowEdit = colorItem;
                }
                else if (editor.CompareTo("check") == 0)
                {
                    // Check box with no caption, so the row name is the only label.
                    RepositoryItemCheckEdit checkEdit = new RepositoryItemCheckEdit();
                    checkEdit.MouseWheel += m_MouseWheel;
                    RepositoryItems.Add(checkEdit);
                    checkEdit.BeginInit();
                    checkEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
                    checkEdit.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
                    checkEdit.Caption = "";
                    checkEdit.EndInit();
                    e.Row.Properties.RowEdit = checkEdit;
                }
                else if (editor.CompareTo("int") == 0)
                {
                    // The mask n0 accepts whole numbers only and shows group separators of the
                    // current culture; 1234 appears as 1,234 with US settings.
                    MyRepositoryItemTextEdit textEdit = new MyRepositoryItemTextEdit();
                    RepositoryItems.Add(textEdit);
                    textEdit.BeginInit();
                    textEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    textEdit.Mask.EditMask = "n0";
                    textEdit.EndInit();
                    if (e.Row.Index == 0) m_textEdit = textEdit;
                    e.Row.Properties.RowEdit = textEdit;
                }
                else if (editor.CompareTo("float") == 0)
                {
                    // Numeric mask left at its default EditMask.
                    MyRepositoryItemTextEdit textEdit = new MyRepositoryItemTextEdit();
                    RepositoryItems.Add(textEdit);
                    textEdit.BeginInit();
                    textEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    textEdit.EndInit();
                    if(e.Row.Index==0)m_textEdit = textEdit;
                    e.Row.Properties.RowEdit = textEdit;
                }
                else if (editor.CompareTo("seconds") == 0)
                {
                    // The mask f2 fixes two decimals, so 1.5 is shown as 1.50.
                    MyRepositoryItemTextEdit textEdit = new MyRepositoryItemTextEdit();
                    RepositoryItems.Add(textEdit);
                    textEdit.BeginInit();
                    textEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    textEdit.Mask.EditMask = "f2";
                    textEdit.EndInit();
                    if (e.Row.Index == 0) m_textEdit = textEdit;
                    e.Row.Properties.RowEdit = textEdit;
                }
                else if (editor.CompareTo("memoedit") == 0)
                {
                    // Memo editor offering variables. It is stored in m_memoEdit only when the
                    // member reports HasQuickAdd.
                    MyRepositoryItemMemoExEdit memoEdit = new MyRepositoryItemMemoExEdit();
                    memoEdit.MouseWheel += m_MouseWheel;
                    RepositoryItems.Add(memoEdit);
                    memoEdit.BeginInit();

                    List<string> variables = new List<string>();
                    Dictionary<string, List<string>> thelistofcsvfiles = new Dictionary<string, List<string>>();
                    // Variables here come from the tree's root container rather than the selected
                    // scenario alone. The explicit cast requires the tree list's DataSource to be
                    // a RootContainer.
                    RootContainer root =(RootContainer) Singleton.s_singleton.GetScenarioTabControl().GetScenarioTreeList().DataSource;
                    scenario.GetVariableListFromSubcommands(root, ref variables, ref thelistofcsvfiles, true);
                    string[] thearray = variables.ToArray();
                    string[] sortedarray = variables.ToArray();
                    Array.Sort(thearray, sortedarray);
                    variables.Clear();
                    variables.AddRange(sortedarray);
                    if (cpd.m_Property.CommandMemberBase.HasQuickAdd())
                    {
                        m_memoEdit = memoEdit;
                    }
                    memoEdit.m_variables = variables;
                    memoEdit.m_thelistofcsvfiles = thelistofcsvfiles;
                    memoEdit.EndInit();
                    e.Row.Properties.RowEdit = memoEdit;

                }
                else if (editor.CompareTo("windowbrowser") == 0)
                {
                    // RowEdit is set before the member check, so a member that is not a
                    // CommandMembersInChildNode still gets a plain button editor with nothing
                    // added.
                    MyRepositoryItemButtonEdit buttonEdit = new MyRepositoryItemButtonEdit();
                    buttonEdit.MouseWheel += m_MouseWheel;
                    RepositoryItems.Add(buttonEdit);
                    e.Row.Properties.RowEdit = buttonEdit;

                    CommandMembersInChildNode cm = cpd.m_Property.CommandMemberBase as CommandMembersInChildNode;
                    if (cm == null) return;

                    WindowBrowserButton buttonbrowse = new WindowBrowserButton(cm);
                    buttonEdit.Buttons.Clear();
                    buttonbrowse.Kind = ButtonPredefines.Combo;
                    buttonbrowse.ToolTip = "Browse for a window";
                    // Images are looked up by key in the main form's small image list. A missing
                    // key gives -1, and the button keeps its default look.
                    int index = Singleton.s_singleton.GetMainForm().imageListSmall.Images.IndexOfKey("searchadd.png");
                    if (index >= 0)
                    {
                        buttonbrowse.Image = Singleton.s_singleton.GetMainForm().imageListSmall.Images[index];

                    }
                    buttonEdit.Buttons.Add(buttonbrowse);
                    buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(buttonbrowse._ButtonClick);

                    // The quick-add target is the browse button, not the set-last-window button
                    // added after it.
                    if (cpd.m_Property.CommandMemberBase.HasQuickAdd())
                    {
                        m_lastButtonEdit = buttonEdit;
                        m_lastButton = buttonbrowse;
                    }

                    // Second button, which sets the last window for the same member.
                    SetLastWindowButton buttonsetlastwindow = new SetLastWindowButton(cm);
                    buttonsetlastwindow.Kind = ButtonPredefines.Glyph;
                    buttonsetlastwindow.ToolTip = "Set the last  window";
                    index = Singleton.s_singleton.GetMainForm().imageListSmall.Images.IndexOfKey("lastwin.png");
                    if (index >= 0)
                    {
                        buttonsetlastwindow.Image = Singleton.s_singleton.GetMainForm().imageListSmall.Images[index];

                    }                    
                    buttonEdit.Buttons.Add(buttonsetlastwindow);
                    buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(buttonsetlastwindow._ButtonClick);

                }
                else if (editor.CompareTo("searcharea") == 0)
                {
                    MyRepositoryItemButtonEdit buttonEdit = new MyRepositoryItemButtonEdit();
                    buttonEdit.MouseWheel += m_MouseWheel;
                    RepositoryItems.Add(buttonEdit);
                    e.Row.Properties.RowEdit = buttonEdit;

                    CommandMembersInChildNode cm = cpd.m_Property.CommandMemberBase as CommandMembersInChildNode;
                    if (cm == null) return;


                    // Buttons appear in the order they are added: first the reset to the whole
                    // screen, then the mouse-picked area. Only the area button becomes the
                    // quick-add target.
                    SearchAreaNullButton buttonnull = new SearchAreaNullButton(cm);
                    buttonnull.ToolTip = "Reset the search area to the whole screen";
                    buttonnull.Kind = ButtonPredefines.Delete;
                    buttonEdit.Buttons.Clear();
                    buttonEdit.Buttons.Add(buttonnull);
                    buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(buttonnull._ButtonClick);


                    SearchAreaButton buttonsearchArea = new SearchAreaButton(cm);
                    buttonsearchArea.ToolTip = "Select the search area with the mouse";
                    buttonsearchArea.Kind = ButtonPredefines.Plus;
                    buttonEdit.Buttons.Add(buttonsearchArea);
                    buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(buttonsearchArea._ButtonClick);
                    if (cpd.m_Property.CommandMemberBase.HasQuickAdd())
                    {
                        m_lastButtonEdit = buttonEdit;
                        m_lastButton = buttonsearchArea;
                    }
                }
                else if (editor.CompareTo("textarea") == 0)
                {
                    MyRepositoryItemButtonEdit buttonEdit = new MyRepositoryItemButtonEdit();
                    buttonEdit.MouseWheel += m_MouseWheel;
                    RepositoryItems.Add(buttonEdit);
                    e.Row.Properties.RowEdit = buttonEdit;

                    CommandMembersInChildNode cm = cpd.m_Property.CommandMemberBase as CommandMembersInChildNode;
                    if (cm == null) return;

                    // Same as searcharea but with a single Ellipsis button and no reset button.
                    buttonEdit.Buttons.Clear();
                    SearchAreaButton buttonsearchArea = new SearchAreaButton(cm);
                    buttonsearchArea.ToolTip = "Select the text area with the mouse";
                    buttonsearchArea.Kind = ButtonPredefines.Ellipsis;
                    buttonEdit.Buttons.Add(buttonsearchArea);
                    buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(buttonsearchArea._ButtonClick);
                    if (cpd.m_Property.CommandMemberBase.HasQuickAdd())
                    {
                        m_lastButtonEdit = buttonEdit;
                        m_lastButton = buttonsearchArea;
                    }
                }
                else if (editor.CompareTo("coords") == 0)
                {
                    MyRepositoryItemButtonEdit buttonEdit = new MyRepositoryItemButtonEdit();
                    buttonEdit.MouseWheel += m_MouseWheel;
                    RepositoryItems.Add(buttonEdit);
                    e.Row.Properties.RowEdit = buttonEdit;

                    CommandMembersInChildNode cm = cpd.m_Property.CommandMemberBase as CommandMembersInChildNode;
                    if (cm == null) return;

                    // Coordinates button built with 0 and 0 as its extra arguments. Its handler is
                    // hooked after the quick-add check, which does not change the outcome.
                    CoordsButton coords = new CoordsButton(cm, 0, 0);
                    coords.ToolTip = "Select the coordinates with the mouse";
                    buttonEdit.Buttons.Clear();
                    coords.Kind = ButtonPredefines.Combo;
                    int index = Singleton.s_singleton.GetMainForm().imageListSmall.Images.IndexOfKey("coordinates.png");
                    if (index >= 0)
                    {
                        coords.Image = Singleton.s_singleton.GetMainForm().imageListSmall.Images[index];

                    }
                    buttonEdit.Buttons.Add(coords);
                    if (cpd.m_Property.CommandMemberBase.HasQuickAdd())
                    {
                        m_lastButtonEdit = buttonEdit;
                        m_lastButton = coords;
                    }
                    buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(coords._ButtonClick);
                }
                else if (editor.CompareTo("createchild") == 0)
                {
                    // The row is read-only, so no value can be typed. The only action is the Add
                    // button, which gets the array and smycommand.
                    ArrayOfCommandMembersInChildNode array = cpd.m_Property.CommandMemberBase as ArrayOfCommandMembersInChildNode;
                    if (array == null) return;
                    e.Row.Properties.ReadOnly = true;
                    RepositoryItemButtonEdit createchildButton = RepositoryItems.Add("ButtonEdit") as RepositoryItemButtonEdit;
                    e.Row.Properties.RowEdit = createchildButton;
                    CreateChildButton buttonCreateChild = new CreateChildButton();
                    buttonCreateChild.m_array = array;
                    buttonCreateChild.m_command = smycommand;
                    createchildButton.Buttons.Clear();
                    buttonCreateChild.Kind = ButtonPredefines.Plus;
                    buttonCreateChild.ToolTip = "Add";
                    createchildButton.Buttons.Add(buttonCreateChild);
                    createchildButton.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(buttonCreateChild._ButtonClick);


                }
                else if (editor.CompareTo("deletechild") == 0)
                {
                    // Buttons are cleared first, so when AddDeleteChildEditor cannot resolve an
                    // array, this read-only editor has no buttons at all.
                    e.Row.Properties.ReadOnly = true;
                    RepositoryItemButtonEdit deletechildButton = (RepositoryItemButtonEdit)RepositoryItems.Add("ButtonEdit");
                    deletechildButton.MouseWheel += m_MouseWheel;
                    e.Row.Properties.RowEdit = deletechildButton;
                    
                    deletechildButton.Buttons.Clear();
                    AddDeleteChildEditor(cpd.m_Property, deletechildButton);


                }
                else if (editor.CompareTo("screenshot") == 0)
                {
                    // Picture row with a right-click menu for inserting variables, plus a capture
                    // button.
                    CommandMember cm = cpd.m_Property.CommandMemberBase as CommandMember;
                    if (cm == null) return;

                    MyRepositoryItemPictureEdit picEdit = new MyRepositoryItemPictureEdit();
                    picEdit.MouseWheel += m_MouseWheel;
                    picEdit.Appearance.BackColor = Color.LightGray;

                    picEdit.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
                    ContextMenuStrip contextMenuStripScreenshot = Singleton.s_singleton.GetMainForm().contextMenuStripScreenshot;
                    // The shared screenshot menu keeps its first six items. Items after them, such
                    // as a Variables submenu from an earlier build, are removed from the end.
                    // Example: with 8 items, indices 7 and 6 go, leaving 6.
                    if (contextMenuStripScreenshot.Items.Count >= 6)
                    {
                        for (int i = contextMenuStripScreenshot.Items.Count - 1; i >= 6; i--)
                            contextMenuStripScreenshot.Items.RemoveAt(i);
                    }
                    // The Variables submenu, filled below, is added after the fixed items.
                    ToolStripMenuItem toolstripimagevariable = new ToolStripMenuItem("Variables");
                    List<string> variables = new List<string>();
                    Dictionary<string, List<string>> thelistofcsvfiles = new Dictionary<string, List<string>>();
                    scenario.GetVariableListFromSubcommands(Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario(), ref variables, ref thelistofcsvfiles, true);

                    string[] thearray = variables.ToArray();
                    string[] sortedarray = variables.ToArray();
                    Array.Sort(thearray, sortedarray);
                    variables.Clear();
                    variables.AddRange(sortedarray);

                    // Blank or whitespace-only names get no menu entry.
                    foreach (String variable in variables)
                    {
                        if (variable.Trim() == "") continue;
                        ToolStripMenuItem variableItem = new ToolStripMenuItem(variable);
                        variableItem.Click += ImageContextMenuItem_Click;
                        toolstripimagevariable.DropDownItems.Add(variableItem);
                    }
                    contextMenuStripScreenshot.Items.Add(toolstripimagevariable);
                    // This is the main form's single menu instance, so every screenshot row shares
                    // it and shows the Variables list of the latest build.
                    picEdit.ContextMenuStrip = contextMenuStripScreenshot;

                    // The capture button sits on a separate button editor, while the row shows
                    // picEdit at 60 pixels high. Apart from RepositoryItems, this editor is kept
                    // only in the quick-add fields.
                    MyRepositoryItemButtonEdit buttonEdit = new MyRepositoryItemButtonEdit();
                    buttonEdit.MouseWheel += m_MouseWheel;
                    RepositoryItems.Add(buttonEdit);
                    e.Row.Height = 60;
                    e.Row.Properties.RowEdit = picEdit;

                    // The capture button gets the member's parent node, cast with "as", so a
                    // parent of another type is passed as null.
                    CommandMemberBase parent = cm.GetParent();
                    CommandMembersInChildNode cmparent = parent as CommandMembersInChildNode;

                    ScreenshotButton button = new ScreenshotButton(cmparent);

                    buttonEdit.Buttons.Clear();
                    button.ToolTip = "Capture an image";
                    button.Kind = ButtonPredefines.Combo;
                    int index = Singleton.s_singleton.GetMainForm().imageListSmall.Images.IndexOfKey("camera.png");
                    if (index >= 0)
                    {
                        button.Image = Singleton.s_singleton.GetMainForm().imageListSmall.Images[index];

                    }
                    buttonEdit.Buttons.Add(button);
                    buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(button._ButtonClick);
                    if (cpd.m_Property.CommandMemberBase.HasQuickAdd())
                    {
                        m_lastButtonEdit = buttonEdit;
                        m_lastButton = button;
                    }
                    // The delete-child button is added to the capture editor, not to the picture
                    // editor.
                    if (cpd.m_Property.HasDeleteChildEditor)
                    {
                        AddDeleteChildEditor(cpd.m_Property, buttonEdit);
                    }
                }
                else if (editor.CompareTo("regex") == 0)
                {
                    // Button editor with no buttons of its own. It gets the delete-child button
                    // only when the property asks for one.
                    CommandMember cm = cpd.m_Property.CommandMemberBase as CommandMember;
                    if (cm == null) return;

                    MyRepositoryItemButtonEdit buttonEdit = new MyRepositoryItemButtonEdit();
                    buttonEdit.MouseWheel += m_MouseWheel;
                    RepositoryItems.Add(buttonEdit);
                    e.Row.Properties.RowEdit = buttonEdit;
                    buttonEdit.Buttons.Clear();

                    if (cpd.m_Property.HasDeleteChildEditor)
                    {
                        AddDeleteChildEditor(cpd.m_Property, buttonEdit);
                    }
                }
                else if (editor.CompareTo("findlinkedbitmaps") == 0)
                {
                    // Button that captures the linked bitmaps of an array member. It uses the same
                    // camera image as the screenshot button.
                    ArrayOfCommandMembersInChildNode array = cpd.m_Property.CommandMemberBase as ArrayOfCommandMembersInChildNode;
                    if (array == null) return;


                    MyRepositoryItemButtonEdit buttonEdit = new MyRepositoryItemButtonEdit();
                    buttonEdit.MouseWheel += m_MouseWheel;
                    RepositoryItems.Add(buttonEdit);
                    e.Row.Properties.RowEdit = buttonEdit;
                    FindLinkedBitmapsButton button = new FindLinkedBitmapsButton(array);
                    button.ToolTip = "Take screenshots of linked bitmaps";
                    buttonEdit.Buttons.Clear();
                    button.Kind = ButtonPredefines.Combo;
                    int index = Singleton.s_singleton.GetMainForm().imageListSmall.Images.IndexOfKey("camera.png");
                    if (index >= 0)
                    {
                        button.Image = Singleton.s_singleton.GetMainForm().imageListSmall.Images[index];

                    }
                    buttonEdit.Buttons.Add(button);
                    buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(button._ButtonClick);
                    if (cpd.m_Property.CommandMemberBase.HasQuickAdd())
                    {
                        m_lastButtonEdit = buttonEdit;
                        m_lastButton = button;
                    }

                }
                else if (editor.CompareTo("null") == 0)
                {
                    // Read-only editor whose only button is invisible, so the row shows no button.
                    MyRepositoryItemButtonEdit nullButton = new MyRepositoryItemButtonEdit();
                    nullButton.MouseWheel += m_MouseWheel;
                    RepositoryItems.Add(nullButton);
                    e.Row.Properties.ReadOnly = true;
                    e.Row.Properties.RowEdit = nullButton;
                    nullButton.Buttons.Clear();
                    EditorButton nullbutton = new EditorButton();
                    nullbutton.Visible = false;
                    nullbutton.Kind = ButtonPredefines.Plus;
                    nullButton.Buttons.Add(nullbutton);

                }

                else if (editor.CompareTo("file") == 0 || editor.CompareTo("csvfile") == 0 || editor.CompareTo("xmlfile") == 0 || editor.CompareTo("openapp") == 0 || editor.CompareTo("openfolder") == 0)
                {
                    // File and folder pickers. Each gets an open button whose image depends on the
                    // kind.
                    CommandMember cm = cpd.m_Property.CommandMemberBase as CommandMember;
                    if (cm == null) return;
                    MyRepositoryItemButtonEdit buttonEdit = new MyRepositoryItemButtonEdit();
                    buttonEdit.MouseWheel += m_MouseWheel;
                    RepositoryItems.Add(buttonEdit);
                    e.Row.Properties.RowEdit = buttonEdit;
                    // openfolder uses a folder dialog button. Every other kind uses
                    // RestrictedFiledialogButton, which receives the editor kind and then a
                    // filter, title and start folder set per kind below.
                    CustomButton button = null;
                    RestrictedFiledialogButton realbutton = null;
                    if (editor.CompareTo("openfolder") == 0)
                    {
                        button = new FolderdialogButton(cm);
                        button.ToolTip = "Open";
                    }
                    else
                    {
                        realbutton = new RestrictedFiledialogButton(cm, editor);
                        button = realbutton;
                        button.ToolTip = "Open";
                    }
                    button.m_row=e.Row;

                    buttonEdit.Buttons.Clear();
                    button.Kind = ButtonPredefines.Combo;
                    int index = -1;
                    // The scenario-parameters button is built for every kind but added only for
                    // csvfile.
                    CustomButton buttoncsv = new CSVButton(cm);
                    buttoncsv.ToolTip = "Scenario Parameters";
                    buttoncsv.m_row = e.Row;
                    buttoncsv.Kind = ButtonPredefines.Plus;
                    // The file kind sets no filter, title or start folder here.
                    if (editor.CompareTo("file") == 0)
                    {
                        index = Singleton.s_singleton.GetMainForm().imageListSmall.Images.IndexOfKey("FolderOpen.png");

                        buttonEdit.Buttons.Add(button);
                        buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(button._ButtonClick);

                    }
                    else if (editor.CompareTo("xmlfile") == 0)
                    {
                        index = Singleton.s_singleton.GetMainForm().imageListSmall.Images.IndexOfKey("FolderOpen.png");
                        realbutton.m_filter = new List<string>() { ".xml" };
                        realbutton.m_title = "Select a Scenario";
                        realbutton.m_initialFolder = ProjectManager.sManager.GetScenarioFolder(); 

                        buttonEdit.Buttons.Add(button);
                        buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(button._ButtonClick);

                    }
                    else if (editor.CompareTo("csvfile") == 0)
                    {
                        index = Singleton.s_singleton.GetMainForm().imageListSmall.Images.IndexOfKey("FolderOpen.png");
                        realbutton.m_filter = new List<string>() { ".csv" };
                        realbutton.m_title = "Select a csv file";
                        realbutton.m_initialFolder = ProjectManager.sManager.GetCsvFolder();                        
                        buttonEdit.Buttons.Add(button);
                        buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(button._ButtonClick);

                        buttonEdit.Buttons.Add(buttoncsv);
                        buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(buttoncsv._ButtonClick);
                    }
                    else if (editor.CompareTo("openfolder") != 0)
                    {
                        // This branch is openapp: executables and batch files, starting in Program
                        // Files.
                        realbutton.m_title = "Select an application";
                        index = Singleton.s_singleton.GetMainForm().imageListSmall.Images.IndexOfKey("FolderAppOpen.png");
                        realbutton.m_filter = new List<string>() { ".exe", ".bat" };
                        realbutton.m_initialFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                        buttonEdit.Buttons.Add(button);
                        buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(button._ButtonClick);
                    }
                    else
                    {
                        // openfolder: the folder button with the application-folder image.
                        index = Singleton.s_singleton.GetMainForm().imageListSmall.Images.IndexOfKey("FolderAppOpen.png");
                        buttonEdit.Buttons.Add(button);
                        buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(button._ButtonClick);

                    }
                    // The image goes on the main open button, never on the csv button.
                    if (index >= 0)
                    {
                        button.Image = Singleton.s_singleton.GetMainForm().imageListSmall.Images[index];

                    }
                    // The quick-add target is the open button, even for csvfile, where a second
                    // button exists.
                    if (cpd.m_Property.CommandMemberBase.HasQuickAdd())
                    {
                        m_lastButtonEdit = buttonEdit;
                        m_lastButton = button;
                    }
                }
            }

            {
                // Runs for new and existing editors alike; the handler is taken off first, so an
                // editor holds it once however often it is asked for.
                edit=e.Row.Properties.RowEdit;
                if (edit != null)
                {
                    edit.Click -= CustomEditor_Click;
                    edit.Click += CustomEditor_Click;
                }
            }

        }
        /// <summary>
        /// Editor clicks are routed to the grid's click logic, which shows help for the focused
        /// row.
        /// </summary>
        private void CustomEditor_Click(object sender, EventArgs e)
        {
            propertyGridControl1_Click(sender, e);
        }
        /// <summary>
        /// Handles a click on a Variables menu entry. It acts on the focused row of the grid the
        /// singleton returns, and any exception is ignored.
        /// </summary>
        private void ImageContextMenuItem_Click(Object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                if (item != null)
                {
                    
                    PropertyDescriptor pd = Singleton.s_singleton.GetPropertyGridControl().GetPropertyDescriptor(Singleton.s_singleton.GetPropertyGridControl().FocusedRow);
                    CustomPropertyDescriptor cpd = pd as CustomPropertyDescriptor;
                    if (cpd != null)
                    {
                        CommandMember cm = cpd.m_Property.CommandMemberBase as CommandMember;
                        if (cm != null)
                        {
                            // The variable name is wrapped in percent signs: "Total" becomes
                            // "%Total%". Only rows backed by a CommandMember are changed.
                            cpd.m_Property.Value = "%" + item.Text + "%";
                            // RedrawGrid only schedules the rebuild, so the grid shows the new
                            // value after two RedrawGridIfNeeded calls.
                            Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();
                        }
                    }
                }
            }
            catch (Exception ex) 
            { 
            }
        }
    }
}
