using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    /// <summary>
    /// Keeps the center frequency step size in line with the "Center Frequency Step" value.
    /// </summary>
    public class CenterFrequencyDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IFrequencyParameter m_centerFrequency;
        private IFrequencyParameter m_cfStep;
        public CenterFrequencyDepInfo(IDataDictionary data) : 
            base((IParameter)data.SafeGet<IFrequencyParameter>("Center Frequency"), data, m_superiors)
        {
            m_centerFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_cfStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
        }

        /// <summary>
        /// The step provider is rebuilt on each adjust, so a later step value takes effect after
        /// the next adjust.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            m_centerFrequency.StepProvider = new ConstantStepProvider(m_cfStep.Value);
        }

        /// <summary>
        /// The step node is a superior, so a step change re-runs this as a center frequency change
        /// does.
        /// </summary>
        private static System.Type[] m_superiors = new System.Type[] { typeof(CFStepDepInfo) };
    }

    /// <summary>
    /// Dependency node for the center frequency step, a superior of the center frequency.
    /// </summary>
    public class CFStepDepInfo : global::Common.DR.DataObjDepInfo
    {
        public CFStepDepInfo(IDataDictionary data) :
            base((IParameter)data.SafeGet<IFrequencyParameter>("Center Frequency Step"), data)
        { }
    }
}
