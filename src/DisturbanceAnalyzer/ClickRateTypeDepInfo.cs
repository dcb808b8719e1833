/*
 * When the click-rate LQ type changes, sets the boolean LQ state to match, the reverse of
 * ClickRateStateDepInfo. Choosing Measure also loads the measured click count into the ClickRateLq
 * value.
 */
using System;

using Keysight.SA.Data;
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class ClickRateTypeDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_clickRateLqState;
        private DanMeasurement m_theMeas;
        private IDoubleParameter m_clickRateForLq;

        public ClickRateTypeDepInfo(IDataDictionary data, IMeasurement meas)
            : base(data.SafeGet<IEnumParameter>(NameStrings.ClickRateLqType), data)
        {
            m_theMeas = meas as DanMeasurement;
            m_clickRateLqState = _data[NameStrings.ClickRateLqState] as IBooleanParameter;
            m_clickRateForLq = _data[NameStrings.ClickRateLq] as IDoubleParameter;
        }

        public override void OnChanged(object sender, System.EventArgs e)
        {
            base.OnChanged(sender, e);
            // Any type other than Measure, User included, turns the state off.
            if (((IEnumParameter)_externalObj).Value.Equals(ClickRateLqType.Measure))
            {
                m_clickRateLqState.Value = true;
                // The count is copied from the measurement's click analysis at the moment Measure
                // is chosen, and nothing in this class copies later counts.
                m_clickRateForLq.Value = m_theMeas.DanClickAnalysis.AnalysisClickCounted;
            }
            else
            {
                m_clickRateLqState.Value = false;
            }
        }
    }
}
