/*
 * Makes the center frequency step by the current center-frequency step value. CFStepDepInfo is its
 * superior, so after a step change Adjust gives the frequency a new StepProvider built from the
 * new step. PvTRestartDepInfo also lists this type as a superior.
 */
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class CenterFrequencyDepInfo : DataObjDepInfo
    {
        IFrequencyParameter m_CenterFrequency;
        IBooleanParameter m_CFStepAutoMan;
        IFrequencyParameter m_CFStep;
        private static System.Type[] m_superiors = new System.Type[] { typeof(CFStepDepInfo)};

        public CenterFrequencyDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency"), data,m_superiors)
        {
            m_CenterFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
           
            m_CFStepAutoMan = data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
               
        }

        public override void Adjust()
        {
            base.Adjust();
            // A new provider is built on each Adjust from the step value at that moment. For
            // example, a 1 MHz step makes each increment move the center frequency by 1 MHz until
            // the next Adjust.
            m_CenterFrequency.StepProvider = new ConstantStepProvider(m_CFStep.Value);
        }

      
    }
}
