using System;

namespace BriroDor.Measurements.OccupiedBW
{
    /// <summary>
    /// Extends System.EventArgs class to define EventArgs for result updates
    /// </summary>
    public class ResultMetricsEventArgsOBW : EventArgs
    {
        /// <summary>
        /// The fields are public and mutable, so every listener receiving the same instance sees
        /// changes another listener makes; nothing here checks units or ranges.
        /// </summary>
        public double _occupiedBW;
        public double _totalPower;
        public double _transmitFrequencyError;
        public double _xDBBandwidth;
        public double _obwPercentPwr;
        public double _xDB;

        #region Constructor
        /// <param name="obw">obw value</param>
        /// <param name="totalPwr">total power</param>
        /// <param name="freqError">transmission frerquency error</param>
        /// <param name="xdbBw">xdb bandwidth</param>
        /// <param name="obwPrcnt">obw percent power</param>
        /// <param name="xdb">xdb value</param>
        public ResultMetricsEventArgsOBW(double obw, double totalPwr, double freqError, double xdbBw, double obwPrcnt, double xdb)
        {
            // The constructor stores the arguments in parameter order, so a caller swapping two
            // doubles compiles silently and reports the wrong metric.
            _occupiedBW = obw;
            _totalPower = totalPwr;
            _transmitFrequencyError = freqError;
            _xDBBandwidth = xdbBw;
            _obwPercentPwr = obwPrcnt;
            _xDB = xdb;
        }
        #endregion
    }
}
