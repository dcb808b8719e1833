/*
 * Creates and configures the parameter objects for a power-versus-time measurement setup: timing
 * margins, noise handling, ramp time limits, off-power limits, ramp threshold levels, trace length
 * and an all-off-power diagnostic flag. The constructor runs three steps in a fixed order.
 * Initialize creates every object and sets its display, formatting, stepping, save/recall and SCPI
 * command. BindKey then gives each one its settings key, and SetMinMaxDefValue finally sets the
 * default, current value and limits of each numeric one. Later steps overwrite some values from
 * earlier ones, so a key or value holds the last assignment made to it.
 */
using BriroDor.Application;
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.ComponentModel;

namespace BriroDor.Measurements.LtePvT
{


    /// <summary>
    /// Holds one object per setup setting in protected fields, so derived factories can reach the
    /// same objects after the base constructor has run.
    /// </summary>
    [DesignerCategory("")]
    public class StateFactoryMeasSetup : StateFactoryBase
    {

        #region Member Variables
        /// <summary>
        /// Capture margin for display, hidden from the customer, with no SCPI command set here; its
        /// range is 0 to 10 ms and its default is 200 µs.
        /// </summary>
        protected ITimeParameter m_DisplayMarginTime;
        /// <summary>
        /// Extra capture before the burst, hidden from the customer; its range is 0 to 10 ms and
        /// its default is 300 µs.
        /// </summary>
        protected ITimeParameter m_ExtraHeadingCaptureTime;
        /// <summary>
        /// Extra capture after the burst, hidden from the customer; its range is 0 to 100 ms and
        /// its default is 5 ms, wider than the heading range.
        /// </summary>
        protected ITimeParameter m_ExtraTrailingCaptureTime;
        /// <summary>
        /// Noise floor in dBm, visible as "Noise Floor", ranging from -200 to 0 and defaulting to
        /// -60; no SCPI command is attached in this file.
        /// </summary>
        protected IAmplitudeParameter m_NoiseFloor;
        /// <summary>
        /// Noise correction switch, reachable over SCPI and saved with the instrument state,
        /// starting as false.
        /// </summary>
        protected IBooleanParameter m_noiseCorrection;
        /// <summary>
        /// Flag that is not saved or recalled (SaveRecallType None) and gets no SCPI path in this
        /// file; it starts as false.
        /// </summary>
        protected IBooleanParameter m_noisePowAcqNeeded;
        /// <summary>
        /// Same handling as m_noisePowAcqNeeded: not saved or recalled, no SCPI path here, starting
        /// false.
        /// </summary>
        protected IBooleanParameter m_predictedDANLAcqNeeded;
        /// <summary>
        /// Upper limit on ramp-up time; its range is 1 µs to 100 µs and its default is 17 µs.
        /// </summary>
        protected ITimeParameter m_MaxRampUpTime;
        /// <summary>
        /// Upper limit on ramp-down time, with the same range, default and stepping as
        /// m_MaxRampUpTime.
        /// </summary>
        protected ITimeParameter m_MaxRampDownTime;
        /// <summary>
        /// Downlink off-power limit held as a plain double, shown with the suffix dBm/MHz; its
        /// range is -150 to 0 and its default is -85.
        /// </summary>
        protected IDoubleParameter m_BTSOffPower;
        /// <summary>
        /// Uplink off-power limit, declared as IDoubleParameter but created as AmplitudeParameter,
        /// so casts to amplitude interfaces work on it; its range is -150 to 0 and its default is
        /// -50.
        /// </summary>
        protected IDoubleParameter m_UEOffPower;
        /// <summary>
        /// The four threshold levels form mirrored pairs: ramp up runs from -20 dB (start) to
        /// -0.915 dB (end), and ramp down runs from -0.915 dB back to -20 dB. Each level is limited
        /// to -120..0 dB.
        /// </summary>
        protected IRelativeAmplitudeParameter m_UpStartLevel;
        protected IRelativeAmplitudeParameter m_UpEndLevel;
        protected IRelativeAmplitudeParameter m_DownStartLevel;
        protected IRelativeAmplitudeParameter m_DownEndLevel;
        /// <summary>
        /// Ramp search length, with the same 1 µs to 100 µs range and 17 µs default as the ramp
        /// time limits.
        /// </summary>
        protected ITimeParameter m_RampTimeLength;
        /// <summary>
        /// Number of trace points, an integer from 50 up to 1048576 (2^20), defaulting to the
        /// maximum; it is neither saved nor recalled.
        /// </summary>
        protected IIntParameter m_PointsInResultTrace;
        /// <summary>
        /// Diagnostic flag that defaults to true. It is the only parameter whose default and value
        /// are set in Initialize rather than in SetMinMaxDefValue.
        /// </summary>
        protected IBooleanParameter _allOffPowerState;
        #endregion

