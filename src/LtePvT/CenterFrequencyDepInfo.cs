using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using BriroDor.MeasUI;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
	/// <summary>
	/// Depends on CFStepDepInfo, so the step size is settled before the knob step provider is
	/// rebuilt.
	/// </summary>
	public class CenterFrequencyDepInfo : DataObjDepInfo
	{
		#region Constructors

        public CenterFrequencyDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency"), data, m_superiors)
        {
            m_CenterFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_CFStepAutoMan = data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
        }

		public override void Adjust()
		{
			base.Adjust();
            // hey, we don't want the CF knob to change if it gets set between
            // auto and manual, and we'd like it to jump in the right way in manual mode.
			m_CenterFrequency.StepProvider = new ConstantStepProvider(m_CFStep.Value);
		}
		private static Type[] m_superiors = 
		{
			typeof(CFStepDepInfo)
		};

		private IFrequencyParameter m_CenterFrequency;
		private IBooleanParameter m_CFStepAutoMan;
		private IFrequencyParameter m_CFStep;
		#endregion
	}
}
