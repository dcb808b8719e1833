/*
 * Wraps the "Center Frequency" parameter with CFStepDepInfo as its superior type. On each Adjust
 * it gives the center frequency a constant step equal to the current CF step value.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanPvT
{
    public class CenterFrequencyDepInfo : DataObjDepInfo
    {
        //CenterFrequency
        IFrequencyParameter m_CenterFrequency;

        //CF Stepsize
        IBooleanParameter m_CFStepAutoMan;
        IFrequencyParameter m_CFStep;

        public CenterFrequencyDepInfo(IDataDictionary data):base(data.SafeGet<IFrequencyParameter>("Center Frequency"), data, m_superiors)
        {
            // data object
            m_CenterFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
            
            //CF Stepsize
            m_CFStepAutoMan = data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
        }

        public override void Adjust()
        {
            // The step provider is rebuilt after the base adjustment on every call, so it follows
            // the step value current at that moment.
            base.Adjust();
            ((INumericParameter)m_CenterFrequency).StepProvider = new ConstantStepProvider(m_CFStep.Value);
        }

        static Type[] m_superiors = new Type[] { typeof(CFStepDepInfo) };

    }
}
