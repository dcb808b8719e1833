/*
 * When the radio bandwidth is BW_8 and the device type is Transmitter, FirstChange copies the fail
 * condition in the selected offset's slot of the shared array "AcpOffsetFailConditionArrayBS" into
 * two neighbouring slots, so the three slots end up equal. The parameters are looked up by name in
 * the data dictionary once, at construction. Adjust changes nothing.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Vsa;
using Common.DR;
using System;
using Keysight.SA.Data;
using static BriroDor.Measurements.DTMBModeParamStateFactory;
using enumRadioBW = BriroDor.Measurements.DTMBModeParamStateFactory.enumRadioBW;

namespace BriroDor.Measurements.Acpr
{
    public class DTMBOffsetB_LimFailConditionArrayCoupleDepInfo : DataObjDepInfo
    {
        #region Constructors

        /// <summary>
        /// Resolves by name the radio bandwidth, device type, selected offset and fail condition
        /// array, and keeps the references that every FirstChange call reads.
        /// </summary>
        public DTMBOffsetB_LimFailConditionArrayCoupleDepInfo(IEnumParameter OffsetB_FailCondition, IDataDictionary data)
         : base(OffsetB_FailCondition, data, m_superiors)
        {
            m_dtmbRaidoBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_dtmbDeviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_selectedOffset = data.SafeGet<IEnumParameter>("AcpSelectedOffset");
            m_offsetFailConditionArray = data.SafeGet<IEnumParameterArray>("AcpOffsetFailConditionArrayBS");
        }

        #endregion Constructors

        #region Properties

        #endregion Properties

        #region Methods

        /// <summary>
        /// The selected slot is only read as the source and is never overwritten, so the value the
        /// user set there is what the other two slots receive.
        /// </summary>
        override public void FirstChange()
        {
            // If either check fails, the method returns without touching any slot.
            if (((enumRadioBW)m_dtmbRaidoBW.Value) == enumRadioBW.BW_8 &&
                ((enumDeviceType)m_dtmbDeviceType.Value) == enumDeviceType.Transmitter)
            {
                Offset selectedOffset = (Offset)m_selectedOffset.Value;
                // Which slots are written depends on the selected offset. With k as the offset's
                // integer value, B writes slots k+1 and k+2, C writes k-1 and k+1, and D writes
                // k-2 and k-1.
                switch (selectedOffset)
                {
                    // A, E and F, and any value with no case, leave the array unchanged.
                    case Offset.A:
                    case Offset.E:
                    case Offset.F:
                        break;
                    case Offset.B:
                        m_offsetFailConditionArray[(int)selectedOffset + 1].Value = m_offsetFailConditionArray[(int)selectedOffset].Value;
                        m_offsetFailConditionArray[(int)selectedOffset + 2].Value = m_offsetFailConditionArray[(int)selectedOffset].Value;
                        break;
                    case Offset.C:
                        m_offsetFailConditionArray[(int)selectedOffset - 1].Value = m_offsetFailConditionArray[(int)selectedOffset].Value;
                        m_offsetFailConditionArray[(int)selectedOffset + 1].Value = m_offsetFailConditionArray[(int)selectedOffset].Value;
                        break;
                    case Offset.D:
                        m_offsetFailConditionArray[(int)selectedOffset - 2].Value = m_offsetFailConditionArray[(int)selectedOffset].Value;
                        m_offsetFailConditionArray[(int)selectedOffset - 1].Value = m_offsetFailConditionArray[(int)selectedOffset].Value;
                        break;

                }
            }
        }
  
        /// <summary>
        /// Makes no changes; all coupling for this parameter happens in FirstChange.
        /// </summary>
        override public void Adjust()
        {
        }

        #endregion Methods

        #region Data Members

        /// <summary>
        /// These references are set once in the constructor and are not reassigned afterwards.
        /// </summary>
        private IEnumParameter m_dtmbRaidoBW;
        private IEnumParameter m_dtmbDeviceType;
        private IEnumParameter m_selectedOffset;
        private IEnumParameterArray m_offsetFailConditionArray;

        #endregion

        //-----------------------------------------------------------------------------

        #region Local Support Methods

        #endregion

        //-----------------------------------------------------------------------------
        private static Type[] m_superiors =
        {
            typeof(DTMBAcprRadioBandwidthDepInfo),
            typeof(DTMBAcprDeviceTypeDepInfo)
        };

        //-----------------------------------------------------------------------------
    }
}
