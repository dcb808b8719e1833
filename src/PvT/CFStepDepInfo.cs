/*
 * Holds the center-frequency step at its default value while step auto is on. CFStepAutoManDepInfo
 * is its superior, so switching auto on leads to Adjust. Adjust then writes DefaultValue into
 * "Center Frequency Step", while with auto off the step the user entered is kept.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class CFStepDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_CFStepAutoMan;
        IFrequencyParameter m_CFStep;
        private static System.Type[] m_superiors = new System.Type[] { typeof(CFStepAutoManDepInfo) };
        public CFStepDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency Step"), data,m_superiors)
        {
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_CFStepAutoMan = data.SafeGet<IBooleanParameter>("Center Frequency Step State");
        }

        public override void Adjust()
        {
            base.Adjust();
            if(m_CFStepAutoMan.Value==true)
            {
                m_CFStep.Value = m_CFStep.DefaultValue;
            }
        }

    }
}
