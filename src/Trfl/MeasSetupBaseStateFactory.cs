/*
 * Builds the measurement-setup state shared by the tuned RF level measurements. The constructor
 * keeps the measurement, cast to TunedRfLvlBaseMeasurement. ConfigureComponent then creates four
 * setup parameters and two immediate actions, and registers each one under a SCPI path built from
 * measNode. ConfigureComponent must run after the constructor, because the two actions bind their
 * callbacks to that stored measurement; the derived factories in this folder call it from their
 * own constructors, once the base constructor has run. Only the two actions are also added to the
 * data dictionary, each under its own key.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Trfl
{
	/// <summary>
	/// State Factory for a measurement
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public abstract class MeasSetupBaseStateFactory : StateFactoryBase
	{
		// public parameters/properties (will be available at ccl interface should have appropriate attributes/IScpiFactoryObject to work correctly)
		protected IEnumParameter _measMode;
		protected IEnumParameter _accuracyMode;
		protected IEnumParameter _rangeSwitchMode;
		protected IBooleanParameter _rangeHoldState;
		protected ImmediateAction _calibrateTrfl;
		protected ImmediateAction _setRef;

		/// <summary>
		/// Measurement whose CalibrateTrfl and SetRef methods the two actions invoke; it is
		/// assigned once, in the constructor, before ConfigureComponent can bind to it.
		/// </summary>
		protected TunedRfLvlBaseMeasurement _trflMeas;
		#region constructor

		/// <summary>
		/// constructor. Create management objects
		/// </summary>
		public MeasSetupBaseStateFactory(IMeasurement meas, string measNode) : base("MeasSetupStateFactory")
		{
			// Direct cast, so a non-null measurement of any other type makes construction throw
			// InvalidCastException instead of storing a null field.
			_trflMeas = (TunedRfLvlBaseMeasurement)meas;
		}
		#endregion
	
		#region public interface methods
		/// <summary>
		/// Create the measurement setup parameters and actions and
		/// register their SCPI commands below the measurement node
		/// </summary>
		/// <param name="data"></param>
		/// <param name="measNode"></param>
		protected void ConfigureComponent(IDataDictionary data, string measNode)
		{

			#region Measurement Mode
			// Each parameter follows the same steps: create it, set its default, copy the default
			// into Value so the starting state equals the default, set key and save/recall type,
			// then bind a SCPI command of the form [:SENSe]:<measNode>:<suffix>. For example,
			// measNode "ABC" gives [:SENSe]:ABC:MMODe.
			_measMode = new EnumParameter<FmtAmplitudeType>(true);
			_measMode.CustomerVisible = true;
			_measMode.DefaultValue = FmtAmplitudeType.Absolute;
			_measMode.Value = _measMode.DefaultValue;
			_measMode.DisabledErrorMessage =
				"";
			_measMode.Key = "MeasurementMode";
			_measMode.SaveRecallType = 22; // DevNonVol, DevState
			SetScpiCommand(_measMode, "[:SENSe]:" + measNode + ":MMODe");
			#endregion
			#region Accuracy Mode
			_accuracyMode = new EnumParameter<NormalHigh>(true);
			_accuracyMode.CustomerVisible = true;
			_accuracyMode.DefaultValue = NormalHigh.Normal;
			_accuracyMode.Value = _accuracyMode.DefaultValue;
			_accuracyMode.DisabledErrorMessage =
				"";
			_accuracyMode.Key = "AccuracyMode";
			_accuracyMode.SaveRecallType = 22; // DevNonVol, DevState
			SetScpiCommand(_accuracyMode, "[:SENSe]:" + measNode + ":AVERage:ACCuracy");
			#endregion
			#region Range Switching Mode
			_rangeSwitchMode = new EnumParameter<ManualAuto>(true);
			_rangeSwitchMode.CustomerVisible = true;
			_rangeSwitchMode.DefaultValue = ManualAuto.Auto;
			_rangeSwitchMode.Value = _rangeSwitchMode.DefaultValue ;
			_rangeSwitchMode.DisabledErrorMessage =
				"";
			_rangeSwitchMode.Key = "RangeSwitchingMode";
			_rangeSwitchMode.SaveRecallType = 22; // DevNonVol, DevState
			SetScpiCommand(_rangeSwitchMode, "[:SENSe]:" + measNode + ":RSWitch");
			// Registers a second SCPI path on the same parameter object, so :RSWitch and :RASWitch
			// both reach the one range switching value.
			SetScpiCommandAlias(_rangeSwitchMode, "[:SENSe]:" + measNode + ":RASWitch");
			#endregion
			#region RangeHold
			// Unlike the enum parameters above, this is a plain boolean that starts false.
			_rangeHoldState = new BooleanParameter();
			_rangeHoldState.CustomerVisible = true;
			_rangeHoldState.DisabledErrorMessage =
				"";
			_rangeHoldState.DisplayName = "";
			_rangeHoldState.DefaultValue = false;
			_rangeHoldState.Value = _rangeHoldState.DefaultValue;
			_rangeHoldState.Key = "RangeHoldState";
			_rangeHoldState.DisabledErrorMessage = "";
			_rangeHoldState.SaveRecallType =
				22; // DevNonVol, DevState
			SetScpiCommand(_rangeHoldState, "[:SENSe]:" + measNode + ":RHOLd");
			#endregion

			#region Calibrate TRFL

			_calibrateTrfl = new ImmediateAction();
			data.Add("CalibrateTunedRfLvl", _calibrateTrfl);
			// Firing this action runs CalibrateTrfl on the measurement stored by the constructor.
			_calibrateTrfl.CallbackDelegate = new System.Action(_trflMeas.CalibrateTrfl);
			SetScpiCommand(_calibrateTrfl, "[:SENSe]:" + measNode + ":CALibrate");
			#endregion
			#region Set Reference

			_setRef = new ImmediateAction();
			data.Add("SetRef", _setRef);
			// Firing this action runs SetRef on the same stored measurement.
			_setRef.CallbackDelegate = new System.Action(_trflMeas.SetRef);
			SetScpiCommand( _setRef, "[:SENSe]:" + measNode + ":SETRef");
			#endregion
		}
		#endregion
	}
}
