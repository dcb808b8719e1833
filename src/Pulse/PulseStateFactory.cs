/*
 * Builds every parameter object the pulse measurement works with, then wires them together and
 * binds them to SCPI commands. The constructor first creates the setting, per-window scale, result
 * and action fields. InitializeIFParameters then reads the platform database and sizes the
 * bandwidth and sample-rate parameters to the best digitizer found. Later helpers add enum members
 * according to capabilities and licensing, attach step and RpgProvider objects, and give the
 * column-visibility lists their defaults. SetupScpi runs last because it reads nearly every field.
 * The nested classes supply the stepping rules for scale and reference values and the power-of-two
 * rounding for the FFT length entry.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using BriroDor.Measurements;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Agilent.SAPhysics;
using BriroDor.Measurements.Pulse;
using Keysight.SA.Hooks;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// Every parameter lives in a private field and is built once in the constructor; no other code
    /// in this class reassigns those fields. The data dictionary passed to the constructor is read
    /// for hardware capabilities. That lookup, together with the license and preamp checks, decides
    /// which enum choices are offered or enabled and which SCPI commands get bound.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    [DesignerCategory("")]
    internal class PulseStateFactory : StateFactoryBase
    {
        #region members
        /// <summary>
        /// Neither field is assigned in the constructor body. InitializeIFParameters creates both,
        /// because their limits and step behavior depend on the capability table it selects.
        /// SetupScpi binds both later, so the two calls must stay in that order.
        /// </summary>
        private IFrequencyParameter _infoBandwidth;
        private IFrequencyParameter _sampleRate;

        /// <summary>
        /// These six capability values are also created in InitializeIFParameters. Each gets the
        /// computed value as both DefaultValue and Value and uses the Measurement save/recall type.
        /// </summary>
        private IBooleanParameter _isWidebandDifSelected;
        private IBooleanParameter _isArbitrarySampleRateAvailable;
        private IBooleanParameter _isAuxWidebandDifAvailable;
        private IFrequencyParameter _maxInfoBandwidthAuxWbdif;
        private IFrequencyParameter _maxInfoBandwidthWbdif;
        private IFrequencyParameter _maxSampleRateWbdif;

        /// <summary>
        /// The three action objects are created at the top of the constructor.
        /// InitializeImmediateActions and SetupScpi then both refer to the same instances, so a
        /// dictionary entry and its SCPI command trigger one object.
        /// </summary>
        private ImmediateAction _preselectorCenter;
        private ImmediateAction _runFullRangeAnalysis;
        private ImmediateAction _applyWindowPosition;

        /// <summary>
        /// The preamp state and band are always created. SetupScpi binds them only when
        /// IoUtils.InternalPreampAvailable is true. The state parameter also carries a
        /// DisabledErrorMessage taken from the device-not-installed resource.
        /// </summary>
        private IBooleanParameter _internalPreampState;
        private IEnumParameter _internalPreampBand;
        /// <summary>
        /// _ifGain starts false and _ifGainAuto starts true. Both are bound under
        /// [:SENSe]:PULSe:IF:GAIN in SetupScpi.
        /// </summary>
        private IBooleanParameter _ifGain;
        private IBooleanParameter _ifGainAuto;

        /// <summary>
        /// This parameter is marked CustomerVisible = false. Near the end of the constructor its
        /// CaptureIFFastBinary choice is disabled, leaving Float32BitSplitInt16Int16 as the
        /// default.
        /// </summary>
        private IEnumParameter _fastCaptureDataFormat;

        /// <summary>
        /// The acquisition, detection and analysis settings that follow each get a fixed key and
        /// the Application save/recall type in the constructor. Several work as pairs: a value with
        /// a boolean that enables it, or a lower with an upper threshold.
        /// </summary>
        private IIntParameter _acquisitionExtraSamples;
        private ITimeParameter _acquisitionLength;
        private IEnumParameter _amplitudeDomain;
        private IRelativeAmplitudeParameter _detectionHysterisis;
        private IIntParameter _detectionMaximumCount;
        private IDoubleParameter _detectionThreshold;
        private IEnumParameter _detectionThresholdReference;
        private IDoubleParameter _fallTimeLowerThreshold;
        private IDoubleParameter _fallTimeUpperThreshold;
        private IDoubleParameter _fmFilterBandwidth;
        private IEnumParameter _frequencyReportMode;
        private IEnumParameter _histogramRangeSelection;
        private ITimeParameter _ignoreDropoutMaximumTime;
        private IBooleanParameter _isDetectionThresholdLineVisible;
        /// <summary>
        /// This flag pairs with _detectionMaximumCount. It defaults to true, so the count limit of
        /// 100 is switched on from the start.
        /// </summary>
        private IBooleanParameter _isDetectionMaximumCountLimited;
        private IBooleanParameter _isIgnoreDropoutEnabled;
        private IBooleanParameter _isMeasurementPauseEnabled;
        private IBooleanParameter _isPhaseCompensatedForFrequency;
        private IBooleanParameter _isPulseToPulseSameAsFrequencyPhaseAnalysisPart;
        /// <summary>
        /// These flags pair with _pulseWidthMaximum and _pulseWidthMinimum. Both default to false,
        /// while the width values keep their own defaults.
        /// </summary>
        private IBooleanParameter _isPulseWidthMaximumLimited;
        private IBooleanParameter _isPulseWidthMinimumLimited;
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "float.", Justification = "3rd party")]
        private IParameter _isModulationFrequencyOffsetAutomatic;
        private IBooleanParameter _isSelectedPulsesExtraDataIncluded;
        private IBooleanParameter _isSelectedPulsesHighlighted;
        private IBooleanParameter _isSelectedPulsesUseAll;
        /// <summary>
        /// The three trend-removal flags (mean, slope, second order) all default to false. Each has
        /// its own :THTRace:REMove command.
        /// </summary>
        private IBooleanParameter _isTrendMeanRemoved;
        private IBooleanParameter _isTrendSecondOrderRemoved;
        private IBooleanParameter _isTrendSlopeRemoved;
        private IParameter _isTriangularFMSymmetrical;
        /// <summary>
        /// This offset covers ±100 times MathOps.Giga with a default of 0. It pairs with
        /// _isModulationFrequencyOffsetAutomatic, which defaults to true.
        /// </summary>
        private IParameter _modulationFrequencyOffset;
        private IEnumParameter _measurementPauseMetric;
        private IEnumParameter _measurementPauseOperator;
        private IDoubleParameter _measurementPauseThreshold;
        /// <summary>
        /// The second pause threshold mirrors the first, with the same default of 0.0 and the same
        /// format string. It is bound to its own THReshold2 command.
        /// </summary>
        private IParameter _measurementPauseThreshold2;
        private IEnumParameter _pulseTimeStartReportMode;
        private ITimeParameter _pulseToPulseAnalysisOffset;
        private IEnumParameter _pulseToPulseAnalysisReference;
        private ITimeParameter _pulseToPulseAnalysisWindowLength;
        private ITimeParameter _pulseWidthMaximum;
        private ITimeParameter _pulseWidthMinimum;
        private IDoubleParameter _pulseWidthThreshold;
        private IDoubleParameter _riseTimeLowerThreshold;
        private IDoubleParameter _riseTimeUpperThreshold;
        private IIntParameter _selectedPulsesCount;
        private IEnumParameter _selectedPulsesPart;
        private IIntParameter _selectedPulsesStart;
        private IParameter _spectrumFftLengthMaximum;
        private IParameter _spectrumWindow;
        private IEnumParameter _topBaseCalculationMethod;
        private IIntParameter _trendBufferLength;
        private IIntParameter _trendDisplayLength;
        private IBooleanParameter _isTopLevelCompensatedForDroop;
        /// <summary>
        /// These width settings are percentages held between 0 and 100. Frequency/phase, region and
        /// chip widths default to 75, ripple to 50 and droop estimate to 100.
        /// </summary>
        private IDoubleParameter _pulseFrequencyPhaseMeasurementWidth;
        private IParameter _pulseFrequencyPhaseRegionMeasurementWidth;
        private IParameter _pulseFrequencyPhaseChipMeasurementWidth;
        private IDoubleParameter _pulseRippleMeasurementWidth;
        private IParameter _droopEstimateMeasWidth;
        /// <summary>
        /// The ripple, droop-estimate and frequency/phase regions share one scheme: a reference of
        /// AnalysisRegionReference defaulting to Center, plus edge start and stop times held
        /// between 0.0 and 1.0.
        /// </summary>
        private IEnumParameter _pulseRippleMeasurementReference;
        private ITimeParameter _pulseRippleMeasurementEdgeStart;
        private ITimeParameter _pulseRippleMeasurementEdgeStop;
        private IParameter _droopEstimateReference;
        private IParameter _droopEstimateEdgeStart;
        private IParameter _droopEstimateEdgeStop;

        private IEnumParameter _pulseFrequencyPhaseMeasurementReference;
        private ITimeParameter _pulseFrequencyPhaseMeasurementEdgeStart;
        private ITimeParameter _pulseFrequencyPhaseMeasurementEdgeStop;

        /// <summary>
        /// The scoring parameters are created whether or not a license exists. Their SCPI commands
        /// are added only when PulseMeasurement.Is2FpLicenseAvailable() returns true in SetupScpi.
        /// </summary>
        private IBooleanParameter _scoringEnable;
        private IParameter _scoringPdwReferencePower;
        private IParameter _scoringStartPulseNumber;
        private IParameter _scoringStopPulseNumber;
        private IBooleanParameter _scoringSequenceOffsetAuto;
        private IParameter _scoringSequenceOffset;
        private IBooleanParameter _scoringTopLevelEnable;
        private IParameter _scoringTopLevelBaseError;
        private IBooleanParameter _scoringWidthEnable;
        private IParameter _scoringWidthBaseError;
        private IBooleanParameter _scoringPriEnable;
        private IParameter _scoringPriBaseError;
        private IBooleanParameter _scoringFreqMeanEnable;
        private IParameter _scoringFreqMeanBaseError;
        private IBooleanParameter _scoringFMSlopeEnable;
        private IParameter _scoringFMSlopeBaseError;
        /// <summary>
        /// Holds five float lists (Size = 5) saved with the Measurement type, unlike the scoring
        /// settings above, which use Application.
        /// </summary>
        private SAListParameterArray<float> _scoringReferenceTable;
        private IParameter _scoringReferencePdwRecalled;
        private ImmediateAction _scoringCopyFromMeas;

        /// <summary>
        /// The auto-group enables and normalization values all use the MeasurementSetup save/recall
        /// type. The four enables default to false.
        /// </summary>
        private IParameter _isTopLevelAutoGroupEnabled;
        private IParameter _isFrequencyMeanAutoGroupEnabled;
        private IParameter _isWidthAutoGroupEnabled;
        private IParameter _isModulationAutoGroupEnabled;
        private IParameter _autoGroupTopLevelNormalization;
        private IParameter _autoGroupFrequencyMeanNormalization;
        private IParameter _autoGroupWidthNormalization;
        private IParameter _autoGroupModulationDistance;
        private IParameter _autoGroupDistanceThresholdMultiplier;

        /// <summary>
        /// Per-window display scaling. Each array has 9 elements, the same count
        /// InitializePerTraceParameterArray applies and InitializeStepRpgProviders loops over.
        /// SetupScpi binds them through a WINDow&lt;9&gt; command.
        /// </summary>
        private IDoubleParameterArray _xRefValue;
        private IDoubleParameterArray _xScalePerDiv;
        private IEnumParameterArray _xRefPosition;
        private IBooleanParameterArray _xAutoScaling;
        /// <summary>
        /// The auto-scale limit arrays hold 120 elements, not 9, and use the Measurement
        /// save/recall type.
        /// </summary>
        private IDoubleParameterArray _xAutoScaleMax;
        private IDoubleParameterArray _xAutoScaleMin;
        private IDoubleParameterArray _yRefValue;
        private IDoubleParameterArray _yScalePerDiv;
        private IEnumParameterArray _yRefPosition;
        private IBooleanParameterArray _yAutoScaling;
        private IDoubleParameterArray _yAutoScaleMax;
        private IDoubleParameterArray _yAutoScaleMin;
        /// <summary>
        /// The playback and raster axes have single parameters instead of per-window arrays.
        /// InitializeStepRpgProviders gives them the same step scheme as the arrays.
        /// </summary>
        private IDoubleParameter _playbackXRefValue;
        private IDoubleParameter _playbackXScalePerDiv;
        private IParameter _playbackXRefPosition;
        private IAmplitudeParameter _playbackYRefValue;
        private IDoubleParameter _playbackYScalePerDiv;
        private IParameter _playbackYResPosition;
        private IDoubleParameter _rasterXRefValue;
        private IDoubleParameter _rasterXScalePerDiv;
        private IParameter _rasterXRefPosition;
        private IDoubleParameter _rasterYRefValue;
        private IDoubleParameter _rasterYScalePerDiv;
        private IParameter _rasterYRefPosition;

        private IEnumParameter _spectrumDetectorType;

        /// <summary>
        /// View choice and modulation assumptions. _viewSelection gets its members added explicitly
        /// by InitializeViewSelectionMembers.
        /// </summary>
        private IEnumParameter _viewSelection;
        private IEnumParameter _amplitudeTraceUnit;
        private IBooleanParameter _isContinuousWaveAssumed;
        private IBooleanParameter _isLinearFMAssumed;
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "float.", Justification = "3rd party")]
        private IParameter _isTriangularFMAssumed;
        private IParameter _isBarkerPhaseAssumed;
        private IParameter _isBpskAssumed;
        private IParameter _isQpskAssumed;
        private IParameter _isFrankCodeAssumed;
        private IParameter _isP1CodeAssumed;
        private IParameter _isP2CodeAssumed;
        private IParameter _isP3CodeAssumed;
        private IParameter _isP4CodeAssumed;

        /// <summary>
        /// _windowDataSelection picks what each of the 9 windows shows. The scatter metric arrays
        /// each hold 2 elements, one per scatter axis instance.
        /// </summary>
        private IEnumParameterArray _windowDataSelection;
        private IParameterArray _xScatterMetric;
        private IParameterArray _yScatterMetric;

        /// <summary>
        /// Each of the four scatter range lists starts as an SAListValue over a zero-filled array
        /// of 74 floats. That is the same count as the Size of the pulse and statistics table
        /// arrays.
        /// </summary>
        private IParameter _scatterMax;
        private IParameter _scatterMin;
        private IParameter _fullRangeAnalysisScatterMax;
        private IParameter _fullRangeAnalysisScatterMin;

        /// <summary>
        /// Full-range analysis state. The pending flag starts false, and the mode defaults to
        /// FullRangeAnalysisMode.None.
        /// </summary>
        private IParameter _isFullRangeAnalysisPending;
        private IParameter _fullRangeAnalysisMode;
        private IParameter _recordingFilename;
        private IParameter _longPulseTableFilename;
        private IParameter _isScatterPlotBasedOnFullRangeAnalysis;
        private IParameter _startPulseNumber;
        private IParameter _stopPulseNumber;
        /// <summary>
        /// The three trace-enable arrays have 9 elements each and default to true.
        /// </summary>
        private IBooleanParameterArray _measuredTraceEnabled;
        private IBooleanParameterArray _referenceTraceEnabled;
        private IBooleanParameterArray _errorTraceEnabled;
        /// <summary>
        /// Column-visibility lists. Their boolean defaults are filled in by
        /// InitializeColumnVisibilityParameter after construction.
        /// </summary>
        private IListParameter _pulseTableColumnVisibility;
        private IListParameter _currentStatColumnVisibility;
        private IListParameter _cumulativeStatColumnVisibility;

        private IParameter _defaultMarkerTrace;

        private IParameter _rasterFrameLength;
        private IParameter _isSelectingRasterPoints;
        private IParameter _isRasterSymbolShapeModulationDependent;

        private IParameter _rasterColorCoding;

        /// <summary>
        /// Nonlinear FM settings. The coefficient array has 11 elements, and its SCPI command
        /// carries the suffix range &lt;0,10&gt;: 0 through 10 is eleven values.
        /// </summary>
        private IParameter _isNonlinearFMAnalysisEnabled;
        private IParameter _nonlinearFMReference;
        private IParameter _nonlinearFMPolynomialCoefOrder;
        private IParameter _nonlinearFMPolynomialCoefFitTimeUnit;
        private IParameterArray _nonlinearFMPolynomialCoefs;
        private IParameter _nonlinearFMPolynomialNormalizationTime;

        private IParameter _isTableColumnSorted;

        /// <summary>
        /// The result containers from here to _progressPercentage use the Measurement save/recall
        /// type, and most have no default value. Element counts are fixed here: 12 time traces, 4
        /// spectrum traces, 9 trend-line and histogram traces, and 74 lists per table.
        /// </summary>
        private SAListParameterArray<float> _timeTraces;
        private SAListParameterArray<float> _spectrumTraces;
        private SAListParameter<float> _pdfTrace;
        private SAListParameterArray<float> _trendLineTraces;
        private SAListParameterArray<float> _histogramTraces;
        private IListParameter _summaryResult;
        private SAListParameter<float> _detectedEmitterIdTraces;
        private IIntParameter _numberOfPulsesForTargetEmitter;
        private SAListParameter<float> _detectedEmitterPulseIndexTrace;
        private SAListParameterArray<float> _pulseTable;
        private SAListParameterArray<float> _currectStatsTable;
        private SAListParameterArray<float> _cumulativeStatsTable;
        private SAListParameterArray<float> _longPulseTable;
        /// <summary>
        /// One list each for the rise, fall, top, on/off and acquisition-offset times. All are
        /// float lists, except _segmentStartSample, which is built as an int list.
        /// </summary>
        private IListParameter _riseStartTime;
        private IListParameter _riseStopTime;
        private IListParameter _fallStartTime;
        private IListParameter _fallStopTime;
        private IListParameter _topStartTime;
        private IListParameter _topStopTime;
        private IListParameter _onStartTime;
        private IListParameter _offStartTime;
        private IListParameter _acqTimeOffset;
        private IParameter _segmentStartSample;
        private IParameter _segmentStartTime;
        private IParameter _modulationOffset;
        private ITimeParameter _actualSampleInterval;
        private ITimeParameter _actualResultLength;
        private IFrequencyParameter _actualRbw;
        private IFrequencyParameter _actualSpan;
        private ITimeParameter _actualExtraAcquisitionLength;
        private ITimeParameter _displayTimeOffset;
        private ITimeParameter _triggerTimeOffset;
        private ITimeParameter _firstPulseTimeOffset;
        private IParameter _firstPulseTimeOffsetFromTrigger;
        private IIntParameter _detectedPulseCount;
        private IDoubleParameter _detectedThresholdLevel;
        private IDoubleParameter _pdfRange;
        private IDoubleParameterArray _histogramStart;
        private IDoubleParameterArray _histogramDelta;
        private IDoubleParameterArray _histogramNumberOfPoints;
        private IParameter _pulseNumberOffset;
        private IParameter _gateEndTime;
        private IParameter _isSummaryPulseTableAvailable;
        private IParameter _isRecordingAvailable;
        private IParameter _recordingSamplePoints;
        private IParameter _progressPercentage;

        /// <summary>
        /// These parameters use plain keys such as "YRefValue" and "YScalePerDiv". The per-window
        /// arrays use "YRefValueArray" and "YScalePerDivArray", so the two sets of keys stay
        /// distinct.
        /// </summary>
        private IAmplitudeParameter _yRefLevel;
        private IRelativeAmplitudeParameter _yScalePerDivFmt;
        private IFrequencyParameter _span;
        private IEnumParameter _rtsaRbwShape;
        private IAmplitudeUnitParameter _yAxisUnit;
        private IIntParameter _selectedTrace;
        private SAListParameter<float> _fmtSpectrumTrace;
        private IEnumParameter _dataSource;
        #endregion

        /// <summary>
        /// Adds the action objects to the base class's DataDictionary under string names. The
        /// names, not the field names, are what other code uses to look them up.
        /// </summary>
        private void InitializeImmediateActions()
        {
            DataDictionary.Add("Preselector Center", _preselectorCenter);
            DataDictionary.Add("RunFullRangeAnalysis", _runFullRangeAnalysis);
            // The field is _applyWindowPosition, but its dictionary name is
            // "ApplyStartStopPulseNumbers". SetupScpi binds the same object to
            // :PLAY:WINDow:UPDate.
            DataDictionary.Add("ApplyStartStopPulseNumbers", _applyWindowPosition);
            // The abort action is created inline and kept in no field, so this class holds no
            // reference to it beyond the dictionary entry.
            DataDictionary.Add("AbortFullRangeAnalysis", new ImmediateAction());
            DataDictionary.Add("ScoringCopyFromMeas", _scoringCopyFromMeas);
        }

        /// <summary>
        /// Creates the enum arrays that SetupScpi binds. The constructor calls this before
        /// SetupScpi; called later, those fields would still be null when the SCPI commands are
        /// set.
        /// </summary>
        private void InitializeEnumParameterArrays()
        {
            // The array is created with Center as its default. InitializePerTraceParameterArray
            // then gives it its key, a Size of 9 and Application save/recall.
            _xRefPosition = EnumParameterArray<XRefPositionIQ>.EasyCreateEnumParameterArray(XRefPositionIQ.Center, true);
            InitializePerTraceParameterArray(_xRefPosition, "XRefPosition");

            _yRefPosition = EnumParameterArray<YRefPositionIQ>.EasyCreateEnumParameterArray(YRefPositionIQ.Center, true);
            InitializePerTraceParameterArray(_yRefPosition, "YRefPosition");

            // Every window starts out showing AmplitudeTime.
            _windowDataSelection = EnumParameterArray<ResultData>.EasyCreateEnumParameterArray(ResultData.AmplitudeTime, true);
            InitializePerTraceParameterArray(_windowDataSelection, "WindowResultSelection");
            // Setting a per-element default requires the array to be sized first, which is why
            // this line follows InitializePerTraceParameterArray. Window index 1 then defaults to
            // PulseTable instead of AmplitudeTime.
            _windowDataSelection[1].DefaultValue = ResultData.PulseTable;

            // The array-wide default passed in is PulseNumber. The next two lines then set
            // per-element defaults: element 0 (the first scatter) plots FrequencyMean on X, and
            // element 1 plots PulseNumber.
            _xScatterMetric = CreateScatterMetricParameterArray("XScatterMetric", TableMetric.PulseNumber);
            _xScatterMetric[0].DefaultValue = TableMetric.FrequencyMean;
            _xScatterMetric[1].DefaultValue = TableMetric.PulseNumber;
            // Both Y scatter elements keep the array default of PeakLevel. With the X defaults
            // above, the first scatter starts as PeakLevel against FrequencyMean and the second as
            // PeakLevel against PulseNumber.
            _yScatterMetric = CreateScatterMetricParameterArray("YScatterMetric", TableMetric.PeakLevel);
        }

        /// <summary>
        /// Builds the parameters in a fixed order: plain fields first, then the IF parameters from
        /// the platform database, then the helpers that link parameters together, and SetupScpi
        /// last. The data dictionary is read by InitializeIFParameters, InitializeDataSourceMembers
        /// and InitializeViewSelectionMembers.
        /// </summary>
        public PulseStateFactory(IDataDictionary data) : base("PulseStateFactory")
        {
            #region members

            // These three actions must exist before InitializeImmediateActions and SetupScpi run,
            // since both store these references.
            _preselectorCenter = new ImmediateAction();
            _runFullRangeAnalysis = new ImmediateAction();
            _applyWindowPosition = new ImmediateAction();
            
            _internalPreampState = new BooleanParameter
            {
                Key = "Internal Preamp",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application,
                DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.DeviceNotInstalled)
            };

            // Both DefaultValue and Value are set to PreampBand.AllPre, so the parameter starts at
            // its default.
            _internalPreampBand = new EnumParameter<PreampBand>
            {
                Key = "Internal Preamp Band",
                DefaultValue = PreampBand.AllPre,
                Value = PreampBand.AllPre,
                SaveRecallType = RegisterValueType.Application
            };

            _ifGain = new BooleanParameter
            {
                Key = "IFGain",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application
            };

            _ifGainAuto = new BooleanParameter
            {
                Key = "IFGainAuto",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application
            };

            _fastCaptureDataFormat = new EnumParameter<FastCaptureDataFormatType>
            {
                Key = "FastCaptureDataFormat",
                DefaultValue = FastCaptureDataFormatType.Float32BitSplitInt16Int16,
                SaveRecallType = RegisterValueType.Application,
                CustomerVisible = false
            };

            // The extra sample count runs from 0 to 10000 and defaults to 10.
            _acquisitionExtraSamples = new IntParameter
            {
                Key = "DemodPulseAcqExtraSmp",
                DefaultValue = 10,
                MaxValue = 10000,
                MinValue = 0,
                SaveRecallType = RegisterValueType.Application,
            };

            // The acquisition length defaults to 100 times MathOps.Micro and has a minimum of 1
            // times MathOps.Micro. Step presses use SixPPDStepProvider. The RpgProvider moves in
            // constant increments of 1 times MathOps.Micro.
            _acquisitionLength = new TimeParameter
            {
                Key = "DemodPulseAcqLen",
                DefaultValue = 100 * MathOps.Micro,
                MinValue = 1 * MathOps.Micro,
                StepProvider = new SixPPDStepProvider(),
                RpgProvider = new ConstantStepProvider(1 * MathOps.Micro),
                SaveRecallType = RegisterValueType.Application,
            };

            _amplitudeDomain = new EnumParameter<AmplitudeDomain>
            {
                Key = "DemodPulseAmplDomain",
                DefaultValue = AmplitudeDomain.Voltage,
                SaveRecallType = RegisterValueType.Application
            };

            // Hysteresis is a relative amplitude between 0.0 and 50.0, with a default of 1.0.
            _detectionHysterisis = new RelativeAmplitudeParameter
            {
                Key = "DemodPulseDetectionHysteresis",
                DefaultValue = 1.0,
                MinValue = 0.0,
                MaxValue = 50.0,
                SaveRecallType = RegisterValueType.Application
            };

            // The count limit runs from 1 to 1,000,000 with a default of 100. It acts together
            // with _isDetectionMaximumCountLimited.
            _detectionMaximumCount = new IntParameter
            {
                Key = "DemodPulseDetectionMaxCount",
                DefaultValue = 100,
                MinValue = 1,
                MaxValue = 1000000,
                SaveRecallType = RegisterValueType.Application,
            };

            // The threshold runs from -100 to 100 and defaults to -10. With the reference
            // defaulting to RelativeToTop, the starting setting is -10 relative to the top level.
            _detectionThreshold = new DoubleParameter
            {
                Key = "DemodPulseDetectionThreshold",
                DefaultValue = -10.0,
                MinValue = -100.0,
                MaxValue = 100.0,
                SaveRecallType = RegisterValueType.Application,
            };

            // Constructed with false. Its four members are then added explicitly by
            // InitializeDetectionThresholdReferenceMembers, one of them being the RelativeToTop
            // default given here.
            _detectionThresholdReference = new EnumParameter<DetectionThresholdReference>(false)
            {
                Key = "DemodPulseDetectionThreshRef",
                DefaultValue = DetectionThresholdReference.RelativeToTop,
                SaveRecallType = RegisterValueType.Application
            };

            // The lower and upper fall-time thresholds are percentages between 0 and 100,
            // defaulting to 10 and 90. The rise-time thresholds further down use the same values.
            _fallTimeLowerThreshold = new DoubleParameter
            {
                Key = "DemodPulseFallLowerThresh",
                DefaultValue = 10.0,
                MaxValue = 100.0,
                MinValue = 0.0,
                FormattedValueSuffix = "%",
                SaveRecallType = RegisterValueType.Application,
            };

            _fallTimeUpperThreshold = new DoubleParameter
            {
                Key = "DemodPulseFallUpperThresh",
                DefaultValue = 90.0,
                MaxValue = 100.0,
                MinValue = 0.0,
                FormattedValueSuffix = "%",
                SaveRecallType = RegisterValueType.Application,
            };

            // The FM filter bandwidth factor runs from 0.08 to 50 and defaults to 5.0.
            _fmFilterBandwidth = new DoubleParameter
            {
                Key = "DemodPulseFMFiltBWFactor",
                DefaultValue = 5.0,
                MaxValue = 50.0,
                MinValue = 0.08,
                SaveRecallType = RegisterValueType.Application,
            };

            _frequencyReportMode = new EnumParameter<FrequencyReportMode>
            {
                Key = "DemodPulseFreqReportMode",
                DefaultValue = FrequencyReportMode.RelativeToCenter,
                SaveRecallType = RegisterValueType.Application
            };

            _histogramRangeSelection = new EnumParameter<HistogramRangeSelection>
            {
                Key = "DemodPulseHistRangeSel",
                DefaultValue = HistogramRangeSelection.Automatic,
                SaveRecallType = RegisterValueType.Application
            };

            // There is no range limit here; only the default of 0.05 times MathOps.Micro is set.
            // _isIgnoreDropoutEnabled defaults to true, so dropout ignoring is on from the start.
            _ignoreDropoutMaximumTime = new TimeParameter
            {
                Key = "DemodPulseIgnoreDropoutMaxTime",
                DefaultValue = 0.05 * MathOps.Micro,
                SaveRecallType = RegisterValueType.Application,
            };

            _isDetectionThresholdLineVisible = new BooleanParameter
            {
                Key = "DemodPulseDetectThreshLineVisible",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _isDetectionMaximumCountLimited = new BooleanParameter
            {
                Key = "DemodPulseDetectionMaxCountEnable",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _isIgnoreDropoutEnabled = new BooleanParameter
            {
                Key = "DemodPulseIgnoreDroputEnable",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _isMeasurementPauseEnabled = new BooleanParameter
            {
                Key = "DemodMeasPauseEnable",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application,
            };

            _isPhaseCompensatedForFrequency = new BooleanParameter
            {
                Key = "DemodPulseCompPhaseForFreq",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _isPulseToPulseSameAsFrequencyPhaseAnalysisPart = new BooleanParameter
            {
                Key = "DemodPulsePulseToPulseSameAsFreqPhaseAnalPart",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _isPulseWidthMaximumLimited = new BooleanParameter
            {
                Key = "DemodPulseWidthMaxLimitEnable",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application,
            };

            _isPulseWidthMinimumLimited = new BooleanParameter
            {
                Key = "DemodPulseWidthMinLimitEnable",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application,
            };

            // The value is a BooleanParameter stored in a field typed as plain IParameter.
            // SetupScpi binds it to the CWOFfset:AUTO command.
            _isModulationFrequencyOffsetAutomatic = new BooleanParameter
            {
                Key = "DemodPulseRefFreqOffsetAuto",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _isSelectedPulsesExtraDataIncluded = new BooleanParameter
            {
                Key = "DemodPulseSelPulsesIncludeExtra",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _isSelectedPulsesHighlighted = new BooleanParameter
            {
                Key = "DemodPulseSelPulsesHighlight",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _isSelectedPulsesUseAll = new BooleanParameter
            {
                Key = "DemodPulseSelPulsesUseAll",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _isTrendMeanRemoved = new BooleanParameter
            {
                Key = "DemodPulseTrendRemoveMean",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application,
            };

            _isTrendSecondOrderRemoved = new BooleanParameter
            {
                Key = "DemodPulseTrendRemove2Order",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application,
            };

            _isTrendSlopeRemoved = new BooleanParameter
            {
                Key = "DemodPulseTrendRemoveSlope",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application,
            };

            _isTriangularFMSymmetrical = new BooleanParameter
            {
                Key = "DemodPulseTriangularFMSymmetrical",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            // The offset is bounded at ±100 times MathOps.Giga with a default of 0. It is bound to
            // the CWOFfset command, beside its AUTO flag.
            _modulationFrequencyOffset = new FrequencyParameter
            {
                Key = "DemodPulseRefFreqOffset",
                DefaultValue = 0,
                MaxValue = 100 * MathOps.Giga,
                MinValue = -100 * MathOps.Giga,
                SaveRecallType = RegisterValueType.Application,
            };

            // Measurement pause compares one TableMetric (TopLevel by default) against the
            // threshold, using the operator below (Greater by default). The pause itself starts
            // disabled through _isMeasurementPauseEnabled.
            _measurementPauseMetric = new EnumParameter<TableMetric>
            {
                Key = "DemodMeasPauseMetric",
                DefaultValue = TableMetric.TopLevel,
                SaveRecallType = RegisterValueType.Application
            };

            _measurementPauseOperator = new EnumParameter<MeasurementPauseOperator>
            {
                Key = "DemodMeasPauseOper",
                DefaultValue = MeasurementPauseOperator.Greater,
                SaveRecallType = RegisterValueType.Application
            };

            // No range is set, so only the default of 0.0 and the format string constrain this
            // threshold here.
            _measurementPauseThreshold = new DoubleParameter
            {
                Key = "DemodMeasPauseThresh",
                DefaultValue = 0.0,
                FormatString = "{0:A5}",
                SaveRecallType = RegisterValueType.Application,
            };

            _measurementPauseThreshold2 = new DoubleParameter
            {
                Key = "DemodMeasPauseThresh2",
                DefaultValue = 0.0,
                FormatString = "{0:A5}",
                SaveRecallType = RegisterValueType.Application,
            };

            _pulseTimeStartReportMode = new EnumParameter<PulseTimeStartReportMode>
            {
                Key = "DemodPulseTimeStartReportMode",
                DefaultValue = PulseTimeStartReportMode.RelativeToFirstPulse,
                SaveRecallType = RegisterValueType.Application
            };

            _pulseToPulseAnalysisOffset = new TimeParameter
            {
                Key = "DemodPulsePulseToPulseAnalOffset",
                DefaultValue = 0.0,
                SaveRecallType = RegisterValueType.Application
            };

            _pulseToPulseAnalysisReference = new EnumParameter<PulseToPulseAnalysisReference>
            {
                Key = "DemodPulsePulseToPulseAnalRef",
                DefaultValue = PulseToPulseAnalysisReference.Center,
                SaveRecallType = RegisterValueType.Application
            };

            // The window length has a floor of 0 and defaults to 0. The analysis offset above has
            // no bounds.
            _pulseToPulseAnalysisWindowLength = new TimeParameter
            {
                Key = "DemodPulsePulseToPulseAnalWndLen",
                DefaultValue = 0,
                MinValue = 0,
                SaveRecallType = RegisterValueType.Application,
            };

            // The maximum width defaults to 100 times MathOps.Micro and the minimum to 0.1 times
            // MathOps.Micro. Both have a floor of 0, and neither is checked against the other
            // here.
            _pulseWidthMaximum = new TimeParameter
            {
                Key = "DemodPulseWidthMaxTime",
                DefaultValue = 100 * MathOps.Micro,
                MinValue = 0,
                SaveRecallType = RegisterValueType.Application,
            };

            _pulseWidthMinimum = new TimeParameter
            {
                Key = "DemodPulseWidthMinTime",
                DefaultValue = 0.1 * MathOps.Micro,
                MinValue = 0,
                SaveRecallType = RegisterValueType.Application,
            };

            // The pulse width threshold is a percentage between 0 and 100, defaulting to 50.
            _pulseWidthThreshold = new DoubleParameter
            {
                Key = "DemodPulseWidthThresh",
                DefaultValue = 50.0,
                MaxValue = 100.0,
                MinValue = 0.0,
                FormattedValueSuffix = "%",
                SaveRecallType = RegisterValueType.Application,
            };

            _riseTimeLowerThreshold = new DoubleParameter
            {
                Key = "DemodPulseRiseLowerThresh",
                DefaultValue = 10.0,
                MaxValue = 100.0,
                MinValue = 0.0,
                FormattedValueSuffix = "%",
                SaveRecallType = RegisterValueType.Application,
            };

            _riseTimeUpperThreshold = new DoubleParameter
            {
                Key = "DemodPulseRiseUpperThresh",
                DefaultValue = 90.0,
                MaxValue = 100.0,
                MinValue = 0.0,
                FormattedValueSuffix = "%",
                SaveRecallType = RegisterValueType.Application,
            };

            // The selected-pulse count and start are both 1-based with a floor of 1. Only the
            // count has an explicit ceiling, Int32.MaxValue.
            _selectedPulsesCount = new IntParameter
            {
                Key = "DemodPulseSelPulsesCount",
                DefaultValue = 1,
                MaxValue = Int32.MaxValue,
                MinValue = 1,
                SaveRecallType = RegisterValueType.Application,
            };

            _selectedPulsesPart = new EnumParameter<SelectedPulsesPart>
            {
                Key = "DemodPulseSelPulsesPart",
                DefaultValue = SelectedPulsesPart.EntirePulse,
                SaveRecallType = RegisterValueType.Application
            };

            _selectedPulsesStart = new IntParameter
            {
                Key = "DemodPulseSelPulsesStart",
                DefaultValue = 1,
                MinValue = 1,
                SaveRecallType = RegisterValueType.Application,
            };

            // The maximum FFT length runs from 64 to 16384 and defaults to 2048. Typed entries
            // pass through FftLengthEntryQuantizer, which rounds to the nearest power of two: an
            // entry of 3000 becomes 4096.
            _spectrumFftLengthMaximum = new IntParameter
            {
                Key = "DemodPulseSpecFftLenMax",
                DefaultValue = 2048,
                MaxValue = 16384,
                MinValue = 64,
                EntryQuantizer = new FftLengthEntryQuantizer(),
                SaveRecallType = RegisterValueType.Application,
            };

            _spectrumWindow = new EnumParameter<WindowType>
            {
                Key = "DemodPulseSpecWnd",
                DefaultValue = WindowType.Hanning,
                SaveRecallType = RegisterValueType.Application
            };

            _topBaseCalculationMethod = new EnumParameter<TopBaseCalculationMethod>
            {
                Key = "DemodPulseTopBaseCalcMethod",
                DefaultValue = TopBaseCalculationMethod.Mode,
                SaveRecallType = RegisterValueType.Application
            };

            // The trend buffer default of 50000 equals its maximum. The display length below
            // defaults to 1000, and both have a floor of 2.
            _trendBufferLength = new IntParameter
            {
                DefaultValue = 50000,
                Key = "DemodTrendBufLen",
                MinValue = 2,
                MaxValue = 50000,
                SaveRecallType = RegisterValueType.Application,
            };

            _trendDisplayLength = new IntParameter
            {
                DefaultValue = 1000,
                Key = "DemodTrendDispLen",
                MinValue = 2,
                MaxValue = 50000,
                SaveRecallType = RegisterValueType.Application,
            };

            _isTopLevelCompensatedForDroop = new BooleanParameter
            {
                Key = "DemodPulseCompensateTopLevelDroopEnable",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application,
            };

            // The frequency/phase, region and chip widths all default to 75 percent within 0 to
            // 100. The chip width gets a second SCPI name through an alias in SetupScpi.
            _pulseFrequencyPhaseMeasurementWidth = new DoubleParameter
            {
                Key = "DemodPulseFreqPhaseMeasWidth",
                DefaultValue = 75.0,
                MaxValue = 100.0,
                MinValue = 0.0,
                FormattedValueSuffix = "%",
                SaveRecallType = RegisterValueType.Application,
            };

            _pulseFrequencyPhaseRegionMeasurementWidth = new DoubleParameter
            {
                Key = "DemodPulseFreqPhaseRegionMeasWidth",
                DefaultValue = 75.0,
                MaxValue = 100.0,
                MinValue = 0.0,
                FormattedValueSuffix = "%",
                SaveRecallType = RegisterValueType.Application,
            };

            _pulseFrequencyPhaseChipMeasurementWidth = new DoubleParameter
            {
                Key = "DemodPulseFreqPhaseChipMeasWidth",
                DefaultValue = 75.0,
                MaxValue = 100.0,
                MinValue = 0.0,
                FormattedValueSuffix = "%",
                SaveRecallType = RegisterValueType.Application,
            };

            _pulseRippleMeasurementWidth = new DoubleParameter
            {
                Key = "DemodPulseRippleMeasWidth",
                DefaultValue = 50.0,
                MaxValue = 100.0,
                MinValue = 0.0,
                FormattedValueSuffix = "%",
                SaveRecallType = RegisterValueType.Application,
            };

            // The droop estimate width defaults to the full 100 percent, the top of its range.
            _droopEstimateMeasWidth = new DoubleParameter
            {
                Key = "DemodPulseDroopEstimateWidth",
                DefaultValue = 100.0,
                MaxValue = 100.0,
                MinValue = 0.0,
                FormattedValueSuffix = "%",
                SaveRecallType = RegisterValueType.Application,
            };

            _pulseRippleMeasurementReference = new EnumParameter<AnalysisRegionReference>
            {
                Key = "DemodPulseRippleMeasReference",
                DefaultValue = AnalysisRegionReference.Center,
                SaveRecallType = RegisterValueType.Application
            };

            // The edge start and stop times default to 0.1 times MathOps.Micro and are held
            // between 0.0 and 1.0. The droop and frequency/phase edge parameters below use the
            // same bounds and defaults.
            _pulseRippleMeasurementEdgeStart = new TimeParameter
            {
                Key = "DemodPulseRippleMeasEdgeStart",
                DefaultValue = 0.1 * MathOps.Micro,
                MinValue = 0.0,
                MaxValue = 1.0,
                SaveRecallType = RegisterValueType.Application,
            };

            _pulseRippleMeasurementEdgeStop = new TimeParameter
            {
                Key = "DemodPulseRippleMeasEdgeStop",
                DefaultValue = .1 * MathOps.Micro,
                MinValue = 0.0,
                MaxValue = 1.0,
                SaveRecallType = RegisterValueType.Application,
            };

            _droopEstimateReference = new EnumParameter<AnalysisRegionReference>
            {
                Key = "DemodPulseDroopEstimateReference",
                DefaultValue = AnalysisRegionReference.Center,
                SaveRecallType = RegisterValueType.Application
            };

            _droopEstimateEdgeStart = new TimeParameter
            {
                Key = "DemodPulseDroopEstimateEdgeStart",
                DefaultValue = 0.1 * MathOps.Micro,
                MinValue = 0.0,
                MaxValue = 1.0,
                SaveRecallType = RegisterValueType.Application,
            };

            _droopEstimateEdgeStop = new TimeParameter
            {
                Key = "DemodPulseDroopEstimateEdgeStop",
                DefaultValue = 0.1 * MathOps.Micro,
                MinValue = 0.0,
                MaxValue = 1.0,
                SaveRecallType = RegisterValueType.Application,
            };

            _pulseFrequencyPhaseMeasurementReference = new EnumParameter<AnalysisRegionReference>
            {
                Key = "DemodPulseFreqPhaseMeasReference",
                DefaultValue = AnalysisRegionReference.Center,
                SaveRecallType = RegisterValueType.Application
            };

            _pulseFrequencyPhaseMeasurementEdgeStart = new TimeParameter
            {
                Key = "DemodPulseFreqPhaseMeasEdgeStart",
                DefaultValue = 0.1 * MathOps.Micro,
                MinValue = 0.0,
                MaxValue = 1.0,
                SaveRecallType = RegisterValueType.Application,
            };

            _pulseFrequencyPhaseMeasurementEdgeStop = new TimeParameter
            {
                Key = "DemodPulseFreqPhaseMeasEdgeStop",
                DefaultValue = 0.1 * MathOps.Micro,
                MinValue = 0.0,
                MaxValue = 1.0,
                SaveRecallType = RegisterValueType.Application,
            };

            _scoringEnable = new BooleanParameter
            {
                Key = "ScoringEnable",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application,
            };

            // The reference power runs from -250 to 250 with a default of 0.00. It is formatted
            // with two decimals and a dBm suffix.
            _scoringPdwReferencePower = new AmplitudeParameter
            {
                Key = "ScoringPdwReferencePower",
                DefaultValue = 0.00,
                MinValue = -250.0,
                MaxValue = 250.0,
                SaveRecallType = RegisterValueType.Application,
                FormatString = "{0:F2}dBm",
            };

            // The scoring start and stop pulse numbers both default to 1 with a floor of 1.
            // Nothing here requires start to be no greater than stop.
            _scoringStartPulseNumber = new IntParameter
            {
                Key = "ScoringStartPulseNumber",
                DefaultValue = 1,
                MinValue = 1,
                SaveRecallType = RegisterValueType.Application,
            };

            _scoringStopPulseNumber = new IntParameter
            {
                Key = "ScoringStopPulseNumber",
                DefaultValue = 1,
                MinValue = 1,
                SaveRecallType = RegisterValueType.Application,
            };

            // The sequence offset is automatic by default. The manual offset below has a floor of
            // 0 and defaults to 0.
            _scoringSequenceOffsetAuto = new BooleanParameter
            {
                Key = "ScoringSequenceOffsetAuto",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _scoringSequenceOffset = new IntParameter
            {
                Key = "ScoringSequenceOffset",
                DefaultValue = 0,
                MinValue = 0,
                SaveRecallType = RegisterValueType.Application,
            };

            // Each scoring metric is a pair: an enable flag and a base error typed for that
            // metric. Top level uses a relative amplitude, width and PRI use time, and frequency
            // mean and FM slope use frequency. All enables are true except FM slope.
            _scoringTopLevelEnable = new BooleanParameter
            {
                Key = "ScoringTopLevelEnable",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _scoringTopLevelBaseError = new RelativeAmplitudeParameter
            {
                Key = "ScoringTopLevelBaseError",
                DefaultValue = 1.0,
                SaveRecallType = RegisterValueType.Application,
            };

            _scoringWidthEnable = new BooleanParameter
            {
                Key = "ScoringWidthEnable",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _scoringWidthBaseError = new TimeParameter
            {
                Key = "ScoringWidthBaseError",
                DefaultValue = .1 * MathOps.Micro,
                SaveRecallType = RegisterValueType.Application,
            };

            _scoringPriEnable = new BooleanParameter
            {
                Key = "ScoringPriEnable",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _scoringPriBaseError = new TimeParameter
            {
                Key = "ScoringPriBaseError",
                DefaultValue = .1 * MathOps.Micro,
                SaveRecallType = RegisterValueType.Application,
            };

            _scoringFreqMeanEnable = new BooleanParameter
            {
                Key = "ScoringFreqMeanEnable",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application,
            };

            _scoringFreqMeanBaseError = new FrequencyParameter
            {
                Key = "ScoringFreqMeanBaseError",
                DefaultValue = 10 * MathOps.Mega,
                SaveRecallType = RegisterValueType.Application,
            };

            _scoringFMSlopeEnable = new BooleanParameter
            {
                Key = "ScoringFMSlopeEnable",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application,
            };

            _scoringFMSlopeBaseError = new FrequencyParameter
            {
                Key = "ScoringFMSlopeBaseError",
                DefaultValue = 1 * MathOps.Mega,
                SaveRecallType = RegisterValueType.Application,
            };

            // Five float lists for the scoring reference table, saved with the Measurement type
            // together with the recalled flag below.
            _scoringReferenceTable = new SAListParameterArray<float>
            {
                Key = "ScoringReferenceTableArray",
                Size = 5,
                SaveRecallType = RegisterValueType.Measurement
            };

            _scoringReferencePdwRecalled = new BooleanParameter
            {
                Key = "ScoringReferencePdwRecalled",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Measurement
            };

            _scoringCopyFromMeas = new ImmediateAction();

            _isTopLevelAutoGroupEnabled = new BooleanParameter
            {
                Key = "AutoGroupTopLevelEnable",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.MeasurementSetup,
            };

            _isFrequencyMeanAutoGroupEnabled = new BooleanParameter
            {
                Key = "AutoGroupFrequencyMeanEnable",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.MeasurementSetup,
            };

            _isWidthAutoGroupEnabled = new BooleanParameter
            {
                Key = "AutoGroupWidthEnable",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.MeasurementSetup,
            };

            _isModulationAutoGroupEnabled = new BooleanParameter
            {
                Key = "AutoGroupModulationEnable",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.MeasurementSetup,
            };

            // The normalization values use the units of their metric: 2.0 relative amplitude, 1
            // times MathOps.Mega frequency and 1.0 times MathOps.Micro time. The modulation
            // distance and threshold multiplier are plain doubles.
            _autoGroupTopLevelNormalization = new RelativeAmplitudeParameter
            {
                Key = "AutoGroupTopLevelNormalization",
                DefaultValue = 2.0,
                SaveRecallType = RegisterValueType.MeasurementSetup,
            };

            _autoGroupFrequencyMeanNormalization = new FrequencyParameter
            {
                Key = "AutoGroupFrequencyMeanNormalization",
                DefaultValue = 1 * MathOps.Mega,
                SaveRecallType = RegisterValueType.MeasurementSetup,
            };

            _autoGroupWidthNormalization = new TimeParameter
            {
                Key = "AutoGroupWidthNormalization",
                DefaultValue = 1.0 * MathOps.Micro,
                SaveRecallType = RegisterValueType.MeasurementSetup,
            };

            _autoGroupModulationDistance = new DoubleParameter
            {
                Key = "AutoGroupModulaionDistance",
                DefaultValue = 10.0,
                SaveRecallType = RegisterValueType.MeasurementSetup,
            };

            _autoGroupDistanceThresholdMultiplier = new DoubleParameter
            {
                Key = "AutoGroupDistanceThresholdMultiplier",
                DefaultValue = 1.0,
                SaveRecallType = RegisterValueType.MeasurementSetup,
            };

            // The reference value array has no bounds set. The scale-per-division array below has
            // a MinimumValue of 0, as does the Y one.
            _xRefValue = new DoubleParameterArray
            {
                Key = "XRefValue",
                Size = 9,
                SaveRecallType = RegisterValueType.Application
            };

            _xScalePerDiv = new DoubleParameterArray
            {
                Key = "XScalePerDiv",
                MinimumValue = 0,
                Size = 9,
                SaveRecallType = RegisterValueType.Application
            };

            // Auto-scaling defaults to true for all 9 windows on both axes.
            _xAutoScaling = new BooleanParameterArray
            {
                Key = "XAutoScaling",
                DefaultValue = true,
                Size = 9,
                SaveRecallType = RegisterValueType.Application
            };

            // The auto-scale limits use the Measurement save type and 120 elements, so they do not
            // follow the 9-window layout of the other axis arrays.
            _xAutoScaleMax = new DoubleParameterArray
            {
                Key = "XAutoScaleMax",
                Size = 120,
                SaveRecallType = RegisterValueType.Measurement
            };

            _xAutoScaleMin = new DoubleParameterArray
            {
                Key = "XAutoScaleMin",
                Size = 120,
                SaveRecallType = RegisterValueType.Measurement
            };

            _yRefValue = new DoubleParameterArray
            {
                Key = "YRefValueArray",
                Size = 9,
                SaveRecallType = RegisterValueType.Application
            };

            _yScalePerDiv = new DoubleParameterArray
            {
                Key = "YScalePerDivArray",
                MinimumValue = 0,
                Size = 9,
                SaveRecallType = RegisterValueType.Application
            };

            _yAutoScaling = new BooleanParameterArray
            {
                Key = "YAutoScaling",
                DefaultValue = true,
                Size = 9,
                SaveRecallType = RegisterValueType.Application
            };

            _yAutoScaleMax = new DoubleParameterArray
            {
                Key = "YAutoScaleMax",
                Size = 120,
                SaveRecallType = RegisterValueType.Measurement
            };

            _yAutoScaleMin = new DoubleParameterArray
            {
                Key = "YAutoScaleMin",
                Size = 120,
                SaveRecallType = RegisterValueType.Measurement
            };

            // The playback parameters set only Value, not DefaultValue. The raster ones further
            // down set only DefaultValue.
            _playbackXRefValue = new TimeParameter()
            {
                Key = "PlaybackXRefValue",
                Value = 0.0,
                SaveRecallType = RegisterValueType.Application
            };
            _playbackXScalePerDiv = new TimeParameter()
            {
                Key = "PlaybackXScalePerDiv",
                Value = 100.0E-6,
                SaveRecallType = RegisterValueType.Application
            };
            _playbackXRefPosition = new EnumParameter<XRefPositionIQ>(false)
            {
                Key = "PlaybackXRefPosition",
                Value = XRefPositionIQ.Center,
                SaveRecallType = RegisterValueType.Measurement
            };
            // Its AmplitudeUnit is linked to _yAxisUnit later in the constructor, the same as
            // _yRefLevel.
            _playbackYRefValue = new AmplitudeParameter()
            {
                Key = "PlaybackYRefValueArray",
                Value = 0.0,
                SaveRecallType = RegisterValueType.Application
            };
            _playbackYScalePerDiv = new RelativeAmplitudeParameter()
            {
                Key = "PlaybackYScalePerDivArray",
                Value = 10.0,
                SaveRecallType = RegisterValueType.Application
            };
            // The field is _playbackYResPosition; its key is "PlaybackYRefPosition". It uses the
            // Measurement save type, while the other playback values use Application.
            _playbackYResPosition = new EnumParameter<YRefPosition>(false)
            {
                Key = "PlaybackYRefPosition",
                Value = YRefPosition.Center,
                SaveRecallType = RegisterValueType.Measurement
            };

            _rasterXRefValue = new TimeParameter
            {
                Key = "RasterXRefValue",
                DefaultValue = 0.0,
                SaveRecallType = RegisterValueType.Application
            };
            _rasterXScalePerDiv = new TimeParameter
            {
                Key = "RasterXScalePerDiv",
                DefaultValue = 10 * MathOps.Micro,
                SaveRecallType = RegisterValueType.Application
            };
            _rasterXRefPosition = new EnumParameter<XRefPositionIQ>(false)
            {
                Key = "RasterXRefPosition",
                DefaultValue = XRefPositionIQ.Center,
                SaveRecallType = RegisterValueType.Measurement
            };
            // The raster Y axis uses plain doubles, with a default scale of 0.1 per division. The
            // raster X axis uses time parameters, with 10 times MathOps.Micro per division.
            _rasterYRefValue = new DoubleParameter
            {
                Key = "RasterYRefValue",
                DefaultValue = 0.0,
                SaveRecallType = RegisterValueType.Application
            };
            _rasterYScalePerDiv = new DoubleParameter
            {
                Key = "RasterYScalePerDiv",
                DefaultValue = 0.1,
                SaveRecallType = RegisterValueType.Application
            };
            _rasterYRefPosition = new EnumParameter<YRefPosition>(false)
            {
                Key = "RasterYRefPosition",
                DefaultValue = YRefPosition.Center,
                SaveRecallType = RegisterValueType.Measurement
            };

            _spectrumDetectorType = new EnumParameter<SpectrumDetectorType>
            {
                Key = "SpectrumDetectorType",
                DefaultValue = SpectrumDetectorType.Rms,
                SaveRecallType = RegisterValueType.Application
            };

            // Constructed with false, with no members here. InitializeViewSelectionMembers adds
            // Basic, Frequency, Table and Scatter, plus Raster only when both capability checks
            // pass.
            _viewSelection = new EnumParameter<ViewSelection>(false)
            {
                Key = "ViewSelection",
                DefaultValue = ViewSelection.Basic,
                SaveRecallType = RegisterValueType.Application
            };

            _amplitudeTraceUnit = new EnumParameter<AmplitudeTraceUnit>
            {
                Key = "AmplitudeTraceUnit",
                DefaultValue = AmplitudeTraceUnit.Dbm,
                SaveRecallType = RegisterValueType.Application
            };

            // Of the eleven modulation assumptions, four default to true: continuous wave, linear
            // FM, triangular FM and Barker phase. The remaining seven (BPSK, QPSK, Frank and P1 to
            // P4 codes) default to false.
            _isContinuousWaveAssumed = new BooleanParameter
            {
                Key = "IsContinuousWaveAssumed",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application
            };

            _isLinearFMAssumed = new BooleanParameter
            {
                Key = "IsLinearFMAssumed",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application
            };

            _isTriangularFMAssumed = new BooleanParameter
            {
                Key = "IsTriangularFMAssumed",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application
            };

            _isBarkerPhaseAssumed = new BooleanParameter
            {
                Key = "IsBarkerPhaseAssumed",
                DefaultValue = true,
                SaveRecallType = RegisterValueType.Application
            };

            _isBpskAssumed = new BooleanParameter
            {
                Key = "IsBpskAssumed",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application
            };

            _isQpskAssumed = new BooleanParameter
            {
                Key = "IsQpskAssumed",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application
            };

            _isFrankCodeAssumed = new BooleanParameter
            {
                Key = "IsFrankCodeAssumed",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application
            };

            _isP1CodeAssumed = new BooleanParameter
            {
                Key = "IsP1CodeAssumed",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application
            };

            _isP2CodeAssumed = new BooleanParameter
            {
                Key = "IsP2CodeAssumed",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application
            };

            _isP3CodeAssumed = new BooleanParameter
            {
                Key = "IsP3CodeAssumed",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application
            };

            _isP4CodeAssumed = new BooleanParameter
            {
                Key = "IsP4CodeAssumed",
                DefaultValue = false,
                SaveRecallType = RegisterValueType.Application
            };

            _scatterMax = new SAListParameter<float>
            {
                Key = "ScatterMax",
                SaveRecallType = RegisterValueType.Measurement
            };

            // The value is assigned after the initializer, not inside it, and gets a 74-element
            // zero array. The same pattern is used for the other three scatter range lists.
            _scatterMax.Value = new SAListValue<float>(new float[74]);

            _scatterMin = new SAListParameter<float>
            {
                Key = "ScatterMin",
                SaveRecallType = RegisterValueType.Measurement
            };

            _scatterMin.Value = new SAListValue<float>(new float[74]);

            _fullRangeAnalysisScatterMax = new SAListParameter<float>
            {
                Key = "FullRangeAnalysisScatterMax",
                SaveRecallType = RegisterValueType.Measurement
            };

            _fullRangeAnalysisScatterMax.Value = new SAListValue<float>(new float[74]);

            _fullRangeAnalysisScatterMin = new SAListParameter<float>
            {
                Key = "FullRangeAnalysisScatterMin",
                SaveRecallType = RegisterValueType.Measurement
            };

            _fullRangeAnalysisScatterMin.Value = new SAListValue<float>(new float[74]);

            // The pending flag sets Value rather than DefaultValue and uses the Measurement save
            // type, so it starts false.
            _isFullRangeAnalysisPending = new BooleanParameter
            {
                Key = "IsFullRangeAnalysisPending",
                SaveRecallType = RegisterValueType.Measurement,
                Value = false
            };

            _fullRangeAnalysisMode = new EnumParameter<FullRangeAnalysisMode>
            {
                Key = "FullRangeAnalysisMode",
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = FullRangeAnalysisMode.None
            };

            _recordingFilename = new StringParameter
            {
                Key = "RecordingFilename",
                SaveRecallType = RegisterValueType.MeasurementSetup,
                DefaultValue = String.Empty
            };

            _longPulseTableFilename = new StringParameter
            {
                Key = "LongPulseTableFilename",
                SaveRecallType = RegisterValueType.MeasurementSetup,
                DefaultValue = String.Empty
            };

            _isScatterPlotBasedOnFullRangeAnalysis = new BooleanParameter
            {
                Key = "IsScatterPlotBasedOnFullRangeAnalysis",
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = false
            };

            // The start and stop pulse numbers both default to 1 and run from 1 to Int32.MaxValue.
            // They are bound to :PLAY:STARt and :PLAY:STOP, next to the window update action.
            _startPulseNumber = new IntParameter
            {
                Key = "StartPulseNumber",
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = 1,
                MinValue = 1,
                MaxValue = Int32.MaxValue
            };

            _stopPulseNumber = new IntParameter
            {
                Key = "StopPulseNumber",
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = 1,
                MinValue = 1,
                MaxValue = Int32.MaxValue
            };

            _measuredTraceEnabled = new BooleanParameterArray
            {
                Key = "MeasuredTraceEnabled",
                DefaultValue = true,
                Size = 9,
                SaveRecallType = RegisterValueType.Application
            };

            _referenceTraceEnabled = new BooleanParameterArray
            {
                Key = "ReferenceTraceEnabled",
                DefaultValue = true,
                Size = 9,
                SaveRecallType = RegisterValueType.Application
            };

            _errorTraceEnabled = new BooleanParameterArray
            {
                Key = "ErrorTraceEnabled",
                DefaultValue = true,
                Size = 9,
                SaveRecallType = RegisterValueType.Application
            };

            // Each visibility list holds booleans, set by the ElementType of a BooleanParameter.
            // The default arrays are filled in after construction.
            _pulseTableColumnVisibility = new ListParameter
            {
                Key = "PulseTableColumnVisibility",
                ElementType = new BooleanParameter(),
                SaveRecallType = RegisterValueType.Application
            };

            _currentStatColumnVisibility = new ListParameter
            {
                Key = "CurrentStatsColumnVisibility",
                ElementType = new BooleanParameter(),
                SaveRecallType = RegisterValueType.Application
            };

            _cumulativeStatColumnVisibility = new ListParameter
            {
                Key = "CumulativeStatsColumnVisibility",
                ElementType = new BooleanParameter(),
                SaveRecallType = RegisterValueType.Application
            };

            // Built from typeof(TraceData) with true, and defaults to TraceData.AmplitudeMeasTime.
            // It uses the MeasurementSetup save type.
            _defaultMarkerTrace = new EnumParameter(typeof(TraceData), true)
            {
                Key = "DefaultMarkerTrace",
                SaveRecallType = RegisterValueType.MeasurementSetup,
                DefaultValue = TraceData.AmplitudeMeasTime
            };

            // The raster frame length runs from 1 times MathOps.Micro up to 1000 and defaults to
            // 100 times MathOps.Micro. It has relative accuracy of 6, step presses of 10 times
            // MathOps.Micro and RpgProvider steps of 1 times MathOps.Micro.
            _rasterFrameLength = new TimeParameter
            {
                Key = "RasterFrameLength",
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = 100 * MathOps.Micro,
                MinValue = 1 * MathOps.Micro,
                MaxValue = 1000,
                Accuracy = AccuracyFactory.Relative(6),
                StepProvider = new ConstantStepProvider(10 * MathOps.Micro),
                RpgProvider = new ConstantStepProvider(1 * MathOps.Micro),
                FormatString = "{0:A6}s"
            };

            _isSelectingRasterPoints = new BooleanParameter()
            {
                Key = "IsSelectingRasterPoints",
                SaveRecallType = RegisterValueType.MeasurementSetup,
                DefaultValue = false
            };

            _isRasterSymbolShapeModulationDependent = new BooleanParameter
            {
                Key = "IsRasterSymbolModulationDependent",
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = false
            };

            _rasterColorCoding = new EnumParameter(typeof(RasterColorCoding), true)
            {
                Key = "RasterColorCoding",
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = RasterColorCoding.Off
            };

            _isNonlinearFMAnalysisEnabled = new BooleanParameter()
            {
                Key = "IsNonlinearFMAnalysisEnabled",
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = false
            };

            // Nonlinear FM analysis starts disabled. Its reference defaults to AutoMan.Automatic,
            // and the fit time unit defaults to PulseOn.
            _nonlinearFMReference = new EnumParameter(typeof(AutoMan), true)
            {
                Key = "NonlinearFMReference",
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = AutoMan.Automatic
            };

            // The polynomial order is an integer from 2 to 10 that steps by 1 for both step
            // presses and the RpgProvider. It defaults to 5.
            _nonlinearFMPolynomialCoefOrder = new IntParameter()
            {
                Key = "NonlinearFMPolynomialCoefOrder",
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = 5,
                MinValue = 2,
                MaxValue = 10,
                StepProvider = new ConstantStepProvider(1),
                RpgProvider = new ConstantStepProvider(1)
            };

            _nonlinearFMPolynomialCoefFitTimeUnit = new EnumParameter(typeof(PolynomialCoefFitTimeUnit), true)
            {
                Key = "NonlinearFMPolynomialFitTimeUnit",
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = PolynomialCoefFitTimeUnit.PulseOn
            };

            // Eleven coefficients, all 0.0 by default. That is enough slots for the maximum order
            // of 10 plus the constant term.
            _nonlinearFMPolynomialCoefs = new DoubleParameterArray()
            {
                Key = "NonlinearFMPolynomialCoefs",
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = 0.0,
                Size = 11
            };

            // The normalization time defaults to 0.001 times MathOps.Milli and runs from 1 times
            // MathOps.Nano to 1.
            _nonlinearFMPolynomialNormalizationTime = new TimeParameter()
            {
                Key = "NonlinearFMPolynomialNormalizationTime",
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = .001 * MathOps.Milli,
                MinValue = 1 * MathOps.Nano,
                MaxValue = 1
            };

            _isTableColumnSorted = new BooleanParameter()
            {
                Key = "IsTableColumnSorted",
                SaveRecallType = RegisterValueType.MeasurementSetup,
                DefaultValue = false
            };

            #endregion

            #region intermediate data
            // Twelve time-domain trace lists. The other result arrays differ in count: 4 spectrum,
            // 9 trend-line and 9 histogram.
            _timeTraces = new SAListParameterArray<float>
            {
                Key = "TimeTraces",
                Size = 12,
                SaveRecallType = RegisterValueType.Measurement
            };

            _spectrumTraces = new SAListParameterArray<float>
            {
                Key = "SpectrumTraces",
                Size = 4,
                SaveRecallType = RegisterValueType.Measurement
            };

            _pdfTrace = new SAListParameter<float>()
            {
                Key = "PdfTrace",
                SaveRecallType = RegisterValueType.Measurement
            };

            _trendLineTraces = new SAListParameterArray<float>
            {
                Key = "TrendLineTraces",
                Size = 9,
                SaveRecallType = RegisterValueType.Measurement
            };

            _histogramTraces = new SAListParameterArray<float>
            {
                Key = "HistogramTraces",
                Size = 9,
                SaveRecallType = RegisterValueType.Measurement
            };

            // Built as a list of doubles, while the neighboring traces are float lists. The field
            // is typed as IListParameter, so either fits.
            _summaryResult = new SAListParameter<double>()
            {
                Key = "SummaryResult",
                SaveRecallType = RegisterValueType.Measurement
            };

            _detectedEmitterIdTraces = new SAListParameter<float>()
            {
                Key = "DetectedEmitterIdTraces",
                SaveRecallType = RegisterValueType.Measurement
            };

            _numberOfPulsesForTargetEmitter = new IntParameter
            {
                Key = "NumberOfPulsesForTargetEmitter",
                SaveRecallType = RegisterValueType.Measurement,
            };

            _detectedEmitterPulseIndexTrace = new SAListParameter<float>()
            {
                Key = "DetectedEmitterPulseIndexTrace",
                SaveRecallType = RegisterValueType.Measurement
            };

            // The four table results are arrays of 74 float lists each, the same count as the
            // scatter range lists.
            _pulseTable = new SAListParameterArray<float>
            {
                Key = "PulseTableResultArray",
                Size = 74,
                SaveRecallType = RegisterValueType.Measurement
            };

            _currectStatsTable = new SAListParameterArray<float>
            {
                Key = "CurrentStatsTableResultArray",
                Size = 74,
                SaveRecallType = RegisterValueType.Measurement
            };

            _cumulativeStatsTable = new SAListParameterArray<float>
            {
                Key = "CumulativeStatsTableResultArray",
                Size = 74,
                SaveRecallType = RegisterValueType.Measurement
            };

            _longPulseTable = new SAListParameterArray<float>
            {
                Key = "LongPulseTableResultArray",
                Size = 74,
                SaveRecallType = RegisterValueType.Measurement
            };

            _riseStartTime = new SAListParameter<float>
            {
                Key = "RiseStartTime",
                SaveRecallType = RegisterValueType.Measurement
            };

            _riseStopTime = new SAListParameter<float>
            {
                Key = "RiseStopTime",
                SaveRecallType = RegisterValueType.Measurement
            };

            _fallStartTime = new SAListParameter<float>
            {
                Key = "FallStartTime",
                SaveRecallType = RegisterValueType.Measurement
            };

            _fallStopTime = new SAListParameter<float>
            {
                Key = "FallStopTime",
                SaveRecallType = RegisterValueType.Measurement
            };

            _topStartTime = new SAListParameter<float>
            {
                Key = "TopStartTime",
                SaveRecallType = RegisterValueType.Measurement
            };

            _topStopTime = new SAListParameter<float>
            {
                Key = "TopStopTime",
                SaveRecallType = RegisterValueType.Measurement
            };

            _onStartTime = new SAListParameter<float>
            {
                Key = "OnStartTime",
                SaveRecallType = RegisterValueType.Measurement
            };

            _offStartTime = new SAListParameter<float>
            {
                Key = "OffStartTime",
                SaveRecallType = RegisterValueType.Measurement
            };

            _acqTimeOffset = new SAListParameter<float>
            {
                Key = "AcqTimeOffset",
                SaveRecallType = RegisterValueType.Measurement
            };

            // The only int list among the segment results. The start times and modulation offsets
            // next to it are float lists.
            _segmentStartSample = new SAListParameter<int>
            {
                Key = "SegmentStartSample",
                SaveRecallType = RegisterValueType.Measurement
            };

            _segmentStartTime = new SAListParameter<float>
            {
                Key = "SegmentStartTime",
                SaveRecallType = RegisterValueType.Measurement
            };

            _modulationOffset = new SAListParameter<float>
            {
                Key = "ModulationOffset",
                SaveRecallType = RegisterValueType.Measurement
            };

            // Scalar results (actual sample interval, result length, RBW, span and offsets) carry
            // no range or default. They are saved with the Measurement type.
            _actualSampleInterval = new TimeParameter
            {
                Key = "ActualSampleInterval",
                SaveRecallType = RegisterValueType.Measurement
            };

            _actualResultLength = new TimeParameter
            {
                Key = "ActualResultLength",
                SaveRecallType = RegisterValueType.Measurement
            };

            _actualRbw = new FrequencyParameter
            {
                Key = "ActualRbw",
                SaveRecallType = RegisterValueType.Measurement
            };

            _actualSpan = new FrequencyParameter
            {
                Key = "ActualSpan",
                SaveRecallType = RegisterValueType.Measurement
            };

            _actualExtraAcquisitionLength = new TimeParameter
            {
                Key = "ActualExtraAcquisitionLength",
                SaveRecallType = RegisterValueType.Measurement
            };

            _displayTimeOffset = new TimeParameter
            {
                Key = "DisplayTimeOffset",
                SaveRecallType = RegisterValueType.Measurement
            };

            _triggerTimeOffset = new TimeParameter
            {
                Key = "TriggerTimeOffset",
                SaveRecallType = RegisterValueType.Measurement
            };

            _firstPulseTimeOffset = new TimeParameter
            {
                Key = "FirstPulseTimeOffset",
                SaveRecallType = RegisterValueType.Measurement
            };

            _firstPulseTimeOffsetFromTrigger = new TimeParameter
            {
                Key = "FirstPulseTimeOffsetFromTrigger",
                SaveRecallType = RegisterValueType.Measurement
            };

            _detectedPulseCount = new IntParameter
            {
                Key = "DetectedPulseCount",
                SaveRecallType = RegisterValueType.Measurement
            };

            _detectedThresholdLevel = new DoubleParameter
            {
                Key = "DetectedThresholdLevel",
                SaveRecallType = RegisterValueType.Measurement
            };

            _pdfRange = new DoubleParameter
            {
                Key = "PdfRange",
                SaveRecallType = RegisterValueType.Measurement
            };

            // The histogram start, delta and point-count arrays each have 9 elements, matching
            // _histogramTraces.
            _histogramStart = new DoubleParameterArray
            {
                Key = "HistogramStart",
                Size = 9,
                SaveRecallType = RegisterValueType.Measurement
            };

            _histogramDelta = new DoubleParameterArray
            {
                Key = "HistogramDelta",
                Size = 9,
                SaveRecallType = RegisterValueType.Measurement
            };

            _histogramNumberOfPoints = new DoubleParameterArray
            {
                Key = "HistogramNumberOfPoints",
                Size = 9,
                SaveRecallType = RegisterValueType.Measurement
            };

            _pulseNumberOffset = new IntParameter
            {
                Key = "PulseNumberOffset",
                SaveRecallType = RegisterValueType.Measurement,
            };

            _gateEndTime = new DoubleParameter
            {
                Key = "GateEndTIme",
                SaveRecallType = RegisterValueType.Measurement,
            };

            // The field name says summary, but the key is "IsLongPulseTableAvailable". It starts
            // false, as does _isRecordingAvailable below.
            _isSummaryPulseTableAvailable = new BooleanParameter
            {
                Key = "IsLongPulseTableAvailable",
                SaveRecallType = RegisterValueType.Measurement,
                Value = false
            };

            _isRecordingAvailable = new BooleanParameter
            {
                Key = "IsRecordingAvailable",
                SaveRecallType = RegisterValueType.Measurement,
                Value = false
            };

            // Built as an Int64Parameter. SetupScpi binds it with two extra arguments that no
            // other command here uses.
            _recordingSamplePoints = new Int64Parameter
            {
                Key = "RecordingSamplePoints",
                SaveRecallType = RegisterValueType.Measurement,
            };

            // Progress starts at 100.0.
            _progressPercentage = new DoubleParameter
            {
                Key = "ProgressPercentage",
                SaveRecallType = RegisterValueType.Measurement,
                Value = 100.0
            };
            #endregion

            #region regular parameters

            _yRefLevel = new AmplitudeParameter
            {
                Key = "YRefValue",
                Value = 0,
                DefaultValue = 0,
                SaveRecallType = RegisterValueType.Application,
            };

            _yScalePerDivFmt = new RelativeAmplitudeParameter
            {
                Key = "YScalePerDiv",
                Value = 10,
                DefaultValue = 10,
                SaveRecallType = RegisterValueType.Measurement,
            };

            // The span defaults to 10000000. It uses the Measurement save type, not Application.
            _span = new FrequencyParameter
            {
                Key = "Span",
                Value = 10000000,
                DefaultValue = 10000000,
                SaveRecallType = RegisterValueType.Measurement,
            };

            _rtsaRbwShape = new EnumParameter<RtsaFilterType>
            {
                Key = "RtsaRBWShape",
                Value = RtsaFilterType.Gaussian,
                SaveRecallType = RegisterValueType.Measurement,
            };

            // Starts at AntennaAmplitudeUnit.LinearScale. The constructor later links _yRefLevel
            // and _playbackYRefValue to this parameter as their amplitude unit.
            _yAxisUnit = new AmplitudeUnitParameter
            {
                Key = "Y Axis Unit",
                Value = AntennaAmplitudeUnit.LinearScale,
                DefaultValue = AntennaAmplitudeUnit.LinearScale,
                SaveRecallType = RegisterValueType.Measurement,
            };

            _selectedTrace = new IntParameter
            {
                Key = "SelectedTrace",
                Value = 1,
                DefaultValue = 1,
                SaveRecallType = RegisterValueType.Measurement,
            };

            _fmtSpectrumTrace = new SAListParameter<float>()
            {
                Key = "FmtEditorSpectrumTrace",
                SaveRecallType = RegisterValueType.Measurement,
            };

            // No default is set, and no members are added in the initializer.
            // InitializeDataSourceMembers adds Swept, Playback and FromFile afterward.
            _dataSource = new EnumParameter<DataSourceGeneralPurpose>(false)
            {
                Key = "DataSource",
                SaveRecallType = RegisterValueType.Application
            };


            #endregion

            // Must come before any code that touches _infoBandwidth, _sampleRate or the capability
            // flags, because those fields are only created inside this call.
            InitializeIFParameters(data);
            InitializeImmediateActions();
            // Fills _xRefPosition, _yRefPosition, _windowDataSelection and both scatter metric
            // arrays, which SetupScpi binds below.
            InitializeEnumParameterArrays();

            // Only the pulse table list gets the Modulation column on by default. Both statistics
            // tables keep it off.
            InitializeColumnVisibilityParameter(_pulseTableColumnVisibility, modulationVisible: true);
            InitializeColumnVisibilityParameter(_currentStatColumnVisibility);
            InitializeColumnVisibilityParameter(_cumulativeStatColumnVisibility);

            // Runs after the scale and reference arrays have been sized to 9. The providers it
            // builds index elements 0 through 8.
            InitializeStepRpgProviders();
            // Links the reference level to the Y axis unit parameter, so both reference levels use
            // whatever unit _yAxisUnit holds.
            _yRefLevel.AmplitudeUnit = _yAxisUnit;
            _playbackYRefValue.AmplitudeUnit = _yAxisUnit;

            InitializeDataSourceMembers(data);
            InitializeDetectionThresholdReferenceMembers();
            InitializeViewSelectionMembers(data);
            
            // The member stays in the enum but is disabled, leaving the other format choices open.
            _fastCaptureDataFormat.Members[FastCaptureDataFormatType.CaptureIFFastBinary].Enabled = false;

            // Called last because it passes nearly every field to SetScpiCommand. Any field still
            // null at that point would be handed over as null.
            SetupScpi();
        }

        /// <summary>
        /// Sets step and RpgProvider objects for every scale-per-division and reference-value
        /// parameter. Step presses multiply the scale by 2 and move the reference by one full
        /// division. RpgProvider ticks multiply the scale by 2^0.1 and move the reference by a
        /// tenth of a division.
        /// </summary>
        private void InitializeStepRpgProviders()
        {
            const double scaleMultiplier = 2.0;
            // The two ratio providers keep only a readonly ratio, so one instance of each is
            // shared by every scale parameter below.
            var normalScalePerDivStepProvider = new ScalePerDivStepProvider(scaleMultiplier);
            // 2^0.1 is about 1.0718, so ten RpgProvider ticks double the scale. A 10 per division
            // scale becomes about 10.72 after one tick and 20 after ten.
            var smallerScalePerDivStepProvider = new ScalePerDivStepProvider(Math.Pow(scaleMultiplier, 0.1));

            // The bound of 9 matches the Size given to the scale and reference arrays. A larger
            // bound would index past the elements the arrays were built with.
            for (var i = 0; i < 9; i++)
            {
                _xScalePerDiv[i].StepProvider = normalScalePerDivStepProvider;
                _xScalePerDiv[i].RpgProvider = smallerScalePerDivStepProvider;

                // Each reference provider holds the scale parameter of its own window, so the step
                // size follows that window's current scale. With 10 per division, a step press
                // moves the reference by 10 and a tick by 1.
                _xRefValue[i].StepProvider = new RefValueStepProvider(_xScalePerDiv[i], 1.0);
                _xRefValue[i].RpgProvider = new RefValueStepProvider(_xScalePerDiv[i], 10.0);

                _yScalePerDiv[i].StepProvider = normalScalePerDivStepProvider;
                _yScalePerDiv[i].RpgProvider = smallerScalePerDivStepProvider;

                _yRefValue[i].StepProvider = new RefValueStepProvider(_yScalePerDiv[i], 1.0);
                _yRefValue[i].RpgProvider = new RefValueStepProvider(_yScalePerDiv[i], 10.0);
            }

            // Each playback and raster axis pairs its reference value with its own scale
            // parameter, in the same way as the per-window arrays.
            _playbackXScalePerDiv.StepProvider = normalScalePerDivStepProvider;
            _playbackXScalePerDiv.RpgProvider = smallerScalePerDivStepProvider;

            _playbackXRefValue.StepProvider = new RefValueStepProvider(_playbackXScalePerDiv, 1.0);
            _playbackXRefValue.RpgProvider = new RefValueStepProvider(_playbackXScalePerDiv, 10.0);

            _playbackYScalePerDiv.StepProvider = normalScalePerDivStepProvider;
            _playbackYScalePerDiv.RpgProvider = smallerScalePerDivStepProvider;

            _playbackYRefValue.StepProvider = new RefValueStepProvider(_playbackYScalePerDiv, 1.0);
            _playbackYRefValue.RpgProvider = new RefValueStepProvider(_playbackYScalePerDiv, 10.0);

            _rasterXScalePerDiv.StepProvider = normalScalePerDivStepProvider;
            _rasterXScalePerDiv.RpgProvider = smallerScalePerDivStepProvider;

            _rasterXRefValue.StepProvider = new RefValueStepProvider(_rasterXScalePerDiv, 1.0);
            _rasterXRefValue.RpgProvider = new RefValueStepProvider(_rasterXScalePerDiv, 10.0);

            _rasterYScalePerDiv.StepProvider = normalScalePerDivStepProvider;
            _rasterYScalePerDiv.RpgProvider = smallerScalePerDivStepProvider;

            _rasterYRefValue.StepProvider = new RefValueStepProvider(_rasterYScalePerDiv, 1.0);
            _rasterYRefValue.RpgProvider = new RefValueStepProvider(_rasterYScalePerDiv, 10.0);
        }

        /// <summary>
        /// All three data sources are added as members. Playback is disabled rather than left out
        /// when record and playback are unsupported, so the choice still appears but cannot be
        /// selected.
        /// </summary>
        private void InitializeDataSourceMembers(IDataDictionary data)
        {
            _dataSource.Members.AddMember(DataSourceGeneralPurpose.Swept, true);
            _dataSource.Members.AddMember(DataSourceGeneralPurpose.Playback, true);
            _dataSource.Members.AddMember(DataSourceGeneralPurpose.FromFile, true);
            if (!PulseMeasurement.SupportsRecordAndPlayback(data))
            {
                _dataSource.Members[DataSourceGeneralPurpose.Playback].Enabled = false;
            }
        }

        private void InitializeDetectionThresholdReferenceMembers()
        {
            _detectionThresholdReference.Members.AddMember(DetectionThresholdReference.RelativeToTop, true);
            _detectionThresholdReference.Members.AddMember(DetectionThresholdReference.RelativeToBase, true);
            _detectionThresholdReference.Members.AddMember(DetectionThresholdReference.Absolute, true);
            _detectionThresholdReference.Members.AddMember(DetectionThresholdReference.Trigger, true);
        }

        /// <summary>
        /// The first four views are always present. Raster is added only when record and playback
        /// are supported and the 2Fp license is available; otherwise it is not a member at all.
        /// </summary>
        private void InitializeViewSelectionMembers(IDataDictionary data)
        {
            _viewSelection.Members.AddMember(ViewSelection.Basic, true);
            _viewSelection.Members.AddMember(ViewSelection.Frequency, true);
            _viewSelection.Members.AddMember(ViewSelection.Table, true);
            _viewSelection.Members.AddMember(ViewSelection.Scatter, true);

            if (PulseMeasurement.SupportsRecordAndPlayback(data) && PulseMeasurement.Is2FpLicenseAvailable())
                _viewSelection.Members.AddMember(ViewSelection.Raster, true);
        }

        /// <summary>
        /// Builds the bandwidth and sample-rate parameters from the installed digitizer's
        /// capability tables in the platform database. It must run before SetupScpi, which
        /// registers commands on _infoBandwidth and _sampleRate. A missing "AuxWBDIFAvailable"
        /// entry counts as not installed.
        /// </summary>
        private void InitializeIFParameters(IDataDictionary data)
        {
            // The capability key is chosen once here, and the same table is then read for the
            // arbitrary-rate flag, the bandwidth maximum and the sample-rate maximum. If the key
            // has no Hashtable entry, the 'as' cast yields null and the helpers fall back to their
            // defaults (1e7 and 1.5e7, rate flag false).
            var platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            var difCapabilitiesKey = FindMaxBwDifCapabilitiesKey(platformDatabase);
            var difCapabilities = platformDatabase[difCapabilitiesKey] as Hashtable;
            // True only when the chosen key is one of the three wideband tables. For example, if
            // only DIFB40MAvailable is set, the key is DIFB40MCapabilities and this is false.
            var selectedWbdifAvailable = IsWidebandDIFAvailable(difCapabilitiesKey);

            _isWidebandDifSelected = new BooleanParameter
            {
                Key = "IsWidebandDifSelected",
                DefaultValue = selectedWbdifAvailable,
                Value = selectedWbdifAvailable,
                SaveRecallType = RegisterValueType.Measurement,
            };

            var arbitrary = IsArbitrarySampleRateAvailable(difCapabilities);

            _isArbitrarySampleRateAvailable = new BooleanParameter
            {
                Key = "IsArbitrarySampleRateAvailable",
                DefaultValue = arbitrary,
                Value = arbitrary,
                SaveRecallType = RegisterValueType.Measurement,
            };

            // Uses the same contains-then-cast test as FindMaxBwDifCapabilitiesKey. A present
            // entry that is not a boxed bool would make the unboxing cast throw.
            var isAuxWbdifAvailable = platformDatabase.Contains("AuxWBDIFAvailable") && (bool) platformDatabase["AuxWBDIFAvailable"];
            _isAuxWidebandDifAvailable = new BooleanParameter
            {
                Key = "IsAuxWBDIFAvailable",
                DefaultValue = isAuxWbdifAvailable,
                Value = isAuxWbdifAvailable,
                SaveRecallType = RegisterValueType.Measurement,
            };

            // A missing entry is cast from null to a null Hashtable without error, and
            // GetInfoBWMax then returns 1e7.
            var maxInfoBwAuxWbdif = GetInfoBWMax((Hashtable)platformDatabase["AuxWBDIFCapabilities"]);
            _maxInfoBandwidthAuxWbdif = new FrequencyParameter
            {
                Key = "MaxInfoBandwidthAuxWBDIF",
                DefaultValue = maxInfoBwAuxWbdif,
                Value = maxInfoBwAuxWbdif,
                FormatString = "{0:A2}Hz",
                SaveRecallType = RegisterValueType.Measurement,
            };

            // Both wideband limits come from the extended table when present, otherwise from the
            // standard one. This happens even when a different table was chosen as the active
            // capability key.
            var maxInfoBwWbdif = GetMaxWbdifInfoBw(platformDatabase);
            _maxInfoBandwidthWbdif = new FrequencyParameter
            {
                Key = "MaxInfoBandwidthWBDIF",
                DefaultValue = maxInfoBwWbdif,
                Value = maxInfoBwWbdif,
                SaveRecallType = RegisterValueType.Measurement,
            };

            var maxSampleRateWbdif = GetMaxWbdifSampleRate(platformDatabase);
            _maxSampleRateWbdif = new FrequencyParameter
            {
                Key = "MaxSampleRateWBDIF",
                DefaultValue = maxSampleRateWbdif,
                Value = maxSampleRateWbdif,
                SaveRecallType = RegisterValueType.Measurement,
            };

            // The starting sample rate is the reciprocal of the sample interval
            // PreviewSettingUtilities returns for a 10 MHz information bandwidth. An interval of
            // 80 ns, for instance, gives 12.5 MHz. A zero interval would give infinity through
            // double division.
            const double initialInfoBw = MathOps.Mega * 10;
            var initialConfig = PreviewSettingUtilities.ExecutePreviewSettings(initialInfoBw, 0.0, selectedWbdifAvailable, arbitrary, false, platformDatabase);
            var initialSampleRate = 1 / initialConfig.SampleInterval;

            // The same preview call at 10 kHz gives the smallest sample rate. That becomes
            // _sampleRate's MinValue, just as 10 kHz becomes _infoBandwidth's MinValue.
            const double lowestInfoBw = 10000.0;
            var lowConfig = PreviewSettingUtilities.ExecutePreviewSettings(lowestInfoBw, 0.0, selectedWbdifAvailable, arbitrary, false, platformDatabase);
            var lowestSampleRate = 1 / lowConfig.SampleInterval;

            // The maximum comes from MaxIFBw in the chosen table, falling back to 1e7. The default
            // and starting value are fixed at 10 MHz whatever that maximum is.
            _infoBandwidth = new FrequencyParameter
            {
                Key = "IQCommon_InfoBw",
                DefaultValue = initialInfoBw,
                Value = initialInfoBw,
                MaxValue = GetInfoBWMax(difCapabilities),
                MinValue = lowestInfoBw,
                FormatString = "{0:A5}Hz",
                Accuracy = new ComplexAccuracy(9, ComplexAccuracy.Precision.Unlimited),
                SaveRecallType = RegisterValueType.Application,
            };

            // With arbitrary sample rates, the bandwidth steps along PPD sequences. Otherwise it
            // steps along an explicit table of allowed values.
            if (arbitrary)
            {
                _infoBandwidth.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                _infoBandwidth.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
            }
            else
            {
                // The explicit sequence starts from the RbwFlattopTable array in the active IF
                // database and is extended by InfoBwUtils. One provider then serves as step
                // provider, RpgProvider and entry quantizer, so presses, ticks and typed entries
                // all follow the same list.
                var analysisFilterInfo = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
                var sequence = (double[])analysisFilterInfo.PDB["RbwFlattopTable"];
                sequence = InfoBwUtils.ExtendSequenceForBBIQ(sequence, analysisFilterInfo, analysisFilterInfo.PDB, CommonPPDSequence.sixPPD, true);
                var ppdProvider = new ExplicitSequenceProviderNH(new ExplicitSequenceNH(sequence));

                _infoBandwidth.StepProvider = ppdProvider;
                _infoBandwidth.RpgProvider = ppdProvider;
                _infoBandwidth.EntryQuantizer = ppdProvider;
            }

            // The sample rate always steps along PPD sequences, whatever the arbitrary flag says.
            // Its maximum comes from MaxSampleRate in the chosen table, falling back to 1.5e7.
            _sampleRate = new FrequencyParameter
            {
                Key = "SampleRate",
                DefaultValue = initialSampleRate,
                Value = initialSampleRate,
                MaxValue = GetMaxSampleRate(difCapabilities),
                MinValue = lowestSampleRate,
                SaveRecallType = RegisterValueType.Application,
                StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD),
                RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD)
            };
        }

        private static bool IsWidebandDIFAvailable(string difCapabilitiesKey)
        {
            // Matches exactly the three keys FindMaxBwDifCapabilitiesKey returns from its first
            // three branches. The DIFB40M, DIFB25M and DIFB10M keys give false.
            return difCapabilitiesKey == "WBDIF_ExtendedCapabilities" || difCapabilitiesKey == "WBDIFCapabilities" || difCapabilitiesKey == "AuxWBDIFCapabilities";
        }

        private static String FindMaxBwDifCapabilitiesKey(Hashtable platformDatabase)
        {
            // Checks availability flags from widest to narrowest, and the first present and true
            // flag wins. If none is set, the result is DIFB10MCapabilities, so a key is always
            // returned even when that table itself is missing. Each flag must be a boxed bool when
            // present, or the unboxing cast throws.
            if (platformDatabase.Contains("AuxWBDIFAvailable") && (bool) platformDatabase["AuxWBDIFAvailable"])
                return "AuxWBDIFCapabilities";
            else if (platformDatabase.Contains("WBDIF_ExtendedAvailable") && (bool) platformDatabase["WBDIF_ExtendedAvailable"])
                return "WBDIF_ExtendedCapabilities";
            else if (platformDatabase.Contains("WBDIFAvailable") && (bool) platformDatabase["WBDIFAvailable"])
                return "WBDIFCapabilities";
            else if (platformDatabase.Contains("DIFB40MAvailable") && (bool) platformDatabase["DIFB40MAvailable"])
                return "DIFB40MCapabilities";
            else if (platformDatabase.Contains("DIFB25MAvailable") && (bool) platformDatabase["DIFB25MAvailable"])
                return "DIFB25MCapabilities";
            else
                return "DIFB10MCapabilities";
        }

        private static bool IsArbitrarySampleRateAvailable(Hashtable difCapabilities)
        {
            // A null table, a missing SampleRateEnabled entry or a false entry all give false.
            return ((difCapabilities != null) && (difCapabilities.Contains("SampleRateEnabled")) && 
                    (bool) difCapabilities["SampleRateEnabled"]);
        }

        private static double GetInfoBWMax(Hashtable difCapabilities)
        {
            // A null table or a missing MaxIFBw gives 1e7. A present value must be a boxed double,
            // because the unboxing cast throws for any other type, including a boxed int.
            return ((difCapabilities != null) && (difCapabilities.Contains("MaxIFBw")) ? 
                    (double)difCapabilities["MaxIFBw"] : 1e7);
        }

        private static double GetMaxSampleRate(Hashtable difCapabilities)
        {
            // A null table or a missing MaxSampleRate gives 1.5e7. As in GetInfoBWMax, a present
            // value must be a boxed double.
            return ((difCapabilities != null) && (difCapabilities.Contains("MaxSampleRate")) ?
                    (double)difCapabilities["MaxSampleRate"] : 1.5e+7);
        }

        private static double GetMaxWbdifInfoBw(Hashtable platformDatabase)
        {
            // The Hashtable indexer returns null for a missing key, and 'as' yields null for a
            // wrong type, so the ?? falls through to the standard table. If both are absent, the
            // helper receives null and returns its default.
            var wbdifCap = platformDatabase["WBDIF_ExtendedCapabilities"] as Hashtable ?? platformDatabase["WBDIFCapabilities"] as Hashtable;
            return GetInfoBWMax(wbdifCap);
        }

        private static double GetMaxWbdifSampleRate(Hashtable platformDatabase)
        {
            var wbdifCap = platformDatabase["WBDIF_ExtendedCapabilities"] as Hashtable ?? platformDatabase["WBDIFCapabilities"] as Hashtable;
            return GetMaxSampleRate(wbdifCap);
        }

        /// <summary>
        /// Gives a per-window array its key, its 9 elements and Application save/recall. Callers
        /// that set per-element defaults must do so after this call.
        /// </summary>
        private static void InitializePerTraceParameterArray(IParameterArray array, string key)
        {
            array.Key = key;
            array.Size = 9;
            array.SaveRecallType = RegisterValueType.Application;
        }

        private static void InitializeColumnVisibilityParameter(IListParameter parameter, bool modulationVisible = false)
        {
            // The array is sized by the NumColumns member of PulseTableElement. Each column index
            // is the enum value cast to int, so every listed member must fall below NumColumns or
            // the assignment throws.
            const int numOfChecks = (int)PulseTableElement.NumColumns;
            var defaultValue = new bool[numOfChecks];
            // Seventeen columns are turned on for every table, and all others stay false.
            defaultValue[(int)PulseTableElement.PulseNumber] = true;
            defaultValue[(int)PulseTableElement.PulseStartTimestamp] = true;
            defaultValue[(int)PulseTableElement.OffsetFromTrigger] = true;
            defaultValue[(int)PulseTableElement.Width] = true;
            defaultValue[(int)PulseTableElement.Pri] = true;
            defaultValue[(int)PulseTableElement.DutyCycle] = true;
            defaultValue[(int)PulseTableElement.PeakLevel] = true;
            defaultValue[(int)PulseTableElement.TopLevel] = true;
            defaultValue[(int)PulseTableElement.BaseLevel] = true;
            defaultValue[(int)PulseTableElement.FrequencyMean] = true;
            defaultValue[(int)PulseTableElement.FrequencyRange] = true;
            defaultValue[(int)PulseTableElement.FrequencyPeakToPeakDeviation] = true;
            defaultValue[(int)PulseTableElement.DroopDb] = true;
            defaultValue[(int)PulseTableElement.RiseTime] = true;
            defaultValue[(int)PulseTableElement.FallTime] = true;
            defaultValue[(int)PulseTableElement.PhaseMean] = true;
            defaultValue[(int)PulseTableElement.PhaseRange] = true;
            // Only the pulse table call passes true, so Modulation is visible by default there and
            // hidden in both statistics tables.
            if (modulationVisible)
                defaultValue[(int)PulseTableElement.Modulation] = true;
            parameter.DefaultValue = new ListValue(defaultValue);
            // Value is set to the same ListValue as DefaultValue, so the parameter starts at its
            // default.
            parameter.Value = parameter.DefaultValue;
        }

        /// <summary>
        /// Builds a 2-element array over a fixed set of thirteen TableMetric members, all enabled.
        /// Both X and Y arrays offer the same choices and differ only in key and default.
        /// </summary>
        private IParameterArray CreateScatterMetricParameterArray(string key, TableMetric defaultValue)
        {
            var members = new EnumMemberInfoHashtable();
            members.AddMember(TableMetric.PulseNumber, true);
            members.AddMember(TableMetric.RisingEdge, true);
            members.AddMember(TableMetric.Pri, true);
            members.AddMember(TableMetric.Prf, true);
            members.AddMember(TableMetric.FrequencyMean, true);
            members.AddMember(TableMetric.FrequencyPeakToPeakDeviation, true);
            members.AddMember(TableMetric.BestFitFMSlope, true);
            members.AddMember(TableMetric.PeakLevel, true);
            members.AddMember(TableMetric.DroopDb, true);
            members.AddMember(TableMetric.RiseTime, true);
            members.AddMember(TableMetric.FallTime, true);
            members.AddMember(TableMetric.PhaseMean, true);
            members.AddMember(TableMetric.PulseWidth, true);
            return new EnumParameterArray<TableMetric>(members, true)
            {
                Key = key,
                Size = 2,
                SaveRecallType = RegisterValueType.Application,
                DefaultValue = defaultValue
            };
        }

        /// <summary>
        /// Binds parameters and actions to SCPI paths built from three bases: [:SENSe]:PULSe for
        /// acquisition, :CALCulate:PULSe for analysis and :DISPlay:PULSe for display. In SCPI
        /// notation, square-bracketed nodes are optional. Three groups depend on conditions: preamp
        /// commands need IoUtils.InternalPreampAvailable, and scoring commands need the 2Fp
        /// license. Nonlinear FM commands are always added through a separate helper.
        /// </summary>
        private void SetupScpi()
        {
            var senseScpiBase = "[:SENSe]:PULSe";
            var calcScpiBase = ":CALCulate:PULSe";
            var displayScpiBase = ":DISPlay:PULSe";
            
            SetScpiCommand(_infoBandwidth, senseScpiBase+":BANDwidth");
            SetScpiCommand(_preselectorCenter, "[:SENSe]:POWer[:RF]:PCENter");
            // When no internal preamp is available, the two preamp parameters still exist but get
            // no command.
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(_internalPreampState, ScpiStrings.SensPowRfGainStat);
                SetScpiCommand(_internalPreampBand, ScpiStrings.SensPowRfGainBand);
            }
            SetScpiCommand(_acquisitionExtraSamples, senseScpiBase+":TIME:EXTRa");
            SetScpiCommand(_acquisitionLength, senseScpiBase+":TIME:LENGth");
            SetScpiCommand(_amplitudeDomain, calcScpiBase+":ANALysis:AMPLitude:DOMain");
            SetScpiCommand(_detectionHysterisis, calcScpiBase+":DETection:HYSTeresis");
            SetScpiCommand(_detectionMaximumCount, calcScpiBase+":COUNt:MAX");
            SetScpiCommand(_detectionThreshold, calcScpiBase+":DETection:THReshold");
            SetScpiCommand(_detectionThresholdReference, calcScpiBase+":DETection:THReshold:REFerence");
            SetScpiCommand(_fallTimeLowerThreshold, calcScpiBase+":ANALysis:THReshold:FALL:LOWer");
            SetScpiCommand(_fallTimeUpperThreshold, calcScpiBase+":ANALysis:THReshold:FALL:UPPer");
            SetScpiCommand(_fmFilterBandwidth, calcScpiBase+":ANALysis:FMFilter:BFACtor");
            SetScpiCommand(_frequencyReportMode, calcScpiBase+":REFerence:FREQuency");
            SetScpiCommand(_histogramRangeSelection, calcScpiBase+":HISTogram:RANGe");
            SetScpiCommand(_ignoreDropoutMaximumTime, calcScpiBase+":DETection:DROPout:IGNore:WIDTh");
            SetScpiCommand(_isDetectionThresholdLineVisible, displayScpiBase+":THReshold:STATe");
            SetScpiCommand(_isDetectionMaximumCountLimited, calcScpiBase+":COUNt:MAX:STATe");
            SetScpiCommand(_isIgnoreDropoutEnabled, calcScpiBase+":DETection:DROPout:IGNore");
            SetScpiCommand(_isMeasurementPauseEnabled, senseScpiBase+":PAUSe");
            SetScpiCommand(_isPhaseCompensatedForFrequency, calcScpiBase+":ANALysis:COMPensate:PHASe");
            SetScpiCommand(_isPulseToPulseSameAsFrequencyPhaseAnalysisPart, calcScpiBase+":ANALysis:PTPulse:AUTO");
            SetScpiCommand(_isPulseWidthMaximumLimited, calcScpiBase+":DETection:MAXimum");
            SetScpiCommand(_isPulseWidthMinimumLimited, calcScpiBase+":DETection:MINimum");
            // This flag and _modulationFrequencyOffset share the CWOFfset path, with the flag
            // under the trailing :AUTO node.
            SetScpiCommand(_isModulationFrequencyOffsetAutomatic, calcScpiBase+":ANALysis:COMPensate:FREQuency:CWOFfset:AUTO");
            SetScpiCommand(_isSelectedPulsesExtraDataIncluded, calcScpiBase+":EXTRa:INCLude");
            SetScpiCommand(_isSelectedPulsesHighlighted, displayScpiBase+":HIGHlight");
            SetScpiCommand(_isSelectedPulsesUseAll, calcScpiBase+":SELect:ALL");
            SetScpiCommand(_isTrendMeanRemoved, calcScpiBase+":THTRace:REMove:MEAN");
            SetScpiCommand(_isTrendSlopeRemoved, calcScpiBase+":THTRace:REMove:SLOPe");
            SetScpiCommand(_isTriangularFMSymmetrical, calcScpiBase+":ANALysis:MODulation:TFM:SYMMetric");
            SetScpiCommand(_isTrendSecondOrderRemoved, calcScpiBase+":THTRace:REMove:SORDer");
            SetScpiCommand(_modulationFrequencyOffset, calcScpiBase+":ANALysis:COMPensate:FREQuency:CWOFfset");
            SetScpiCommand(_measurementPauseMetric, senseScpiBase+":PAUSe:METRic");
            SetScpiCommand(_measurementPauseOperator, senseScpiBase+":PAUSe:OPERator");
            SetScpiCommand(_measurementPauseThreshold, senseScpiBase+":PAUSe:THReshold");
            SetScpiCommand(_measurementPauseThreshold2, senseScpiBase+":PAUSe:THReshold2");
            SetScpiCommand(_isContinuousWaveAssumed, calcScpiBase+":ANALysis:MODulation:CW");
            SetScpiCommand(_isLinearFMAssumed, calcScpiBase+":ANALysis:MODulation:LFM");
            SetScpiCommand(_isTriangularFMAssumed, calcScpiBase+":ANALysis:MODulation:TFM");
            SetScpiCommand(_isBarkerPhaseAssumed, calcScpiBase+":ANALysis:MODulation:BARKer");
            SetScpiCommand(_isBpskAssumed, calcScpiBase+":ANALysis:MODulation:BPSK");
            SetScpiCommand(_isQpskAssumed, calcScpiBase+":ANALysis:MODulation:QPSK");
            SetScpiCommand(_isFrankCodeAssumed, calcScpiBase+":ANALysis:MODulation:FCODe");
            SetScpiCommand(_isP1CodeAssumed, calcScpiBase+":ANALysis:MODulation:P1Code");
            SetScpiCommand(_isP2CodeAssumed, calcScpiBase+":ANALysis:MODulation:P2Code");
            SetScpiCommand(_isP3CodeAssumed, calcScpiBase+":ANALysis:MODulation:P3Code");
            SetScpiCommand(_isP4CodeAssumed, calcScpiBase+":ANALysis:MODulation:P4Code");
            SetScpiCommand(_pulseTimeStartReportMode, calcScpiBase+":REFerence:TIME");
            SetScpiCommand(_pulseToPulseAnalysisOffset, calcScpiBase+":ANALysis:PTPulse:OFFSet");
            SetScpiCommand(_pulseToPulseAnalysisReference, calcScpiBase+":ANALysis:PTPulse:REFerence");
            SetScpiCommand(_pulseToPulseAnalysisWindowLength, calcScpiBase+":ANALysis:PTPulse:LENGth");
            SetScpiCommand(_pulseWidthMaximum, calcScpiBase+":DETection:MAXimum:WIDTh");
            SetScpiCommand(_pulseWidthMinimum, calcScpiBase+":DETection:MINimum:WIDTh");
            SetScpiCommand(_pulseWidthThreshold, calcScpiBase+":ANALysis:THReshold:PWIDth");
            SetScpiCommand(_riseTimeLowerThreshold, calcScpiBase+":ANALysis:THReshold:RISE:LOWer");
            SetScpiCommand(_riseTimeUpperThreshold, calcScpiBase+":ANALysis:THReshold:RISE:UPPer");
            SetScpiCommand(_selectedPulsesCount, calcScpiBase+":SELect:LENGth");
            SetScpiCommand(_selectedPulsesPart, calcScpiBase+":SELect:SUBPart");
            SetScpiCommand(_selectedPulsesStart, calcScpiBase+":SELect:STARt");
            SetScpiCommand(_spectrumFftLengthMaximum, calcScpiBase+":ANALysis:SPECtrum:FFT:LENGth");
            SetScpiCommand(_spectrumWindow, calcScpiBase+":ANALysis:SPECtrum:FFT:WINDow");
            SetScpiCommand(_topBaseCalculationMethod, calcScpiBase+":ANALysis:LEVel:METHod");
            SetScpiCommand(_trendBufferLength, senseScpiBase+":BUFFer:THTRace");
            SetScpiCommand(_trendDisplayLength, calcScpiBase+":THTRace:POINts");
            SetScpiCommand(_isTopLevelCompensatedForDroop, calcScpiBase+":ANALysis:THReshold:ADJust:DROop");
            SetScpiCommand(_pulseFrequencyPhaseMeasurementWidth, calcScpiBase+":ANALysis:WIDTh:FREQuency");
            SetScpiCommand(_pulseFrequencyPhaseMeasurementReference, calcScpiBase+":ANALysis:WIDTh:FREQuency:REFerence");
            SetScpiCommand(_pulseFrequencyPhaseMeasurementEdgeStart, calcScpiBase+":ANALysis:WIDTh:FREQuency:EDGE:STARt");
            SetScpiCommand(_pulseFrequencyPhaseMeasurementEdgeStop, calcScpiBase+":ANALysis:WIDTh:FREQuency:EDGE:STOP");
            SetScpiCommand(_pulseFrequencyPhaseRegionMeasurementWidth, calcScpiBase + ":ANALysis:WIDTh:FREQuency:TFM");
            SetScpiCommand(_pulseFrequencyPhaseChipMeasurementWidth, calcScpiBase+":ANALysis:WIDTh:FREQuency:BARKer");
            // The chip width is reachable under two paths, :BARKer through SetScpiCommand and :PM
            // through the alias, and both lead to the same parameter.
            SetScpiCommandAlias(_pulseFrequencyPhaseChipMeasurementWidth, calcScpiBase+":ANALysis:WIDTh:FREQuency:PM");
            SetScpiCommand(_pulseRippleMeasurementWidth, calcScpiBase+":ANALysis:WIDTh:RIPPle");
            SetScpiCommand(_pulseRippleMeasurementReference, calcScpiBase+":ANALysis:WIDTh:RIPPle:REFerence");
            SetScpiCommand(_pulseRippleMeasurementEdgeStart, calcScpiBase+":ANALysis:WIDTh:RIPPle:EDGE:STARt");
            SetScpiCommand(_pulseRippleMeasurementEdgeStop, calcScpiBase+":ANALysis:WIDTh:RIPPle:EDGE:STOP");
            SetScpiCommand(_droopEstimateMeasWidth, calcScpiBase+":ANALysis:WIDTh:DROop");
            SetScpiCommand(_droopEstimateReference, calcScpiBase+":ANALysis:WIDTh:DROop:REFerence");
            SetScpiCommand(_droopEstimateEdgeStart, calcScpiBase+":ANALysis:WIDTh:DROop:EDGE:STARt");
            SetScpiCommand(_droopEstimateEdgeStop, calcScpiBase+":ANALysis:WIDTh:DROop:EDGE:STOP");

            // The scoring parameters were built unconditionally in the constructor; only their
            // commands depend on the license check.
            if (PulseMeasurement.Is2FpLicenseAvailable())
            {
                // scoring supported states/events
                SetupScoringScpi();
            }

            // The <2> in the path matches the 2 elements of the scatter metric arrays. These array
            // bindings pass append: false, as do the per-window ones below.
            SetScpiCommand(_xScatterMetric, displayScpiBase+":SCATter<2>:X", append: false);
            SetScpiCommand(_yScatterMetric, displayScpiBase+":SCATter<2>:Y", append: false);
            SetScpiCommand(_sampleRate, senseScpiBase+":SRATe");
            SetScpiCommand(_spectrumDetectorType, "[:SENSe]:PULSe:SPECtrum:DETector:TYPE");
            SetScpiCommand(_ifGain, "[:SENSe]:PULSe:IF:GAIN[:STATe]");
            SetScpiCommand(_ifGainAuto, "[:SENSe]:PULSe:IF:GAIN:AUTO[:STATe]");
            // The <9> in the window path matches the 9 elements of every per-window array bound
            // through scpiWindow or scpiTrace.
            var scpiWindow = displayScpiBase + ":WINDow<9>";
            var scpiTrace = scpiWindow + ":TRACe";
            SetScpiCommand(_xRefValue, scpiTrace + ":X[:SCALe]:RLEVel", append: false);
            SetScpiCommand(_xScalePerDiv, scpiTrace + ":X[:SCALe]:PDIVision", append: false);
            SetScpiCommand(_xRefPosition, scpiTrace + ":X[:SCALe]:RPOSition", append: false);
            SetScpiCommand(_xAutoScaling, scpiTrace + ":X[:SCALe]:COUPle", append: false);
            SetScpiCommand(_yRefValue, scpiTrace + ":Y[:SCALe]:RLEVel", append: false);
            SetScpiCommand(_yScalePerDiv, scpiTrace + ":Y[:SCALe]:PDIVision", append: false);
            SetScpiCommand(_yRefPosition, scpiTrace + ":Y[:SCALe]:RPOSition", append: false);
            SetScpiCommand(_yAutoScaling, scpiTrace + ":Y[:SCALe]:COUPle", append: false);
            SetScpiCommand(_windowDataSelection, scpiWindow + "[:SELect]", append: false);
            SetScpiCommand(_pulseTableColumnVisibility, displayScpiBase+":TABLe:ENABle");
            SetScpiCommand(_currentStatColumnVisibility, displayScpiBase+":TABLe:STATistics:CURRent:ENABle");
            SetScpiCommand(_cumulativeStatColumnVisibility, displayScpiBase+":TABLe:STATistics:CUMulative:ENABle");
            SetScpiCommand(_viewSelection, displayScpiBase+":VIEW[:SELect]");
            // This path uses an empty <> suffix, unlike the <2> used for the scatter metric
            // arrays.
            SetScpiCommand(_isScatterPlotBasedOnFullRangeAnalysis, displayScpiBase + ":SCATter<>:FULL");
            SetScpiCommand(_amplitudeTraceUnit, ":UNIT:PULSe:POWer");
            SetScpiCommand(_dataSource, "[:SENSe]:FEED:DATA");
            SetScpiCommand(_recordingFilename, ":DIAGnostic:ACQ:PULSe:RECording");
            SetScpiCommand(_longPulseTableFilename, ":DIAGnostic:ACQ:PULSe:FTABle");

            SetScpiCommand(_fastCaptureDataFormat, "[:SENSe]:FCAPture:WLENgth");
            SetScpiCommand(_startPulseNumber, calcScpiBase + ":PLAY:STARt:NUMBer");
            SetScpiCommand(_stopPulseNumber, calcScpiBase + ":PLAY:STOP:NUMBer");
            SetScpiCommand(_applyWindowPosition, calcScpiBase + ":PLAY:WINDow:UPDate");

            // The only binding with two extra positional arguments (false, true).
            SetScpiCommand(_recordingSamplePoints, senseScpiBase + ":RECord:POINts", false, true);
            SetScpiCommand(_fullRangeAnalysisMode, calcScpiBase + ":PLAY:FULL:MODE");
            // The full-range mode parameter and the run action sit on the same :PLAY:FULL path,
            // with the mode under the extra :MODE node.
            SetScpiCommand(_runFullRangeAnalysis, calcScpiBase + ":PLAY:FULL");

            // Nonlinear FM commands
            SetupNonlinearFMScpi();
        }

        /// <summary>
        /// Repeats the :CALCulate:PULSe base locally and binds the six nonlinear FM parameters
        /// under :ANALysis:MODulation:NLFM.
        /// </summary>
        private void SetupNonlinearFMScpi()
        {
            string calcScpiBase = ":CALCulate:PULSe";
            SetScpiCommand(_isNonlinearFMAnalysisEnabled, calcScpiBase + ":ANALysis:MODulation:NLFM");
            SetScpiCommand(_nonlinearFMReference, calcScpiBase + ":ANALysis:MODulation:NLFM:REFerence");
            SetScpiCommand(_nonlinearFMPolynomialCoefOrder, calcScpiBase + ":ANALysis:MODulation:NLFM:REFerence:COEF<>:MAXimum");
            SetScpiCommand(_nonlinearFMPolynomialCoefFitTimeUnit, calcScpiBase + ":ANALysis:MODulation:NLFM:REFerence:COEF<>:UNIT");
            SetScpiCommand(_nonlinearFMPolynomialNormalizationTime, calcScpiBase + ":ANALysis:MODulation:NLFM:REFerence:COEF<>:UNIT:TIME");
            // The coefficient array is bound with the suffix range <0,10> and append: false. 0
            // through 10 is eleven values, matching the array's Size of 11.
            SetScpiCommand(_nonlinearFMPolynomialCoefs, calcScpiBase + ":ANALysis:MODulation:NLFM:REFerence:COEF<0,10>", append: false);
        }

        /// <summary>
        /// Binds sixteen scoring parameters and the copy action under :CALCulate:PULSe:SCORing.
        /// SetupScpi calls this only when the 2Fp license is available.
        /// </summary>
        private void SetupScoringScpi()
        {
            var calcScpiBase = ":CALCulate:PULSe";

            SetScpiCommand(_scoringEnable, calcScpiBase + ":SCORing:ENABle");
            SetScpiCommand(_scoringPdwReferencePower, calcScpiBase + ":SCORing:REFerence:POWer");
            SetScpiCommand(_scoringStartPulseNumber, calcScpiBase + ":SCORing:REFerence:TABLe:STARt");
            SetScpiCommand(_scoringStopPulseNumber, calcScpiBase + ":SCORing:REFerence:TABLe:STOP");
            SetScpiCommand(_scoringSequenceOffsetAuto, calcScpiBase + ":SCORing:REFerence:TABLe:OFFSet:AUTO");
            SetScpiCommand(_scoringSequenceOffset, calcScpiBase + ":SCORing:REFerence:TABLe:OFFSet");
            SetScpiCommand(_scoringTopLevelEnable, calcScpiBase + ":SCORing:METRics:TLEVel");
            SetScpiCommand(_scoringTopLevelBaseError, calcScpiBase + ":SCORing:METRics:TLEVel:BERRor");
            SetScpiCommand(_scoringWidthEnable, calcScpiBase + ":SCORing:METRics:WIDTh");
            SetScpiCommand(_scoringWidthBaseError, calcScpiBase + ":SCORing:METRics:WIDTh:BERRor");
            SetScpiCommand(_scoringPriEnable, calcScpiBase + ":SCORing:METRics:PRI");
            SetScpiCommand(_scoringPriBaseError, calcScpiBase + ":SCORing:METRics:PRI:BERRor");
            SetScpiCommand(_scoringFreqMeanEnable, calcScpiBase + ":SCORing:METRics:FMEan");
            SetScpiCommand(_scoringFreqMeanBaseError, calcScpiBase + ":SCORing:METRics:FMEan:BERRor");
            SetScpiCommand(_scoringFMSlopeEnable, calcScpiBase + ":SCORing:METRics:FMSLope");
            SetScpiCommand(_scoringFMSlopeBaseError, calcScpiBase + ":SCORing:METRics:FMSLope:BERRor");
            // The copy action is bound to :TABLe:STORe, next to the reference table start, stop
            // and offset settings.
            SetScpiCommand(_scoringCopyFromMeas, calcScpiBase + ":SCORing:REFerence:TABLe:STORe");
        }

        /// <summary>
        /// Steps a reference value by a fraction of the current scale. Because the scale parameter
        /// is read at every step, a later change of scale changes the step size without rebuilding
        /// the provider.
        /// </summary>
        private class RefValueStepProvider : INumericStepProvider
        {
            private readonly IDoubleParameter _scalePerDiv;
            private readonly double _division;

            public RefValueStepProvider(IDoubleParameter scalePerDiv, double division)
            {
                _scalePerDiv = scalePerDiv;
                _division = division;
            }

            public double GetNextValue(double currentValue, int stepCount)
            {
                // The step is scale / division × stepCount. With a scale of 5, division 10 and
                // stepCount -3, a value of 2 becomes 2 + 0.5 × -3 = 0.5. A division of 0 would
                // give an infinite or NaN step under double arithmetic.
                return currentValue + (_scalePerDiv.Value / _division) * stepCount;
            }
        }

        /// <summary>
        /// Steps a scale value geometrically, so each step changes it by the same ratio. This keeps
        /// the relative change equal at every size.
        /// </summary>
        private class ScalePerDivStepProvider : INumericStepProvider
        {
            private readonly double _ratio;

            public ScalePerDivStepProvider(double ratio)
            {
                _ratio = ratio;
            }

            public double GetNextValue(double currentValue, int stepCount)
            {
                // The value is multiplied by ratio^stepCount. With ratio 2, 10 becomes 20 for
                // stepCount 1 and 2.5 for stepCount -2. A value of 0 stays 0 for any step count.
                return currentValue * Math.Pow(_ratio, stepCount);
            }
        }

        /// <summary>
        /// Rounds an entered FFT length to the nearest power of two, measured on the log2 scale.
        /// </summary>
        private class FftLengthEntryQuantizer : INumericQuantizationProvider
        {
            public double AdjustValue(double currentValue)
            {
                // log2 of the entry is rounded and 2 is raised to that power: 1500 gives log2 ≈
                // 10.55, rounds to 11, and becomes 2048. An entry of 0 gives Log = -∞ and a result
                // of 0. A negative entry gives NaN.
                return Math.Pow(2, Math.Round(Math.Log(currentValue) / Math.Log(2)));
            }
        }
    }
}
