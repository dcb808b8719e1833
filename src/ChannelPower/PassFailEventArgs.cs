using System;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Event args for pass/fail changes
    /// </summary>
    public class PassFailEventArgs : EventArgs
    {
        #region public data
        /// <summary>
        /// If true, the measurement has passed.
        /// </summary>
        public bool _pass;
        /// <summary>
        /// If true, the limit test is enabled.
        /// </summary>
        public bool _limitOnOff;
        #endregion

        #region public methods
        /// <summary>
        /// Constructor
        /// </summary>
        public PassFailEventArgs(bool pass, bool limitOnOff)
        {
            // When the limit test is off, the receiver should ignore _pass rather than show a
            // verdict.
            _pass = pass;
            _limitOnOff = limitOnOff;
        }
        #endregion
    }
}
