/*
 * Runs the measurement's Y auto-scale adjustment when the "RF Env YAutoScaling" boolean changes to
 * true.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using System;
	using InstInterfaces;
	using global::Common.DR;
	using Keysight.SA.Data;

	internal class FlexCapRFEnvAutoScaleDepInfo : DataObjDepInfo
	{
		private static Type[] m_superiors = new Type[0];

		FlexibleCaptureMeasurement m_meas;
		public FlexCapRFEnvAutoScaleDepInfo(FlexibleCaptureMeasurement meas, IDataDictionary data)
			: base(GetExternalObject(data), data, m_superiors)
		{
			m_meas = meas;
		}

		/// <summary>
		/// Returns null if the entry is not a boolean parameter, which FirstChange checks for.
		/// </summary>
		private static IBooleanParameter GetExternalObject(IDataDictionary data)
		{
			return data["RF Env YAutoScaling"] as IBooleanParameter;
		}

		/// <summary>
		/// base.FirstChange is not called here, and turning auto-scaling off has no effect in this
		/// method.
		/// </summary>
		public override void FirstChange()
		{
			IBooleanParameter yAutoParameter = ExternalObject as IBooleanParameter;
			if(yAutoParameter != null && yAutoParameter.Value)
			{
				m_meas.AutoScaleAdjust();
			}
		}
	}
}
