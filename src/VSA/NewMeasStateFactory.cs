/*
 * Builds the parameter set for a VSA measurement. The constructor creates each state parameter and
 * gives it a key, a default, display settings and a save/recall kind, then calls SetupScpiCommand,
 * which binds a subset of those parameters to SENSe SCPI paths. External trigger settings are
 * built as arrays with one element per external input, and only the first element starts enabled.
 * Platform lookups through _platform decide whether the phase-noise parameter exists and whether
 * the Above holdoff choice is offered. The static SharingCollection builds a separate table that
 * pairs parameter keys with SCPI roots and subpaths for frequency, range, trigger and equalizer
 * settings.
 */
using System;
using System.Resources;
using System.Data;
using Keysight.Ccl.Api.UI;
using Keysight.MCL.VSA.Utilities;
using Keysight.SA.Data;
using BriroDor.Legacy;
using BriroDor.Types;

namespace BriroDor.Measurements.VSA
{
    [System.ComponentModel.DesignerCategory("")]   // prevent mixed designer/non-designer error in MeasStateFactory derived class
    public class NewMeasStateFactory : VsaStateFactoryBase
    {
        /// <summary>
        /// Stored by key in the measurement's DataDictionary, so it can be found by name; the
        /// constructor keeps the other parameters it builds in fields.
        /// </summary>
        VsaImmediateAction _PauseResume;

        // ImmediateCommands
        IBooleanParameter _AutoFreqPoints;
        /// <summary>
        /// The FFT window and the gate window both use the FftWindowType enum with a FlatTop
        /// default, and both are saved as data-processing configuration rather than as state.
        /// </summary>
        IEnumParameter _FftWindowType;
        IEnumParameter _AvgType;
        IBooleanParameter _AvgEnable;
        IEnumParameter _AvgMode;
        IEnumParameter _ExtFreqRefLockBw;
        IEnumParameter _GateWindowType;
        /// <summary>
        /// Created only when the platform reports the phase-noise option, and null otherwise, so
        /// any code that reads it must check for null first.
        /// </summary>
        IEnumParameter _PhNoiseOpt;
        /// <summary>
        /// Integer SCPI view of the phase-noise setting, limited to 1..3 and seeded from the
        /// measurement's phase-noise default; unlike _PhNoiseOpt it is created in every case.
        /// </summary>
        IIntParameter _PhNoiseOptScpi;
        IFrequencyParameter _StartFrequency;
        IFrequencyParameter _StopFrequency;
        IDoubleParameter _RangeInDbm;
        ITimeParameter _TriggerVidDelay;
        /// <summary>
        /// Array fields hold one element per external trigger input, and each element's key is
        /// derived from the array key through KeyArray(idx).
        /// </summary>
        ITimeParameterArray _TriggerExtDelay;
        IBooleanParameter _TriggerVidDelayEnable;
        IBooleanParameterArray _TriggerExtDelayEnable;
        ITimeParameter _TriggerProtEventDelay;
        ITimeParameter _TriggerProtChDetDelay;
        ITimeParameter _TriggerProtFrameDelay;
        IBooleanParameter _TriggerProtEventDelayEn;
        IBooleanParameter _TriggerProtChDetDelayEn;
        IBooleanParameter _TriggerProtFrameDelayEn;
        ITimeParameter _TriggerVidHoldoff;
        ITimeParameterArray _TriggerExtHoldoff;
        IBooleanParameter _TriggerVidHoldoffEnable;
        IBooleanParameterArray _TriggerExtHoldoffEnable;
        IEnumParameter _TriggerVidHoldoffType;
        IEnumParameterArray _TriggerExtHoldoffType;
        IAmplitudeParameterArray _TriggerExtLevel;
        IEnumParameter _TriggerVidSlope;
        IEnumParameterArray _TriggerExtSlope;
        IBooleanParameter _TriggerRefLine;
        IEnumParameter _FixedEqMode;
        IIntParameter _FreqPoints;
        IBooleanParameter _UpdateEnable;
  		/// <summary>
  		/// Hardware-level corrections parameter; it gets a key, a default and a value, but no
  		/// save/recall kind is assigned to it.
  		/// </summary>
  		IEnumParameter _InstrUserCorrections;

