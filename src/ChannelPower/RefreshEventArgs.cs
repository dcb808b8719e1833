using System;

namespace BriroDor.Measurements.ChannelPower
{
    using BriroDor.Graph.DrawEngine;

    /// <summary>
    /// Contains the information to be sent with a refresh event
    /// </summary>
    public class RefreshEventArgs : EventArgs
    {
        #region public data
        /// <summary>
        /// Type of refresh requested
        /// </summary>
        public RefreshType _refreshType;
        #endregion

        #region public methods
        /// <summary>
        /// Constructor, sets the refresh type
        /// </summary>
        public RefreshEventArgs(RefreshType type)
        {
            // Tells the receiver what kind of redraw to do.
            _refreshType = type;
        }
        #endregion
    }
}
