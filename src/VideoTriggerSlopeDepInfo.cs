using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    // ************************************************************************
    /// <summary>
    /// Dependency information object for Video Trigger Slope. This simply
    /// makes it a dependee for WidebandwidthDepInfo and TriggerDelayDepInfo.
    /// </summary>
    // ************************************************************************
    public class VideoTriggerSlopeDepInfo : DataObjDepInfo
    {
        // ********************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        // ********************************************************************
        public VideoTriggerSlopeDepInfo(IDataDictionary dict)
            : base(dict["Video Trigger Slope"], dict, m_sups)
        {
        }
        #region private
        /// <summary>
        /// No superiors; this object exists only so others can depend on it.
        /// </summary>
        private static Type[] m_sups = new Type[0];
        #endregion
    }
}
