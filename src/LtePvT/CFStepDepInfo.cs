/*
 * Couples the center frequency step value with its auto/manual state through two nodes that list
 * each other as superiors. When the state is true (auto), adjusting the step node puts the step
 * back to its default. When the step node is the instigator, the state node switches to false
 * (manual), so a step set by hand is kept instead of being reset on the next pass.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using BriroDor.MeasUI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LtePvT
{
	public class CFStepDepInfo : DataObjDepInfo
	{
		#region Constructors

        public CFStepDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency Step"), data, m_superiors)
        {
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_CFStepAutoMan = data.SafeGet<IBooleanParameter>("Center Frequency Step State");
        }

        public override void Adjust()
        {
            base.Adjust();

            if (m_CFStepAutoMan.Value)
            {
                m_CFStep.Value = m_CFStep.DefaultValue;
            }
        }
		private static Type[] m_superiors = 
		{
			typeof(CFStepAutoManDepInfo)
		};

		private IBooleanParameter m_CFStepAutoMan;
		private IFrequencyParameter m_CFStep;
		#endregion
	}


	public class CFStepAutoManDepInfo : DataObjDepInfo
	{
		#region Constructors

        public CFStepAutoManDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Center Frequency Step State"), data, m_superiors)
        {
            m_CFStepAutoMan = data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
        }

        public override void Adjust()
        {
            base.Adjust();

            // Only a change that started from CFStepDepInfo forces manual; any other instigator,
            // or none, leaves the state as it is.
            if (_dependencyResolver.Instigator == null)
                return;

            string iName = _dependencyResolver.Instigator.Name;
            if (iName == typeof(CFStepDepInfo).Name)
            {
                this.m_CFStepAutoMan.Value = false;
            }
        }
		private static Type[] m_superiors = 
		{
			typeof(CFStepDepInfo)
		};

		private IBooleanParameter m_CFStepAutoMan;
		private IFrequencyParameter m_CFStep;
		#endregion
	}
}
