/*
 * Ties the measurement center frequency to the midpoint of two carrier segments for 802.11ac and
 * REVmc ac; every other radio standard gets the base behavior unchanged. FirstChange derives the
 * center from the segments. Adjust goes the other way, moving both segments so their midpoint
 * follows the center while their spacing is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.InstInterfaces;
using static BriroDor.MAC.Sem;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.Sem
{
    public class WlanCenterFreqDepInfo : CenterFreqDepInfo
    {
        /// <summary>
        /// Segment and radio-standard parameters, fetched once in the constructor and read on every
        /// change.
        /// </summary>
        private IEnumParameter m_radioStd;
        private IFrequencyParameter m_cfSegment1;
        private IFrequencyParameter m_cfSegment2;

        /// <summary> Constructor. </summary>
        /// <param name="data">Data dictionary object to get depends from.</param>
        /// <param name="centerFrequency">Center Freqeuncy parameter.</param>
        /// <param name="superiors">List of superiors for this changestate.</param>
        public WlanCenterFreqDepInfo(IDataDictionary data, IFrequencyParameter centerFrequency, Type[] superiors)
            : base(data, centerFrequency, superiors)
        {
            m_cfSegment1 = data.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
            m_cfSegment2 = data.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
            m_radioStd = data.SafeGet("WLANRadioStd") as IEnumParameter;
            // Reports the base class's type name as this object's name, replacing whatever name
            // the base constructor set.
            _name = typeof(CenterFreqDepInfo).Name;
        }

        /// <summary> Implement base's virtual method FirstChange </summary>
        public override void FirstChange()
        {
            // For the two ac standards, the center starts at the segment midpoint, e.g. 5.21e9 and
            // 5.53e9 give 5.37e9.
            if (((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.IEEE80211AC) || ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.IEEE80211REVmcAC))
                m_centerFrequency.Value = (m_cfSegment1.Value + m_cfSegment2.Value) / 2.0;
            else
                base.FirstChange();

        }

        /// <summary> Implement base's virtual method Adjust </summary>
        public override void Adjust()
        {
            if (((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.IEEE80211AC) && ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.IEEE80211REVmcAC))
            {
                base.Adjust();
                return;
            }

            // The base adjustment runs first, so the segment shift below works from the center
            // value it produced.
            base.Adjust();
            // Without an instigator, the segments stay where they are.
            if (this._dependencyResolver.Instigator == null)
                return;

            var centerOfSegments = (m_cfSegment1.Value + m_cfSegment2.Value) / 2.0;
            if (m_centerFrequency.Value != centerOfSegments)
            {
                // Example: segments at 5.21e9 and 5.53e9 have a midpoint of 5.37e9; a center of
                // 5.40e9 gives an offset of 30e6, which moves them to 5.24e9 and 5.56e9.
                var offset = m_centerFrequency.Value - centerOfSegments;
                m_cfSegment1.Value = m_cfSegment1.Value + offset;
                m_cfSegment2.Value = m_cfSegment2.Value + offset;
            }

        }
    }
}
