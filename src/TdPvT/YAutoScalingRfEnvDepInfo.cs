using BriroDor.InstInterfaces;
using BriroDor.Measurements.TdPvT;
using Keysight.SA.Data;
using Common.DR;
using System;

namespace BriroDor.Measurements.TdPvT
{
	/// <summary>
	/// Turns off Y auto scaling of the RF envelope when its reference level or scale per division is changed.
	/// </summary>
	public class YAutoScalingRfEnvDepInfo : DataObjDepInfo
	{
		private readonly IBooleanParameter m_yAutoScaleRfEnv;

		/// <summary>
		/// The auto-scale flag is both the bound parameter and the field this class writes; the
		/// superiors list makes the envelope scale-per-division and reference-level infos drive
		/// this one.
		/// </summary>
		public YAutoScalingRfEnvDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnv"), data, m_superiors)
		{
			m_yAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnv");
		}
		public override void Adjust()
		{
			base.Adjust();

			// if instigator is not set, don't do anything
			if (_dependencyResolver.Instigator == null)
				return;

			// Get the name of the instigator
			var instigatorName = _dependencyResolver.Instigator.Name;

			//disable yautoscale if either y ref level or div is modified
			if (instigatorName == typeof(YScaleDivRfEnvDepInfo).Name || instigatorName == typeof(YScaleRefLevelRfEnvDepInfo).Name)
				m_yAutoScaleRfEnv.Value = false;
		}

		static private readonly Type[] m_superiors =
			{
				typeof(YScaleDivRfEnvDepInfo),
				typeof(YScaleRefLevelRfEnvDepInfo),
			};
	}
}
