/*
 * Creates the result values of the tuned RF level measurement: the absolute level, a relative
 * level with its reference and reference range, a pending set-reference flag, the level ratio in
 * log and linear form, three calibration factors and two switching levels. The constructor runs
 * ConfigureComponent once. That method reads only the shared "Y Axis Unit" and "Impedance" entries
 * from the data dictionary and otherwise just fills the private fields. Unlike the setup
 * factories, it binds no SCPI commands, and every value gets save/recall type 0.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Trfl
{
	/// <summary>
	/// State Factory for a measurement
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class ResultStateFactory : BriroDor.Application.StateFactoryBase
	{
		/// <summary>
		/// Absolute measured level; its default, starting value and MinValue are all -999.
		/// </summary>
		private IAmplitudeParameter _tunedRfLevel;
        private IRelativeAmplitudeParameter _relativeTunedRfLevel;
        private IAmplitudeParameter _relativeReference;

        /// <summary>
        /// Integer confined to 1 through 3 and starting at 1; it is the only result here that is
        /// hidden from the customer.
        /// </summary>
        private IIntParameter _relativeReferenceRange;
		/// <summary>
		/// Boolean flag that starts false.
		/// </summary>
		private IBooleanParameter _pendingSetReference;
		private IRelativeAmplitudeParameter _ratioTunedRfLevelLog;
		private IDoubleParameter _ratioTunedRfLevelLin;
		private IRelativeAmplitudeParameter _calFactor1;
		private IRelativeAmplitudeParameter _calFactor2;
		private IRelativeAmplitudeParameter _calFactor3;
		private IAmplitudeParameter _switchingLevel2;
		private IAmplitudeParameter _switchingLevel3;

	
		#region constructor

		/// <summary>
		/// constructor. Create management objects
		/// </summary>
		public ResultStateFactory(IDataDictionary data,string measNode) :
			base("ResultStateFactory")
		{
			ConfigureComponent( data, measNode);
	
		}
		#endregion
	
		#region public interface methods

		private void ConfigureComponent(IDataDictionary data, string measNode)
		{
 			#region Tuned Rf Level
			_tunedRfLevel = new AmplitudeParameter();
			_tunedRfLevel.CustomerVisible = true;
			// -999 is both the default and the minimum, so an unset level sits at the bottom of
			// the -999 to 999 range, while NanAllowed below still lets NaN be stored.
			_tunedRfLevel.DefaultValue = -999d;
			_tunedRfLevel.FormatString = "{0:A6}dBm";
			_tunedRfLevel.MaxValue = 999d;
			_tunedRfLevel.MinValue = -999d;
			_tunedRfLevel.NanAllowed = true;
			_tunedRfLevel.Value = -999d;
			_tunedRfLevel.Accuracy = AccuracyFactory.Fixed(3);
			// Takes the unit and impedance parameter objects from the shared dictionary entries,
			// so this level follows whatever those entries hold rather than keeping its own.
			_tunedRfLevel.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>( "Y Axis Unit" );
			_tunedRfLevel.Impedance = data.SafeGet<IImpedanceParameter>( "Impedance" );
			
			
			_tunedRfLevel.Key = "TunedRFLevel";
			_tunedRfLevel.SaveRecallType =
				0; // DevNone - should not be saved/recalled
			#endregion
			#region relative amplitude
            
            _relativeTunedRfLevel = new RelativeAmplitudeParameter();
            _relativeTunedRfLevel.CustomerVisible = true;
            _relativeTunedRfLevel.FormatString = "{0:F3} dB";
            _relativeTunedRfLevel.Key = "RelativeTunedRfLevel";
            _relativeTunedRfLevel.MinValue = -999d;
            _relativeTunedRfLevel.MaxValue = 999d;
            _relativeTunedRfLevel.NanAllowed = true;
            // Relative results default to NaN instead of the -999 used by the absolute levels;
            // NanAllowed, set just above, lets that default pass the range check.
            _relativeTunedRfLevel.DefaultValue = double.NaN;
            _relativeTunedRfLevel.Value = _relativeTunedRfLevel.DefaultValue;
            _relativeTunedRfLevel.SaveRecallType =
                0; // DevNone - should not be saved/recalled
            #endregion
            #region relative reference amplitude


			_relativeReference = new AmplitudeParameter();
			_relativeReference.CustomerVisible = true;
			_relativeReference.DefaultValue = -999d;
			_relativeReference.FormatString = "{0:A6}dBm";
			_relativeReference.MaxValue = 999d;
			_relativeReference.MinValue = -999d;
			_relativeReference.NanAllowed = true;
			_relativeReference.Value = -999d;
			_relativeReference.Accuracy = AccuracyFactory.Fixed(3);
			// A fresh unit parameter rather than the shared Y axis unit, so the reference keeps
			// its own unit while still sharing the impedance entry.
			_relativeReference.AmplitudeUnit = new AmplitudeUnitParameter();
			_relativeReference.Impedance = data.SafeGet<IImpedanceParameter>( "Impedance" );

			_relativeReference.Key = "RelativeReference";
			_relativeReference.SaveRecallType =
				0; // DevNone - should not be saved/recalled

            #endregion
            #region ReferenceRange
            _relativeReferenceRange = new IntParameter();
            // Hidden from the customer, unlike every other value built here.
            _relativeReferenceRange.CustomerVisible = false;
            _relativeReferenceRange.MinValue = 1;
            _relativeReferenceRange.MaxValue = 3;
            _relativeReferenceRange.DefaultValue = 1;
            _relativeReferenceRange.Value = _relativeReferenceRange.DefaultValue;
            _relativeReferenceRange.SaveRecallType =
                0; // DevNone - should not be saved/recalled

			_relativeReferenceRange.Key = "RelativeReferenceRange";
			#endregion
			#region PendingSetRef
			_pendingSetReference = new BooleanParameter();
			_pendingSetReference.CustomerVisible = true;
			_pendingSetReference.DisplayName = "";
			_pendingSetReference.DefaultValue = false;
			_pendingSetReference.Value = _pendingSetReference.DefaultValue;
			// The only value in this factory with WrapAround set.
			_pendingSetReference.WrapAround = true;
			_pendingSetReference.Key = "PendingSetReference";
			_pendingSetReference.DisabledErrorMessage = "";

			_pendingSetReference.SaveRecallType =
				0; // DevNone - should not be saved/recalled

            #endregion
            #region RatioTunedRfLevelLog
            // Log form of the ratio: a relative amplitude in dB, set up the same way as the
            // relative level above.
            _ratioTunedRfLevelLog = new RelativeAmplitudeParameter();
            _ratioTunedRfLevelLog.CustomerVisible = true;
            _ratioTunedRfLevelLog.FormatString = "{0:F3} dB";
            _ratioTunedRfLevelLog.Key = "RatioTunedRfLevelLog";
            _ratioTunedRfLevelLog.MinValue = -999d;
            _ratioTunedRfLevelLog.MaxValue = 999d;
            _ratioTunedRfLevelLog.NanAllowed = true;
            _ratioTunedRfLevelLog.DefaultValue = double.NaN;
            _ratioTunedRfLevelLog.Value = _ratioTunedRfLevelLog.DefaultValue;
            _ratioTunedRfLevelLog.SaveRecallType =
                0; // DevNone - should not be saved/recalled
            #endregion
            #region RatioTunedRfLevelLin


			// Linear form of the ratio: a plain double with a % suffix instead of a dB amplitude,
			// still within -999 to 999 and starting at NaN.
			_ratioTunedRfLevelLin = new DoubleParameter();
			_ratioTunedRfLevelLin.CustomerVisible = true;
			_ratioTunedRfLevelLin.FormatString = "{0:A6}";
			_ratioTunedRfLevelLin.FormattedValueSuffix = "%";
			_ratioTunedRfLevelLin.Key = "RatioTunedRfLevelLin";
			_ratioTunedRfLevelLin.MinValue = -999d;
			_ratioTunedRfLevelLin.MaxValue = 999d;
			_ratioTunedRfLevelLin.NanAllowed = true;
			_ratioTunedRfLevelLin.DefaultValue = double.NaN;
			_ratioTunedRfLevelLin.Value = _ratioTunedRfLevelLin.DefaultValue;
			_ratioTunedRfLevelLin.SaveRecallType =
				0; // DevNone - should not be saved/recalled

            #endregion
            #region _calFactor1
            // The three calibration factors are set up identically and differ only by key: each is
            // a dB value in -999 to 999 that starts at NaN.
            _calFactor1 = new RelativeAmplitudeParameter();
            _calFactor1.CustomerVisible = true;
            _calFactor1.FormatString = "{0:F3} dB";
            _calFactor1.Key = "CalFactor1";
            _calFactor1.MinValue = -999d;
            _calFactor1.MaxValue = 999d;
            _calFactor1.NanAllowed = true;
            _calFactor1.DefaultValue = double.NaN;
            _calFactor1.Value = _calFactor1.DefaultValue;
            _calFactor1.SaveRecallType =
                0; // DevNone - should not be saved/recalled
            #endregion
            #region _calFactor2
            _calFactor2 = new RelativeAmplitudeParameter();
            _calFactor2.CustomerVisible = true;
            _calFactor2.FormatString = "{0:F3} dB";
            _calFactor2.Key = "CalFactor2";
            _calFactor2.MinValue = -999d;
            _calFactor2.MaxValue = 999d;
            _calFactor2.NanAllowed = true;
            _calFactor2.DefaultValue = double.NaN;
            _calFactor2.Value = _calFactor2.DefaultValue;
            _calFactor2.SaveRecallType =
                0; // DevNone - should not be saved/recalled
            #endregion
            #region _calFactor3
            _calFactor3 = new RelativeAmplitudeParameter();
            _calFactor3.CustomerVisible = true;
            _calFactor3.FormatString = "{0:F3} dB";
            _calFactor3.Key = "CalFactor3";
            _calFactor3.MinValue = -999d;
            _calFactor3.MaxValue = 999d;
            _calFactor3.NanAllowed = true;
            _calFactor3.DefaultValue = double.NaN;
            _calFactor3.Value = _calFactor3.DefaultValue;
            _calFactor3.SaveRecallType =
                0; // DevNone - should not be saved/recalled
            #endregion
            #region _switchingLevel2


			// Switching levels use neither shared entry. Each gets a new unit parameter pinned to
			// dBm, matching InternalUnit, and a new impedance parameter, so they stay in dBm
			// whatever the Y axis unit is. Their accuracy is Fixed(2), where the measured levels
			// use Fixed(3).
			_switchingLevel2 = new AmplitudeParameter();
			_switchingLevel2.CustomerVisible = true;
			_switchingLevel2.NanAllowed = true;
			_switchingLevel2.DefaultValue = double.NaN;
			_switchingLevel2.FormatString = "{0:A5}dBm";
			_switchingLevel2.FormattedValue = "10.000 dBm";
			_switchingLevel2.InternalUnit = AntennaAmplitudeUnit.DecibelMilliWatt;
			_switchingLevel2.MaxValue = 999d;
			_switchingLevel2.MinValue = -999d;
			_switchingLevel2.Value = _switchingLevel2.DefaultValue;
			_switchingLevel2.Accuracy = AccuracyFactory.Fixed(2);
			_switchingLevel2.AmplitudeUnit = new AmplitudeUnitParameter();
			_switchingLevel2.AmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.DecibelMilliWatt;
			_switchingLevel2.AmplitudeUnit.Value = AntennaAmplitudeUnit.DecibelMilliWatt;
			_switchingLevel2.Impedance = new ImpedanceParameter();
			_switchingLevel2.Key = "SwitchingLevel2";
			_switchingLevel2.SaveRecallType =
				0; // DevNone - should not be saved/recalled

            #endregion
            #region _switchingLevel3


			// Configured like _switchingLevel2, with its own key.
			_switchingLevel3 = new AmplitudeParameter();
			_switchingLevel3.CustomerVisible = true;
			_switchingLevel3.NanAllowed = true;
			_switchingLevel3.DefaultValue = double.NaN;
			_switchingLevel3.FormatString = "{0:A5}dBm";
			_switchingLevel3.FormattedValue = "10.000 dBm";
			_switchingLevel3.InternalUnit = AntennaAmplitudeUnit.DecibelMilliWatt;
			_switchingLevel3.MaxValue = 999d;
			_switchingLevel3.MinValue = -999d;
			_switchingLevel3.Value = _switchingLevel2.DefaultValue;
			_switchingLevel3.Accuracy = AccuracyFactory.Fixed(2);
			_switchingLevel3.AmplitudeUnit = new AmplitudeUnitParameter();
			_switchingLevel3.AmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.DecibelMilliWatt;
			_switchingLevel3.AmplitudeUnit.Value = AntennaAmplitudeUnit.DecibelMilliWatt;
			_switchingLevel3.Impedance = new ImpedanceParameter();
			_switchingLevel3.Key = "SwitchingLevel3";
			_switchingLevel3.SaveRecallType =
				0; // DevNone - should not be saved/recalled
            #endregion

        }


		#endregion
	}
}