        /// <summary>
        /// The name defaults to "MeasSetupParamsStateFactory" and goes to the base constructor
        /// before any parameter exists. The data argument is handed to Initialize.
        /// </summary>
        public StateFactoryMeasSetup(BriroDor.InstInterfaces.IDataDictionary data, string name = "MeasSetupParamsStateFactory") : base(name)
        {
            // Must run first, because BindKey and SetMinMaxDefValue cast the fields and would
            // throw NullReferenceException on any field still unset. Initialize is virtual, so an
            // override in a derived class runs here, before that class's own constructor body.
            this.Initialize(data);
            // Runs after Initialize and replaces the keys Initialize gave the three boolean flags.
            // For example, m_noiseCorrection ends up keyed "PVTNoiseCorrection", not
            // "m_noiseCorrection".
            this.BindKey();
            // Runs last, so its defaults decide the starting values. For example,
            // m_PointsInResultTrace is first formatted as "2000" but ends with Value 1048576.
            this.SetMinMaxDefValue();
            
        }

        #region Initialize

        /// <summary>
        /// Each field is cast to many interfaces (IScpiFactoryObject, IDataObject,
        /// INumericParameter and others). Any concrete class put into a field must implement every
        /// interface it is cast to here, or construction throws InvalidCastException.
        /// </summary>
        protected virtual void Initialize(BriroDor.InstInterfaces.IDataDictionary data)
        {
            // All time parameters use the same "{0:A3}s" format string and initial "100 ns" text.
            // SetMinMaxDefValue later replaces their values.
            this.m_DisplayMarginTime = new TimeParameter();
            this.m_ExtraHeadingCaptureTime = new TimeParameter();
            this.m_ExtraTrailingCaptureTime = new TimeParameter();

            // The noise floor is the only parameter here whose InternalUnit is set explicitly, to
            // dBm.
            this.m_NoiseFloor = new AmplitudeParameter();

            // The three booleans get WrapAround true and an initial value of false. Their keys set
            // below are temporary until BindKey runs.
            this.m_noiseCorrection = new BooleanParameter();
            this.m_noisePowAcqNeeded = new BooleanParameter();
            this.m_predictedDANLAcqNeeded = new BooleanParameter();
            // The time limits step by 1 µs per increment and 0.1 µs per knob click, with accuracy
            // fixed at 7 digits.
            this.m_MaxRampUpTime = new TimeParameter();

            this.m_MaxRampDownTime = new TimeParameter();

            // Both off-power limits step by 10 per increment and 1 per knob click.
            this.m_BTSOffPower = new DoubleParameter();

            // Its format uses the dBm suffix in the string itself, while the downlink limit uses
            // FormattedValueSuffix instead.
            this.m_UEOffPower = new AmplitudeParameter();

            // All four levels are RelativeAmplitudeParameter objects formatted in dB, stepping by
            // 10 per increment and 1 per knob click, with 7-digit accuracy.
            this.m_UpStartLevel = new RelativeAmplitudeParameter();
            this.m_UpEndLevel = new RelativeAmplitudeParameter();
            this.m_DownStartLevel = new RelativeAmplitudeParameter();
            this.m_DownEndLevel = new RelativeAmplitudeParameter();
            // Its stepping and accuracy match the ramp time limits, so all three times move in the
            // same increments.
            this.m_RampTimeLength = new TimeParameter();
            // The trace-point count is the only integer parameter; it uses "{0:D}" formatting and
            // has no SCPI command in this file.
            this.m_PointsInResultTrace = new IntParameter();
            ((IScpiFactoryObject)m_DisplayMarginTime).CustomerVisible = false;
            ((IDataObject)m_DisplayMarginTime).DisplayName = "";
            ((IDynamicMinMax<double, IDoubleParameter>)m_DisplayMarginTime).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)m_DisplayMarginTime).DynamicMin = null;
            ((INumericParameter)m_DisplayMarginTime).EntryQuantizer = null;
            ((IDataObject)m_DisplayMarginTime).FormatString = "{0:A3}s";
            ((IParameter)m_DisplayMarginTime).FormattedValue = "100 ns";
            ((IFloatingPointParameter<double>)m_DisplayMarginTime).NanAllowed = false;
            ((ISetting)m_DisplayMarginTime).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            ((IScpiFactoryObject)m_ExtraHeadingCaptureTime).CustomerVisible = false;
            ((IDataObject)m_ExtraHeadingCaptureTime).DisplayName = "";
            ((IDynamicMinMax<double, IDoubleParameter>)m_ExtraHeadingCaptureTime).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)m_ExtraHeadingCaptureTime).DynamicMin = null;
            ((INumericParameter)m_ExtraHeadingCaptureTime).EntryQuantizer = null;
            ((IDataObject)m_ExtraHeadingCaptureTime).FormatString = "{0:A3}s";
            ((IParameter)m_ExtraHeadingCaptureTime).FormattedValue = "100 ns";
            ((IFloatingPointParameter<double>)m_ExtraHeadingCaptureTime).NanAllowed = false;
            ((ISetting)m_ExtraHeadingCaptureTime).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            ((IScpiFactoryObject)m_ExtraTrailingCaptureTime).CustomerVisible = false;
            ((IDataObject)m_ExtraTrailingCaptureTime).DisplayName = "";
            ((IDynamicMinMax<double, IDoubleParameter>)m_ExtraTrailingCaptureTime).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)m_ExtraTrailingCaptureTime).DynamicMin = null;
            ((INumericParameter)m_ExtraTrailingCaptureTime).EntryQuantizer = null;
            ((IDataObject)m_ExtraTrailingCaptureTime).FormatString = "{0:A3}s";
            ((IParameter)m_ExtraTrailingCaptureTime).FormattedValue = "100 ns";
            ((IFloatingPointParameter<double>)m_ExtraTrailingCaptureTime).NanAllowed = false;
            ((ISetting)m_ExtraTrailingCaptureTime).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            ((IScpiFactoryObject)m_NoiseFloor).CustomerVisible = true;
            ((IDataObject)m_NoiseFloor).DisplayName = "Noise Floor";
            ((IDynamicMinMax<double, IDoubleParameter>)m_NoiseFloor).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)m_NoiseFloor).DynamicMin = null;
            ((INumericParameter)m_NoiseFloor).EntryQuantizer = null;
            ((IDataObject)m_NoiseFloor).FormatString = "{0:A5}dBm";
            ((IParameter)m_NoiseFloor).FormattedValue = "-60.0 dBm";
            ((IAmplitudeBaseParameter)m_NoiseFloor).InternalUnit = AntennaAmplitudeUnit.dBm;
            ((IFloatingPointParameter<double>)m_NoiseFloor).NanAllowed = false;
            ((ISetting)m_NoiseFloor).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            ((IScpiFactoryObject)m_PointsInResultTrace).CustomerVisible = true;
            ((IDataObject)m_PointsInResultTrace).DisplayName = "Points In Trace";
            ((INumericParameter)m_PointsInResultTrace).EntryQuantizer = null;
            ((IDataObject)m_PointsInResultTrace).FormatString = "{0:D}";
            ((IParameter)m_PointsInResultTrace).FormattedValue = "2000";
            ((ISetting)m_PointsInResultTrace).SaveRecallType = SettingSaveRecallType.None;
            ((IScpiFactoryObject)m_noiseCorrection).CustomerVisible = true;
            ((IScpiFactoryObject)m_noiseCorrection).DisabledErrorMessage = "";
            ((IDataObject)m_noiseCorrection).DisplayName = "";
            ((IDataObject)m_noiseCorrection).FormatProvider = null;
            ((IParameter)m_noiseCorrection).FormattedValue = "Off";
            ((ISetting)m_noiseCorrection).Key = "m_noiseCorrection";
            ((ISetting)m_noiseCorrection).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            // Null command and query are passed to _scpiExtender first; the this.SetScpiCommand
            // call below is what gives this switch its SCPI path.
            _scpiExtender.SetScpiCommand(m_noiseCorrection, null);
            // Only the query is set to null here; no other call in this file sets a query for this
            // switch.
            _scpiExtender.SetScpiQuery(m_noiseCorrection, null);
            ((IParameter<bool>)m_noiseCorrection).Value = false;
            ((IWrapAround)m_noiseCorrection).WrapAround = true;
            ((ISetting)m_noiseCorrection).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            // In SCPI notation, bracketed nodes are optional, so both [:SENSe] and [:AUTO] may be
            // left out of the command.
            this.SetScpiCommand(m_noiseCorrection, "[:SENSe]:PVTime:CORRection:NOISe[:AUTO]");
            ((IScpiFactoryObject)m_noisePowAcqNeeded).CustomerVisible = true;
            ((IScpiFactoryObject)m_noisePowAcqNeeded).DisabledErrorMessage = "";
            ((IDataObject)m_noisePowAcqNeeded).DisplayName = "";
            ((IDataObject)m_noisePowAcqNeeded).FormatProvider = null;
            ((IParameter)m_noisePowAcqNeeded).FormattedValue = "Off";
            ((ISetting)m_noisePowAcqNeeded).Key = "m_noisePowAcqNeeded";
            ((ISetting)m_noisePowAcqNeeded).SaveRecallType = SettingSaveRecallType.None;
            // Unlike m_noiseCorrection, this flag gets only these null calls and no later
            // SetScpiCommand.
            this._scpiExtender.SetScpiCommand(m_noisePowAcqNeeded, null);
            this._scpiExtender.SetScpiQuery(m_noisePowAcqNeeded, null);
            ((IParameter<bool>)m_noisePowAcqNeeded).Value = false;
            ((IWrapAround)m_noisePowAcqNeeded).WrapAround = true;
            ((IScpiFactoryObject)m_predictedDANLAcqNeeded).CustomerVisible = true;
            ((IScpiFactoryObject)m_predictedDANLAcqNeeded).DisabledErrorMessage = "";
            ((IDataObject)m_predictedDANLAcqNeeded).DisplayName = "";
            ((IDataObject)m_predictedDANLAcqNeeded).FormatProvider = null;
            ((IParameter)m_predictedDANLAcqNeeded).FormattedValue = "Off";
            ((ISetting)m_predictedDANLAcqNeeded).Key = "m_predictedDANLAcqNeeded";
            ((ISetting)m_predictedDANLAcqNeeded).SaveRecallType = SettingSaveRecallType.None;
            // Like m_noisePowAcqNeeded, this flag gets null command and query and no SCPI path
            // anywhere in this file.
            _scpiExtender.SetScpiCommand(m_predictedDANLAcqNeeded, null);
            _scpiExtender.SetScpiQuery(m_predictedDANLAcqNeeded, null);
            ((IParameter<bool>)m_predictedDANLAcqNeeded).Value = false;
            ((IWrapAround)m_predictedDANLAcqNeeded).WrapAround = true;
            ((IScpiFactoryObject)m_MaxRampUpTime).CustomerVisible = true;
            ((IDataObject)m_MaxRampUpTime).DisplayName = "Max Ramp Up Time";
            ((IDynamicMinMax<double, IDoubleParameter>)m_MaxRampUpTime).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)m_MaxRampUpTime).DynamicMin = null;
            ((INumericParameter)m_MaxRampUpTime).EntryQuantizer = null;
            ((IDataObject)m_MaxRampUpTime).FormatString = "{0:A3}s";
            ((IParameter)m_MaxRampUpTime).FormattedValue = "100 ns";
            ((IFloatingPointParameter<double>)m_MaxRampUpTime).NanAllowed = false;
            ((INumericParameter)m_MaxRampUpTime).StepProvider = new ConstantStepProvider(0.000001);
            ((INumericParameter)m_MaxRampUpTime).RpgProvider = new ConstantStepProvider(0.0000001);
            ((IFloatingPointParameter<double>)m_MaxRampUpTime).Accuracy = AccuracyFactory.Fixed(7);
            ((ISetting)m_MaxRampUpTime).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            // The ramp-up and ramp-down limits differ only in the last node: URTime here and
            // DRTime below.
            this.SetScpiCommand(m_MaxRampUpTime, "[:SENSe]:PVTime:LIMit:RAMP:URTime");
            ((IScpiFactoryObject)m_MaxRampDownTime).CustomerVisible = true;
            ((IDataObject)m_MaxRampDownTime).DisplayName = "Max Ramp Down Time";
            ((IDynamicMinMax<double, IDoubleParameter>)m_MaxRampDownTime).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)m_MaxRampDownTime).DynamicMin = null;
            ((INumericParameter)m_MaxRampDownTime).EntryQuantizer = null;
            ((IDataObject)m_MaxRampDownTime).FormatString = "{0:A3}s";
            ((IParameter)m_MaxRampDownTime).FormattedValue = "100 ns";
            ((IFloatingPointParameter<double>)m_MaxRampDownTime).NanAllowed = false;
            ((INumericParameter)m_MaxRampDownTime).StepProvider = new ConstantStepProvider(0.000001);
            ((INumericParameter)m_MaxRampDownTime).RpgProvider = new ConstantStepProvider(0.0000001);
            ((IFloatingPointParameter<double>)m_MaxRampDownTime).Accuracy = (AccuracyFactory.Fixed(7));
            ((ISetting)m_MaxRampDownTime).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            // Pairs with the URTime command above; both sit under :LIMit:RAMP.
            this.SetScpiCommand(m_MaxRampDownTime, "[:SENSe]:PVTime:LIMit:RAMP:DRTime");
            ((IScpiFactoryObject)m_BTSOffPower).CustomerVisible = true;
            ((IDataObject)m_BTSOffPower).DisplayName = "Downlink Off Power";
            ((IDynamicMinMax<double, IDoubleParameter>)m_BTSOffPower).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)m_BTSOffPower).DynamicMin = null;
            ((INumericParameter)m_BTSOffPower).EntryQuantizer = null;
            ((IDataObject)m_BTSOffPower).FormatString = "{0:F2}";
            ((IParameter)m_BTSOffPower).FormattedValue = "0.0";
            ((INumericParameter)m_BTSOffPower).FormattedValueSuffix = "dBm/MHz";
            ((IFloatingPointParameter<double>)m_BTSOffPower).NanAllowed = false;
            ((INumericParameter)m_BTSOffPower).StepProvider = new ConstantStepProvider(10.0);
            ((INumericParameter)m_BTSOffPower).RpgProvider = new ConstantStepProvider(1.0);
            ((ISetting)m_BTSOffPower).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            // The downlink and uplink off-power limits share :LIMit:POFF and differ in their last
            // node, DLINk or ULINk.
            this.SetScpiCommand(m_BTSOffPower, "[:SENSe]:PVTime:LIMit:POFF:DLINk");
            ((IScpiFactoryObject)m_UEOffPower).CustomerVisible = true;
            ((IDataObject)m_UEOffPower).DisplayName = "Uplink Off Power";
            ((IDynamicMinMax<double, IDoubleParameter>)m_UEOffPower).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)m_UEOffPower).DynamicMin = null;
            ((INumericParameter)m_UEOffPower).EntryQuantizer = null;
            ((IDataObject)m_UEOffPower).FormatString = "{0:A4}dBm";
            ((IParameter)m_UEOffPower).FormattedValue = "-50.0 dBm";
            ((IFloatingPointParameter<double>)m_UEOffPower).NanAllowed = false;
            ((INumericParameter)m_UEOffPower).StepProvider = new ConstantStepProvider(10.0);
            ((INumericParameter)m_UEOffPower).RpgProvider = new ConstantStepProvider(1.0);
            ((ISetting)m_UEOffPower).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            // The uplink limit's SCPI path comes last in its block, after its stepping and save
            // type are set.
            this.SetScpiCommand(m_UEOffPower, "[:SENSe]:PVTime:LIMit:POFF:ULINk");
            ((IScpiFactoryObject)m_UpStartLevel).CustomerVisible = true;
            ((IDataObject)m_UpStartLevel).DisplayName = "Ramp Up Start Level";
            ((IDynamicMinMax<double, IDoubleParameter>)m_UpStartLevel).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)m_UpStartLevel).DynamicMin = null;
            ((INumericParameter)m_UpStartLevel).EntryQuantizer = null;
            ((IDataObject)m_UpStartLevel).FormatString = "{0:A4}dB";
            ((IParameter)m_UpStartLevel).FormattedValue = "-20.000 dB";
            ((IFloatingPointParameter<double>)m_UpStartLevel).NanAllowed = false;
            ((INumericParameter)m_UpStartLevel).StepProvider = new ConstantStepProvider(10.0);
            ((INumericParameter)m_UpStartLevel).RpgProvider = new ConstantStepProvider(1.0);
            ((IFloatingPointParameter<double>)m_UpStartLevel).Accuracy = (AccuracyFactory.Fixed(7));
            ((ISetting)m_UpStartLevel).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            // The four threshold commands differ only in direction (UP or DOWN) and end (STARt or
            // END), matching the mirrored default levels.
            this.SetScpiCommand(m_UpStartLevel, "[:SENSe]:PVTime:THReshold:UP:STARt");
            ((IScpiFactoryObject)m_UpEndLevel).CustomerVisible = true;
            ((IDataObject)m_UpEndLevel).DisplayName = "Ramp Up End Level";
            ((IDynamicMinMax<double, IDoubleParameter>)m_UpEndLevel).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)m_UpEndLevel).DynamicMin = null;
            ((INumericParameter)m_UpEndLevel).EntryQuantizer = null;
            ((IDataObject)m_UpEndLevel).FormatString = "{0:A4}dB";
            ((IParameter)m_UpEndLevel).FormattedValue = "-0.915 dB";
            ((IFloatingPointParameter<double>)m_UpEndLevel).NanAllowed = false;
            ((INumericParameter)m_UpEndLevel).StepProvider = new ConstantStepProvider(10.0);
            ((INumericParameter)m_UpEndLevel).RpgProvider = new ConstantStepProvider(1.0);
            ((IFloatingPointParameter<double>)m_UpEndLevel).Accuracy = (AccuracyFactory.Fixed(7));
            ((ISetting)m_UpEndLevel).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            // Gets the -0.915 dB default in SetMinMaxDefValue, the same as the ramp-down start
            // level.
            this.SetScpiCommand(m_UpEndLevel, "[:SENSe]:PVTime:THReshold:UP:END");
            ((IScpiFactoryObject)m_DownStartLevel).CustomerVisible = true;
            ((IDataObject)m_DownStartLevel).DisplayName = "Ramp Down Start Level";
            ((IDynamicMinMax<double, IDoubleParameter>)m_DownStartLevel).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)m_DownStartLevel).DynamicMin = null;
            ((INumericParameter)m_DownStartLevel).EntryQuantizer = null;
            ((IDataObject)m_DownStartLevel).FormatString = "{0:A4}dB";
            ((IParameter)m_DownStartLevel).FormattedValue = "-0.915 dB";
            ((IFloatingPointParameter<double>)m_DownStartLevel).NanAllowed = false;
            ((INumericParameter)m_DownStartLevel).StepProvider = new ConstantStepProvider(10.0);
            ((INumericParameter)m_DownStartLevel).RpgProvider = new ConstantStepProvider(1.0);
            ((IFloatingPointParameter<double>)m_DownStartLevel).Accuracy = (AccuracyFactory.Fixed(7));
            ((ISetting)m_DownStartLevel).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            // Starts the ramp down at the level where the ramp up ends, -0.915 dB.
            this.SetScpiCommand(m_DownStartLevel, "[:SENSe]:PVTime:THReshold:DOWN:STARt");
            ((IScpiFactoryObject)m_DownEndLevel).CustomerVisible = true;
            ((IDataObject)m_DownEndLevel).DisplayName = "Ramp Down End Level";
            ((IDynamicMinMax<double, IDoubleParameter>)m_DownEndLevel).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)m_DownEndLevel).DynamicMin = null;
            ((INumericParameter)m_DownEndLevel).EntryQuantizer = null;
            ((IDataObject)m_DownEndLevel).FormatString = "{0:A4}dB";
            ((IParameter)m_DownEndLevel).FormattedValue = "-20.000 dB";
            ((IFloatingPointParameter<double>)m_DownEndLevel).NanAllowed = false;
            ((INumericParameter)m_DownEndLevel).StepProvider = new ConstantStepProvider(10.0);
            ((INumericParameter)m_DownEndLevel).RpgProvider = new ConstantStepProvider(1.0);
            ((IFloatingPointParameter<double>)m_DownEndLevel).Accuracy = (AccuracyFactory.Fixed(7));
            ((ISetting)m_DownEndLevel).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            // Ends the ramp down at -20 dB, mirroring the ramp-up start level.
            this.SetScpiCommand(m_DownEndLevel, "[:SENSe]:PVTime:THReshold:DOWN:END");
            ((IScpiFactoryObject)m_RampTimeLength).CustomerVisible = true;
            ((IDataObject)m_RampTimeLength).DisplayName = "Ramp Time Length";
            ((IDynamicMinMax<double, IDoubleParameter>)m_RampTimeLength).DynamicMax = null;
            ((IDynamicMinMax<double, IDoubleParameter>)m_RampTimeLength).DynamicMin = null;
            ((INumericParameter)m_RampTimeLength).EntryQuantizer = null;
            ((IDataObject)m_RampTimeLength).FormatString = "{0:A3}s";
            ((IParameter)m_RampTimeLength).FormattedValue = "100 ns";
            ((IFloatingPointParameter<double>)m_RampTimeLength).NanAllowed = false;
            ((INumericParameter)m_RampTimeLength).StepProvider = new ConstantStepProvider(0.000001);
            ((INumericParameter)m_RampTimeLength).RpgProvider = new ConstantStepProvider(0.0000001);
            ((IFloatingPointParameter<double>)m_RampTimeLength).Accuracy = (AccuracyFactory.Fixed(7));
            ((ISetting)m_RampTimeLength).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            // Sits under :RAMP:SEARch, unlike the two ramp time limits, which sit under
            // :LIMit:RAMP.
            this.SetScpiCommand(m_RampTimeLength, "[:SENSe]:PVTime:RAMP:SEARch:LENGth");
            // Created here rather than with the other objects at the top, so it must stay below
            // them and above BindKey, which sets its key.
            this._allOffPowerState = new BooleanParameter();
            ((IDataObject)_allOffPowerState).DisplayName = "AllOffPowerState";
            ((IParameter<bool>)_allOffPowerState).DefaultValue = true;
            ((IParameter<bool>)_allOffPowerState).Value = ((IParameter<bool>)_allOffPowerState).DefaultValue;
            ((ISetting)_allOffPowerState).SaveRecallType = SettingSaveRecallType.InstrumentOnly;
            // Under :DIAGnostic rather than [:SENSe]; the optional [:STATe] node may be left out.
            this.SetScpiCommand(_allOffPowerState, ":DIAGnostic:PVTime:POFF:ALL[:STATe]");
        }

        #endregion

        private void CopyToScpiArray(IParameterArray array, SAListParameterArray<double> scpiListArray, Type elementType, int indexOfScpiArray)
        {
        }
        /// <summary>
        /// Keys for the numeric parameters use a "PvT_" prefix, while the three boolean flags use
        /// "PVT" with no underscore. Code that looks up settings by key must use these exact
        /// strings.
        /// </summary>
        private void BindKey()
        {
            ((ISetting)this.m_DisplayMarginTime).Key = "PvT_DisplayMarginTime";
            ((ISetting)this.m_ExtraHeadingCaptureTime).Key = "PvT_ExtraHeadingCaptureTime";
            ((ISetting)this.m_ExtraTrailingCaptureTime).Key = "PvT_ExtraTrailingCaptureTime";
            ((ISetting)this.m_NoiseFloor).Key = "PvT_NoiseFloor";
            ((ISetting)this.m_noiseCorrection).Key = "PVTNoiseCorrection";
            ((ISetting)this.m_noisePowAcqNeeded).Key = "PVTNoisePowerAcquisitionNeeded";
            ((ISetting)this.m_predictedDANLAcqNeeded).Key = "PVTPredictedDANLAcqNeeded";
            ((ISetting)this.m_MaxRampUpTime).Key = "PvT_MaxRampUpTime";
            ((ISetting)this.m_MaxRampDownTime).Key = "PvT_MaxRampDownTime";
            ((ISetting)this.m_BTSOffPower).Key = "PvT_BTSOffPower";
            ((ISetting)this.m_UEOffPower).Key = "PvT_UEOffPower";
            ((ISetting)this.m_UpStartLevel).Key = "PvT_UpStartLevel";
            ((ISetting)this.m_UpEndLevel).Key = "PvT_UpEndLevel";
            ((ISetting)this.m_DownStartLevel).Key = "PvT_DownStartLevel";
            ((ISetting)this.m_DownEndLevel).Key = "PvT_DownEndLevel";
            ((ISetting)this.m_RampTimeLength).Key = "PvT_RampTimeLength";
            ((ISetting)this.m_PointsInResultTrace).Key = "PvT_PointsInResultTrace";

            ((ISetting)this._allOffPowerState).Key = "PvT_AllOffPowerState";
        }
        /// <summary>
        /// For each numeric parameter, DefaultValue is set first and Value is then copied from it,
        /// followed by MaxValue and MinValue. Worked times in seconds: 0.0002 is 200 µs, 0.000017
        /// is 17 µs, 0.0001 is 100 µs and 0.000001 is 1 µs.
        /// </summary>
        private void SetMinMaxDefValue()
        {
            ((IParameter<double>)this.m_DisplayMarginTime).DefaultValue = 0.0002d;
            ((IParameter<double>)this.m_DisplayMarginTime).Value = ((IParameter<double>)this.m_DisplayMarginTime).DefaultValue;
            ((INumericParameter<double>)this.m_DisplayMarginTime).MaxValue = 0.01d;
            ((INumericParameter<double>)this.m_DisplayMarginTime).MinValue = 0d;
            ((IParameter<double>)this.m_ExtraHeadingCaptureTime).DefaultValue = 0.0003d;
            ((IParameter<double>)this.m_ExtraHeadingCaptureTime).Value = ((IParameter<double>)this.m_ExtraHeadingCaptureTime).DefaultValue;
            ((INumericParameter<double>)this.m_ExtraHeadingCaptureTime).MaxValue = 0.01d;
            ((INumericParameter<double>)this.m_ExtraHeadingCaptureTime).MinValue = 0d;
            ((IParameter<double>)this.m_ExtraTrailingCaptureTime).DefaultValue = 0.005d;
            ((IParameter<double>)this.m_ExtraTrailingCaptureTime).Value = ((IParameter<double>)this.m_ExtraTrailingCaptureTime).DefaultValue;
            ((INumericParameter<double>)this.m_ExtraTrailingCaptureTime).MaxValue = 0.1d;
            ((INumericParameter<double>)this.m_ExtraTrailingCaptureTime).MinValue = 0d;
            ((IParameter<double>)this.m_NoiseFloor).DefaultValue = -60d;
            ((IParameter<double>)this.m_NoiseFloor).Value = ((IParameter<double>)this.m_NoiseFloor).DefaultValue;
            ((INumericParameter<double>)this.m_NoiseFloor).MaxValue = 0d;
            ((INumericParameter<double>)this.m_NoiseFloor).MinValue = -200d;
            ((IParameter<int>)this.m_PointsInResultTrace).DefaultValue = 1048576;
            ((IParameter<int>)this.m_PointsInResultTrace).Value = ((IParameter<int>)this.m_PointsInResultTrace).DefaultValue;
            ((INumericParameter<int>)this.m_PointsInResultTrace).MaxValue = 1048576;
            ((INumericParameter<int>)this.m_PointsInResultTrace).MinValue = 50;
            ((IParameter<double>)this.m_MaxRampDownTime).DefaultValue = 0.000017;
            ((IParameter<double>)this.m_MaxRampDownTime).Value = ((IParameter<double>)this.m_MaxRampDownTime).DefaultValue;
            ((INumericParameter<double>)this.m_MaxRampDownTime).MaxValue = 0.0001;
            ((INumericParameter<double>)this.m_MaxRampDownTime).MinValue = 0.000001;
            ((IParameter<double>)this.m_MaxRampUpTime).DefaultValue = 0.000017;
            ((IParameter<double>)this.m_MaxRampUpTime).Value = ((IParameter<double>)this.m_MaxRampUpTime).DefaultValue;
            ((INumericParameter<double>)this.m_MaxRampUpTime).MaxValue = 0.0001;
            ((INumericParameter<double>)this.m_MaxRampUpTime).MinValue = 0.000001;
            ((IParameter<double>)this.m_BTSOffPower).DefaultValue = -85d;
            ((IParameter<double>)this.m_BTSOffPower).Value = ((IParameter<double>)this.m_BTSOffPower).DefaultValue;
            ((INumericParameter<double>)this.m_BTSOffPower).MaxValue = 0d;
            ((INumericParameter<double>)this.m_BTSOffPower).MinValue = -150d;
            ((IParameter<double>)this.m_UEOffPower).DefaultValue = -50d;
            ((IParameter<double>)this.m_UEOffPower).Value = ((IParameter<double>)this.m_UEOffPower).DefaultValue;
            ((INumericParameter<double>)this.m_UEOffPower).MaxValue = 0d;
            ((INumericParameter<double>)this.m_UEOffPower).MinValue = -150d;
            ((IParameter<double>)this.m_UpStartLevel).DefaultValue = -20d;
            ((IParameter<double>)this.m_UpStartLevel).Value = ((IParameter<double>)this.m_UpStartLevel).DefaultValue;
            ((INumericParameter<double>)this.m_UpStartLevel).MaxValue = 0d;
            ((INumericParameter<double>)this.m_UpStartLevel).MinValue = -120d;
            ((IParameter<double>)this.m_UpEndLevel).DefaultValue = -0.915d;
            ((IParameter<double>)this.m_UpEndLevel).Value = ((IParameter<double>)this.m_UpEndLevel).DefaultValue;
            ((INumericParameter<double>)this.m_UpEndLevel).MaxValue = 0d;
            ((INumericParameter<double>)this.m_UpEndLevel).MinValue = -120d;
            ((IParameter<double>)this.m_DownStartLevel).DefaultValue = -0.915d;
            ((IParameter<double>)this.m_DownStartLevel).Value = ((IParameter<double>)this.m_DownStartLevel).DefaultValue;
            ((INumericParameter<double>)this.m_DownStartLevel).MaxValue = 0d;
            ((INumericParameter<double>)this.m_DownStartLevel).MinValue = -120d;
            ((IParameter<double>)this.m_DownEndLevel).DefaultValue = -20d;
            ((IParameter<double>)this.m_DownEndLevel).Value = ((IParameter<double>)this.m_DownEndLevel).DefaultValue;
            ((INumericParameter<double>)this.m_DownEndLevel).MaxValue = 0d;
            ((INumericParameter<double>)this.m_DownEndLevel).MinValue = -120d;
            ((IParameter<double>)this.m_RampTimeLength).DefaultValue = 0.000017d;
            ((IParameter<double>)this.m_RampTimeLength).Value = ((IParameter<double>)this.m_RampTimeLength).DefaultValue;
            ((INumericParameter<double>)this.m_RampTimeLength).MaxValue = 0.0001d;
            ((INumericParameter<double>)this.m_RampTimeLength).MinValue = 0.000001d;
        }
    }
}
