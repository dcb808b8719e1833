/*
 * Sets the allowed range of the start carrier number from the mode and the segment count, then
 * moves the start carrier to the bottom of that range. It runs as a dependent of the radio
 * standard, mode and segment number dependencies.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    using ISDBTModeParamState = ISDBTModeParamStateFactory;

    /// <summary>
    /// Sets up the current start carrier number min/max so it's always valid relative to mode and segment number.
    /// </summary>
    public class StartMaxMinDepInfo : DataObjDepInfo
    {
        #region Fields
        private static Type[] m_superiors =
        {
            typeof(ISDBTRadioStdDepInfo),
            typeof(ModeDepInfo),
            typeof(SegNumDepInfo)
        };

        private IEnumParameter m_radioStd;
        private IEnumParameter m_mode;
        private IIntParameter m_startNum;
        private IIntParameter m_SegNum;

        #endregion

        #region Constructors

        public StartMaxMinDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("StartCarrNum"), data, m_superiors)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_mode = data.SafeGet<IEnumParameter>("Mode");
            m_startNum = data.SafeGet<IIntParameter>("StartCarrNum");
            m_SegNum = data.SafeGet<IIntParameter>("Segment Num");
        }
        #endregion

        #region Public Overrides

        /// <summary>
        /// Adjust the value and state of the target (which is THIS object).
        /// </summary>
        public override void Adjust()
        {
            int num;
            // Carriers per segment come from the mode; an unrecognised mode is treated as Mode3.
            switch ((ISDBTModeParamState.enumMode)m_mode.Value)
            {
                case ISDBTModeParamState.enumMode.Mode3:
                default:
                    num = (int)ISDBTModeParamState.enumCarrierNum.mode3;
                    break;
                case ISDBTModeParamState.enumMode.Mode2:
                    num = (int)ISDBTModeParamState.enumCarrierNum.mode2;
                    break;
                case ISDBTModeParamState.enumMode.Mode1:
                    num = (int)ISDBTModeParamState.enumCarrierNum.mode1;
                    break;
            }
            // Both branches produce the same range, 0 to Segment Num × carriers per segment,
            // because the +1 and −1 cancel. For example, with Segment Num 13 and N carriers per
            // segment, the range becomes 0 to 13N.
            if (!m_radioStd.Value.Equals(ISDBTModeParamState.enumRadioStd.ISDBTmm))
            {
                int ssMaxCarrierNum = m_SegNum.Value * num + 1;
                // When the old minimum is above the new maximum, the minimum is lowered first;
                // otherwise the maximum moves first. Either way, MinValue never exceeds MaxValue
                // between the two assignments.
                if (m_startNum.MinValue > ssMaxCarrierNum - 1)
                {
                    m_startNum.MinValue = 0; // 赋值顺序很重要 先赋更小的 再赋大的
                    m_startNum.MaxValue = ssMaxCarrierNum - 1;
                }
                else
                {
                    m_startNum.MaxValue = ssMaxCarrierNum - 1;
                    m_startNum.MinValue = 0;
                }
                // Every adjustment resets the start carrier to 0, discarding the previous setting.
                m_startNum.Value = m_startNum.MinValue;
            }
            else
            {
                // Same ordering rule as above, with the expression written inline.
                if (m_startNum.MinValue > num * m_SegNum.Value + 1 - 1)
                {
                    m_startNum.MinValue = 0; // 赋值顺序很重要 先赋更小的 再赋大的
                    m_startNum.MaxValue = num * m_SegNum.Value + 1 - 1;
                }
                else
                {
                    m_startNum.MaxValue = num * m_SegNum.Value + 1 - 1;
                    m_startNum.MinValue = 0;
                }
                // The start carrier again resets to 0 on each call.
                m_startNum.Value = m_startNum.MinValue;
            }
        }
        #endregion
    }
}
