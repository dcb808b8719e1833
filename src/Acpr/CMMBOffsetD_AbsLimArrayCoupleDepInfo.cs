/*
 * Propagates the selected BS offset's absolute limit to its neighbours for CMMB. FirstChange
 * checks for a BW_8 radio bandwidth and a device type with enum value zero, then casts
 * "AcpSelectedOffset" to Offset. For B, C or D it copies that element of
 * "AcpOffsetAbsoluteLimitArrayBS" into two adjacent elements; for anything else it does nothing.
 * The constructor forwards the coupled limit parameter and the superior node types to the base,
 * then caches the dictionary parameters it reads.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class CMMBOffsetD_AbsLimArrayCoupleDepInfo : global::Common.DR.DataObjDepInfo
    {
        IEnumParameter m_cmmbRaidoBW;
        IEnumParameter m_cmmbDeviceType;
        IEnumParameter m_selectedOffset;
        IAmplitudeParameterArray m_offsetAbsLimArray;

        public CMMBOffsetD_AbsLimArrayCoupleDepInfo(
                IAmplitudeParameter OffsetD_AbsLimit,
                IDataDictionary data)
            : base(OffsetD_AbsLimit, data, m_superiors)
        {
            m_cmmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_cmmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetAbsLimArray = data.SafeGet<IAmplitudeParameterArray>("AcpOffsetAbsoluteLimitArrayBS");
        }

        public override void FirstChange()
        {
            if ((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8 && (CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == 0)
            {
                // The case chosen comes from this selection, not from the D in the class name.
                Offset cmmbSelectedOffset = (Offset)m_selectedOffset.Value;
                switch (cmmbSelectedOffset)
                {
                    case Offset.A:
                    case Offset.E:
                    case Offset.F:
                        break;
                    case Offset.B:
                        m_offsetAbsLimArray[(int)cmmbSelectedOffset + 1].Value = m_offsetAbsLimArray[(int)cmmbSelectedOffset].Value;
                        m_offsetAbsLimArray[(int)cmmbSelectedOffset + 2].Value = m_offsetAbsLimArray[(int)cmmbSelectedOffset].Value;
                        break;
                    case Offset.C:
                        m_offsetAbsLimArray[(int)cmmbSelectedOffset - 1].Value = m_offsetAbsLimArray[(int)cmmbSelectedOffset].Value;
                        m_offsetAbsLimArray[(int)cmmbSelectedOffset + 1].Value = m_offsetAbsLimArray[(int)cmmbSelectedOffset].Value;
                        break;
                    case Offset.D:
                        // D is the top of its span: [D-2] is written before [D-1], both from [D],
                        // which stays unchanged.
                        m_offsetAbsLimArray[(int)cmmbSelectedOffset - 2].Value = m_offsetAbsLimArray[(int)cmmbSelectedOffset].Value;
                        m_offsetAbsLimArray[(int)cmmbSelectedOffset - 1].Value = m_offsetAbsLimArray[(int)cmmbSelectedOffset].Value;
                        break;
                }
            }
        }

        public override void Adjust()
        {

        }

        /// <summary>
        /// The radio bandwidth and device type nodes are listed here as superiors of the coupled
        /// limit.
        /// </summary>
        static System.Type[] m_superiors = new System.Type[] { 
            typeof(CMMBAcprRadioBandwidthDepInfo), 
            typeof(CMMBAcprDeviceTypeDepInfo), 
         };
    }
}
