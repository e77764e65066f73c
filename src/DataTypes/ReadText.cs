/*
 * Models a text-reading command whose textarea child node holds a rectangle (xstart, ystart, xend,
 * yend) and an offset (dx, dy). The offset comes from the parent command. A FindBitmap parent
 * gives its anchored bitmap position, a WindowActionCommand parent gives its anchored window
 * position, and any other parent, or none, gives 0,0. fromXmlPrototype must run first to locate
 * the textarea node. The offset is refreshed each time grid data is built, and toggling useanchor
 * outside loading shifts the rectangle by it.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.Utils;
namespace ScenarioBuilder.DataTypes
{
    class ReadText : BelmetoCommand
    {
        private CommandMembersInChildNode m_textarea;
        public override void fromXmlNode(XmlElement xmlNode)
        {            
            base.fromXmlNode(xmlNode);                                

        }
        private void GetAnchoringCoords(out int x, out int y)
        {
            x = 0;
            y = 0;
            BelmetoCommand belmetoCommand = this.GetParent();
            if (belmetoCommand != null)
            {
                FindBitmap bitmapCommand = belmetoCommand as FindBitmap;
                if (bitmapCommand != null)
                {
                    // The parent adjusts the coordinates passed in, which start at 0,0.
                    bitmapCommand.GetAnchoredPositionOfBitmap(ref x, ref y);
                }
                else
                {
                    WindowActionCommand windowCommand = belmetoCommand as WindowActionCommand;
                    if (windowCommand != null)
                    {
                        windowCommand.GetAnchoredPositionOfWindow(ref x, ref y);
                    }
                }
            }

        }
        protected override void RecalculateCoords()
        {
            int ancX, ancY;
            RecalculateAnchor(out ancX, out ancY);
            //textarea is in the command, but has not been recorded yet
            if(String.IsNullOrEmpty(m_textarea.GetIfExists("xstart", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE).GetValue()))
            {
                return;
            }
            int xstart, ystart, xend, yend;
            m_textarea.Get("xstart").GetIntValue(out xstart);
            m_textarea.Get("ystart").GetIntValue(out ystart);
            m_textarea.Get("xend").GetIntValue(out xend);
            m_textarea.Get("yend").GetIntValue(out yend);
            
            // Anchoring on subtracts the offset, moving the rectangle from absolute values to
            // anchor-relative ones. Anchoring off adds it back. For example, with an offset of
            // (100, 50), xstart 130 becomes 30 when anchoring is turned on, and 30 becomes 130
            // again when it is turned off.
            if (IsAnchored)
            {
                ancX = -ancX;
                ancY = -ancY;
            }

            xstart += ancX;
            ystart += ancY;

            xend += ancX;
            yend += ancY;
            // Each coordinate is written with notify set, so it is handled as a normal member
            // edit.
            m_textarea.Get("xstart").SetValue(xstart.ToString(), true);
            m_textarea.Get("ystart").SetValue(ystart.ToString(), true);
            m_textarea.Get("xend").SetValue(xend.ToString(), true);
            m_textarea.Get("yend").SetValue(yend.ToString(), true);

        }
        protected void RecalculateAnchor(out int ancx, out int ancy)
        {

            GetAnchoringCoords(out ancx, out ancy);
            if (IsAnchored)
            {
                // Written with notify off, so storing the offset does not itself start change
                // handling. When anchoring is off, the offset is stored as 0 even though the
                // parent's position is still returned to the caller.
                m_textarea.GetIfExists("dx", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE).SetValue(ancx.ToString(), false);
                m_textarea.GetIfExists("dy", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE).SetValue(ancy.ToString(), false);
            }
            else
            {
                m_textarea.GetIfExists("dx", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE).SetValue("0", false);
                m_textarea.GetIfExists("dy", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE).SetValue("0", false);
            }

        }
        public override void fromXmlPrototype()
        {
            base.fromXmlPrototype();
            // The coordinate methods read this node, so they depend on this call having run.
            this.m_textarea = GetCommandMembersInChildNodeIfExists("textarea");
        }
        public override void NotifyPropertiesChanged(CommandMember property)
        {
            // Skipped while loading, so stored coordinates are not shifted again when useanchor is
            // read from a file.
            if (!BelmetoCommand.m_bIsLoading)
            {
                if (property.GetName() == "useanchor")
                {
                    RecalculateCoords();
                }
            }

            base.NotifyPropertiesChanged(property);
        }
        public override object BuildCustomDataForGrid()
        {
            int ancx, ancy;
            // Refreshes dx and dy from the current parent before the grid is built; the returned
            // values are not needed here.
            RecalculateAnchor(out ancx, out ancy);
            return base.BuildCustomDataForGrid();            
        }
    }
}
