/*
 * Ties BS offset absolute limits together for CMMB by copying the selected offset's limit into two
 * adjacent elements of "AcpOffsetAbsoluteLimitArrayBS". The copy happens in FirstChange, and only
 * when the radio bandwidth is BW_8 and the device type's enum value is zero; A, E and F copy
 * nothing. The body matches the B and D absolute-limit couplings, which differ only in the limit
 * parameter handed to the base along with the superior node types.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class CMMBOffsetC_AbsLimArrayCoupleDepInfo : global::Common.DR.DataObjDepInfo
    {
        IEnumParameter m_cmmbRaidoBW;
        IEnumParameter m_cmmbDeviceType;
        IEnumParameter m_selectedOffset;
        IAmplitudeParameterArray m_offsetAbsLimArray;

        public CMMBOffsetC_AbsLimArrayCoupleDepInfo(
              IAmplitudeParameter OffsetC_AbsLimit,
              IDataDictionary data)
            : base(OffsetC_AbsLimit, data, m_superiors)
        {
            m_cmmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_cmmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            // This is read by name from the shared dictionary; its elements' Value properties are
            // what FirstChange reads and writes.
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetAbsLimArray = data.SafeGet<IAmplitudeParameterArray>("AcpOffsetAbsoluteLimitArrayBS");
        }

        public override void FirstChange()
        {
            if ((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8 && (CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == 0)
            {
                // The offset is taken from "AcpSelectedOffset" at call time, so the case that runs
                // depends on the current selection rather than on the C in the class name.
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
        /// The radio bandwidth and device type node types, passed to the base as the superiors of
        /// this coupling.
        /// </summary>
        static System.Type[] m_superiors = new System.Type[] { 
            typeof(CMMBAcprRadioBandwidthDepInfo), 
            typeof(CMMBAcprDeviceTypeDepInfo), 
         };
    }
}
