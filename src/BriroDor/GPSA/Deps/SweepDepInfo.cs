using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.PlatformDatabase;
using BriroDor.Vsa;
using BriroDor.Vsa.Assets;
using Common;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// The sweep restart dependency. The names in the list it hands to the base class are the
    /// setting changes that restart the sweep.
    /// </summary>
    public class SweepDepInfo : BaseRestartDepInfo
    {
        /// <summary>
        /// Entries are dependency names, not types. A change to any of them forces a sweep restart,
        /// and the list is evaluated in order. Several entries must stay before or after others, as
        /// the inline notes say, so keep those relative positions when inserting new names.
        /// </summary>
        static string[] _restartSups = new string[] { "AdcDitherOnDepInfo",  // not using .Name on purpose since this is in Common
                                                      "AnalogOutDepInfo",  // this has to stay before FftPeakFixesDepInfo
                                                      "AverageTypeDepInfo",
                                                      "AutoTriggerTimeDepInfo",
                                                      "AutoTriggerTimeStateDepInfo",
                                                      "AuxIfFreqDepInfo",
                                                      "BandlockDepInfo",
                                                      "CenterFreqDepInfo",
                                                      "ClearTraceHistoryDepInfo",
                                                      "CombinedIfOutDepInfo",
                                                      "DetectorRestartDepInfo",  
                                                      "AMChannelBWDepInfo",
                                                      "FMChannelBWDepInfo",
                                                      "PMChannelBWDepInfo",
                                                      "DeemphasisDepInfo",
                                                      "DemodTimeDepInfo",
                                                      "DemodTypeDepInfo",
                                                      "ElecAttenDepInfo",
                                                      "ElecAttenOnDepInfo",
                                                      "ExtFreqRefDepInfo",
                                                      "ExtGainPreampDepInfo",
                                                      "ForceSimulateDepInfo",
                                                      "FftIFGainDepInfo",
                                                      typeof(FftPeakFixesDepInfo).Name,
                                                      "FftPerSpanDepInfo",
                                                      "FftWidthDepInfo",
                                                      "GateStateDepInfo",
                                                      "GateControlDepInfo",  // keep these after GateStateDepInfo to avoid trace-clearing during restart
                                                      "GateHoldoffDepInfo",
                                                      "GatePolarityDepInfo",
                                                      "GateDelayDepInfo",
                                                      "GateLengthDepInfo",
                                                      "GateLevelDepInfo",
                                                      "GateMethodDepInfo",
                                                      "GateSourceDepInfo",
                                                      "GateViewDepInfo",
                                                      "GateViewSweepTimeDepInfo",
                                                      "GateViewStartTimeDepInfo",
                                                      "InpCouplingDepInfo",
                                                      "InputArefDepInfo",
                                                      "LoBandlockDepInfo",
                                                      "TgBandlockDepInfo",
                                                      "FeGainDepInfo",
                                                      "FeGainModeDepInfo",
                                                      "MechAttenDepInfo",
                                                      "MaxMixerLevelDepInfo",
                                                      "MicrowavePathControlDepInfo",
                                                      typeof(NewMathDepInfo).Name,
                                                      typeof(BriroDor.Measurements.NoiseCorrectionDepInfo).Name, typeof(BriroDor.Measurements.NoiseCorrectionAdaptiveDepInfo).Name, // both noise correction deps must come after FftWidth and AverageType
                                                      "ParkLOModeDepInfo",
                                                      "ParkLOFrequencyDepInfo",
                                                      "ParkYTFDepInfo",
                                                      "PhaseNoiseOptDepInfo",
                                                      "PreampModeDepInfo",
                                                      "CommonPreselectorAdjustDepInfo",
                                                      "CommonPreselectorDepInfo",
                                                      "RbwXDepInfo",
                                                      "RbwShapeDepInfo",
                                                      "RefLevelOffsetDepInfo", typeof(BriroDor.Measurements.RefLevelOffsetStateDepInfo).Name, // both rlo dependencies must come after FFT width and Video Filter and before FftPerSpanDepInfo
                                                      "RefOscDepInfo",
                                                      "SignalInputDepInfo",
                                                      "SignalInputPortDepInfo",
                                                      "SystemRFInputPortDepInfo",
                                                      "RFInputPortDepInfo",
                                                      "SimulationDataDepInfo",
                                                      "SpanDepInfo",
                                                      "SweepTimeDepInfo",
                                                      "SweepTimeAutoRuleDepInfo",
                                                      "SweepPointsDepInfo",
                                                      "SweepTypeHWDepInfo",
                                                      "SweptIFGainDepInfo",
                                                      "TraceTypeDepInfo",
                                                      "TraceMathTypeDepInfo",
                                                      typeof(XAxisRelativeToTriggerDepInfo).Name,
                                                      "TriggerRestartDepInfo", 
                                                      "TriggerOffsetDepInfo",
                                                      "TriggerOffsetStateDepInfo",
                                                      "TriggerOffsetForcedDepInfo",
                                                      "VbwDepInfo",
                                                      "TraceNormalizeDepInfo",
                                                      "MechAttenOffsetDepInfo",
                                                      "MAMarkerDepInfo",
                                                      "CorrectionRestartDepInfo",
                                                      "CorrectionOnDepInfo",
                                                      // following are for NonZeroCenter.  Put them after everything else because it can change the span and other settings
                                                      "CorrectionGroupRestartDepInfo",
                                                      "CorrectionGroupStateDepInfo",
                                                      "RFPreselectorDepInfo",
                                                      "RFPreselBandLockDepInfo",
                                                      "ExtMixBand",
                                                      "Harmonic",
                                                      "ExtMixCableIFLoss",
                                                      "LoDoubler",
                                                      "ExtMixBiasState",
                                                      "ExtMixBias",
                                                      "SigID",
                                                      "SigIDMode",
                                                      "ExternalMixerIFPath",
                                                      "ExternalMixerUserIFFreq",
                                                      "EscSourceStateDepInfo",
                                                      "EscSourceOutputDepInfo",
                                                      "EscTrackingEnabledDepInfo",
                                                      "TrackDelayDepInfo",
                                                      "ESCAbortRestartDepInfo",
                                                      "External1 Trigger Zero Span Delay Comp",
                                                      "External2 Trigger Zero Span Delay Comp",	
                                                      "RFBurst Trigger Zero Span Delay Comp",
                                                      typeof(BriroDor.Measurements.LISNTypeDepInfo).Name, typeof(BriroDor.Measurements.LISNUserPortLineDepInfo).Name, typeof(BriroDor.Measurements.LISNPEDepInfo).Name, // this needs to come before CorrectionGroupRestartDepInfo so that dependencies are calculated in the right order
                                                      typeof(BriroDor.Measurements.LISNHighPassDepInfo).Name,
                                                      "LISN Data 0", "LISN Data 1", "LISN Data 2", "LISN Data 3", "LISN Data 4", "LISN Data 5", "LISN Data 6", "LISN Data 7",
                                                      typeof(ACPEnhancedDynamicRangeDepInfo).Name,
                                                      typeof(BriroDor.Measurements.BandLimitExtensionDepInfo).Name,
                                                      "SpectrogramResultState",	// this has to come after the fft so that the new trace mean is set properly
                                                      typeof(BriroDor.Measurements.ImageProtectDepInfo).Name, typeof(BriroDor.Measurements.ImageProtectStateDepInfo).Name,
                                                      "RFInputPowerRangeDepInfo",  // this has to come after ImageProtection dependencies, because it sets the Tune Freq
                                                      "MixerLvlOffsetDepInfo",
                                                      "IfDitheringDepInfo",
                                                      "ImageProtectionDepInfo",
                                                      typeof(BriroDor.Measurements.SecondInputAttenDepInfo).Name,       // this one must come after AttenOffsetDepInfo and LISN-related stuff
                                                      "ImageShiftMixingLock",
                                                      "LegacyPeakDetector",  // keep this last - it should only occur when other dependencies occur
        };

        public SweepDepInfo(IDataDictionary dict)
            : base(dict, _restartSups)
        { }
    }

    /// <summary>
    /// Keeps "Sweep Points" within the spectrogram storage width and, while source tracking is on,
    /// within the range the tracking source accepts.
    /// </summary>
    public class SweepPointsDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Changes to the spectrogram view, tracking enable, storage width or spectrogram result
        /// re-evaluate the point count, since each of these bounds it.
        /// </summary>
        private static Type[] _sups = new System.Type[] { typeof(SpectrogramViewDepInfo), typeof(BriroDor.Measurements.EscTrackingEnabledDepInfo), typeof(MaxStorageWidthDepInfo), typeof(SpectrogramResultDepInfo) };
        IIntParameter _sourceMaxPoints;
        IIntParameter _sweepPoints;
        IIntParameter _maxStorageWidth;
        IBooleanParameter _spectrogram;
        IBooleanParameter _escTrackingEnabled;
        IStringParameter _escSourceAddress;
        /// <summary>
        /// Holds the point count from before tracking began, and is restored when tracking ends. It
        /// lives only in this instance and is not persisted.
        /// </summary>
        int _sweepPointsEsc;
        bool _sweepPointsEscStored;

        public SweepPointsDepInfo(IDataDictionary info)
            : base(info["Sweep Points"], info, _sups)
        {
            _sourceMaxPoints = (IIntParameter)info["SourceMaxPoint"];
            // The managed external object is the "Sweep Points" parameter itself, so writes to
            // _sweepPoints change the sweep point setting directly.
            _sweepPoints = (IIntParameter)_externalObj;
            _spectrogram = info.SafeGet<IBooleanParameter>("SpectrogramResultState");
            _maxStorageWidth = info.SafeGet<IIntParameter>("MaxStorageWidth");
            _escTrackingEnabled = info.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            _escSourceAddress = info.SafeGet<IStringParameter>("SourceAddress");
            // Starts false, so point changes post the advisory by default. Setting it to true
            // suppresses the message, as when points change because traces were loaded.
            _data["SuppressPointChangeMessage"] = false;
        }

        public override void FirstChange()
        {
            // Both limits run after the base change handling, so that the point-change check below
            // compares against the already clamped value.
            base.FirstChange();
            LimitSweepPoints();
            LimitPointsForSourceControl();
            // send message unless points changed just because traces were loaded.
            if (_sweepPoints.Value != _sweepPoints.PreviousValue && !(bool)_data["SuppressPointChangeMessage"])
            {
                IMessageService ims = InstrumentServiceProvider.GetService<IMessageService>();
                ims.PostAdvisoryMsg("Points changed; all traces cleared");
            }
        }

        /// <summary>
        /// Order matters here. The storage limit is applied first. Then the pre-tracking count is
        /// saved and clamped for the source. The source range is enforced last, so the final value
        /// always satisfies the tracking source when tracking is on.
        /// </summary>
        public override void Adjust()
        {
            LimitSweepPoints();
            StorePointsForSourceControl();
            LimitPointsForSourceControl();

        }
        /// <summary>
        /// in spectrogram view, limit sweep points to the storage limit
        /// </summary>
        protected void LimitSweepPoints()
        {
            // The storage cap applies only while the spectrogram result is on. Outside
            // spectrogram, counts above MaxStorageWidth are left as they are.
            if (_spectrogram.Value && _sweepPoints.Value > _maxStorageWidth.Value)
            {
                _sweepPoints.Value = _maxStorageWidth.Value;
            }
 
        }

        /// <summary>
        /// Ensures sweep points are set to a value that the source can use.
        /// </summary>
        protected void LimitPointsForSourceControl()
        {
            // only if tracking
            if (_escTrackingEnabled.Value)
            {
                // Set to true whenever points are clipped to the source range, and never cleared
                // here. Resetting it is left to whoever reads it.
                IBooleanParameter flag = _data.SafeGet<IBooleanParameter>("SourceClipMessage");

                // adjust points to source's max points typically 1001 points for HP8648
                if (_sweepPoints.Value > _sourceMaxPoints.Value)
                {
                    _sweepPoints.Value = _sourceMaxPoints.Value;
                    flag.Value = true;
                }
                // adjust points to 101 points which is the lower limit it was decided to set
                // based on limitation of the HP8648
                else if (_sweepPoints.Value < 101)
                {
                    _sweepPoints.Value = 101;
                    flag.Value = true;
                }
            }
        }

        /// <summary>
        /// store the values of the RBW bins, etc. which would otherwise be changed when we're touching
        /// the points value for the source.
        /// 
        /// Only do this when the source is selected, though.
        /// </summary>
        protected void StorePointsForSourceControl()
        {
            // Storing and clamping happen only when the change came from source selection, source
            // address, tracking enable or source output. Any other instigator leaves the point
            // count and the stored value alone.
            DependencyInfo di = _dependencyResolver.Instigator;

            // only do this automatically if we're resetting the points because of a change in the source.
            if (!(di is BriroDor.Measurements.SourceSelectedDepInfo ||
                di is BriroDor.Measurements.SourceScpiAddressDepInfo ||
                di is BriroDor.Measurements.EscTrackingEnabledDepInfo ||
                di is BriroDor.Measurements.EscSourceOutputDepInfo))
                return;

            IIntParameter externalObj = (IIntParameter)_externalObj;

            if (_escTrackingEnabled.Value)
            {
                // if we're tracking now, remember the old value
                if (!EscUtils.InternalSource())
                {
                    // Record the user's count before clamping, so that leaving tracking can
                    // restore it. For example, with 1001 points, 1001 is stored and the sweep runs
                    // at 201 while tracking.
                    _sweepPointsEsc = externalObj.Value;
                    _sweepPointsEscStored = true;

                    // and limit to what the external source can handle
                    // 
                    // 201 is chosen because the 8648 manual claims that's the upper limit of spectrum analyzers
                    // to support.
                    if (externalObj.Value > 201)
                    {
                        externalObj.Value = 201;
                    }
                    // and limit to the minimum 
                    else if (externalObj.Value < 101)
                    {
                        externalObj.Value = 101;
                    }
                }
            }

            else
            {
                // see what the source WILL BE.  if the source is getting reset, we use the previous value, because
                // we don't want to restore the points on each little change.  we only want to do it when we switch
                // tracking on or off, and for that we need to know the new value
                string source;
                // Tracking is off at this point. When the source selection or its SCPI address
                // triggered the change, the address may already hold the new value, so the
                // previous address is used. The stored count is then restored only when tracking
                // switches on or off, and not on every small source edit.
                if (di is BriroDor.Measurements.SourceSelectedDepInfo || di is BriroDor.Measurements.SourceScpiAddressDepInfo)
                    source = _escSourceAddress.PreviousValue;
                else
                    source = _escSourceAddress.Value;

                // if we are leaving tracking, restore the internal points so the picture doesn't
                // change wildly when we hit the RF button
                // 
                // don't do this for the internal source, because it technically never had tracking turned on in the first
                // place
                if (!source.Contains("ILB") && _sweepPointsEscStored)
                {
                    externalObj.Value = _sweepPointsEsc;
                    _sweepPointsEscStored = false;
                }
            }
        }
    }
}
