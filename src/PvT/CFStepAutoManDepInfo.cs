/*
 * Switches the center-frequency step to manual when the step value itself is edited. It names
 * CFStepDepInfo as its superior, and CFStepDepInfo names this type in turn. As a result, a step
 * edit clears the auto flag, and turning auto on restores the default step.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
   public class CFStepAutoManDepInfo : DataObjDepInfo 
    {
        IBooleanParameter m_CFStepAutoMan;
        IFrequencyParameter m_CFStep;
        private static System.Type[] m_superiors = new System.Type[] { typeof(CFStepDepInfo) };
        public CFStepAutoManDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Center Frequency Step State"),data,m_superiors)
        {
            m_CFStepAutoMan = data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
        }

        public override void Adjust()
        {
            base.Adjust();

            // With no instigator there is nothing to compare, so the auto flag is left unchanged.
            if (_dependencyResolver.Instigator == null)
            {
                return; 
            }
                
            string instig = _dependencyResolver.Instigator.Name;

            // The match is on the simple type name, so only a change coming from CFStepDepInfo
            // turns auto off.
            if (instig == typeof(CFStepDepInfo).Name)
            {
                m_CFStepAutoMan.Value = false;
            }
        }
    }
}
