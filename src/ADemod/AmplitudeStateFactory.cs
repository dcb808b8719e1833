/*
 * Builds the amplitude and display-scale settings for one analog demodulation measurement node,
 * all inside the constructor. The `measNode` string picks which variant of the window 2 and window
 * 3 reference level and scale parameters is created. It also becomes the node inside each SCPI
 * header the parameters are bound to. Two platform limits, the maximum reference level and the
 * preamp maximum frequency, are read from the "PlatformDatabase" hashtable in the data dictionary.
 * Each reference level gets step and knob providers keyed to the Scale/Div parameter of the same
 * window, which ties the two parameters together by key string. For "FMSTereo", extra SCPI aliases
 * make one parameter answer for the windows 2, 5, 8, 11, 14 group and the windows 3, 6, 9, 12, 15
 * group.
 */
using System;

using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.TMFramework.DataAnalysis;
using Agilent.TMFramework.InstrumentIO;

using Keysight.Ccl.Api.UI;

using CharacterImage = BriroDor.Types.CharacterImage;
using SA = BriroDor.Application;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Data;
using System.Collections;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.InstInterfaces;
using CommonResources = BriroDor.Application.ResourceCatalog.files.Common.CommonResources;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Holds one field per parameter the constructor may create. Fields for modes other than the
    /// given `measNode` are never assigned and stay null, so any code that reads a mode-specific
    /// field must first know which node built the factory.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]

    internal class AmplitudeStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Window 1 reference level in dBm; it is created for every node.
        /// </summary>
        private IAmplitudeParameter _referenceLevel1;
        /// <summary>
        /// Window 2 and window 3 reference levels, one pair per mode. Only the pair matching
        /// `measNode` is created, and all pairs reuse the keys "ReferenceLevel2" and
        /// "ReferenceLevel3".
        /// </summary>
        private IFrequencyParameter _referenceLevel2FM;
        private IFrequencyParameter _referenceLevel3FM;
        private IFrequencyParameter _referenceLevel2FMStereo;
        private IFrequencyParameter _referenceLevel3FMStereo;
        private IDoubleParameter _referenceLevel2AM;
        private IDoubleParameter _referenceLevel3AM;
        private IDoubleParameter _referenceLevel2PM;
        private IDoubleParameter _referenceLevel3PM;

        /// <summary>
        /// Window 1 and window 3 Scale/Div, both in dB and created for every node, including FM,
        /// where the window 3 reference level is in hertz.
        /// </summary>
        private IRelativeAmplitudeParameter _scalePerDivision1;
        private IRelativeAmplitudeParameter _scalePerDivision3;
        /// <summary>
        /// Window 2 Scale/Div, one per mode under the shared key "YScalePerDiv2"; only the one
        /// matching `measNode` is created.
        /// </summary>
        private IFrequencyParameter _scalePerDivision2FM;
        private IFrequencyParameter _scalePerDivision2FMStereo;
        private IDoubleParameter _scalePerDivision2AM;
        private IDoubleParameter _scalePerDivision2PM;

        /// <summary>
        /// Vertical reference positions for windows 1, 2 and 3, created for every node.
        /// </summary>
        private IEnumParameter _refPosition1;
        private IEnumParameter _refPosition2;
        private IEnumParameter _refPosition3;

        /// <summary>
        /// Internal preamp on/off and band; both are disabled when the platform reports no preamp.
        /// </summary>
        private IBooleanParameter _internalPreampState;
        private IEnumParameter _internalPreampBand;


        /// <summary>
        /// AF spectrum vertical unit per mode; at most one is created, and none for "FMSTereo".
        /// </summary>
        private IEnumParameter _afSpectrumUnitAm;
        private IEnumParameter _afSpectrumUnitFm;
        private IEnumParameter _afSpectrumUnitPm;
        /// <summary>
        /// Demod waveform vertical unit, created only for "PM".
        /// </summary>
        private IEnumParameter _demodWfmUnitPm;

        /// <summary>
        /// AF spectrum Y scale type per mode; created only for "FM", "AM" and "PM".
        /// </summary>
        private ScaleTypeEnumParam _yScaleTypeAM;
        private ScaleTypeEnumParam _yScaleTypeFM;
        private ScaleTypeEnumParam _yScaleTypePM;
        /// <summary>
        /// Y axis unit, created only when `measNode` is exactly "PM".
        /// </summary>
        private IEnumParameter _yAxisUnitPM;


        /// <summary>
        /// `measNode` serves both as the suffix source for the base-class name and as the node in
        /// every SCPI header. "FM", "FMSTereo" and "AM" select their own branches. Any other string
        /// takes the PM branches for reference levels 2/3 and Scale/Div 2. The AF spectrum block
        /// further down, however, requires exactly "PM", so any other string gets PM levels but no
        /// unit or scale-type parameters.
        /// </summary>
        public AmplitudeStateFactory(IDataDictionary data, string measNode)
            : base(measNode + "AmplitudeStateFactory")
        {
            // The entries read from this table are unboxed with a `(double)` cast. A missing key
            // throws `NullReferenceException`, and a value boxed as any other numeric type throws
            // `InvalidCastException`.
            Hashtable hahtable = data.SafeGet<Hashtable>("PlatformDatabase");

            //** Ref Level 1
            _referenceLevel1 = new AmplitudeParameter();
            // The key is how other code finds this parameter; the step providers below find their
            // Scale/Div partner the same way, by key.
            _referenceLevel1.Key = "ReferenceLevel1";
            _referenceLevel1.DisplayName = "Ref Level";
            _referenceLevel1.FormatString = "{0:F2} dBm";
            ((IFloatingPointParameter<Double>)_referenceLevel1).Accuracy = AccuracyFactory.Fixed(2);
            // The lower bound is fixed at -170 dBm; the upper bound comes from the platform's
            // "MaxRefLevel" entry.
            _referenceLevel1.MinValue = -170;
            _referenceLevel1.MaxValue = (double)hahtable["MaxRefLevel"];
            _referenceLevel1.Value = _referenceLevel1.DefaultValue = 0;
            // The step provider gets a step of 1 and the knob provider 0.1, both tied to
            // "YScalePerDiv1". A full knob revolution is 24 ticks.
            _referenceLevel1.StepProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv1", 1);
            _referenceLevel1.RpgTicksPerRevolution = 24;
            _referenceLevel1.RpgProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv1", 0.1);

            // For `measNode` "AM" this yields "DISPlay:AM:WINDow1:TRACe:Y[:SCALe]:RLEVel"; the
            // bracketed `:SCALe` is an optional SCPI keyword.
            SetScpiCommand(_referenceLevel1, "DISPlay:" + measNode + ":WINDow1:TRACe:Y[:SCALe]:RLEVel");


            // FM window 2 reference level in hertz, with a range symmetric about zero and a
            // default of 0.
            if (measNode == "FM")
            {
                _referenceLevel2FM = new FrequencyParameter();
                _referenceLevel2FM.Key = "ReferenceLevel2";
                _referenceLevel2FM.DisplayName = "Ref Level";
                _referenceLevel2FM.FormatString = "{0:A4}Hz";
                ((IFloatingPointParameter<Double>)_referenceLevel2FM).Accuracy = AccuracyFactory.Fixed(4);
                // Range is ±1e10 Hz.
                _referenceLevel2FM.MinValue = -10000000000;				// -10 GHz
                _referenceLevel2FM.MaxValue = 10000000000;				// 10 GHz
                _referenceLevel2FM.Value = _referenceLevel2FM.DefaultValue = 0;
                _referenceLevel2FM.StepProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv2", 1);
                _referenceLevel2FM.RpgTicksPerRevolution = 24;
                _referenceLevel2FM.RpgProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv2", 0.1);

                // The header is written out with "FM" here rather than built from `measNode`; the
                // result is the same inside this branch.
                SetScpiCommand(_referenceLevel2FM, "DISPlay:FM:WINDow2:TRACe:Y[:SCALe]:RLEVel");


                //** Ref Level 3
                _referenceLevel3FM = new FrequencyParameter();
                // Window 3 reference level. Unlike window 2 it must stay positive: 1 Hz to 1 GHz,
                // defaulting to 100 kHz.
                _referenceLevel3FM.Key = "ReferenceLevel3";
                _referenceLevel3FM.DisplayName = "Ref Level";
                _referenceLevel3FM.FormatString = "{0:A4}Hz";
                ((IFloatingPointParameter<Double>)_referenceLevel3FM).Accuracy = AccuracyFactory.Fixed(4);
                _referenceLevel3FM.MinValue = 1;								// 1 Hz
                _referenceLevel3FM.MaxValue = 1000000000;						// 1 GHz
                _referenceLevel3FM.Value = _referenceLevel3FM.DefaultValue = 100000;	// 100 kHz
                _referenceLevel3FM.StepProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv3", 1);
                _referenceLevel3FM.RpgTicksPerRevolution = 24;
                _referenceLevel3FM.RpgProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv3", 0.1);

                SetScpiCommand(_referenceLevel3FM, "DISPlay:FM:WINDow3:TRACe:Y[:SCALe]:RLEVel");
            }
            else if (measNode == "FMSTereo")
            {
                // Window 2 reference level for FMSTereo; one parameter object serves windows 2, 5,
                // 8, 11 and 14 through the aliases below.
                _referenceLevel2FMStereo = new FrequencyParameter();
                _referenceLevel2FMStereo.Key = "ReferenceLevel2";
                _referenceLevel2FMStereo.DisplayName = "Ref Level";
                _referenceLevel2FMStereo.FormatString = "{0:A4}Hz";
                ((IFloatingPointParameter<Double>)_referenceLevel2FMStereo).Accuracy = AccuracyFactory.Fixed(4);
                _referenceLevel2FMStereo.MinValue = -10000000000;				// -10 GHz
                _referenceLevel2FMStereo.MaxValue = 10000000000;				// 10 GHz
                _referenceLevel2FMStereo.Value = _referenceLevel2FMStereo.DefaultValue = 0;
                _referenceLevel2FMStereo.StepProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv2", 1);
                _referenceLevel2FMStereo.RpgTicksPerRevolution = 24;
                _referenceLevel2FMStereo.RpgProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv2", 0.1);

                SetScpiCommand(_referenceLevel2FMStereo, "DISPlay:FMSTereo:WINDow2:TRACe:Y[:SCALe]:RLEVel");

                // The aliases pass this same parameter object, so a value set through window 5, 8,
                // 11 or 14 is the one value window 2 shows. The windows step by 3: 2, 5, 8, 11,
                // 14.
                SetScpiCommandAlias(_referenceLevel2FMStereo, "DISPlay:FMSTereo:WINDow5:TRACe:Y[:SCALe]:RLEVel");

                SetScpiCommandAlias(_referenceLevel2FMStereo, "DISPlay:FMSTereo:WINDow8:TRACe:Y[:SCALe]:RLEVel");

                SetScpiCommandAlias(_referenceLevel2FMStereo, "DISPlay:FMSTereo:WINDow11:TRACe:Y[:SCALe]:RLEVel");

                SetScpiCommandAlias(_referenceLevel2FMStereo, "DISPlay:FMSTereo:WINDow14:TRACe:Y[:SCALe]:RLEVel");

                //** Ref Level 3
                _referenceLevel3FMStereo = new FrequencyParameter();
                // Window 3 reference level for FMSTereo, shared in the same way by windows 3, 6,
                // 9, 12 and 15.
                _referenceLevel3FMStereo.Key = "ReferenceLevel3";
                _referenceLevel3FMStereo.DisplayName = "Ref Level";
                _referenceLevel3FMStereo.FormatString = "{0:A4}Hz";
                ((IFloatingPointParameter<Double>)_referenceLevel3FMStereo).Accuracy = AccuracyFactory.Fixed(4);
                _referenceLevel3FMStereo.MinValue = 1;								// 1 Hz
                _referenceLevel3FMStereo.MaxValue = 1000000000;						// 1 GHz
                _referenceLevel3FMStereo.Value = _referenceLevel3FMStereo.DefaultValue = 100000;	// 100 kHz
                _referenceLevel3FMStereo.StepProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv3", 1);
                _referenceLevel3FMStereo.RpgTicksPerRevolution = 24;
                _referenceLevel3FMStereo.RpgProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv3", 0.1);

                SetScpiCommand(_referenceLevel3FMStereo, "DISPlay:FMSTereo:WINDow3:TRACe:Y[:SCALe]:RLEVel");

                // Same alias pattern as window 2, shifted by one: 6, 9, 12, 15.
                SetScpiCommandAlias(_referenceLevel3FMStereo, "DISPlay:FMSTereo:WINDow6:TRACe:Y[:SCALe]:RLEVel");

                SetScpiCommandAlias(_referenceLevel3FMStereo, "DISPlay:FMSTereo:WINDow9:TRACe:Y[:SCALe]:RLEVel");

                SetScpiCommandAlias(_referenceLevel3FMStereo, "DISPlay:FMSTereo:WINDow12:TRACe:Y[:SCALe]:RLEVel");

                SetScpiCommandAlias(_referenceLevel3FMStereo, "DISPlay:FMSTereo:WINDow15:TRACe:Y[:SCALe]:RLEVel");
            }
            else if (measNode == "AM")
            {
                // AM values are plain doubles. The percent sign comes from `FormattedValueSuffix`,
                // not from a unit-aware parameter type.
                _referenceLevel2AM = new DoubleParameter();
                _referenceLevel2AM.Key = "ReferenceLevel2";
                _referenceLevel2AM.DisplayName = "Ref Level";
                _referenceLevel2AM.FormatString = "{0:A4}";
                ((INumericParameter<Double>)_referenceLevel2AM).FormattedValueSuffix = ("%");
                ((IFloatingPointParameter<Double>)_referenceLevel2AM).Accuracy = AccuracyFactory.Fixed(3);

                // AM window 2 spans -100 % to +100 % and defaults to 0.
                _referenceLevel2AM.MinValue = -100;				// -100 % 
                _referenceLevel2AM.MaxValue = 100;				// 100 % 
                _referenceLevel2AM.Value = _referenceLevel2AM.DefaultValue = 0;
                _referenceLevel2AM.StepProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv2", 1);
                _referenceLevel2AM.RpgTicksPerRevolution = 24;
                _referenceLevel2AM.RpgProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv2", 0.1);

                SetScpiCommand(_referenceLevel2AM, "DISPlay:AM:WINDow2:TRACe:Y[:SCALe]:RLEVel");


                //** Ref Level 3
                _referenceLevel3AM = new DoubleParameter();
                _referenceLevel3AM.Key = "ReferenceLevel3";
                _referenceLevel3AM.DisplayName = "Ref Level";
                _referenceLevel3AM.FormatString = "{0:A4}";
                ((INumericParameter<Double>)_referenceLevel3AM).FormattedValueSuffix = ("%");
                ((IFloatingPointParameter<Double>)_referenceLevel3AM).Accuracy = AccuracyFactory.Fixed(3);

                // AM window 3 must be positive: 0.001 % up to 10000 %, defaulting to 100 %.
                _referenceLevel3AM.MinValue = 0.001;				// 0.001 %
                _referenceLevel3AM.MaxValue = 10000;				// 10000 %
                _referenceLevel3AM.Value = _referenceLevel3AM.DefaultValue = 100;	// 100 %
                _referenceLevel3AM.StepProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv3", 1);
                _referenceLevel3AM.RpgTicksPerRevolution = 24;
                _referenceLevel3AM.RpgProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv3", 0.1);

                SetScpiCommand(_referenceLevel3AM, "DISPlay:AM:WINDow3:TRACe:Y[:SCALe]:RLEVel");
            }
            else
            {
                //**PM
                _referenceLevel2PM = new DoubleParameter();
                _referenceLevel2PM.Key = "ReferenceLevel2";
                _referenceLevel2PM.DisplayName = "Ref Level";
                _referenceLevel2PM.FormatString = "{0:A4}";
                ((INumericParameter<Double>)_referenceLevel2PM).FormattedValueSuffix = ("rad");

                // PM window 2 is symmetric at ±1e7 rad with a default of 0. Here the accuracy is
                // set after the value, the reverse of the other branches.
                _referenceLevel2PM.MinValue = -10000000;
                _referenceLevel2PM.MaxValue = 10000000;
                _referenceLevel2PM.Value = _referenceLevel2PM.DefaultValue = 0;
                ((IFloatingPointParameter<Double>)_referenceLevel2PM).Accuracy = AccuracyFactory.Fixed(4);
                _referenceLevel2PM.StepProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv2", 1);
                _referenceLevel2PM.RpgTicksPerRevolution = 24;
                _referenceLevel2PM.RpgProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv2", 0.1);

                SetScpiCommand(_referenceLevel2PM, "DISPlay:PM:WINDow2:TRACe:Y[:SCALe]:RLEVel");


                _referenceLevel3PM = new DoubleParameter();
                // PM window 3 is positive only, from 0.0001 rad to 10000 rad.
                _referenceLevel3PM.Key = "ReferenceLevel3";
                _referenceLevel3PM.DisplayName = "Ref Level";
                _referenceLevel3PM.FormatString = "{0:A4}";
                ((INumericParameter<Double>)_referenceLevel3PM).FormattedValueSuffix = ("rad");

                ((IFloatingPointParameter<Double>)_referenceLevel3PM).Accuracy = AccuracyFactory.Fixed(4);
                _referenceLevel3PM.MinValue = 0.0001;				// 0.0001 rad
                _referenceLevel3PM.MaxValue = 10000;				// 10000 rad
                // Defaults to 6.28 rad, roughly 2π.
                _referenceLevel3PM.Value = _referenceLevel3PM.DefaultValue = 6.28;
                _referenceLevel3PM.StepProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv3", 1);
                _referenceLevel3PM.RpgTicksPerRevolution = 24;
                _referenceLevel3PM.RpgProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv3", 0.1);

                SetScpiCommand(_referenceLevel3PM, "DISPlay:PM:WINDow3:TRACe:Y[:SCALe]:RLEVel");

            }

            //**Scale per division 1
            _scalePerDivision1 = new RelativeAmplitudeParameter();
            // Window 1 Scale/Div in dB: 0.1 to 20, default 10. The reference level providers for
            // window 1 refer to this key.
            _scalePerDivision1.Key = "YScalePerDiv1";
            _scalePerDivision1.DisplayName = "Scale/Div";
            _scalePerDivision1.FormatString = "{0:F2} dB";
            ((IFloatingPointParameter<Double>)_scalePerDivision1).Accuracy = AccuracyFactory.Fixed(1);
            _scalePerDivision1.MinValue = 0.1;
            _scalePerDivision1.MaxValue = 20;
            _scalePerDivision1.Value = _scalePerDivision1.DefaultValue = 10;
            // Buttons step through `LegacyLogarithmicSequenceProvider.L125`. The knob uses
            // `ScalePerDivisionRpgProvider`, unlike the window 2 variants, which use
            // `LogarithmicSequenceProvider(30)`.
            _scalePerDivision1.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider.L125);
            _scalePerDivision1.RpgTicksPerRevolution = 24;
            _scalePerDivision1.RpgProvider = new ScalePerDivisionRpgProvider();

            // Built from `measNode`, so every node gets its own window 1 PDIVision header.
            SetScpiCommand(_scalePerDivision1, "DISPlay:" + measNode + ":WINDow1:TRACe:Y[:SCALe]:PDIVision");

            //**Scale per division 2
            if (measNode == "FM")
            {
                // FM window 2 Scale/Div in whole hertz (Fixed(0)): 1 Hz to 1 GHz, default 15000 Hz
                // per division.
                _scalePerDivision2FM = new FrequencyParameter();
                _scalePerDivision2FM.Key = "YScalePerDiv2";
                _scalePerDivision2FM.DisplayName = "Scale/Div";
                _scalePerDivision2FM.FormatString = "{0:A13}Hz";
                // This text is the MaxValue (1 GHz) spelled out with nine decimals; `Value` is
                // assigned afterwards.
                _scalePerDivision2FM.FormattedValue = "1.000000000 GHz";
                ((IFloatingPointParameter<Double>)_scalePerDivision2FM).Accuracy = AccuracyFactory.Fixed(0);
                _scalePerDivision2FM.MinValue = 1;								// 1 Hz
                _scalePerDivision2FM.MaxValue = 1000000000;						// 1 GHz
                _scalePerDivision2FM.Value = _scalePerDivision2FM.DefaultValue = 15000;
                _scalePerDivision2FM.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider.L125);
                _scalePerDivision2FM.RpgTicksPerRevolution = 24;
                // The knob uses a logarithmic sequence provider built with 30, in place of the 0.1
                // step the reference levels use.
                _scalePerDivision2FM.RpgProvider = new LogarithmicSequenceProvider(30);

                SetScpiCommand(_scalePerDivision2FM, "DISPlay:" + measNode + ":WINDow2:TRACe:Y[:SCALe]:PDIVision");
            }
            else if (measNode == "FMSTereo")
            {
                // Same settings as FM window 2 Scale/Div, shared across windows 2, 5, 8, 11 and 14
                // through the aliases.
                _scalePerDivision2FMStereo = new FrequencyParameter();
                _scalePerDivision2FMStereo.Key = "YScalePerDiv2";
                _scalePerDivision2FMStereo.DisplayName = "Scale/Div";
                _scalePerDivision2FMStereo.FormatString = "{0:A13}Hz";
                _scalePerDivision2FMStereo.FormattedValue = "1.000000000 GHz";
                ((IFloatingPointParameter<Double>)_scalePerDivision2FMStereo).Accuracy = AccuracyFactory.Fixed(0);
                _scalePerDivision2FMStereo.MinValue = 1;								// 1 Hz
                _scalePerDivision2FMStereo.MaxValue = 1000000000;						// 1 GHz
                _scalePerDivision2FMStereo.Value = _scalePerDivision2FMStereo.DefaultValue = 15000;
                _scalePerDivision2FMStereo.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider.L125);
                _scalePerDivision2FMStereo.RpgTicksPerRevolution = 24;
                _scalePerDivision2FMStereo.RpgProvider = new LogarithmicSequenceProvider(30);

                // `measNode` is "FMSTereo" here, so this is
                // "DISPlay:FMSTereo:WINDow2:TRACe:Y[:SCALe]:PDIVision".
                SetScpiCommand(_scalePerDivision2FMStereo, "DISPlay:" + measNode + ":WINDow2:TRACe:Y[:SCALe]:PDIVision");

                SetScpiCommandAlias(_scalePerDivision2FMStereo, "DISPlay:" + measNode + ":WINDow5:TRACe:Y[:SCALe]:PDIVision");

                SetScpiCommandAlias(_scalePerDivision2FMStereo, "DISPlay:" + measNode + ":WINDow8:TRACe:Y[:SCALe]:PDIVision");

                SetScpiCommandAlias(_scalePerDivision2FMStereo, "DISPlay:" + measNode + ":WINDow11:TRACe:Y[:SCALe]:PDIVision");

                SetScpiCommandAlias(_scalePerDivision2FMStereo, "DISPlay:" + measNode + ":WINDow14:TRACe:Y[:SCALe]:PDIVision");

            }
            else if (measNode == "AM")
            {
                // AM window 2 Scale/Div in percent with one decimal: 0.1 % to 1000 %, default 20
                // %.
                _scalePerDivision2AM = new DoubleParameter();
                _scalePerDivision2AM.Key = "YScalePerDiv2";
                _scalePerDivision2AM.DisplayName = "Scale/Div";
                _scalePerDivision2AM.FormatString = "{0:F1}";
                ((INumericParameter<Double>)_scalePerDivision2AM).FormattedValueSuffix = ("%");
                ((IFloatingPointParameter<Double>)_scalePerDivision2AM).Accuracy = AccuracyFactory.Fixed(1);
                _scalePerDivision2AM.MinValue = 0.1;								// 0.1  %
                _scalePerDivision2AM.MaxValue = 1000;								// 1000  %
                _scalePerDivision2AM.Value = _scalePerDivision2AM.DefaultValue = 20;
                _scalePerDivision2AM.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider.L125);
                _scalePerDivision2AM.RpgTicksPerRevolution = 24;
                _scalePerDivision2AM.RpgProvider = new LogarithmicSequenceProvider(30);

                SetScpiCommand(_scalePerDivision2AM, "DISPlay:" + measNode + ":WINDow2:TRACe:Y[:SCALe]:PDIVision");
            }
            else
            {
                //** PM
                _scalePerDivision2PM = new DoubleParameter();
                _scalePerDivision2PM.Key = "YScalePerDiv2";
                _scalePerDivision2PM.DisplayName = "Scale/Div";
                _scalePerDivision2PM.FormatString = "{0:F3}";
                ((INumericParameter<Double>)_scalePerDivision2PM).FormattedValueSuffix = ("rad");

                ((IFloatingPointParameter<Double>)_scalePerDivision2PM).Accuracy = AccuracyFactory.Fixed(3);
                _scalePerDivision2PM.MinValue = 0.001;								// 0.001 rad
                _scalePerDivision2PM.MaxValue = 1000000;							// 1,000,000 rad
                _scalePerDivision2PM.Value = _scalePerDivision2PM.DefaultValue = 1;
                _scalePerDivision2PM.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider.L125);
                _scalePerDivision2PM.RpgTicksPerRevolution = 24;
                _scalePerDivision2PM.RpgProvider = new LogarithmicSequenceProvider(30);

                SetScpiCommand(_scalePerDivision2PM, "DISPlay:" + measNode + ":WINDow2:TRACe:Y[:SCALe]:PDIVision");
            }

            //**Scale per division 3
            _scalePerDivision3 = new RelativeAmplitudeParameter();
            // Window 3 Scale/Div is in dB for every mode and mirrors window 1's range and default.
            _scalePerDivision3.Key = "YScalePerDiv3";
            _scalePerDivision3.DisplayName = "Scale/Div";
            _scalePerDivision3.FormatString = "{0:F2} dB";
            ((IFloatingPointParameter<Double>)_scalePerDivision3).Accuracy = AccuracyFactory.Fixed(1);
            _scalePerDivision3.MinValue = 0.1;
            _scalePerDivision3.MaxValue = 20;
            _scalePerDivision3.Value = _scalePerDivision3.DefaultValue = 10;
            _scalePerDivision3.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider.L125);
            _scalePerDivision3.RpgTicksPerRevolution = 24;
            _scalePerDivision3.RpgProvider = new ScalePerDivisionRpgProvider();

            SetScpiCommand(_scalePerDivision3, "DISPlay:" + measNode + ":WINDow3:TRACe:Y[:SCALe]:PDIVision");

            // FMSTereo shares window 3's Scale/Div with windows 6, 9, 12 and 15, the same group
            // that shares the window 3 reference level.
            if (measNode == "FMSTereo")
            {
                SetScpiCommandAlias(_scalePerDivision3, "DISPlay:" + measNode + ":WINDow6:TRACe:Y[:SCALe]:PDIVision");

                SetScpiCommandAlias(_scalePerDivision3, "DISPlay:" + measNode + ":WINDow9:TRACe:Y[:SCALe]:PDIVision");

                SetScpiCommandAlias(_scalePerDivision3, "DISPlay:" + measNode + ":WINDow12:TRACe:Y[:SCALe]:PDIVision");

                SetScpiCommandAlias(_scalePerDivision3, "DISPlay:" + measNode + ":WINDow15:TRACe:Y[:SCALe]:PDIVision");
            }

            //Position 1
            _refPosition1 = new EnumParameter<YRefPosition>();
            // Reference positions have no display name and no range; the `YRefPosition` enum
            // bounds their values.
            _refPosition1.Key = "YReferencePosition1";
            _refPosition1.Value = _refPosition1.DefaultValue = YRefPosition.Top;
            SetScpiCommand(_refPosition1, "DISPlay:" + measNode + ":WINDow1:TRACe:Y[:SCALe]:RPOSition");

            //Position 2
            _refPosition2 = new EnumParameter<YRefPosition>();
            _refPosition2.Key = "YReferencePosition2";
            // Window 2 defaults to Middle. Its reference levels in every mode default to 0, and
            // all but the FM Hz ones span an equal range either side of zero.
            _refPosition2.Value = _refPosition2.DefaultValue = YRefPosition.Middle;
            SetScpiCommand(_refPosition2, "DISPlay:" + measNode + ":WINDow2:TRACe:Y[:SCALe]:RPOSition");

            // FMSTereo shares window 2's position with windows 5, 8, 11 and 14.
            if (measNode == "FMSTereo")
            {
                SetScpiCommandAlias(_refPosition2, "DISPlay:" + measNode + ":WINDow5:TRACe:Y[:SCALe]:RPOSition");

                SetScpiCommandAlias(_refPosition2, "DISPlay:" + measNode + ":WINDow8:TRACe:Y[:SCALe]:RPOSition");

                SetScpiCommandAlias(_refPosition2, "DISPlay:" + measNode + ":WINDow11:TRACe:Y[:SCALe]:RPOSition");

                SetScpiCommandAlias(_refPosition2, "DISPlay:" + measNode + ":WINDow14:TRACe:Y[:SCALe]:RPOSition");


            }

            //Position 3
            _refPosition3 = new EnumParameter<YRefPosition>();
            _refPosition3.Key = "YReferencePosition3";
            // Window 3 defaults to Top, like window 1.
            _refPosition3.Value = _refPosition3.DefaultValue = YRefPosition.Top;
            SetScpiCommand(_refPosition3, "DISPlay:" + measNode + ":WINDow3:TRACe:Y[:SCALe]:RPOSition");

            // FMSTereo shares window 3's position with windows 6, 9, 12 and 15.
            if (measNode == "FMSTereo")
            {
                SetScpiCommandAlias(_refPosition3, "DISPlay:" + measNode + ":WINDow6:TRACe:Y[:SCALe]:RPOSition");

                SetScpiCommandAlias(_refPosition3, "DISPlay:" + measNode + ":WINDow9:TRACe:Y[:SCALe]:RPOSition");

                SetScpiCommandAlias(_refPosition3, "DISPlay:" + measNode + ":WINDow12:TRACe:Y[:SCALe]:RPOSition");

                SetScpiCommandAlias(_refPosition3, "DISPlay:" + measNode + ":WINDow15:TRACe:Y[:SCALe]:RPOSition");
            }

            //** Internal Preamp Enable State
            double maxpreampfreq = (double)hahtable["PreampMaxFreq"];
            // A "PreampMaxFreq" of exactly 0.0 means the model has no internal preamp. Any other
            // value, negative included, counts as capable.
            bool capable = maxpreampfreq != 0.0;

            // Defaults to off. It is enabled only when capable, and the disabled message is the
            // English no-preamp text.
            _internalPreampState = new BooleanParameter();
            _internalPreampState.Key = "Internal Preamp";
            _internalPreampState.DefaultValue = false;
            _internalPreampState.Value = _internalPreampState.DefaultValue;
            _internalPreampState.DefaultEnableState = capable;
            _internalPreampState.Enabled = _internalPreampState.DefaultEnableState;
            _internalPreampState.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.MODEL_NO_INT_PREAMP);

            // The SCPI binding depends on `IoUtils.InternalPreampAvailable`, not on `capable`. The
            // parameter is created either way, but without this check passing it has no SCPI
            // header.
            if (IoUtils.InternalPreampAvailable)
                SetScpiCommand(_internalPreampState, ScpiStrings.SensPowRfGainStat);


            //** Internal Preamp Band
            _internalPreampBand = new EnumParameter<PreampBand>();
            // The band defaults to Full and shares the preamp state's enable rule and disabled
            // message.
            _internalPreampBand.Key = "Internal Preamp Band";
            _internalPreampBand.Value = _internalPreampBand.DefaultValue = PreampBand.Full;
            _internalPreampBand.DefaultEnableState = capable;
            _internalPreampBand.Enabled = _internalPreampBand.DefaultEnableState;
            _internalPreampBand.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.MODEL_NO_INT_PREAMP);

            // Bound to SCPI under the same availability check as the preamp state.
            if (IoUtils.InternalPreampAvailable)
                SetScpiCommand(_internalPreampBand, ScpiStrings.SensPowRfGainBand);

            // "FMSTereo" has no branch in this chain, so it gets neither a Y scale type nor an AF
            // spectrum unit parameter.
            if (measNode == "FM")
            {
                // Y Scale Type
                _yScaleTypeFM = new ScaleTypeEnumParam();
                // The three modes reuse the key "AF Spectrum Y Scale Type"; only the one for the
                // current node exists. It defaults to Logarithmic.
                _yScaleTypeFM.Key = "AF Spectrum Y Scale Type";
                _yScaleTypeFM.DefaultValue = ScaleType.Logarithmic;
                _yScaleTypeFM.Value = _yScaleTypeFM.DefaultValue;

                // The parameter always exists for FM, but its window 3 SPACing header is
                // registered only when `LicenseUtils.IsOptionAFPLicensed` is true.
                if (LicenseUtils.IsOptionAFPLicensed)
                    SetScpiCommand(_yScaleTypeFM, "DISPlay:" + measNode + ":WINDow3:TRACe:Y[:SCALe]:SPACing");

                //**AF Spectrum Window Vertical Axis Unit
                _afSpectrumUnitFm = new EnumParameter<AfSpectrumUnitFM>();
                // FM's AF spectrum unit defaults to hertz.
                _afSpectrumUnitFm.Key = "AfSpectrumUnitFM";
                _afSpectrumUnitFm.DefaultValue = AfSpectrumUnitFM.Hertz;
                _afSpectrumUnitFm.Value = _afSpectrumUnitFm.DefaultValue;

                // The UNIT header is bound only under WPF presentation, through the overload with
                // two extra boolean flags.
                if (ADemodUtils.IsWpfPresentation())
                    SetScpiCommand(_afSpectrumUnitFm, "UNIT:" + measNode + ":AFSPectrum", true, true);
            }
            else if (measNode == "AM")
            {
                // Y Scale Type
                _yScaleTypeAM = new ScaleTypeEnumParam();
                // AM copy of the Y scale type, with the same key, default and license check as FM.
                _yScaleTypeAM.Key = "AF Spectrum Y Scale Type";
                _yScaleTypeAM.DefaultValue = ScaleType.Logarithmic;
                _yScaleTypeAM.Value = _yScaleTypeAM.DefaultValue;

                if (LicenseUtils.IsOptionAFPLicensed)
                    SetScpiCommand(_yScaleTypeAM, "DISPlay:" + measNode + ":WINDow3:TRACe:Y[:SCALe]:SPACing");

                //**AF Spectrum Window Vertical Axis Unit
                _afSpectrumUnitAm = new EnumParameter<AfSpectrumUnitAM>();
                // AM's AF spectrum unit defaults to percent.
                _afSpectrumUnitAm.Key = "AfSpectrumUnitAM";
                _afSpectrumUnitAm.DefaultValue = AfSpectrumUnitAM.Percent;
                _afSpectrumUnitAm.Value = _afSpectrumUnitAm.DefaultValue;

                if (ADemodUtils.IsWpfPresentation())
                    SetScpiCommand(_afSpectrumUnitAm, "UNIT:" + measNode + ":AFSPectrum", true, true);
            }
            else if (measNode == "PM")
            {

                // Y Scale Type
                _yScaleTypePM = new ScaleTypeEnumParam();
                // PM copy of the Y scale type.
                _yScaleTypePM.Key = "AF Spectrum Y Scale Type";
                _yScaleTypePM.DefaultValue = ScaleType.Logarithmic;
                _yScaleTypePM.Value = _yScaleTypePM.DefaultValue;

                if (LicenseUtils.IsOptionAFPLicensed)
                    SetScpiCommand(_yScaleTypePM, "DISPlay:" + measNode + ":WINDow3:TRACe:Y[:SCALe]:SPACing");

                //**AF Spectrum Window Vertical Axis Unit
                _afSpectrumUnitPm = new EnumParameter<AfSpectrumUnitPM>();
                // PM's AF spectrum unit defaults to radians.
                _afSpectrumUnitPm.Key = "AfSpectrumUnitPM";
                _afSpectrumUnitPm.DefaultValue = AfSpectrumUnitPM.Radian;
                _afSpectrumUnitPm.Value = _afSpectrumUnitPm.DefaultValue;

                if (ADemodUtils.IsWpfPresentation())
                    SetScpiCommand(_afSpectrumUnitPm, "UNIT:" + measNode + ":AFSPectrum", true, true);

                //**Demod Waveform Window Vertical Axis Unit
                _demodWfmUnitPm = new EnumParameter<DemodWfmUnitPM>();
                // The demodulated waveform unit exists only for PM, defaults to radians, and is
                // bound to the "UNIT:PM:DEMod" header only under WPF presentation.
                _demodWfmUnitPm.Key = "DemodWaveformUnitPM";
                _demodWfmUnitPm.DefaultValue = DemodWfmUnitPM.Radian;
                _demodWfmUnitPm.Value = _demodWfmUnitPm.DefaultValue;

                if (ADemodUtils.IsWpfPresentation())
                    SetScpiCommand(_demodWfmUnitPm, "UNIT:" + measNode + ":DEMod", true, true);
            }

            //**Y Axis Unit, PM only
            if (measNode == "PM")
            {
                // PM-only Y axis unit, defaulting to radians.
                _yAxisUnitPM = new EnumParameter<enumYAxisUnitPM>();
                _yAxisUnitPM.Key = "YAxisUnit";
                _yAxisUnitPM.DefaultValue = enumYAxisUnitPM.Radian;
                _yAxisUnitPM.Value = _yAxisUnitPM.DefaultValue;

                // Bound to "[:SENSe]:PM:UNIT:POWer" only when the AFP option is licensed; without
                // it the parameter exists but has no SCPI header.
                if (LicenseUtils.IsOptionAFPLicensed)
                    SetScpiCommand(_yAxisUnitPM, "[:SENSe]:PM:UNIT:POWer", true, true);

            }



        }
    }//class
}
