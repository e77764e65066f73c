using System;
using System.Drawing;

namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// The screen point picked in the Coords window.
    /// </summary>
    public class CoordinateHandlerArgs : EventArgs
    {
        public Point Point { get; private set; }

        public CoordinateHandlerArgs(Point point)
        {
            Point = point;
        }
    }
}
