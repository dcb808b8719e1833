/*
 * Applies the C absolute-limit coupling's logic to carrier-relative limits. In FirstChange, when
 * the radio bandwidth is BW_8 and the device type's enum value is zero, the selected offset's
 * element of "AcpOffsetCarrierRelativeLimitArrayBS" is assigned to its two neighbours. The
 * neighbours are chosen relative to the selected offset: B writes forward, D writes backward and C
 * writes on both sides. A, E and F, and any Offset value without a case, leave the array as it is.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.Acpr
{
    public class CMMBOffsetC_CarRelLimArrayCoupleDepInfo : global::Common.DR.DataObjDepInfo
    {
        IEnumParameter m_cmmbRaidoBW;
        IEnumParameter m_cmmbDeviceType;
        IEnumParameter m_selectedOffset;
        IRelativeAmplitudeParameterArray m_offsetCarRelLimArray;

        public CMMBOffsetC_CarRelLimArrayCoupleDepInfo(
              IRelativeAmplitudeParameter OffsetC_CarRelLimit,
              IDataDictionary data)
            : base(OffsetC_CarRelLimit, data, m_superiors)
        {
            m_cmmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_cmmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetCarRelLimArray = data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetCarrierRelativeLimitArrayBS");
        }

        public override void FirstChange()
        {
            // Both parameters are read on each call, so a later bandwidth or device type change is
            // seen on the next FirstChange.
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
                    case Offset.C:
                        // C is the middle of its span: [C] goes to [C-1] and [C+1].
                        m_offsetCarRelLimArray[(int)cmmbSelectedOffset - 1].Value = m_offsetCarRelLimArray[(int)cmmbSelectedOffset].Value;
                        m_offsetCarRelLimArray[(int)cmmbSelectedOffset + 1].Value = m_offsetCarRelLimArray[(int)cmmbSelectedOffset].Value;
                        break;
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
        /// Static, so it exists before the constructor's base call needs it.
        /// </summary>
        static Type[] m_superiors = new Type[] { 
            typeof(CMMBAcprRadioBandwidthDepInfo), 
            typeof(CMMBAcprDeviceTypeDepInfo), 
         };
    }
}
