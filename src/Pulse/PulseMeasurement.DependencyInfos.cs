/*
 * Registers the pulse measurement's parameter couplings with the shared dependency resolver and
 * supplies fixed key lists for pure superior parameters, abort-and-restart triggers and
 * calculation parameters. It also builds and drives the `_macMeas` analysis object:
 * `ConstructRelationWithMac` creates and configures it, `PrepareResources` allocates its array
 * segments and enables it, `OnSetup` pushes settings and decides physics locking, and
 * `ReleaseResources`/`Dispose` tear it down. `PrepareResources`, `OnSetup`, the lock methods and
 * `Stop` dereference `_macMeas` or `_setupAssistant` without null checks, so
 * `ConstructRelationWithMac` must run first. Completion and progress events from `_macMeas` flow
 * back into measurement control and the "ProgressPercentage" parameter.
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics.ResourceLock;
using Agilent.Vsa.Trace.Interop.TraceItems;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Web;
using System.Windows.Forms;
using BriroDor.Measurements.VSA;
using TraceItem = Agilent.Vsa.Trace.Interop.TraceItems.TraceItem;

namespace BriroDor.Measurements.Pulse
{
    public partial class PulseMeasurement : MeasurementBase, IPulseScanCollectionProvider
    {
        /// <summary>
        /// Both entries use the same class on the same data dictionary; apart from the key, only
        /// the boolean sets them apart, true for "GateDelay" and false for "GateEndDelay". These
        /// two keys also appear in the abort-and-restart key list.
        /// </summary>
        private void AddGateDepInfo()
        {
            this._dependencyResolver.Add(new GateDelayDepInfo(this.DataDictionary, "GateDelay", true));
            this._dependencyResolver.Add(new GateDelayDepInfo(this.DataDictionary, "GateEndDelay", false));
        }

        /// <summary>
        /// Registers one upper-side and one lower-side entry for a single pair. Both receive the
        /// same two keys in the same order, so callers must pass the upper key first or the roles
        /// are swapped.
        /// </summary>
        private void AddUpperLowerCoupling(string upperParamterKey, string lowerParameterKey)
        {
            this._dependencyResolver.Add(new UpperValueDepInfo(this.DataDictionary, upperParamterKey, lowerParameterKey));
            this._dependencyResolver.Add(new LowerValueDepInfo(this.DataDictionary, upperParamterKey, lowerParameterKey));
        }

        /// <summary>
        /// Only the X range entry receives `_pulseSelector`; the Y range entry works from the data
        /// dictionary alone. The two scatter metric keys are registered as array entries, the same
        /// class later used for the long pulse table result array.
        /// </summary>
        private void AddScalingCouplings()
        {
            this._dependencyResolver.Add(new XAutoScaledRangeDepInfo(this._pulseSelector, this.DataDictionary));
            this._dependencyResolver.Add(new YAutoScaledRangeDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new PureSuperiorArrayDepInfo(this.DataDictionary, "XScatterMetric"));
            this._dependencyResolver.Add(new PureSuperiorArrayDepInfo(this.DataDictionary, "YScatterMetric"));
            // Indices 0 through 8 each get nine entries, adding 81 registrations, or 85 for the
            // method with the four above. The bound is a literal and is not tied to any count
            // elsewhere in this code.
            for (int i = 0; i < 9; i++)
            {
                this._dependencyResolver.Add(new WindowResultSelectionDepInfo(this.DataDictionary, i));
                this._dependencyResolver.Add(new XRefValueDepInfo(this.DataDictionary, i));
                this._dependencyResolver.Add(new XScalePerDivDepInfo(this.DataDictionary, i));
                this._dependencyResolver.Add(new XRefPositionDepInfo(this.DataDictionary, i));
                this._dependencyResolver.Add(new XAutoScalingDepInfo(this.DataDictionary, i));
                this._dependencyResolver.Add(new YRefValueDepInfo(this.DataDictionary, i));
                this._dependencyResolver.Add(new YScalePerDivDepInfo(this.DataDictionary, i));
                this._dependencyResolver.Add(new YRefPositionDepInfo(this.DataDictionary, i));
                this._dependencyResolver.Add(new YAutoScalingDepInfo(this.DataDictionary, i));
            }
        }

        /// <summary>
        /// Adds one entry per key, always with false as the third argument. An empty sequence adds
        /// nothing, and a key listed twice is registered twice, since no duplicate check is made
        /// here.
        /// </summary>
        private void AddPureSuperiorDepInfos(IEnumerable<string> keys)
        {
            foreach (var key in keys)
            {
                _dependencyResolver.Add(new PureSuperiorDepInfo(this.DataDictionary, key, false));
            }
        }

        /// <summary>
        /// Returns a new array on every call, so a caller that alters it cannot affect later
        /// callers. Each string must match a data dictionary key exactly, character for character.
        /// Several keys here also appear in the abort-and-restart and calculation lists, for
        /// example "DemodPulseAcqLen" and "SampleRate".
        /// </summary>
        private static IEnumerable<string> GetPureSuperiorKeys()
        {
            return new[]
            {
                "DemodPulseSelPulsesUseAll",
                "DemodPulseSelPulsesStart",
                "DemodPulseSelPulsesCount",
                "DemodPulseSelPulsesPart",
                "DemodPulseSelPulsesIncludeExtra",
                "DemodPulseRippleMeasWidth",
                "DemodPulseFreqPhaseMeasWidth",
                "DemodPulsePulseToPulseSameAsFreqPhaseAnalPart",
                "DemodPulsePulseToPulseAnalRef",
                "DemodPulsePulseToPulseAnalOffset",
                "DemodPulsePulseToPulseAnalWndLen",
                "DemodPulseTimeStartReportMode",
                "TriggerTimeOffset",
                "FirstPulseTimeOffset",
                "DemodPulseAcqLen",
                "DemodPulseAcqExtraSmp",
                "IQCommon_InfoBw",
                "SampleRate",
                "DataSource",
                "GateLengthState",
                "GateLength",
                "SegmentCount",
                "SegmentCountState",
                "SegmentTimeout",
                "SegmentTimeoutState",
                "GateCount",
                "GateSource",
                "ViewSelection",
                "FastCaptureDataFormat",
                "ScatterMax",
                "ScatterMin",
                "FullRangeAnalysisScatterMax",
                "FullRangeAnalysisScatterMin",
                "IsScatterPlotBasedOnFullRangeAnalysis",
                "DemodPulseDetectionThreshRef",
                "DemodPulseDetectionThreshold",
                "DemodPulseDetectionHysteresis",
                "DemodPulseIgnoreDropoutMaxTime",
                "DemodPulseIgnoreDroputEnable",
                "DemodPulseWidthMinLimitEnable",
                "DemodPulseWidthMaxLimitEnable",
                "DemodPulseWidthThresh",
                "DemodPulseAmplDomain",
                "DemodPulseTopBaseCalcMethod",
                "DemodPulseCompensateTopLevelDroopEnable",
                "DemodPulseDetectionMaxCount",
                "DemodPulseDetectionMaxCountEnable",
                "DemodPulseFreqReportMode",
                "IsContinuousWaveAssumed",
                "IsLinearFMAssumed",
                "DemodPulseFMFiltBWFactor",
                "DemodPulseCompPhaseForFreq",
                "DemodPulseTrendRemoveMean",
                "DemodPulseTrendRemoveSlope",
                "DemodPulseTrendRemove2Order",
                "DemodTrendDispLen"
            };
        }

        /// <summary>
        /// Mixes two kinds of entries: `typeof(...).Name` gives the simple class name without its
        /// namespace, so the first ten items name dependency info types, while the rest are literal
        /// parameter keys such as the gate, segment and playback settings. Renaming one of those
        /// classes changes the string returned here.
        /// </summary>
        private static string[] GetAbortAndRestartSuperiorKeys()
        {
            return new[]
            {
                typeof(CenterFrequencyDepInfo).Name,
                typeof(InfoBWDepInfo).Name,
                typeof(InternalPreampOnOffDepInfo).Name,
                typeof(InternalPreampBandDepInfo).Name,
                typeof(TriggerRestartDepInfo).Name,
                typeof(SignalInputDepInfo).Name,
                typeof(ExtFreqRefDepInfo).Name,
                typeof(RefOscDepInfo).Name,
                typeof(MicrowavePathControlDepInfo).Name,
                typeof(IfGainStateDepInfoWithAuxWideBandDifDepInfo).Name,
                "DemodPulseAcqLen",
                "DemodPulseAcqExtraSmp",
                "IQCommon_InfoBw",
                "SampleRate",
                "DataSource",
                "WindowLength",
                "PlaybackStart",
                "PlaybackStop",
                "CurrentPosition",
                "FastCaptureDataFormat",
                "GateState",
                "GateDelay",
                "GateEndDelay",
                "GateLengthState",
                "GateLength",
                "SegmentCount",
                "SegmentCountState",
                "SegmentTimeout",
                "SegmentTimeoutState",
                "GateCount",
                "GateSource"
            };
        }

        /// <summary>
        /// The lambda passed to `RecordLengthDepInfo` maps a requested sample rate to an IF path
        /// choice, or to null when no path is chosen.
        /// </summary>
        private void AddRecordAndPlaybackDepInfos()
        {
            this._dependencyResolver.Add(new RecordLengthDepInfo(
                DataDictionary,
                "SampleRate",
                sampleRate =>
                {
                    // With wideband DIF selected, the "MaxSampleRateWBDIF" value is compared with
                    // the requested rate. For example, with a maximum of 2e9 a rate of 1.5e9 or
                    // exactly 2e9 picks `Path08_01800MHz`, while 2.5e9 picks `Path11_16500MHz`;
                    // equality falls to the first choice.
                    if (GetBooleanValue("IsWidebandDifSelected"))
                    {
                        var ifPath = DataDictionary.SafeGetValue<double>("MaxSampleRateWBDIF") >= sampleRate
                            ? IFPathSelection.Path08_01800MHz
                            : IFPathSelection.Path11_16500MHz;
                        return ifPath;
                    }

                    // Reached whenever "IsWidebandDifSelected" reads false, so no IF path is
                    // returned in that case.
                    return null;
                }));
            this._dependencyResolver.Add(new PlaybackStartDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new PlaybackStopDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new CurrentPositionDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new WindowLengthDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new RecordingSamplePointsDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new StartPulseNumberDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new StopPulseNumberDepInfo(this.DataDictionary));
            // The long pulse table result array uses the same array entry class as the two scatter
            // metric keys.
            this._dependencyResolver.Add(
                new PureSuperiorArrayDepInfo(this.DataDictionary, "LongPulseTableResultArray"));
        }

        /// <summary>
        /// Returns a new array on each call. The list is wider than the pure superior list: it adds
        /// rise and fall thresholds, modulation assumptions, nonlinear FM, target emitter,
        /// correlation, sidelobe, scoring and auto group keys.
        /// </summary>
        internal static string[] GetCalcParameterNames()
        {
            return new[]
            {
                "DemodPulseDetectionThreshRef",
                "DemodPulseDetectionThreshold",
                "DemodPulseDetectionHysteresis",
                "DemodPulseIgnoreDropoutMaxTime",
                "DemodPulseIgnoreDroputEnable",
                "DemodPulseWidthMinTime",
                "DemodPulseWidthMinLimitEnable",
                "DemodPulseWidthMaxTime",
                "DemodPulseWidthMaxLimitEnable",
                "DemodPulseRiseLowerThresh",
                "DemodPulseRiseUpperThresh",
                "DemodPulseFallLowerThresh",
                "DemodPulseFallUpperThresh",
                "DemodPulseWidthThresh",
                "DemodPulseAmplDomain",
                "DemodPulseTopBaseCalcMethod",
                "DemodPulseCompensateTopLevelDroopEnable",
                "DemodPulseSpecFftLenMax",
                "DemodPulseSpecWnd",
                "DemodPulseRippleMeasReference",
                "DemodPulseRippleMeasWidth",
                "DemodPulseRippleMeasEdgeStart",
                "DemodPulseRippleMeasEdgeStop",
                "DemodPulseDroopEstimateReference",
                "DemodPulseDroopEstimateWidth",
                "DemodPulseDroopEstimateEdgeStart",
                "DemodPulseDroopEstimateEdgeStop",
                "DemodPulseFreqPhaseMeasReference",
                "DemodPulseFreqPhaseMeasWidth",
                "DemodPulseFreqPhaseMeasEdgeStart",
                "DemodPulseFreqPhaseMeasEdgeStop",
                "DemodPulseFreqPhaseRegionMeasWidth",
                "DemodPulseFreqPhaseChipMeasWidth",
                "DemodPulsePulseToPulseSameAsFreqPhaseAnalPart",
                "DemodPulsePulseToPulseAnalOffset",
                "DemodPulsePulseToPulseAnalRef",
                "DemodPulsePulseToPulseAnalWndLen",
                "DemodPulseDetectionMaxCount",
                "DemodPulseDetectionMaxCountEnable",
                "DemodPulseTimeStartReportMode",
                "DemodPulseFreqReportMode",
                "DemodPulseSelPulsesUseAll",
                "DemodPulseSelPulsesStart",
                "DemodPulseSelPulsesCount",
                "DemodPulseSelPulsesPart",
                "DemodPulseSelPulsesIncludeExtra",
                "IsContinuousWaveAssumed",
                "IsLinearFMAssumed",
                "IsTriangularFMAssumed",
                "IsBarkerPhaseAssumed",
                "IsBpskAssumed",
                "IsQpskAssumed",
                "IsFrankCodeAssumed",
                "IsP1CodeAssumed",
                "IsP2CodeAssumed",
                "IsP3CodeAssumed",
                "IsP4CodeAssumed",
                "DemodPulseFMFiltBWFactor",
                "DemodPulseCompPhaseForFreq",
                "DemodPulseRefFreqOffsetAuto",
                "DemodPulseRefFreqOffset",
                "DemodPulseTriangularFMSymmetrical",
                "IsNonlinearFMAnalysisEnabled",
                "NonlinearFMReference",
                "NonlinearFMPolynomialCoefOrder",
                "NonlinearFMPolynomialFitTimeUnit",
                "NonlinearFMPolynomialNormalizationTime",
                "NonlinearFMPolynomialCoefs",
                "TargetEmitterEnable",
                "TargetEmitterPriEnable",
                "TargetEmitterLowerPri",
                "TargetEmitterUpperPri",
                "TargetEmitterFrequencyEnable",
                "TargetEmitterLowerFrequency",
                "TargetEmitterUpperFrequency",
                "TargetEmitterModulationEnable",
                "TargetEmitterModulation",
                "TargetEmitterAmplitudeEnable",
                "TargetEmitterLowerAmplitude",
                "TargetEmitterUpperAmplitude",
                "TargetEmitterScoreEnable",
                "TargetEmitterLowerScore",
                "TargetEmitterUpperScore",
                "CorrelationEnable",
                "CorrelationPulseNumber",
                "CorrelationStartOffset",
                "CorrelationEndOffset",
                "CorrelationWindowType",
                "CorrelationReference",
                "SidelobeSearchRangeRatio",
                "SidelobeKeepOutMode",
                "SidelobeKeepOutTime",
                "SidelobeMinRhoLimit",
                "ScoringEnable",
                "ScoringPdwReferencePower",
                "ScoringCopyFromMeas",
                "ScoringSequenceOffsetAuto",
                "ScoringSequenceOffset",
                "ScoringTopLevelEnable",
                "ScoringTopLevelBaseError",
                "ScoringWidthEnable",
                "ScoringWidthBaseError",
                "ScoringPriEnable",
                "ScoringPriBaseError",
                "ScoringFreqMeanEnable",
                "ScoringFreqMeanBaseError",
                "ScoringFMSlopeEnable",
                "ScoringFMSlopeBaseError",
                "ScoringReferenceTableArray",
                "DemodPulseTrendRemoveMean",
                "DemodPulseTrendRemoveSlope",
                "DemodPulseTrendRemove2Order",
                "DemodTrendDispLen",
                "AmplitudeTraceUnit",
                "SpectrumDetectorType",
                "AutoGroupTopLevelEnable",
                "AutoGroupFrequencyMeanEnable",
                "AutoGroupWidthEnable",
                "AutoGroupModulationEnable",
                "AutoGroupTopLevelNormalization",
                "AutoGroupFrequencyMeanNormalization",
                "AutoGroupWidthNormalization",
                "AutoGroupModulaionDistance",
                "AutoGroupDistanceThresholdMultiplier"
            };
        }

        /// <summary>
        /// Copies the three data source settings onto `_macMeas` only when the arguments are
        /// `EventArgsDiagAcq`. `AbortAndRestart` runs in every case, so any other `EventArgs` still
        /// restarts the measurement with the source settings unchanged.
        /// </summary>
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            EventArgsDiagAcq args = e as EventArgsDiagAcq;
            if (args != null)
            {
                _macMeas.DataSourceLocationType = args.PhysicsSourceLocationType;
                _macMeas.DataSourceLocation = args.PhysicsSourceLocation;
                _macMeas.DataSourceSimulationType = args.SimulationType;
            }

            AbortAndRestart();
        }

        /// <summary>
        /// The null-conditional call tolerates a `_macMeas` that was never created. Setting it to
        /// null makes a later disposing pass skip it, although `DeleteImportedDataFile` is called
        /// again on each such pass. The base class is disposed last, after the owned objects.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _macMeas?.Dispose();
                _macMeas = null;
                _recordingSerializer.DeleteImportedDataFile();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// After the base step, allocates 12 time trace segments sized to `_macMeas.MaxAcqPoints`
        /// (set to `IoUtils.MaxIQPoints` in `ConstructRelationWithMac`), 4 spectrum segments of
        /// 16384 points, 9 trend line segments of 50000 points, and four single segments. The
        /// segment arrays must hold at least 12, 4 and 9 elements.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();

            for (int i = 0; i < 12; i++)
            {
                this.AllocSegment(_timeTraceArraySegments[i], _macMeas.MaxAcqPoints);
            }

            for (int i = 0; i < 4; i++)
            {
                this.AllocSegment(_spectrumTraceArraySegments[i], 16384);
            }

            for (int i = 0; i < 9; i++)
            {
                this.AllocSegment(_trendLineArraySegments[i], 50000);
            }

            this.AllocSegment(_temporaryArraySegment, 50000);
            this.AllocSegment(_pdfTraceArraySegment, 2001);
            this.AllocSegment(_traceCalcAccumulatedData, 50000);
            this.AllocSegment(_detectedEmitterPulseIndexArraySegment, 50000);

            _triggerParamEvents.PrepareResources();
            // `_macMeas` is enabled only after every segment is allocated and trigger events are
            // prepared; `ReleaseResources` disables it first, reversing this order.
            _macMeas.Enabled = true;

            _spectrumScans.PrepareResources();
        }

        /// <summary>
        /// `_macMeas` is disabled before spectrum scans and base resources are released, so it
        /// stops before what it uses goes away.
        /// </summary>
        public override void ReleaseResources()
        {
            _macMeas.Enabled = false;
            _spectrumScans.ReleaseResources();
            base.ReleaseResources();
        }

        /// <summary>
        /// The factory result is cast directly, so a returned object that is not a `PulseAnalysis`
        /// throws `InvalidCastException`. Observers and event handlers are attached and properties
        /// set before `Initialize(null)`. The setup assistant built afterwards is the one `OnSetup`
        /// runs. "PlatformDatabase" is read with `as`, so a value of another type becomes null.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory macFactory = MacMetaFactory.Create();
            _macMeas = (PulseAnalysis)macFactory.CreateMeasurement(
                "BriroDor.MAC.PulseAnalysis",
                appName,
                "MeasScience");

            _macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
            _macMeas.Completed += OnMacCompleted;
            _macMeas.ProgressChanged += OnMacProgressChanged;

            _macMeas.MaxAcqPoints = IoUtils.MaxIQPoints;
            _macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            _macMeas.PhysicsServerLocation = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>().HostName;
            _macMeas.PlatformDatabase = _dataDictionary.SafeGet("PlatformDatabase") as Hashtable;

            _macMeas.Initialize(null);
            _setupAssistant = new SetupAssistant(this, _macMeas);
            AmplitudeCorrectionUtilities.InitSetupAssistant(_setupAssistant, _macMeas.AmpcorHandler, MeasConfig, null);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(_macMeas.AmpcorHandler, MeasConfig);
        }

        /// <summary>
        /// After the base swap-in, refreshes the valid microwave path settings from the "Microwave
        /// Path Implemented" table held in the data dictionary.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();
            MicrowavePathStateUtility.UpdateValidSettings(this._dataDictionary, this._dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented"));
        }

        /// <summary>
        /// Completion of the analysis object is turned into a Halt control event for this
        /// measurement.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs e)
        {
            this.SignalMeasControlEv(MeasControlEv.Halt);
        }

        /// <summary>
        /// Throttles progress updates to the "ProgressPercentage" parameter using UTC time. After a
        /// write at 0.0 s, events at 0.4 s and 1.0 s are dropped, because the gap must be strictly
        /// greater than one second, and an event at 1.2 s is written. A final percentage that
        /// arrives within the second is not published by this handler.
        /// </summary>
        private void OnMacProgressChanged(object sender, EventArgs e)
        {
            var now = DateTime.UtcNow;
            if (now - this._lastProgressUpdateTime > TimeSpan.FromSeconds(1))
            {
                _dataDictionary.SafeGet<IDoubleParameter>("ProgressPercentage").Value = this._macMeas.ProgressPercentage;
                this._lastProgressUpdateTime = now;
            }
        }

        /// <summary>
        /// The four setup calls and the setup assistant run before the lock decision, which reads
        /// `IsPlaying` and `IsGatedCapture` afterwards. Locking happens only when not already
        /// locked, while the unlock branch runs on every non-playing, non-gated setup.
        /// `_macMeas.Setup` follows the locking step, and the gate check and resets come last.
        /// </summary>
        protected override void OnSetup()
        {
            this.SetupIQAcquisitionParameters();
            this.SetupDemodParameters();
            this.SetupDemodOutputData();
            this.SetupRecordAndPlaybackParameters();
            this._setupAssistant.Run();
            if (_macMeas.IsPlaying || _macMeas.IsGatedCapture)
            {
                if (!this._physicsResourceLocked)
                {
                    this.LockPhysicsResource();
                }
            }
            else
            {
                this.UnlockPhysicsResource();
            }

            _macMeas.Setup();

            CheckExtraAcquisition();
            ResetScans();
            ResetAutoScaledStatus();
        }

        /// <summary>
        /// The margin is half the hardware settling time. For example, a 1e-9 s sample interval and
        /// 200 settling samples give 1e-7 s. When gated, the negated start delay and the end delay
        /// must both be at least that margin. A start delay of -5e-8 s fails the test and posts a
        /// settings conflict warning. Non-gated captures are not checked.
        /// </summary>
        private void CheckExtraAcquisition()
        {
            var snap = _macMeas.SampleInterval * _macMeas.ActualHWSettlingLengthInSample / 2d;
            if (_macMeas.IsGatedCapture)
            {
                if ((-_macMeas.GateStartTriggerDelay >=
                     snap) &&
                    (_macMeas.GateEndTriggerDelay >=
                     snap))
                {
                    return;
                }
                MessageService.PostWarningMsg(ScpiStatusNumber.SettingsConflict,
                    ApplicationResourceHelper.GetMessage(CommonResources.WarnGateDelayZero));
            }
        }

        /// <summary>
        /// Sets the locked flag and blocks auto alignment before waiting for pending alignments and
        /// claiming locks. The "ResourceLock" Guid is read only after `ClaimPhysicsLocks`; the
        /// unboxing cast throws if that entry is not a Guid.
        /// </summary>
        public void LockPhysicsResource()
        {
            this._physicsResourceLocked = true;
            AutoAlignAllowed = false;
            InstrumentServiceProvider.GetService<IAlignmentService>().WaitForAutoAlignments(false);
            ClaimPhysicsLocks();
            _macMeas.ResourceLock = (Guid)this.DataDictionary["ResourceLock"];
        }

        /// <summary>
        /// Releases system locks only when the stored Guid is non-empty. The resource list is built
        /// from an empty list. Auto alignment is re-allowed only when the "Auto Align Type" is not
        /// None; otherwise `AutoAlignAllowed` keeps its value, which is false after a lock. The
        /// flag is cleared on every path that completes.
        /// </summary>
        public void UnlockPhysicsResource()
        {
            if (!((Guid)this.DataDictionary["ResourceLock"]).Equals(Guid.Empty))
            {
                InstrumentServiceProvider.GetService<IPhysicsResourceLockProvider>().ReleaseFromSystemResourceLocks(
                    MeasurementBase.ToListEnum(
                        FastCaptureCommon.GetRequiredPhysicsResourceList(new List<ResourcesToAcquireEnum>())),
                    false);
            }

            var aaTypeProp = this._dataDictionary.SafeGet<IEnumParameter>("Auto Align Type");
            if (((AutoAlignType)aaTypeProp.Value) != AutoAlignType.None)
            {
                if (!AutoAlignAllowed)
                {
                    AutoAlignAllowed = true;
                }
            }
            _physicsResourceLocked = false;
        }

        /// <summary>
        /// A null list from the base is replaced by an empty list, so callers always receive a
        /// list. Fast capture resources are appended only while playing or in gated capture.
        /// </summary>
        protected override List<ResourcesToAcquireEnum> GetRequiredPhysicsResourceList(
            List<ResourcesToAcquireEnum> requiredPhysicsResourceList)
        {
            requiredPhysicsResourceList = base.GetRequiredPhysicsResourceList(requiredPhysicsResourceList);
            if (requiredPhysicsResourceList == null)
            {
                requiredPhysicsResourceList = new List<ResourcesToAcquireEnum>();
            }

            if (_macMeas.IsPlaying || _macMeas.IsGatedCapture)
            {
                requiredPhysicsResourceList = FastCaptureCommon.GetRequiredPhysicsResourceList(
                    requiredPhysicsResourceList);
            }

            return requiredPhysicsResourceList;
        }

        /// <summary>
        /// After the base stop, clears the locked flag and marks both recording and long pulse
        /// table results as unavailable.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            this._physicsResourceLocked = false;
            this._dataDictionary.SafeGet<IBooleanParameter>("IsRecordingAvailable").Value = false;
            this._dataDictionary.SafeGet<IBooleanParameter>("IsLongPulseTableAvailable").Value = false;
        }

        /// <summary>
        /// Clears the output dictionary and seeds it: the pulse count as int 0, the time offset as
        /// double 0.0, the six level entries as float 0f, and the vector entries as null. A reader
        /// that unboxes these values must use the matching type. Table metric keys are added for
        /// each metric index, skipping any that map to a null or empty key.
        /// </summary>
        private void SetupDemodOutputData()
        {
            this._macMeas.DemodOutputData.Clear();
            this._macMeas.DemodOutputData["pulseAcqDetectedPulseCount"] = 0;
            this._macMeas.DemodOutputData["pulseAcqTimeOffsetSec"] = 0.0;
            var keys = new List<string>()
            {
                "pulseAcqMeanLevelDbm",
                "pulseAcqPeakLevelDbm",
                "pulseAcqDetectedThreshDbm",
                "pulseAcqTopLevelDbm",
                "pulseAcqBaseLevelDbm",
                "pulseAcqAmplitudeDb"
            };
            foreach (var keystr in keys)
            {
                this._macMeas.DemodOutputData[keystr] = 0f;
            }
            this._macMeas.DemodOutputData["pulseMetricRiseStartSampDblV"] = null;
            this._macMeas.DemodOutputData["pulseMetricRiseStopSampDblV"] = null;
            this._macMeas.DemodOutputData["pulseMetricFallStartSampDblV"] = null;
            this._macMeas.DemodOutputData["pulseMetricFallStopSampDblV"] = null;
            this._macMeas.DemodOutputData["pulseMetricOnStartSampDblV"] = null;
            this._macMeas.DemodOutputData["pulseMetricOffStartSampDblV"] = null;
            this._macMeas.DemodOutputData["pulseMetricTopStartSampDblV"] = null;
            this._macMeas.DemodOutputData["pulseMetricTopStopSampDblV"] = null;
            this._macMeas.DemodOutputData["pulseMetricAcqTimeOffsetSampDblV"] = null;
            this._macMeas.DemodOutputData["pulseMetricModulationOffsetSampV"] = null;
            this._macMeas.DemodOutputData["pulseTraceResultSegmentStartSampDblV"] = null;
            this._macMeas.DemodOutputData["pulseTraceResultSegmentStartTimeDblV"] = null;
            this._macMeas.DemodOutputData["pulseMetricDeinterleaveEmitterIdV"] = null;
            this._macMeas.DemodOutputData["pulseMetricFmCurveFittingPolynomialCoefsV"] = null;

            for (int i = 0; i < PulseMeasurement.NumberOfTableMetrics; i++)
            {
                var key = GetMetricKey((TableMetric)i);
                if (!string.IsNullOrEmpty(key))
                {
                    this._macMeas.DemodOutputData[key] = null;
                }
            }

           // Runs after the `Clear` and the seeding, so the entries it writes are not wiped by
           // this method.
           SetupOutputVectors();
 
        }
    }
}
