/*
 * Raises MeasStepTime to MeasCalcTime when MeasCalcTimeDepInfo triggers it. The mirror class
 * MeasCalcTimeDepInfo instead lowers calc time.
 */
using System;
using BriroDor.InstInterfaces;
using SAType = BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    public class MeasStepTimeDepInfo : global::Common.DR.DataObjDepInfo
    {
        private ITimeParameter m_MeasStepTime;
        private ITimeParameter m_MeasCalcTime;

        public MeasStepTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("MeasStepTime"), data, m_superiors)
        {
            m_MeasStepTime = (ITimeParameter)this._externalObj;
            m_MeasCalcTime = data.SafeGet<ITimeParameter>("MeasCalcTime");
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            // Example: calc 5 ms and step 3 ms make step 5 ms. The step time is only ever raised
            // here, never lowered.
            if (m_MeasCalcTime.Value > m_MeasStepTime.Value)
                m_MeasStepTime.Value = m_MeasCalcTime.Value;

        }

        private static Type[] m_superiors = new Type[] { typeof(MeasCalcTimeDepInfo) };
    }
}
