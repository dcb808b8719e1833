/*
 * Keeps the WLAN channel span wide enough to cover two separated 80 MHz segments. This applies
 * only when the radio standard is 802.11ac or REVmc ac and the two-80 MHz mask state is on. In
 * that case, both FirstChange and Adjust raise the first ChanSpan element to the segment spacing
 * plus 80e6, and never lower it. Adjust runs the base adjustment first, so this widening is
 * applied on top of whatever the base set.
 */
using System;

using BriroDor.InstInterfaces;
using static BriroDor.MAC.Sem;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class WlanAcquisitionSpanDepInfo : AcquisitionSpanDepInfo
    {
        /// <summary>
        /// Parameters read by both FirstChange and Adjust, each fetched once in the constructor.
        /// </summary>
        private IEnumParameter m_radioStd;
        private IFrequencyParameter m_chanSpan;
        private IFrequencyParameter m_cfSegment1;
        private IFrequencyParameter m_cfSegment2;
        private IBooleanParameter m_two80MHzMask;

        /// <summary> Constructor. </summary>
        public WlanAcquisitionSpanDepInfo(IDataDictionary data, IFrequencyParameter span, IFrequencyParameter centerFreq, string[] superiorNames, string name)
            : base(span, centerFreq, superiorNames, name)
        {
            m_radioStd = data.SafeGet("WLANRadioStd") as IEnumParameter;
            // Only the first element of the ChanSpan array is held, and only that element is
            // widened.
            m_chanSpan = ((IFrequencyParameterArray)data.SafeGet("ChanSpan"))[0];
            m_two80MHzMask = data.SafeGet("Two80MHzMaskState") as IBooleanParameter;
            m_cfSegment1 = data.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
            m_cfSegment2 = data.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
        }

        /// <summary> Implement base's virtual method FirstChange </summary>
        public override void FirstChange()
        {
            if (((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.IEEE80211AC) || ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.IEEE80211REVmcAC))
            {
                if (m_two80MHzMask.Value == true)
                {
                    // Example: segments at 5.21e9 and 5.53e9 are 320e6 apart, so any span at or
                    // below 400e6 becomes exactly 400e6, while a larger span is left alone.
                    if (m_chanSpan.Value <= (Math.Abs(m_cfSegment1.Value - m_cfSegment2.Value) + 80e6))
                    {
                        m_chanSpan.Value = Math.Abs(m_cfSegment1.Value - m_cfSegment2.Value) + 80e6;
                    }
                }
            }
        }

        /// <summary> Implement base's virtual method Adjust </summary>
        public override void Adjust()
        {
            // The base adjustment comes first so the minimum-span rule below has the last word on
            // the span.
            base.Adjust();

            if (((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.IEEE80211AC) || ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.IEEE80211REVmcAC))
            {
                if (m_two80MHzMask.Value == true)
                {
                    // Same check as FirstChange; Abs makes the result the same whichever segment
                    // is higher.
                    if (m_chanSpan.Value <= (Math.Abs(m_cfSegment1.Value - m_cfSegment2.Value) + 80e6))
                    {
                        m_chanSpan.Value = Math.Abs(m_cfSegment1.Value - m_cfSegment2.Value) + 80e6;
                    }
                }
            }
        }
    }
}
