/*
 * Drives the next-range outline flag from the view mode and the measurement's range count: the
 * flag is on only in Overlap mode with more than one range. FirstChange and Adjust apply the same
 * rule. ScanContinuousDepInfo is the supporter type. A measurement that is not a
 * FreqScanMeasurement makes the constructor's cast throw.
 */
using System;

using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Types;

namespace BriroDor.Measurements.FrequencyScan
{
    public class ViewModeDepInfo : DataObjDepInfo
    {
        private static Type[] m_sups = { typeof(ScanContinuousDepInfo) };

        IBooleanParameter m_nextRangeOutlineState;
        IEnumParameter m_viewMode;
        FreqScanMeasurement m_meas;

        public ViewModeDepInfo(IDataDictionary data, IMeasurement meas)
        : base(data.SafeGet<IEnumParameter>(NameStrings.ViewMode), data, m_sups)
        {
            m_nextRangeOutlineState = data.SafeGet<IBooleanParameter>(NameStrings.NextRangeOutlineState);
            // This reads the same parameter the base receives, kept here typed for reading the
            // mode.
            m_viewMode = data.SafeGet<IEnumParameter>(NameStrings.ViewMode);
            m_meas = (FreqScanMeasurement)meas;
        }

        public override void FirstChange()
        {
            if ((ViewMode)m_viewMode.Value == ViewMode.Overlap)
            {
                // When RangeNum is null in Overlap mode, the flag keeps its current value.
                if (m_meas.ResultTraceHolder.RangeNum != null)
                {
                    // For example, a RangeNum of length 3 gives true and a length of 1 gives
                    // false.
                    if (m_meas.ResultTraceHolder.RangeNum.Length > 1)
                    {
                        m_nextRangeOutlineState.Value = true;

                    }
                    else
                    {
                        m_nextRangeOutlineState.Value = false;
                    }
                }
            }
            else
            {
                m_nextRangeOutlineState.Value = false;
            }

        }


        public override void Adjust()
        {


            // This is the same rule as in FirstChange, so a later change of mode or range count is
            // reflected as well.
            if ((ViewMode)m_viewMode.Value == ViewMode.Overlap)
            {
                if (m_meas.ResultTraceHolder.RangeNum != null)
                {
                    if (m_meas.ResultTraceHolder.RangeNum.Length > 1)
                    {
                        m_nextRangeOutlineState.Value = true;

                    }
                    else
                    {
                        m_nextRangeOutlineState.Value = false;
                    }
                }
            }
            else
            {
                m_nextRangeOutlineState.Value = false;
            }
        }
    }

}
