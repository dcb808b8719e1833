/*
 * Keeps neighbouring BS offset absolute limits equal for CMMB. FirstChange acts only when the
 * radio bandwidth is BW_8 and the device type's enum value is zero. It then reads the selected
 * offset and copies that element of "AcpOffsetAbsoluteLimitArrayBS" into two adjacent elements,
 * leaving the array alone for A, E and F. The constructor hands the coupled limit parameter and
 * the two superior node types to the base, then looks up the other parameters by name.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
namespace BriroDor.Measurements.Acpr
{
    public class CMMBOffsetB_AbsLimArrayCoupleDepInfo : global::Common.DR.DataObjDepInfo
    {
        IEnumParameter m_cmmbRaidoBW;
        IEnumParameter m_cmmbDeviceType;
        IEnumParameter m_selectedOffset;       
        IAmplitudeParameterArray m_offsetAbsLimArray;

        public CMMBOffsetB_AbsLimArrayCoupleDepInfo(
              IAmplitudeParameter OffsetB_AbsLimit,
              IDataDictionary data)
                : base(OffsetB_AbsLimit, data, m_superiors)
        {   
            m_cmmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_cmmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            // The elements written follow this selected offset, not the B in the class name.
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetAbsLimArray = data.SafeGet<IAmplitudeParameterArray>("AcpOffsetAbsoluteLimitArrayBS");
        }

        public override void FirstChange()
        {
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
                        // With B selected, element [B] is copied into [B+1] and then [B+2], so all
                        // three of B..B+2 end with the value [B] had.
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
        /// Static, so it is initialized before any instance exists and is ready when the
        /// constructor passes it to the base.
        /// </summary>
        static Type[] m_superiors = new Type[] { 
            typeof(CMMBAcprRadioBandwidthDepInfo), 
            typeof(CMMBAcprDeviceTypeDepInfo), 
         };
    }
}
