/*
 * Restarts the measurement whenever its superior types, covering radio bandwidth, center frequency
 * and segment number, drive a dependency pass. It holds no parameter of its own, only the
 * measurement passed to its constructor.
 */
using BriroDor.Application;
using Common.DR;
using System;
using System.Diagnostics.CodeAnalysis;
namespace BriroDor.Measurements
{
    /// <summary>
    /// ISDBT measurement restart
    /// </summary>
    public class ISDBTRestartDepInfo : DependencyInfo
    {
        #region Data
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "m_theMeas", Justification = "Only a reference, not responsible for disposal")]
        private IMeasurement m_theMeas;
        private static Type[] m_superiors = new Type[] { typeof(ISDBRadioBWDepInfo),
                                                         typeof(ISDBTCenterFreqDepInfo),
                                                         typeof(SegNumDepInfo) };
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theMeas">The Measurment</param>
        public ISDBTRestartDepInfo(IMeasurement theMeas)
            : base(m_superiors)
        {
            // Not checked for null here, so a null measurement would only fail when Adjust runs.
            m_theMeas = theMeas;
        }
        #endregion

        #region Public/Internal Methods/Events
        /// <summary>
        /// Make Automatic adjustments due to dependency checking
        /// </summary>
        public override void Adjust()
        {
            // Aborts and restarts unconditionally, without checking which superior changed or
            // whether any value actually differs.
            m_theMeas.AbortAndRestart();
        }
        #endregion
    }
}
