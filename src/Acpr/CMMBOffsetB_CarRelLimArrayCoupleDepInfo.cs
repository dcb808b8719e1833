/*
 * Copies the selected BS offset's carrier-relative limit onto its neighbours for CMMB. When "Radio
 * BW" is BW_8 and the device type's enum value is zero, FirstChange casts "AcpSelectedOffset" to
 * Offset. For B, C or D it assigns that element of "AcpOffsetCarrierRelativeLimitArrayBS" to two
 * adjacent elements; other offsets and other settings change nothing. The base class is given the
 * coupled limit parameter, with the radio bandwidth and device type node types as superiors.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
namespace BriroDor.Measurements.Acpr
{
    public class CMMBOffsetB_CarRelLimArrayCoupleDepInfo : global::Common.DR.DataObjDepInfo
    {
        IEnumParameter m_cmmbRaidoBW;
        IEnumParameter m_cmmbDeviceType;
        IEnumParameter m_selectedOffset;
        IRelativeAmplitudeParameterArray m_offsetCarRelLimArray;

        public CMMBOffsetB_CarRelLimArrayCoupleDepInfo(
              IRelativeAmplitudeParameter OffsetB_CarRelLimit,
              IDataDictionary data)
                : base(OffsetB_CarRelLimit, data, m_superiors)
        {   
            m_cmmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_cmmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetCarRelLimArray = data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetCarrierRelativeLimitArrayBS");
        }

       public override void FirstChange()
        {
            // Any other bandwidth, or a nonzero device type value, skips the copy entirely.
            if ((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8 && (CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == 0)
            {
                Offset cmmbSelectedOffset = (Offset)m_selectedOffset.Value;
                switch (cmmbSelectedOffset)
                {
                    case Offset.A:
                    case Offset.E:
                    case Offset.F:
                        break;
                    case Offset.B:
                        m_offsetCarRelLimArray[(int)cmmbSelectedOffset + 1].Value = m_offsetCarRelLimArray[(int)cmmbSelectedOffset].Value;
                        m_offsetCarRelLimArray[(int)cmmbSelectedOffset + 2].Value = m_offsetCarRelLimArray[(int)cmmbSelectedOffset].Value;
                        break;
                    // With C selected, [C] is copied to [C-1] and [C+1], so the span C-1..C+1 is
                    // filled from its middle element.
                    case Offset.C:
                        m_offsetCarRelLimArray[(int)cmmbSelectedOffset - 1].Value = m_offsetCarRelLimArray[(int)cmmbSelectedOffset].Value;
                        m_offsetCarRelLimArray[(int)cmmbSelectedOffset + 1].Value = m_offsetCarRelLimArray[(int)cmmbSelectedOffset].Value;
                        break;
                    // D fills backwards: [D-2] and [D-1] take the value of [D].
                    case Offset.D:
                        m_offsetCarRelLimArray[(int)cmmbSelectedOffset - 2].Value = m_offsetCarRelLimArray[(int)cmmbSelectedOffset].Value;
                        m_offsetCarRelLimArray[(int)cmmbSelectedOffset - 1].Value = m_offsetCarRelLimArray[(int)cmmbSelectedOffset].Value;
                        break;
                }                   
            }
        }

        public override void Adjust()
        {
  
        }

        /// <summary>
        /// These are the same superior node types used by each CMMB offset coupling in this folder.
        /// </summary>
        static Type[] m_superiors = new Type[] { 
            typeof(CMMBAcprRadioBandwidthDepInfo), 
            typeof(CMMBAcprDeviceTypeDepInfo), 
         };
    }
}
