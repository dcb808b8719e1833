/*
 * Caps MeasCalcTime at MeasStepTime when MeasStepTimeDepInfo triggers it. MeasStepTimeDepInfo does
 * the reverse, so which value moves depends on which one changed.
 */
using System;
using BriroDor.InstInterfaces;
using SAType = BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    public class MeasCalcTimeDepInfo : global::Common.DR.DataObjDepInfo
    {
        private ITimeParameter m_MeasCalcTime;
        private ITimeParameter m_MeasStepTime;

        public MeasCalcTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("MeasCalcTime"), data, m_superiors)
        {
            m_MeasCalcTime = (ITimeParameter)this._externalObj;
            m_MeasStepTime = data.SafeGet<ITimeParameter>("MeasStepTime");
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            // Example: calc 5 ms and step 3 ms make calc 3 ms. Equal or smaller values are left
            // alone.
            if (m_MeasCalcTime.Value > m_MeasStepTime.Value)
                m_MeasCalcTime.Value = m_MeasStepTime.Value;
        }
        private static Type[] m_superiors = new Type[] { typeof(MeasStepTimeDepInfo) };
    }
}
