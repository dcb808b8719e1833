/*
 * Enforces that the threshold line is on only while the peak threshold is on. Switching the
 * threshold off forces the line off through Adjust, and a first change that leaves the line on
 * forces the threshold on in FirstChange.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Dependency Info class to control constraint on Threshold state and line state
    /// All dependencies and constraints go here.
    /// </summary>
    public class PeakThreshLineStateDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_lineState;
        private IBooleanParameter m_threshState;

        public PeakThreshLineStateDepInfo(IDataDictionary info)
            : base(info["PeakThreshLineState"], info, new Type[] { typeof(PeakThresholdOnDepInfo) }, null)
        {
            m_lineState = _data.SafeGet<IBooleanParameter>("PeakThreshLineState");
            m_threshState = _data.SafeGet<IBooleanParameter>("PeakThresholdOn");
        }

        public override void Adjust()
        {
            // PeakThresholdOnDepInfo is the only superior. Turning the threshold on does not turn
            // the line back on.
            if (!m_threshState.Value)
            {
                m_lineState.Value = false;
            }
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // This looks up the same two parameters again rather than using the fields. A line
            // that is off needs no action.
            IBooleanParameter stateButton = _data.SafeGet<IBooleanParameter>("PeakThreshLineState");
            if (stateButton.Value)
            {
                IBooleanParameter threshStateButton = _data.SafeGet<IBooleanParameter>("PeakThresholdOn");
                if (!threshStateButton.Value)
                {
                    threshStateButton.Value = true;
                }
            }
        }
    }
}