        /// <summary>
        /// The same inputImpedance object is handed to every external trigger level element, so
        /// they all refer to one impedance instance; meas supplies the DataDictionary and the
        /// digital-demod flag that SetupScpiCommand reads at the end.
        /// </summary>
        public NewMeasStateFactory(VsaMeasurementBase meas, IImpedanceParameter inputImpedance)
            : base(meas, "NewMeasStateFactory")
        {
            // GetType() returns the runtime type, so a derived factory looks up display strings in
            // its own resources; GetString returns null for a name that the resource set lacks.
            ResourceManager rm = new ResourceManager(this.GetType());
            // This is an unboxing cast, so the platform entry must hold a bool or the cast throws;
            // the holdoff lookups later use SafeGet instead.
            bool phaseNoiseOptAvail = (bool)_platform["PhaseNoiseOptAvail"];

            // ================================================================
            // ImmediateCommands
            // ================================================================
            _PauseResume = new VsaImmediateAction();
            meas.DataDictionary[NameStringNewMeas.PauseResume] = _PauseResume;

            // ________________________________________________________________
            _AutoFreqPoints = new BooleanParameter();
            _AutoFreqPoints.Key = NameStringNewMeas.AutoFreqPoints;
            // Defaults to an automatic point count; SetupScpiCommand skips the SCPI binding for
            // this flag and for _FreqPoints on digital-demod measurements.
            _AutoFreqPoints.DefaultValue = true;
            _AutoFreqPoints.SaveRecallType = RecallDataKind.State;

            // ________________________________________________________________
            _FftWindowType = new EnumParameter<FftWindowType>();
            _FftWindowType.Key = NameStringNewMeas.FftWindowType;
            _FftWindowType.DefaultValue = BriroDor.Types.FftWindowType.FlatTop;
            _FftWindowType.SaveRecallType = RecallDataKind.DataProcessingConfiguration;

            // ________________________________________________________________
            _AvgType = new EnumParameter<AvgType>();
            _AvgType.Key = NameStringNewMeas.AvgType;
            _AvgType.DefaultValue = AvgType.RMS;
            _AvgType.SaveRecallType = RecallDataKind.State;

            // ________________________________________________________________
            _AvgEnable = new BooleanParameter();
            _AvgEnable.Key = NameStringNewMeas.AvgEnable;
            _AvgEnable.DefaultValue = false;
            _AvgEnable.SaveRecallType = RecallDataKind.State;

            // ________________________________________________________________
            _AvgMode = new EnumParameter<AvgMode>();
            _AvgMode.Key = NameStringNewMeas.AvgMode;
            _AvgMode.DefaultValue = AvgMode.Exponential;
            _AvgMode.SaveRecallType = RecallDataKind.State;

            // ________________________________________________________________ 
            _ExtFreqRefLockBw = new EnumParameter<ExtRefLockBwHwParmType>();  //WM124000897129, EXTReflockBW SCPI State and recall triggering
            _ExtFreqRefLockBw.Key = NameStringNewMeas.ExtFreqRefLockBwHw;
            _ExtFreqRefLockBw.DefaultValue = ExtRefLockBwHwParmType.Narrow;
            // Value is set explicitly, so the parameter starts at Narrow; start and stop frequency
            // use the same StateIgnoredOnRecall kind.
            _ExtFreqRefLockBw.Value = _ExtFreqRefLockBw.DefaultValue;
            _ExtFreqRefLockBw.SaveRecallType = RecallDataKind.StateIgnoredOnRecall;

            // ________________________________________________________________
            _GateWindowType = new EnumParameter<FftWindowType>();
            _GateWindowType.Key = NameStringNewMeas.GateWindowType;
            _GateWindowType.DefaultValue = BriroDor.Types.FftWindowType.FlatTop;
            _GateWindowType.SaveRecallType = RecallDataKind.DataProcessingConfiguration;

            _InstrUserCorrections = new EnumParameter<InstrUserCorrectionsHwParmType>();  //HW level Instr corrections
            _InstrUserCorrections.Key = NameStringInstrUserCorrectionsHwParm.InstrUserCorrections;
            // Both the default and the current value are Off; unlike the parameters around it,
            // this one is given no SaveRecallType.
            _InstrUserCorrections.DefaultValue = InstrUserCorrectionsHwParmType.Off;
            _InstrUserCorrections.Value = InstrUserCorrectionsHwParmType.Off;

            // ________________________________________________________________
            if (phaseNoiseOptAvail)
            {
                _PhNoiseOpt = new EnumParameter<PhNoiseOptHwParmType>();
                _PhNoiseOpt.Key = NameStringPhNoiseOptHwParm.PhaseNoiseOptDualLoop;
                // The default comes from the measurement, and Value is copied from it so the
                // parameter starts at that default.
                _PhNoiseOpt.DefaultValue = _vsaMeas.PhNoiseOptDefault;
                _PhNoiseOpt.Value = _PhNoiseOpt.DefaultValue;
            }

            // ________________________________________________________________
            _PhNoiseOptScpi = new IntParameter();
            _PhNoiseOptScpi.Key = NameStringNewMeas.PhNoiseOptScpi;
            _PhNoiseOptScpi.MinValue = 1;
            _PhNoiseOptScpi.MaxValue = 3;
            // Maps the hardware default onto the 1..3 SCPI range: 0 gives 1, FastTuning gives 3
            // and any other value gives 2. For example, a measurement whose default is FastTuning
            // starts this parameter at 3. C# allows comparing an enum with the literal 0 without a
            // cast.
            if (_vsaMeas.PhNoiseOptDefault == 0)
            {
                _PhNoiseOptScpi.DefaultValue = 1;
            }
            else if (_vsaMeas.PhNoiseOptDefault == PhNoiseOptHwParmType.FastTuning)
            {
                _PhNoiseOptScpi.DefaultValue = 3;
            }
            else
            {
                // Low noise -- common to I607x and A.06.x devices
                _PhNoiseOptScpi.DefaultValue = 2;
            }
            // Value is seeded after the branch, so it matches the chosen default, which always
            // lies inside MinValue..MaxValue.
            _PhNoiseOptScpi.Value = _PhNoiseOptScpi.DefaultValue;

            // ________________________________________________________________ 
            _StartFrequency = new FrequencyParameter();
            _StartFrequency.Key = NameStringNewMeas.StartFrequency;
            // No default or value is assigned, so start and stop frequency begin at whatever the
            // parameter class starts with.
            _StartFrequency.SaveRecallType = RecallDataKind.StateIgnoredOnRecall;
            (_StartFrequency as IFloatingPointParameter<double>).Accuracy = AccuracyFactory.Complex(SigDigits.kdigits11, 0.0);
            // Uses the custom A format specifier with 11 digits, the same digit count given to the
            // accuracy just above.
            _StartFrequency.FormatString = "{0:A11}Hz";
            _StartFrequency.DisplayName = rm.GetString("_StartFrequency_DisplayName");
            // The same CFStepProvider class backs both stepping and the RPG, and the two are told
            // apart only by the constructor flag.
            _StartFrequency.StepProvider = new CFStepProvider(false);
            _StartFrequency.RpgProvider = new CFStepProvider(true);
            _StartFrequency.RpgTicksPerRevolution = RpgTicksPerRev.kRegularResolution4;

            // Stop frequency repeats the start frequency setup setting for setting, so keep the
            // two blocks in step when editing either one.
            _StopFrequency = new FrequencyParameter();
            _StopFrequency.Key = NameStringNewMeas.StopFrequency;
            _StopFrequency.SaveRecallType = RecallDataKind.StateIgnoredOnRecall;
            (_StopFrequency as IFloatingPointParameter<double>).Accuracy = AccuracyFactory.Complex(SigDigits.kdigits11, 0.0);
            _StopFrequency.FormatString = "{0:A11}Hz";
            _StopFrequency.DisplayName = rm.GetString("_StopFrequency_DisplayName");
            _StopFrequency.StepProvider = new CFStepProvider(false);
            _StopFrequency.RpgProvider = new CFStepProvider(true);
            _StopFrequency.RpgTicksPerRevolution = RpgTicksPerRev.kRegularResolution4;

            // ________________________________________________________________
            _RangeInDbm = new DoubleParameter();
            _RangeInDbm.Key = NameStringNewMeas.RangeInDbm;
            _RangeInDbm.DisplayName = rm.GetString("_RangeInDbm_DisplayName");
            _RangeInDbm.FormatString = "{0:F2}";
            _RangeInDbm.FormattedValueSuffix = rm.GetString("_RangeInDbm_FormattedValueSuffix");
            // The factory receives the measurement's DataDictionary and sets the ranging
            // properties on _RangeInDbm; the RPG tick count is assigned after the call, so its
            // value is the one that remains even if the factory also sets it.
            AttenParamFactory.SetInputPowerRangingProperties(meas.DataDictionary, _RangeInDbm);
            _RangeInDbm.RpgTicksPerRevolution = RpgTicksPerRev.kLowResolution10;

            // ================================================================
            // ParameterCommands
            // ================================================================

            // ________________________________________________________________
            _TriggerVidDelay = new TimeParameter();
            _TriggerVidDelay.Key = NameStringNewMeas.TriggerVidDelay;
            // Every delay parameter shares the _TriggerDelay_DisplayName resource and every
            // holdoff shares _TriggerHoldoff_DisplayName, so they all show the same name.
            _TriggerVidDelay.DisplayName = rm.GetString("_TriggerDelay_DisplayName");
            _TriggerVidDelay.FormatString = "{0:A6}s";
            _TriggerVidDelay.DefaultValue = 0.0;
            _TriggerVidDelay.Value = _TriggerVidDelay.DefaultValue;
            _TriggerVidDelay.StepProvider = new TrigTimeStepProvider();
            _TriggerVidDelay.RpgProvider = new TrigTimeRpgProvider();
            _TriggerVidDelay.RpgTicksPerRevolution = RpgTicksPerRev.kRegularResolution4;
            _TriggerVidDelay.SaveRecallType = RecallDataKind.State;
            // Accuracy is relative to 10 significant digits, while the 6-digit A format only
            // limits how the value is shown.
            _TriggerVidDelay.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(SigDigits.kdigits10);

            // ________________________________________________________________

            _TriggerExtDelay = new TimeParameterArray();
            _TriggerExtDelay.Key = NameStringNewMeas.TriggerExtDelay;
            _TriggerExtDelay.SaveRecallType = RecallDataKind.State;
            // The element count comes from TriggerParamFactory.NUM_EXT_TRIGGERS, the same constant
            // that SharingCollection writes into most EXTernal<n> paths.
            _TriggerExtDelay.Size = TriggerParamFactory.NUM_EXT_TRIGGERS;
            for (int idx = 0; idx < _TriggerExtDelay.Size; idx++)
            {
                // Element keys are derived from the array key, so the array Key has to be assigned
                // before this loop runs.
                _TriggerExtDelay[idx].Key = _TriggerExtDelay.Key.KeyArray(idx);
                _TriggerExtDelay[idx].DisplayName = rm.GetString("_TriggerDelay_DisplayName");
                _TriggerExtDelay[idx].FormatString = "{0:A6}s";
                _TriggerExtDelay[idx].DefaultValue = 0.0;
                _TriggerExtDelay[idx].Value = _TriggerExtDelay[idx].DefaultValue;
                _TriggerExtDelay[idx].StepProvider = new TrigTimeStepProvider();
                _TriggerExtDelay[idx].RpgProvider = new TrigTimeRpgProvider();
                _TriggerExtDelay[idx].RpgTicksPerRevolution = RpgTicksPerRev.kRegularResolution4;
                _TriggerExtDelay[idx].Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(SigDigits.kdigits10);
                // Only element 0 starts enabled, and the remaining inputs start disabled.
                _TriggerExtDelay[idx].Enabled = (idx == 0);
            }

            // ________________________________________________________________
            _TriggerVidDelayEnable = new BooleanParameter();
            _TriggerVidDelayEnable.Key = NameStringNewMeas.TriggerVidDelayEnable;
            _TriggerVidDelayEnable.DefaultValue = false;
            _TriggerVidDelayEnable.SaveRecallType = RecallDataKind.State;

            // ________________________________________________________________
            _TriggerExtDelayEnable = new BooleanParameterArray();
            _TriggerExtDelayEnable.Key = NameStringNewMeas.TriggerExtDelayEnable;
            _TriggerExtDelayEnable.SaveRecallType = RecallDataKind.State;
            _TriggerExtDelayEnable.Size = TriggerParamFactory.NUM_EXT_TRIGGERS;
            // Int32 and int are the same type, so this loop behaves exactly like the delay loop
            // above.
            for (Int32 idx = 0; idx < _TriggerExtDelayEnable.Size; idx++)
            {
                _TriggerExtDelayEnable[idx].Key = _TriggerExtDelayEnable.Key.KeyArray(idx);
                _TriggerExtDelayEnable[idx].DefaultValue = false;
                _TriggerExtDelayEnable[idx].Value = _TriggerExtDelayEnable[idx].DefaultValue;
                _TriggerExtDelayEnable[idx].Enabled = (idx == 0);
            }

            // ________________________________________________________________
            _TriggerProtEventDelay = new TimeParameter();
            // The protocol event, channel-detect and frame delays repeat the video delay setup,
            // each with a 0 s default, and each gets its own enable flag further down.
            _TriggerProtEventDelay.Key = NameStringNewMeas.TriggerProtEventDelay;
            _TriggerProtEventDelay.DisplayName = rm.GetString("_TriggerDelay_DisplayName");
            _TriggerProtEventDelay.FormatString = "{0:A6}s";
            _TriggerProtEventDelay.DefaultValue = 0.0;
            _TriggerProtEventDelay.Value = _TriggerProtEventDelay.DefaultValue;
            _TriggerProtEventDelay.StepProvider = new TrigTimeStepProvider();
            _TriggerProtEventDelay.RpgProvider = new TrigTimeRpgProvider();
            _TriggerProtEventDelay.RpgTicksPerRevolution = RpgTicksPerRev.kRegularResolution4;
            _TriggerProtEventDelay.SaveRecallType = RecallDataKind.State;
            _TriggerProtEventDelay.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(SigDigits.kdigits10);
   
            // ________________________________________________________________
            _TriggerProtChDetDelay = new TimeParameter();
            _TriggerProtChDetDelay.Key = NameStringNewMeas.TriggerProtChDetDelay;
            _TriggerProtChDetDelay.DisplayName = rm.GetString("_TriggerDelay_DisplayName");
            _TriggerProtChDetDelay.FormatString = "{0:A6}s";
            _TriggerProtChDetDelay.DefaultValue = 0.0;
            _TriggerProtChDetDelay.Value = _TriggerProtChDetDelay.DefaultValue;
            _TriggerProtChDetDelay.StepProvider = new TrigTimeStepProvider();
            _TriggerProtChDetDelay.RpgProvider = new TrigTimeRpgProvider();
            _TriggerProtChDetDelay.RpgTicksPerRevolution = RpgTicksPerRev.kRegularResolution4;
            _TriggerProtChDetDelay.SaveRecallType = RecallDataKind.State;
            _TriggerProtChDetDelay.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(SigDigits.kdigits10);
    
            // ________________________________________________________________
            _TriggerProtFrameDelay = new TimeParameter();
            _TriggerProtFrameDelay.Key = NameStringNewMeas.TriggerProtFrameDelay;
            _TriggerProtFrameDelay.DisplayName = rm.GetString("_TriggerDelay_DisplayName");
            _TriggerProtFrameDelay.FormatString = "{0:A6}s";
            _TriggerProtFrameDelay.DefaultValue = 0.0;
            _TriggerProtFrameDelay.Value = _TriggerProtFrameDelay.DefaultValue;
            _TriggerProtFrameDelay.StepProvider = new TrigTimeStepProvider();
            _TriggerProtFrameDelay.RpgProvider = new TrigTimeRpgProvider();
            _TriggerProtFrameDelay.RpgTicksPerRevolution = RpgTicksPerRev.kRegularResolution4;
            _TriggerProtFrameDelay.SaveRecallType = RecallDataKind.State;
            _TriggerProtFrameDelay.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(SigDigits.kdigits10);

            // ________________________________________________________________
            _TriggerProtEventDelayEn = new BooleanParameter();
            // Each protocol delay enable starts false and is saved as state, like the video and
            // external delay enables.
            _TriggerProtEventDelayEn.Key = NameStringNewMeas.TriggerProtEventDelayEn;
            _TriggerProtEventDelayEn.DefaultValue = false;
            _TriggerProtEventDelayEn.SaveRecallType = RecallDataKind.State;

            // ________________________________________________________________
            _TriggerProtChDetDelayEn = new BooleanParameter();
            _TriggerProtChDetDelayEn.Key = NameStringNewMeas.TriggerProtChDetDelayEn;
            _TriggerProtChDetDelayEn.DefaultValue = false;
            _TriggerProtChDetDelayEn.SaveRecallType = RecallDataKind.State;

            // ________________________________________________________________
            _TriggerProtFrameDelayEn = new BooleanParameter();
            _TriggerProtFrameDelayEn.Key = NameStringNewMeas.TriggerProtFrameDelayEn;
            _TriggerProtFrameDelayEn.DefaultValue = false;
            _TriggerProtFrameDelayEn.SaveRecallType = RecallDataKind.State;

            // ________________________________________________________________
            _TriggerVidHoldoff = new TimeParameter();
            _TriggerVidHoldoff.Key = NameStringNewMeas.TriggerVidHoldoff;
            _TriggerVidHoldoff.DisplayName = rm.GetString("_TriggerHoldoff_DisplayName");
            _TriggerVidHoldoff.FormatString = "{0:A6}s";
            _TriggerVidHoldoff.DefaultValue = 0.0;
            _TriggerVidHoldoff.Value = _TriggerVidHoldoff.DefaultValue;
            _TriggerVidHoldoff.StepProvider = new TrigTimeStepProvider();
            _TriggerVidHoldoff.RpgProvider = new TrigTimeRpgProvider();
            _TriggerVidHoldoff.RpgTicksPerRevolution = RpgTicksPerRev.kRegularResolution4;
            _TriggerVidHoldoff.SaveRecallType = RecallDataKind.State;
            // Holdoffs use the same time format, step providers and relative accuracy as the
            // delays.
            _TriggerVidHoldoff.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(SigDigits.kdigits10);

            // ________________________________________________________________
            //firmware didn't support HO for external3 and ext4, therefore no scpi mapping previously, no issue now
            _TriggerExtHoldoff = new TimeParameterArray();
            _TriggerExtHoldoff.Key = NameStringNewMeas.TriggerExtHoldoff;
            _TriggerExtHoldoff.SaveRecallType = RecallDataKind.State;
            _TriggerExtHoldoff.Size = TriggerParamFactory.NUM_EXT_TRIGGERS;
            for (int idx = 0; idx < _TriggerExtHoldoff.Size; idx++)
            {
                _TriggerExtHoldoff[idx].Key = _TriggerExtHoldoff.Key.KeyArray(idx);
                _TriggerExtHoldoff[idx].DisplayName = rm.GetString("_TriggerHoldoff_DisplayName");
                _TriggerExtHoldoff[idx].FormatString = "{0:A6}s";
                _TriggerExtHoldoff[idx].DefaultValue = 0.0;
                _TriggerExtHoldoff[idx].Value = _TriggerExtHoldoff[idx].DefaultValue;
                _TriggerExtHoldoff[idx].StepProvider = new TrigTimeStepProvider();
                _TriggerExtHoldoff[idx].RpgProvider = new TrigTimeRpgProvider();
                _TriggerExtHoldoff[idx].RpgTicksPerRevolution = RpgTicksPerRev.kRegularResolution4;
                _TriggerExtHoldoff[idx].Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(SigDigits.kdigits10);
                // Holdoffs follow the same rule as delays: only the first external input starts
                // enabled.
                _TriggerExtHoldoff[idx].Enabled = (idx == 0);
            }

            // ________________________________________________________________
            _TriggerVidHoldoffEnable = new BooleanParameter();
            _TriggerVidHoldoffEnable.Key = NameStringNewMeas.TriggerVidHoldoffEnable;
            _TriggerVidHoldoffEnable.DefaultValue = false;
            _TriggerVidHoldoffEnable.SaveRecallType = RecallDataKind.State;


            //WM124000980140, Firmware didn't support holdoff for ext3 and ext4, keep consistent with that
            _TriggerExtHoldoffEnable = new BooleanParameterArray();
            _TriggerExtHoldoffEnable.Key = NameStringNewMeas.TriggerExtHoldoffEnable;
            _TriggerExtHoldoffEnable.SaveRecallType = RecallDataKind.State;
            _TriggerExtHoldoffEnable.Size = TriggerParamFactory.NUM_EXT_TRIGGERS;
            for (Int32 idx = 0; idx < _TriggerExtHoldoffEnable.Size; idx++)
            {
                _TriggerExtHoldoffEnable[idx].Key = _TriggerExtHoldoffEnable.Key.KeyArray(idx);
                _TriggerExtHoldoffEnable[idx].DefaultValue = false;
                _TriggerExtHoldoffEnable[idx].Value = _TriggerExtHoldoffEnable[idx].DefaultValue;
                // Enable flags start false, and only element 0 is enabled.
                _TriggerExtHoldoffEnable[idx].Enabled = (idx == 0);
            }

 
            // ________________________________________________________________
            //WM124001027416, HO above is available for video trigger. HO auto switch to below for ext1/2 if unavailable
            //ext1 and ext2 can be configured to either above/below, but only below takes effect
            //Firmware didn't support HO for ext3/4, they are locked to below HO
            _TriggerVidHoldoffType = new EnumParameter<TriggerHoldoffType>();  //Default is always below
            // The video holdoff type starts at Below, and its Value is set to match.
            _TriggerVidHoldoffType.Key = NameStringNewMeas.TriggerVidHoldoffType;
            _TriggerVidHoldoffType.DefaultValue = TriggerHoldoffType.Below;
            _TriggerVidHoldoffType.Value = _TriggerVidHoldoffType.DefaultValue;
            _TriggerVidHoldoffType.SaveRecallType = RecallDataKind.State;

            // When the platform flag reads false, the Above member is turned off for the video
            // holdoff type.
            Boolean aboveSupported = _platform.SafeGet<bool>("Video Trigger Glitch Mask High Supported");
            //WM121001166763 – special treatment for above, don’t inhibit serialization of it
            if (!aboveSupported)
            {
                // Both DefaultEnableState and Enabled are cleared, so the member's default enable
                // state agrees with its current state.
                _TriggerVidHoldoffType.Members[TriggerHoldoffType.Above].DefaultEnableState = false;
                _TriggerVidHoldoffType.Members[TriggerHoldoffType.Above].Enabled = false;
            }

            // ________________________________________________________________

            _TriggerExtHoldoffType = new EnumParameterArray<TriggerHoldoffType>();//Default is always below
            // The size is fixed at four elements rather than taken from NUM_EXT_TRIGGERS; it has
            // to be set before the foreach so there are elements to enumerate.
            _TriggerExtHoldoffType.Size = 4;
            foreach (IEnumParameter item in _TriggerExtHoldoffType)
            {
                // Each element gets its own member table built from TriggerHoldoffType, so
                // disabling Above on one element changes only that element's table.
                item.Members = new EnumMemberInfoHashtable(typeof(TriggerHoldoffType));
            }
            _TriggerExtHoldoffType.Key = NameStringNewMeas.TriggerExtHoldoffType;
            _TriggerExtHoldoffType.SaveRecallType = RecallDataKind.State;
            // Read once before the loop and applied to every element.
            Boolean platformLimited = _platform.SafeGet<bool>("External1 Trigger Holdoff Type Limited");  //Limited lmhv0 is not inhibitserailization, will cause duplicate quote tag during save
            for (int idx = 0; idx < _TriggerExtHoldoffType.Size; idx++)
            {
                _TriggerExtHoldoffType[idx].Key = _TriggerExtHoldoffType.Key.KeyArray(idx);
                _TriggerExtHoldoffType[idx].DefaultValue = TriggerHoldoffType.Below;
                _TriggerExtHoldoffType[idx].Value = _TriggerExtHoldoffType[idx].DefaultValue;
                // Only element 0 starts enabled, but when platformLimited is true Above is
                // disabled on every element, including the disabled ones.
                _TriggerExtHoldoffType[idx].Enabled = (idx == 0);

                if (platformLimited)
                {
                    _TriggerExtHoldoffType[idx].Members[TriggerHoldoffType.Above].DefaultEnableState = false;
                    _TriggerExtHoldoffType[idx].Members[TriggerHoldoffType.Above].Enabled = false;
                }
            }

            // ________________________________________________________________
            _TriggerExtLevel = new AmplitudeParameterArray();
            _TriggerExtLevel.Key = NameStringNewMeas.TriggerExtLevel;
            _TriggerExtLevel.SaveRecallType = RecallDataKind.State;
            _TriggerExtLevel.Size = TriggerParamFactory.NUM_EXT_TRIGGERS;
            for (int idx = 0; idx < _TriggerExtLevel.Size; idx++)
            {
                _TriggerExtLevel[idx].Key = _TriggerExtLevel.Key.KeyArray(idx);
                // The display name is formatted with idx + 1, so element 0 fills any {0}
                // placeholder in the resource string with 1 and element 1 with 2.
                _TriggerExtLevel[idx].DisplayName = String.Format(rm.GetString("_TriggerExtLevel_DisplayName"), idx + 1);

                // The internal unit is volts and the format appends V; the unit parameter below
                // also defaults to volts.
                _TriggerExtLevel[idx].InternalUnit = AntennaAmplitudeUnit.Volt;
                _TriggerExtLevel[idx].Impedance = inputImpedance;
                _TriggerExtLevel[idx].FormatString = "{0:A3}V";

                // not persistent
                IAmplitudeUnitParameter newAmplitudeUnit = new AmplitudeUnitParameter();
                // The key is built per element, for example VSA_TrigExt_Unit0 for the first
                // element, and no SaveRecallType is set on it.
                newAmplitudeUnit.Key = "VSA_TrigExt_Unit" + idx;
                newAmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.Volt;
                newAmplitudeUnit.Value = newAmplitudeUnit.DefaultValue;
                // A new unit parameter is created on each pass, so every trigger input has its own
                // unit object.
                _TriggerExtLevel[idx].AmplitudeUnit = newAmplitudeUnit;

                // The default level is 1.0 in the internal unit, volts.
                _TriggerExtLevel[idx].DefaultValue = 1.0;
                _TriggerExtLevel[idx].Value = _TriggerExtLevel[idx].DefaultValue;
                _TriggerExtLevel[idx].StepProvider = new TrigLevelStepProvider(false);
                _TriggerExtLevel[idx].RpgProvider = new TrigLevelStepProvider(true);
                // The level uses a varying-resolution RPG tick count, while the time parameters
                // use the regular resolution.
                _TriggerExtLevel[idx].RpgTicksPerRevolution = RpgTicksPerRev.kVaryingResolution12;
                _TriggerExtLevel[idx].Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(SigDigits.kdigits10);
                _TriggerExtLevel[idx].Enabled = (idx == 0);
            }

            // ________________________________________________________________
            _TriggerVidSlope = new EnumParameter<TriggerSlopeType>();
            _TriggerVidSlope.Key = NameStringNewMeas.TriggerVidSlope;
            _TriggerVidSlope.DefaultValue = TriggerSlopeType.Positive;
            _TriggerVidSlope.Value = _TriggerVidSlope.DefaultValue;
            _TriggerVidSlope.SaveRecallType = RecallDataKind.State;

            // ________________________________________________________________

            _TriggerExtSlope = new EnumParameterArray<TriggerSlopeType>();
            // Sized and given per-element member tables like the external holdoff types, but no
            // platform flag disables any slope member.
            _TriggerExtSlope.Size = 4;
            foreach (IEnumParameter item in _TriggerExtSlope)
            {
                item.Members = new EnumMemberInfoHashtable(typeof(TriggerSlopeType));
            }
            _TriggerExtSlope.Key = NameStringNewMeas.TriggerExtSlope;
            _TriggerExtSlope.SaveRecallType = RecallDataKind.State;
            for (int idx = 0; idx < _TriggerExtSlope.Size; idx++)
            {
                _TriggerExtSlope[idx].Key = _TriggerExtSlope.Key.KeyArray(idx);
                _TriggerExtSlope[idx].DefaultValue = TriggerSlopeType.Positive;
                _TriggerExtSlope[idx].Value = _TriggerExtSlope[idx].DefaultValue;
                _TriggerExtSlope[idx].Enabled = (idx == 0);
            }

            // ________________________________________________________________
            _TriggerRefLine = new BooleanParameter();
            _TriggerRefLine.Key = NameStringNewMeas.TriggerRefLine;
            // The reference line defaults to on, and Value is set to match.
            _TriggerRefLine.DefaultValue = true;
            _TriggerRefLine.Value = _TriggerRefLine.DefaultValue;
            _TriggerRefLine.SaveRecallType = RecallDataKind.State;

            // ________________________________________________________________
            _FixedEqMode = new EnumParameter<FixedEQMode>();
            _FixedEqMode.Key = NameStringNewMeas.FixedEQMode;
            _FixedEqMode.DefaultValue = FixedEQMode.Off;
            // Saved as data-processing configuration; its SCPI path is listed in SharingCollection
            // under the SENSE root.
            _FixedEqMode.SaveRecallType = RecallDataKind.DataProcessingConfiguration;

            // ________________________________________________________________
            _FreqPoints = new IntParameter();
            _FreqPoints.Key = NameStringNewMeas.FreqPoints;
            _FreqPoints.DisplayName = rm.GetString("_FreqPoints_DisplayName");
            // The point count is limited to 51..409601, with 801 as both default and starting
            // value; separate FreqPointsStepProvider instances serve stepping and the RPG.
            _FreqPoints.MinValue = 51;
            _FreqPoints.MaxValue = 409601;
            _FreqPoints.DefaultValue = 801;
            _FreqPoints.Value = _FreqPoints.DefaultValue;
            _FreqPoints.StepProvider = new FreqPointsStepProvider();
            _FreqPoints.RpgProvider = new FreqPointsStepProvider();
            _FreqPoints.RpgTicksPerRevolution = RpgTicksPerRev.kRegularResolution4;
            _FreqPoints.SaveRecallType = RecallDataKind.State;

            // ________________________________________________________________
            _UpdateEnable = new BooleanParameter();
            _UpdateEnable.Key = NameStringNewMeas.UpdateEnable;
            _UpdateEnable.DefaultValue = true;
            _UpdateEnable.Value = _UpdateEnable.DefaultValue;
            // Starts true and is saved as OtherState, while the other boolean switches here use
            // State.
            _UpdateEnable.SaveRecallType = RecallDataKind.OtherState;

            // Runs last because it reads the parameter fields, which would still be null if it
            // were called before they are assigned.
            SetupScpiCommand(meas);
        }

