/*
 * This file is dependency information for Detector.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using System.Collections.Generic;
using System.Diagnostics;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Chooses one detector per trace, fills in auto traces from trace, marker, sweep, EMC and
    /// bandwidth settings, fits the set into the platform's detector count and point budgets, and
    /// requests a restart when the used set grows.
    /// </summary>
    public class DetectorDepInfo: ParameterArrayDepInfo
    {
        /// <summary>
        /// Superiors are named by string, and the list mixes parameter names with dependency-info
        /// class names.
        /// </summary>
        protected static string[] _sups = new string[]
        { 
            "SigID", "SigIDMode", "PresetEventDepInfo", "DetectorAutoDepInfo",
            "TraceTypeDepInfo", "TraceUpdateDepInfo", "TraceMathTypeDepInfo",
            "AverageTypeDepInfo","MarkerFuncDepInfo","MarkerModeDepInfo", 
            "MarkerTraceDepInfo", "DemodTypeDepInfo", "SweepTypeUIDepInfo",  
            "SweepTypeModeDepInfo", "AnalogOutDepInfo", "EscTrackingEnabledDepInfo",
            "EmcStandardDepInfo", "SignalInputDepInfo", "ScaleTypeDepInfo",
            "WideBandwidthDepInfo", "LegacyPeakDetector"
        };

        protected IEnumParameterArray _det;
        protected IEnumParameter _legacyDetector;
        protected IBooleanParameterArray _auto;
        protected IEnumParameterArray _traceTypes;
        protected IIntParameterArray _markerTraceNum;
        protected IBooleanParameterArray _traceUpdate;
        protected IBooleanParameterArray _traceDisplay;
        protected IBooleanParameterArray _markerState;
        protected IEnumParameterArray _traceMath;
        protected IEnumParameter _averType;
        protected IBooleanParameter _averTypeAuto;
        protected IEnumParameterArray _markerFunction;
        protected IBooleanParameter _restart;
        protected IEnumParameter _tuneListen;
        protected IEnumParameter _sweepType;
        protected IBooleanParameter _sweepTypeAuto;        
        protected IEnumParameter _emcStandard;
        protected IBooleanParameter _mamActive;
        protected IEnumParameter _analogOut;
        protected IBooleanParameter _escTrackingEnabled;
        protected IBooleanParameter _sigId;
        protected IEnumParameter _sigIdMode;
        protected IEnumParameter _signalInput;
        protected IEnumParameter _xAxisScale;
        protected IBooleanParameter _wideBandwidth;
        protected IBooleanParameter _legacyPeakDetector;
        /// <summary>
        /// Both arrays are indexed by the Detector value and are true where some updating trace
        /// uses that detector; ApplyDetChangeSet swaps them so the previous pass's set is kept
        /// without allocating.
        /// </summary>
        protected bool[] _usedSet;
        protected bool[] _lastUsedSet;
        protected bool _emcAvail;

        private static string s_sigIdErrorMessage;

        /// <summary>
        /// Per-detector point costs and VBW sharing from the platform database; every detector that
        /// can become a candidate needs an entry in each, since ConstrainDetectors indexes them
        /// directly.
        /// </summary>
        Dictionary<Detector, int> _pointsPerDet;
        Dictionary<Detector, int> _vbwPointsPerDet;
        Dictionary<Detector, bool> _sharableVbw;

        protected int _totalPoints;
        protected int _totalVbwPoints;

        /// <summary>
        /// Distinct detectors that may run at once; ConstrainDetectors lowers it to one for demod
        /// or analog out.
        /// </summary>
        protected int _maxNumDetectors;
        protected int _numOfDetTypes;
        /// <summary>
        /// Set while this class writes detector values itself, so the change callbacks raised by
        /// those writes return early instead of re-entering.
        /// </summary>
        protected bool _constraining;
        /// <summary>
        /// Working copy with one proposed detector per trace: StartDetChangeSet fills it, the auto
        /// rules, PeakPitAdjust and ConstrainDetectors edit it, and ApplyDetChangeSet writes it
        /// back.
        /// </summary>
        protected Detector[] _candidates;

        public DetectorDepInfo(IDataDictionary info)
            : base(info, "Detector", _sups, typeof(DetectorDepInfo).Name)
        {
            _det = (IEnumParameterArray)_externalObj;
            _auto = _data.SafeGet<IBooleanParameterArray>("Detector Auto");
            _traceTypes = _data.SafeGet<IEnumParameterArray>("Trace Type");
            _markerTraceNum = _data.SafeGet<IIntParameterArray>("MarkerTraceNum");
            _traceUpdate = _data.SafeGet<IBooleanParameterArray>("Trace Update");
            _traceDisplay = _data.SafeGet<IBooleanParameterArray>("Trace Display");            
            _markerState = _data.SafeGet<IBooleanParameterArray>("MarkerState");           
            _markerFunction = _data.SafeGet<IEnumParameterArray>("MarkerFunction");
            _averType = _data.SafeGet<IEnumParameter>("Average Type");
            _averTypeAuto = _data.SafeGet<IBooleanParameter>("Average Type Auto");            
            _restart = _data.SafeGet<IBooleanParameter>("DetectorRestart");
            _sweepType = _data.SafeGet<IEnumParameter>("Sweep Type");
            _sweepTypeAuto = _data.SafeGet<IBooleanParameter>("SweepTypeMode");
            _legacyDetector = _data.SafeGet<IEnumParameter>("LegacyDetector");          
            _emcStandard = _data.SafeGet<IEnumParameter>(Names.EmcStandard);
            _mamActive = _data.SafeGet<IBooleanParameter>("MAMActive");
            _analogOut = _data.SafeGet<IEnumParameter>("Analog Out");
            _escTrackingEnabled = _data.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            _sigId = _data.SafeGet<IBooleanParameter>("SigID");
            _sigIdMode = _data.SafeGet<IEnumParameter>("SigIDMode");
            _signalInput = _data.SafeGet<IEnumParameter>("RF Signal Input");
            _xAxisScale = _data.SafeGet<IEnumParameter>("X Axis Scale");
            _wideBandwidth = _data.SafeGetIfExists<IBooleanParameter>("WideBandwidth");

            // Every database key read below must be present and hold the type it is cast to.
            var db = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            _traceMath = _data.SafeGet<IEnumParameterArray>("TraceMathType");
            _tuneListen = _data.SafeGet<IEnumParameter>("DemodType");
            _tuneListen = _data.SafeGet<IEnumParameter>("DemodType");
            _legacyPeakDetector = _data.SafeGet<IBooleanParameter>("LegacyPeakDetector");
            

            _totalPoints = (int)db["TotalDetectorPoints"];
            _totalVbwPoints = (int)db["TotalVbwPoints"];
            _pointsPerDet = (Dictionary<Detector, int>)db["PointsPerDetector"];
            _vbwPointsPerDet = (Dictionary<Detector, int>)db["VbwPointsPerDetector"];
            _sharableVbw = (Dictionary<Detector, bool>)db["SharableVbw"];

            _maxNumDetectors = (int)db["MaxNumDetectors"];
            // A dictionary entry can only lower the platform limit: platform 4 with entry 2 gives
            // 2, with entry 6 it stays 4.
            if (_data.Contains("MaxNumDetectors"))
            {
                _maxNumDetectors = Math.Min(_maxNumDetectors, (int)_data["MaxNumDetectors"]);
            }

            _emcAvail = (bool)db["EMCSupportAvail"];
            // A non-null dictionary value replaces the platform's EMC flag, either way.
            object ema = _data["EMCSupportAvail"];
            
            if (ema != null)
            {
                _emcAvail = (bool)ema;
            }

            // Assume the max possible candidates.
            _numOfDetTypes = Enum.GetNames(typeof(Detector)).Length;
            // The used-set arrays have one slot per Detector name, so the (int)det indexing needs
            // every enum value below that count.
            _candidates = new Detector[_det.Size];            
            _lastUsedSet = new bool[_numOfDetTypes];
            _usedSet = new bool[_numOfDetTypes];
            s_sigIdErrorMessage =
                ApplicationResourceHelper.GetMessage(CommonResources.SignalIdCan_tWorkForThisSelectedSetting);
            ConnectDataTouchedEvent();
        }


        /// <summary>
        /// A user choice on one trace; the EMC check comes first, so an unavailable EMI choice is
        /// reverted with a message before anything else runs.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {   
            CheckEmcDetectors(indexThatChanged, true);

            if (_constraining)
            {
                return;
            }

            // The user's pick takes the trace off auto, turns its updating and display on and
            // clears trace math, so the chosen detector applies unchanged.
            _auto[indexThatChanged].Value = false;

            _traceUpdate[indexThatChanged].Value = true;
                 
            _traceDisplay[indexThatChanged].Value = true;
            _traceMath[indexThatChanged].Value = TraceMathMode.No_Math;

            ConvertLegacyDetectorIfNeeded(indexThatChanged);

            // The current values seed the candidates, PeakPitAdjust may move other auto Normal
            // traces to Average, and passing true counts every updating trace as changed, so a
            // restart is requested whenever the restart parameter is enabled.
            StartDetChangeSet();

            // Perform special adjustments.
            PeakPitAdjust();
            // Apply the change set.
            ApplyDetChangeSet(true);

            // Adjust EMC standard default state if EMI detector selected.
            if (Rules.DetectorRule.IsEmi((Detector)_det[indexThatChanged].Value) && !_mamActive.Value)
            {
                // An EMI detector outside MAM-active switches any non-Custom standard to Custom;
                // the monitor flag is set before the standard, then the shared EMC standard
                // changes run.
                IEnumParameter emcStd = _data.SafeGet<IEnumParameter>(Names.EmcStandard);
                if ((EmcStandard)emcStd.Value != EmcStandard.Custom)
                {                    
                    IBooleanParameter setEmcMonitors = _data.SafeGet<IBooleanParameter>(Names.EmcStandardMonitor);
                    setEmcMonitors.Value = true;
                    emcStd.Value = EmcStandard.Custom;
                    EmcStandardDepInfo.CommonEmcStdChanges(_data);
                }
            }
        }
                  
        /// <summary>
        /// A non-user change: EMC is checked without a message and legacy CISPR values are
        /// converted, then, unless a pass is already running, the set is constrained with this
        /// trace counted first so it keeps its detector when the budget is short.
        /// </summary>
        public override void ElementChanged(int indexThatChanged)
        {
            CheckEmcDetectors(indexThatChanged, false);
            ConvertLegacyDetectorIfNeeded(indexThatChanged);

            if (_constraining)
            {
                return;
            }

            _constraining = true;
            StartDetChangeSet();
            ConstrainDetectors(indexThatChanged);

            // Passing false since the dependency had taken care of handling the "auto" logic already.
            ApplyDetChangeSet(false);

            _constraining = false;
        }

 	    public override  void  Adjust()
        {
            base.Adjust();

            // true if called at startup or when imploding at startup
            bool startOrImploding = (Instigator == null);

            AcquisitionTech sweepType = (AcquisitionTech)_sweepType.Value;
            // EMI detectors are disabled only when the sweep type is FFT and chosen manually.
            if (sweepType == AcquisitionTech.FFT && !_sweepTypeAuto.Value)
            {
                StateHelpers.EnableEmiDetectors(_data, false, false);
            }
            else
            {
                StateHelpers.EnableEmiDetectors(_data, true, false);
            }
            // We must enable all detectors after WBW has changed
            // The next call to ConstrainDetectors() should set the proper
            // detector state
            if (_wideBandwidth != null && (WideBandwidthDepInfo.HasWideBandwidthChanged(Instigator, _data) | startOrImploding))
            {
                StateHelpers.SetWbwDetectorsState(_data, !_wideBandwidth.Value);
            }

            bool sigIdOn = _sigId.Value;
            SigIDMode sigIdMode = (SigIDMode)_sigIdMode.Value;
            // Signal ID on and its mode are applied to the detector array through the helper,
            // using the message fetched in the constructor.
            StateHelpers.TraceParmSigIDEnable(_det, sigIdOn, sigIdMode, s_sigIdErrorMessage);

            // Avoid recursion and do not allow the input change to change the current set
            _constraining = true;

            StartDetChangeSet();

            // For now, let's build a full list of what the detector would be.
            for (int i = 0; i < _det.Size; i++)
            {
                // Wide bandwidth forces Peak on every trace, even one not on auto; otherwise only
                // an auto trace that updates and has no math gets a computed candidate, and the
                // rest keep the value StartDetChangeSet copied.
                if (_wideBandwidth != null && _wideBandwidth.Value)
                {
                    _candidates[i] = Detector.Peak;
                }
                else if (_auto[i].Value && _traceUpdate[i].Value &&
                        (TraceMathMode) _traceMath[i].Value ==
                        TraceMathMode.No_Math)
                {
                    // Rules run in priority order: source tracking gives Sample, any EMC standard
                    // other than NoEMI gives Peak, and noise or power markers on the trace give
                    // Sample.
                    if (_escTrackingEnabled.Value)
                    {
                        _candidates[i] = Detector.Sample;
                    }
                    else if ((EmcStandard)_emcStandard.Value != EmcStandard.NoEMI)
                    {
                        _candidates[i] = Detector.Peak;
                    }
                    else if (StateHelpers.AnyNoiseOrPowerMarkers(_data, i))
                    {
                        // Noise and Power Marker functions require sample detector.
                        _candidates[i] = Detector.Sample;
                    }
                    else
                    {
                        // Then the trace type decides: Average gives Average when the average type
                        // is auto or Power and Sample otherwise, MaxHold gives Peak, MinHold gives
                        // Pit.
                        TraceType traceType = (TraceType)_traceTypes[i].Value;
                        if( traceType == TraceType.Average)
                        { 
                            if (_averTypeAuto.Value || (AverageType)_averType.Value == AverageType.Power)
                            {
                                _candidates[i] = Detector.Average;
                            }
                            else // Average type is log, voltage, or sample.
                            {
                                _candidates[i] = Detector.Sample;
                            }
                        }
                        else if (traceType == TraceType.MaxHold)
                        {
                            _candidates[i] = Detector.Peak;
                        }
                        else if (traceType == TraceType.MinHold)
                        {
                            _candidates[i] = Detector.Pit;
                        }
                        else if ((XAxisScale) _xAxisScale.Value == XAxisScale.Log)
                        {
                            // A log X axis gives Average; after that, the signal-input test with
                            // signal ID Active, or the legacy peak flag, gives Peak, and anything
                            // else gets the detector's default value.
                            _candidates[i] = Detector.Average;
                        }
                        else if ((RFSignalInput) _signalInput.Value == RFSignalInput.THIS_IS_NOT_AN_ACTUAL_MODE &&
                            (bool) _sigId.Value && (SigIDMode) _sigIdMode.Value == SigIDMode.Active)
                        {
                            _candidates[i] = Detector.Peak;
                        }
                        else if (_legacyPeakDetector.Value)
                        {
                            _candidates[i] = Detector.Peak;
                        }
                        else
                        {
                            // Here were are in TraceType.Clear_Write.
                            _candidates[i] = (Detector)_det[i].DefaultValue;
                        }

                    }
                }
            }
            // Passing -1 gives no trace priority, so traces claim the budget in index order.
            PeakPitAdjust();
            // Constrain - don't preempt the instigator's current selection if possible.
            ConstrainDetectors(-1);

            // Apply the change set adjusting Visited state as we do so.
            ApplyDetChangeSet(false);

            _constraining = false;
            Visited = false;
        }

        /// <summary>
        /// Replaces a legacy CISPR detector with Peak and moves its meaning into the EMC standard:
        /// CispR_Pk sets Custom, CispR_Ave sets CISPR_14_1_2005_QP; other detectors are left as
        /// they are.
        /// </summary>
        void ConvertLegacyDetectorIfNeeded(int indexThatChanged)
        {
            Detector det = (Detector)_det[indexThatChanged].Value;
            EmcStandard newEmcStandard = EmcStandard.NoEMI;
            if (det == Detector.CispR_Pk)
            {
                newEmcStandard = EmcStandard.Custom;
            }
            else if (det == Detector.CispR_Ave)
            {
                newEmcStandard = EmcStandard.CISPR_14_1_2005_QP;
            }

            if (newEmcStandard != EmcStandard.NoEMI)
            {
                IEnumParameter emcStandard = _data.SafeGet<IEnumParameter>(Names.EmcStandard);
                emcStandard.Value = newEmcStandard;
                ((IEnumParameter)_det[indexThatChanged]).Value = Detector.Peak;
            }
        }

        /// <summary>
        /// Only EMI detectors are checked, and nothing happens if EMC is available; otherwise the
        /// trace returns to its previous detector (legacy CISPR counting as Peak), or to its
        /// default when that one was EMI too. Example: Peak then EMI without EMC returns to Peak.
        /// </summary>
        void CheckEmcDetectors(int indexThatChanged, bool postErrorMsg)
        {
            Detector det = (Detector)_det[indexThatChanged].Value;
            if (!StateHelpers.IsDetectorEmi(det))
            {
                return;
            }

            if (StateHelpers.CheckEmcAvailable(_data, postErrorMsg))
            {
                return;
            }

            Detector prev = (Detector)_det[indexThatChanged].PreviousValue;
            if (prev == Detector.CispR_Pk || prev == Detector.CispR_Ave)
            {
                prev = Detector.Peak;
            }
            if (StateHelpers.IsDetectorEmi(prev))
            {
                _det[indexThatChanged].Value = _det[indexThatChanged].DefaultValue;
            }
            else
            {
                _det[indexThatChanged].Value = prev;
            }
        }
        /// <summary>
        /// Among updating traces only, if any candidate is Peak or Pit, every auto trace whose
        /// candidate is Normal becomes Average; traces that do not update are ignored on both
        /// sides.
        /// </summary>
        protected void PeakPitAdjust()
		{
            List<int> indices = new List<int>();
            bool peakOrPitUsed = false;
            for (int i = 0; i < _det.Size; i++)
			{
                if (_traceUpdate[i].Value)
                {
                    if (_candidates[i] == Detector.Peak || _candidates[i] == Detector.Pit)
                    {
                        peakOrPitUsed = true;
                    }
                    if (_candidates[i] == Detector.Normal && _auto[i].Value)
                    {
                        indices.Add(i);
                    }
                }                
            }
            if (peakOrPitUsed)
            {
                foreach (int i in indices)
                {
                    _candidates[i] = Detector.Average;
                }
            }
		}

        // Constrain detectors forces the detector set to conform to max point
        // and vbw point total constraints. We already know the candidate set so
        // we make adjustments. If an adjustment is made we post a message to the
        // user. We also flag any changes to what the instrument will have to apply
        // later
        protected void ConstrainDetectors(int indexThatChanged)
        {
            int detCount = 0; // Detector count
            int availPoints =_totalPoints;
            int availVbwPoints = _totalVbwPoints;
            bool vbwShared = false;
            Detector lastDet = Detector.Average; // Something safe.

            // See which used detectors are still allowed.
            bool[] dets = new bool[_numOfDetTypes];
            dets.Initialize();

            int maxDetectors = _maxNumDetectors;
            // Demod on, or analog out on, allows only one detector at a time.
            if ((DemodType)_tuneListen.Value != DemodType.Off
                || (AnalogOutMode)_analogOut.Value != AnalogOutMode.Off)
            {
                // With demod or analog out on, the limit is one detector; otherwise it is
                // _maxNumDetectors.
                maxDetectors = 1;
            }

            // Assume the instigator is usable, so we must count it first - 
            // regardless of its position in the detectors list (particularly 
            // in faceplate use).
            if (indexThatChanged != -1 && _traceUpdate[indexThatChanged].Value)
            {
                // The instigator always pays its full VBW cost, and a sharable one marks the VBW
                // as shared, so later sharable detectors add no VBW cost.
                Detector det = _candidates[indexThatChanged];
                availPoints -= _pointsPerDet[det];
                if (_sharableVbw[det])
                {
                    vbwShared = true;
                }
                availVbwPoints -= _vbwPointsPerDet[det];
                lastDet = det;
                dets[(int)det] = true;
                detCount++;
            }			

            for (int index = 0; index < _det.Size; index++)
            {
                if (_traceUpdate[index].Value)
                {
                    // See what the next detector will be first.
                    Detector det = _candidates[index];
                    // A detector already counted, the instigator's included, costs nothing again;
                    // a new sharable detector pays VBW only if no sharable one has paid yet.
                    if (!dets[(int)det])
                    {
                        availPoints -= _pointsPerDet[det];
                        if (_sharableVbw[det])
                        {                            
                            if (!vbwShared)
                            {
                                vbwShared = true;
                                availVbwPoints -= _vbwPointsPerDet[det];
                            }
                        }
                        else
                        {
                            availVbwPoints -= _vbwPointsPerDet[det];
                        }

                        // See if we still have points left.
                        if (availPoints < 0 || availVbwPoints < 0 || detCount >= maxDetectors)
                        {
                            // No more detectors fit, change the candidate to one that
                            // has already used.
                            _candidates[index] = lastDet;
                            // A trace that does not fit takes lastDet, the last accepted detector
                            // or Average if none was accepted yet. Example: limit 1, Peak on trace
                            // 1 and Sample on trace 2: trace 2 becomes Peak. The advisory, with
                            // the one-based trace number, is posted only when the platform allows
                            // more than one detector.
                            if (_maxNumDetectors > 1)
                            {
                                IMessageService msgService =
                                    InstrumentServiceProvider.GetService<IMessageService>();
                                if (msgService != null)
                                {
                                    string message = 
                                        string.Format(ApplicationResourceHelper.GetMessage(
                                            CommonResources.NoFreeDetectors), (index + 1));
                                    msgService.PostAdvisoryMsg(message);
                                }
                            }
                        }
                        else
                        {
                            // There is room for our choice then we track it.
                            lastDet = det;
                            dets[(int)det] = true;
                            detCount++;
                        }
                    } // det != det
                }           
            } // foreach ...
        }

        /// <summary>
        /// Seeds every candidate from the current detector value; run before any rule edits
        /// candidates.
        /// </summary>
        protected void StartDetChangeSet()
        {
            // Initialize candidate selections to point at the current value.
            for (int i = 0; i < _det.Size; i++)
            {
                _candidates[i] = (Detector)_det[i].Value;
            }
        }

        /// <summary>
        /// Writes candidates back and requests a restart when an updating trace's detector changes,
        /// or on every updating trace when firstChange is true, or when a detector joins the used
        /// set; detectors that only drop out do not.
        /// </summary>
        protected void ApplyDetChangeSet(bool firstChange)
        {
            // If this is true restart needs to be done.
            bool restart = false;

            int s = _det.Size; // This size is also the max number of possible detector choices.
            bool[] xBool;

            // Apply selections to detector selections and see if any traces/detectors
            // changed.
            for (int i = 0; i < _usedSet.Length; i++)
            {
                _usedSet[i] = false;
            }

            for (int i = 0; i < s; i++)
            {
                Detector det = _candidates[i];

                IEnumParameter par = _det[i];
                bool changed = firstChange;

                if ((Detector)par.Value != det)
                {
                    par.Value = det;
                    changed = true;
                }

                bool traceUpdate = _traceUpdate[i].Value;

                if (traceUpdate)
                {
                    _usedSet[(int)det] = true;
                    if (changed)
                    {
                        restart = true;
                    }
                }

            }

            // Compare the previous used detector set to the current - if a detector
            // was added we will assume the instigator requires it.
            for (int i = 0; i < _usedSet.Length; i++)
            {
                if (_usedSet[i] != _lastUsedSet[i])
                {
                    if (_usedSet[i])
                    {
                        // restart required.
                        restart = true;
                        break;
                    }

                    // Just drops are fine - pause if you must.
                }
            }

            // Flip-flop usedSet to lastUsedSet
            xBool = _usedSet;
            // After the swap _lastUsedSet holds this pass's set; the older array becomes _usedSet
            // and is cleared at the start of the next call.
            _usedSet = _lastUsedSet;
            _lastUsedSet = xBool;

            // Restart is only ever set true here, and only while its parameter is enabled.
            if (restart && _restart.Enabled)
            {
                _restart.Value = true;
            }
        }
	}
}
