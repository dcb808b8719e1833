/*
 * Clears the measurement's RF envelope min-hold trace each time the "RF Env MinHoldState"
 * parameter first changes, after the base class handles the change.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using System;
	using InstInterfaces;
	using global::Common.DR;
	using Keysight.SA.Data;

	public class FelxCapRFEnvMinHoldStateDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Empty, so this node has no superiors.
		/// </summary>
		private static Type[] sups = new Type[0];

		FlexibleCaptureMeasurement m_meas;

		public FelxCapRFEnvMinHoldStateDepInfo(FlexibleCaptureMeasurement meas, IDataDictionary data)
			: base(data["RF Env MinHoldState"], data, sups, null)
		{
			m_meas = meas;
		}

		public override void FirstChange()
		{
			base.FirstChange();
			m_meas.RFEnvelopeResultManager.ResetMinHoldTrace();
		}
	}
}
