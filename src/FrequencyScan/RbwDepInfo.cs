/*
 * Supplies the frequency scan's resolution bandwidth dependency info with its list of superiors.
 * All adjustment logic lives in RbwBaseDepInfo, which receives the dictionary and this list.
 */
using System;

using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Dependency info for Resolution Bandwidth Data Object in FreqScan Measurement
    /// All interdependencies go here.
    /// </summary>
    public class RbwDepInfo : RbwBaseDepInfo
    {
        #region Private Fields

        /// <summary>
        /// A change in any of these eight types, including a preset through PresetEventDepInfo,
        /// reaches the base class. Adding or removing a type here changes what the RBW reacts to.
        /// </summary>
        private static Type[] m_superiors = { typeof(DetectorFreqDepInfo),
                                                typeof(RbwModeDepInfo),
                                                typeof(RbwXDepInfo),
                                                typeof(RbwFilterBWDepInfo),
                                                typeof(MeterDetectorDepInfo),
                                                typeof(MeterStateDepInfo),
                                                typeof(EmcStandardDepInfo),
                                                typeof(PresetEventDepInfo)
        };
        #endregion
        #region Constructors

        public RbwDepInfo(IDataDictionary info)
            : base(info, m_superiors)
        {
        }


        #endregion
    }
}
