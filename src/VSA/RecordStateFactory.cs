/*
 * Builds the recording and playback parameters for one measurement. The constructor creates each
 * parameter with a key from NameStringRecord, a default value and a save/recall scope, then
 * registers SCPI commands under a node built from the measurement's SCPI name. The static
 * SharingCollection maps a subset of the same keys to SCPI suffixes under a fixed node, without
 * needing an instance. SetupScpiCommand reads the fields, so it runs as the last step of the
 * constructor, after every field is assigned.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;

using Keysight.SA.Data;
using Keysight.SA.Application;
using Keysight.Ccl.Api.UI;

using BriroDor.Measurements;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.VSA
{
	#region State Factory

	[DesignerCategory("")]
	public class RecordStateFactory : VsaStateFactoryBase
	{
		#region Fields

		private IBooleanParameter _PlayLoop;
		private IBooleanParameter _PlaybackOn;
		private IIntParameter _RecTrigChannel;
		/// <summary>
		/// The plain delay and holdoff parameters are registered as SCPI commands. The Mxa variants
		/// carry the step and RPG providers and default values but get no command.
		/// </summary>
		private ITimeParameter _RecTrigDelay;
		private ITimeParameter _RecTrigDelayMxa;
		private IBooleanParameter _RecTrigDelayEnable;
		private ITimeParameter _RecTrigHoldoff;
		private ITimeParameter _RecTrigHoldoffMxa;
		private IBooleanParameter _RecTrigHoldoffEnable;
		private IEnumParameter _RecTrigHoldoffType;
		private IAmplitudeParameter _RecTrigLevel;
		private IAmplitudeParameter _RecTrigMagLevel;
		private IEnumParameter _RecTrigSlope;
		private IEnumParameter _RecTrigType;
		private IStringParameter _RecordFile;
		private IBooleanParameter _RecordMaxSize;
		private IBooleanParameter _RecordSettle;
		private IDoubleParameter _RecordSize;
		private IStringParameter _RecordSizeUnit;
		#endregion		// Fields


		#region Constructor

		/// <summary>
		/// The same inputImpedance object is attached to both trigger-level amplitude parameters.
		/// The name "RecordStateFactory" is passed to the base constructor.
		/// </summary>
		public RecordStateFactory (BriroDor.Application.MeasurementBase meas, IImpedanceParameter inputImpedance)
				: base(meas,"RecordStateFactory")
		{
			// Resources are looked up by this type, but only the RecTrigDelayMxa display name is
			// read from them; the other display names are literals.
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager (this.GetType ());
			
			// Playbackon setup
			_PlayLoop = new BooleanParameter ();
			_PlayLoop.Key = NameStringRecord.PlayLoop;
			_PlayLoop.DefaultValue = true;
			// Most parameters follow this pattern: set the default first, then copy it into Value,
			// so the starting value equals the default.
			_PlayLoop.Value = _PlayLoop.DefaultValue;
			_PlayLoop.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			_PlaybackOn = new BooleanParameter ();
			_PlaybackOn.Key = NameStringRecord.PlaybackOn;
			_PlaybackOn.DefaultValue = false;
			_PlaybackOn.Value = _PlaybackOn.DefaultValue;
			_PlaybackOn.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			// Trig setup
			_RecTrigChannel = new IntParameter ();
			_RecTrigChannel.Key = NameStringRecord.RecTrigChannel;
			// The allowed range is the signed 16-bit range, and the default channel is 1.
			_RecTrigChannel.MinValue = -32768;
			_RecTrigChannel.MaxValue = 32767;
			_RecTrigChannel.DefaultValue = 1;
			_RecTrigChannel.Value = _RecTrigChannel.DefaultValue;
			_RecTrigChannel.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			// Only the key, accuracy and save/recall scope are set here. No default or starting
			// value is assigned, unlike the Mxa variant below.
			_RecTrigDelay = new TimeParameter ();
			_RecTrigDelay.Key = NameStringRecord.RecTrigDelay;
			_RecTrigDelay.Accuracy = AccuracyFactory.Relative (10);
			_RecTrigDelay.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			// MXA trigger settings
			_RecTrigDelayMxa = new TimeParameter ();
			_RecTrigDelayMxa.Key = NameStringRecord.RecTrigDelayMxa;
			_RecTrigDelayMxa.DisplayName = rm.GetString ("RecTrigDelayMxa_DisplayName");
			_RecTrigDelayMxa.DefaultValue = 0.0;
			_RecTrigDelayMxa.Value = _RecTrigDelayMxa.DefaultValue;
			_RecTrigDelayMxa.StepProvider = new TrigTimeStepProvider ();
			_RecTrigDelayMxa.RpgProvider = new TrigTimeRpgProvider ();
			// The time parameters use 48 RPG ticks per revolution, while the two trigger levels
			// below use 120.
			_RecTrigDelayMxa.RpgTicksPerRevolution = 48;
			_RecTrigDelayMxa.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			_RecTrigDelayMxa.Accuracy = AccuracyFactory.Relative (10);
			_RecTrigDelayEnable = new BooleanParameter ();
			_RecTrigDelayEnable.Key = NameStringRecord.RecTrigDelayEnable;
			_RecTrigDelayEnable.DefaultValue = false;
			_RecTrigDelayEnable.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			_RecTrigHoldoff = new TimeParameter ();
			_RecTrigHoldoff.Key = NameStringRecord.RecTrigHoldoff;
			_RecTrigHoldoff.Accuracy = AccuracyFactory.Relative (10);
			_RecTrigHoldoff.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			_RecTrigHoldoffMxa = new TimeParameter ();
			_RecTrigHoldoffMxa.Key = NameStringRecord.RecTrigHoldoffMxa;
			// This display name is a literal string, not a resource lookup like the delay's.
			_RecTrigHoldoffMxa.DisplayName = "Rec Trig Holdoff";
			_RecTrigHoldoffMxa.DefaultValue = 0.0;
			_RecTrigHoldoffMxa.Value = _RecTrigHoldoffMxa.DefaultValue;
			_RecTrigHoldoffMxa.StepProvider = new TrigTimeStepProvider ();
			_RecTrigHoldoffMxa.RpgProvider = new TrigTimeRpgProvider ();
			_RecTrigHoldoffMxa.RpgTicksPerRevolution = 48;
			_RecTrigHoldoffMxa.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			_RecTrigHoldoffMxa.Accuracy = AccuracyFactory.Relative (10);
			_RecTrigHoldoffEnable = new BooleanParameter ();
			_RecTrigHoldoffEnable.Key = NameStringRecord.RecTrigHoldoffEnable;
			_RecTrigHoldoffEnable.DefaultValue = false;
			_RecTrigHoldoffEnable.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			_RecTrigHoldoffType = new EnumParameter<TriggerHoldoffType> (true, null);
			_RecTrigHoldoffType.Key = NameStringRecord.RecTrigHoldoffType;
			_RecTrigHoldoffType.DefaultValue = TriggerHoldoffType.Below;
			_RecTrigHoldoffType.Value = _RecTrigHoldoffType.DefaultValue;
			_RecTrigHoldoffType.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			_RecTrigLevel = new AmplitudeParameter ();
			_RecTrigLevel.Key = NameStringRecord.RecTrigLevel;
			_RecTrigLevel.DisplayName = "Rec Chan Trig Level";
			// The level is held internally in volts, with 1.0 as its default in that unit.
			_RecTrigLevel.InternalUnit = AntennaAmplitudeUnit.V;
			_RecTrigLevel.Impedance = inputImpedance;
			_RecTrigLevel.FormatString = "{0:A3}V";
			// Each trigger level gets its own unit parameter with its own key, so the two levels
			// do not share one unit setting. These unit keys are literals, not NameStringRecord
			// names.
			IAmplitudeUnitParameter recTrigLevelUnit = new AmplitudeUnitParameter ((EnumDisplayNameDelegate) null);
			recTrigLevelUnit.Key = "VSA_RecTrig_Unit";
			recTrigLevelUnit.DefaultValue = AntennaAmplitudeUnit.V;
			recTrigLevelUnit.Value = recTrigLevelUnit.DefaultValue;
			_RecTrigLevel.AmplitudeUnit = recTrigLevelUnit;
			_RecTrigLevel.DefaultValue = 1.0;
			_RecTrigLevel.Value = _RecTrigLevel.DefaultValue;
			// The same provider class serves both roles, chosen by its flag: false for step keys
			// and true for the RPG.
			_RecTrigLevel.StepProvider = new TrigLevelStepProvider (false);
			_RecTrigLevel.RpgProvider = new TrigLevelStepProvider (true);
			_RecTrigLevel.RpgTicksPerRevolution = 120;
			_RecTrigLevel.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			_RecTrigLevel.Accuracy = AccuracyFactory.Relative (10);
			_RecTrigMagLevel = new AmplitudeParameter ();
			_RecTrigMagLevel.Key = NameStringRecord.RecTrigMagLevel;
			_RecTrigMagLevel.DisplayName = "Rec Mag Trig Level";
			_RecTrigMagLevel.InternalUnit = AntennaAmplitudeUnit.V;
			_RecTrigMagLevel.Impedance = inputImpedance;
			_RecTrigMagLevel.FormatString = "{0:A3}V";
			IAmplitudeUnitParameter recTrigMagLevelUnit = new AmplitudeUnitParameter ((EnumDisplayNameDelegate) null);
			recTrigMagLevelUnit.Key = "VSA_RecTrigMag_Unit";
			recTrigMagLevelUnit.DefaultValue = AntennaAmplitudeUnit.V;
			recTrigMagLevelUnit.Value = recTrigMagLevelUnit.DefaultValue;
			_RecTrigMagLevel.AmplitudeUnit = recTrigMagLevelUnit;
			_RecTrigMagLevel.DefaultValue = 0.01;	// 10 mv.
			_RecTrigMagLevel.Value = _RecTrigMagLevel.DefaultValue;
			_RecTrigMagLevel.StepProvider = new TrigLevelStepProvider (false);
			_RecTrigMagLevel.RpgProvider = new TrigLevelStepProvider (true);
			_RecTrigMagLevel.RpgTicksPerRevolution = 120;
			_RecTrigMagLevel.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			_RecTrigMagLevel.Accuracy = AccuracyFactory.Relative (10);
			_RecTrigSlope = new EnumParameter<TriggerSlopeType> (true, null);
			_RecTrigSlope.Key = NameStringRecord.RecTrigSlope;
			_RecTrigSlope.DefaultValue = TriggerSlopeType.Positive;
			_RecTrigSlope.Value = _RecTrigSlope.DefaultValue;
			_RecTrigSlope.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			_RecTrigType = new EnumParameter<TriggerStyle> (true, null);
			_RecTrigType.Key = NameStringRecord.RecTrigType;
			_RecTrigType.DefaultValue = TriggerStyle.Free;
			_RecTrigType.Value = _RecTrigType.DefaultValue;
			// This is the only parameter here saved with SaveRecallScopeType.StateGroup instead of
			// MeasParmSaveRecall.
			_RecTrigType.SaveRecallType = SaveRecallScopeType.StateGroup;
			//
			_RecordFile = new StringParameter ();
			_RecordFile.Key = NameStringRecord.RecordFile;
			// The record file starts as an empty string. It gets no SCPI command in
			// SetupScpiCommand.
			_RecordFile.DefaultValue = "";
			_RecordFile.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			_RecordFile.Value = _RecordFile.DefaultValue;
			_RecordMaxSize = new BooleanParameter ();
			_RecordMaxSize.Key = NameStringRecord.RecordMaxSize;
			_RecordMaxSize.DefaultValue = false;
			_RecordMaxSize.Value = _RecordMaxSize.DefaultValue;
			_RecordMaxSize.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			_RecordSettle = new BooleanParameter ();
			_RecordSettle.Key = NameStringRecord.RecordSettle;
			_RecordSettle.DefaultValue = true;
			_RecordSettle.Value = _RecordSettle.DefaultValue;
			_RecordSettle.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			//
			_RecordSize = new DoubleParameter ();
			_RecordSize.Key = NameStringRecord.RecordSize;
			// The size defaults to 50, and the unit string parameter below defaults to "Records".
			_RecordSize.DefaultValue = 50.0;
			_RecordSize.Value = _RecordSize.DefaultValue;
			_RecordSize.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;
			_RecordSize.Accuracy = AccuracyFactory.Relative (10);
			//
			_RecordSizeUnit = new StringParameter ();
			_RecordSizeUnit.Key = NameStringRecord.RecordSizeUnit;
			_RecordSizeUnit.DefaultValue = "Records";
			_RecordSizeUnit.Value = _RecordSizeUnit.DefaultValue;
			_RecordSizeUnit.SaveRecallType = AdvParamUtils.MeasParmSaveRecall;

			// MyNode's {0} is filled with the measurement's SCPI name. For example, a name of
			// "VSA" gives ":DIAGnostic:VSA:RECording".
			SetupScpiCommand (String.Format (MyNode, _meas.ScpiName));

		}		// End constructor

		#endregion

		#region Share

		/// <summary>
		/// Static, so the table can be built before or without any factory instance. Seven settings
		/// are passed to MyShare, each with the fixed share node and a PLAYback suffix.
		/// RecTrigChannel, RecTrigType and the record size, file and settle settings are not
		/// included.
		/// </summary>
		public static NameValueCollection SharingCollection ()
		{
			string node = MyShareNode;
			NameValueCollection coll = new NameValueCollection ();

			MyShare (coll, NameStringRecord.PlayLoop, node, ":PLAYback:LOOP");
			MyShare (coll, NameStringRecord.PlaybackOn, node, ":PLAYback:ENABle");
			//
			MyShare (coll, NameStringRecord.RecTrigDelay, node, ":PLAYback:TRIGger:DELay");
			MyShare (coll, NameStringRecord.RecTrigHoldoff, node, ":PLAYback:TRIGger:HOLDoff");
			MyShare (coll, NameStringRecord.RecTrigLevel, node, ":PLAYback:TRIGger:LEVel");
			MyShare (coll, NameStringRecord.RecTrigMagLevel, node, ":PLAYback:TRIGger:MAGLevel");
			MyShare (coll, NameStringRecord.RecTrigSlope, node, ":PLAYback:TRIGger:SLOPe");
			return coll;
		}

		#endregion
		#region SCPI Commands

		/// <summary>
		/// Thirteen of the nineteen parameters are registered: all but the two Mxa times, the delay
		/// and holdoff enables, the holdoff type and the record file. Every registered parameter
		/// gets an empty suffix except RecTrigType.
		/// </summary>
		protected void SetupScpiCommand (string node)
		{
			MyScpiCommand (_PlayLoop, node, "");
			MyScpiCommand (_PlaybackOn, node, "");
			MyScpiCommand (_RecTrigChannel, node, "");
			MyScpiCommand (_RecTrigDelay, node, "");
			// Note, _RecTrigDelayMxa not an SCPI command
			MyScpiCommand (_RecTrigHoldoff, node, "");
			MyScpiCommand (_RecTrigLevel, node, "");
			MyScpiCommand (_RecTrigMagLevel, node, "");
			MyScpiCommand (_RecTrigSlope, node, "");
			// Only the trigger type supplies its own path suffix here.
			MyScpiCommand (_RecTrigType, node, ":PLAYback:TRIGger:TYPE");
			MyScpiCommand (_RecordMaxSize, node, "");
			MyScpiCommand (_RecordSettle, node, "");
			MyScpiCommand (_RecordSize, node, "");
			MyScpiCommand (_RecordSizeUnit, node, "");
		}		// End of SetupScpiCommand

		#endregion

		#region Constants

		/// <summary>
		/// The {0} slot puts the measurement's SCPI name into the command node. The share node
		/// below has no such slot, so it is the same for every measurement.
		/// </summary>
		private static readonly string MyNode = ":DIAGnostic:{0}:RECording";
		private static readonly string MyShareNode = ":DIAGnostic:RECording";
		#endregion

	}	// End of public class RecordStateFactory : VsaStateFactoryBase
	#endregion
}
