/*
 * Copies the measurement's current settings from the data dictionary, UI groups and service
 * settings into the sweep engine's input parameters, then asks the engine to set up. It blocks on
 * the engine's IdleWait handle and then holds _stateLock while it resets the amplitude-correction
 * group counters each call. Only when _configureSweep is set does it rebuild the full input set:
 * detectors, gating, LO, noise corrections, triggers, trace mapping, tracking generator,
 * preselector and data source. It then calls SetupAnalogDemod, CustomSweepSetup and _engine.Setup
 * in that order. After the lock it clears _forceSetup and requests one physics status update the
 * first time setup completes.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Agilent.Physics;
using LOMode = Agilent.Physics.LOMode;
using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics;
using Agilent.SAPhysics.FrequencyMaskTrigger;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;
using Agilent.SAPhysics.Interfaces1;
using Agilent.TMFrameworkInternal.DataAnalysis;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Agilent.Vsa.Trace.Interop;
using Keysight.Ccl;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Keysight.Dca.Hooks;
using Keysight.SA.Hooks;
using Keysight.SA.InstConfInterfaces;
using Keysight.SAPhysics;
using Keysight.SAPhysics.Interfaces30;
using ChirpMode = Agilent.SAPhysics.ChirpMode;
using Licenses = BriroDor.Application.Licenses;
using Microsoft.Win32;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements
{
    /// <summary>
    /// GPSAMeas measurement object.
    /// Signal Analyzer for all acquisition types.
    /// </summary>
    public partial class GPSAMeasurement : MeasurementBase, IGpsaEngineSource, IGpsaMarkerHandler
    {
        #region Methods

        /// <summary>
        /// Returns early unless _prepped is true and _skip is false, and in that case changes no
        /// engine input or flag. Otherwise it always updates counters, averaging hold count and
        /// restart state, and rebuilds all engine inputs only when _configureSweep is true.
        /// </summary>
        protected override void OnSetup()
        {
            Trace.WriteLineIf(_debug.TraceVerbose, "GpsaMeas.OnSetup()", _name);
            // Returning here also leaves _forceSetup and _initialStatusDone untouched, because
            // they are cleared only at the end of a setup that got past both checks.
            if (!_prepped)
                return;
            if (_skip.Value)
                return;

            // Set parameters in the Engine, engine will double check if all parameters are correct and issue setup in its thread.
            _engine.IdleWait.WaitOne();
            // Engine inputs and the measurement's shared flags are written while _stateLock is
            // held, so code that takes the same lock sees them either before or after this whole
            // update.
            lock (_stateLock)
            {
                // First set things that are independent of the engine settings
                // setup only variable
                var setupOnly = _dataDictionary.SafeGet<IBooleanParameter>("SetupOnly");

                #region Sweep Engine Parameters

                // Now check the engine
                SweepEngine sweep = _engine.Sweep; // Get the handle to the Sweep
                // Every setting below is written into parm and reaches the hardware only through
                // the _engine.Setup() call near the end of the configure branch.
                SweepParms parm = sweep.Inputs; // Get the parameters inside the sweep

                // More than one entry in _acgParams marks a grouped run: a Count of 3 gives true,
                // a Count of 1 or 0 gives false.
                parm.IsAmpcorGroup = (_acgParams.Count > 1);
                // The group counter starts at -1 and the break flag and chunk counter are zeroed
                // on every call, even when no reconfigure follows, so each setup begins a fresh
                // group pass.
                parm.AmpcorGroupCounter = -1;
                _isAcgBreak.Value = false;
                _acgChunkCounter = 0;

                // With averaging off the engine is given 1; with averaging on it gets the user
                // count, so AverageState true and AverageNumber 10 gives 10.
                int averageNumberForSweep = _measSM.AverageState ? _measSM.AverageNumber : 1; // DAL measurement manager cannot handle 1 average when turned off

                // A change in the effective count forces a full reconfigure even if nothing else
                // changed: turning averaging off when parm.AverageNumber was 10 gives 1, which
                // differs from 10, and sets _configureSweep.
                if (averageNumberForSweep != parm.AverageNumber)
                    // In particular case "averaging on, #avg = 1" DAL measurement manager
                    // will not configure marker math, so reconfigure sweep to pick it up
                    _configureSweep = true;

                // The hold count is written on every call, outside the configure branch, so
                // changing it alone takes effect without rebuilding the inputs.
                _engine.Sweep.AverHoldCount = _measSM.AverageCounterNoLimit;

                // When false, the engine keeps its previous inputs and _engine.Setup() is not
                // called; only the counters, restart flag, averaging and setup-only handling below
                // run.
                if (_configureSweep) // only done if something changed, e.g. Acq mode changed
                {
                    _secondSweep = false; // reset flag 

                    // The UI updates are currently not done right away.  Instead a flag is checked in OnCleanup below
                    // The UI will be updated before OnGetMonitoredParameters() is called.   The ordering is 
                    // completely dependent on the method called in StateEnum.Cleanup() to change state to idle.


                    _smdConfig.CalculateMap(_dataDictionary); //Modifies Detector Trace definitions based on dynamic-range switching

                    // CalculateMap must run first because it rewrites Detectors and NumDetectors.
                    // Detector2 and Detector3 are written only when that many detectors exist, so
                    // with one detector they keep their earlier values while SimultaneousTraces
                    // drops to 1.
                    Detector[] det = _smdConfig.Detectors;
                    parm.Detector1 = det[0];
                    if (_smdConfig.NumDetectors >= 2) parm.Detector2 = det[1];
                    if (_smdConfig.NumDetectors >= 3) parm.Detector3 = det[2];
                    parm.SimultaneousTraces = _smdConfig.NumDetectors;

                    // Acquisition type comes from the hardware sweep type, but the gate-view
                    // branch further down can force it back to Swept.
                    parm.AcquisitionTech = (AcquisitionTech)_sweepTypeUI.SweepTypeHW.Value;
                    parm.AdcDither = (OnOffHighAuto)_measSetupGroup.AdcDither.Value;
                    // Math.Max keeps the unlimited average counter at least 1, so a counter of 0
                    // or a negative one is sent as 1.
                    parm.AverageCountNoLimit = Math.Max(1, _measSM.AverageCounterNoLimit);
                    parm.AverageState = _measSM.AverageState;
                    parm.AverageNumber = averageNumberForSweep;
                    // The global band-limit extension flag comes from the data dictionary, while
                    // band lock comes from the service settings group.
                    parm.BandLimitExtension = _dataDictionary.SafeGet<IBooleanParameter>("UseGlobalExtendBandLimit").Value;
                    parm.BandLock = _serviceFunctionality.Bandlock.Value;
                    // The bypass flag is the inverse of the electrical attenuator state: state on
                    // gives bypass false, state off gives bypass true.
                    if (_dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State").Value)
                        parm.BypassElecAttenuation = false;
                    else
                        parm.BypassElecAttenuation = true;
                    parm.CenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                    // The point count comes from the sweep time and points group and is sent as
                    // the engine's data amount.
                    parm.DataAmount = _sweepTimePtsUI.SweepPoints.Value;
                    parm.ElecAttenuation = _dataDictionary.SafeGet<IDoubleParameter>("Electrical Atten").Value;
                    parm.FftPeakFixes = _dataDictionary.SafeGet<IBooleanParameter>("FftPeakFixes").Value;
                    parm.FftPerSpan = _sweepTypeUI.FftsPerSpan.Value;
                    parm.UseNewMath = _dataDictionary.SafeGet<IBooleanParameter>("NewFFTRoutine").Value;
                    parm.GateState = _dataDictionary.SafeGet<IBooleanParameter>("GateState").Value;
                    // The gate enum values are cast straight from the dictionary's enum parameters
                    // to engine enums, so both sides must use the same numeric values for each
                    // member.
                    parm.GateSource = (TriggerSource)(_dataDictionary.SafeGet<IEnumParameter>("GateSource").Value);
                    parm.GatePolarity = (Slope)(_dataDictionary.SafeGet<IEnumParameter>("GatePolarity").Value);
                    parm.GateMethod = (GateMethod)(_dataDictionary.SafeGet<IEnumParameter>("GateMethod").Value);
                    parm.GateLength = _dataDictionary.SafeGet<ITimeParameter>("GateLength").Value;
                    parm.GateDelay = _dataDictionary.SafeGet<ITimeParameter>("GateDelay").Value;
                    parm.GateControl =
                        (GateControl)(_dataDictionary.SafeGet<IEnumParameter>("GateControl").Value);
                    parm.GateLevel = _dataDictionary.SafeGet<IDoubleParameter>("GateLevel").Value;
                    parm.GateHoldoffAuto = _dataDictionary.SafeGet<IBooleanParameter>("GateHoldoffAuto").Value;
                    parm.GateHoldoff = _dataDictionary.SafeGet<ITimeParameter>("GateHoldoff").Value;
                    parm.VideoGateMethod =
                        (VideoGateMethod)(_dataDictionary.SafeGet<IEnumParameter>("VideoGateMethod").Value);
                    // These gate settings are sent even when GateState is false; the gate-view
                    // branch later clears GateState and reuses the gate source, level and polarity
                    // as trigger settings.
                    parm.GateLengthFftForced = _dataDictionary.SafeGet<IBooleanParameter>("GateLengthFftForced").Value;

                    // Set the Image Protection Mode
                    SWPreselectionEnum userImageProtect =
                        (SWPreselectionEnum)(_dataDictionary.SafeGet<IEnumParameter>("ImageProtect").Value);
                    bool imageProtectOn = _dataDictionary.SafeGet<IBooleanParameter>("ImageProtectState").Value;

                    // ToPhysics folds the user's image-protect choice and its on/off state into
                    // one engine mode; the trace mapping, hinting and UI-to-engine mapping further
                    // down all branch on this result.
                    parm.ImageProtect = userImageProtect.ToPhysics(imageProtectOn);

                    // Swept and parallel-swept acquisitions use only the swept IF gain, mapped
                    // High to true and anything else to false, and leave IfGainAuto as it was.
                    if (_sweepTypeUI.SweepTypeHW.Value == AcquisitionTech.Swept ||
                        _sweepTypeUI.SweepTypeHW.Value == AcquisitionTech.ParallelSwept)
                    {
                        if (_measSetupGroup.SweptIFGain.Value == LowHigh.High)
                            parm.IfHighGain = true;
                        else
                            parm.IfHighGain = false;
                    }
                    else // FFT
                    {
                        // Every other acquisition type uses the FFT gain setting: Auto sets
                        // IfGainAuto and leaves IfHighGain unchanged, while a fixed choice clears
                        // auto and sets high gain only for High.
                        FftIfGainUI gain = _measSetupGroup.FftIFGain.Value;
                        if (gain == FftIfGainUI.Auto)
                        {
                            parm.IfGainAuto = true;
                        }
                        else
                        {
                            parm.IfGainAuto = false;
                            parm.IfHighGain = _measSetupGroup.FftIFGain.Value == FftIfGainUI.High ? true : false;
                        }
                    }

                    parm.ImageShiftMixingLock =
                        (ImageShiftMixingLockEnum)(_dataDictionary.SafeGet<IEnumParameter>("ImageShiftMixingLock")
                            .Value);

                    // Image shift mixing is always sent as off; only the lock value is passed on,
                    // and that lock also gates SignalIdActive below.
                    parm.ImageShiftMixing = false;

                    parm.LoBandLock = _serviceFunctionality.LoBandlock.Value;

                    // The platform's LO mapping chooses an LO mode from the phase-noise option,
                    // acquisition type and span, and a null result keeps the previous parm.LoMode.
                    // DetermineLoMode is set true here and cleared only in the gate-view branch.
                    var loMapping = (ILoMapping)_platform["LOMapping"];
                    parm.LoMode = loMapping.Mapping(_measSetupGroup.PhaseNoiseOpt.Value, parm.AcquisitionTech,
                        _spanUI.Span.Value) ?? parm.LoMode;
                    parm.DetermineLoMode = true;
                    // Front-end gain and its mode come from the amplitude group, the mode being
                    // cast straight to the engine's ManualAutoOff enum.
                    parm.FeGain = _amplitudeFunctionality.FeGain.Value;
                    parm.FeGainMode = (ManualAutoOff)_amplitudeFunctionality.FeGainMode.Value;
                    parm.MaxMixerLevel = _dataDictionary.SafeGet<IDoubleParameter>("Max Mixer Level").Value;
                    // The attenuation sent is the setting plus its offset, so 10 dB with a 2 dB
                    // offset gives 12 dB.
                    parm.MechAttenuation = _amplitudeFunctionality.MechAttenuation.Value +
                                           _amplitudeFunctionality.MechAttenOffset.Value;
                    // Second input attenuation is written only when the platform reports that
                    // feature; otherwise parm keeps its earlier value.
                    if (_platform.SafeGet<bool>("SecondInputAtten"))
                        parm.SecondInputAttenuation =
                            _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("SecondInputAtten").Value;

                    // The as-casts give null if an entry is missing or of another type, and null
                    // counts as off. Forced simulation also turns noise corrections off.
                    var enableNoiseCorrections =
                        _dataDictionary["NoiseCorrections"] as IOnOffParameter;
                    var noiseCorrAdaptEnabled =
                        _dataDictionary["NoiseCorrectionsAdaptive"] as IOnOffParameter;

                    bool enableNoiseCorrectionsValue = (enableNoiseCorrections != null &&
                                                        enableNoiseCorrections.Value == OnOffValue.On &&
                                                        !_diagFunctionality.ForceSimulation.Value);
                    // Noise corrections are enabled in one place only: with _externalNfe false the
                    // sweep applies them itself, otherwise the sweep's own corrections stay off
                    // and the user trace handler applies them, with NfeAppliedExternally following
                    // the same on/off value.
                    if (!_externalNfe)
                    {
                        _engine.Sweep.NfeAppliedExternally = false;
                        parm.NoiseCorrections = enableNoiseCorrectionsValue;
                    }
                    else
                    {
                        parm.NoiseCorrections = false;
                        _engine.UserTraceHandler.ApplyNfe = enableNoiseCorrectionsValue;
                        _engine.Sweep.NfeAppliedExternally = enableNoiseCorrectionsValue;
                    }

                    // Adaptive noise correction is on only when its parameter exists and is On;
                    // unlike the plain setting it ignores forced simulation and _externalNfe.
                    parm.NoiseCorrectionsAdaptive = (noiseCorrAdaptEnabled != null &&
                                                     noiseCorrAdaptEnabled.Value ==
                                                     OnOffValue.On);
                    parm.ParkLOMode = _serviceFunctionality.ParkLOMode.Value;
                    parm.ParkLOFrequency = _serviceFunctionality.ParkLOFrequency.Value;
                    parm.ParkPreselector = _serviceFunctionality.ParkYTF.Value;
                    parm.PreselectorOffset =
                        _dataDictionary.SafeGet<IDoubleParameter>("Preselector Adjust").Value;
                    // RBW shape and width come from the bandwidth group; the width can later be
                    // overwritten to 8 MHz in the gate-view branch, and it drives the VBW limit
                    // below.
                    parm.RbwShape = (RbwShape)(_bandGroup.RbwShape.Value);
                    parm.RefLevel =
                        _dataDictionary.SafeGet<IAmplitudeParameter>("ReferenceLevel").Value;
                    parm.ResolutionBW = _bandGroup.RbwX.Value;
                    parm.ScalePerDiv =
                        _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv").Value;
                    // Only ScaleType.Log gives true; every other Y scale type is sent as a linear
                    // scale.
                    parm.ScaleTypeLog =
                        _dataDictionary.SafeGet<ScaleTypeEnumParam>("Y Scale Type").Value == ScaleType.Log;
                    // Signal ID needs four things: the switch on, AutoTune mode, RF input selected
                    // or input port 1, and platform support. SignalIdActive additionally requires
                    // the image-shift mixing lock to be Auto.
                    bool sigIdEnabled = _sigId.Value && _sigIdMode.Value == SigIDMode.AutoTune &&
                                        (SystemInputOutputPropertiesMaster.Instance.RFSignalInput ==
                                         RFSignalInput.RF ||
                                         SystemInputOutputPropertiesMaster.Instance.RFInputPort ==
                                         RfInputPort.InPort1) &&
                                        _sigIdSupported.Value;
                    parm.SignalIdActive = ((parm.ImageShiftMixingLock == ImageShiftMixingLockEnum.Auto) &&
                                           sigIdEnabled);
                    // Hinting is enabled only when _titanHintMeasEnabled is set and the
                    // image-protect mode computed above is RF input amplifier filter switching.
                    bool hintEnable = _titanHintMeasEnabled &&
                                      parm.ImageProtect == Keysight.Physics.ImageProtectMode.RfInputAmplifierFilterSwitching;

                    parm.TitanHintingEnabled = hintEnable;
                    // Span and sweep time are the user values here; gate view later replaces them
                    // with zero span and its own sweep time.
                    parm.Span = _spanUI.Span.Value;
                    parm.SweepTime = _sweepTimePtsUI.SweepTime.Value;
                    parm.SweepTimeRule = _sweepTimePtsUI.SweepTimeAutoRule.Value;
                    parm.AllowChirpSweep = true;
                    // NUM_TRACES sizes the UI-to-engine index table. traceIdx stays all zeros
                    // unless the image-protect mode is microwave mixer range or compatibility
                    // mode.
                    int maxTraces = (int)_dataDictionary["NUM_TRACES"];
                    int[] traceIdx = new int[maxTraces];
                    // In these two modes the engine receives only the active traces, packed at the
                    // front. A UI trace counts as active when its update flag is on and the
                    // detector map reports it available.
                    if (parm.ImageProtect == Keysight.Physics.ImageProtectMode.MicrowaveMixerRange ||
                        parm.ImageProtect == Keysight.Physics.ImageProtectMode.CompatibilityMode)
                    {
                        for (int i = 0; i < maxTraces; i++)
                        {
                            traceIdx[i] = 0;
                        }
                        int activeTraceCount = 0;
                        var traceType = _dataDictionary.SafeGet<IEnumParameterArray>("Trace Type");
                        var traceUpdate = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");
                        var detector = _dataDictionary.SafeGet<IEnumParameterArray>("Detector");
                        TraceType[] activeTraceType = new TraceType[maxTraces];
                        int[] detNums = new int[maxTraces];
                        // With 6 traces of which only traces 1 and 4 (zero-based) are active,
                        // traceIdx becomes [0,0,0,0,1,0]: trace 1 maps to engine trace 0, trace 4
                        // to engine trace 1, and activeTraceCount ends at 2. Inactive traces also
                        // hold 0.
                        for (int i = 0; i < maxTraces; i++)
                        {
                            if (traceUpdate[i].Value && _smdConfig.UiTraceAvailable(i))
                            {
                                traceIdx[i] = activeTraceCount;
                                // The detector number is 1 or 2 when the trace's detector equals
                                // Detector1 or Detector2; any other detector, including one
                                // matching neither, gives 3.
                                detNums[activeTraceCount] = ((Detector)detector[i].Value) == parm.Detector1 ? 1
                                    : ((Detector)detector[i].Value) == parm.Detector2 ? 2 : 3;
                                activeTraceType[activeTraceCount] = (TraceType)traceType[i].Value;
                                activeTraceCount++;
                            }
                        }
                        // The arrays keep maxTraces slots, but only the first activeTraceCount
                        // entries are filled; ActiveTraces carries that count.
                        parm.ActiveTraceTypes = activeTraceType.Cast<object>().ToArray();
                        parm.DetectorNums = detNums;
                        parm.ActiveTraces = activeTraceCount;
                    }

                    parm.TriggerType =
                        (TriggerSource)_dataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value;
                    // The burst bandwidth and level type are read here for the trigger itself, and
                    // a separate bandwidth for period-timer sync drives the glitch mask choice.
                    parm.RfBurstTriggerBandwidth =
                        (RfBurstTriggerBandwidth)_dataDictionary
                            .SafeGet<IEnumParameter>("RFBurst Trigger Bandwidth")
                            .Value;


                    parm.RfBurstTriggerLevelType =
                        (RfBurstTriggerLevelType)_dataDictionary
                            .SafeGet<IEnumParameter>("RFBurst Trigger Level Type")
                            .Value;
                    parm.FrameTrigSyncRfBurstBandwidth =
                        (RfBurstTriggerBandwidth)_dataDictionary
                            .SafeGet<IEnumParameter>("Period Timer RfBurst Trigger Bandwidth")
                            .Value;

                    // Set trigger level based on type
                    // Check for video trigger
                    if (parm.TriggerType == TriggerSource.Video)
                        parm.TriggerLevel = TriggerUtils.GetVideoLevel(_dataDictionary);
                    else if (parm.TriggerType == TriggerSource.RfBurst)
                        parm.TriggerLevel = TriggerUtils.GetRfBurstTrigLevel(_dataDictionary);
                    else
                        parm.TriggerLevel =
                            _dataDictionary.SafeGet<IDoubleParameter>("Trigger Level").Value;


                    // Set Glitch mask to non-zero value for
                    // FTS FrameTrigSyncRfBurstBandwidth = RBW to remove frame edge glitch
                    // during external mixing.
                    if ((parm.TriggerType == TriggerSource.RfBurst &&
                         parm.FrameTrigSyncRfBurstBandwidth == RfBurstTriggerBandwidth.Rbw))
                        parm.TriggerGlitchMaskHigh = parm.TriggerGlitchMaskLow = 200e-9;
                    else
                        parm.TriggerGlitchMaskHigh = parm.TriggerGlitchMaskLow = 0;

                    // Zero-span delay compensation is on only when the selected source is RF
                    // burst, external 1 or external 2 and that same source's compensation flag is
                    // set; the flags of unselected sources are ignored.
                    if ((parm.TriggerType == TriggerSource.RfBurst &&
                         _dataDictionary
                             .SafeGet<IBooleanParameter>("RFBurst Trigger Zero Span Delay Comp")
                             .Value) ||
                        (parm.TriggerType == TriggerSource.Ext1 &&
                         _dataDictionary
                             .SafeGet<IBooleanParameter>("External1 Trigger Zero Span Delay Comp")
                             .Value) ||
                        (parm.TriggerType == TriggerSource.Ext2 &&
                         _dataDictionary
                             .SafeGet<IBooleanParameter>("External2 Trigger Zero Span Delay Comp")
                             .Value))
                        parm.ZeroSpanTrigDelayCompensation = true;
                    else
                        parm.ZeroSpanTrigDelayCompensation = false;

                    parm.TriggerSlope =
                        (Slope)_dataDictionary.SafeGet<IEnumParameter>("Trigger Slope").Value;
                    parm.TriggerDelayState =
                        _dataDictionary
                            .SafeGet<IBooleanParameter>("Trigger Delay State")
                            .Value;
                    // With the delay state off the stored delay is not sent and the engine gets 0.
                    parm.TriggerDelay = parm.TriggerDelayState
                        ? _dataDictionary.SafeGet<ITimeParameter>("Trigger Delay").Value
                        : 0;

                    // A frequency mask trigger replaces both the delay state and the delay just
                    // set with its own FMT values, again giving 0 when its state is off.
                    if (parm.TriggerType == TriggerSource.Fmt)
                    {
                        parm.FMTSetup = _dataDictionary.SafeGet<FrequencyMaskTriggerSetup>(
                            "FmtSetup");
                        parm.TriggerDelayState =
                            _dataDictionary
                                .SafeGet<IBooleanParameter>("FmtTriggerDelayState")
                                .Value;


                        parm.TriggerDelay = parm.TriggerDelayState
                            ? _dataDictionary.SafeGet<ITimeParameter>("FmtTriggerDelay")
                                .Value
                            : 0;
                    }

                    // The trigger offset is added to the delay already chosen, including an FMT
                    // delay, and only in zero span with RBW of at least 1 kHz or when the offset
                    // is forced. A 10 us delay plus a -2 us offset gives 8 us; with the delay
                    // state off it gives 0 plus the offset and forces the state on.
                    if (_dataDictionary.SafeGet<IBooleanParameter>("Trigger Offset State").Value)
                    {
                        bool offsetForced =
                            _dataDictionary.SafeGet<IBooleanParameter>("Trigger Offset Forced").Value;
                        if ((parm.Span == 0 && parm.ResolutionBW >= 1e3) || offsetForced)
                        {
                            ITimeParameter offset =
                                _dataDictionary.SafeGet<ITimeParameter>("Trigger Offset");
                            parm.TriggerDelayState = true;

                            // Note: No longer set forced state to false because it will be 
                            // needed in AMPCOR where a measurement setup is only called once.

                            // TL: This is ambiguous, it needs setting here as well, not sure its done elsewhere (apart from ritual of setups)
                            parm.TriggerDelay += offset.Value;
                        }
                    }

                    // In RelMask level mode a missing platform table, or one reporting relative
                    // burst triggering unavailable, forces automatic triggering on; in every other
                    // case the user's automatic trigger state is used.
                    var rfBurstLevelType =
                        (RfBurstTriggerLevelType)_dataDictionary
                            .SafeGet<IEnumParameter>("RFBurst Trigger Level Type")
                            .Value;
                    var platPropsTab = _dataDictionary.SafeGet("PlatformDatabase") as Hashtable;
                    if (rfBurstLevelType == RfBurstTriggerLevelType.RelMask)
                    {
                        if (platPropsTab == null ||
                            !((bool)platPropsTab["RFBurst Trigger Rel Available"]))
                            parm.AutoTrigger = true;
                        else
                            parm.AutoTrigger = _dataDictionary
                                .SafeGet<IBooleanParameter>("Automatic Trigger Time State")
                                .Value;
                    }
                    else
                        parm.AutoTrigger = _dataDictionary
                            .SafeGet<IBooleanParameter>("Automatic Trigger Time State")
                            .Value;

                    parm.AutoTriggerTime = _dataDictionary
                        .SafeGet<ITimeParameter>("Automatic Trigger Time")
                        .Value;
                    parm.TriggerHoldoffState = _dataDictionary
                        .SafeGet<IBooleanParameter>("Trigger Holdoff State")
                        .Value;
                    // Holdoff state and value are sent as they stand; the holdoff value is not
                    // zeroed when its state is off, unlike the trigger delay.
                    parm.TriggerHoldoff = _dataDictionary
                        .SafeGet<ITimeParameter>("Trigger Holdoff")
                        .Value;
                    // Nitro Engine specific parameters
                    parm.TriggerTimerPeriod = _dataDictionary
                        .SafeGet<ITimeParameter>("Periodic Timer Period")
                        .Value;

                    // The offset sent is the sum of the saved and the current MUI offsets, so 1 ms
                    // saved plus 0.5 ms gives 1.5 ms.
                    double offsetSaveValue =
                        _dataDictionary
                            .SafeGet<ITimeParameter>(
                                "Periodic Timer Offset MUI Save")
                            .Value;
                    double offsetMUI = _dataDictionary
                        .SafeGet<ITimeParameter>("Periodic Timer Offset MUI")
                        .Value;
                    parm.TriggerTimerOffset = offsetMUI + offsetSaveValue;
                    parm.TriggerTimerSyncSource =
                        (PeriodTrigSyncSource)(_dataDictionary
                            .SafeGet<IEnumParameter>("Periodic Timer Sync Source")
                            .Value);
                    // When the frame timer syncs to RF burst rising edges the trigger delay is
                    // cleared, overriding the normal, FMT and offset-adjusted delays computed
                    // above.
                    var frameTimerSyncRfBurstTrig = (parm.TriggerType == TriggerSource.FrameTimer &&
                                                     parm.TriggerTimerSyncSource ==
                                                     PeriodTrigSyncSource.RfBurstRisingEdge);
                    if (frameTimerSyncRfBurstTrig)
                    {
                        // Override Trigger Delay
                        parm.TriggerDelay = 0;
                    }


                    // TV trigger line, field and standard are written only when the TV trigger is
                    // available; otherwise parm keeps its earlier values.
                    IBooleanParameter tvTrigAvail = _dataDictionary.SafeGet<IBooleanParameter>("TV Trigger Available");
                    if (tvTrigAvail.Value)
                    {
                        parm.TvTriggerLine = _dataDictionary.SafeGet<IIntParameter>("TV Trigger Line").Value;
                        parm.TvTriggerField = (TVTriggerField)_dataDictionary.SafeGet<IEnumParameter>("TV Trigger Field").Value;
                        parm.TvTriggerStandard = (TVTriggerStandard)_dataDictionary.SafeGet<IEnumParameter>("TV Trigger Standard").Value;
                    }

                    // The PXI backplane line defaults to 0 and is replaced only when the
                    // dictionary contains the entry and SafeGet returns a non-null integer
                    // parameter.
                    parm.PxiBackplaneTrigInLine = 0;
                    if (_dataDictionary.Contains("Pxi Backplane Trigger Line"))
                    {
                        var line = _dataDictionary.SafeGet<IIntParameter>("Pxi Backplane Trigger Line");
                        if (line != null)
                            parm.PxiBackplaneTrigInLine = line.Value;
                    }

                    //input attenuator layer
                    // Pre-Amp when this is turned on the RF Pre-amp is selected, and "ExtAmpGain" is applied to the Traces
                    PreampMode preampMode = _dataDictionary.SafeGet<PreampModeEnumParam>("Internal Preamp Mode").Value;
                    // Any internal preamp mode other than Off or On is sent as Auto.
                    if (preampMode == PreampMode.Off)
                        parm.PreampMode = PreAmpMode.Off;
                    else if (preampMode == PreampMode.On)
                        parm.PreampMode = PreAmpMode.On;
                    else
                        parm.PreampMode = PreAmpMode.Auto;

                    // The preselector, low-band switch and mechanical attenuator bypass flags are
                    // each derived by MicrowavePathStateUtility from the same data dictionary.
                    parm.UsePreselector = MicrowavePathStateUtility.SetupUsePreselector(_dataDictionary);
                    parm.BypassLowbandSwitch = MicrowavePathStateUtility.SetupLowBandSwitchBypass(_dataDictionary);
                    parm.BypassMechAttenuation = MicrowavePathStateUtility.SetupMechAttenBypass(_dataDictionary);

                    // Through the UI we have ability for a user to change high-level
                    // Averaging Type.  To accomplish this we set all averaging types
                    // in the SCPI space.  We could condition this on Sweep Engine, FFT
                    // or External Mixing enabled. Post the Obelix module, the below code has moved
                    // down. Note that this is a no-op if the averaging type is being controlled under
                    // certain conditions in MeasChoiceHandler.cs, see the definition
                    // of _averageTypeHandler
                    AverageType averType =
                        (AverageType)_averageGroup.AverType.Value;
                    parm.VbwAvgType1 = averType;
                    parm.VbwAvgType2 = averType;
                    parm.VbwAvgType3 = averType;
                    // Video Bnadwidth
                    double vbwRestricted = _bandGroup.Vbw.Value;

                    // Above 8 MHz RBW all three video bandwidths are fixed at 50 MHz whatever the
                    // user VBW; at or below it the user value is used. An RBW of 10 MHz gives 50
                    // MHz; an RBW of exactly 8 MHz keeps the user value.
                    if (parm.ResolutionBW > 8e6)  // Restrict the VBW when using wide BW
                    {
                        vbwRestricted = 50e6;
                    }

                    parm.VideoBW1 = vbwRestricted;
                    parm.VideoBW2 = vbwRestricted;
                    parm.VideoBW3 = vbwRestricted;

                    parm.IFMixACPFilter = _dataDictionary.SafeGet<IBooleanParameter>("ACPFilterState").Value;
                    // Forced simulation takes precedence over the diagnostic source location. An
                    // InvalidCastException while reading the simulation data falls back to
                    // SimulationType.None instead of ending setup.
                    if (_diagFunctionality.ForceSimulation.Value)
                    {
                        parm.DataSourceType = DataSourceType.Simulate;
                        try
                        {
                            parm.SimulationType = (SimulationType)_diagFunctionality.SimulationData.Value;
                        }
                        catch (InvalidCastException)
                        {
                            parm.SimulationType = SimulationType.None;
                        }
                    }
                    else
                    { // Set the physics back end mode, keeps nitro calling simulated data even if
                        // the measurement sets it.
                        switch (_diagAcqUI.PhysicsSourceLocationType)
                        {
                            // Location types other than the three cases below leave DataSourceType
                            // unchanged.
                            case LocationType.Simulated:
                                parm.DataSourceType = DataSourceType.Simulate;
                                break;
                            case LocationType.SinglePort:
                                parm.DataSourceType = DataSourceType.PhysicsAvenger;
                                break;
                            case LocationType.File:
                                parm.DataSourceType = DataSourceType.File;
                                // The file path is the base directory, a backslash and the file
                                // name, so directory D and file F give D\F.
                                parm.DataSourceParam = _diagAcqUI.BaseDirectory.Value + "\\" +
                                                       _diagAcqUI.FileSourceName.Value;
                                break;
                        }
                    }

                    parm.TotalAtten = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten").Value;
                    parm.FftWidth = _sweepTypeUI.FftWidth.Value;
                    parm.SweptIfGain = _measSetupGroup.SweptIFGain.Value;
                    parm.FftIfGain = _measSetupGroup.FftIFGain.Value;
                    parm.PhaseNoiseOpt = (PhaseNoiseOpt)(_measSetupGroup.PhaseNoiseOpt.Value);
                    parm.PreampState = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Value;
                    parm.PreampBand = _dataDictionary.SafeGet<PreampBandEnumParam>("Internal Preamp Band").Value;
                    parm.RflOffset = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI").Value;
                    parm.ExtAmpGain = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb").Value;
                    // Gate view turns the measurement into a zero-span swept view of the gate
                    // signal: gating is switched off, the gate source, level and polarity become
                    // the trigger, and the view start time becomes the trigger delay. It runs
                    // after the trigger settings above and replaces them; a start time of 0 gives
                    // delay 0 with the state off, while 5 us turns the state on.
                    if ((_dataDictionary.SafeGet<IBooleanParameter>("GateView")).Value)
                    {
                        parm.AcquisitionTech = AcquisitionTech.Swept;
                        parm.GateState = false;
                        parm.TriggerType = parm.GateSource;
                        parm.TriggerLevel = parm.GateLevel;
                        double startTime = _dataDictionary.SafeGet<ITimeParameter>("GateViewStartTime").Value;
                        parm.TriggerDelay = startTime;
                        parm.TriggerDelayState = (startTime > 0);
                        parm.TriggerSlope = parm.GatePolarity;
                        parm.TraceTimeUsesTriggerDelay = true;
                        parm.Span = 0;
                        parm.SweepTime =
                            _dataDictionary.SafeGet<ITimeParameter>("GateViewSweepTime").Value;

                        // With the low-bandwidth swept gate method and no stepped-bucket support,
                        // RBW is set to exactly 8 MHz, even when it was lower.
                        if (parm.GateMethod == GateMethod.LowBwSwp)
                        {
                            // If bucketing is not supported limit to analysis BW up to 8MHz
                            if (!IoUtils.IsMeasSupportSteppedBuckets)
                                parm.ResolutionBW = 8e6;
                        }

                        // The LO mode is chosen again from InternalSpan rather than the zero span
                        // just set, and DetermineLoMode is cleared, unlike the normal path.
                        parm.VideoBW1 = parm.VideoBW2 = parm.VideoBW3 = 50e6;
                        // When GateViewSpan 50kHz changed to 100kHz, LoMode was changed and caused the GatView non-functional.
                        double span = _dataDictionary.SafeGet<IFrequencyParameter>("InternalSpan").Value;
                        parm.LoMode = loMapping.Mapping(_measSetupGroup.PhaseNoiseOpt.Value, parm.AcquisitionTech, span) ??
                            parm.LoMode;
                        parm.DetermineLoMode = false;
                    }
                    else
                    {
                        // Outside gate view, trace time follows the user's choice of an X axis
                        // relative to the trigger.
                        parm.TraceTimeUsesTriggerDelay = _dataDictionary.SafeGet<IBooleanParameter>("XAxisRelativeToTriggerUi").Value;
                    }

                    parm.InternalTGBankLock = _serviceFunctionality.TgBandlock.Value;
                    parm.InternalTGTemperatureGainSwitch = _dataDictionary.SafeGet<IBooleanParameter>("TGTemperatureGainAndTilt").Value;
                    // The interface type decides which generator flag gets the source-tracking
                    // setting: a licensed swept interface drives SweptTGState, any other non-None
                    // type drives TGState, and None clears both, so at most one of the two is
                    // true.
                    var type = EscUtils.GetInterfaceType();
                    if (type != VisaInterfaceType.None)
                    {
                        if (type == VisaInterfaceType.Swept && EscUtils.SweptTgLicensed)
                        {
                            parm.SweptTGState = _dataDictionary.SafeGet<IBooleanParameter>("SourceTrackingEnabled").Value;
                            parm.TGState = false;
                        }
                        else
                        {
                            parm.SweptTGState = false;
                            parm.TGState = _dataDictionary.SafeGet<IBooleanParameter>("SourceTrackingEnabled").Value;
                        }
                    }
                    else
                    {
                        parm.SweptTGState = false;
                        parm.TGState = false;
                    }

                    // Source selection, output state, frequencies and amplitudes are written only
                    // while one of the generators is active.
                    if (parm.TGState || parm.SweptTGState)
                    {
                        parm.TGSelectedSource = (CompatibleSource)_dataDictionary["CompatibleSource"];
                        parm.TGRfOutputState = _dataDictionary.SafeGet<IBooleanParameter>("SourceOutputOn").Value;
                        bool normalMode = _dataDictionary.SafeGet<IBooleanParameter>("TGNormalModeState").Value;
                        // Outside normal mode the non-swept generator runs from the hardware
                        // minimum input frequency to the conversion frequency at one conversion
                        // amplitude; otherwise, and always for the swept generator, the user start
                        // and stop values are used.
                        if (!normalMode && parm.TGState)
                        {
                            parm.TGFrequencyStart = SaHardware.HwLimitMinInputFrequency;
                            parm.TGFrequencyStop =
                                _sourceMathFunctionality.ConversionFrequency.Value;
                            parm.TGAmplitudeStart = parm.TGAmplitudeStop =
                                _sourceMathFunctionality.ConversionAmplitude.Value;
                        }
                        else
                        {
                            IFrequencyParameter start =
                                _dataDictionary.SafeGet<IFrequencyParameter>("SourceStartFrequency");
                            IFrequencyParameter stop =
                                _dataDictionary.SafeGet<IFrequencyParameter>("SourceStopFrequency");
                            parm.TGFrequencyStart = start.Value;
                            parm.TGFrequencyStop = stop.Value;

                            IAmplitudeParameter startPwr =
                                _dataDictionary.SafeGet<IAmplitudeParameter>("SourceStartAmplitude");
                            IAmplitudeParameter stopPwr =
                                _dataDictionary.SafeGet<IAmplitudeParameter>("SourceStopAmplitude");
                            parm.TGAmplitudeStart = startPwr.Value;
                            parm.TGAmplitudeStop = stopPwr.Value;
                        }

                        if (parm.TGState)
                        {
                            // The source trigger type is converted to the engine's trigger source
                            // only for the non-swept generator.
                            ExternalSourceTrigger srcTrig =
                                (ExternalSourceTrigger)(_dataDictionary
                                    .SafeGet<IEnumParameter>("SourceTriggerType")
                                    .Value);
                            parm.TGTriggerSource = srcTrig.ToPhysics();

                            // If we are a TG for TS connected to NO external mixer.   
                            if ((loMapping is SingleLoopTriStateLoMapping) && (parm.LoMode == LOMode.Fundamental))
                            {
                                // This runs after both the normal and the gate-view LO mapping, so
                                // it overrides their Fundamental choice whenever the tri-state
                                // mapping is in use.
                                parm.LoMode = LOMode.TriState; // over-ride the LoMode
                            }
                        }

                        if (parm.SweptTGState)
                        {
                            // Manual track delay is read only when the swept generator is on.
                            parm.ManualTrackDelayTime = _dataDictionary
                                .SafeGet<ITimeParameter>("TrackDelay")
                                .Value;
                        }
                    }

                    parm.RFPresel_BandLock =
                        (RFPreselBandLock)(_dataDictionary.SafeGet<IEnumParameter>("RF Presel Band Lock")
                            .Value);
                    // The RF preselector calibrator choice is converted with ToPhysics, while band
                    // lock, DDS frequency and tuning frequency are passed through as read.
                    RfPreselCalibratorType rfPreselCalibSrc =
                        (RfPreselCalibratorType)(_dataDictionary
                            .SafeGet<IEnumParameter>("Rf Presel Calibrator")
                            .Value);
                    parm.RFPresel_CalPath = rfPreselCalibSrc.ToPhysics();
                    IFrequencyParameter rfPreselDDSFreq =
                        _dataDictionary.SafeGet<IFrequencyParameter>("RF Presel DDS Frequency");
                    parm.RFPresel_DDSFrequency = rfPreselDDSFreq.Value;
                    IFrequencyParameter rfPreselFilterTuningFreq =
                        _dataDictionary.SafeGet<IFrequencyParameter>("RF Presel TunedFrequency");
                    parm.RFPresel_FilterTuningFrequency = rfPreselFilterTuningFreq.Value;
                    parm.DRIState =
                        _dataDictionary.SafeGet<IBooleanParameter>("DRIState").Value;

                    // A new RFInputPowerRange is set up from DataDictionary on each reconfigure,
                    // but only when power ranging is available; otherwise parm keeps its previous
                    // range.
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        IRFInputPowerRange rpr = new RFInputPowerRange();
                        rpr.Setup(DataDictionary);
                        parm.RFInputPowerRange = rpr;
                    }

                    // Some acquisition modes support Image protection, this is a separate
                    // toggle and should not be controlled by the ImageProtect mode.
                    if (IoUtils.IsImageProtectionAvailable)
                    {
                        parm.ImageProtection =
                            _dataDictionary.SafeGet<IBooleanParameter>("Image Protection")
                                .Value;
                    }

                    // Enable IF Dithering when the HW supports it
                    if (IoUtils.IsIfDitheringAvailable)
                    {
                        // Image protection and IF dithering are written only when the hardware
                        // offers them, so parm keeps earlier values otherwise.
                        parm.IfDithering = _dataDictionary.SafeGet<IBooleanParameter>("IF Dithering").Value;
                    }

                    // Outside the two packed-trace image-protect modes the detector map's own
                    // mapping is used, and in those modes the traceIdx table built above; this
                    // test must name the same modes as the earlier one or the mapping and
                    // ActiveTraces would not match.
                    if (parm.ImageProtect != Keysight.Physics.ImageProtectMode.MicrowaveMixerRange &&
                        parm.ImageProtect != Keysight.Physics.ImageProtectMode.CompatibilityMode)
                    {
                        _engine.UserTraceHandler.UiToEngineMapping = _smdConfig.UserToEngineMap;
                    }
                    else
                    {
                        _engine.UserTraceHandler.UiToEngineMapping = traceIdx;
                    }
                    #endregion

                    // setup only handling
                    parm.SetupOnly = setupOnly.Value;

                    // Analog demod setup and then custom sweep setup run after every input above
                    // is written and before _engine.Setup(), so their changes are the last ones
                    // the engine sees.
                    SetupAnalogDemod();

                    // Override measurement parameters if custom sweep is enabled
                    CustomSweepSetup();

                    // _configureSweep is cleared only after Setup() returns, so an exception here
                    // leaves it set and the next call reconfigures again.
                    _engine.Setup();

                    _configureSweep = false;
                } //if _configureSweep

                // RestartPending is cleared on every call, whether or not a reconfigure ran.
                _engine.RestartPending = false;

                // Grouped runs turn off automatic average incrementing, and single runs turn it
                // back on; a grouped run that finds continuous mode off turns it on and records
                // that in _contModeChanged.
                AverageAutoIncrement.Value = !parm.IsAmpcorGroup;
                if (parm.IsAmpcorGroup && !ContinuousMode.Value)
                {
                    // Downstream layer needs ability to detect CM being forced on.
                    // Thus turn it on and signal this state.
                    _contModeChanged = true;
                    ContinuousMode.Value = true;
                }

                // Only after the call _theEngine.Setup() will be parameter be in the state that they won't be overwritten again.
                if (setupOnly.Value)
                {
                    setupOnly.Value = false; // We will reset this back to the default value, to make sure the next 'normal' setup isn't skipped
                    _configureSweep = true;  // Also that variable is set to true, so that the 'situation' is very similar as after a configure sweep step.
                }

            } // lock (state)

            // _forceSetup is cleared after the lock is released, and only when setup got past the
            // _prepped and _skip checks.
            _forceSetup = false;

            // The first completed setup forces one physics status update; once _initialStatusDone
            // is set, later calls skip it.
            if (_initialStatusDone == false)
            {
                _initialStatusDone = true;
                _statusBits.ForcePhysicsStatusUpdate();
            }
        } //OnSetup

        #endregion

    }

}
