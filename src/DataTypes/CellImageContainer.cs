/*
 * Holds an image for a grid cell, with a flag that decides whether the cell text says a debug
 * image exists or stays empty.
 */
using DevExpress.XtraVerticalGrid;
using IOPath = System.IO.Path;
using System.IO;
namespace ScenarioBuilder.DataTypes
{
    public class CellImageContainer
    {
        public System.Drawing.Image Item { get; set; }
        public bool HasDebugData { get; set; }
        public override string ToString()
        {
            if (!HasDebugData)
            {
                return "";
            }
            return "Debug image available";
        }
    }
}
