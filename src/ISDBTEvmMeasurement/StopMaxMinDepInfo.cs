/*
 * Sets the allowed range and the value of the stop carrier number from the mode, the segment count
 * and the start carrier. What it does depends on which dependency started the resolution. A
 * start-carrier change only raises the minimum to the start value. Any other trigger, or none,
 * rebuilds the full range and moves the stop carrier to its maximum.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    using ISDBTModeParamState = ISDBTModeParamStateFactory;

    /// <summary>
    /// Sets up the current stop carrier number min/max so it's always valid relative to the start carrier number.
    /// </summary>
    public class StopMaxMinDepInfo : DataObjDepInfo
    {
        #region Fields
        private static Type[] m_superiors =
        {
            typeof(ISDBTRadioStdDepInfo),
            typeof(ModeDepInfo),
            typeof(StartNumDepInfo),
            typeof(SegNumDepInfo)
        };

        private IEnumParameter m_radioStd;
        private IEnumParameter m_mode;
        private IIntParameter m_stopNum;
        private IIntParameter m_startCurrent;
        private IIntParameter m_SegNum;
        #endregion

        #region Constructors

        public StopMaxMinDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("StopCarrNum"), data, m_superiors)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_mode =data.SafeGet<IEnumParameter>("Mode");
            m_stopNum = data.SafeGet<IIntParameter>("StopCarrNum");
            m_startCurrent = data.SafeGet<IIntParameter>("StartCarrNum");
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
            // Same mode-to-carrier mapping as the start carrier range; an unknown mode counts as
            // Mode3.
            switch((ISDBTModeParamState.enumMode)m_mode.Value)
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
            if (!m_radioStd.Value.Equals(ISDBTModeParamState.enumRadioStd.ISDBTmm))
            {
                // The top of the range equals Segment Num × carriers per segment once the −1 below
                // is applied.
                int ssMaxCarrierNum = m_SegNum.Value * num + 1;
                // The resolver's instigator is compared by name with the start carrier dependency
                // to learn which change set this off.
                if (_dependencyResolver.Instigator != null)
                {
                    if (_dependencyResolver.Instigator.Name == typeof(StartNumDepInfo).Name)
                    {
                        // If the start moved past the stop, the stop jumps to the current maximum
                        // before the minimum is raised. Its value is therefore not below the new
                        // minimum unless the start is above the maximum. For example, start 100
                        // and stop 50 give stop = maximum and minimum = 100, while start 100 and
                        // stop 200 keep 200. The return skips the range rebuild and the move to
                        // the maximum.
                        if (m_stopNum.Value < m_startCurrent.Value)
                        {
                            m_stopNum.Value = m_stopNum.MaxValue;
                        }
                        m_stopNum.MinValue = m_startCurrent.Value;
                        return;
                    }
                    else
                    {
                        // A negative maximum is raised before MinValue goes to 0. Otherwise
                        // MinValue goes to 0 first and the maximum follows, the same ordering idea
                        // as in the start carrier range.
                        if (m_stopNum.MaxValue < 0)
                        {
                            m_stopNum.MaxValue = ssMaxCarrierNum - 1;
                            m_stopNum.MinValue = 0;
                        }
                        else
                        {
                            m_stopNum.MinValue = 0;
                            m_stopNum.MaxValue = ssMaxCarrierNum - 1;
                        } 
                        
                    }
                    m_stopNum.Value = m_stopNum.MaxValue;
                }
                else
                {
                    if (m_stopNum.MaxValue < 0)
                    {
                        m_stopNum.MaxValue = ssMaxCarrierNum - 1;
                        m_stopNum.MinValue = 0;
                    } 
                    else
                    {
                        m_stopNum.MinValue = 0;
                        // Adding MinValue, just set to 0, gives the same top as the other branch.
                        m_stopNum.MaxValue = m_stopNum.MinValue + ssMaxCarrierNum - 1;
                    }
                    m_stopNum.Value = m_stopNum.MaxValue;
                }
            }
            else
            {
                // ISDBTmm mirrors the branch above, with the range written inline.
                if (_dependencyResolver.Instigator != null)
                {
                    if (_dependencyResolver.Instigator.Name == typeof(StartNumDepInfo).Name)
                    {
                        if (m_stopNum.Value < m_startCurrent.Value)
                        {
                            m_stopNum.Value = m_stopNum.MaxValue;
                        }
                        m_stopNum.MinValue = m_startCurrent.Value;
                        return;
                    }
                    else
                    {
                        m_stopNum.MinValue = 0;
                        m_stopNum.MaxValue = num * m_SegNum.Value + 1 - 1;
                    }
                    m_stopNum.Value = m_stopNum.MaxValue;
                }
                else
                {
                    // Without an instigator, only the maximum is rewritten. MinValue keeps
                    // whatever an earlier start-carrier change set, and the stop carrier moves to
                    // the maximum.
                    m_stopNum.MaxValue = num * m_SegNum.Value + 1 - 1;
                    m_stopNum.Value = m_stopNum.MaxValue;
                }
            }
        }
        #endregion
    }
}
