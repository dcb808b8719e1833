using System;

namespace BriroDor.Measurements.OccupiedBW
{
    /// <summary>
    /// Extends System.EventArgs class to define EventArgs for Bar Updates
    /// </summary>
    public class BarUpdateEventArgsOBW : EventArgs
    {
        /// <summary>
        /// Center and width together give the bar's extent; for example, a center of 1000 and a
        /// width of 10 span 995 to 1005.
        /// </summary>
        public double _centerOfOBWRange;
        public double _occupiedBW;

        /// <param name="centerObw">center of obw</param>
        /// <param name="obw">occupied bw</param>
        public BarUpdateEventArgsOBW(double centerObw, double obw)
        {
            // Arguments are stored as given, without checks for negative width.
            _centerOfOBWRange = centerObw;
            _occupiedBW = obw;
        }
    }
}
