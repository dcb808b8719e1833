/*
 * Keeps the carrier-relative limits of adjacent BS offsets equal for CMMB. When the radio
 * bandwidth is BW_8 and the device type's enum value is zero, FirstChange reads the selected
 * offset. It assigns that offset's element of "AcpOffsetCarrierRelativeLimitArrayBS" to two
 * neighbouring elements: forward for B, on both sides for C and backward for D. The constructor
 * passes the coupled parameter and the superior node types to the base and fetches the remaining
 * parameters by name.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class CMMBOffsetD_CarRelLimArrayCoupleDepInfo : global::Common.DR.DataObjDepInfo
    {
        IEnumParameter m_cmmbRaidoBW;
        IEnumParameter m_cmmbDeviceType;
        IEnumParameter m_selectedOffset;
        IRelativeAmplitudeParameterArray m_offsetCarRelLimArray;

        public CMMBOffsetD_CarRelLimArrayCoupleDepInfo(
                IRelativeAmplitudeParameter OffsetD_CarRelLimit,
                IDataDictionary data)
            : base(OffsetD_CarRelLimit, data, m_superiors)
        {
            m_cmmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_cmmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            // This uses the same array key as the B and C carrier-relative couplings.
            m_offsetCarRelLimArray = data.SafeGet<IRelativeAmplitudeParameterArray>("AcpOffsetCarrierRelativeLimitArrayBS");
        }

        public override void FirstChange()
        {
            if ((CMMBModeParamStateFactory.enumRadioBW)m_cmmbRaidoBW.Value == CMMBModeParamStateFactory.enumRadioBW.BW_8 && (CMMBModeParamStateFactory.enumDeviceType)m_cmmbDeviceType.Value == 0)
            {
                Offset cmmbSelectedOffset = (Offset)m_selectedOffset.Value;
                switch (cmmbSelectedOffset)
                {
                    // A, E, F and any Offset value without a case leave the array unchanged.
                    case Offset.A:
                    case Offset.E:
                    case Offset.F:
                        break;
                    case Offset.B:
                        m_offsetCarRelLimArray[(int)cmmbSelectedOffset + 1].Value = m_offsetCarRelLimArray[(int)cmmbSelectedOffset].Value;
                        m_offsetCarRelLimArray[(int)cmmbSelectedOffset + 2].Value = m_offsetCarRelLimArray[(int)cmmbSelectedOffset].Value;
                        break;
                    case Offset.C:
                        m_offsetCarRelLimArray[(int)cmmbSelectedOffset - 1].Value = m_offsetCarRelLimArray[(int)cmmbSelectedOffset].Value;
                        m_offsetCarRelLimArray[(int)cmmbSelectedOffset + 1].Value = m_offsetCarRelLimArray[(int)cmmbSelectedOffset].Value;
                        break;
                    case Offset.D:
                        // With D selected, [D-2] and [D-1] both take [D]'s value, so D-2..D end up
                        // equal.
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
        /// A static superior list, built before any instance exists and handed to the base
        /// constructor.
        /// </summary>
        static System.Type[] m_superiors = new System.Type[] { 
            typeof(CMMBAcprRadioBandwidthDepInfo), 
            typeof(CMMBAcprDeviceTypeDepInfo), 
         };
    }
}