        //
        // sharing lookup table parameters,.. create a name value collection table 
        //
        public static System.Collections.Specialized.NameValueCollection SharingCollection()
        {
            // Static and reads no instance fields, so a new table is built on every call without
            // needing a factory instance.
            System.Collections.Specialized.NameValueCollection share = new System.Collections.Specialized.NameValueCollection();
            // Takes the shared root from the static SENSEshared, since a static method cannot read
            // the instance SENSE member that SetupScpiCommand uses.
            string SENSE = VsaStateFactoryBase.SENSEshared;
            // In SCPI notation the square brackets mark an optional node, so the root accepts both
            // :TRIGger and :TRIGger:SEQuence.
            string TRIGSEQ = ":TRIGger[:SEQuence]";
            // The trigger count is turned into text for the angle-bracket suffix; if the count is
            // 4, the external delay path becomes :EXTernal<4>:DELay.
            string NUMET = TriggerParamFactory.NUM_EXT_TRIGGERS.ToString();
            

            // ________________________________________________________________
            MyShare(share, NameStringNewMeas.StartFrequency, SENSE, ":FREQuency:STARt");
            MyShare(share, NameStringNewMeas.StopFrequency, SENSE, ":FREQuency:STOP");
            MyShare(share, NameStringNewMeas.RangeInDbm, SENSE, ":POWer[:RF]:RANGe");

            // ________________________________________________________________
            MyShare(share, NameStringNewMeas.TriggerVidDelay, TRIGSEQ, ":VIDeo:DELay");
            // Array-valued external parameters carry the count suffix, while the scalar video and
            // protocol parameters have none.
            MyShare(share, NameStringNewMeas.TriggerExtDelay, TRIGSEQ, ":EXTernal<" + NUMET + ">:DELay");
            MyShare(share, NameStringNewMeas.TriggerProtEventDelay, TRIGSEQ, ":PRTEvent:DELay");
            MyShare(share, NameStringNewMeas.TriggerProtChDetDelay, TRIGSEQ, ":PRTChandet:DELay");
            MyShare(share, NameStringNewMeas.TriggerProtFrameDelay, TRIGSEQ, ":PRTFrame:DELay");
            MyShare(share, NameStringNewMeas.TriggerVidDelayEnable, TRIGSEQ, ":VIDeo:DELay:STATe");
            MyShare(share, NameStringNewMeas.TriggerExtDelayEnable, TRIGSEQ, ":EXTernal<" + NUMET + ">:DELay:STATe");
            MyShare(share, NameStringNewMeas.TriggerProtEventDelayEn, TRIGSEQ, ":PRTEvent:DELay:STATe");
            MyShare(share, NameStringNewMeas.TriggerProtChDetDelayEn, TRIGSEQ, ":PRTChandet:DELay:STATe");
            MyShare(share, NameStringNewMeas.TriggerProtFrameDelayEn, TRIGSEQ, ":PRTFrame:DELay:STATe");
            MyShare(share, NameStringNewMeas.TriggerVidHoldoff, TRIGSEQ, ":VIDeo:HOLDoff");
            MyShare(share, NameStringNewMeas.TriggerExtHoldoff, TRIGSEQ, ":EXTernal<" + NUMET + ">:HOLDoff");
            MyShare(share, NameStringNewMeas.TriggerVidHoldoffEnable, TRIGSEQ, ":VIDeo:HOLDoff:STATe");
            MyShare(share, NameStringNewMeas.TriggerExtHoldoffEnable, TRIGSEQ, ":EXTernal<4>:HOLDoff:STATe");
            MyShare(share, NameStringNewMeas.TriggerVidHoldoffType, TRIGSEQ, ":VIDeo:HOLDoff:TYPE");
            MyShare(share, NameStringNewMeas.TriggerExtHoldoffType, TRIGSEQ, ":EXTernal<" + NUMET + ">:HOLDoff:TYPE");
            MyShare(share, NameStringNewMeas.TriggerExtLevel, TRIGSEQ, ":EXTernal<" + NUMET + ">:LEVel");
            MyShare(share, NameStringNewMeas.TriggerVidSlope, TRIGSEQ, ":VIDeo:SLOPe");
            MyShare(share, NameStringNewMeas.TriggerExtSlope, TRIGSEQ, ":EXTernal<" + NUMET + ">:SLOPe");
            MyShare(share, NameStringNewMeas.TriggerRefLine, TRIGSEQ, ":RLINe");
            
            // ________________________________________________________________
            MyShare(share, NameStringNewMeas.FixedEQMode, SENSE, ":CORRection:FEQualizer");

            // ________________________________________________________________
            return share;
        }

