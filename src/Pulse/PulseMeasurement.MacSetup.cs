/*
 * Copies this pulse measurement's settings from DataDictionary onto the _macMeas object:
 * demodulation entries, spectrum detector, IF path and attenuation, trigger and gate
 * configuration, and record/playback state. SetupDemodParameters fills the demod hashtable and
 * then runs the target emitter, nonlinear FM, correlation and scoring helpers in that order.
 * SetupIQAcquisitionParameters configures the IF path, attenuators, LO, trigger qualification and
 * IF gain. SetupRecordAndPlaybackParameters sets recording and playback, then gate state, gate
 * count and timeout, which depend on the IsRecording value it set just before. Small typed getters
 * wrap DataDictionary.SafeGetValue so every setting is read by its string key.
 */
using Agilent.Physics;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
namespace BriroDor.Measurements.Pulse;

using System;
using System.Collections;
using System.IO;
using System.Linq;
using BriroDor.Application;
using BriroDor.Graph;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Agilent.TMFramework.DataAnalysis;
using Agilent.TMFramework.DataVisualization;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog.files.Common;
using TriggerSource = BriroDor.Types.TriggerSource;

public partial class PulseMeasurement :
    MeasurementBase,
    IPulseScanCollectionProvider
{
    /// <summary>
    /// Each entry is keyed by a plain string, so renaming a key on either the dictionary side or
    /// the hashtable side changes which value is read or written with no compile-time error;
    /// writing the same key again overwrites the earlier value.
    /// </summary>
    private void SetupDemodParameters()
    {
        Hashtable dm = _macMeas.DemodParameterData;
        // Sent as a constant true whatever the user settings are.
        dm["pulseUsePhaseFmModMetricVer2"] = true;

        // Also fixed at true; the user's max-count enable instead picks which count is sent,
        // further down.
        dm["pulseDetectMaxLimitFlag"] = true;
        dm["pulseWidthMaxLimitFlag"] = GetBooleanValue("DemodPulseWidthMaxLimitEnable");
        dm["pulseWidthMinLimitFlag"] = GetBooleanValue("DemodPulseWidthMinLimitEnable");
        dm["pulseIgnoreDropoutFlag"] = GetBooleanValue("DemodPulseIgnoreDroputEnable");
        dm["pulseCompensateTopLevelDroopFlag"] = GetBooleanValue("DemodPulseCompensateTopLevelDroopEnable");
        dm["pulseCompensatePhaseResultsForFreqErrorFlag"] = GetBooleanValue("DemodPulseCompPhaseForFreq");
        // Inverted on purpose: when the setting that makes pulse-to-pulse use the same part as
        // freq/phase analysis is true, this flag is false.
        dm["pulseMeasurePulseToPulseAtAnalysisPointFlag"] = !GetBooleanValue("DemodPulsePulseToPulseSameAsFreqPhaseAnalPart");

        dm["pulseDetectRefSel"] = GetPulseDetectRefSel();
        dm["pulseTopBaseCalcMethodSel"] = GetPulseTopBaseCalcMethodSel();
        dm["pulseAnalysisPointReferenceSel"] = GetPulseAnalysisPointReferenceSel();
        dm["pulseAmplitudeUnitSel"] = GetPulseAmplitudeUnitSel();

        dm["pulseModulationTypeSel"] = GetPulseModulationTypeSel();
        dm["pulseTimeStartReportSel"] = GetPulseTimeStartReportSel();
        dm["pulseTriangularFMSymmetricalFlag"] = GetBooleanValue("DemodPulseTriangularFMSymmetrical");
        dm["pulseReferenceFreqOffsetAutoFlag"] = GetBooleanValue("DemodPulseRefFreqOffsetAuto");
        // Read as double directly, so the offset keeps full precision instead of being narrowed to
        // float by GetSingleValue.
        dm["pulseReferenceFreqOffsetHz"] = DataDictionary.SafeGetValue<double>("DemodPulseRefFreqOffset");

        dm["pulseFreqPhaseAnalysisRangeFmRegionPct"] = GetSingleValue("DemodPulseFreqPhaseRegionMeasWidth");
        dm["pulseFreqPhaseAnalysisRangeBarkerChipPct"] = GetSingleValue("DemodPulseFreqPhaseChipMeasWidth");
        dm["pulseSpecFftLen"] = GetInt32Value("DemodPulseSpecFftLenMax");
        dm["pulseSpecWnd"] = GetSpectrumFftWindowType();
        // When the max-count enable is off, the parameter's MaxValue is sent instead of its Value,
        // so the limit flag set above stays true and the limit becomes the largest count the
        // parameter allows.
        var detectionMax = DataDictionary.SafeGet<IIntParameter>("DemodPulseDetectionMaxCount");
        dm["pulseDetectMaxLimitCount"] =
            GetBooleanValue("DemodPulseDetectionMaxCountEnable")
                ? detectionMax.Value
                : detectionMax.MaxValue;

        dm["pulseResultTraceExtraStartStopSamples"] = GetInt32Value("DemodPulseAcqExtraSmp");
        // Turns the percentage into a fraction and scales it by 1.28; for example 100 becomes 1.28
        // and 50 becomes 0.64.
        dm["pulseFmFilterBWFactor"] = GetSingleValue("DemodPulseFMFiltBWFactor") / 100f * 1.28f;

        // With the Trigger reference the video trigger level is reused as the detection threshold,
        // so the separate detection threshold setting is ignored.
        if (IsEnumValue("DemodPulseDetectionThreshRef", DetectionThresholdReference.Trigger))
        {
            dm["pulseDetectThreshDb"] = GetSingleValue("Video Trigger Level");
        }
        else
        {
            dm["pulseDetectThreshDb"] = GetSingleValue("DemodPulseDetectionThreshold");
        }

        dm["pulseDetectHysteresisDb"] = GetSingleValue("DemodPulseDetectionHysteresis");
        dm["pulseRiseLowerThreshPct"] = GetSingleValue("DemodPulseRiseLowerThresh");
        dm["pulseRiseUpperThreshPct"] = GetSingleValue("DemodPulseRiseUpperThresh");
        dm["pulseFallLowerThreshPct"] = GetSingleValue("DemodPulseFallLowerThresh");
        dm["pulseFallUpperThreshPct"] = GetSingleValue("DemodPulseFallUpperThresh");
        dm["pulseWidthThreshPct"] = GetSingleValue("DemodPulseWidthThresh");

        // Each of the three range groups below sends both its pulse-top percentage and its
        // start/stop time offsets; the time flag is true only when the group's reference equals
        // AnalysisRegionReference.Edge.
        dm["pulseRippleAnalysisRangeTimeFlag"] = IsTimeAnalysisReference("DemodPulseRippleMeasReference");
        dm["pulseRippleAnalysisRangePulseTopPct"] = GetSingleValue("DemodPulseRippleMeasWidth");
        dm["pulseRippleAnalysisRangeStartTimeOffsetSec"] = GetSingleValue("DemodPulseRippleMeasEdgeStart");
        dm["pulseRippleAnalysisRangeStopTimeOffsetSec"] = GetSingleValue("DemodPulseRippleMeasEdgeStop");

        dm["pulseDroopEstimationRangeTimeFlag"] = IsTimeAnalysisReference("DemodPulseDroopEstimateReference");
        dm["pulseDroopEstimationRangePulseTopPct"] = GetSingleValue("DemodPulseDroopEstimateWidth");
        dm["pulseDroopEstimationRangeStartTimeOffsetSec"] = GetSingleValue("DemodPulseDroopEstimateEdgeStart");
        dm["pulseDroopEstimationRangeStopTimeOffsetSec"] = GetSingleValue("DemodPulseDroopEstimateEdgeStop");

        dm["pulseFreqPhaseAnalysisRangeTimeFlag"] = IsTimeAnalysisReference("DemodPulseFreqPhaseMeasReference");
        dm["pulseFreqPhaseAnalysisRangePulseTopPct"] = GetSingleValue("DemodPulseFreqPhaseMeasWidth");
        dm["pulseFreqPhaseAnalysisRangeStartTimeOffsetSec"] = GetSingleValue("DemodPulseFreqPhaseMeasEdgeStart");
        dm["pulseFreqPhaseAnalysisRangeStopTimeOffsetSec"] = GetSingleValue("DemodPulseFreqPhaseMeasEdgeStop");
        dm["pulseFreqPhaseAnalysisPointTimeOffsetSec"] = GetSingleValue("DemodPulsePulseToPulseAnalOffset");
        dm["pulseFreqPhaseAnalysisPointTimeWindowSec"] = GetSingleValue("DemodPulsePulseToPulseAnalWndLen");

        dm["pulseWidthMinLimitSec"] = GetSingleValue("DemodPulseWidthMinTime");
        dm["pulseWidthMaxLimitSec"] = GetSingleValue("DemodPulseWidthMaxTime");
        dm["pulseIgnoreDropoutSec"] = GetSingleValue("DemodPulseIgnoreDropoutMaxTime");

        // Using all pulses sends -1 as the count and does not write pulseSelPulsesStart, so any
        // start value already in the table is left as it was.
        if (GetBooleanValue("DemodPulseSelPulsesUseAll"))
        {
            dm["pulseSelPulsesCount"] = -1;
        }
        else
        {
            dm["pulseSelPulsesCount"] = GetInt32Value("DemodPulseSelPulsesCount");
            dm["pulseSelPulsesStart"] = GetInt32Value("DemodPulseSelPulsesStart");
        }

        // The same detector type goes into both the spectrum and demod tables, so the two stay in
        // agreement.
        var detectorType = GetSpectrumDetectorType();
        _macMeas.SpectrumParameterData["detectorType"] = detectorType;
        dm["pulseFmSpectrumDetectorType"] = detectorType;

        // These helpers run after the main entries above, and SetupScoringParameters also calls
        // UpdateScoringReference before deciding the scoring flag.
        SetupTargetEmitterParameters();
        SetupNonlinearFMParameters();
        SetupCorrelationParameters();
        SetupScoringParameters();
    }

    private bool GetBooleanValue(string key)
    {
        return DataDictionary.SafeGetValue<bool>(key);
    }

    private int GetInt32Value(string key)
    {
        return DataDictionary.SafeGetValue<int>(key);
    }

    /// <summary>
    /// Reads a double and narrows it to float, which keeps only about 7 significant digits; for
    /// example 1,000,000,001 Hz becomes 1,000,000,000 Hz, because float values near 1e9 are 64
    /// apart.
    /// </summary>
    private float GetSingleValue(string key)
    {
        return (float)DataDictionary.SafeGetValue<double>(key);
    }

    private bool IsTimeAnalysisReference(string key)
    {
        return IsEnumValue(key, AnalysisRegionReference.Edge);
    }

    /// <summary>
    /// Enum.Equals compares both the enum type and the value, so a stored value of another enum
    /// type with the same number returns false.
    /// </summary>
    private bool IsEnumValue(string key, Enum value)
    {
        return DataDictionary.SafeGetValue<Enum>(key).Equals(value);
    }

    /// <summary>
    /// For each rule category, one entry holds the enable flags and one or two float vectors hold
    /// the per-rule values; only the frequency rules are changed from offsets into absolute
    /// frequencies.
    /// </summary>
    private void SetupTargetEmitterParameters()
    {
        _macMeas.DemodParameterData["pulseDeinterleaveEmitterEnabled"] = GetTargetEmitterEnabledFlags("TargetEmitterEnable");
        _macMeas.DemodParameterData["pulseDeinterleaveFrequencyEnabled"] = GetTargetEmitterEnabledFlags("TargetEmitterFrequencyEnable");

        float centerFrequencyValue = GetSingleValue("Center Frequency");
        // The stored lower and upper frequencies are offsets from the center frequency; the boxed
        // value is unboxed as double before the float cast, because unboxing it straight to float
        // would throw InvalidCastException. For example, an offset of -5e6 with a 1e9 center gives
        // 995e6.
        _macMeas.SetVectorParameter("pulseDeinterleaveMinFrequencyV", GetTargetEmitterRuleValues("TargetEmitterLowerFrequency", value => (float)(double)value + centerFrequencyValue), true);
        _macMeas.SetVectorParameter("pulseDeinterleaveMaxFrequencyV", GetTargetEmitterRuleValues("TargetEmitterUpperFrequency", value => (float)(double)value + centerFrequencyValue), true);

        _macMeas.DemodParameterData["pulseDeinterleaveModulationTypeEnabled"] = GetTargetEmitterEnabledFlags("TargetEmitterModulationEnable");
        // The ModType enum is cast to its number as a float so it fits the float vector.
        _macMeas.SetVectorParameter("pulseDeinterleaveModulationTypeV", GetTargetEmitterRuleValues("TargetEmitterModulation", value => (float)((ModType)value)), true);

        _macMeas.DemodParameterData["pulseDeinterleaveAmplitudeEnabled"] = GetTargetEmitterEnabledFlags("TargetEmitterAmplitudeEnable");
        _macMeas.SetVectorParameter("pulseDeinterleaveMinAmplitudeV", GetTargetEmitterRuleValues("TargetEmitterLowerAmplitude", null), true);
        _macMeas.SetVectorParameter("pulseDeinterleaveMaxAmplitudeV", GetTargetEmitterRuleValues("TargetEmitterUpperAmplitude", null), true);

        _macMeas.DemodParameterData["pulseDeinterleavePriEnabled"] = GetTargetEmitterEnabledFlags("TargetEmitterPriEnable");
        _macMeas.SetVectorParameter("pulseDeinterleaveMinPriV", GetTargetEmitterRuleValues("TargetEmitterLowerPri", null), true);
        _macMeas.SetVectorParameter("pulseDeinterleaveMaxPriV", GetTargetEmitterRuleValues("TargetEmitterUpperPri", null), true);

        _macMeas.DemodParameterData["pulseDeinterleaveScoreEnabled"] = GetTargetEmitterEnabledFlags("TargetEmitterScoreEnable");
        _macMeas.SetVectorParameter("pulseDeinterleaveMinScoreV", GetTargetEmitterRuleValues("TargetEmitterLowerScore", null), true);
        _macMeas.SetVectorParameter("pulseDeinterleaveMaxScoreV", GetTargetEmitterRuleValues("TargetEmitterUpperScore", null), true);
    }

    /// <summary>
    /// The polynomial max order is written even when the feature is off; the early return leaves
    /// the auto flag, coefficients and normalization entries with whatever values they already had.
    /// </summary>
    private void SetupNonlinearFMParameters()
    {
        bool enabled = GetBooleanValue("IsNonlinearFMAnalysisEnabled");
        _macMeas.DemodParameterData["pulseFmCurveFittingOn"] = enabled;

        var orderMax = GetInt32Value("NonlinearFMPolynomialCoefOrder");
        _macMeas.DemodParameterData["pulseFmCurveFittingPolynomialMaxOrder"] = orderMax;

        if (!enabled)
        {
            return;
        }

        bool auto = IsEnumValue("NonlinearFMReference", AutoMan.Auto);
        _macMeas.DemodParameterData["pulseFmCurveFittingPolynomialCoefsAuto"] = auto;

        if (auto)
        {
            // Null clears any manual coefficient vector left from an earlier manual setup.
            _macMeas.DemodParameterData["pulseFmCurveFittingPolynomialCoefsV"] = null;
        }
        else
        {
            IParameterArray values = DataDictionary.SafeGet<IParameterArray>("NonlinearFMPolynomialCoefs");
            // Takes the first orderMax + 1 entries, one per power from 0 to the order; order 3
            // keeps 4 coefficients. If the array is shorter, Take returns fewer. Cast throws
            // InvalidCastException if an element is not an IDoubleParameter.
            float[] coefsV = values.Cast<IDoubleParameter>().Take(orderMax + 1).Select(parameter => (float)parameter.Value).ToArray();
            _macMeas.SetVectorParameter("pulseFmCurveFittingPolynomialCoefsV", coefsV, true);
        }

        _macMeas.DemodParameterData["pulseFmCurveFittingPolynomialTimeNormalizationTypeSel"]
            = (int)DataDictionary.SafeGetValue<PolynomialCoefFitTimeUnit>("NonlinearFMPolynomialFitTimeUnit");
        _macMeas.DemodParameterData["pulseFmCurveFittingPolynomialNormalizationTimeInSeconds"]
            = GetSingleValue("NonlinearFMPolynomialNormalizationTime");
    }

    /// <summary>
    /// Correlation is turned on only when it is selected and the reference list holds at least one
    /// sample.
    /// </summary>
    private void SetupCorrelationParameters()
    {
        var correlationReference = DataDictionary.SafeGet<NativeSingleListParameter>("CorrelationReference");
        bool correlationReferenceEnabled = correlationReference.Value.Length > 0;
        bool correlationSelected = GetBooleanValue("CorrelationEnable");
        _macMeas.DemodParameterData["pulseCorrEnableFlag"] = correlationSelected && correlationReferenceEnabled;

        // The warning is posted only in the conflict case (selected but empty reference);
        // correlation then stays off.
        if (correlationSelected && !correlationReferenceEnabled)
        {
            const string message = "Reference I/Q not available";
            MessageService.PostWarningMsg(ScpiStatusNumber.SettingsConflict, message);
        }

        // On this return the window type, reference array and sidelobe entries keep their earlier
        // values.
        if (!correlationSelected || !correlationReferenceEnabled)
        {
            return;
        }

        _macMeas.DemodParameterData["pulseCorrRefWinType"] = GetCorrelationWindowType();
        _macMeas.CorrelationReference = correlationReference.Value.RefArray;

        _macMeas.DemodParameterData["PulseTimeSidelobeKeepOutRegionSel"] = (int)DataDictionary.SafeGetValue<SidelobeKeepOutMode>("SidelobeKeepOutMode");
        _macMeas.DemodParameterData["pulseTimeSidelobeKeepOutTimeSec"] = GetSingleValue("SidelobeKeepOutTime");
        _macMeas.DemodParameterData["pulseTimeSidelobeSearchRangeRatioPct"] = GetSingleValue("SidelobeSearchRangeRatio");
        _macMeas.DemodParameterData["pulseTimeSidelobeRhoThreshold"] = GetSingleValue("SidelobeMinRhoLimit");
    }

    private void SetupScoringParameters()
    {
        _macMeas.DemodParameterData["pulseScoreOffsetAutoFlag"] = GetBooleanValue("ScoringSequenceOffsetAuto");
        _macMeas.DemodParameterData["pulseScoreSequenceOffset"] = DataDictionary.SafeGetValue<int>("ScoringSequenceOffset");

        // The five metrics use a fixed order: top level, width, PRI, frequency mean, FM slope. The
        // base error vector below uses the same order, so index i in both vectors refers to the
        // same metric, and adding a metric means extending both.
        float[] scoreMetricOnOffFlagV =
        {
            DataDictionary.SafeGetValue<bool>("ScoringTopLevelEnable") ? 1f : 0f,
            DataDictionary.SafeGetValue<bool>("ScoringWidthEnable") ? 1f : 0f,
            DataDictionary.SafeGetValue<bool>("ScoringPriEnable") ? 1f : 0f,
            DataDictionary.SafeGetValue<bool>("ScoringFreqMeanEnable") ? 1f : 0f,
            DataDictionary.SafeGetValue<bool>("ScoringFMSlopeEnable") ? 1f : 0f
        };

        _macMeas.SetVectorParameter("pulseScoreMetricOnOffFlagV", scoreMetricOnOffFlagV, true);

        float[] scoreBaseErrorV =
        {
            GetSingleValue("ScoringTopLevelBaseError"),
            GetSingleValue("ScoringWidthBaseError"),
            GetSingleValue("ScoringPriBaseError"),
            GetSingleValue("ScoringFreqMeanBaseError"),
            GetSingleValue("ScoringFMSlopeBaseError")
        };

        _macMeas.SetVectorParameter("pulseScoreBaseErrorV", scoreBaseErrorV, true);

        // The scoring flag is true only when scoring is enabled and ReferenceTableHasValue returns
        // true after UpdateScoringReference has run; every other path sends false.
        bool enableScoring = DataDictionary.SafeGetValue<bool>("ScoringEnable");
        if (enableScoring)
        {
            UpdateScoringReference();

            if (ReferenceTableHasValue())
            {
                _macMeas.DemodParameterData["pulseScoreEnableScoringFlag"] = true;
            }
            else
            {
                _macMeas.DemodParameterData["pulseScoreEnableScoringFlag"] = false;
            }
        }
        else
        {
            _macMeas.DemodParameterData["pulseScoreEnableScoringFlag"] = false;
        }
    }

    private void SetupIQAcquisitionParameters()
    {
        // Video decimation is forced to manual with a factor of 1.
        _macMeas.VideoDecimationMode = BriroDor.MAC.PhysicsEnums.AutoManual.Manual;
        _macMeas.VideoDecimation = 1;

        var isWbDif = DataDictionary.SafeGet<IBooleanParameter>("IsWidebandDifSelected");
        double iqCommonInfoBw = DataDictionary.SafeGet<IFrequencyParameter>("IQCommon_InfoBw").Value;
        double maxIqCommonInfoBw = DataDictionary.SafeGet<IFrequencyParameter>("MaxInfoBandwidthWBDIF").Value;
        bool isWithWbifAutoIfType = false;

        // With the wideband DIF, the IF type is automatic and is chosen by comparing bandwidths.
        // For example, an info bandwidth of 100 MHz against a maximum of 80 MHz selects WideBand
        // and sets the flag; equal values select NarrowBand.
        if (isWbDif.Value)
        {
            _macMeas.IFTypeAuto = IFAutomationType.Auto;
            if (iqCommonInfoBw <= maxIqCommonInfoBw)
            {
                _macMeas.IFType = IFTypes.NarrowBand;
            }
            else
            {
                _macMeas.IFType = IFTypes.WideBand;
                // This flag later shifts the IF gain mapping at the end of the method.
                isWithWbifAutoIfType = true;
            }
        }
        else
        {
            _macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(DataDictionary, false);
        }

        _macMeas.IFBW = iqCommonInfoBw;
        _macMeas.ArbitrarySampleRate = DataDictionary.SafeGet<IBooleanParameter>("IsArbitrarySampleRateAvailable").Value;
        _macMeas.AcquisitionTime = DataDictionary.SafeGet<ITimeParameter>("DemodPulseAcqLen").Value;

        AssignOperationUtility.SetupCenterFrequency(_macMeas, this.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));
        _macMeas.ElecAttenuation = DataDictionary.SafeGet<IDoubleParameter>("Electrical Atten").Value;
        _macMeas.ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
        _macMeas.MechAttenuation = DataDictionary.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
        _macMeas.PreAmpMode = GetPreampMode();
        // Negating the external gain turns it into attenuation; a gain of 10 dB becomes -10 dB of
        // external attenuation.
        _macMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(this.DataDictionary, false);

        _macMeas.PreSelectorOffset = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;

        _macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(this.DataDictionary);
        _macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(this.DataDictionary);

        var peakPower = DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
        // The trigger delay is copied after TriggerUtils has applied its settings, so
        // _lastTriggerDelayUI holds the delay as it stands after that call.
        TriggerUtils.SetMacParameters(_macMeas, DataDictionary, peakPower);
        _lastTriggerDelayUI = _macMeas.TriggerDelay;

        _macMeas.LOMode = LOModeUtilities.LOModeForDemodMeas(DataDictionary, PhaseNoiseOpt.OPT_FSP);

        var triggerSource = DataDictionary.SafeGetValue<TriggerSource>("TriggerSource");
        // A trigger source cannot be both Video and FreqMask, so at most one of the two blocks
        // below writes the time-qualification durations and criterion.
        if (IsLevelTqtAvailable() && triggerSource == TriggerSource.Video)
        {
            _macMeas.TriggerTimeQualifyDuration1 = DataDictionary.SafeGet<ITimeParameter>("LevTqtTimeDuration1").Value;
            _macMeas.TriggerTimeQualifyDuration2 = DataDictionary.SafeGet<ITimeParameter>("LevTqtTimeDuration2").Value;
            _macMeas.TriggerTimeQualificationCriterion = (Agilent.Physics.TriggerTimeQualificationCriteria)DataDictionary.SafeGet<IEnumParameter>("LevTqtCriteria").Value;
        }

        if (IsFmtAvailable() && triggerSource == TriggerSource.FreqMask)
        {
            if (IsFmtTqtAvailable())
            {
                _macMeas.TriggerTimeQualifyDuration1 = DataDictionary.SafeGet<ITimeParameter>("FmtTqtTimeDuration1").Value;
                _macMeas.TriggerTimeQualifyDuration2 = DataDictionary.SafeGet<ITimeParameter>("FmtTqtTimeDuration2").Value;
                _macMeas.TriggerTimeQualificationCriterion = (Agilent.Physics.TriggerTimeQualificationCriteria)DataDictionary.SafeGet<IEnumParameter>("FmtTqtCriteria").Value;
            }

            // The frequency mask setup is assigned whenever the FreqMask source is available and
            // selected, even if its time qualification is not.
            _macMeas.FrequencyMaskTriggerSetup = DataDictionary.SafeGet<Agilent.SAPhysics.FrequencyMaskTrigger.FrequencyMaskTriggerSetup>("FmtSetup");
        }

        // Normally IFGain maps to 10 dB or 0 dB; in the wideband automatic IF case the same switch
        // maps to 0 dB or -10 dB, one step of 10 dB lower.
        bool ifGain = GetBooleanValue("IFGain");
        if (!isWithWbifAutoIfType)
        {
            _macMeas.IFGain = ifGain ? 10 : 0;
        }
        else
        {
            _macMeas.IFGain = ifGain ? 0 : -10; //db
        }
    }

    private void SetupRecordAndPlaybackParameters()
    {
        var dataSource = DataDictionary.SafeGetValue<DataSourceGeneralPurpose>("DataSource");

        _macMeas.RecordLength = DataDictionary.SafeGetValue<double>("RecordLength");
        _macMeas.WindowLength = DataDictionary.SafeGetValue<double>("WindowLength");
        _macMeas.PlaybackStart = DataDictionary.SafeGetValue<double>("PlaybackStart");
        _macMeas.PlaybackStop = DataDictionary.SafeGetValue<double>("PlaybackStop");
        _macMeas.CurrentPosition = DataDictionary.SafeGetValue<double>("CurrentPosition");
        _macMeas.FastCaptureDataFormat = DataDictionary.SafeGetValue<FastCaptureDataFormatType>("FastCaptureDataFormat");

        _macMeas.IsRecording = GetBooleanValue("IsRecording");
        // Playing is true for both memory and file playback; recording is a separate flag taken
        // straight from the settings.
        _macMeas.IsPlaying = dataSource == DataSourceGeneralPurpose.PlaybackMemory || dataSource == DataSourceGeneralPurpose.PlaybackFile;

        var fileName = DataDictionary.SafeGetValue<string>("RecordingFilename");
        // The filename is kept only for file playback with an existing file, and is otherwise
        // cleared. File.Exists returns false for null or empty paths rather than throwing.
        if (dataSource != DataSourceGeneralPurpose.PlaybackFile || !File.Exists(fileName))
        {
            fileName = string.Empty;
        }

        _macMeas.RecordingFilename = fileName;

        // IsRecording is assigned above before this point because GetGateCount and GetGateTimeout
        // read _macMeas.IsRecording.
        SetupGateState();

        _macMeas.GateStartTriggerDelay = DataDictionary.SafeGetValue<double>("GateDelay");
        _macMeas.GateEndTriggerDelay = DataDictionary.SafeGetValue<double>("GateEndDelay");
        _macMeas.IsFixedGateLength = GetBooleanValue("GateLengthState");
        _macMeas.FixedGateLength = DataDictionary.SafeGetValue<double>("GateLength");
        _macMeas.GateEventsCount = GetGateCount();
        _macMeas.GateTimeout = GetGateTimeout();

        var gateSource = DataDictionary.SafeGetValue<TriggerSource>("GateSource");

        // Video and any unlisted source both fall to the default branch, which uses Video with the
        // video trigger level. ExternalArray1 maps to Ext2 and reads index 1 of the level array;
        // ExternalArray2 maps to Ext3 and reads index 0.
        switch(gateSource)
        {
            case TriggerSource.Video:
            default:
                _macMeas.GateSource = global::BriroDor.Types.TriggerSource.Video;
                _macMeas.GateSourceLevel = DataDictionary.SafeGetValue<double>("Video Trigger Level");
                break;

            case TriggerSource.ExternalArray1:
                _macMeas.GateSource = global::BriroDor.Types.TriggerSource.Ext2;
                _macMeas.GateSourceLevel = DataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[1].Value;
                break;

            case TriggerSource.ExternalArray2:
                _macMeas.GateSource = global::BriroDor.Types.TriggerSource.Ext3;
                _macMeas.GateSourceLevel = DataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[0].Value;
                break;
        }
    }

    /// <summary>
    /// When gating is on but the trigger and gate combination is rejected, gated capture is set off
    /// and a settings-conflict warning names both sources; otherwise IsGatedCapture simply follows
    /// the GateState setting.
    /// </summary>
    private void SetupGateState()
    {
        bool gsEnabled = GetBooleanValue("GateState");
        if (gsEnabled)
        {
            TriggerSource trigSource = DataDictionary.SafeGetValue<TriggerSource>("TriggerSource");
            TimeQualifiedCriteria tqtCriteria = DataDictionary.SafeGetValue<TimeQualifiedCriteria>("LevTqtCriteria");
            TriggerSource gateSource = DataDictionary.SafeGetValue<TriggerSource>("GateSource");

            if (IsInvalidTriggerSourceWithGatedAcquisition(trigSource, gateSource, tqtCriteria))
            {
                _macMeas.IsGatedCapture = false;

                string triggerSource;
                // A time-qualified video trigger is reported as "TQT", because its enum name alone
                // would read as Video.
                if (IsTqt(trigSource, tqtCriteria))
                {
                    triggerSource = "TQT";
                }
                else
                {
                    triggerSource = trigSource.ToString();
                }

                var message = string.Format(ApplicationResourceHelper.GetMessage(CommonResources.IDS_CommonWarnGatingNotSupported_1_2), triggerSource, gateSource);
                MessageService.PostWarningMsg(ScpiStatusNumber.SettingsConflict, message);
                return;
            }

            _macMeas.IsGatedCapture = gsEnabled;
        }
        else
        {
            _macMeas.IsGatedCapture = gsEnabled;
        }
    }

    /// <summary>
    /// While recording, the count is SegmentCount, or 0 when the segment count state is off; when
    /// not recording, GateCount is used.
    /// </summary>
    private int GetGateCount()
    {
        if (_macMeas.IsRecording)
        {
            if (!GetBooleanValue("SegmentCountState"))
            {
                return 0;
            }

            return GetInt32Value("SegmentCount");
        }

        return GetInt32Value("GateCount");
    }

    /// <summary>
    /// Returns -1 unless recording is active and the segment timeout state is on.
    /// </summary>
    private double GetGateTimeout()
    {
        if (_macMeas.IsRecording && GetBooleanValue("SegmentTimeoutState"))
        {
            return DataDictionary.SafeGetValue<double>("SegmentTimeout");
        }

        return -1;
    }

    private bool IsInvalidTriggerSourceWithGatedAcquisition(TriggerSource trigSource, TriggerSource gateSource, TimeQualifiedCriteria tqtCriteria)
    {
        // These trigger sources are not supported with gated capture in MAC/Physics if they are selected as Analysis trigger sources
        if (trigSource == TriggerSource.FreqMask
            || IsTqt(trigSource, tqtCriteria)
            || (trigSource == TriggerSource.Video && gateSource == TriggerSource.Video))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A trigger counts as TQT only when the source is Video and the criteria is anything other
    /// than NotApplicable.
    /// </summary>
    private static bool IsTqt(TriggerSource trigSource, TimeQualifiedCriteria tqtCriteria)
    {
        return trigSource == TriggerSource.Video && tqtCriteria != TimeQualifiedCriteria.NotApplicable;
    }
}
