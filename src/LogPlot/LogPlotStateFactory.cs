/*
 * Builds the full parameter set for the log-plot measurement. The constructor first hands the base
 * class a table of parameter names from CreateParmsToExcludeTable. It then creates each parameter
 * and sets its key, default, limits, formatting, step and knob providers and SaveRecallType, and
 * registers SCPI paths and aliases through SetScpiCommand. A few parameters, or only their SCPI
 * paths, depend on the PhaseNoiseLicenseUtils flags. Order matters in two places: the platform
 * database is read first because its MaxIFBW entry bounds the AM rejection offset, and the stop
 * offset must exist before the dummy span, which reads its default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LogPlot;
using BriroDor.Measurements.PhaseNoiseUtils;
using BriroDor.Types;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;
using Keysight.SA.Dsp;
using BriroDor.MacUtilities;
using Keysight.Ccl.Api.UI;
using Keysight.Dca.Hooks;
using Keysight.SAPhysics.Interfaces30;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>
	/// Defines the settings of the Log Plot measurement
	/// </summary>

    [System.ComponentModel.DesignerCategory("")]
    public class LogPlotStateFactory : SharedFreqStateFactory
    {

        #region Constants

        /// <summary>
        /// The default value of the carrier frequency
        /// </summary>
        public const double DEFAULT_CF_RF = 1e9;
        #endregion

        #region Parameter Declarations

        // Graph
        private IAmplitudeParameter m_carrierPower;
        /// <summary>
        /// Start and stop offsets bound the offset axis of the plot. Each has its own minimum, but
        /// nothing here keeps start below stop.
        /// </summary>
        private IFrequencyParameter m_startOffset;
        private IFrequencyParameter m_stopOffset;
        private IDoubleParameter m_refValue;
        private IRelativeAmplitudeParameter m_scalePerDiv;
        private IEnumParameter m_refPosition;

        // Trace
        private IIntParameter m_selectedTrace;
        /// <summary>
        /// Holds one TraceType per trace slot. The constructor sizes it to 6, while the result and
        /// limit arrays hold only 3.
        /// </summary>
        private IEnumParameterArray m_traceTypeArray;
        private IIntParameter m_fromTrace;
        private IIntParameter m_toTrace;

        // Acquisition
        private IDoubleParameter m_rbw;
        private IDoubleParameter m_vbw;
        private IBooleanParameter m_rbwAuto;
        private IBooleanParameter m_vbwAuto;
        private IDoubleParameter m_vbwRbwRatio;
        private IBooleanParameter m_vbwRbwRatioAuto;
        private IDoubleParameter m_spanRbwRatio;
        private IBooleanParameter m_spanRbwRatioAuto;
        private IDoubleParameter m_sweepTime;
        private IBooleanParameter m_sweepTimeAuto;
        private IEnumParameter m_detector;
        private IBooleanParameter m_decadeTable;

        // Meas
        private IEnumParameter m_measType;
        private IDoubleParameter m_smoothing;
        private IEnumParameter m_filtering;
        private IBooleanParameter m_cancellation;
        private IIntParameter m_refTrace;
        private IRelativeAmplitudeParameter m_threshold;

        // Advanced
        private IBooleanParameter m_overDrive;
        private IBooleanParameter m_allowZeroAtten;
        private IBooleanParameter m_amRejection;
        private IBooleanParameter m_autoTune;
        /// <summary>
        /// Stays null unless IsOptionBFPLicensed is true when the constructor runs, so any code
        /// that reads it must allow for null.
        /// </summary>
        private IIntParameter _tracePointsUI;
        private IFrequencyParameter _refLockBwFreq;

        private IBooleanParameter m_InternalPreamp;
        private IEnumParameter m_InternalPreampBand;
        /// <summary>
        /// Keyed "Span" but never bound to a SCPI path. Its default is derived from the stop offset
        /// default.
        /// </summary>
        private IFrequencyParameter m_dummySpan;

        // Other
        private IListParameterArray m_traceArray;
        private IListParameterArray _limitTraceArray;
        /// <summary>
        /// Has no explicit default and no SCPI path, so it is only set and read from code.
        /// </summary>
        private IBooleanParameter m_resultsUpdated; // Determines whether measurement has finished
        private IListParameter _spuriousOffsetFrequencyList; // List of offset frequencies
        private IListParameter _spuriousPowerList; // List of power measured at that offset frequency
        private IListParameter _spuriousJitterList; // List of jitter values measured at that offset frequency
        private IListParameter _spuriousYPositionList; // List of Y-position values measured at that offset frequency
        private IIntParameter _spuriousTableSelectedRowIndex; // For remembering the index of selected row in spur table
        private IDoubleParameter _spuriousThresholdFactor;
        private IDoubleParameter _spuriousMinThreshold;
        private IBooleanParameter _spurSearchState;
        /// <summary>
        /// Accepts NaN, which the other frequency parameters here do not enable.
        /// </summary>
        private IFrequencyParameter m_multiplierHandler;

        //Phase noise specific
        private IIntParameter m_fftNumFactor;
        private IDoubleParameter m_displayBucketWidthLimit;
        private IEnumParameter m_staticLoMode;
        /// <summary>
        /// Exposed only through a diagnostic SCPI path and never recalled from saved state.
        /// </summary>
        private IStringParameter _loModeList;
        private IIntParameter m_spurRejectnFactor;
        private IBooleanParameter m_combineFftRegionZeroAndOne;

        // Low Pass Filter Parameters
        private IBooleanParameter _lowPassFilterState;
        private IDoubleParameter _lowPassFilterMargin;
        private IEnumParameter _lowPassFilterMode;

        //Offset-only/Elo NOffset rejection mode
        private IFrequencyParameter _amRejectionOffset;

        /// <summary>
        /// Always created, but only given a SCPI path when IsOptionCFPLicensed is true.
        /// </summary>
        private IBooleanParameter _spurTable;

        //ULTRA NOfset view mode select
        private IEnumParameter _viewSwitch;
        /// <summary>
        /// Like _viewSwitch, this is only assigned when IsOptionCFPLicensed is true and is null
        /// otherwise.
        /// </summary>
        private IIntParameter _viewSwitchNum;

        #endregion Parameters


        /// <summary>
        /// Create the list of parameters that are to be defined on the measurement level (instead of instrument level)
        /// all State Factories except main state factory need to define which other parameters are shared
        /// You will want to exclude most amplitude settings because this measurement does not use any of these
        /// </summary>
        private static System.Collections.Hashtable CreateParmsToExcludeTable()
        {
            // remove any shared params that you do not wish to share

            System.Collections.Hashtable unshared = new System.Collections.Hashtable();

            // Each name added here goes to the base constructor as a parameter this factory does
            // not share. Hashtable.Add throws ArgumentException on a duplicate key, so each name
            // may appear only once.
            unshared.Add("Center Frequency UI", true);
            unshared.Add("Frequency Offset", true);
            unshared.Add("Center Frequency Step", true);
            unshared.Add("Center Frequency Step State", true);

            return unshared;
        }

        /// <summary>
        /// The base constructor runs before this body, with the exclusion table and the ":CARRier"
        /// syntax string. That is why inherited members such as _centerHW can be set in the first
        /// lines below.
        /// </summary>
        public LogPlotStateFactory(IDataDictionary data, BriroDor.Application.IApplication parent)
            : base(data, parent, CreateParmsToExcludeTable(), false, /* IsMainStateFactory */ true, /* multichan syntax */":CARRier")
        {
            // The explicit cast throws InvalidCastException if the entry is not a Hashtable. A
            // null entry only fails later, when MaxIFBW is read for the AM rejection offset.
            System.Collections.Hashtable platformDatabase = (System.Collections.Hashtable)data["PlatformDatabase"];

            // The inherited center-frequency parameter is relabelled "Carrier Freq" and defaults
            // to DEFAULT_CF_RF, 1e9 Hz. It gets the same six-per-decade step and knob providers as
            // the offset parameters.
            _centerHW.DefaultValue = DEFAULT_CF_RF;
            _centerHW.DisplayName = "Carrier Freq";
            _centerHW.StepProvider = new SixPPDStepProvider();
            _centerHW.RpgProvider = new SixPPDRpgProvider();

            // Now on the measurement level
            m_carrierPower = new AmplitudeParameter();
            // Uses CopyForNeverRecalling, unlike the offsets and scale settings that follow, so a
            // recalled state never restores a stored carrier power.
            this.m_carrierPower.Key = NameStrings.CarrierPower;
            m_carrierPower.FormatString = "{0:A3}dBm";
            m_carrierPower.Accuracy = Accuracy.Fixed(2);
            m_carrierPower.SaveRecallType = SaveRecallType.CopyForNeverRecalling;

            // Defaults to 100 Hz, and Value is set straight from the default so the parameter
            // starts at it. The minimum is 1 Hz when IsOptionAFPLicensed is true and 3 Hz
            // otherwise. No maximum is set.
            m_startOffset = new FrequencyParameter();
            m_startOffset.Accuracy = Keysight.Ccl.Api.UI.Accuracy.Complex(FrequencyAccuracy.OffsetLength);
            m_startOffset.Key = NameStrings.StartOffset;
            m_startOffset.DisplayName = "Start Offset";
            m_startOffset.FormatString = "{0:A3}Hz";
            m_startOffset.DefaultValue = 100.0; //Hz
            m_startOffset.Value = m_startOffset.DefaultValue;
            //Set the appropriate Minimum value for this parameter based on the license
            m_startOffset.MinValue = PhaseNoiseLicenseUtils.IsOptionAFPLicensed ? 1 : 3;  // Hz
            m_startOffset.StepProvider = new SixPPDStepProvider();
            m_startOffset.RpgProvider = new SixPPDRpgProvider();
            m_startOffset.DisabledErrorMessage = "";
            m_startOffset.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_startOffset, "[:SENSe]:LPLot:FREQuency:OFFSet:STARt");

            // Defaults to 1e6 Hz with a 100 Hz floor. That floor equals the start offset default,
            // so both defaults together give a 100 Hz to 1 MHz axis.
            m_stopOffset = new FrequencyParameter();
            m_stopOffset.Accuracy = Keysight.Ccl.Api.UI.Accuracy.Complex(FrequencyAccuracy.OffsetLength);
            m_stopOffset.FormatString = "{0:A3}Hz";
            m_stopOffset.Key = NameStrings.StopOffset;
            m_stopOffset.DisplayName = "Stop Offset";
            m_stopOffset.DefaultValue = 1e6;
            m_stopOffset.Value = m_stopOffset.DefaultValue;
            m_stopOffset.MinValue = 100; //  Hz
            m_stopOffset.StepProvider = new SixPPDStepProvider();
            m_stopOffset.RpgProvider = new SixPPDRpgProvider();
            m_stopOffset.DisabledErrorMessage = "";
            m_stopOffset.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_stopOffset, "[:SENSe]:LPLot:FREQuency:OFFSet:STOP");

            // The Y reference level runs from -200 to 200 with a default of -70. The step key
            // moves it by 10 and the knob by 1. The alias registers a second SCPI path without the
            // VIEW node.
            m_refValue = new DoubleParameter();
            this.m_refValue.Key = "YRefValue";
            m_refValue.DisplayName = "Y Ref Value";
            m_refValue.FormatString = "{0:A3}";
            m_refValue.FormattedValueSuffix = "dBc/Hz";
            m_refValue.DefaultValue = -70.0;
            m_refValue.MinValue = -200;
            m_refValue.MaxValue = 200;
            m_refValue.StepProvider = new LinearSequenceProvider(10);
            m_refValue.RpgProvider = new LinearSequenceProvider(1);
            m_refValue.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_refValue, ":DISPlay:LPLot:VIEW:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommandAlias(m_refValue, ":DISPlay:LPLot:WINDow1:TRACe:Y[:SCALe]:RLEVel");//Just for CCL capability, actual glue code already there

            // The Y scale runs from 0.1 to 20 per division with a default of 10. The step key
            // moves it by 1 and the knob by 0.1.
            m_scalePerDiv = new RelativeAmplitudeParameter();
            this.m_scalePerDiv.Key = "YScalePerDiv";
            m_scalePerDiv.DisplayName = "Y Scale Per Div";
            m_scalePerDiv.DefaultValue = 10;
            m_scalePerDiv.MinValue = 0.1;
            m_scalePerDiv.MaxValue = 20;
            m_scalePerDiv.StepProvider = new LinearSequenceProvider(1);
            m_scalePerDiv.RpgProvider = new LinearSequenceProvider(0.1);
            m_scalePerDiv.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_scalePerDiv, ":DISPlay:LPLot:VIEW:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommandAlias(m_scalePerDiv, ":DISPlay:LPLot:WINDow1:TRACe:Y[:SCALe]:PDIVision");//Just for CCL capability, actual glue code already there

            // Both DefaultValue and Value are set to Center, so the parameter starts at Center
            // before any recall. The SCPI path carries an empty TRACe<> suffix, and both extra
            // flags are passed as true.
            m_refPosition = new EnumParameter<YRefPosition>(true /*trimComplexMemberNames*/);
            this.m_refPosition.DefaultValue = YRefPosition.Center;
            m_refPosition.Key = "YRefPosition";
            m_refPosition.SaveRecallType = SaveRecallType.CopyForRecalling;
            m_refPosition.Value = YRefPosition.Center;

            SetScpiCommand(m_refPosition, ":DISPlay:LPLot:VIEW:WINDow1:TRACe<>:Y[:SCALe]:RPOSition", true /*shared */, true /*preinit*/);
            SetScpiCommandAlias(m_refPosition, ":DISPlay:LPLot:WINDow1:TRACe<>:Y[:SCALe]:RPOSition", true, true);//Just for CCL capability, actual glue code already there

            // Trace
            m_selectedTrace = new IntParameter();
            this.m_selectedTrace.Key = NameStrings.SelectedTrace;
            m_selectedTrace.DefaultValue = 2;
            m_selectedTrace.MinValue = 1;
            m_selectedTrace.MaxValue = 3; // MAX_OVERLAP_TRACE
            m_selectedTrace.SaveRecallType = SaveRecallType.CopyForRecalling;

            // The same size value sets the array length and the SCPI suffix. With size 6 the
            // primary path becomes ":TRACe<6>:LPLot:TYPE" and the alias
            // ":CALCulate:LPLot:TRACe<6>:MODE". Only elements 0 to 2 get explicit defaults (Raw,
            // Smoothed, Blank). Elements 3 to 5 keep whatever EasyCreateEnumParameterArray gave
            // them.
            int size = 6;
            m_traceTypeArray = EnumParameterArray<TraceType>.EasyCreateEnumParameterArray(TraceType.Raw, true /*trimComplexMemberNames */);
            m_traceTypeArray.Key = NameStrings.TraceType;
            m_traceTypeArray.Size = size;
            // When defining parameters like this as a shared parameter array, then a genie-generated CSV file is used for SCPI glue object rather than the on-the-fly objects.
            this.m_traceTypeArray[0].DefaultValue = TraceType.Raw;
            this.m_traceTypeArray[1].DefaultValue = TraceType.Smoothed;
            this.m_traceTypeArray[2].DefaultValue = TraceType.Blank;
            this.m_traceTypeArray.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_traceTypeArray, ":TRACe<" + size + ">:LPLot:TYPE", false /*not multichan */);
            SetScpiCommandAlias(m_traceTypeArray, ":CALCulate:LPLot:TRACe<" + size + ">:MODE", false /* not multichan */);//Just for CCL capability, actual glue code already there


            // From and to trace both range over 1 to 3 and default to 1 and 2. Nothing here
            // prevents them from naming the same trace. Neither has a SCPI path.
            m_fromTrace = new IntParameter();
            this.m_fromTrace.Key = NameStrings.FromTrace;
            m_fromTrace.DefaultValue = 1;
            m_fromTrace.MinValue = 1;
            m_fromTrace.MaxValue = 3; //MAX_OVERLAP_TRACE
            m_fromTrace.SaveRecallType = SaveRecallType.CopyForRecalling;

            m_toTrace = new IntParameter();
            this.m_toTrace.Key = NameStrings.ToTrace;
            m_toTrace.DefaultValue = 2;
            m_toTrace.MinValue = 1;
            m_toTrace.MaxValue = 3; //MAX_OVERLAP_TRACE
            m_toTrace.SaveRecallType = SaveRecallType.CopyForRecalling;

            // Acquisition

            m_rbw = new DoubleParameter();
            this.m_rbw.Key = NameStrings.Rbw;
            this.m_rbw.DefaultValue = 0;
            this.m_rbw.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            SetScpiCommand(m_rbw, "[:SENSe]:LPLot:BANDwidth[:RESolution]", false, true);
            SetScpiCommandAlias(m_rbw, "[:SENSe]:LPLot:BWIDth[:RESolution]", false, true);//Legacy CCL, Just for CCL capability, actual glue code already there

            m_vbw = new DoubleParameter();
            this.m_vbw.Key = NameStrings.Vbw;
            this.m_vbw.DefaultValue = 0;
            this.m_vbw.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            SetScpiCommand(m_vbw, "[:SENSe]:LPLot:BANDwidth:VIDeo", false, true);
            SetScpiCommandAlias(m_vbw, "[:SENSe]:LPLot:BWIDth:VIDeo", false, true);//Legacy CCL, Just for CCL capability, actual glue code already there

            m_rbwAuto = new BooleanParameter();
            this.m_rbwAuto.Key = NameStrings.RbwAuto;
            m_rbwAuto.DefaultValue = true;
            this.m_rbwAuto.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            SetScpiCommand(m_rbwAuto, "[:SENSe]:LPLot:BANDwidth[:RESolution]:AUTO", false, true);
            SetScpiCommandAlias(m_rbwAuto, "[:SENSe]:LPLot:BWIDth[:RESolution]:AUTO", false, true);//Legacy CCL, Just for CCL capability, actual glue code already there

            m_vbwAuto = new BooleanParameter();
            this.m_vbwAuto.Key = NameStrings.VbwAuto;
            m_vbwAuto.DefaultValue = true;
            this.m_vbwAuto.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            SetScpiCommand(m_vbwAuto, "[:SENSe]:LPLot:BANDwidth:VIDeo:AUTO", false, true);
            SetScpiCommandAlias(m_vbwAuto, "[:SENSe]:LPLot:BWIDth:VIDeo:AUTO", false, true);//Legacy CCL, Just for CCL capability, actual glue code already there

            // The VBW to RBW ratio is limited to 0.001 to 10 and starts at 1. The {0:F5} format
            // shows five decimals, for example 0.00100.
            m_vbwRbwRatio = new DoubleParameter();
            this.m_vbwRbwRatio.Key = NameStrings.VbwRbwRatio;
            m_vbwRbwRatio.DisplayName = "VBW / RBW Ratio";
            m_vbwRbwRatio.FormatString = "{0:F5}";
            m_vbwRbwRatio.DefaultValue = 1;
            m_vbwRbwRatio.MinValue = 0.001;
            m_vbwRbwRatio.MaxValue = 10;
            m_vbwRbwRatio.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            SetScpiCommand(m_vbwRbwRatio, "[:SENSe]:LPLot:BANDwidth:VIDeo:RATio");
            SetScpiCommandAlias(m_vbwRbwRatio, "[:SENSe]:LPLot:BWIDth:VIDeo:RATio");//Legacy CCL, Just for CCL capability, actual glue code already there

            m_vbwRbwRatioAuto = new BooleanParameter();
            this.m_vbwRbwRatioAuto.Key = NameStrings.VbwRbwRatioAuto;
            m_vbwRbwRatioAuto.DefaultValue = true;
            this.m_vbwRbwRatioAuto.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            SetScpiCommand(m_vbwRbwRatioAuto, "[:SENSe]:LPLot:BANDwidth:VIDeo:RATio:AUTO");
            SetScpiCommandAlias(m_vbwRbwRatioAuto, "[:SENSe]:LPLot:BWIDth:VIDeo:RATio:AUTO");//Legacy CCL, Just for CCL capability, actual glue code already there

            // The span to RBW ratio is limited to 2 to 10000 and starts at 106. Like the VBW
            // ratio, it has its own Auto flag, which defaults to true.
            m_spanRbwRatio = new DoubleParameter();
            this.m_spanRbwRatio.Key = NameStrings.SpanRbwRatio;
            m_spanRbwRatio.DisplayName = "Span / RBW Ratio";
            m_spanRbwRatio.FormatString = "{0:F5}";
            m_spanRbwRatio.DefaultValue = 106;
            m_spanRbwRatio.MinValue = 2;
            m_spanRbwRatio.MaxValue = 10000;
            m_spanRbwRatio.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            SetScpiCommand(m_spanRbwRatio, "[:SENSe]:LPLot:FREQuency:SPAN:BANDwidth[:RESolution]:RATio");
            SetScpiCommandAlias(m_spanRbwRatio, "[:SENSe]:LPLot:FREQuency:SPAN:BWIDth[:RESolution]:RATio");//Legacy CCL, Just for CCL capability, actual glue code already there

            m_spanRbwRatioAuto = new BooleanParameter();
            this.m_spanRbwRatioAuto.Key = NameStrings.SpanRbwRatioAuto;
            m_spanRbwRatioAuto.DefaultValue = true;
            this.m_spanRbwRatioAuto.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            SetScpiCommand(m_spanRbwRatioAuto, "[:SENSe]:LPLot:FREQuency:SPAN:BANDwidth[:RESolution]:RATio:AUTO");
            SetScpiCommandAlias(m_spanRbwRatioAuto, "[:SENSe]:LPLot:FREQuency:SPAN:BWIDth[:RESolution]:RATio:AUTO");//Legacy CCL, Just for CCL capability, actual glue code already there

            // Sweep time runs from 0.001 s to 6000 s, and its default sits exactly at the minimum.
            // With Auto defaulting to true, the 1 ms value is only the starting number.
            m_sweepTime = new DoubleParameter();
            this.m_sweepTime.Key = NameStrings.SweepTime;
            m_sweepTime.DefaultValue = 0.001;
            m_sweepTime.MinValue = 0.001;
            m_sweepTime.MaxValue = 6000.0;
            m_sweepTime.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            SetScpiCommand(m_sweepTime, "[:SENSe]:LPLot:SWEep:TIME", false, true);

            m_sweepTimeAuto = new BooleanParameter();
            this.m_sweepTimeAuto.Key = NameStrings.SweepTimeAuto;
            m_sweepTimeAuto.DefaultValue = true;
            this.m_sweepTimeAuto.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            SetScpiCommand(m_sweepTimeAuto, "[:SENSe]:LPLot:SWEep:TIME:AUTO");

            // The detector defaults to Sample, and Value is set explicitly so it starts there
            // before any recall.
            m_detector = new EnumParameter<Detector>(true /*trimComplexMemberNames */);
            this.m_detector.Key = NameStrings.Detector;
            m_detector.DefaultValue = Detector.Sample;
            this.m_detector.Value = m_detector.DefaultValue;
            this.m_detector.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            SetScpiCommand(m_detector, "[:SENSe]:LPLot:DETector[:FUNCtion]", false, true);

            m_decadeTable = new BooleanParameter();
            this.m_decadeTable.Key = NameStrings.DecadeTable;
            m_decadeTable.DefaultValue = false;
            this.m_decadeTable.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_decadeTable, ":CALCulate:LPLot:DECade:TABLe[:STATe]");

            // Measurement 

            m_cancellation = new BooleanParameter();
            this.m_cancellation.Key = NameStrings.Cancellation;
            m_cancellation.DefaultValue = false;
            m_cancellation.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_cancellation, "[:SENSe]:LPLot:CANCellation[:STATe]");

            // Selects the measurement method through [:SENSe]:LPLot:METHod and starts at
            // MeasType.PhaseNoise.
            m_measType = new EnumParameter<MeasType>(true /*trimComplexMemberNames */);
            this.m_measType.Key = NameStrings.MeasType;
            m_measType.DefaultValue = MeasType.PhaseNoise;
            m_measType.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_measType, "[:SENSe]:LPLot:METHod");

            // Smoothing accepts 0 to 16 and starts at 4, and is shown with a "%" suffix. The step
            // key moves it by 1, the knob by 0.1, with fixed two-digit accuracy.
            m_smoothing = new DoubleParameter();
            this.m_smoothing.Key = NameStrings.Smoothing;
            m_smoothing.DisplayName = "Smoothing";
            m_smoothing.Accuracy = Keysight.Ccl.Api.UI.Accuracy.Fixed(2);
            m_smoothing.FormattedValueSuffix = "%";
            m_smoothing.FormatString = "{0:A3}";
            m_smoothing.MinValue = 0;
            m_smoothing.MaxValue = 16;
            m_smoothing.DefaultValue = 4;
            m_smoothing.StepProvider = new LinearSequenceProvider(1);
            m_smoothing.RpgProvider = new LinearSequenceProvider(0.1);
            m_smoothing.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_smoothing, "[:SENSe]:LPLot:SMOoth");

            // Filtering is the only setting in this group saved as CopyForRecallingAsTemporary.
            // The other measurement settings here use CopyForRecalling.
            m_filtering = new EnumParameter<Filtering>(true /*trimComplexMemberNames */);
            this.m_filtering.Key = NameStrings.Filtering;
            m_filtering.DefaultValue = Filtering.None;
            m_filtering.Value = m_filtering.DefaultValue;
            this.m_filtering.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            SetScpiCommand(m_filtering, "[:SENSe]:LPLot:FILTering");

            // The cancellation threshold is limited to 0.001 to 5 dB and starts at 0.01 dB. It is
            // shown with four significant places, so the default displays as about 0.0100 dB.
            m_threshold = new RelativeAmplitudeParameter();
            this.m_threshold.Key = NameStrings.Threshold;
            m_threshold.DisplayName = "Threshold";
            m_threshold.Accuracy = Keysight.Ccl.Api.UI.Accuracy.Fixed(3);
            m_threshold.FormatString = "{0:A4}dB";
            m_threshold.MinValue = 0.001;
            m_threshold.MaxValue = 5;
            m_threshold.DefaultValue = 0.01;
            m_threshold.StepProvider = new LinearSequenceProvider(0.1);
            m_threshold.RpgProvider = new LinearSequenceProvider(0.01);
            m_threshold.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_threshold, "[:SENSe]:LPLot:CANCellation:DELTa");

            // The cancellation reference trace defaults to 3, the top of its 1 to 3 range.
            m_refTrace = new IntParameter();
            this.m_refTrace.Key = NameStrings.RefTrace;
            m_refTrace.DefaultValue = 3;
            m_refTrace.MinValue = 1;
            m_refTrace.MaxValue = 3; //MAX_OVERLAP_TRACE
            m_refTrace.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_refTrace, "[:SENSe]:LPLot:CANCellation:TRACe");

            //UI/DIC stuff
            m_traceArray = new ListParameterArray();
            this.m_traceArray.Key = "ResultTraceArray";
            this.m_traceArray.Size = 3;
            this.m_traceArray.SaveRecallType = SaveRecallType.CopyForNeverRecalling;
            for (int i = 0; i < this.m_traceArray.Size; ++i)
            {
                this.m_traceArray[i].Key = i.ToString();
                this.m_traceArray[i].DefaultValue = new LogPlotListValue(new double[0]);
                this.m_traceArray[i].Value = new LogPlotListValue(new double[0]);
            }

            // Has the same three-slot layout as the result array, but holds SAListValue entries
            // rather than LogPlotListValue.
            this._limitTraceArray = new ListParameterArray();
            this._limitTraceArray.Key = NameStrings.LimitTraceArray;
            this._limitTraceArray.Size = 3;
            this._limitTraceArray.SaveRecallType = SaveRecallType.CopyForNeverRecalling;
            for (int i = 0; i < this._limitTraceArray.Size; ++i)
            {
                this._limitTraceArray[i].Key = i.ToString();
                this._limitTraceArray[i].DefaultValue = new SAListValue(new double[0]);
                this._limitTraceArray[i].Value = new SAListValue(new double[0]);
            }

            // The four spurious lists default to a single element holding 0, not to an empty list.
            // They are never recalled, and no Value is assigned here.
            _spuriousOffsetFrequencyList = new ListParameter
            {
                Key = NameStrings.SpuriousOffsetFrequencyList,
                DefaultValue = new ListValue(new double[] { 0 }),
                SaveRecallType = SaveRecallType.CopyForNeverRecalling
            };
            _spuriousPowerList = new ListParameter
            {
                Key = NameStrings.SpuriousPowerList,
                DefaultValue = new ListValue(new double[] { 0 }),
                SaveRecallType = SaveRecallType.CopyForNeverRecalling
            };
            _spuriousJitterList = new ListParameter
            {
                Key = NameStrings.SpuriousJitterList,
                DefaultValue = new ListValue(new double[] { 0 }),
                SaveRecallType = SaveRecallType.CopyForNeverRecalling
            };
            _spuriousYPositionList = new ListParameter
            {
                Key = NameStrings.SpuriousYPositionList,
                DefaultValue = new ListValue(new double[] { 0 }),
                SaveRecallType = SaveRecallType.CopyForNeverRecalling
            };
            // The row index defaults to -1, a value that cannot be a real row index, so it marks
            // that no spur-table row is selected.
            _spuriousTableSelectedRowIndex = new IntParameter
            {
                Key = NameStrings.SpuriousTableSelectedRowIndex,
                DefaultValue = -1, // Invalid
                SaveRecallType = SaveRecallType.CopyForNeverRecalling
            };

            //Flags to be used in Post Acq functions
            m_resultsUpdated = new BooleanParameter();
            this.m_resultsUpdated.Key = NameStrings.ResultsUpdated;
            this.m_resultsUpdated.SaveRecallType = SaveRecallType.CopyForNeverRecalling;

            // Shares the offset accuracy and Hz format of the offset parameters. It is never
            // recalled and has no SCPI path.
            m_multiplierHandler = new FrequencyParameter();
            m_multiplierHandler.Key = NameStrings.MultiplierHandler;
            m_multiplierHandler.Accuracy = Keysight.Ccl.Api.UI.Accuracy.Complex(FrequencyAccuracy.OffsetLength);
            m_multiplierHandler.FormatString = "{0:A3}Hz";
            m_multiplierHandler.NanAllowed = true;
            m_multiplierHandler.SaveRecallType = SaveRecallType.CopyForNeverRecalling;

            // ------------------  InternalPreamp ---------------
            m_InternalPreamp = new BooleanParameter();
            this.m_InternalPreamp.Key = "Internal Preamp";
            m_InternalPreamp.DefaultValue = false;
            m_InternalPreamp.Value = false;

            // ------------------  Band  ---------------

            m_InternalPreampBand = new EnumParameter<PreampBand>(false /*trimComplexMemberNames */);
            m_InternalPreampBand.Key = "Internal Preamp Band";

            m_InternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Low, "Low", "LOW", 1, true, true));
            m_InternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Full, "Full", "FULL", 2, true, true));
            m_InternalPreampBand.DefaultValue = PreampBand.Low;
            m_InternalPreampBand.Value = m_InternalPreampBand.DefaultValue;

            //------ fake Span entry wired to span provider, used to trigger FFT recalculations
            m_dummySpan = new FrequencyParameter();
            this.m_dummySpan.Key = "Span";
            m_dummySpan.DefaultValue = this.m_stopOffset.DefaultValue * 2;
            m_dummySpan.SaveRecallType = SaveRecallType.CopyForNeverRecalling;

            // miscellaneous
            m_amRejection = new BooleanParameter();
            this.m_amRejection.Key = NameStrings.EnableAMRejection;
            m_amRejection.DefaultValue = true;
            m_amRejection.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_amRejection, "[:SENSe]:LPLot:AMRejection");

            // Auto tune has no SCPI path and is saved as CopyForRecallingAsTemporary.
            m_autoTune = new BooleanParameter();
            this.m_autoTune.Key = NameStrings.AutoTune;
            m_autoTune.DefaultValue = false;
            m_autoTune.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;

            m_overDrive = new BooleanParameter();
            this.m_overDrive.Key = NameStrings.Overdrive;
            m_overDrive.DefaultValue = false;
            m_overDrive.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_overDrive, "[:SENSe]:LPLot:ODRive");

            // Exposed under the ODRive subtree, next to the overdrive setting.
            m_allowZeroAtten = new BooleanParameter();
            this.m_allowZeroAtten.Key = NameStrings.AllowZeroAtten;
            m_allowZeroAtten.DefaultValue = false;
            m_allowZeroAtten.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(m_allowZeroAtten, "[:SENSe]:LPLot:ODRive:ATTenuation:ZERO");

            // The reference lock bandwidth crossover accepts 0 to 1000 Hz and starts at 50 Hz.
            _refLockBwFreq = new FrequencyParameter();
            _refLockBwFreq.Key = NameStrings.RefLockBwCrossover;
            _refLockBwFreq.DefaultValue = 50;
            _refLockBwFreq.MinValue = 0;
            _refLockBwFreq.MaxValue = 1e3;
            _refLockBwFreq.SaveRecallType = SaveRecallType.CopyForRecalling;
            SetScpiCommand(_refLockBwFreq, "[:SENSe]:LPLot:ROSCillator:BANDwidth:CROSsover");

            // The points parameter is created only when IsOptionBFPLicensed is true. It starts at
            // 601, which is also its minimum. The maximum is 20001 when IsOptionCFPLicensed is
            // also true and 4801 otherwise. A step moves it by 100, for example from 601 to 701.
            if (PhaseNoiseLicenseUtils.IsOptionBFPLicensed)
            {
                _tracePointsUI = new IntParameter();
                _tracePointsUI.Key = NameStrings.TracePointsUI;
                _tracePointsUI.DefaultValue = 601;
                _tracePointsUI.MinValue = 601;
                _tracePointsUI.MaxValue = PhaseNoiseLicenseUtils.IsOptionCFPLicensed ? 20001 : 4801;
                _tracePointsUI.StepProvider = new LinearSequenceProvider(100);
                _tracePointsUI.RpgProvider = new LinearSequenceProvider(1);
                _tracePointsUI.DisplayName = SoftpanelResources.Points;

                _tracePointsUI.SaveRecallType = SaveRecallType.CopyForRecalling;
                SetScpiCommand(_tracePointsUI, "[:SENSe]:LPLot:SWEep:POINts");
            }
            #region  ELO NOffset
            // The minimum and default are both 1e6 Hz, and entries are quantized to 1e6 Hz steps.
            // The maximum is half of the platform's MaxIFBW. If MaxIFBW were 40e6, the limit would
            // be 20e6 Hz. The (double) unboxing needs the entry to be a boxed double. The
            // parameter is always created, but its SCPI path is added only when
            // IsOptionCFPLicensed is true.
            this._amRejectionOffset = new FrequencyParameter
            {
                Key = NameStrings.AmRejectionOffset,
                DefaultValue = 1e6,
                MinValue = 1e6,
                MaxValue = (double)platformDatabase["MaxIFBW"] / 2,
                EntryQuantizer = new LinearSequenceProvider(1e6),
                StepProvider = new LinearSequenceProvider(1e6),
                RpgProvider = new LinearSequenceProvider(1e6),
                SaveRecallType = SaveRecallType.CopyForRecalling
            };
            if (PhaseNoiseLicenseUtils.IsOptionCFPLicensed)
                SetScpiCommand(this._amRejectionOffset, "[:SENSe]:LPLot:AMRejection:OFFSet");
            #endregion
            #region  MAIN
            // Always created so other code can read it. Only its SCPI binding depends on
            // IsOptionCFPLicensed.
            this._spurTable = new BooleanParameter
            {
                Key = NameStrings.SpurTable,
                DefaultValue = false,
                SaveRecallType = SaveRecallType.CopyForRecalling
            };
            if (PhaseNoiseLicenseUtils.IsOptionCFPLicensed)
                SetScpiCommand(this._spurTable, ":CALCulate:LPLot:SPURious:TABLe[:STATe]");
            #endregion
            #region ULTRA
            // Both view parameters are created only inside this branch, so without
            // IsOptionCFPLicensed they stay null.
            if (PhaseNoiseLicenseUtils.IsOptionCFPLicensed)
            {
                this._viewSwitch = new EnumParameter<LogPlotView>(trimComplexMemberNames: true)
                {
                    Key = NameStrings.ViewSwitch,
                    DefaultValue = LogPlotView.Normal,
                    Value = LogPlotView.Normal,
                    SaveRecallType = SaveRecallType.CopyForRecalling
                };
                SetScpiCommand(this._viewSwitch, ":DISPlay:LPLot:VIEW[:SELect]");

                // Only a maximum of 3 and a default of 1 are set; no minimum is given here.
                this._viewSwitchNum = new IntParameter
                {
                    Key = NameStrings.ViewSwitchNum,
                    DefaultValue = 1,
                    MaxValue = 3,
                    SaveRecallType = SaveRecallType.CopyForRecalling
                };
                SetScpiCommand(this._viewSwitchNum, ":DISPlay:LPLot:VIEW:NSELect");

            }
            #endregion


            // Additional PhaseNoise only items (might migrate to a Analysis-Half SF at some point)....

            m_fftNumFactor = new IntParameter();
            this.m_fftNumFactor.Key = NameStrings.FftAvgNumFactor;
            m_fftNumFactor.DisplayName = "FFT Avg. Num Factor";
            m_fftNumFactor.DefaultValue = 2;
            m_fftNumFactor.SaveRecallType = SaveRecallType.CopyForRecalling;

            // Hidden from the customer and reachable only through a DIAGnostic path. It starts at
            // 0.2 with a floor of 0.01. It is never recalled, so each new state starts at the
            // default.
            m_displayBucketWidthLimit = new DoubleParameter();
            this.m_displayBucketWidthLimit.Key = NameStrings.DisplayBucketWidthLimit;
            m_displayBucketWidthLimit.MinValue = 0.01;
            m_displayBucketWidthLimit.DefaultValue = 0.2;
            m_displayBucketWidthLimit.SaveRecallType = SaveRecallType.CopyForNeverRecalling;
            m_displayBucketWidthLimit.CustomerVisible = false;
            SetScpiCommand(m_displayBucketWidthLimit, ":DIAGnostic:LPLot:DBWLimit");

            // The static LO mode starts at Auto and is hidden from the customer. Like the other
            // DIAGnostic settings, its SCPI path sits outside the customer-facing SENSe tree.
            m_staticLoMode = new EnumParameter<StaticLoMode>(true /*trimComplexMemberNames */);
            this.m_staticLoMode.Key = NameStrings.StaticLoMode;
            m_staticLoMode.DefaultValue = StaticLoMode.Auto;
            m_staticLoMode.Value = m_staticLoMode.DefaultValue;
            m_staticLoMode.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            m_staticLoMode.CustomerVisible = false;
            SetScpiCommand(m_staticLoMode, ":DIAGnostic:LPLot:LOMode");

            // Spur Rejection Factor Number
            m_spurRejectnFactor = new IntParameter();
            this.m_spurRejectnFactor.Key = NameStrings.SpurRejectnFactor;
            m_spurRejectnFactor.DefaultValue = 3;
            m_spurRejectnFactor.Value = m_spurRejectnFactor.DefaultValue;
            SetScpiCommand(m_spurRejectnFactor, ":DIAGnostic:LPLot:SPURious");

            // FFT Combine region into odd/even
            m_combineFftRegionZeroAndOne = new BooleanParameter();
            this.m_combineFftRegionZeroAndOne.Key = NameStrings.CombineFftRegionZeroAndOne;
            m_combineFftRegionZeroAndOne.DefaultValue = false;
            m_combineFftRegionZeroAndOne.SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary;
            SetScpiCommand(m_combineFftRegionZeroAndOne, ":DIAGnostic:LPLot:FFT:COMBine");

            // Low Pass Filter State
            _lowPassFilterState = new BooleanParameter
            {
                Key = NameStrings.LowPassFilterState,
                DefaultValue = true,
                SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary
            };
            SetScpiCommand(_lowPassFilterState, ":DIAGnostic:LPLot:LPFilter:STATe");

            // Low Pass Filter Margin Factor
            _lowPassFilterMargin = new DoubleParameter
            {
                Key = NameStrings.LowPassFilterMargin,
                DefaultValue = 0.1,
                SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary
            };
            SetScpiCommand(_lowPassFilterMargin, ":DIAGnostic:LPLot:LPFilter:MARGin");

            // Low Pass Filter Mode
            _lowPassFilterMode = new EnumParameter<LowPassFilterMode>(true)
            {
                Key = NameStrings.LowPassFilterMode,
                DefaultValue = LowPassFilterMode.Highest,
                SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary
            };
            SetScpiCommand(_lowPassFilterMode, ":DIAGnostic:LPLot:LPFilter:MODe");

            // Both default and value start as the same empty string. It is never recalled, so each
            // new state starts from the default.
            _loModeList = new StringParameter
            {
                Key = NameStrings.LOModeList,
                DefaultValue = string.Empty,
                Value = string.Empty,
                SaveRecallType = SaveRecallType.CopyForNeverRecalling
            };
            SetScpiCommand(_loModeList, ":DIAGnostic:LPLot:LOMode:LIST");

            // The spur threshold factor starts at 6 and the minimum threshold at 10. Neither has
            // limits, so any double entered through their DIAGnostic paths is accepted.
            this._spuriousThresholdFactor = new DoubleParameter
            {
                Key = NameStrings.SpurThresholdFactor,
                DefaultValue = 6,
                SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary
            };

            SetScpiCommand(this._spuriousThresholdFactor, ":DIAGnostic:LPLot:THReshold");

            this._spuriousMinThreshold = new DoubleParameter
            {
                Key = NameStrings.SpurMinThreshold,
                DefaultValue = 10,
                SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary
            };

            SetScpiCommand(this._spuriousMinThreshold, ":DIAGnostic:LPLot:MINThreshold");

            // Spur search defaults to on and is saved as CopyForRecallingAsTemporary. This is the
            // last parameter the constructor builds.
            this._spurSearchState = new BooleanParameter
            {
                Key = NameStrings.SpurSearchState,
                DefaultValue = true,
                SaveRecallType = SaveRecallType.CopyForRecallingAsTemporary
            };

            SetScpiCommand(this._spurSearchState, ":DIAGnostic:LPLot:SPURious:CALCulate:STATe");


        }

    }
}
