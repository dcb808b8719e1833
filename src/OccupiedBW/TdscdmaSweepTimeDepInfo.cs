/*
 * Sweep-time rule for a TD-SCDMA occupied bandwidth measurement. The base sweep-time calculation
 * runs first. When sweep time is auto, the result is then replaced or scaled according to the gate
 * state and the selected analysis time slot.
 */
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Common;
using BriroDor.Physics;
using BriroDor.Instrument.Shared;
using BriroDor.MacUtilities;
using Agilent.SAPhysics;
using BriroDor.Types;
using BriroDor.GPSA;
using Common.DR;
using BriroDor.Dsp;
using Keysight.SA.Hooks;
using MeasurementConstants = BriroDor.Types.MeasurementConstants;
using RadioDeviceTypes = BriroDor.Types.RadioDeviceTypes;

namespace BriroDor.Measurements.OccupiedBW
{
	public class TdscdmaSweepTimeDepInfo : SweepTimeDepInfo
	{
		private IEnumParameter m_analysisTimeslot = null;

		public TdscdmaSweepTimeDepInfo(MeasurementBase theMeas, ITimeParameter sweepTime, IBooleanParameter sweepTimeAuto,
			IFrequencyParameter centerFreq, IFrequencyParameter span, IFrequencyParameter rbw, IEnumParameter rbwType, 
			IFrequencyParameter vbw, IIntParameter sweepPoints, IEnumParameter detector, IBooleanParameter gateState, 
			IEnumParameter analysisTimeSlot, 	SwpTimeAutoRule swpTimeAutoRuleValue, string[] superiorNames, string name)
			: base(theMeas, sweepTime, sweepTimeAuto, centerFreq, span, rbw, rbwType, vbw, sweepPoints, detector, swpTimeAutoRuleValue, superiorNames, name)
		{
			// The base constructor takes no gate parameter, so the inherited m_gateState is set
			// here for Adjust to read.
			m_gateState = gateState;
			m_analysisTimeslot = analysisTimeSlot;
		}

		public override void Adjust()
		{
			base.Adjust();
			// With the gate off and auto on, sweep time is 5 ms per sweep point; for example, 1001
			// points give 5.005 s. With auto off, the value from base.Adjust stands.
			if (!m_gateState.Value)	// when gate off 
			{
				if (SweepTimeAuto.Value)
					SweepTime.Value = SweepPoints.Value * 5.0e-03;
			}
			else	// when gate on
			{
				// With the gate on, the value base.Adjust just set is scaled by time slot: DwPTS
				// ×10, UpPTS ×15, any other slot ×20. A base result of 0.1 s with UpPTS becomes
				// 1.5 s.
				if (SweepTimeAuto.Value)
				{
					if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisTimeslot.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS)
						SweepTime.Value = SweepTime.Value * 10.0; 
					else if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisTimeslot.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS)
						SweepTime.Value = SweepTime.Value * 15.0;
					else
						SweepTime.Value = SweepTime.Value * 20.0;
				}
			}
		}
	}
}
