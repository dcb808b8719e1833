/*
 * Builds the state parameters one measurement keeps: an integer range selector, hidden status
 * flags, and frequency, amplitude, time and relative-amplitude values, each set up with its
 * limits, default, save/recall key and save/recall scope. The constructor hands a fixed name to
 * StateFactoryBase and then runs ConfigureComponent once, so every field is assigned before the
 * object is returned. ConfigureComponent reads frequency and mechanical attenuation limits from
 * the hashtable stored under "PlatformDatabase" in the supplied data dictionary. It also binds
 * several parameters to SCPI commands whose paths are built from the measNode string.
 */
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Trfl
{
    /// <summary>
    /// Holds the parameter objects as private fields; each one is created and configured by
    /// ConfigureComponent rather than at its declaration.
    /// </summary>
    public class MeasControlStateFactory : StateFactoryBase 
    {
        /// <summary>
        /// measNode is the SCPI node name placed into every command path registered below, and data
        /// must carry the platform limits that ConfigureComponent reads.
        /// </summary>
        public MeasControlStateFactory(IDataDictionary data, string measNode) : base("MeasControlStateFactory")
        {
            ConfigureComponent(data, measNode);
        }

        /// <summary>
        /// Each block follows the same order: create the parameter, set its limits and
        /// DefaultValue, copy DefaultValue into Value, then assign Key and SaveRecallType. The SCPI
        /// binding comes last for the parameters that have one. Value is copied only after the
        /// limits are set, so the starting value is taken against the final range.
        /// </summary>
        void ConfigureComponent(IDataDictionary data, string measNode)
        {
            // Only three settings are allowed, 1 to 3, and the parameter starts at 1; it is one of
            // the few parameters here marked CustomerVisible.
            _tunedRange = new IntParameter { CustomerVisible = true };
            _tunedRange.MinValue = 1;
            _tunedRange.MaxValue = 3;
            _tunedRange.DefaultValue = 1;
            _tunedRange.Value = _tunedRange.DefaultValue;
            _tunedRange.SaveRecallType = EssentialSaveRecallType.Measurement;
            _tunedRange.Key = "TunedRange";
            // The command path is concatenated from fixed text and measNode, so a measNode of
            // "ABC" gives "[:SENSe]:ABC:RANGe"; in SCPI the bracketed SENSe node is optional.
            SetScpiCommand(_tunedRange, "[:SENSe]:" + measNode + ":RANGe");

            // The Boolean flags in this method share one setup: hidden, an empty display name and
            // disabled message, WrapAround on, default false, and a measurement-scoped save/recall
            // type.
            _calFactorsReserved = new BooleanParameter { CustomerVisible = false, DisplayName = "" };
            _calFactorsReserved.DefaultValue = false;
            _calFactorsReserved.Value = _calFactorsReserved.DefaultValue;
            _calFactorsReserved.WrapAround = true;
            _calFactorsReserved.Key = "CalFactorsReserved";
            _calFactorsReserved.DisabledErrorMessage = "";
            _calFactorsReserved.SaveRecallType = EssentialSaveRecallType.Measurement;

            _powerValid = new BooleanParameter { CustomerVisible = false, DisplayName = "" };
            _powerValid.DefaultValue = false;
            _powerValid.Value = _powerValid.DefaultValue;
            _powerValid.WrapAround = true;
            _powerValid.Key = "PowerValid";
            _powerValid.DisabledErrorMessage = "";
            _powerValid.SaveRecallType = EssentialSaveRecallType.Measurement;

            // The platform hashtable is fetched once here and reused later for the attenuation
            // limits, so it must be read before the frequency parameter that uses it.
            var platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            _prevCentFreq = new FrequencyParameter { CustomerVisible = false };
            _prevCentFreq.FormatString = "{0:A5}Hz";
            _prevCentFreq.FormattedValue = "1.875 MHz";
            // The frequency limits come from the platform data, not from constants, so the allowed
            // range follows whatever FreqMin and FreqMax that hashtable holds.
            _prevCentFreq.MaxValue = platformDatabase.SafeGet<double>("FreqMax");
            _prevCentFreq.MinValue = platformDatabase.SafeGet<double>("FreqMin");
            _prevCentFreq.DefaultValue = 5;
            _prevCentFreq.Value = _prevCentFreq.DefaultValue;
            _prevCentFreq.Key = "PreviousCenterFreq";
            _prevCentFreq.SaveRecallType = EssentialSaveRecallType.Measurement;

            _range1PowerValid = new BooleanParameter { CustomerVisible = false, DisplayName = "" };
            _range1PowerValid.DefaultValue = false;
            _range1PowerValid.Value = _range1PowerValid.DefaultValue;
            _range1PowerValid.WrapAround = true;
            _range1PowerValid.Key = "Range1PowerValid";
            _range1PowerValid.DisabledErrorMessage = "";
            _range1PowerValid.SaveRecallType = EssentialSaveRecallType.Measurement;

            _range2PowerValid = new BooleanParameter { CustomerVisible = false, DisplayName = "" };
            _range2PowerValid.DefaultValue = false;
            // Value is copied from the DefaultValue of _calFactorsReserved rather than from this
            // parameter's own default; both are set to false above, so the starting value is
            // false.
            _range2PowerValid.Value = _calFactorsReserved.DefaultValue;
            _range2PowerValid.WrapAround = true;
            _range2PowerValid.Key = "Range2PowerValid";
            _range2PowerValid.DisabledErrorMessage = "";
            _range2PowerValid.SaveRecallType = EssentialSaveRecallType.Measurement;

            // This and the next two amplitude parameters are configured identically apart from
            // their keys. Each allows NaN and starts at NaN, is limited to -150 to 30 with dBm as
            // the internal unit, and gets its own unit and impedance parameter objects.
            _range3Noise = new AmplitudeParameter { CustomerVisible = false, NanAllowed = true};
            _range3Noise.DefaultValue = double.NaN;
            _range3Noise.DisabledErrorMessage = "";
            _range3Noise.FormatString = "{0:A5}dBm";
            _range3Noise.FormattedValue = "10.000 dBm";
            _range3Noise.InternalUnit = AntennaAmplitudeUnit.dBm;
            _range3Noise.MaxValue = 30;
            _range3Noise.MinValue = -150;
            _range3Noise.Value = _range3Noise.DefaultValue;
            _range3Noise.Accuracy = AccuracyFactory.Fixed(2);
            _range3Noise.AmplitudeUnit = new AmplitudeUnitParameter();
            _range3Noise.AmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.dBm;
            _range3Noise.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            _range3Noise.Impedance = new ImpedanceParameter();
            _range3Noise.Key = "Range3Noise";
            _range3Noise.SaveRecallType = EssentialSaveRecallType.Measurement;

            // Uses the same amplitude setup as _range3Noise, so its default is NaN within the -150
            // to 30 dBm range.
            _saRangeLevel = new AmplitudeParameter {CustomerVisible = false, NanAllowed = true};
            _saRangeLevel.DefaultValue = double.NaN;
            _saRangeLevel.DisabledErrorMessage = "";
            _saRangeLevel.FormatString = "{0:A5}dBm";
            _saRangeLevel.FormattedValue = "10.000 dBm";
            _saRangeLevel.InternalUnit = AntennaAmplitudeUnit.dBm;
            _saRangeLevel.MaxValue = 30;
            _saRangeLevel.MinValue = -150;
            _saRangeLevel.Value = _saRangeLevel.DefaultValue;
            _saRangeLevel.Accuracy = AccuracyFactory.Fixed(2);
            _saRangeLevel.AmplitudeUnit = new AmplitudeUnitParameter();
            _saRangeLevel.AmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.dBm;
            _saRangeLevel.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            _saRangeLevel.Impedance = new ImpedanceParameter();
            _saRangeLevel.Key = "SaRangeLevel";
            _saRangeLevel.SaveRecallType = EssentialSaveRecallType.Measurement;

            // Uses the same amplitude setup again under the key "RfTunedLevel".
            _rfTunedLevel = new AmplitudeParameter {CustomerVisible = false, NanAllowed = true};
            _rfTunedLevel.DefaultValue = double.NaN;
            _rfTunedLevel.DisabledErrorMessage = "";
            _rfTunedLevel.FormatString = "{0:A5}dBm";
            _rfTunedLevel.FormattedValue = "10.000 dBm";
            _rfTunedLevel.InternalUnit = AntennaAmplitudeUnit.dBm;
            _rfTunedLevel.MaxValue = 30;
            _rfTunedLevel.MinValue = -150;
            _rfTunedLevel.Value = _rfTunedLevel.DefaultValue;
            _rfTunedLevel.Accuracy = AccuracyFactory.Fixed(2);
            _rfTunedLevel.AmplitudeUnit = new AmplitudeUnitParameter();
            _rfTunedLevel.AmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.dBm;
            _rfTunedLevel.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            _rfTunedLevel.Impedance = new ImpedanceParameter();
            _rfTunedLevel.Key = "RfTunedLevel";
            _rfTunedLevel.SaveRecallType = EssentialSaveRecallType.Measurement;

            // Starts at NaN because NanAllowed is true. Any numeric value written later must fall
            // between 1 and 500.
            _remainingTime = new TimeParameter {CustomerVisible = false, NanAllowed = true};
            _remainingTime.DefaultValue = double.NaN;
            _remainingTime.Value = _remainingTime.DefaultValue;
            _remainingTime.MinValue = 1;
            _remainingTime.MaxValue = 500;
            _remainingTime.DisabledErrorMessage = "";
            _remainingTime.FormatString = "{0:A3}s";
            _remainingTime.FormattedValue = "100 ms";
            _remainingTime.Key = "RemainingTime";
            _remainingTime.SaveRecallType = EssentialSaveRecallType.Measurement;
            // Two fixed increments are set here: 0.01 for the RPG provider and 0.1 for the step
            // provider.
            _remainingTime.RpgProvider = new FixedProvider(.01, true);
            _remainingTime.StepProvider = new FixedProvider(.1, true);

            // Unlike _remainingTime, this time parameter does not allow NaN, takes negative values
            // down to -999, and starts at 0.1.
            _totalTime = new TimeParameter {CustomerVisible = false};
            _totalTime.FormatString = "{0:A5}s";
            _totalTime.FormattedValue = "1.0 s";
            _totalTime.MaxValue = 999;
            _totalTime.MinValue = -999;
            _totalTime.DefaultValue = 0.1;
            _totalTime.Value = _totalTime.DefaultValue;
            _totalTime.Key = "TotalTime";
            _totalTime.SaveRecallType = EssentialSaveRecallType.Measurement;
            // Registered under the TTIMe node with the extra false argument, which is also passed
            // for the other CALCulate bindings below and not for the RANGe binding.
            SetScpiCommand(_totalTime, "[:SENSe]:" + measNode + ":TTIMe", false);
            
            // The four relative-amplitude parameters from here on share a 0 to 100 range with a
            // default of 0 and a measurement-scoped save/recall type.
            _snrThreshold = new RelativeAmplitudeParameter { CustomerVisible = false };
            _snrThreshold.MinValue = 0;
            _snrThreshold.MaxValue = 100;
            _snrThreshold.DefaultValue = 0;
            _snrThreshold.Value = _snrThreshold.DefaultValue;
            _snrThreshold.SaveRecallType = EssentialSaveRecallType.Measurement;
            _snrThreshold.Key = "SnrThreshold";

            _range2Att = new RelativeAmplitudeParameter { CustomerVisible = false };
            _range2Att.MinValue = 0;
            _range2Att.MaxValue = 100;
            _range2Att.DefaultValue = 0;
            _range2Att.Value = _range2Att.DefaultValue;
            _range2Att.SaveRecallType = EssentialSaveRecallType.Measurement;
            _range2Att.Key = "Range2Attenuation";


            _windowMargin = new RelativeAmplitudeParameter { CustomerVisible = false };
            _windowMargin.MinValue = 0;
            _windowMargin.MaxValue = 100;
            _windowMargin.DefaultValue = 0;
            _windowMargin.Value = _windowMargin.DefaultValue;
            _windowMargin.SaveRecallType = EssentialSaveRecallType.Measurement;
            _windowMargin.Key = "WindowMargin";

            _sensorInsertionLoss = new RelativeAmplitudeParameter { CustomerVisible = false };
            _sensorInsertionLoss.MinValue = 0;
            _sensorInsertionLoss.MaxValue = 100;
            _sensorInsertionLoss.DefaultValue = 0;
            _sensorInsertionLoss.Value = _sensorInsertionLoss.DefaultValue;
            _sensorInsertionLoss.SaveRecallType = EssentialSaveRecallType.Measurement;
            _sensorInsertionLoss.Key = "SensorInsertionLoss";

            // NaN is disabled explicitly here, and the limits come from the platform's mechanical
            // attenuation entries. The default of 30 is set without any check against those
            // limits.
            _range1Att = new RelativeAmplitudeParameter { CustomerVisible = false };
            _range1Att.NanAllowed = false;
            _range1Att.MinValue = platformDatabase.SafeGet<double>("MinMechAttenuation");
            _range1Att.MaxValue = platformDatabase.SafeGet<double>("MaxMechAttenuation");
            _range1Att.DefaultValue = 30;
            _range1Att.Value = _range1Att.DefaultValue;
            // This parameter and _range1InputRanging are the only ones given
            // EssentialSaveRecallType.All; every other parameter uses Measurement.
            _range1Att.SaveRecallType = EssentialSaveRecallType.All;
            _range1Att.Key = "Range1Attenuation";

            _range1InputRanging = new BooleanParameter { CustomerVisible = false, DisplayName = "" };
            _range1InputRanging.DefaultValue = false;
            _range1InputRanging.Value = _range1InputRanging.DefaultValue;
            _range1InputRanging.WrapAround = true;
            // The stored key is "Range1RfInputRanging", which differs from the field name, so
            // lookups by key must use this string.
            _range1InputRanging.Key = "Range1RfInputRanging";
            _range1InputRanging.SaveRecallType = EssentialSaveRecallType.All;

            // Visible to the customer and exposed through a CALCulate query. Its range is
            // symmetric, -999 to 999.
            _signalToNoiseRatio = new RelativeAmplitudeParameter { CustomerVisible = true };
            _signalToNoiseRatio.Key = "SignalToNoiseRatio";
            _signalToNoiseRatio.MinValue = -999;
            _signalToNoiseRatio.MaxValue = 999;
            // The default equals MinValue, so until something writes a result the value reads
            // -999.
            _signalToNoiseRatio.DefaultValue = -999;
            _signalToNoiseRatio.Value = _signalToNoiseRatio.DefaultValue;
            _signalToNoiseRatio.SaveRecallType = EssentialSaveRecallType.Measurement;
            SetScpiCommand(_signalToNoiseRatio, ":CALCulate:" + measNode + ":SNR", false);

            // _measUncal and _measRecal are the only visible Boolean flags. Each gets its own
            // CALCulate node, UNC or REC, under the same measNode.
            _measUncal = new BooleanParameter { CustomerVisible = true, DisplayName = "" };
            _measUncal.DefaultValue = false;
            _measUncal.Value = _measUncal.DefaultValue;
            _measUncal.WrapAround = true;
            _measUncal.Key = "MeasUncal";
            _measUncal.DisabledErrorMessage = "";
            _measUncal.SaveRecallType = EssentialSaveRecallType.Measurement;
            SetScpiCommand(_measUncal, ":CALCulate:" + measNode + ":UNC", false);

            _measRecal = new BooleanParameter { CustomerVisible = true, DisplayName = "" };
            _measRecal.DefaultValue = false;
            _measRecal.Value = _measRecal.DefaultValue;
            _measRecal.WrapAround = true;
            _measRecal.Key = "MeasRecal";
            _measRecal.DisabledErrorMessage = "";
            _measRecal.SaveRecallType = EssentialSaveRecallType.Measurement;
            SetScpiCommand(_measRecal, ":CALCulate:" + measNode + ":REC", false);

            // _sigHi and _calibrating are hidden flags with no SCPI binding, so they are reachable
            // only through their keys.
            _sigHi = new BooleanParameter { CustomerVisible = false, DisplayName = "" };
            _sigHi.DefaultValue = false;
            _sigHi.Value = _sigHi.DefaultValue;
            _sigHi.WrapAround = true;
            _sigHi.Key = "SigHigh";
            _sigHi.DisabledErrorMessage = "";
            _sigHi.SaveRecallType = EssentialSaveRecallType.Measurement;

            _calibrating = new BooleanParameter { CustomerVisible = false, DisplayName = "" };
            _calibrating.DefaultValue = false;
            _calibrating.Value = _calibrating.DefaultValue;
            _calibrating.WrapAround = true;
            _calibrating.Key = "Calibrating";
            _calibrating.DisabledErrorMessage = "";
            _calibrating.SaveRecallType = EssentialSaveRecallType.Measurement;

            _pmError = new BooleanParameter { CustomerVisible = false, DisplayName = "" };
            _pmError.DefaultValue = false;
            _pmError.Value = _pmError.DefaultValue;
            _pmError.WrapAround = true;
            _pmError.Key = "PmError";
            _pmError.DisabledErrorMessage = "";
            _pmError.SaveRecallType = EssentialSaveRecallType.Measurement;
            // The two power meter flags are exposed under a shared PMETer subnode, ERRor here and
            // NREady below, so for measNode "ABC" this path is ":CALCulate:ABC:PMETer:ERRor".
            SetScpiCommand(_pmError, ":CALCulate:" + measNode + ":PMETer:ERRor", false);

            _pmNotReady = new BooleanParameter { CustomerVisible = false, DisplayName = "" };
            _pmNotReady.DefaultValue = false;
            _pmNotReady.Value = _pmNotReady.DefaultValue;
            _pmNotReady.WrapAround = true;
            _pmNotReady.Key = "PmNotReady";
            _pmNotReady.DisabledErrorMessage = "";
            _pmNotReady.SaveRecallType = EssentialSaveRecallType.Measurement;
            SetScpiCommand(_pmNotReady, ":CALCulate:" + measNode + ":PMETer:NREady", false);
        }
        /// <summary>
        /// Fields are typed by their parameter interfaces even though ConfigureComponent assigns
        /// concrete parameter classes.
        /// </summary>
        private IIntParameter _tunedRange;
        private IBooleanParameter _calFactorsReserved;
        private IBooleanParameter _powerValid;
        private IFrequencyParameter _prevCentFreq;
        private IBooleanParameter _range1PowerValid;
        private IBooleanParameter _range2PowerValid;
        private IAmplitudeParameter _range3Noise;
        private IAmplitudeParameter _saRangeLevel;
        private IAmplitudeParameter _rfTunedLevel;
        /// <summary>
        /// _remainingTime and _totalTime differ in NaN handling and range, as set above.
        /// </summary>
        private ITimeParameter _remainingTime;
        private ITimeParameter _totalTime;
        private IRelativeAmplitudeParameter _snrThreshold;
        private IRelativeAmplitudeParameter _range2Att;
        private IRelativeAmplitudeParameter _windowMargin;
        private IRelativeAmplitudeParameter _sensorInsertionLoss;
        /// <summary>
        /// Both the range 1 fields use the wider save/recall scope set in ConfigureComponent.
        /// </summary>
        private IBooleanParameter _range1InputRanging;
        private IRelativeAmplitudeParameter _range1Att;
        private IRelativeAmplitudeParameter _signalToNoiseRatio;
        private IBooleanParameter _measUncal;
        private IBooleanParameter _measRecal;
        private IBooleanParameter _sigHi;
        private IBooleanParameter _calibrating;
        private IBooleanParameter _pmError;
        private IBooleanParameter _pmNotReady;
    }
}
