using System;
using BriroDor.Measurements.ChannelPower;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Dsp;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Event args for Channel Power measurement result metrics changes
    /// </summary>
    public class ResultMetricsEventArgsCHP : EventArgs
    {
        #region public data
        /// <summary>
        /// Current channel power in dBm
        /// </summary>
        public double _channelPower;
        /// <summary>
        /// Current power spectral density in dBm/Hz
        /// </summary>
        public double _powerSpectralDensity;
        /// <summary>
        /// Integrated Bandwidth
        /// </summary>
        public double _integBW;
        #endregion

        #region public methods
        /// <summary>
        /// Constructor, sets the channel power, density and bandwidth
        /// </summary>
        public ResultMetricsEventArgsCHP(double chpow, double psd, double ibw)
        {
            // Power is in dBm and density in dBm/Hz. The integration bandwidth is stored as given,
            // with no check that it is positive.
            _channelPower = chpow;
            _powerSpectralDensity = psd;
            _integBW = ibw;
        }
        #endregion
    }
}
