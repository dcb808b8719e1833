/*
 * Declares one static class of public string constants and nothing else: no methods, no mutable
 * fields, no shared state. Blank lines split the members into families, from detection, trend and
 * measurement-pause settings through axis scaling, emitter filters, correlation, grouping, scoring
 * and scatter analysis to timing and availability values. Because each member is const, its text
 * is copied at compile time into every assembly that reads it, so editing a value means rebuilding
 * those assemblies too. The first block holds abbreviated literals that all begin with "Demod",
 * while most later members use nameof, so their value is their own identifier.
 */
namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// Being static with only const members, the class cannot be instantiated and its reads cost
    /// nothing at run time. Four members reuse the names of enums in this namespace:
    /// MeasurementPauseOperator, PulseTimeStartReportMode, PulseToPulseAnalysisReference and
    /// RasterColorCoding. Inside this class the bare name resolves to the constant, so any code
    /// added here must qualify those enum names.
    /// </summary>
    public static class PulseNameStrings
    {
        /// <summary>
        /// Values here are shortened spellings rather than the member names, for example
        /// AcquisitionExtraSamples holds "DemodPulseAcqExtraSmp" and FMFilterBandwidthFactor holds
        /// "DemodPulseFMFiltBWFactor", so no value can be rebuilt from its name; copy each literal
        /// character for character.
        /// </summary>
        public const string AcquisitionExtraSamples = "DemodPulseAcqExtraSmp";
        public const string AcquisitionLength = "DemodPulseAcqLen";
        public const string AmplitudeDomain = "DemodPulseAmplDomain";
        public const string DetectionHysteresis = "DemodPulseDetectionHysteresis";
        public const string DetectionMaximumCount = "DemodPulseDetectionMaxCount";
        public const string DetectionThreshold = "DemodPulseDetectionThreshold";
        public const string DetectionThresholdReference = "DemodPulseDetectionThreshRef";
        public const string FallTimeLowerThreshold = "DemodPulseFallLowerThresh";
        public const string FallTimeUpperThreshold = "DemodPulseFallUpperThresh";
        public const string FMFilterBandwidthFactor = "DemodPulseFMFiltBWFactor";
        public const string FrequencyReportMode = "DemodPulseFreqReportMode";
        public const string HistogramRangeSelection = "DemodPulseHistRangeSel";
        public const string IgnoreDropoutMaximumTime = "DemodPulseIgnoreDropoutMaxTime";
        /// <summary>
        /// The Is-prefixed members follow no single suffix rule: IsDetectionMaximumCountLimited
        /// ends in "Enable", IsDetectionThresholdLineVisible in "Visible" and
        /// IsPhaseCompensatedForFrequency in "ForFreq", so look each value up instead of inferring
        /// it.
        /// </summary>
        public const string IsDetectionMaximumCountLimited = "DemodPulseDetectionMaxCountEnable";
        public const string IsDetectionThresholdLineVisible = "DemodPulseDetectThreshLineVisible";
        /// <summary>
        /// The text reads "Droput", while the member and IgnoreDropoutMaximumTime spell "Dropout",
        /// so a string built from the member name would not equal this value.
        /// </summary>
        public const string IsIgnoreDropoutEnabled = "DemodPulseIgnoreDroputEnable";
        public const string IsPhaseCompensatedForFrequency = "DemodPulseCompPhaseForFreq";
        public const string IsPulseToPulseSameAsFrequencyPhaseAnalysisPart = "DemodPulsePulseToPulseSameAsFreqPhaseAnalPart";
        public const string IsPulseWidthMaximumLimited = "DemodPulseWidthMaxLimitEnable";
        public const string IsPulseWidthMinimumLimited = "DemodPulseWidthMinLimitEnable";
        /// <summary>
        /// The value uses "RefFreqOffset" although the member says ModulationFrequencyOffset;
        /// ModulationFrequencyOffset below holds "DemodPulseRefFreqOffset", so this flag's text is
        /// exactly that offset's text plus "Auto".
        /// </summary>
        public const string IsModulationFrequencyOffsetAutomatic = "DemodPulseRefFreqOffsetAuto";
        public const string IsSelectedPulsesExtraDataIncluded = "DemodPulseSelPulsesIncludeExtra";
        public const string IsSelectedPulsesHighlighted = "DemodPulseSelPulsesHighlight";
        public const string IsSelectedPulsesUseAll = "DemodPulseSelPulsesUseAll";
        public const string IsTopLevelCompensatedForDroop = "DemodPulseCompensateTopLevelDroopEnable";
        public const string IsTrendMeanRemoved = "DemodPulseTrendRemoveMean";
        public const string IsTrendSecondOrderRemoved = "DemodPulseTrendRemove2Order";
        public const string IsTrendSlopeRemoved = "DemodPulseTrendRemoveSlope";
        public const string IsTriangularFMSymmetrical = "DemodPulseTriangularFMSymmetrical";
        public const string ModulationFrequencyOffset = "DemodPulseRefFreqOffset";
        /// <summary>
        /// Frequency and phase analysis has three width names, for the whole measurement, a region
        /// and a chip, and each value ends in "MeasWidth".
        /// </summary>
        public const string PulseFrequencyPhaseMeasurementWidth = "DemodPulseFreqPhaseMeasWidth";
        public const string PulseFrequencyPhaseRegionMeasurementWidth = "DemodPulseFreqPhaseRegionMeasWidth";
        public const string PulseFrequencyPhaseChipMeasurementWidth = "DemodPulseFreqPhaseChipMeasWidth";
        /// <summary>
        /// Ripple, droop estimate and frequency/phase measurement each have the same four names,
        /// Width, Reference, EdgeStart and EdgeStop, with values built from one stem per area, for
        /// example "DemodPulseDroopEstimate" plus "EdgeStart"; the frequency/phase Width sits above
        /// with the other width names.
        /// </summary>
        public const string PulseRippleMeasurementWidth = "DemodPulseRippleMeasWidth";
        public const string PulseRippleMeasurementReference = "DemodPulseRippleMeasReference";
        public const string PulseRippleMeasurementEdgeStart = "DemodPulseRippleMeasEdgeStart";
        public const string PulseRippleMeasurementEdgeStop = "DemodPulseRippleMeasEdgeStop";
        public const string DroopEstimateWidth = "DemodPulseDroopEstimateWidth";
        public const string DroopEstimateReference = "DemodPulseDroopEstimateReference";
        public const string DroopEstimateEdgeStart = "DemodPulseDroopEstimateEdgeStart";
        public const string DroopEstimateEdgeStop = "DemodPulseDroopEstimateEdgeStop";
        public const string PulseFrequencyPhaseMeasurementReference = "DemodPulseFreqPhaseMeasReference";
        public const string PulseFrequencyPhaseMeasurementEdgeStart = "DemodPulseFreqPhaseMeasEdgeStart";
        public const string PulseFrequencyPhaseMeasurementEdgeStop = "DemodPulseFreqPhaseMeasEdgeStop";
        /// <summary>
        /// Shares its identifier with the PulseTimeStartReportMode enum, whose two members report
        /// start times relative to the first pulse or to the trigger.
        /// </summary>
        public const string PulseTimeStartReportMode = "DemodPulseTimeStartReportMode";
        /// <summary>
        /// Pulse-to-pulse analysis is set by an offset, a reference and a window length; the
        /// reference name matches the PulseToPulseAnalysisReference enum, whose Rise, Center and
        /// Fall members choose a level.
        /// </summary>
        public const string PulseToPulseAnalysisOffset = "DemodPulsePulseToPulseAnalOffset";
        public const string PulseToPulseAnalysisReference = "DemodPulsePulseToPulseAnalRef";
        public const string PulseToPulseAnalysisWindowLength = "DemodPulsePulseToPulseAnalWndLen";
        public const string PulseWidthMaximum = "DemodPulseWidthMaxTime";
        public const string PulseWidthMinimum = "DemodPulseWidthMinTime";
        public const string PulseWidthThreshold = "DemodPulseWidthThresh";
        public const string RiseTimeLowerThreshold = "DemodPulseRiseLowerThresh";
        public const string RiseTimeUpperThreshold = "DemodPulseRiseUpperThresh";
        public const string SelectedPulsesCount = "DemodPulseSelPulsesCount";
        public const string SelectedPulsesPart = "DemodPulseSelPulsesPart";
        public const string SelectedPulsesStart = "DemodPulseSelPulsesStart";
        public const string SpectrumFftLengthMaximum = "DemodPulseSpecFftLenMax";
        public const string SpectrumWindow = "DemodPulseSpecWnd";
        public const string TopBaseCalculationMethod = "DemodPulseTopBaseCalcMethod";
        /// <summary>
        /// These two values begin "DemodTrend" rather than "DemodPulse", so a search on the longer
        /// prefix would miss them.
        /// </summary>
        public const string TrendBufferLength = "DemodTrendBufLen";
        public const string TrendDisplayLength = "DemodTrendDispLen";
        /// <summary>
        /// The five pause values share the prefix "DemodMeasPause"; the operator name matches the
        /// MeasurementPauseOperator enum of eighteen comparison choices.
        /// </summary>
        public const string IsMeasurementPauseEnabled = "DemodMeasPauseEnable";
        public const string MeasurementPauseMetric = "DemodMeasPauseMetric";
        public const string MeasurementPauseOperator = "DemodMeasPauseOper";
        public const string MeasurementPauseThreshold = "DemodMeasPauseThresh";
        /// <summary>
        /// A second threshold sits beside the first; in MeasurementPauseOperator only Between,
        /// NotBetween, AbsoluteBetween and AbsoluteNotBetween are documented against two
        /// thresholds, and IsValid and IsNotValid against none.
        /// </summary>
        public const string MeasurementPauseThreshold2 = "DemodMeasPauseThresh2";


        /// <summary>
        /// From here most members use nameof, so the value is exactly the identifier:
        /// nameof(XRefValue) yields "XRefValue". Renaming such a member through a refactoring
        /// changes the string it carries as well.
        /// </summary>
        public const string XRefValue = nameof(XRefValue);
        public const string XScalePerDiv = nameof(XScalePerDiv);
        public const string XRefPosition = nameof(XRefPosition);
        /// <summary>
        /// These two break the nameof pattern and append "Array": YRefValue holds "YRefValueArray",
        /// while YRefPosition and all three X members hold their bare names.
        /// </summary>
        public const string YRefValue = "YRefValueArray";
        public const string YScalePerDiv = "YScalePerDivArray";
        public const string YRefPosition = nameof(YRefPosition);

        /// <summary>
        /// Each axis gets an auto-scaling switch name plus a maximum and a minimum, in the same
        /// order for X and Y.
        /// </summary>
        public const string XAutoScaling = nameof(XAutoScaling);
        public const string XAutoScaleMax = nameof(XAutoScaleMax);
        public const string XAutoScaleMin = nameof(XAutoScaleMin);

        public const string YAutoScaling = nameof(YAutoScaling);
        public const string YAutoScaleMax = nameof(YAutoScaleMax);
        public const string YAutoScaleMin = nameof(YAutoScaleMin);

        /// <summary>
        /// Playback repeats the six main axis names with a "Playback" prefix, keeping the same
        /// "Array" suffix on the Y value and Y scale.
        /// </summary>
        public const string PlaybackXRefValue = nameof(PlaybackXRefValue);
        public const string PlaybackXScalePerDiv = nameof(PlaybackXScalePerDiv);
        public const string PlaybackXRefPosition = nameof(PlaybackXRefPosition);
        public const string PlaybackYRefValue = "PlaybackYRefValueArray";
        public const string PlaybackYScalePerDiv = "PlaybackYScalePerDivArray";
        public const string PlaybackYRefPosition = nameof(PlaybackYRefPosition);

        /// <summary>
        /// Raster also repeats the six axis names, but all use nameof, so RasterYRefValue yields
        /// "RasterYRefValue" without the "Array" suffix.
        /// </summary>
        public const string RasterXRefValue = nameof(RasterXRefValue);
        public const string RasterXScalePerDiv = nameof(RasterXScalePerDiv);
        public const string RasterXRefPosition = nameof(RasterXRefPosition);
        public const string RasterYRefValue = nameof(RasterYRefValue);
        public const string RasterYScalePerDiv = nameof(RasterYScalePerDiv);
        public const string RasterYRefPosition = nameof(RasterYRefPosition);

        /// <summary>
        /// Target-emitter names come in groups of an enable flag with a lower and upper bound, for
        /// PRI, frequency, amplitude and score; modulation instead pairs its enable with a single
        /// value name.
        /// </summary>
        public const string TargetEmitterEnable = nameof(TargetEmitterEnable);
        public const string TargetEmitterPriEnable = nameof(TargetEmitterPriEnable);
        public const string TargetEmitterLowerPri = nameof(TargetEmitterLowerPri);
        public const string TargetEmitterUpperPri = nameof(TargetEmitterUpperPri);
        public const string TargetEmitterFrequencyEnable = nameof(TargetEmitterFrequencyEnable);
        public const string TargetEmitterLowerFrequency = nameof(TargetEmitterLowerFrequency);
        public const string TargetEmitterUpperFrequency = nameof(TargetEmitterUpperFrequency);
        public const string TargetEmitterModulationEnable = nameof(TargetEmitterModulationEnable);
        public const string TargetEmitterModulation = nameof(TargetEmitterModulation);
        public const string TargetEmitterAmplitudeEnable = nameof(TargetEmitterAmplitudeEnable);
        public const string TargetEmitterLowerAmplitude = nameof(TargetEmitterLowerAmplitude);
        public const string TargetEmitterUpperAmplitude = nameof(TargetEmitterUpperAmplitude);
        public const string TargetEmitterScoreEnable = nameof(TargetEmitterScoreEnable);
        public const string TargetEmitterLowerScore = nameof(TargetEmitterLowerScore);
        public const string TargetEmitterUpperScore = nameof(TargetEmitterUpperScore);
        public const string EmitterPulseDisplayMode = nameof(EmitterPulseDisplayMode);

        public const string TargetEmitterDisplayEnable = nameof(TargetEmitterDisplayEnable);
        public const string IsPriDeinterleavingSupported = nameof(IsPriDeinterleavingSupported);

        /// <summary>
        /// Correlation names a pulse number, start and end offsets, a window type and a reference,
        /// plus a copy-from-measurement name like ScoringCopyFromMeas further down.
        /// </summary>
        public const string CorrelationEnable = nameof(CorrelationEnable);
        public const string CorrelationCopyFromMeas = nameof(CorrelationCopyFromMeas);
        public const string CorrelationPulseNumber = nameof(CorrelationPulseNumber);
        public const string CorrelationStartOffset = nameof(CorrelationStartOffset);
        public const string CorrelationEndOffset = nameof(CorrelationEndOffset);
        public const string CorrelationWindowType = nameof(CorrelationWindowType);
        public const string CorrelationReference = nameof(CorrelationReference);

        public const string SidelobeSearchRangeRatio = nameof(SidelobeSearchRangeRatio);
        public const string SidelobeKeepOutMode = nameof(SidelobeKeepOutMode);
        public const string SidelobeKeepOutTime = nameof(SidelobeKeepOutTime);
        public const string SidelobeMinRhoLimit = nameof(SidelobeMinRhoLimit);

        /// <summary>
        /// Top level, frequency mean and width each pair an enable with a normalization name;
        /// modulation pairs its enable with a distance name, and one multiplier name applies to the
        /// distance threshold.
        /// </summary>
        public const string AutoGroupTopLevelEnable = nameof(AutoGroupTopLevelEnable);
        public const string AutoGroupFrequencyMeanEnable = nameof(AutoGroupFrequencyMeanEnable);
        public const string AutoGroupWidthEnable = nameof(AutoGroupWidthEnable);
        public const string AutoGroupModulationEnable = nameof(AutoGroupModulationEnable);
        public const string AutoGroupTopLevelNormalization = nameof(AutoGroupTopLevelNormalization);
        public const string AutoGroupFrequencyMeanNormalization = nameof(AutoGroupFrequencyMeanNormalization);
        public const string AutoGroupWidthNormalization = nameof(AutoGroupWidthNormalization);
        /// <summary>
        /// The literal reads "Modulaion", one letter off the member name, so switching it to nameof
        /// would change the text this constant carries.
        /// </summary>
        public const string AutoGroupModulationDistance = "AutoGroupModulaionDistance";
        public const string AutoGroupDistanceThresholdMultiplier = nameof(AutoGroupDistanceThresholdMultiplier);

        /// <summary>
        /// Scoring names cover the overall switch, a PDW reference power, a start and stop pulse
        /// number, and a sequence offset with its own automatic flag.
        /// </summary>
        public const string ScoringEnable = nameof(ScoringEnable);
        public const string ScoringPdwReferencePower = nameof(ScoringPdwReferencePower);
        public const string ScoringCopyFromMeas = nameof(ScoringCopyFromMeas);
        public const string ScoringStartPulseNumber = nameof(ScoringStartPulseNumber);
        public const string ScoringStopPulseNumber = nameof(ScoringStopPulseNumber);
        public const string ScoringSequenceOffsetAuto = nameof(ScoringSequenceOffsetAuto);
        public const string ScoringSequenceOffset = nameof(ScoringSequenceOffset);

        /// <summary>
        /// Five scored metrics each get an enable and a base error: top level, width, PRI,
        /// frequency mean and FM slope.
        /// </summary>
        public const string ScoringTopLevelEnable = nameof(ScoringTopLevelEnable);
        public const string ScoringTopLevelBaseError = nameof(ScoringTopLevelBaseError);
        public const string ScoringWidthEnable = nameof(ScoringWidthEnable);
        public const string ScoringWidthBaseError = nameof(ScoringWidthBaseError);
        public const string ScoringPriEnable = nameof(ScoringPriEnable);
        public const string ScoringPriBaseError = nameof(ScoringPriBaseError);
        public const string ScoringFreqMeanEnable = nameof(ScoringFreqMeanEnable);
        public const string ScoringFreqMeanBaseError = nameof(ScoringFreqMeanBaseError);
        public const string ScoringFMSlopeEnable = nameof(ScoringFMSlopeEnable);
        public const string ScoringFMSlopeBaseError = nameof(ScoringFMSlopeBaseError);

        public const string ScoringReferenceTableArray = nameof(ScoringReferenceTableArray);
        public const string ScoringReferencePdwRecalled = nameof(ScoringReferencePdwRecalled);

        public const string WindowResultSelection = nameof(WindowResultSelection);
        public const string MeasuredTraceEnabled = nameof(MeasuredTraceEnabled);
        public const string ReferenceTraceEnabled = nameof(ReferenceTraceEnabled);
        public const string ErrorTraceEnabled = nameof(ErrorTraceEnabled);

        /// <summary>
        /// Column visibility names for three tables, matching PulseTableResultArray,
        /// CurrentStatsTableResultArray and CumulativeStatsTableResultArray further down.
        /// </summary>
        public const string PulseTableColumnVisibility = nameof(PulseTableColumnVisibility);
        public const string CurrentStatsColumnVisibility = nameof(CurrentStatsColumnVisibility);
        public const string CumulativeStatsColumnVisibility = nameof(CumulativeStatsColumnVisibility);

        public const string SampleRate = nameof(SampleRate);
        public const string SpectrumDetectorType = nameof(SpectrumDetectorType);

        public const string ViewSelection = nameof(ViewSelection);
        public const string AmplitudeTraceUnit = nameof(AmplitudeTraceUnit);

        /// <summary>
        /// These eleven flags are listed in the same order as the eleven members of
        /// MetricsModulationType, from CW through P4Code, so the two lists line up position by
        /// position.
        /// </summary>
        public const string IsContinuousWaveAssumed = nameof(IsContinuousWaveAssumed);
        public const string IsLinearFMAssumed = nameof(IsLinearFMAssumed);
        public const string IsTriangularFMAssumed = nameof(IsTriangularFMAssumed);
        public const string IsBarkerPhaseAssumed = nameof(IsBarkerPhaseAssumed);
        public const string IsBpskAssumed = nameof(IsBpskAssumed);
        public const string IsQpskAssumed = nameof(IsQpskAssumed);
        public const string IsFrankCodeAssumed = nameof(IsFrankCodeAssumed);
        public const string IsP1CodeAssumed = nameof(IsP1CodeAssumed);
        public const string IsP2CodeAssumed = nameof(IsP2CodeAssumed);
        public const string IsP3CodeAssumed = nameof(IsP3CodeAssumed);
        public const string IsP4CodeAssumed = nameof(IsP4CodeAssumed);

        /// <summary>
        /// Scatter axes are chosen by an X and a Y metric name; ScatterMax and ScatterMin have
        /// FullRangeAnalysis counterparts below, keeping the two ranges under separate names.
        /// </summary>
        public const string XScatterMetric = nameof(XScatterMetric);
        public const string YScatterMetric = nameof(YScatterMetric);
        public const string ScatterMax = nameof(ScatterMax);
        public const string ScatterMin = nameof(ScatterMin);
        public const string FullRangeAnalysisScatterMax = nameof(FullRangeAnalysisScatterMax);
        public const string FullRangeAnalysisScatterMin = nameof(FullRangeAnalysisScatterMin);
        /// <summary>
        /// Full-range analysis names a pending flag, a mode, and run and abort entries, with
        /// StartPulseNumber, StopPulseNumber and ApplyStartStopPulseNumbers naming a pulse range
        /// and the step that applies it.
        /// </summary>
        public const string IsFullRangeAnalysisPending = nameof(IsFullRangeAnalysisPending);
        public const string FullRangeAnalysisMode = nameof(FullRangeAnalysisMode);
        public const string RunFullRangeAnalysis = nameof(RunFullRangeAnalysis);
        /// <summary>
        /// The two file name members pair with IsRecordingAvailable and IsLongPulseTableAvailable
        /// near the end of the class.
        /// </summary>
        public const string RecordingFilename = nameof(RecordingFilename);
        public const string LongPulseTableFilename = nameof(LongPulseTableFilename);
        public const string IsScatterPlotBasedOnFullRangeAnalysis = nameof(IsScatterPlotBasedOnFullRangeAnalysis);
        public const string StartPulseNumber = nameof(StartPulseNumber);
        public const string StopPulseNumber = nameof(StopPulseNumber);
        public const string ApplyStartStopPulseNumbers = nameof(ApplyStartStopPulseNumbers);
        public const string AbortFullRangeAnalysis = nameof(AbortFullRangeAnalysis);

        public const string DefaultMarkerTrace = nameof(DefaultMarkerTrace);

        /// <summary>
        /// Raster names cover frame length, point selection, modulation-dependent symbols and color
        /// coding; the last shares its identifier with the RasterColorCoding enum of Off,
        /// Amplitude, Frequency and Width.
        /// </summary>
        public const string RasterFrameLength = nameof(RasterFrameLength);
        public const string IsSelectingRasterPoints = nameof(IsSelectingRasterPoints);
        public const string IsRasterSymbolModulationDependent = nameof(IsRasterSymbolModulationDependent);
        public const string RasterColorCoding = nameof(RasterColorCoding);

        /// <summary>
        /// Nonlinear FM analysis names an enable, a reference, a polynomial order, a fit time unit,
        /// the coefficients and a normalization time; the PolynomialCoefFitTimeUnit enum offers
        /// PulseTop, AnalysisRegion, PulseOn and Time as such units.
        /// </summary>
        public const string IsNonlinearFMAnalysisEnabled = nameof(IsNonlinearFMAnalysisEnabled);
        public const string NonlinearFMReference = nameof(NonlinearFMReference);
        public const string NonlinearFMPolynomialCoefOrder = nameof(NonlinearFMPolynomialCoefOrder);
        public const string NonlinearFMPolynomialFitTimeUnit = nameof(NonlinearFMPolynomialFitTimeUnit);
        public const string NonlinearFMPolynomialCoefs = nameof(NonlinearFMPolynomialCoefs);
        public const string NonlinearFMPolynomialNormalizationTime = nameof(NonlinearFMPolynomialNormalizationTime);

        public const string IsTableColumnSorted = nameof(IsTableColumnSorted);
        public const string TimeTraces = nameof(TimeTraces);
        public const string SpectrumTraces = nameof(SpectrumTraces);
        public const string PdfTrace = nameof(PdfTrace);
        public const string TrendLineTraces = nameof(TrendLineTraces);
        public const string HistogramTraces = nameof(HistogramTraces);
        public const string SummaryResult = nameof(SummaryResult);
        public const string DetectedEmitterIdTraces = nameof(DetectedEmitterIdTraces);
        public const string NumberOfPulsesForTargetEmitter = nameof(NumberOfPulsesForTargetEmitter);
        public const string DetectedEmitterPulseIndexTrace = nameof(DetectedEmitterPulseIndexTrace);
        public const string PulseTableResultArray = nameof(PulseTableResultArray);
        public const string CurrentStatsTableResultArray = nameof(CurrentStatsTableResultArray);
        public const string CumulativeStatsTableResultArray = nameof(CumulativeStatsTableResultArray);
        public const string LongPulseTableResultArray = nameof(LongPulseTableResultArray);

        /// <summary>
        /// Rise, fall and top each have a start and a stop time name, while on and off have only a
        /// start time.
        /// </summary>
        public const string RiseStartTime = nameof(RiseStartTime);
        public const string RiseStopTime = nameof(RiseStopTime);
        public const string FallStartTime = nameof(FallStartTime);
        public const string FallStopTime = nameof(FallStopTime);
        public const string TopStartTime = nameof(TopStartTime);
        public const string TopStopTime = nameof(TopStopTime);
        public const string OnStartTime = nameof(OnStartTime);
        public const string OffStartTime = nameof(OffStartTime);
        public const string AcqTimeOffset = nameof(AcqTimeOffset);
        public const string SegmentStartSample = nameof(SegmentStartSample);
        public const string SegmentStartTime = nameof(SegmentStartTime);
        public const string ModulationOffset = nameof(ModulationOffset);
        public const string ActualSampleInterval = nameof(ActualSampleInterval);
        public const string ActualResultLength = nameof(ActualResultLength);
        public const string ActualRbw = nameof(ActualRbw);
        public const string ActualSpan = nameof(ActualSpan);
        public const string ActualExtraAcquisitionLength = nameof(ActualExtraAcquisitionLength);
        /// <summary>
        /// Four offsets: display, trigger, first pulse and first pulse from trigger; the last two
        /// match the two reference points of PulseTimeStartReportMode.
        /// </summary>
        public const string DisplayTimeOffset = nameof(DisplayTimeOffset);
        public const string TriggerTimeOffset = nameof(TriggerTimeOffset);
        public const string FirstPulseTimeOffset = nameof(FirstPulseTimeOffset);
        public const string FirstPulseTimeOffsetFromTrigger = nameof(FirstPulseTimeOffsetFromTrigger);
        public const string DetectedPulseCount = nameof(DetectedPulseCount);
        public const string DetectedThresholdLevel = nameof(DetectedThresholdLevel);

        public const string PdfRange = nameof(PdfRange);
        public const string HistogramStart = nameof(HistogramStart);
        public const string HistogramDelta = nameof(HistogramDelta);
        public const string HistogramNumberOfPoints = nameof(HistogramNumberOfPoints);

        public const string IsWidebandDifSelected = nameof(IsWidebandDifSelected);
        public const string IsArbitrarySampleRateAvailable = nameof(IsArbitrarySampleRateAvailable);
        /// <summary>
        /// These three literals spell "WBDIF" in capitals while the member names use "Wbdif", so an
        /// ordinal comparison with the nameof text would fail; IsWidebandDifSelected, by contrast,
        /// uses nameof.
        /// </summary>
        public const string IsAuxWbdifAvailable = "IsAuxWBDIFAvailable";
        public const string MaxInfoBandwidthAuxWbdif = "MaxInfoBandwidthAuxWBDIF";
        public const string MaxSampleRateWbdif = "MaxSampleRateWBDIF";
        public const string PulseNumberOffset = nameof(PulseNumberOffset);

        /// <summary>
        /// The literal is "GateEndTIme", with a capital I, so it differs from nameof(GateEndTime)
        /// under any case-sensitive comparison.
        /// </summary>
        public const string GateEndTime = "GateEndTIme";
        public const string IsLongPulseTableAvailable = nameof(IsLongPulseTableAvailable);

        /// <summary>
        /// Recording availability and sample points, plus a progress percentage name that closes
        /// the class.
        /// </summary>
        public const string IsRecordingAvailable = nameof(IsRecordingAvailable);
        public const string RecordingSamplePoints = nameof(RecordingSamplePoints);
        public const string ProgressPercentage = nameof(ProgressPercentage);

    }
}
