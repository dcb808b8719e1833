/*
 * Keeps the peak threshold's allowed range running from 200 dB below the reference level up to the
 * reference level, and updates it in Adjust after the reference level or offset dependency infos
 * change. It also turns the threshold and its line on the first time the threshold value is
 * changed.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Dependency Info class to control constraint on Trace Threshold
    /// All dependencies and constraints go here.
    /// </summary>
    public class PeakThresholdDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = { typeof(RefLevelDepInfo), 
                                                typeof(RefLevelOffsetDepInfo)
                                            };
        private IAmplitudeParameter m_pkThreshold;
        private IAmplitudeParameter m_refLevelUI;
        private IRelativeAmplitudeParameter m_refLevelOffset;
        private IBooleanParameter m_lineState;
        private IBooleanParameter m_threshState;

        /// <summary>
        /// Constructor.
        /// </summary>
        public PeakThresholdDepInfo(IDataDictionary info)
            : base(info["PeakThreshold"], info, m_superiors, null)
        {
            m_pkThreshold = (IAmplitudeParameter)_externalObj;
            m_refLevelUI = _data.SafeGet<IAmplitudeParameter>("ReferenceLevel");
            m_refLevelOffset = _data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_lineState = _data.SafeGet<IBooleanParameter>("PeakThreshLineState");
            m_threshState = _data.SafeGet<IBooleanParameter>("PeakThresholdOn");
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            base.FirstChange();
            m_lineState.Value = true;
            m_threshState.Value = true;
        }

        public override void Adjust()
        {
            double refLev = m_refLevelUI.Value;

            // Allow a "reasonable" range so that range is not too small
            double minMkrTrkPeakThreshold = refLev - 200;


            // The bounds are written in an order that keeps MinValue at or below MaxValue after
            // each write. Example: with a range of -200 to 0 and a reference level of -250, -250
            // is below -200, so the minimum drops to -450 before the maximum becomes -250. A later
            // reference level of 10 raises the maximum to 10 first, then the minimum to -190.
            if (refLev < m_pkThreshold.MinValue)
            {
                m_pkThreshold.MinValue = minMkrTrkPeakThreshold;
                m_pkThreshold.MaxValue = refLev;
            }
            else
            {
                // Reset value back into bounds.
                m_pkThreshold.MaxValue = refLev;
                m_pkThreshold.MinValue = minMkrTrkPeakThreshold;
            }
        }
    }
}
