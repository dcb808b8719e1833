using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
	/// <summary>
	/// EnforceAutoAttenDepInfo.
	/// It determines if we should allow auto Attenuation calculation.
	/// </summary>
	public class EnforceAutoAttenDepInfo : DataObjDepInfo
	{
		#region Constructors
		/// <summary>
		/// Restarts the measurement when "_EnforceAutoAtten" turns on, so auto attenuation begins
		/// from its starting point.
		/// </summary>
		public EnforceAutoAttenDepInfo(IDataDictionary data, MeasurementBase aMeasurement) 
            : base(data.SafeGet<IBooleanParameter>("_EnforceAutoAtten"), data)
		{
			m_EnforceAutoAtten = _externalObj as IBooleanParameter;
			m_theMeasurement = aMeasurement;
		}

		public override void FirstChange()
		{
			base.FirstChange();

			// allow auto attenuation calculation.
			// Since it is variable atten, we need to start from 0dB instead of
			// direct setting any value
			if (m_EnforceAutoAtten.Value)
			{
				m_theMeasurement.AbortAndRestart();
			}
		}
		#endregion

		#region Private Variables

		IBooleanParameter m_EnforceAutoAtten = null;
		readonly MeasurementBase m_theMeasurement;
		#endregion
	}
}
