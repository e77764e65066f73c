/*
 * Keeps the four corner coordinates of a command's textarea child node in step with the anchor
 * position of its parent command. The anchor comes from a FindBitmap or WindowActionCommand parent
 * and otherwise stays (0, 0). RecalculateAnchor stores it as dx and dy, and RecalculateCoords
 * shifts xstart, ystart, xend and yend by it when the useanchor property changes. fromXmlPrototype
 * must run first, since it binds m_textarea, which every later step reads.
 */
using DevExpress.XtraVerticalGrid;

using ScenarioBuilder.Utils;

using System.Xml;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using ScenarioBuilder.Forms;
using ScenarioBuilder.DataTypes;




namespace ScenarioBuilder.DataTypes
{
    public class ImageIntoVariableCommand : BelmetoCommand
    {
        /// <summary>
        /// The textarea child node holding the coordinate members and dx and dy; it is bound in
        /// fromXmlPrototype.
        /// </summary>
        CommandMembersInChildNode m_textarea;
        


        public ImageIntoVariableCommand()
            : base()
        {
        }

        #region Initialization

        public override void fromXmlNode(XmlElement xmlNode)
        {
            base.fromXmlNode(xmlNode);
        }

        /// <summary>
        /// Yields (0, 0) when there is no parent or the parent is neither a FindBitmap nor a
        /// WindowActionCommand; otherwise the parent fills in its anchored position.
        /// </summary>
        private void GetAnchoringCoords(out int x, out int y)
        {
            x = 0; y = 0;
            BelmetoCommand currentParent = GetParent();

            if (currentParent != null)
            {
                FindBitmap objectparent = currentParent as FindBitmap;
                if (objectparent != null)
                {
                    objectparent.GetAnchoredPositionOfBitmap(ref x,ref y);
                    
                }
                else
                {
                    WindowActionCommand windowparent = currentParent as WindowActionCommand;
                    if(windowparent != null)
                    {
                        windowparent.GetAnchoredPositionOfWindow(ref x,ref y);
                    }

                }

                
            }
        }

        protected override void RecalculateCoords()
        {

            int ancx;
            int ancy;

            RecalculateAnchor(out ancx, out ancy);

            // With no xstart value there is nothing to shift, but dx and dy have already been
            // refreshed by the call above.
            if (string.IsNullOrEmpty(m_textarea.GetIfExists("xstart", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE).GetValue())) return;

            int xstart;
            m_textarea.Get("xstart").GetIntValue(out xstart);

            int ystart;
            m_textarea.Get("ystart").GetIntValue(out ystart);

            int xend;
            m_textarea.Get("xend").GetIntValue(out xend);

            int yend;
            m_textarea.Get("yend").GetIntValue(out yend);

            
            // When anchored, the anchor is subtracted, which turns absolute coordinates into ones
            // relative to the parent; otherwise it is added back. With an anchor of (100, 50), an
            // xstart of 130 becomes 30 on anchoring, and 30 returns to 130 on unanchoring.
            if (IsAnchored)
            {

                ancx = -ancx;
                ancy = -ancy;

            }    
        
            xstart += ancx;
            ystart += ancy;
            xend += ancx;
            yend += ancy;


            m_textarea.Get("xstart").SetValue(xstart.ToString(), true);
            m_textarea.Get("ystart").SetValue(ystart.ToString(), true);
            m_textarea.Get("xend").SetValue(xend.ToString(), true);
            m_textarea.Get("yend").SetValue(yend.ToString(), true);


        }

        protected void RecalculateAnchor(out int ancx, out int ancy)
        {

            //Recalculate the new dx and dy coords
            

            GetAnchoringCoords(out ancx, out ancy);  // Get the x and y from the parent   


            // dx and dy record the anchor offset only while anchored and are zeroed otherwise, but
            // the out values always carry the parent position for RecalculateCoords.
            if (IsAnchored)
            {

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

            m_textarea = GetCommandMembersInChildNodeIfExists("textarea");
            

        }

        #endregion


    
        public override void NotifyPropertiesChanged(CommandMember property)
        {  

            // Coordinates are shifted only outside loading, and before the base class handles the
            // change.
            if (!m_bIsLoading)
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

            int ancx;
            int ancy;

            // Refreshes dx and dy before the grid data is built; the returned offsets themselves
            // are not used.
            RecalculateAnchor(out ancx, out ancy);

            return base.BuildCustomDataForGrid();
        }

  
    }

}
