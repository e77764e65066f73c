/*
 * Draws the child commands of one command as a vertical flow diagram on a single tab page, lets
 * the user select, drag, drop and edit those steps, and passes each edit on to a scenario tree
 * list. initTabControl must run first, because it sets the tree list and the command; every later
 * edit reloads from that command. A reload empties the item lists, rebuilds them recursively (an
 * if gets two branch columns one level deeper), then lays them out from the deepest level found.
 * The selected-items list is shared and lives on the main form's sbgTabControl, not on this
 * control. Menu, drag and drop actions change the tree list or the commands, then rebuild the
 * whole diagram rather than patching it.
 */
namespace ScenarioBuilder.SBGraphical
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;

    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraNavBar;
    using DevExpress.XtraTab;
    using DevExpress.XtraTreeList.Nodes;

    using ScenarioBuilder.DataTypes;
    using ScenarioBuilder.Forms;
    using ScenarioBuilder.UI;
    using ScenarioBuilder.Utils;

    public partial class SBGSubTabControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Used only as a probe: CanAcceptDropFrom with this label command decides whether a
        /// regular item gets a child button.
        /// </summary>
        private BelmetoCommand tempLabelCommand = CommandFactory.CreateCommand("label");

        /// <summary>
        /// Serves as both the y of the first item and the vertical gap added below every item
        /// during layout.
        /// </summary>
        private int DiagramY = 10;

        /// <summary>
        /// DiagramItemWidth is SBGRegularItem width(297)
        /// </summary>
        private int DiagramItemWidth = 297;

        /// <summary>
        /// Anchor of the rubber-band selection, i.e. where the left button went down on the page;
        /// zeroed again by resetCoordinate.
        /// </summary>
        private Point posStart = default(Point);

        /// <summary>
        /// Popup that hosts a nested SBGSubTabControl for a command's children; displayFormSnapShot
        /// replaces it with a new form each time it opens one.
        /// </summary>
        protected SBGSubTabForm subTabForm = new SBGSubTabForm();

        /// <summary>
        /// Only builds the designer controls; treelist and thisCommand stay null until
        /// initTabControl is called.
        /// </summary>
        public SBGSubTabControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Parameterless callback type for onItemMoveLeft.
        /// </summary>
        public delegate void SBGTabControlEventHandler();

        /// <summary>
        /// Raised by moveItemsLeft after the reload; a parent diagram hooks this on each popup
        /// child it creates, so it can rebuild itself when a step is moved out into it.
        /// </summary>
        public event SBGTabControlEventHandler onItemMoveLeft;

        /// <summary>
        /// Items of the top level only, in command order; each if item holds its own successItems
        /// and failureItems lists for nested levels.
        /// </summary>
        private List<SBGItem> sbgItems;

        /// <summary>
        /// Flat list of every item at every depth, in the order addItem was called: an if item
        /// comes before its success branch, which comes before its failure branch. Rubber-band hit
        /// tests, shift ranges and the menu's Opening check all use this list.
        /// </summary>
        public List<SBGItem> vectsbgItems;

        /// <summary>
        /// Target of the context menu. A right-click on an item sets it to that item; a right-click
        /// on empty page space sets it to a fresh SBGItem carrying the command of the tree list's
        /// first node.
        /// </summary>
        public SBGItem sbgRightClickItem;

        /// <summary>
        /// Last item left-clicked; also the end point of a shift-click range.
        /// </summary>
        public SBGItem clickItem;

        /// <summary>
        /// Last item whose child button was clicked; the item whose children the popup shows.
        /// </summary>
        private SBGRegularItem sbgChildClickItem;

        /// <summary>
        /// Container command handed to DropHere or moveItems as the first argument by the drop
        /// handlers.
        /// </summary>
        private BelmetoCommand mTarget;

        /// <summary>
        /// The newly created command that a tree-list drop inserts; always read from the last entry
        /// of sbgItems right after addCommandFromList.
        /// </summary>
        private BelmetoCommand mFocused;

        /// <summary>
        /// Reference command handed to DropHere as the third argument: the dropped-on command, a
        /// branch, or the last child of a container (the container itself when it is empty).
        /// </summary>
        private BelmetoCommand mChanged;

        /// <summary>
        /// Tab control size at the last layout; the resize handler compares widths against it to
        /// decide whether to lay out again.
        /// </summary>
        private Size prevSize;

        /// <summary>
        /// Point returned by the last full layout: x of the top column and the y where a next
        /// top-level item would go.
        /// </summary>
        private Point locationtemp;

        /// <summary>
        /// x of the top-level column, computed in displayTabPageItem from maxLevel and the control
        /// width.
        /// </summary>
        private int DiagramXCenter;

        // get the maximum level
        private int maxLevel;

        /// <summary>
        /// True only between a left mouse down on empty page space and the next mouse up;
        /// doSelection and endSelection do nothing otherwise.
        /// </summary>
        private bool isSelecting;

        /// <summary>
        /// Scratch value for the type of the command being converted in reloadSBGItems.
        /// </summary>
        private string commandtype;

        /// <summary>
        /// Upper-left corner of the normalized selection rectangle, updated while dragging.
        /// </summary>
        private Point posUpperLeft;

        /// <summary>
        /// Lower-right corner of the normalized selection rectangle, set only on mouse up just
        /// before the hit test.
        /// </summary>
        private Point posLowerRight;

        /// <summary>
        /// Rectangle the Paint handler draws; it is reset to zero size when a selection ends.
        /// </summary>
        private Rectangle rect;

        /// <summary>
        /// Recreated on every reload by initVariable.
        /// </summary>
        public GSnapShot frmSnapShot;

        /// <summary>
        /// Display name of thisCommand, used as the text of the one tab page.
        /// </summary>
        private string tabPageText;

        /// <summary>
        /// Command whose children form the diagram; every reload after an edit starts again from
        /// it.
        /// </summary>
        public BelmetoCommand thisCommand;

        /// <summary>
        /// Tree list that selection, cut, copy, paste and moves are forwarded to.
        /// </summary>
        protected ScenarioTreeList treelist;

        /// <summary>
        /// function add tab page
        /// </summary>
        /// <param name="text">tab page text</param>
        protected void addTabPage(string text)
        {
            // TabPages.Add appends, so the new page is always the one at Count - 1, which is the
            // index every line below uses.
            this.xtraTabControl.TabPages.Add(text);

            // AllowDrop is needed for DragEnter and DragDrop to fire on the page.
            this.xtraTabControl.TabPages[this.xtraTabControl.TabPages.Count - 1].AllowDrop = true;
            this.xtraTabControl.TabPages[this.xtraTabControl.TabPages.Count - 1].AutoScroll = true;

            // initTabControl clears the designer page, so the handlers it had must be wired again
            // by hand on each page made here.
            this.xtraTabControl.TabPages[this.xtraTabControl.TabPages.Count - 1].MouseDown
                += this.xtraTabPage1_MouseDown;

            this.xtraTabControl.TabPages[this.xtraTabControl.TabPages.Count - 1].MouseMove
                += this.xtraTabPage1_MouseMove;

            this.xtraTabControl.TabPages[this.xtraTabControl.TabPages.Count - 1].MouseUp
                += this.xtraTabPage1_MouseUp;

            this.xtraTabControl.TabPages[this.xtraTabControl.TabPages.Count - 1].Paint
                += this.xtraTabPage1_Paint;

            this.xtraTabControl.TabPages[this.xtraTabControl.TabPages.Count - 1].DragEnter
                += this.xtraTabPage1_DragEnter;

            this.xtraTabControl.TabPages[this.xtraTabControl.TabPages.Count - 1].DragDrop
                += this.xtraTabPage1_DragDrop;

            // Resize is wired only here, not on the designer page, so relayout on width changes
            // works only for pages made by this method.
            this.xtraTabControl.TabPages[this.xtraTabControl.TabPages.Count - 1].Resize
                += this.xtraTabPage1_SizeChanged;
        }

        public void initTabControl(ScenarioTreeList tlist, BelmetoCommand command)
        {
            // Both fields must be set before the reload, because every later edit reloads from
            // thisCommand through treelist.
            this.treelist = tlist;
            this.thisCommand = command;

            // clear previous tab pages
            this.xtraTabControl.TabPages.Clear();

            // add tabpage for selected block command
            this.tabPageText = command.GetDisplayName();
            // After Clear, this leaves exactly one page, named by the command's display name.
            this.addTabPage(this.tabPageText);

            // Builds the items for the command's children and lays them out on the new page.
            this.reloadSBGItems(this.thisCommand);
        }

        /// <summary>
        /// function init variables used in generating graphs
        /// </summary>
        public void initVariable()
        {
            // Resets everything a rebuild depends on; maxLevel must be 0 here because
            // reloadSBGItems only raises it.
            this.maxLevel = 0;
            this.prevSize = new Size();
            // Placeholders so the mouse and menu handlers have objects to read before any item is
            // clicked.
            this.sbgChildClickItem = new SBGRegularItem();
            this.sbgRightClickItem = new SBGItem();
            this.clickItem = new SBGItem();
            this.frmSnapShot = new GSnapShot();

            // selected items vector
            Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems = new List<SBGItem>();

            // entire items vector
            this.vectsbgItems = new List<SBGItem>();
            // The old item controls stay on the page until displayTabPageItem clears its Controls.
            this.sbgItems = new List<SBGItem>();

            // hide all possible windows
            this.closeWindows();
        }

        /// <summary>
        /// function reload SBGItems by step 1 : reload SBGItems; step 2 : display SBGItems on TabCtrl
        /// </summary>
        public void reloadSBGItems(BelmetoCommand command)
        {
            // Rebuilds everything from scratch: clears state, converts the children of command
            // into items, lays them out, then updates the main form's menus.
            this.initVariable();

            // Copies the children of command, in order, into the list the recursive overload
            // walks.
            List<BelmetoCommand> mList = new List<BelmetoCommand>();

            foreach (var item in command.ToList())
            {
                mList.Add(item);
            }

            // Top-level children start at level 0 and go into sbgItems.
            this.reloadSBGItems(mList, this.sbgItems, 0);

            // Layout must come after the build, because the column positions depend on the
            // maxLevel the build found.
            this.displayTabPageItem();
            this.enableMenu();
            // Records the current size so the next Resize relays out only if the width actually
            // changed.
            this.prevSize = this.xtraTabControl.Size;
        }

        /// <summary>
        /// function reload SBGItems including ifElse command
        /// </summary>
        /// <param name="levelCommand">expecting level command</param>
        /// <param name="sbgItems">expecting SBGItems list</param>
        /// <param name="level">the current level</param>
        public void reloadSBGItems(List<BelmetoCommand> levelCommand, List<SBGItem> sbgItems, int level)
        {
            // Keeps the deepest level seen. An if at level 0 sends its branches to level 1; an if
            // inside a branch sends its own branches to level 2. Each branch raises maxLevel on
            // entry, so an if with empty branches still counts.
            this.maxLevel = this.maxLevel > level ? this.maxLevel : level;

            foreach (var item in levelCommand)
            {
                this.commandtype = item.CommandType;

                // Branch 0 of an if is its success (then) branch and branch 1 its failure (else)
                // branch, as the then and else drag cases below also use them.
                if (this.commandtype == "if")
                {
                    // Must run before the two recursive calls. It adds the if item with fresh
                    // successItems and failureItems, and the calls below reach that item as the
                    // last entry of sbgItems.
                    this.addSBGIfElseItem(sbgItems, item, level);

                    this.reloadSBGItems(
                        item[0].ToList(),
                        ((SBGIfElseItem)sbgItems[sbgItems.Count - 1]).successItems,
                        level + 1);

                    // The recursion above adds only to successItems, so the if item is still the
                    // last entry of sbgItems here, and the else branch goes to the same depth.
                    this.reloadSBGItems(
                        item[1].ToList(),
                        ((SBGIfElseItem)sbgItems[sbgItems.Count - 1]).failureItems,
                        level + 1);
                }
                else
                {
                    // Every other command, containers included, becomes one regular item; its own
                    // children are not expanded here but opened in a popup through the child
                    // button.
                    this.addSBGRegularItem(sbgItems, item, level);
                }
            }
        }

        /// <summary>
        /// function to display SBGItems on TabControl
        /// </summary>
        public void displayTabPageItem()
        {
            // Width of the widest row is 2^maxLevel columns of 297 plus 2^maxLevel - 1 gaps of 10;
            // half of it minus half an item gives the top column's x. With maxLevel 1: (2*297 +
            // 10)/2 - 148 = 302 - 148 = 154. With maxLevel 0 it is 148 - 148 = 0.
            this.DiagramXCenter =
                (int)(Math.Pow(2, this.maxLevel) * this.DiagramItemWidth + (int)
                (Math.Pow(2, this.maxLevel) - 1) * 10) / 2 - this.DiagramItemWidth / 2;

            // A wider control centres the top column in the control instead: at width 389, 194 -
            // 148 = 46.
            if (this.DiagramXCenter < this.xtraTabControl.Width / 2 - this.DiagramItemWidth / 2)
            {
                this.DiagramXCenter = this.xtraTabControl.Width / 2 - this.DiagramItemWidth / 2;
            }

            // Removes the previous item controls before adding the current ones; only the selected
            // page is touched.
            this.xtraTabControl.SelectedTabPage.Controls.Clear();

            Point location = new Point(this.DiagramXCenter, this.DiagramY);

            // The recursive overload places every item and returns the point below the last one.
            this.locationtemp = this.displayTabPageItem(this.sbgItems, location);
        }

        /// <summary>
        /// function to display SBGItems on TabControl
        /// </summary>
        public Point displayTabPageItem(List<SBGItem> sbgItems, Point location)
        {
            // Places each item of one column at location and moves down by its height plus
            // DiagramY. For an if item both branches start one row below it, the success column to
            // the left and the failure column to the right, and the column then continues below
            // the longer branch.
            Point location1;
            Point location2;

            foreach (SBGItem item in sbgItems)
            {
                // Items keep the x of the column; only y advances within one list.
                item.Location = location;

                this.xtraTabControl.SelectedTabPage.Controls.Add(item);

                if (item is SBGIfElseItem)
                {
                    // Offset is half an item plus 5, plus half an item for each level left below
                    // this one. For a 297-wide if at level 0 with maxLevel 1 and x 154: success x
                    // = 154 - 148 - 5 - 0 = 1, failure x = 154 + 148 + 5 = 307. With maxLevel 2
                    // each side moves another 297*1/2 = 148 outward to leave room for nested
                    // branches.
                    location1 =
                        this.displayTabPageItem(
                            ((SBGIfElseItem)item).successItems,
                            new Point(
                                location.X - item.Width / 2 - 5 - item.Width * (this.maxLevel - item.m_level - 1) / 2,
                                location.Y + this.DiagramY + item.Height));

                    location2 = this.displayTabPageItem(
                        ((SBGIfElseItem)item).failureItems,
                        new Point(
                            location.X + item.Width / 2 + 5 + item.Width * (this.maxLevel - item.m_level - 1) / 2,
                            location.Y + this.DiagramY + item.Height));

                    // Both branch results already include the gap after their last item; taking
                    // the larger y keeps the next step below both branches.
                    location.Y = location1.Y > location2.Y ? location1.Y : location2.Y;
                }
                else
                {
                    location.Y += this.DiagramY + item.Height;
                }
            }

            // x is unchanged from the input; y is where another item in this column would go.
            return location;
        }

        // determine if point is within a rect
        private bool isPointWithin(Point posPoint, Point posUpperLeft, Point posLowerRight)
        {
            // Bounds are inclusive on all four sides.
            return (posPoint.X >= posUpperLeft.X) && (posPoint.X <= posLowerRight.X)
                   && (posPoint.Y >= posUpperLeft.Y) && (posPoint.Y <= posLowerRight.Y);
        }

        // function to clear selected items
        private void resetDeSelectItems()
        {
            // The shared list can be null until the first initVariable has run, so the loop is
            // guarded; either way a fresh empty list is installed afterwards.
            if (Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems != null)
            {
                foreach (SBGItem item in Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems)
                {
                    item.setDeSelect();
                }
            }

            Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems = new List<SBGItem>();
        }

        // function to get all selected items
        private void setSelectedItemsByPoint()
        {
            // , first reset previous selection
            this.resetDeSelectItems();

            // , then update selection
            foreach (SBGItem item in this.vectsbgItems)
            {
                // An item counts as selected only when its centre lies inside the rectangle; an
                // item partly covered with its centre outside is left out. Branch items are
                // included because the flat list is walked.
                if (this.isPointWithin(item.getCenter(), this.posUpperLeft, this.posLowerRight))
                {
                    item.setSelect();

                    Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems.Add(item);
                }
            }
        }

        // function to get all selected items
        private void setSelectedItemsByClick(SBGItem item)
        {
            // A plain click selects exactly one item and also selects its command in the tree
            // list, which a rubber-band selection does not.
            this.resetDeSelectItems();

            item.setSelect();

            Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems.Add(item);
            this.treelist.selectCommand(item.m_command);
        }

        // function to get all selected items
        private void setSelectedItemsByShift(SBGItem clickItem)
        {
            // Acts only when exactly one item is selected; with none or several, a shift-click
            // changes nothing.
            if (Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems.Count == 1)
            {
                bool canSelect = false;

                // Kept in a local because the shared list is emptied and replaced in the next two
                // lines.
                SBGItem anchorItem = Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems[0];

                Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems.Clear();
                this.resetDeSelectItems();

                // Walks the flat order and selects from the first of anchor and clicked item to
                // the second, both included. With items A, B, C, D, anchor B and click D: A is
                // skipped, B turns selection on, C is selected, D is selected and ends the loop,
                // giving B, C, D. A range across an if therefore takes in its branch items.
                foreach (SBGItem item in this.vectsbgItems)
                {
                    if (canSelect || item == anchorItem || item == clickItem)
                    {
                        item.setSelect();

                        Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems.Add(item);
                    }

                    if (item == anchorItem || item == clickItem)
                    {
                        // Shift-click on the anchor itself selects only the anchor.
                        if (canSelect || anchorItem == clickItem)
                        {
                            break;
                        }

                        // The first of the two end items switches selection on; the second ends
                        // the loop in the check above.
                        canSelect = !canSelect;
                    }
                }
            }
        }

        // function to start mouse selection, use only mouse left button
        private void startSelection(Point posMouse)
        {
            // Begins a rubber-band drag with a zero-size rectangle at the press point.
            this.isSelecting = true;

            this.rect = new Rectangle(posMouse, new Size(0, 0));

            // to process selected items
            this.posStart = posMouse;
            this.posUpperLeft = posMouse;

            // repaint this tab page
            this.xtraTabControl.SelectedTabPage.Invalidate();
        }

        // function during mouse selection, use only mouse left button
        private void doSelection(Point posMouse)
        {
            // if be selecting
            if (this.isSelecting)
            {
                // update
                this.posUpperLeft = new Point(Math.Min(this.posStart.X, posMouse.X), Math.Min(this.posStart.Y, posMouse.Y));

                // Normalized with Min and Abs so a drag up or to the left still gives a rectangle
                // with positive size.
                this.rect = new Rectangle(
                    this.posUpperLeft,
                    new Size(Math.Abs(posMouse.X - this.posStart.X), Math.Abs(posMouse.Y - this.posStart.Y)));

                // repaint this tab page
                this.xtraTabControl.SelectedTabPage.Invalidate();
            }
        }

        // function during mouse selection, use only mouse left button
        private void endSelection(Point posMouse)
        {
            // if be selecting
            if (this.isSelecting)
            {
                // The lower-right corner is computed only here; the upper-left corner comes from
                // the last doSelection, or is the press point when the mouse never moved.
                this.posLowerRight =
                    new Point(Math.Max(posMouse.X, this.posStart.X), Math.Max(posMouse.Y, this.posStart.Y));

                // Cleared before the repaint below so the rectangle no longer shows.
                this.rect = new Rectangle(0, 0, 0, 0);

                // to get the selected indexes
                this.setSelectedItemsByPoint();

                // Must come after the hit test, which reads these corners.
                this.resetCoordinate();

                // repaint this tab page
                this.xtraTabControl.SelectedTabPage.Invalidate();
                // Clearing the flag makes any later mouse up without a new press do nothing.
                this.isSelecting = false;
            }
        }

        // function to reset coordinate
        private void resetCoordinate()
        {
            this.posLowerRight = new Point(0, 0);
            this.posUpperLeft = new Point(0, 0);
            this.posStart = new Point(0, 0);
        }

        /// <summary>
        /// function to enable menu with saved scenario
        ///  (didn't include that the whole Scenario had been saved or not)
        /// </summary>
        public void enableMenu()
        {
            // Asks the main form to enable its menus and then refresh its undo and redo buttons.
            Singleton.s_singleton.GetMainForm().enableAllMenus();

            // set undo and redo enable
            Singleton.s_singleton.GetMainForm().SetDoUndoButtonsState();
        }

        /// <summary>
        /// Looks up a small image for the command in the main form's image list by key, trying
        /// "&lt;icon&gt;.png", then "&lt;icon&gt;16.png", then "wrong16.png". Returns -1 if none of
        /// the three keys is found.
        /// </summary>
        public int getStateImageIndex(BelmetoCommand command)
        {
            string STcommandName = command.GetIconName() + ".png";

            int index =
                Singleton.s_singleton.GetMainForm().imageListSmall.Images.IndexOfKey(STcommandName);

            if (index < 0)
            {
                STcommandName = command.GetIconName() + "16.png";

                index = Singleton.s_singleton.GetMainForm().imageListSmall.Images.IndexOfKey(STcommandName);
            }

            if (index < 0)
            {
                STcommandName = "wrong16.png";

                index = Singleton.s_singleton.GetMainForm().imageListSmall.Images.IndexOfKey(STcommandName);
            }

            return index;
        }

        /// <summary>
        /// "scenarioTabControl" is used for empty page space and leaves only Paste enabled among
        /// the items it sets; "scenarioTabPage" is used for an item and enables all of them. Play,
        /// Comment out and Uncomment are not set by either case, and any other string changes
        /// nothing.
        /// </summary>
        private void calculateMenuOptions(string option)
        {
            switch (option)
            {
                case "scenarioTabControl":
                    {
                        this.deleteToolStripMenuItem.Enabled = false;
                        this.copyToolStripMenuItem.Enabled = false;
                        this.moveLeftToolStripMenuItem.Enabled = false;
                        this.moveRightToolStripMenuItem.Enabled = false;
                        this.addToFavoritesToolStripMenuItem.Enabled = false;
                        this.removeToolStripMenuItem1.Enabled = false;
                        this.pasteToolStripMenuItem.Enabled = true;
                    }

                    break;

                case "scenarioTabPage":
                    {
                        this.deleteToolStripMenuItem.Enabled = true;
                        this.copyToolStripMenuItem.Enabled = true;
                        this.pasteToolStripMenuItem.Enabled = true;
                        this.moveLeftToolStripMenuItem.Enabled = true;
                        this.moveRightToolStripMenuItem.Enabled = true;
                        this.addToFavoritesToolStripMenuItem.Enabled = true;
                        this.removeToolStripMenuItem1.Enabled = true;
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// function to close all windows
        /// </summary>
        public void closeWindows()
        {
        }

        /// <summary>
        /// function to update selection and other things
        /// </summary>
        public void updateSelectedItems()
        {
            // Refreshes item labels in place without rebuilding. Errors for one item are swallowed
            // so the remaining items are still updated.
            if (this.vectsbgItems != null)
            {
                foreach (SBGItem sbgitem in this.vectsbgItems)
                {
                    try
                    {
                        if (this.isExecuteCommand(sbgitem.m_command))
                        {
                            // Execute steps show only their description, with the image named by
                            // the block definition's image attribute.
                            BelmetoCommand command = this.getDefineBlock(
                                sbgitem.m_command.GetAttributeMemberIfExists("block").GetValue());

                            string STimage;

                            try
                            {
                                // If no block of that name is found or it has no image attribute,
                                // the exception lands in this catch and default.png is used
                                // instead.
                                STimage = command.GetAttributeMemberIfExists("image").GetValue();
                            }
                            catch
                            {
                                STimage = "default.png";
                            }

                            sbgitem.setLabel(
                                sbgitem.m_command.GetDescription(),
                                SBEManager.loadComponentImage(STimage, new Size(16, 16)));
                        }
                        else
                        {
                            // Comments show only their description; other commands show "display
                            // name - description".
                            string commandName = sbgitem.m_command.CommandType != "comment"
                                                 ? sbgitem.m_command.GetDisplayName() + " - "
                                                 : string.Empty;

                            string STcap = commandName + sbgitem.m_command.GetDescription();

                            // Reuses the image already on the item's button. This cast fails for
                            // if items, so the outer catch leaves their labels unchanged.
                            Image image = ((SBGRegularItem)sbgitem).btnCommand.Image;

                            sbgitem.setLabel(STcap, image);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Marks every selected command as commented out and restyles its item; there is no reload,
        /// so the layout stays as it is.
        /// </summary>
        public void commentedItems()
        {
            foreach (SBGItem item in Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems)
            {
                item.m_command.SetCommentedOut(true);
                item.setCommentedOutStyle();
            }
        }

        /// <summary>
        /// Mirror of commentedItems with the flag cleared.
        /// </summary>
        public void uncommentedItems()
        {
            foreach (SBGItem item in Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems)
            {
                item.m_command.SetCommentedOut(false);
                item.setCommentedOutStyle();
            }
        }

        /// <summary>
        /// Builds a temporary scenario to play: the wait time from the selected scenario, the
        /// selected steps in selection order, then every block container of that scenario, and last
        /// the scenario's snapshot.
        /// </summary>
        public void setAndPlaySelectedSteps()
        {
            XmlDocument xmlSnap = Singleton
                .s_singleton.GetScenarioTabControl()
                .GetSelectedScenario()
                .GetSnapshot();

            ScenarioCommandContainer scenario = CommandFactory.CreateScenario();

            scenario.SetCommandWaitTime(
                Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario().GetCommandWaitTime());

            foreach (SBGItem item in Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems)
            {
                scenario.Add(item.m_command);
            }

            List<BlockCommandContainer> mBlocks =
                Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario().GetBlocks();

            foreach (BlockCommandContainer item in mBlocks)
            {
                scenario.Add(item);
            }

            scenario.SetSnapshot(xmlSnap);

            Singleton.s_singleton.GetMainForm().Play(scenario, this.ParentForm);
        }

        /// <summary>
        /// If any steps are selected, selects their commands in the scenario tree list
        /// </summary>
        public void selectCommandsOnScenario()
        {
            // With nothing selected the tree list's own selection is left unchanged, so the cut,
            // copy or move that follows acts on whatever it had selected.
            if (Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems.Count > 0)
            {
                List<BelmetoCommand> commands = new List<BelmetoCommand>();

                foreach (SBGItem item in Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems)
                {
                    commands.Add(item.m_command);
                }

                this.treelist.selectCommands(commands);
            }
        }

        /// <summary>
        /// Selection goes to the tree list first, because Cut works on the tree list's selection;
        /// the diagram is then rebuilt to match.
        /// </summary>
        public void cutItems(bool isDelete)
        {
            this.selectCommandsOnScenario();
            this.treelist.Cut(isDelete);

            this.reloadSBGItems(this.thisCommand);
        }

        public void pasteItems()
        {
            // Pastes into the right-clicked command's parent, relative to that command, when the
            // parent has a command type; otherwise the right-clicked command itself is passed as
            // both container and reference.
            if (this.sbgRightClickItem.m_command.GetParent().CommandType != null)
            {
                this.treelist.pasteInGraphical(
                    this.sbgRightClickItem.m_command.GetParent(),
                    this.sbgRightClickItem.m_command);
            }
            else
            {
                this.treelist.pasteInGraphical(
                    this.sbgRightClickItem.m_command,
                    this.sbgRightClickItem.m_command);
            }

            this.reloadSBGItems(this.thisCommand);
        }

        /// <summary>
        /// Copy does not change the commands, so there is no reload; only the main form's clipboard
        /// list is refreshed.
        /// </summary>
        public void copyItems()
        {
            this.selectCommandsOnScenario();
            this.treelist.Copy();

            Singleton.s_singleton.GetMainForm().reloadClipboardListView();
        }

        /// <summary>
        /// Only the right-clicked command is added, not the whole selection.
        /// </summary>
        public void addItemsToFavorite()
        {
            Singleton.s_singleton.GetMainForm().AddCommandToFavorites(this.sbgRightClickItem.m_command);
        }

        /// <summary>
        /// Plays the right-clicked step and every sibling after it in the same parent, followed by
        /// the scenario's block containers. With children A, B, C, D and B clicked, the steps
        /// played are B, C, D. Steps after the parent itself are not included.
        /// </summary>
        public void playFromPosition()
        {
            XmlDocument xmlSnap =
                Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario().GetSnapshot();

            ScenarioCommandContainer scenario = CommandFactory.CreateScenario();

            scenario.SetCommandWaitTime(
                Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario().GetCommandWaitTime());

            scenario.Add(this.sbgRightClickItem.m_command);

            BelmetoCommand parent = this.sbgRightClickItem.m_command.GetParent();

            bool isPlay = false;

            // isPlay turns on once the clicked command is reached; that command was already added
            // above, so it is not added twice.
            foreach (BelmetoCommand item in parent)
            {
                if (isPlay)
                {
                    scenario.Add(item);
                }
                else
                {
                    if (item == this.sbgRightClickItem.m_command)
                    {
                        isPlay = true;
                    }
                }
            }

            List<BlockCommandContainer> mBlocks =
                Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario().GetBlocks();

            foreach (BlockCommandContainer item in mBlocks)
            {
                scenario.Add(item);
            }

            scenario.SetSnapshot(xmlSnap);

            Singleton.s_singleton.GetMainForm().Play(scenario, this.ParentForm);
        }

        /// <summary>
        /// The event fires after the reload so a parent diagram that rebuilds in response sees the
        /// new structure.
        /// </summary>
        public void moveItemsLeft()
        {
            this.selectCommandsOnScenario();
            this.treelist.MoveLeft();

            this.reloadSBGItems(this.thisCommand);

            if (this.onItemMoveLeft != null)
            {
                this.onItemMoveLeft.Invoke();
            }
        }

        public void moveItemsRight()
        {
            BelmetoCommand previous;

            try
            {
                // Read before the tree changes. An empty selection throws here and leaves previous
                // null, which skips the popup refresh below.
                previous = Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems[0].m_command
                    .GetPreviousSibling();
            }
            catch
            {
                previous = null;
            }

            this.selectCommandsOnScenario();
            this.treelist.MoveRight();
            this.reloadSBGItems(this.thisCommand);

            // Once the move is done, a visible popup is reopened for that previous sibling.
            if (previous != null)
            {
                if (this.subTabForm != null)
                {
                    if (this.subTabForm.Visible)
                    {
                        this.displayFormSnapShot(previous);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a popup diagram for a command that has children; a command without children opens
        /// nothing.
        /// </summary>
        public void displayFormSnapShot(BelmetoCommand command)
        {
            if (command != null)
            {
                if (command.ToList().Count > 0)
                {
                    // Only one popup per control: a visible one is closed before a new one is
                    // built.
                    if (this.subTabForm != null)
                    {
                        if (this.subTabForm.Visible)
                        {
                            this.subTabForm.Close();
                        }
                    }
                    
                    SBGSubTabControl childSBGControl = new SBGSubTabControl();

                    ScenarioTreeList childScenarioTree;

                    // A block is shown with the tree list of its own tab, found by the block's
                    // name; any other command uses the selected scenario's tree list.
                    if (command.CommandType == "block")
                    {
                        childScenarioTree = Singleton.s_singleton.GetScenarioTabControl()
                            .GetScenarioTreeList(command.GetAttributeMemberIfExists("name").GetValue());
                    }
                    else
                    {
                        childScenarioTree = Singleton.s_singleton.GetSelectedScenarioTreeList();
                    }

                    // When no tree list is found nothing is shown, though any previous popup has
                    // already been closed above.
                    if (childScenarioTree != null)
                    {
                        childSBGControl.initTabControl(childScenarioTree, command);

                        childSBGControl.Dock = DockStyle.Fill;

                        // Lets a move-left inside the popup rebuild this diagram as well.
                        childSBGControl.onItemMoveLeft +=
                            new SBGTabControlEventHandler(this.subTabControl_onItemMoveLeft);

                        this.subTabForm = new SBGSubTabForm();

                        this.subTabForm.Controls.Add(childSBGControl);

                        // location
                        this.subTabForm.StartPosition = FormStartPosition.Manual;

                        // Placed 5 pixels right of and below the cursor, in screen coordinates.
                        this.subTabForm.Location =
                            new Point(Cursor.Position.X + 5, Cursor.Position.Y + 5);

                        this.subTabForm.Show();
                    }
                }
            }
        }

        /// <summary>
        /// function move items
        /// </summary>
        /// <param name="target">linked to the target</param>
        /// <param name="changed">changed by drop</param>
        public void moveItems(BelmetoCommand target, BelmetoCommand changed)
        {
            // Passes each selected command to DropHere with the same container and reference every
            // time, in selection order.
            ScenarioTreeList sltree = null;

            foreach (SBGItem item in Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems)
            {
                sltree = Singleton.s_singleton.GetScenarioTabControl().GetScenarioTreeList();

                sltree.DropHere(target, item.m_command, changed);
            }
        }

        /// <summary>
        /// Every item must go through here so it lands both in its level list and in the flat list
        /// that selection and hit tests use.
        /// </summary>
        public void addItem(List<SBGItem> sbgItems, SBGItem item)
        {
            sbgItems.Add(item);
            this.vectsbgItems.Add(item);
        }

        public void addSBGIfElseItem(List<SBGItem> sbgItems, BelmetoCommand command, int level)
        {
            // If items get only the mouse-down and drag-drop handlers; hover, child and help are
            // wired for regular items only.
            SBGIfElseItem item = new SBGIfElseItem(
                command.GetDisplayName() + " - " + command.GetDescription(),
                Singleton
                    .s_singleton.GetMainForm().imageListSmall.Images[this.getStateImageIndex(command)],
                command);

            item.sbgOnMouseDown += this.item_sbgOnMouseDown;
            item.sbgOnDragDrop += this.item_sbgOnDragDrop;
            item.m_level = level;
            this.addItem(sbgItems, item);

            // Both branch lists are set after addItem; reloadSBGItems fills them right after this
            // returns.
            item.successItems = new List<SBGItem>();
            item.failureItems = new List<SBGItem>();
        }

        /// <summary>
        /// function command add SBGRegularItem
        /// </summary>
        /// <param name="sbgItems"></param>
        /// <param name="command"></param>
        /// <param name="level"></param>
        public void addSBGRegularItem(List<SBGItem> sbgItems, BelmetoCommand command, int level)
        {
            // Any exception while building the item skips this command, so it gets no item in the
            // diagram.
            try
            {
                SBGRegularItem item;

                // Execute steps are labelled by description with the block definition's image;
                // without a definition, default.png is used and the help button stays hidden.
                if (this.isExecuteCommand(command))
                {
                    string STimage;

                    BelmetoCommand block_leaf =
                        this.getDefineBlock(command.GetAttributeMemberIfExists("block").GetValue());

                    if (block_leaf != null)
                    {
                        STimage = block_leaf.GetAttributeMemberIfExists("image").GetValue();

                        item = new SBGRegularItem(
                            command.GetDescription(),
                            SBEManager.loadComponentImage(STimage, new Size(16, 16)),
                            command);

                        // A non-empty m_type on the block shows the help button and becomes the
                        // name part of the help HTML file opened in item_sbgOnHelpClick.
                        if (block_leaf.GetAttributeMemberIfExists("m_type").GetValue() != string.Empty)
                        {
                            item.m_type = block_leaf.GetAttributeMemberIfExists("m_type").GetValue();

                            item.btnHelp.Visible = true;
                        }
                    }
                    else
                    {
                        item = new SBGRegularItem(
                            command.GetDescription(),
                            SBEManager.loadComponentImage("default.png", new Size(16, 16)),
                            command);

                        item.btnHelp.Visible = false;
                    }
                }
                else if (command.CommandType == "comment")
                {
                    item = new SBGRegularItem(
                        command.GetDescription(),
                        Singleton
                            .s_singleton.GetMainForm().imageListSmall.Images[this.getStateImageIndex(command)],
                        command);
                }
                else
                {
                    item = new SBGRegularItem(
                        command.GetDisplayName() + " - " + command.GetDescription(),
                        Singleton
                        .s_singleton.GetMainForm().imageListSmall.Images[this.getStateImageIndex(command)],
                        command);
                }

                // Commands that take a label as a child, and switch commands, get a child button
                // unless they are execute steps.
                if (command.CanAcceptDropFrom(this.tempLabelCommand) || command.CommandType == "switch")
                {
                    if (!this.isExecuteCommand(command))
                    {
                        try
                        {
                            List<BelmetoCommand> commandChildren = command.ToList();

                            if (commandChildren.Count > 0)
                            {
                                // gdown marks a command with children and gplus an empty one; an
                                // exception from ToList also gives gplus. ImageList keys are
                                // matched without regard to case, so "gdown.png" finds the
                                // "gdown.PNG" entry.
                                item.btnChild.Image = this.imageList1.Images["gdown.png"];
                            }
                            else
                            {
                                item.btnChild.Image = this.imageList1.Images["gplus.png"];
                            }
                        }
                        catch
                        {
                            item.btnChild.Image = this.imageList1.Images["gplus.png"];
                        }
                    }
                    else
                    {
                        item.btnChild.Visible = false;
                    }
                }
                else
                {
                    item.btnChild.Visible = false;
                }

                // Every regular item gets all seven handlers, including those for child and help
                // buttons that may be hidden.
                item.sbgOnMouseDown += this.item_sbgOnMouseDown;
                item.sbgOnMouseHover += this.item_sbgOnMouseHover;
                item.sbgOnMouseLeave += this.item_sbgOnMouseLeave;
                item.sbgOnDragDrop += this.item_sbgOnDragDrop;
                item.sbgOnChildClick += this.item_sbgOnChildClick;
                item.sbgOnHelpClick += this.item_sbgOnHelpClick;
                item.sbgOnChildDragDrop += this.item_sbgOnChildDragDrop;

                // Added only after the whole item is built, so a failure above leaves neither list
                // changed.
                this.addItem(sbgItems, item);
            }
            catch
            {
                return;
            }
        }

        public void addDefineComponent(TreeListNode node)
        {
            // Runs after addCommandFromList on a tree-node drop. Any node other than "Define
            // Component" just rebuilds this diagram so the newly added step gets laid out.
            if (node.GetDisplayText(0) != "Define Component")
            {
                this.reloadSBGItems(this.thisCommand);
            }
            else
            {
                // add a new tab Page called "NoName"
                Singleton.s_singleton.GetMainForm().sbgTabControl.initTabControl();

                // The page is looked up by its text on the main tab control, where it was added.
                XtraTabPage page = Singleton.s_singleton.GetMainForm().sbgTabControl.getXtraTabPage("NoName");

                if (page != null)
                {
                    Singleton.s_singleton.GetMainForm().sbgTabControl.xtraTabControl.SelectedTabPage = page;
                }
            }
        }

        // get the command directly from a treeList node rather than from the navBar item
        public void addCommandFromList(TreeListNode node)
        {
            // Nodes whose tag is not a descriptor add nothing.
            TreeListNavigatorDescriptor tableCommand = node.Tag as TreeListNavigatorDescriptor;

            if (tableCommand != null)
            {
                this.addCommandBasedOnDescriptor(tableCommand);
            }
        }

        // used either for list or item link
        private void addCommandBasedOnDescriptor(TreeListNavigatorDescriptor descriptor)
        {
            // Loads a new command from the descriptor's file and appends it to the end of
            // thisCommand; an item is created and added to the lists but not placed on the page
            // until the next reload.
            BelmetoCommand command = CommandFactory.LoadCommand(descriptor.m_filename);

            // Matches "if" without regard to case and builds an if item, which gets only the
            // drag-drop and mouse-down handlers.
            if (descriptor.m_displayname.ToLower() == "if")
            {
                SBGIfElseItem graphitem = new SBGIfElseItem(
                    command.GetDisplayName() + " - " + command.GetDescription(),
                    Singleton.s_singleton.GetMainForm().imageListSmall.Images[this.getStateImageIndex(command)],
                    command);

                graphitem.btnCommand.ButtonStyle = BorderStyles.Simple;

                graphitem.sbgOnDragDrop += this.item_sbgOnDragDrop;
                graphitem.sbgOnMouseDown += this.item_sbgOnMouseDown;

                // Registered with the main form before it is inserted into the tree.
                Singleton.s_singleton.GetMainForm().AddANewCommand(command);

                // Inserted after the command of the last top-level item, or with thisCommand as
                // the reference when the diagram is empty.
                if (this.sbgItems.Count > 0)
                {
                    Singleton.s_singleton.GetSelectedScenarioTreeList()
                        .DropHere(this.thisCommand, command, this.sbgItems[this.sbgItems.Count - 1].m_command);
                }
                else
                {
                    Singleton.s_singleton.GetSelectedScenarioTreeList()
                        .DropHere(this.thisCommand, command, this.thisCommand);
                }

                // Added last, because the drop handlers read the new command back as the last
                // entry of sbgItems.
                this.addItem(this.sbgItems, graphitem);
            }
            else
            {
                SBGRegularItem graphitem = new SBGRegularItem(
                    command.GetDisplayName() + " - " + command.GetDescription(),
                    Singleton.s_singleton.GetMainForm().imageListSmall.Images[this.getStateImageIndex(command)],
                    command);

                graphitem.btnCommand.ButtonStyle = BorderStyles.Simple;

                graphitem.sbgOnMouseDown += this.item_sbgOnMouseDown;

                graphitem.sbgOnMouseHover += this.item_sbgOnMouseHover;
                graphitem.sbgOnMouseLeave += this.item_sbgOnMouseLeave;

                graphitem.sbgOnDragDrop += this.item_sbgOnDragDrop;
                graphitem.sbgOnChildClick += this.item_sbgOnChildClick;
                graphitem.sbgOnHelpClick += this.item_sbgOnHelpClick;
                graphitem.sbgOnChildDragDrop += this.item_sbgOnChildDragDrop;

                Singleton.s_singleton.GetMainForm().AddANewCommand(command);

                // A new component got its own tab; the step this diagram places is the one that
                // executes it, never the component itself.
                if (command is ExecuteBlockCommandContainer)
                {
                    command = ((ExecuteBlockCommandContainer)command).PostAction;
                    // The item must show the same command that is inserted below, so both are
                    // switched together.
                    graphitem.m_command = command;
                }

                if (this.sbgItems.Count > 0)
                {
                    Singleton.s_singleton.GetSelectedScenarioTreeList()
                        .DropHere(this.thisCommand, command, this.sbgItems[this.sbgItems.Count - 1].m_command);
                }
                else
                {
                    Singleton.s_singleton.GetSelectedScenarioTreeList()
                        .DropHere(this.thisCommand, command, this.thisCommand);
                }

                this.addItem(this.sbgItems, graphitem);
            }
        }

        // function getDefineBlock
        public BelmetoCommand getDefineBlock(string name)
        {
            // Searches every command of the selected scenario, without regard to case, for a block
            // with that name; returns the first match, or null when none matches.
            List<BelmetoCommand> allCommands = Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario().GetAllCommands();

            foreach (BelmetoCommand item in allCommands)
            {
                if ((item.CommandType.ToLower() == "block") &&
                    (item.GetAttributeMember("name").GetValue().ToLower()) == name.ToLower())
                {
                    return item;
                }
            }

            return null;
        }

        public bool isExecuteCommand(BelmetoCommand command)
        {
            // Execute steps are recognized only by their display name text.
            return command.GetDisplayName() == "Execute Component";
        }

        // function getXtraTabPage
        public XtraTabPage getXtraTabPage(string text)
        {
            // Returns the first page whose text matches exactly, or null.
            foreach (XtraTabPage page in this.xtraTabControl.TabPages)
            {
                if (page.Text == text)
                {
                    return page;
                }
            }

            return null;
        }

        // function deleteSelected
        public void deleteSelected()
        {
            // Removes the selected commands from their parents directly, without going through the
            // tree list, then rebuilds the diagram.
            foreach (SBGItem item in Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems)
            {
                item.m_command.RemoveFromParent();
            }

            this.reloadSBGItems(this.thisCommand);
        }

        private void updateTabPageName(TabPageChangingEventArgs e)
        {
            // Copies the scenario tab control's selected page text onto the page being left;
            // nothing happens when there is no previous page.
            if (e.PrevPage != null)
            {
                XtraTabPage prev = e.PrevPage;

                prev.Text = Singleton.s_singleton.GetScenarioTabControl().SelectedTabPage.Text;
            }
        }

        // function getExecuteBlock
        public BelmetoCommand getExecuteBlock(string name)
        {
            // Reverse of getDefineBlock: the first execute command whose block attribute names
            // this block, without regard to case, or null.
            List<BelmetoCommand> allCommands = Singleton.s_singleton.GetScenarioTabControl().GetSelectedScenario().GetAllCommands();

            foreach (BelmetoCommand item in allCommands)
            {
                if ((item.CommandType.ToLower() == "execute") &&
                    (item.GetAttributeMember("block").GetValue().ToLower()) == name.ToLower())
                {
                    return item;
                }
            }

            return null;
        }

        // using two points, get upper left and lower right points
        public void getPositionForSelectionRect(Point p1, Point p2)
        {
            // Normalizes two arbitrary corners into upper-left and lower-right.
            this.posUpperLeft.X = Math.Min(p1.X, p2.X);
            this.posUpperLeft.Y = Math.Min(p1.Y, p2.Y);
            this.posLowerRight.X = Math.Max(p1.X, p2.X);
            this.posLowerRight.Y = Math.Max(p1.Y, p2.Y);
        }

        #region Event

        /// <summary>
        /// Accepts only tree-list nodes and navigation bar item links, both as a copy; anything
        /// else is refused.
        /// </summary>
        private void xtraTabPage1_DragEnter(object sender, DragEventArgs e)
        {
            this.closeWindows();

            if (e.Data.GetDataPresent(typeof(TreeListNode)) || e.Data.GetDataPresent(typeof(NavBarItemLink)))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void xtraTabPage1_DragDrop(object sender, DragEventArgs e)
        {
            this.closeWindows();

            // A tree node adds a step and then either rebuilds or, for "Define Component",
            // switches to the new component tab.
            if (e.Data.GetDataPresent(typeof(TreeListNode)))
            {
                TreeListNode node = (TreeListNode)e.Data.GetData(typeof(TreeListNode));

                this.addCommandFromList(node);
                this.addDefineComponent(node);
            }
            else if (e.Data.GetDataPresent(typeof(NavBarItemLink)))
            {
                // Navigation bar links are handed to the main form; this diagram is not rebuilt
                // here.
                Singleton.s_singleton.GetMainForm().addComponentByItemLink((NavBarItemLink)e.Data.GetData(typeof(NavBarItemLink)));
            }
        }

        private void xtraTabPage1_MouseDown(object sender, MouseEventArgs e)
        {
            // Left button on empty space starts a rubber band; any other button opens the menu for
            // empty space.
            if (e.Button == MouseButtons.Left)
            {
                this.closeWindows();
                this.startSelection(e.Location);
            }
            else
            {
                this.closeWindows();
                this.calculateMenuOptions("scenarioTabControl");

                this.sbgRightClickItem = new SBGItem();

                // Placeholder target: it is not in vectsbgItems, so the Opening handler also picks
                // the empty-space options, and Paste works relative to the tree list's first
                // node's command.
                this.sbgRightClickItem.m_command =
                    this.treelist.GetDataRecordByNode(this.treelist.Nodes[0]) as BelmetoCommand;

                this.scenarioTreeListMenuStrip.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Extends the rubber band only while the left button is held.
        /// </summary>
        private void xtraTabPage1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.doSelection(e.Location);
            }
        }

        /// <summary>
        /// Called for any button; endSelection ignores it unless a selection is in progress.
        /// </summary>
        private void xtraTabPage1_MouseUp(object sender, MouseEventArgs e)
        {
            this.endSelection(e.Location);
        }

        /// <summary>
        /// function to draw selection rect
        /// </summary>
        private void xtraTabPage1_Paint(object sender, PaintEventArgs e)
        {
            // Drawn on every repaint of the page; the selection methods invalidate the page after
            // changing rect.
            using (Pen pen = new Pen(Color.Blue, 1))
            {
                e.Graphics.DrawRectangle(pen, this.rect);
            }
        }

        private void xtraTabPage1_SizeChanged(object sender, EventArgs e)
        {
            // Only a width change moves the columns, since the centre depends on width; height
            // changes skip the relayout.
            if (this.prevSize.Width != this.xtraTabControl.Width)
            {
                this.displayTabPageItem();
            }

            this.prevSize = this.xtraTabControl.Size;
        }

        // for SBGRegularItem and SBGIfElseItem click
        private void item_sbgOnMouseDown(object sender, EventArgs e)
        {
            this.closeWindows();

            // Items raise this with mouse event data in a plain EventArgs, hence the cast.
            MouseEventArgs mevent = (MouseEventArgs)e;

            if (mevent.Button == MouseButtons.Left)
            {
                // , left click
                this.clickItem = (SBGItem)sender;

                // Only Shift alone counts; Shift combined with another modifier falls through to
                // the plain click rule.
                if (ModifierKeys == Keys.Shift)
                {
                    this.setSelectedItemsByShift(this.clickItem);
                }
                else if (!Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems.Contains(this.clickItem))
                {
                    this.setSelectedItemsByClick(this.clickItem);

                    this.clickItem.Focus();
                }
            }
            else if (mevent.Button == MouseButtons.Right)
            {
                // , right click
                this.sbgRightClickItem = (SBGItem)sender;

                // Same rule for a right-click: a selected item keeps the selection, an unselected
                // one replaces it. The menu's Opening handler then sees an item in vectsbgItems
                // and enables the item options.
                if (!Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems.Contains(this.sbgRightClickItem))
                {
                    this.setSelectedItemsByClick(this.sbgRightClickItem);
                    this.sbgRightClickItem.Focus();
                }

                this.scenarioTreeListMenuStrip.Show(Cursor.Position);
            }
        }

        // for SBGRegularItem's child
        private void item_sbgOnChildClick(object sender, EventArgs e)
        {
            // Opens a popup with the children of the clicked command; an exception from reading
            // the children shows a message instead.
            this.sbgChildClickItem = (SBGRegularItem)sender;
            this.closeWindows();

            try
            {
                if (this.sbgChildClickItem.m_command.ToList().Count > 0)
                {
                    if (this.sbgChildClickItem.m_command.ToList().Count > 0)
                    {
                        this.displayFormSnapShot(this.sbgChildClickItem.m_command);
                    }
                }
            }
            catch
            {
                MessageBox.Show("This command does not have any child commands");
            }
        }

        /// <summary>
        /// hide GToolTip when m_command mouse leave
        /// </summary>
        private void item_sbgOnMouseLeave(object sender, EventArgs e)
        {
            // Hides the tooltip that the hover handler shows.
            this.toolTip1.Hide(((SBGRegularItem)sender));
        }

        /// <summary>
        /// Shows a tooltip 20 pixels below the cursor, in the item's coordinates: the block
        /// definition's description for execute steps, the command's own description otherwise. Any
        /// failure, such as no matching block, shows nothing.
        /// </summary>
        private void item_sbgOnMouseHover(object sender, EventArgs e)
        {
            try
            {
                SBGRegularItem sbgItem = (SBGRegularItem)sender;

                if (this.isExecuteCommand(sbgItem.m_command))
                {
                    BelmetoCommand command = null;
                    Point location = sbgItem.PointToClient(Cursor.Position);
                    location.Y += 20;

                    command = this.getDefineBlock(sbgItem.m_command.GetAttributeMemberIfExists("block").GetValue());

                    string STdes = command.GetAttributeMemberIfExists("description").GetValue();

                    this.toolTip1.Show(STdes, (SBGRegularItem)sender, location);
                }
                else
                {
                    Point location = sbgItem.PointToClient(Cursor.Position);
                    location.Y += 20;

                    string STdes = sbgItem.m_command.GetDescription();

                    this.toolTip1.Show(STdes, (SBGRegularItem)sender, location);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A drop on an item's child button inserts into that command as a child: the command is
        /// the container and its last child, or the command itself when it is empty, is the
        /// reference. For an execute step the container is its block definition, so the drop
        /// changes the component.
        /// </summary>
        private void item_sbgOnChildDragDrop(object sender, EventArgs e)
        {
            this.closeWindows();

            DragEventArgs candragevent = (DragEventArgs)e;

            SBGRegularItem item = (SBGRegularItem)sender;

            // The button shows the has-children image before the drop is processed.
            item.btnChild.Image = this.imageList1.Images["gdown.png"];

            if (!this.isExecuteCommand(item.m_command))
            {
                this.mTarget = item.m_command;

                if (item.m_command.ToList().Count > 0)
                {
                    this.mChanged = item.m_command.ToList().Last();
                }
                else
                {
                    this.mChanged = item.m_command;
                }
            }
            else
            {
                BelmetoCommand block_leaf = this.getDefineBlock(
                    item.m_command.GetAttributeMemberIfExists("block").GetValue());

                this.mTarget = block_leaf;

                if (block_leaf.ToList().Count > 0)
                {
                    this.mChanged = block_leaf.ToList().Last();
                }
                else
                {
                    this.mChanged = block_leaf;
                }
            }

            // addCommandFromList first appends the new command to this diagram's command; the tree
            // list's DropHere is then called again with the child container and reference.
            if (candragevent.Data.GetDataPresent(typeof(TreeListNode)))
            {
                this.addCommandFromList((TreeListNode)candragevent.Data.GetData(typeof(TreeListNode)));

                this.mFocused = this.sbgItems[this.sbgItems.Count - 1].m_command;

                Singleton.s_singleton.GetScenarioTabControl().GetScenarioTreeList()
                    .DropHere(this.mTarget, this.mFocused, this.mChanged);
            }
            else
            {
                if (candragevent.Data.GetDataPresent(typeof(SBGRegularItem))
                    || candragevent.Data.GetDataPresent(typeof(SBGIfElseItem)))
                {
                    // Dropping onto a selected item does nothing, since the selection would be
                    // dropped onto one of its own members.
                    if (Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems.Contains(item))
                    {
                        return;
                    }

                    this.moveItems(this.mTarget, this.mChanged);
                    this.reloadSBGItems(this.thisCommand);
                }
            }
        }

        /// <summary>
        /// Handles a drop onto an item's body. A regular item inserts beside it within its parent;
        /// an if item uses SBEManager.sbgDragLocation to insert beside the if or into its then or
        /// else branch. The diagram is rebuilt afterwards in every case except a drop onto a
        /// selected item.
        /// </summary>
        private void item_sbgOnDragDrop(object sender, EventArgs e)
        {
            DragEventArgs candragevent = (DragEventArgs)e;

            if (sender is SBGRegularItem)
            {
                SBGRegularItem item = (SBGRegularItem)sender;
                // Container is the dropped-on step's parent and the reference is the step itself.
                this.mTarget = item.m_command.GetParent();
                this.mChanged = item.m_command;

                if (candragevent.Data.GetDataPresent(typeof(TreeListNode)))
                {
                    this.addCommandFromList((TreeListNode)candragevent.Data.GetData(typeof(TreeListNode)));

                    this.mFocused = this.sbgItems[this.sbgItems.Count - 1].m_command;

                    Singleton
                        .s_singleton.GetScenarioTabControl().GetScenarioTreeList()
                        .DropHere(this.mTarget, this.mFocused, this.mChanged);
                }
                else
                {
                    if (candragevent.Data.GetDataPresent(typeof(SBGRegularItem))
                        || candragevent.Data.GetDataPresent(typeof(SBGIfElseItem)))
                    {
                        if (Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems.Contains(item))
                        {
                            return;
                        }

                        this.moveItems(this.mTarget, this.mChanged);
                    }
                }

                this.reloadSBGItems(this.thisCommand);
            }
            else if (sender is SBGIfElseItem)
            {
                SBGIfElseItem item = (SBGIfElseItem)sender;

                switch (SBEManager.sbgDragLocation)
                {
                    // "normal" treats the if like a regular step, placed beside it within the
                    // parent.
                    case "normal":
                        this.mTarget = item.m_command.GetParent();
                        this.mChanged = item.m_command;

                        break;

                    // "then" uses branch 0 as both container and reference; "else" below does the
                    // same with branch 1.
                    case "then":
                        this.mTarget = item.m_command[0];
                        this.mChanged = item.m_command[0];

                        break;

                    case "else":
                        this.mTarget = item.m_command[1];
                        this.mChanged = item.m_command[1];

                        break;
                }

                if (candragevent.Data.GetDataPresent(typeof(TreeListNode)))
                {
                    this.addCommandFromList((TreeListNode)candragevent.Data.GetData(typeof(TreeListNode)));

                    this.mFocused = this.sbgItems[this.sbgItems.Count - 1].m_command;

                    Singleton.s_singleton.GetScenarioTabControl().GetScenarioTreeList()
                        .DropHere(this.mTarget, this.mFocused, this.mChanged);
                }
                else if (candragevent.Data.GetDataPresent(typeof(SBGRegularItem))
                         || candragevent.Data.GetDataPresent(typeof(SBGIfElseItem)))
                {
                    if (Singleton.s_singleton.GetMainForm().sbgTabControl.sbgSelectedItems.Contains(item))
                    {
                        return;
                    }

                    this.moveItems(this.mTarget, this.mChanged);
                }

                this.reloadSBGItems(this.thisCommand);
            }
        }

        /// <summary>
        /// Opens an HTML help popup named after the item's m_type, which only execute steps whose
        /// block has an m_type receive.
        /// </summary>
        private void item_sbgOnHelpClick(object sender, EventArgs e)
        {
            if (sender is SBGRegularItem)
            {
                SBGRegularItem item = (SBGRegularItem)sender;

                // for now, it is html file for component
                HTMLToolTip htmltooltip = new HTMLToolTip();

                // , initial help htmltooltip file
                htmltooltip.LoadHTML(
                    @"\Resources\Actions\html\Components Html\website_" + item.m_type + ".html");

                // Help popup 5 pixels right of and 22 below the cursor, in screen coordinates.
                Point location = Cursor.Position;
                location.Y += 22;
                location.X += 5;
                htmltooltip.Location = location;
                htmltooltip.Show();
            }
        }

        #endregion Event

        #region Menu Event Handlers

        private void playSelectedStepsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.setAndPlaySelectedSteps();
        }

        private void addToComponentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void exportComponentToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void deleteComponentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.deleteSelected();
        }

        /// <summary>
        /// Bound to the "Play selected steps" menu item.
        /// </summary>
        private void playSelectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.setAndPlaySelectedSteps();
        }

        /// <summary>
        /// Bound to the "Play from position" menu item.
        /// </summary>
        private void toolStripMenuItemPlayToTheEnd_Click(object sender, EventArgs e)
        {
            this.playFromPosition();
        }

        /// <summary>
        /// The item labelled "Cut" calls cutItems with false.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.cutItems(false);
        }

        /// <summary>
        /// The item labelled "Delete" removes commands through deleteSelected rather than through
        /// the tree list.
        /// </summary>
        private void removeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.deleteSelected();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.pasteItems();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.copyItems();
        }

        private void moveLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.moveItemsLeft();
        }

        private void moveRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.moveItemsRight();
        }

        private void addToFavoritesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.addItemsToFavorite();
        }

        private void commentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.commentedItems();
        }

        private void uncommentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.uncommentedItems();
        }

        #endregion Menu Event Handlers

        private void addToComponentsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raised by Show, so it runs after the mouse-down handler has set sbgRightClickItem.
        /// </summary>
        private void scenarioTreeListMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The placeholder of a right-click on empty page space is no item of the diagram.
            this.calculateMenuOptions(this.vectsbgItems.Contains(this.sbgRightClickItem) ? "scenarioTabPage" : "scenarioTabControl");
        }

        /// <summary>
        /// function sub tab control listener
        /// </summary>
        private void subTabControl_onItemMoveLeft()
        {
            // when parent form lost focus, return!
             if (this != null)
             {
                 // Rebuilds only while this control is hosted in a form; otherwise the event is
                 // ignored.
                 if (this.ParentForm != null)
                 {
                     this.reloadSBGItems(this.thisCommand);
                 }
             }
        }
    }
}
