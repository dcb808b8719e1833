using System;
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Dsp;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Parameters used when updating the measurement bar
    /// </summary>
    public class BarUpdateEventArgs : EventArgs
    {
        #region public data
        /// <summary>
        /// The channel power in dBmV
        /// </summary>
        public double _channelPower;
        #endregion
        #region public methods

        /// <summary>
        /// Constructor
        /// </summary>
        public BarUpdateEventArgs(double chpow)
        {
            // The value is passed through unchanged; the caller must supply it already in the unit
            // the bar shows.
            _channelPower = chpow;
        }

        #endregion
    }
}
