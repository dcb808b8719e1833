using System;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Allows the host to compare 2 measurements and determine whether the settings in a measurement
    /// support an ITableFormView
    /// </summary>
    public interface ITableFormViewMeasurement
    {
        /// <summary>
        /// Enables the host to sync's with the measurement and prevent inconsistent results.
        /// </summary>
        object SyncRootForResultUpdate { get; }

        /// <summary>
        /// Enables notification from the measurement 
        /// </summary>
        event EventHandler ResultUpdated;
    }
}