        // ________________________________________________________________
        protected void SetupScpiCommand(VsaMeasurementBase meas)
        {
            // Copies the base class SENSE root into a local that every binding below uses.
            string SENS = SENSE;

            // Digital-demod measurements leave out both the automatic and the manual sweep-point
            // bindings.
            bool isDigitalDemod = (meas as VsaMeasurementBase).IsDigitalDemod;

            // ================================================================
            // ImmediateCommands
            // ================================================================
            if (!isDigitalDemod)
            {
                MyScpiCommand(_AutoFreqPoints, SENS, ":SWEep:POINts:AUTO");
            }
            // The FFT window, the three averaging parameters and update enable are bound
            // unconditionally; the paths for frequency, range and trigger settings appear in
            // SharingCollection instead.
            MyScpiCommand(_FftWindowType, SENS, ":FFT:WINDow[:TYPE]");
            MyScpiCommand(_AvgType, SENS, ":AVERage:TYPE");
            MyScpiCommand(_AvgEnable, SENS, ":AVERage[:STATe]");
            MyScpiCommand(_AvgMode, SENS, ":AVERage:TCONtrol");

            MyScpiCommand(_UpdateEnable, SENS, ":PUPDate:ENABle");
            // Depends on LOModeUtilities reporting the optimization as available now or by
            // upgrade, not on the platform flag that decides whether _PhNoiseOpt is created; the
            // two conditions are separate, so either can hold without the other.
            if (LOModeUtilities.PhaseNoiseOptimizationIsAvailable ||
                LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade)
                MyScpiCommand(_PhNoiseOptScpi, SENS, ":FREQuency:SYNThesis[:STATe]");
             
            // ================================================================
            // ParameterCommands
            // ================================================================
            if (!isDigitalDemod)
            {
                // The manual point count is bound under the same digital-demod condition as the
                // automatic flag above.
                MyScpiCommand(_FreqPoints, SENS, ":SWEep:POINts");
            }
            // ================================================================
            // Derived Class action and display commands are set elsewhere
            // ================================================================
        }
    }
}
