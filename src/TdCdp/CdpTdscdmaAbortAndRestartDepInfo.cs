/*
 * Owns no parameter of its own: the constructor names nineteen dependency types as superiors, and
 * Adjust aborts and restarts the measurement. A change to any of those settings therefore starts
 * the measurement over with the new values.
 */
using Common.DR;
using System;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.TdCdp
{
	public class CdpTdscdmaAbortAndRestartDepInfo : DependencyInfo
	{
		IMeasurement _theMeas;
		/// <summary>
		/// To make another setting restart the measurement, add its dep-info type to this superior
		/// list; listing a type here is the only way it triggers a restart through this class.
		/// </summary>
		public CdpTdscdmaAbortAndRestartDepInfo(IMeasurement meas) : base(new Type[]{typeof(CdpTdscdmaResultIntervalDepInfo),
			typeof(CdpTdscdmaAnalysisSubframeDepInfo),
			typeof(CdpSpreadCodeLengthDepInfo),
			typeof(CdpCodeChannelDepInfo),
			typeof(TdscdmaCodeChannelDetDepInfo),
			typeof(GateSourceDepInfo),
			typeof(TdscdmaScrambleCodeDepInfo),
			typeof(TdscdmaUplinkPilotDepInfo),
			typeof(TdscdmaModSchemeDepInfo),
			typeof(TdscdmaHsdpa8pskDepInfo),
			typeof(TdscdmaAnalysisTimeSlotDepInfo),
			typeof(TriggerRestartDepInfo),
			typeof(TdscdmaPhaseShiftDetectionDepInfo),
			typeof(TdscdmaMultiCarrierFilterDepInfo),
			typeof(TdscdmaDemodCarrierNumberDepInfo),
			typeof(TdscdmaRadioDeviceDepInfo),
			typeof(TdscdmaDemodCarrierResultDepInfo),
			typeof(CdpTdscdmaMEqualizerModeDepInfo),
		    typeof(TdscdmaEDCHFRChannelDepInfo)})
		{
			this._theMeas = meas;
		}

		public override void Adjust()
		{
			this._theMeas.AbortAndRestart();
		}
	}
}
