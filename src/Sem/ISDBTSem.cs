/*
 * Specializes the spectrum emission mask measurement for ISDB-T mode. It adds limit-type,
 * JEITA-mask and output-power selectors and reacts to the shared "Radio Std" and "Segment Num"
 * mode-setup parameters. It rewrites the base class's per-offset BTS frequency, bandwidth and
 * limit arrays from preset hashtables or hard-coded rows. Radio-standard and segment changes go
 * through RadioStandard_ValueChanged, which picks a limit type; the limit-type and JEITA handlers
 * then call SetOffsetLimitParams_ISDBT to load a table, set the MacMeas flags and restart the
 * measurement. A parallel set of _TmpForISDBT arrays holds the user's Manual offsets: they are
 * saved when leaving Manual, restored when entering it, and reset to defaults on mode-setup
 * changes and preset, with m_causedByModeSetupChanging stopping the save step from overwriting
 * freshly reset defaults.
 */
using System;
using System.Collections;
using System.Linq;
using BriroDor.Vsa.Measurement;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using static BriroDor.MAC.Sem;
using Keysight.SA.Data;
using BriroDor.Serialize;
using Xsa.Measurement.Core;
using BriroDor.Vsa.HardwareExtensions;
using BriroDor.Application;
using BriroDor.Vsa.LTE.UI.ObjectModel;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Builds on SemMeasurement and reuses its BTS offset arrays (m_OffsetStartFrequencyArrayBTS
    /// and the rest), m_ChanPwrRef, MacMeas and _dependencyResolver. The overrides below hook
    /// ISDB-T behaviour into the base lifecycle of building data objects, binding events, setting
    /// up and presetting.
    /// </summary>
    public class ISDBTSem : SemMeasurement
    {
        // measurement parameters
        private IEnumParameter m_limitType_ISDBT;
        /// <summary>
        /// JEITA mask choice; it only matters while the limit type is JEITA, where it selects which
        /// preset table SetOffsetLimitParams_ISDBT loads. AutoSense is the sole value that leaves
        /// MacMeas.IsJEITA true.
        /// </summary>
        private IEnumParameter m_JEITAStandard;
        /// <summary>
        /// Picks which relative limit row SetRelLimits_ISDBT writes for JEITA and ISDB-Tsb.
        /// Changing it reapplies those rows through its handler in ISDBT mode.
        /// </summary>
        private IEnumParameter m_outputPwrLevel_ISDBT;

        // Special parameters for ISDBT mode
        private IEnumParameter m_isdbtRadioStd;
        /// <summary>
        /// Shared mode-setup segment count read from the data dictionary. In
        /// RadioStandard_ValueChanged, 1 and 3 lead to ISDB-Tsb, 13 forces JEITA and 33 forces
        /// Manual; any other value changes no limit type.
        /// </summary>
        private IIntParameter m_isdbtSegNum;

        // Parameters for de-activation check
        private bool m_causedByModeSetupChanging;

        #region Sem parameters for ISDBT
        /// <summary>
        /// Saved copy of the user's Manual start frequencies, one of nineteen _TmpForISDBT arrays
        /// that mirror base BTS arrays. StoreCurrentUserManualSetting_ISDBT fills them,
        /// RecallUserManualSetting_ISDBT copies them back and PresetUserManualSettingParams_ISDBT
        /// resets them; every one is sized NUM_OF_OFFSETS and marked saved and recallable.
        /// </summary>
        private IDoubleParameterArray m_OffsetStartFreqArrayBTS_TmpForISDBT;
        /// <summary>
        /// Index i here and in the start array describe the same offset, so any edit to one must
        /// keep the two aligned.
        /// </summary>
        private IDoubleParameterArray m_OffsetStopFreqArrayBTS_TmpForISDBT;
        /// <summary>
        /// On/off state per saved offset; it travels with the frequencies so a recalled Manual mask
        /// enables the same offsets the user had.
        /// </summary>
        private IBooleanParameterArray m_OffsetStateArrayBTS_TmpForISDBT;

        // SweepTime settings of offset ranges
        private IDoubleParameterArray m_OffsetSweepTimeArrayBTS_TmpForISDBT;
        /// <summary>
        /// Each saved sweep time is paired with its auto flag, and both are stored and recalled
        /// together so the flag is never lost on a round trip.
        /// </summary>
        private IBooleanParameterArray m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT;

        // RBW, VBW, MBW settings of offset ranges
        private IDoubleParameterArray m_OffsetResolutionBWArrayBTS_TmpForISDBT;
        /// <summary>
        /// RBW, VBW and the VBW/RBW ratio each carry their own auto flag; the integer measurement
        /// bandwidth has none.
        /// </summary>
        private IBooleanParameterArray m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT;
        private IIntParameterArray m_OffsetMeasBWArrayBTS_TmpForISDBT;
        private IDoubleParameterArray m_OffsetVideoBWArrayBTS_TmpForISDBT;
        private IBooleanParameterArray m_OffsetVideoBWAutoArrayBTS_TmpForISDBT;
        private IDoubleParameterArray m_OffsetVbwRbwRatioArrayBTS_TmpForISDBT;
        private IBooleanParameterArray m_OffsetVbwRbwRatioAutoArrayBTS_TmpForISDBT;

        // Line limit parameters
        private IDoubleParameterArray m_OffsetLimitAbsStartArrayBTS_TmpForISDBT;
        /// <summary>
        /// Only the stop limits, absolute and relative, have saved auto flags; the start limits are
        /// saved as plain values.
        /// </summary>
        private IDoubleParameterArray m_OffsetLimitAbsStopArrayBTS_TmpForISDBT;
        private IBooleanParameterArray m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT;
        private IDoubleParameterArray m_OffsetLimitRelStartArrayBTS_TmpForISDBT;
        private IDoubleParameterArray m_OffsetLimitRelStopArrayBTS_TmpForISDBT;
        private IBooleanParameterArray m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT;

        // Fail mask parameters
        private IEnumParameterArray m_OffsetLimitFailMaskArrayBTS_TmpForISDBT;
        #endregion

        /// <summary>
        /// Channel-plan serializer built from this measurement's data dictionary and the
        /// application's SCPI name.
        /// </summary>
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;

        /// <summary>
        /// The offset count defaults to 6, which matches the six per-index defaults written into
        /// each _TmpForISDBT array and the six-entry rows in SetRelLimits_ISDBT.
        /// </summary>
        public ISDBTSem(IApplication app, IMeasConfig measConfig, MeasMode measMode, int numberOfOffsets = 6)
            : base(app, measConfig, measMode, numberOfOffsets)
        {
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(this.DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName);
            // Registers the channel-plan serializer in DataSerializers under a key made by casting
            // MAX_ACQUISITION_TRACE_POINTS to DataContainerType, separate from the MeasResults key
            // used in ConstructMeasResult.
            DataSerializers.Add((DataContainerType)MAX_ACQUISITION_TRACE_POINTS, m_ChanPlanSerializer);
        }

        protected override void ConstructMeasResult()
        {
            // Parameter keys handed to the result serializer: the ISDB-T limit type, mode-setup
            // settings such as attenuation, preamp and triggers, channel settings, then the
            // per-offset BTS arrays. The strings are passed as written, so their exact spelling,
            // spaces included, is what the serializer receives.
            string[] longstrs = new string[]
                {
                    "LimitTypeForISDBT",             

                    // from ModeSetupParams
                    "Center Frequency", "TotalAtten", 
                    "Electrical Atten Bypass", "Electrical Atten", "Electrical Atten Auto", "Electrical Atten State", "Mechanical Atten", "Mechanical Atten Auto", 
                    "Internal Preamp", "Internal Preamp Band", "Internal Preamp Mode",
                    "PreampHighBandGainDb","PreampLowBandGainDb",

                    "TriggerSource",
                    "Video Trigger Delay", "Video Trigger Delay State", "Video Trigger Level", "Video Trigger Slope",
                    "Line Trigger Delay", "Line Trigger Delay State", "Line Trigger Level", "Line Trigger Slope",
                    "External1 Trigger Delay", "External1 Trigger Delay State", "External1 Trigger Level", "External1 Trigger Slope",
                    "External2 Trigger Delay", "External2 Trigger Delay State", "External2 Trigger Level", "External2 Trigger Slope",
                    "RFBurst Trigger Delay", "RFBurst Trigger Delay State", "RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope",
                    "Periodic Timer Offset", "Periodic Timer Period", "Periodic Timer Sync Source", "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State",
                    "Automatic Trigger Time", "Automatic Trigger Time State",
                    "Trigger Holdoff", "Trigger Holdoff State",
                    "IFGain", "IFGainAuto",

                     "SemAverageNumber", "SemAverageState",
                     "RrcFilter", "FilterAlpha", 
                     "ChannelDetector", "OffsetDetector", 
                     "ChannelDetectorState", "OffsetDetectorState",
                     "ViewSelection",
                     "ChanIntegBW", "ChanSpan", 
                     "ChanSweepTime", "ChanSweepTimeAuto", 
                     "ChanResBW", "ChanResBWAuto", "ChanVideoBW", "ChanVideoBWAuto", "ChanVbwRbwRatio", "ChanVbwRbwRatioAuto",
                     "PowerReference", "PSDReference", "PeakReference", "ChanPwrRefAuto",

                     // Parameters for SEM
                    // For BTS
                    "OffsetStateBTS",                
                    "OffsetStartFrequencyBTS", "OffsetStopFrequencyBTS", "OffsetSideBTS",

                    // Tolerance Area
                    "OffsetSweepTimeBTS", "OffsetSweepTimeAutoBTS",
                    "OffsetResolutionBWBTS", "OffsetResolutionBWAutoBTS", "OffsetMeasBWBTS", "OffsetVideoBWBTS", "OffsetVideoBWAutoBTS", "OffsetVbwRbwRatioBTS", "OffsetVbwRbwRatioAutoBTS",
                    
                    // Line Limit Area
                    "OffsetLimitAbsStartBTS", "OffsetLimitAbsStopBTS", 
                    "OffsetLimitRelStartBTS", "OffsetLimitRelStopBTS", 
                    "OffsetLimitFailMaskBTS",
                };
            // Besides the keys, the serializer receives SyncRoot, the data dictionary, the SCPI
            // name, the label "SEM" and this measurement, and is stored under
            // DataContainerType.MeasResults.
            ISDBTSemMeasResultSerializer serializer = new ISDBTSemMeasResultSerializer(this.SyncRoot, longstrs, this.DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName, "SEM", this);
            DataSerializers.Add(DataContainerType.MeasResults, serializer);
        }

        protected override void SetAmpCorrEnabledMode()
        {
            // Writes the base field m_ampcorEnabledMeasMode so amplitude correction is tied to
            // ISDBT for this measurement.
            this.m_ampcorEnabledMeasMode = MeasMode.ISDBT;
        }

        /// <summary>
        /// Only forwards to the base, as do ReleaseResources, Initialize and OnProcessResults
        /// below; removing any of them would not change behaviour.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();
        }

        protected override void CreateMeasGlobalDataObjects(StateFactoryManager stateFactoryManager)
        {
            base.CreateMeasGlobalDataObjects(stateFactoryManager);
            // Registers DVBCommonStateFactory after the base factories, so the DVB common state
            // objects are created alongside the base ones.
            stateFactoryManager.Add(new DVBCommonStateFactory(this.DataDictionary), true);
        }

        protected override void CreateMeasLocalDataObjects()
        {
            base.CreateMeasLocalDataObjects();

            // Limit type defaults to JEITA, and Value is set from DefaultValue so the parameter
            // starts at that default; the same two-step pattern is used for the other selectors.
            m_limitType_ISDBT = new EnumParameter<LimitTypeForISDBT>(false);
            m_limitType_ISDBT.Key = "LimitTypeForISDBT";
            m_limitType_ISDBT.DefaultValue = LimitTypeForISDBT.JEITA;
            m_limitType_ISDBT.Value = m_limitType_ISDBT.DefaultValue;
            m_limitType_ISDBT.SaveRecallType = ParamSaveRecallType.Saved | ParamSaveRecallType.Recallable;
            // Enum members and the SCPI :SEMask:LIMits:TYPE binding are attached only when the
            // measurement is built in ISDBT mode. In other modes the parameter still exists with
            // default JEITA but has no listed members or SCPI string.
            if (m_measMode.Value == MeasMode.ISDBT)
            {
                m_limitType_ISDBT.Members.Add(new EnumMemberInfo(LimitTypeForISDBT.Manual, "Manual", "MANual", 0, true, true));
                m_limitType_ISDBT.Members.Add(new EnumMemberInfo(LimitTypeForISDBT.JEITA, "JEITA", "JEITa", 1, true, true));
                m_limitType_ISDBT.Members.Add(new EnumMemberInfo(LimitTypeForISDBT.ABNTNonCritical, "ABNTNonCritical", "ANONcritical", 2, true, true));
                m_limitType_ISDBT.Members.Add(new EnumMemberInfo(LimitTypeForISDBT.ABNTSubCritical, "ABNTSubCritical", "ASUBcritical", 3, true, true));
                m_limitType_ISDBT.Members.Add(new EnumMemberInfo(LimitTypeForISDBT.ABNTCritical, "ABNTCritical", "ACRitical", 4, true, true));
                m_limitType_ISDBT.Members.Add(new EnumMemberInfo(LimitTypeForISDBT.ISDBTsb, "ISDBTsb", "TSB", 5, true, true));
                this.ScpiExtender.SetScpiCommand(m_limitType_ISDBT, "[:SENSe]:SEMask:LIMits:TYPE");
                this.ScpiExtender.SetScpiQuery(m_limitType_ISDBT, "[:SENSe]:SEMask:LIMits:TYPE");
            }

            // The JEITA mask selector is built in every mode, unlike the limit type. It is marked
            // only Saved, while the limit type and output power are Saved and Recallable.
            m_JEITAStandard = new EnumParameter<enumJEITAStandard>(false);
            m_JEITAStandard.Key = "JEITAStandard";
            m_JEITAStandard.SaveRecallType = ParamSaveRecallType.Saved;
            m_JEITAStandard.Members.Add(new EnumMemberInfo(enumJEITAStandard.AutoSense, "Auto Sense", "ASENse", 0, true, true));
            m_JEITAStandard.Members.Add(new EnumMemberInfo(enumJEITAStandard.J30dBMask, "30dB Mask", "DB30", 1, true, true));
            m_JEITAStandard.Members.Add(new EnumMemberInfo(enumJEITAStandard.J40dBMask, "40dB Mask", "DB40", 2, true, true));
            m_JEITAStandard.Members.Add(new EnumMemberInfo(enumJEITAStandard.J50dBMask, "50dB Mask", "DB50", 3, true, true));
            m_JEITAStandard.DefaultValue = enumJEITAStandard.AutoSense;
            m_JEITAStandard.Value = m_JEITAStandard.DefaultValue;
            this.ScpiExtender.SetScpiCommand(m_JEITAStandard, "[:SENSe]:SEMask:LIMits:JEITa[:MASK]");
            this.ScpiExtender.SetScpiQuery(m_JEITAStandard, "[:SENSe]:SEMask:LIMits:JEITa[:MASK]");

            // Output power defaults to LowPower, consistent with the _LowPwr tables loaded for
            // JEITA AutoSense and ISDB-Tsb.
            m_outputPwrLevel_ISDBT = new EnumParameter<enumOutputPwrLevelForISDBT>(false);
            m_outputPwrLevel_ISDBT.Key = "OutputPwrLevelForISDBT";
            m_outputPwrLevel_ISDBT.DefaultValue = enumOutputPwrLevelForISDBT.LowPower;
            m_outputPwrLevel_ISDBT.Value = m_outputPwrLevel_ISDBT.DefaultValue;
            m_outputPwrLevel_ISDBT.SaveRecallType = ParamSaveRecallType.Saved | ParamSaveRecallType.Recallable;
            m_outputPwrLevel_ISDBT.Members.Add(new EnumMemberInfo(enumOutputPwrLevelForISDBT.LowPower, "LowPower", "LOWPower", 0, true, true));
            m_outputPwrLevel_ISDBT.Members.Add(new EnumMemberInfo(enumOutputPwrLevelForISDBT.MiddlePower, "MiddlePower", "MIDPower", 1, true, true));
            m_outputPwrLevel_ISDBT.Members.Add(new EnumMemberInfo(enumOutputPwrLevelForISDBT.HighPower, "HighPower", "HIGPower", 2, true, true));
            // Both SCPI strings are null here, unlike the other two selectors, which get
            // :SEMask:LIMits paths.
            this.ScpiExtender.SetScpiCommand(m_outputPwrLevel_ISDBT, null);
            this.ScpiExtender.SetScpiQuery(m_outputPwrLevel_ISDBT, null);

            // Center frequency step
            m_centerFrequencyStep.DefaultValue = 6e6;

            #region SEM parameters for ISDBT
            // Each temp array follows one pattern: size to NUM_OF_OFFSETS, set the key and
            // save/recall flags, then write the same literal to DefaultValue and Value per index.
            // The per-index lines address indices 0 to 5, so they need NUM_OF_OFFSETS of at least
            // 6, and a changed default must be edited on both its DefaultValue and Value lines.
            m_OffsetStartFreqArrayBTS_TmpForISDBT = new FrequencyParameterArray();
            m_OffsetStartFreqArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetStartFreqArrayBTS_TmpForISDBT.Key = "OffsetStartFreqBTSTmp_ISDBT";
            m_OffsetStartFreqArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            // Default Manual offsets form contiguous bands: offset 0 spans 2.79 to 2.86 MHz,
            // offset 1 spans 2.86 to 3.0 MHz, offset 2 spans 3.0 to 4.36 MHz and offset 3 spans
            // 4.36 to 15 MHz. Each start equals the previous stop. Offsets 4 and 5 span 6 to 15
            // MHz and are off by default.
            m_OffsetStartFreqArrayBTS_TmpForISDBT[0].DefaultValue = 2.79e6;
            m_OffsetStartFreqArrayBTS_TmpForISDBT[1].DefaultValue = 2.86e6;
            m_OffsetStartFreqArrayBTS_TmpForISDBT[2].DefaultValue = 3.0e6;
            m_OffsetStartFreqArrayBTS_TmpForISDBT[3].DefaultValue = 4.36e6;
            m_OffsetStartFreqArrayBTS_TmpForISDBT[4].DefaultValue = 6.0e6;
            m_OffsetStartFreqArrayBTS_TmpForISDBT[5].DefaultValue = 6.0e6;

            m_OffsetStartFreqArrayBTS_TmpForISDBT[0].Value = 2.79e6;
            m_OffsetStartFreqArrayBTS_TmpForISDBT[1].Value = 2.86e6;
            m_OffsetStartFreqArrayBTS_TmpForISDBT[2].Value = 3.0e6;
            m_OffsetStartFreqArrayBTS_TmpForISDBT[3].Value = 4.36e6;
            m_OffsetStartFreqArrayBTS_TmpForISDBT[4].Value = 6.0e6;
            m_OffsetStartFreqArrayBTS_TmpForISDBT[5].Value = 6.0e6;

            m_OffsetStopFreqArrayBTS_TmpForISDBT = new FrequencyParameterArray();
            m_OffsetStopFreqArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetStopFreqArrayBTS_TmpForISDBT.Key = "OffsetStopFreqBTSTmp_ISDBT";
            m_OffsetStopFreqArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            m_OffsetStopFreqArrayBTS_TmpForISDBT[0].DefaultValue = 2.86e6;
            m_OffsetStopFreqArrayBTS_TmpForISDBT[1].DefaultValue = 3.0e6;
            m_OffsetStopFreqArrayBTS_TmpForISDBT[2].DefaultValue = 4.36e6;
            m_OffsetStopFreqArrayBTS_TmpForISDBT[3].DefaultValue = 15.0e6;
            m_OffsetStopFreqArrayBTS_TmpForISDBT[4].DefaultValue = 15.0e6;
            m_OffsetStopFreqArrayBTS_TmpForISDBT[5].DefaultValue = 15.0e6;

            m_OffsetStopFreqArrayBTS_TmpForISDBT[0].Value = 2.86e6;
            m_OffsetStopFreqArrayBTS_TmpForISDBT[1].Value = 3.0e6;
            m_OffsetStopFreqArrayBTS_TmpForISDBT[2].Value = 4.36e6;
            m_OffsetStopFreqArrayBTS_TmpForISDBT[3].Value = 15.0e6;
            m_OffsetStopFreqArrayBTS_TmpForISDBT[4].Value = 15.0e6;
            m_OffsetStopFreqArrayBTS_TmpForISDBT[5].Value = 15.0e6;

            m_OffsetStateArrayBTS_TmpForISDBT = new BooleanParameterArray();
            m_OffsetStateArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetStateArrayBTS_TmpForISDBT.Key = "OffsetStateBTSTmp_ISDBT";
            m_OffsetStateArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            // Only offsets 0 to 3 are enabled by default, so the default Manual mask covers the
            // four contiguous bands and leaves the overlapping 6 to 15 MHz entries off.
            m_OffsetStateArrayBTS_TmpForISDBT[0].DefaultValue = true;
            m_OffsetStateArrayBTS_TmpForISDBT[1].DefaultValue = true;
            m_OffsetStateArrayBTS_TmpForISDBT[2].DefaultValue = true;
            m_OffsetStateArrayBTS_TmpForISDBT[3].DefaultValue = true;
            m_OffsetStateArrayBTS_TmpForISDBT[4].DefaultValue = false;
            m_OffsetStateArrayBTS_TmpForISDBT[5].DefaultValue = false;

            m_OffsetStateArrayBTS_TmpForISDBT[0].Value = true;
            m_OffsetStateArrayBTS_TmpForISDBT[1].Value = true;
            m_OffsetStateArrayBTS_TmpForISDBT[2].Value = true;
            m_OffsetStateArrayBTS_TmpForISDBT[3].Value = true;
            m_OffsetStateArrayBTS_TmpForISDBT[4].Value = false;
            m_OffsetStateArrayBTS_TmpForISDBT[5].Value = false;

            m_OffsetSweepTimeArrayBTS_TmpForISDBT = new TimeParameterArray();
            m_OffsetSweepTimeArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetSweepTimeArrayBTS_TmpForISDBT.Key = "OffsetSweepTimeBTSTmp_ISDBT";
            m_OffsetSweepTimeArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            // All six saved sweep times default to 1 ms, and the auto flags that follow default to
            // true.
            m_OffsetSweepTimeArrayBTS_TmpForISDBT[0].DefaultValue = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForISDBT[1].DefaultValue = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForISDBT[2].DefaultValue = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForISDBT[3].DefaultValue = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForISDBT[4].DefaultValue = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForISDBT[5].DefaultValue = 1e-3;

            m_OffsetSweepTimeArrayBTS_TmpForISDBT[0].Value = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForISDBT[1].Value = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForISDBT[2].Value = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForISDBT[3].Value = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForISDBT[4].Value = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForISDBT[5].Value = 1e-3;

            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT = new BooleanParameterArray();
            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT.Key = "OffsetSweepTimeAutoBTSTmp_ISDBT";
            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[0].DefaultValue = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[1].DefaultValue = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[2].DefaultValue = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[3].DefaultValue = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[4].DefaultValue = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[5].DefaultValue = true;

            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[0].Value = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[1].Value = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[2].Value = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[3].Value = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[4].Value = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[5].Value = true;

            m_OffsetResolutionBWArrayBTS_TmpForISDBT = new FrequencyParameterArray();
            m_OffsetResolutionBWArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetResolutionBWArrayBTS_TmpForISDBT.Key = "OffsetRbwBTSTmp_ISDBT";
            m_OffsetResolutionBWArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            // Saved RBW defaults to 10 kHz with auto off, VBW to 300 Hz with auto off, and the
            // VBW/RBW ratio to 10 with auto off.
            m_OffsetResolutionBWArrayBTS_TmpForISDBT[0].DefaultValue = 10e3;
            m_OffsetResolutionBWArrayBTS_TmpForISDBT[1].DefaultValue = 10e3;
            m_OffsetResolutionBWArrayBTS_TmpForISDBT[2].DefaultValue = 10e3;
            m_OffsetResolutionBWArrayBTS_TmpForISDBT[3].DefaultValue = 10e3;
            m_OffsetResolutionBWArrayBTS_TmpForISDBT[4].DefaultValue = 10e3;
            m_OffsetResolutionBWArrayBTS_TmpForISDBT[5].DefaultValue = 10e3;

            m_OffsetResolutionBWArrayBTS_TmpForISDBT[0].Value = 10e3;
            m_OffsetResolutionBWArrayBTS_TmpForISDBT[1].Value = 10e3;
            m_OffsetResolutionBWArrayBTS_TmpForISDBT[2].Value = 10e3;
            m_OffsetResolutionBWArrayBTS_TmpForISDBT[3].Value = 10e3;
            m_OffsetResolutionBWArrayBTS_TmpForISDBT[4].Value = 10e3;
            m_OffsetResolutionBWArrayBTS_TmpForISDBT[5].Value = 10e3;

            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT = new BooleanParameterArray();
            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT.Key = "OffsetRbwAutoBTSTmp_ISDBT";
            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[0].DefaultValue = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[1].DefaultValue = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[2].DefaultValue = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[3].DefaultValue = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[4].DefaultValue = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[5].DefaultValue = false;

            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[0].Value = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[1].Value = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[2].Value = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[3].Value = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[4].Value = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[5].Value = false;

            m_OffsetMeasBWArrayBTS_TmpForISDBT = new IntParameterArray();
            m_OffsetMeasBWArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetMeasBWArrayBTS_TmpForISDBT.Key = "OffsetMbwBTSTmp_ISDBT";
            m_OffsetMeasBWArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            // Measurement bandwidth is an integer array, unlike the frequency-valued RBW and VBW,
            // and defaults to 1 for every offset.
            m_OffsetMeasBWArrayBTS_TmpForISDBT[0].DefaultValue = 1;
            m_OffsetMeasBWArrayBTS_TmpForISDBT[1].DefaultValue = 1;
            m_OffsetMeasBWArrayBTS_TmpForISDBT[2].DefaultValue = 1;
            m_OffsetMeasBWArrayBTS_TmpForISDBT[3].DefaultValue = 1;
            m_OffsetMeasBWArrayBTS_TmpForISDBT[4].DefaultValue = 1;
            m_OffsetMeasBWArrayBTS_TmpForISDBT[5].DefaultValue = 1;

            m_OffsetMeasBWArrayBTS_TmpForISDBT[0].Value = 1;
            m_OffsetMeasBWArrayBTS_TmpForISDBT[1].Value = 1;
            m_OffsetMeasBWArrayBTS_TmpForISDBT[2].Value = 1;
            m_OffsetMeasBWArrayBTS_TmpForISDBT[3].Value = 1;
            m_OffsetMeasBWArrayBTS_TmpForISDBT[4].Value = 1;
            m_OffsetMeasBWArrayBTS_TmpForISDBT[5].Value = 1;

            m_OffsetVideoBWArrayBTS_TmpForISDBT = new FrequencyParameterArray();
            m_OffsetVideoBWArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetVideoBWArrayBTS_TmpForISDBT.Key = "OffsetVbwBTSTmp_ISDBT";
            m_OffsetVideoBWArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            m_OffsetVideoBWArrayBTS_TmpForISDBT[0].DefaultValue = 300;
            m_OffsetVideoBWArrayBTS_TmpForISDBT[1].DefaultValue = 300;
            m_OffsetVideoBWArrayBTS_TmpForISDBT[2].DefaultValue = 300;
            m_OffsetVideoBWArrayBTS_TmpForISDBT[3].DefaultValue = 300;
            m_OffsetVideoBWArrayBTS_TmpForISDBT[4].DefaultValue = 300;
            m_OffsetVideoBWArrayBTS_TmpForISDBT[5].DefaultValue = 300;

            m_OffsetVideoBWArrayBTS_TmpForISDBT[0].Value = 300;
            m_OffsetVideoBWArrayBTS_TmpForISDBT[1].Value = 300;
            m_OffsetVideoBWArrayBTS_TmpForISDBT[2].Value = 300;
            m_OffsetVideoBWArrayBTS_TmpForISDBT[3].Value = 300;
            m_OffsetVideoBWArrayBTS_TmpForISDBT[4].Value = 300;
            m_OffsetVideoBWArrayBTS_TmpForISDBT[5].Value = 300;

            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT = new BooleanParameterArray();
            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT.Key = "OffsetVbwAutoBTSTmp_ISDBT";
            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[0].DefaultValue = false;
            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[1].DefaultValue = false;
            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[2].DefaultValue = false;
            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[3].DefaultValue = false;
            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[4].DefaultValue = false;
            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[5].DefaultValue = false;

            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[0].Value = false;
            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[1].Value = false;
            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[2].Value = false;
            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[3].Value = false;
            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[4].Value = false;
            m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[5].Value = false;

            m_OffsetVbwRbwRatioArrayBTS_TmpForISDBT = new DoubleParameterArray();
            // Unlike the arrays above, this one takes a single array-wide default of 10 before
            // sizing, and a loop then copies it into each element, so it needs no per-index lines
            // for any offset count.
            m_OffsetVbwRbwRatioArrayBTS_TmpForISDBT.DefaultValue = 10;
            m_OffsetVbwRbwRatioArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            for (int i=0;i<NUM_OF_OFFSETS;i++)
            {
                m_OffsetVbwRbwRatioArrayBTS_TmpForISDBT[i].Value = m_OffsetVbwRbwRatioArrayBTS_TmpForISDBT.DefaultValue;
            }
            m_OffsetVbwRbwRatioArrayBTS_TmpForISDBT.Key = "OffsetVbwRbwRatioBTSTmp_ISDBT";
            m_OffsetVbwRbwRatioArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            m_OffsetVbwRbwRatioAutoArrayBTS_TmpForISDBT = new BooleanParameterArray();
            m_OffsetVbwRbwRatioAutoArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetVbwRbwRatioAutoArrayBTS_TmpForISDBT.DefaultValue = false;
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                m_OffsetVbwRbwRatioAutoArrayBTS_TmpForISDBT[i].Value = m_OffsetVbwRbwRatioAutoArrayBTS_TmpForISDBT.DefaultValue;
            }
            m_OffsetVbwRbwRatioAutoArrayBTS_TmpForISDBT.Key = "OffsetVbwRbwRatioAutoBTSTmp_ISDBT";
            m_OffsetVbwRbwRatioAutoArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            // Absolute limits default to 50.0 at both start and stop for every offset.
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT = new AmplitudeParameterArray();
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT.Key = "OffsetLimitAbsStartBTSTmp_ISDBT";
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[0].DefaultValue = 50.0;
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[1].DefaultValue = 50.0;
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[2].DefaultValue = 50.0;
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[3].DefaultValue = 50.0;
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[4].DefaultValue = 50.0;
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[5].DefaultValue = 50.0;

            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[0].Value = 50.0;
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[1].Value = 50.0;
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[2].Value = 50.0;
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[3].Value = 50.0;
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[4].Value = 50.0;
            m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[5].Value = 50.0;

            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT = new AmplitudeParameterArray();
            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT.Key = "OffsetLimitAbsStopBTSTmp_ISDBT";
            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[0].DefaultValue = 50.0;
            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[1].DefaultValue = 50.0;
            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[2].DefaultValue = 50.0;
            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[3].DefaultValue = 50.0;
            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[4].DefaultValue = 50.0;
            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[5].DefaultValue = 50.0;

            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[0].Value = 50.0;
            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[1].Value = 50.0;
            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[2].Value = 50.0;
            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[3].Value = 50.0;
            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[4].Value = 50.0;
            m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[5].Value = 50.0;

            m_OffsetLimitRelStartArrayBTS_TmpForISDBT = new RelativeAmplitudeParameterArray();
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT.Key = "OffsetLimitRelStartBTSTmp_ISDBT";
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            // Relative limit defaults step down: offset 0 runs from -27.4 to -47.4, offset 1 from
            // -47.4 to -54.4, and offset 2 from -54.4 to -77.4. Offsets 3 to 5 stay flat at -77.4.
            // Each stop equals the next offset's start, so the default line has no jumps between
            // bands.
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT[0].DefaultValue = -27.4;
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT[1].DefaultValue = -47.4;
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT[2].DefaultValue = -54.4;
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT[3].DefaultValue = -77.4;
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT[4].DefaultValue = -77.4;
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT[5].DefaultValue = -77.4;

            m_OffsetLimitRelStartArrayBTS_TmpForISDBT[0].Value = -27.4;
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT[1].Value = -47.4;
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT[2].Value = -54.4;
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT[3].Value = -77.4;
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT[4].Value = -77.4;
            m_OffsetLimitRelStartArrayBTS_TmpForISDBT[5].Value = -77.4;

            m_OffsetLimitRelStopArrayBTS_TmpForISDBT = new RelativeAmplitudeParameterArray();
            m_OffsetLimitRelStopArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetLimitRelStopArrayBTS_TmpForISDBT.Key = "OffsetLimitRelStopBTSTmp_ISDBT";
            m_OffsetLimitRelStopArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            m_OffsetLimitRelStopArrayBTS_TmpForISDBT[0].DefaultValue = -47.4;
            m_OffsetLimitRelStopArrayBTS_TmpForISDBT[1].DefaultValue = -54.4;
            m_OffsetLimitRelStopArrayBTS_TmpForISDBT[2].DefaultValue = -77.4;
            m_OffsetLimitRelStopArrayBTS_TmpForISDBT[3].DefaultValue = -77.4;
            m_OffsetLimitRelStopArrayBTS_TmpForISDBT[4].DefaultValue = -77.4;
            m_OffsetLimitRelStopArrayBTS_TmpForISDBT[5].DefaultValue = -77.4;

            m_OffsetLimitRelStopArrayBTS_TmpForISDBT[0].Value = -47.4;
            m_OffsetLimitRelStopArrayBTS_TmpForISDBT[1].Value = -54.4;
            m_OffsetLimitRelStopArrayBTS_TmpForISDBT[2].Value = -77.4;
            m_OffsetLimitRelStopArrayBTS_TmpForISDBT[3].Value = -77.4;
            m_OffsetLimitRelStopArrayBTS_TmpForISDBT[4].Value = -77.4;
            m_OffsetLimitRelStopArrayBTS_TmpForISDBT[5].Value = -77.4;

            // Both stop-limit auto flag arrays default to false for every offset.
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT = new BooleanParameterArray();
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT.Key = "OffsetLimitAbsStopAutoBTSTmp_ISDBT";
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[0].DefaultValue = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[1].DefaultValue = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[2].DefaultValue = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[3].DefaultValue = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[4].DefaultValue = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[5].DefaultValue = false;

            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[0].Value = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[1].Value = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[2].Value = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[3].Value = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[4].Value = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[5].Value = false;

            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT = new BooleanParameterArray();
            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT.Key = "OffsetLimitRelStopAutoBTSTmp_ISDBT";
            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;

            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[0].DefaultValue = false;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[1].DefaultValue = false;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[2].DefaultValue = false;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[3].DefaultValue = false;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[4].DefaultValue = false;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[5].DefaultValue = false;

            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[0].Value = false;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[1].Value = false;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[2].Value = false;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[3].Value = false;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[4].Value = false;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[5].Value = false;

            // Created through EasyCreateEnumParameterArray with FailMask.None and true. The array
            // default is then changed to FailMask.Absolute, and the loop writes it into each
            // element's Value, so every saved offset starts as Absolute.
            m_OffsetLimitFailMaskArrayBTS_TmpForISDBT = EnumParameterArray<FailMask>.EasyCreateEnumParameterArray(FailMask.None, true);
            m_OffsetLimitFailMaskArrayBTS_TmpForISDBT.Size = NUM_OF_OFFSETS;
            m_OffsetLimitFailMaskArrayBTS_TmpForISDBT.DefaultValue = FailMask.Absolute;
            m_OffsetLimitFailMaskArrayBTS_TmpForISDBT.Key = "OffsetLimitFailMaskBTSTmp_ISDBT";
            m_OffsetLimitFailMaskArrayBTS_TmpForISDBT.SaveRecallType = ParamSaveRecallType.Recallable | ParamSaveRecallType.Saved;
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                m_OffsetLimitFailMaskArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitFailMaskArrayBTS_TmpForISDBT.DefaultValue;
            }
            #endregion
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        // Dependent on the mode 
        protected override void BindModeSetupDataObjectsForEachMode()
        {
            // Both shared parameters feed the same handler, so a change to either the radio
            // standard or the segment count reruns the whole limit-selection logic in
            // RadioStandard_ValueChanged. They are looked up by the keys "Radio Std" and "Segment
            // Num".
            m_isdbtRadioStd = DataDictionary.SafeGet<IEnumParameter>("Radio Std");      // This is a shared modesetup parameter
            m_isdbtRadioStd.ValueChanged += new EventHandler(RadioStandard_ValueChanged);    // This is an action when value changed
            m_isdbtSegNum = DataDictionary.SafeGet<IIntParameter>("Segment Num");       // This is a shared modesetup parameter
            m_isdbtSegNum.ValueChanged += new EventHandler(RadioStandard_ValueChanged);        // This is an action when value changed
        }

        /// <summary>
        /// Hooks the three ISDB-T selectors after the base events; each handler returns at once
        /// unless the mode is ISDBT.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            m_limitType_ISDBT.ValueChanged += new EventHandler(LimitTypeForISDBT_ValueChanged);
            m_outputPwrLevel_ISDBT.ValueChanged += new EventHandler(OutputPwrLevelForISDBT_ValueChanged);
            m_JEITAStandard.ValueChanged += new EventHandler(JEITAStandard_ValueChanged);
        }

        /// <summary>
        /// Adds DVB dependency rules and then ISDB-T rules to _dependencyResolver after the base
        /// ones. These are the rules that DeferResolve and Resolve hold back during the bulk writes
        /// further down.
        /// </summary>
        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, this.DataDictionary);
            ISDBTUtilities.AddDependencyInfo(this._dependencyResolver, this.DataDictionary, this);
        }

        public override void ConstructRelationWithMac(string appName)
        {
            base.ConstructRelationWithMac(appName);
            // do nothing
        }

        /// <summary>
        /// Recomputes the MacMeas flags from current values. IsJEITA needs both limit type JEITA
        /// and mask AutoSense, so JEITA with a fixed 30, 40 or 50 dB mask gives false.
        /// </summary>
        protected override void ResetMacParametersOnSetup()
        {
            base.ResetMacParametersOnSetup();
             try
             {
                MacMeas.IsISDBTMode = (MeasMode)m_measMode.Value == MeasMode.ISDBT;
                MacMeas.IsJEITA = (LimitTypeForISDBT)m_limitType_ISDBT.Value == LimitTypeForISDBT.JEITA && (enumJEITAStandard)m_JEITAStandard.Value == enumJEITAStandard.AutoSense;
                MacMeas.IsTSB = (LimitTypeForISDBT)m_limitType_ISDBT.Value == LimitTypeForISDBT.ISDBTsb;
                // IsOneSeg and IsThreeSeg follow the segment count whatever the limit type; a
                // count of 13 or 33 leaves both false. IsTmm is not touched here.
                MacMeas.IsOneSeg = m_isdbtSegNum.Value == 1;
                MacMeas.IsThreeSeg = m_isdbtSegNum.Value == 3;
             }
             catch (Exception e)
             {
                 // An exception while setting the flags is published to the message logger as an
                 // error and swallowed, so setup continues with whichever flags were assigned
                 // before the failure.
                 BriroDor.SystemInternal.MessageLogger.Instance.Publish("ISDBT SemMeasurement.ResetMacParametersOnSetup", System.Diagnostics.EventLogEntryType.Error, e.Message.ToString());
             }
        }

        // Default values for or preset values for specific default setup in global or local variable. 
        protected override void OverrideDefaultValuesForEachMode()
        {
            // Presets from the JEITA low-power 6 MHz table, matching the defaults of limit type
            // JEITA, mask AutoSense and output LowPower. The second argument is true here, whereas
            // SetOffsetLimitParams_ISDBT passes false.
            SetRadioStdDependentPresetValues(RadioStandardOnSem.RadioStdHashtableISDBTBw6MHz_JEITA_LowPwr, true);
        }

        /// <summary>
        /// Handles changes to both the radio standard and the segment count. It resets the saved
        /// Manual offsets to defaults, then raises m_causedByModeSetupChanging and picks a limit
        /// type from the segment count. The limit-type handler then does not copy the live offsets
        /// over those defaults when leaving Manual.
        /// </summary>
        protected override void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            // Does nothing outside ISDBT mode: no reset, no flag and no limit-type change.
            if ((MeasMode)m_measMode.Value != MeasMode.ISDBT)
                return;

            // Resetting before the limit type changes means a later switch to Manual, including
            // the 33-segment case below, recalls the default Manual offsets rather than the user's
            // earlier ones.
            PresetUserManualSettingParams_ISDBT();

            // Must be true before any limit type is assigned below, because the store step in
            // SetOffsetLimitParams_ISDBT checks it when the limit-type handler runs.
            m_causedByModeSetupChanging = true;

            // PreviousValue below is the segment count before its most recent change, and it
            // decides whether the move is between the two ISDB-Tsb counts.
            switch (m_isdbtSegNum.Value)
            {
                // For one segment, coming from any count other than 3 assigns ISDBTsb. Coming from
                // 3 calls SetOffsetLimitParams_ISDBT directly, so the one-segment table replaces
                // the three-segment one without a limit-type assignment. Example: 3 to 1 takes the
                // direct call, while 13 to 1 assigns ISDBTsb.
                case 1:
                    if (m_isdbtSegNum.PreviousValue != 3)
                        m_limitType_ISDBT.Value = LimitTypeForISDBT.ISDBTsb;
                    else
                        SetOffsetLimitParams_ISDBT();
                    break;
                // Mirror of the one-segment case: coming from 1 the call is direct, and from any
                // other count ISDBTsb is assigned.
                case 3:
                    if (m_isdbtSegNum.PreviousValue != 1)
                        m_limitType_ISDBT.Value = LimitTypeForISDBT.ISDBTsb;
                    else
                        SetOffsetLimitParams_ISDBT();
                    break;
                // Thirteen segments select JEITA and 33 select Manual; any other count leaves the
                // limit type as it was.
                case 13:
                    m_limitType_ISDBT.Value = LimitTypeForISDBT.JEITA;
                    break;
                case 33:
                    m_limitType_ISDBT.Value = LimitTypeForISDBT.Manual;
                    break;
            }
            // Cleared here as well as at the end of SetOffsetLimitParams_ISDBT, so it is also
            // cleared when that method returns early or is never reached.
            m_causedByModeSetupChanging = false;
        }


        /// <summary>
        /// Runs the base preset, replays the radio-standard logic and then resets the saved Manual
        /// offsets again.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            // Outside ISDBT mode this call returns at once, so limit selection is replayed only in
            // ISDBT mode.
            RadioStandard_ValueChanged(this, EventArgs.Empty);

            // This second reset also runs outside ISDBT mode, where RadioStandard_ValueChanged
            // skipped its own reset, so the saved Manual offsets are at their defaults after every
            // preset.
            PresetUserManualSettingParams_ISDBT();
        }

        /// <summary>
        /// Guards on mode, then reapplies the relative limits for the new power level.
        /// </summary>
        private void OutputPwrLevelForISDBT_ValueChanged(object sender, EventArgs e)
        {
            if ((MeasMode)m_measMode.Value != MeasMode.ISDBT)
                return;

            // Unlike the limit-type and JEITA handlers, this path loads no preset table and does
            // not call AbortAndRestart; it only rewrites relative start and stop limits.
            SetRelLimits_ISDBT();
        }
        /// <summary>
        /// Writes six relative start and stop limits straight into the base arrays, chosen by limit
        /// type, output power and, for ISDB-Tsb, segment count. Nothing is written for the ABNT
        /// types, for Manual, or for ISDB-Tsb with a count other than 1 or 3. Being private, it is
        /// called only from the output-power handler.
        /// </summary>
        private void SetRelLimits_ISDBT()
        {
            // Defers dependency resolution only if it is not already deferred, and resolves at the
            // end only in that case, so a caller that deferred first keeps control of when the
            // rules run.
            bool suppressUpdates = !this._dependencyResolver.IsDeferResolve;
            if (suppressUpdates)
                this._dependencyResolver.DeferResolve();

            switch ((LimitTypeForISDBT)m_limitType_ISDBT.Value)
            {
                case LimitTypeForISDBT.JEITA:
                    // The JEITA rows depend only on output power; the JEITA mask selection does
                    // not affect them.
                    switch ((enumOutputPwrLevelForISDBT)m_outputPwrLevel_ISDBT.Value)
                    {
                        case enumOutputPwrLevelForISDBT.LowPower:
                            // Each row has six entries for indices 0 to 5. Offsets 0 to 2 step
                            // down, offset 2 ends at the floor that offset 3 holds flat, and
                            // offsets 4 and 5 get 50.0 at both ends. Here the floor is -57.4.
                            double[] OffsetLimitRelStart_JEITA_LowPower = { -27.4, -47.4, -54.4, -57.4, 50.0, 50.0 };
                            double[] OffsetLimitRelStop_JEITA_LowPower = { -47.4, -54.4, -57.4, -57.4, 50.0, 50.0 };
                            for (int i = 0; i < OffsetLimitRelStart_JEITA_LowPower.Length; i++)
                            {
                                m_OffsetLimitRelStartArrayBTS[i].Value = OffsetLimitRelStart_JEITA_LowPower[i];
                                m_OffsetLimitRelStopArrayBTS[i].Value = OffsetLimitRelStop_JEITA_LowPower[i];
                            }
                            break;
                        case enumOutputPwrLevelForISDBT.MiddlePower:
                            // The middle-power floor follows the channel power reference: -73.4 -
                            // (m_ChanPwrRef - 30), so 30 gives -73.4 and 40 gives -83.4. The rows
                            // are computed from m_ChanPwrRef.Value at the time of the call.
                            double[] OffsetLimitRelStart_JEITA_MidPower = { -27.4, -47.4, -54.4, (-73.4 - (m_ChanPwrRef.Value - 30.0)), 50.0, 50.0 };
                            double[] OffsetLimitRelStop_JEITA_MidPower = { -47.4, -54.4, (-73.4 - (m_ChanPwrRef.Value - 30.0)), (-73.4 - (m_ChanPwrRef.Value - 30.0)), 50.0, 50.0 };
                            for (int i = 0; i < OffsetLimitRelStart_JEITA_MidPower.Length; i++)
                            {
                                m_OffsetLimitRelStartArrayBTS[i].Value = OffsetLimitRelStart_JEITA_MidPower[i];
                                m_OffsetLimitRelStopArrayBTS[i].Value = OffsetLimitRelStop_JEITA_MidPower[i];
                            }
                            break;
                        case enumOutputPwrLevelForISDBT.HighPower:
                            // High power uses a fixed floor of -77.4, the same value as the saved
                            // Manual relative-limit defaults.
                            double[] OffsetLimitRelStart_JEITA_HighPower = { -27.4, -47.4, -54.4, -77.4, 50.0, 50.0 };
                            double[] OffsetLimitRelStop_JEITA_HighPower = { -47.4, -54.4, -77.4, -77.4, 50.0, 50.0 };
                            for (int i = 0; i < OffsetLimitRelStart_JEITA_HighPower.Length; i++)
                            {
                                m_OffsetLimitRelStartArrayBTS[i].Value = OffsetLimitRelStart_JEITA_HighPower[i];
                                m_OffsetLimitRelStopArrayBTS[i].Value = OffsetLimitRelStop_JEITA_HighPower[i];
                            }
                            break;
                    }
                    break;
                case LimitTypeForISDBT.ISDBTsb:
                    // A segment count other than 1 or 3 matches no case here, so the relative
                    // limits keep their previous values.
                    switch (m_isdbtSegNum.Value)
                    {
                        case 1:
                            switch ((enumOutputPwrLevelForISDBT)m_outputPwrLevel_ISDBT.Value)
                            {
                                case enumOutputPwrLevelForISDBT.LowPower:
                                    // The one-segment low-power row starts at -16.3 and steps to
                                    // -36.3 and -46.3 before a floor of -52.0.
                                    double[] OffsetLimitRelStart_TSB_1Seg_LowPower = { -16.3, -36.3, -46.3, -52.0, 50.0, 50.0 };
                                    double[] OffsetLimitRelStop_TSB_1Seg_LowPower = { -36.3, -46.3, -52.0, -52.0, 50.0, 50.0 };
                                    for (int i = 0; i < OffsetLimitRelStart_TSB_1Seg_LowPower.Length; i++)
                                    {
                                        m_OffsetLimitRelStartArrayBTS[i].Value = OffsetLimitRelStart_TSB_1Seg_LowPower[i];
                                        m_OffsetLimitRelStopArrayBTS[i].Value = OffsetLimitRelStop_TSB_1Seg_LowPower[i];
                                    }
                                    break;
                                case enumOutputPwrLevelForISDBT.MiddlePower:
                                    // One-segment middle power scales the floor by 0.56 per unit
                                    // of m_ChanPwrRef above 30, using -53.6 - 0.56 * (m_ChanPwrRef
                                    // - 30). At 30 the floor is -53.6, and at 40 it is -53.6 - 5.6
                                    // = -59.2.
                                    double[] OffsetLimitRelStart_TSB_1Seg_MidPower = { -16.3, -36.3, -46.3, (-53.6 - 0.56 * (m_ChanPwrRef.Value - 30.0)), 50.0, 50.0 };
                                    double[] OffsetLimitRelStop_TSB_1Seg_MidPower = { -36.3, -46.3, (-53.6 - 0.56 * (m_ChanPwrRef.Value - 30.0)), (-53.6 - 0.56 * (m_ChanPwrRef.Value - 30.0)), 50.0, 50.0 };
                                    for (int i = 0; i < OffsetLimitRelStart_TSB_1Seg_MidPower.Length; i++)
                                    {
                                        m_OffsetLimitRelStartArrayBTS[i].Value = OffsetLimitRelStart_TSB_1Seg_MidPower[i];
                                        m_OffsetLimitRelStopArrayBTS[i].Value = OffsetLimitRelStop_TSB_1Seg_MidPower[i];
                                    }
                                    break;
                                case enumOutputPwrLevelForISDBT.HighPower:
                                    // One-segment high power uses a fixed floor of -57.6.
                                    double[] OffsetLimitRelStart_TSB_1Seg_HighPower = { -16.3, -36.3, -46.3, -57.6, 50.0, 50.0 };
                                    double[] OffsetLimitRelStop_TSB_1Seg_HighPower = { -36.3, -46.3, -57.6, -57.6, 50.0, 50.0 };
                                    for (int i = 0; i < OffsetLimitRelStart_TSB_1Seg_HighPower.Length; i++)
                                    {
                                        m_OffsetLimitRelStartArrayBTS[i].Value = OffsetLimitRelStart_TSB_1Seg_HighPower[i];
                                        m_OffsetLimitRelStopArrayBTS[i].Value = OffsetLimitRelStop_TSB_1Seg_HighPower[i];
                                    }
                                    break;
                            }
                            break;
                        case 3:
                            switch ((enumOutputPwrLevelForISDBT)m_outputPwrLevel_ISDBT.Value)
                            {
                                case enumOutputPwrLevelForISDBT.LowPower:
                                    // Three-segment rows start at -21.0 and step to -41.0 and
                                    // -51.0, with a low-power floor of -61.0.
                                    double[] OffsetLimitRelStart_TSB_3Seg_LowPower = { -21.0, -41.0, -51.0, -61.0, 50.0, 50.0 };
                                    double[] OffsetLimitRelStop_TSB_3Seg_LowPower = { -41.0, -51.0, -61.0, -61.0, 50.0, 50.0 };
                                    for (int i = 0; i < OffsetLimitRelStart_TSB_3Seg_LowPower.Length; i++)
                                    {
                                        m_OffsetLimitRelStartArrayBTS[i].Value = OffsetLimitRelStart_TSB_3Seg_LowPower[i];
                                        m_OffsetLimitRelStopArrayBTS[i].Value = OffsetLimitRelStop_TSB_3Seg_LowPower[i];
                                    }
                                    break;
                                case enumOutputPwrLevelForISDBT.MiddlePower:
                                    // Three-segment middle power is -61.0 - (m_ChanPwrRef - 30) -
                                    // 10*log10(0.5). Because 10*log10(0.5) is about -3.01, the
                                    // last term adds about 3.01. At 40 the floor is -61.0 - 10 +
                                    // 3.01, about -67.99; at 30 it is about -57.99.
                                    double[] OffsetLimitRelStart_TSB_3Seg_MidPower = { -21.0, -41.0, -51.0, (-61.0 - (m_ChanPwrRef.Value - 30.0)) - 10.0 * Math.Log10(0.5), 50.0, 50.0 };
                                    double[] OffsetLimitRelStop_TSB_3Seg_MidPower = { -41.0, -51.0, (-61.0 - (m_ChanPwrRef.Value - 30.0)) - 10.0 * Math.Log10(0.5), (-61.0 - (m_ChanPwrRef.Value - 30.0)) - 10.0 * Math.Log10(0.5), 50.0, 50.0 };
                                    for (int i = 0; i < OffsetLimitRelStart_TSB_3Seg_MidPower.Length; i++)
                                    {
                                        m_OffsetLimitRelStartArrayBTS[i].Value = OffsetLimitRelStart_TSB_3Seg_MidPower[i];
                                        m_OffsetLimitRelStopArrayBTS[i].Value = OffsetLimitRelStop_TSB_3Seg_MidPower[i];
                                    }
                                    break;
                                case enumOutputPwrLevelForISDBT.HighPower:
                                    // Three-segment high power uses a fixed floor of -71.0.
                                    double[] OffsetLimitRelStart_TSB_3Seg_HighPower = { -21.0, -41.0, -51.0, -71.0, 50.0, 50.0 };
                                    double[] OffsetLimitRelStop_TSB_3Seg_HighPower = { -41.0, -51.0, -71.0, -71.0, 50.0, 50.0 };
                                    for (int i = 0; i < OffsetLimitRelStart_TSB_3Seg_HighPower.Length; i++)
                                    {
                                        m_OffsetLimitRelStartArrayBTS[i].Value = OffsetLimitRelStart_TSB_3Seg_HighPower[i];
                                        m_OffsetLimitRelStopArrayBTS[i].Value = OffsetLimitRelStop_TSB_3Seg_HighPower[i];
                                    }
                                    break;
                            }
                            break;
                    }
                    break;
            }
            // Resolves only if this call did the deferring, matching the check at the top.
            if (suppressUpdates)
                this._dependencyResolver.Resolve();
        }

        /// <summary>
        /// Reloads the offset table whenever the limit type changes in ISDBT mode, including the
        /// assignments made by RadioStandard_ValueChanged.
        /// </summary>
        private void LimitTypeForISDBT_ValueChanged(object sender, EventArgs e)
        {
            if ((MeasMode)m_measMode.Value != MeasMode.ISDBT)
                return;

            SetOffsetLimitParams_ISDBT();
        }

        /// <summary>
        /// A mask change reloads through the same path, but SetOffsetLimitParams_ISDBT reads the
        /// mask only for JEITA; with any other type, that type's branch simply runs again.
        /// </summary>
        private void JEITAStandard_ValueChanged(object sender, EventArgs e)
        {
            if ((MeasMode)m_measMode.Value != MeasMode.ISDBT)
                return;

            SetOffsetLimitParams_ISDBT();
        }

        /// <summary>
        /// Central limit-type switch. Each standard type checks the radio standard, may save the
        /// user's Manual offsets, picks a preset hashtable and sets the MacMeas flags; Manual
        /// restores the saved offsets instead. A chosen table is applied with dependency resolution
        /// deferred, and then the flag is cleared and the measurement is aborted and restarted.
        /// </summary>
        private void SetOffsetLimitParams_ISDBT()
        {
            Hashtable table = null;

            switch ((LimitTypeForISDBT)m_limitType_ISDBT.Value)
            {
                case LimitTypeForISDBT.JEITA:
                    // JEITA and the three ABNT types apply only when the radio standard is ISDBT.
                    // Otherwise the method returns here and skips the table, the MacMeas updates,
                    // the flag reset and AbortAndRestart.
                    if ((ISDBTModeParamStateFactory.enumRadioStd)m_isdbtRadioStd.Value != ISDBTModeParamStateFactory.enumRadioStd.ISDBT)
                        return;

                    // The live offsets are saved only when leaving Manual outside mode-setup
                    // handling, so defaults just written by PresetUserManualSettingParams_ISDBT
                    // survive. Example: a user edits offsets in Manual and then picks JEITA; the
                    // edits are copied into the _TmpForISDBT arrays and return on the next switch
                    // to Manual.
                    if ((LimitTypeForISDBT)m_limitType_ISDBT.PreviousValue == LimitTypeForISDBT.Manual && !m_causedByModeSetupChanging)
                        StoreCurrentUserManualSetting_ISDBT();

                    // AutoSense loads the JEITA low-power table and is the only case that sets
                    // IsJEITA. The fixed 30, 40 and 50 dB masks each load their own table with
                    // every MacMeas flag false.
                    switch ((enumJEITAStandard)m_JEITAStandard.Value)
                    {
                        case enumJEITAStandard.AutoSense:
                            table = RadioStandardOnSem.RadioStdHashtableISDBTBw6MHz_JEITA_LowPwr;
                            MacMeas.IsJEITA = true;
                            MacMeas.IsTSB = false;
                            MacMeas.IsOneSeg = false;
                            MacMeas.IsThreeSeg = false;
                            MacMeas.IsTmm = false;
                            break;
                        case enumJEITAStandard.J30dBMask:
                            table = RadioStandardOnSem.RadioStdHashtableISDBTBw6MHz_30dB;
                            MacMeas.IsJEITA = false;
                            MacMeas.IsTSB = false;
                            MacMeas.IsOneSeg = false;
                            MacMeas.IsThreeSeg = false;
                            MacMeas.IsTmm = false;
                            break;
                        case enumJEITAStandard.J40dBMask:
                            table = RadioStandardOnSem.RadioStdHashtableISDBTBw6MHz_40dB;
                            MacMeas.IsJEITA = false;
                            MacMeas.IsTSB = false;
                            MacMeas.IsOneSeg = false;
                            MacMeas.IsThreeSeg = false;
                            MacMeas.IsTmm = false;
                            break;
                        case enumJEITAStandard.J50dBMask:
                            table = RadioStandardOnSem.RadioStdHashtableISDBTBw6MHz_50dB;
                            MacMeas.IsJEITA = false;
                            MacMeas.IsTSB = false;
                            MacMeas.IsOneSeg = false;
                            MacMeas.IsThreeSeg = false;
                            MacMeas.IsTmm = false;
                            break;
                    }
                    break;
                // The three ABNT types share the JEITA guard and save step and differ only in
                // their table; each clears every MacMeas flag.
                case LimitTypeForISDBT.ABNTNonCritical:
                    if ((ISDBTModeParamStateFactory.enumRadioStd)m_isdbtRadioStd.Value != ISDBTModeParamStateFactory.enumRadioStd.ISDBT)
                        return;

                    if ((LimitTypeForISDBT)m_limitType_ISDBT.PreviousValue == LimitTypeForISDBT.Manual && !m_causedByModeSetupChanging)
                        StoreCurrentUserManualSetting_ISDBT();

                    table = RadioStandardOnSem.RadioStdHashtableISDBTBw6MHz_ABNT_NonCritical;
                    MacMeas.IsJEITA = false;
                    MacMeas.IsTSB = false;
                    MacMeas.IsOneSeg = false;
                    MacMeas.IsThreeSeg = false;
                    MacMeas.IsTmm = false;
                    break;
                case LimitTypeForISDBT.ABNTSubCritical:
                    if ((ISDBTModeParamStateFactory.enumRadioStd)m_isdbtRadioStd.Value != ISDBTModeParamStateFactory.enumRadioStd.ISDBT)
                        return;

                    if ((LimitTypeForISDBT)m_limitType_ISDBT.PreviousValue == LimitTypeForISDBT.Manual && !m_causedByModeSetupChanging)
                        StoreCurrentUserManualSetting_ISDBT();

                    table = RadioStandardOnSem.RadioStdHashtableISDBTBw6MHz_ABNT_SubCritical;
                    MacMeas.IsJEITA = false;
                    MacMeas.IsTSB = false;
                    MacMeas.IsOneSeg = false;
                    MacMeas.IsThreeSeg = false;
                    MacMeas.IsTmm = false;
                    break;
                case LimitTypeForISDBT.ABNTCritical:
                    if ((ISDBTModeParamStateFactory.enumRadioStd)m_isdbtRadioStd.Value != ISDBTModeParamStateFactory.enumRadioStd.ISDBT)
                        return;

                    if ((LimitTypeForISDBT)m_limitType_ISDBT.PreviousValue == LimitTypeForISDBT.Manual && !m_causedByModeSetupChanging)
                        StoreCurrentUserManualSetting_ISDBT();

                    table = RadioStandardOnSem.RadioStdHashtableISDBTBw6MHz_ABNT_Critical;
                    MacMeas.IsJEITA = false;
                    MacMeas.IsTSB = false;
                    MacMeas.IsOneSeg = false;
                    MacMeas.IsThreeSeg = false;
                    MacMeas.IsTmm = false;
                    break;
                case LimitTypeForISDBT.ISDBTsb:
                    // ISDB-Tsb requires the radio standard ISDBTsb, not ISDBT. Choosing this limit
                    // type while the radio standard is ISDBT therefore exits without loading
                    // anything.
                    if ((ISDBTModeParamStateFactory.enumRadioStd)m_isdbtRadioStd.Value != ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb)
                        return;

                    if ((LimitTypeForISDBT)m_limitType_ISDBT.PreviousValue == LimitTypeForISDBT.Manual && !m_causedByModeSetupChanging)
                        StoreCurrentUserManualSetting_ISDBT();

                    // IsJEITA, IsTSB and IsTmm are set before the segment switch, so they change
                    // even for a count other than 1 or 3. In that case no table is chosen and
                    // IsOneSeg and IsThreeSeg keep their previous values.
                    MacMeas.IsJEITA = false;
                    MacMeas.IsTSB = true;
                    MacMeas.IsTmm = false;
                    switch (m_isdbtSegNum.Value)
                    {
                        // One and three segments load their low-power tables. SetRelLimits_ISDBT
                        // is not run here, so the relative limits come from these tables until the
                        // output power changes.
                        case 1:
                            table = RadioStandardOnSem.RadioStdHashtableISDBTsb_1Segment_LowPwr;
                            MacMeas.IsOneSeg = true;
                            MacMeas.IsThreeSeg = false;
                            break;
                        case 3:
                            table = RadioStandardOnSem.RadioStdHashtableISDBTsb_3Segment_LowPwr;
                            MacMeas.IsOneSeg = false;
                            MacMeas.IsThreeSeg = true;
                            break;
                    }
                    break;
                case LimitTypeForISDBT.Manual:
                    // Entering Manual from another type restores the saved offsets; if the
                    // previous value was already Manual, the live arrays are left as they are. No
                    // radio-standard check guards this branch.
                    if ((LimitTypeForISDBT)m_limitType_ISDBT.PreviousValue != LimitTypeForISDBT.Manual)
                    {
                        RecallUserManualSetting_ISDBT();
                    }
                    MacMeas.IsJEITA = false;
                    MacMeas.IsTSB = false;
                    MacMeas.IsOneSeg = false;
                    MacMeas.IsThreeSeg = false;
                    MacMeas.IsTmm = false;
                    break;
            }

            // table stays null for Manual and for ISDB-Tsb with an unhandled segment count, so
            // those paths skip the preset but still reach AbortAndRestart.
            if (table != null)
            {
                bool suppressUpdates = !this._dependencyResolver.IsDeferResolve;
                if (suppressUpdates)
                    this._dependencyResolver.DeferResolve();

                // Applies the chosen hashtable to the base parameters while dependency rules are
                // held back, so they run once after all values are in place.
                SetRadioStdDependentPresetValues(table, false);

                if (suppressUpdates)
                    this._dependencyResolver.Resolve();
            }
            // Cleared on every path that gets this far, including Manual, so a later user-driven
            // change sees false.
            m_causedByModeSetupChanging = false; // Flag for deactivation
            // Every path reaching this line restarts the measurement, including Manual and a null
            // table; the early radio-standard returns above do not.
            AbortAndRestart();
        }


        /// <summary>
        /// Copies all nineteen per-offset settings from the live base BTS arrays into the
        /// _TmpForISDBT arrays for indices 0 to NUM_OF_OFFSETS - 1. Offset side is not among them,
        /// so it is neither saved nor restored.
        /// </summary>
        private void StoreCurrentUserManualSetting_ISDBT()
        {
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                m_OffsetStartFreqArrayBTS_TmpForISDBT[i].Value = m_OffsetStartFrequencyArrayBTS[i].Value;
                m_OffsetStopFreqArrayBTS_TmpForISDBT[i].Value = m_OffsetStopFrequencyArrayBTS[i].Value;
                m_OffsetStateArrayBTS_TmpForISDBT[i].Value = m_OffsetStateArrayBTS[i].Value;
                m_OffsetResolutionBWArrayBTS_TmpForISDBT[i].Value = m_OffsetResolutionBWArrayBTS[i].Value;
                m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[i].Value = m_OffsetResolutionBWAutoArrayBTS[i].Value;
                m_OffsetMeasBWArrayBTS_TmpForISDBT[i].Value = m_OffsetMeasBWArrayBTS[i].Value;
                m_OffsetVideoBWArrayBTS_TmpForISDBT[i].Value = m_OffsetVideoBWArrayBTS[i].Value;
                m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[i].Value = m_OffsetVideoBWAutoArrayBTS[i].Value;
                m_OffsetVbwRbwRatioArrayBTS_TmpForISDBT[i].Value = m_OffsetVbwRbwRatioArrayBTS[i].Value;
                m_OffsetVbwRbwRatioAutoArrayBTS_TmpForISDBT[i].Value = m_OffsetVbwRbwRatioAutoArrayBTS[i].Value;
                m_OffsetSweepTimeArrayBTS_TmpForISDBT[i].Value = m_OffsetSweepTimeArrayBTS[i].Value;
                m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[i].Value = m_OffsetSweepTimeAutoArrayBTS[i].Value;
                m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitAbsStartArrayBTS[i].Value;
                m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitAbsStopArrayBTS[i].Value;
                m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitAbsStopAutoArrayBTS[i].Value;
                m_OffsetLimitRelStartArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitRelStartArrayBTS[i].Value;
                m_OffsetLimitRelStopArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitRelStopArrayBTS[i].Value;
                m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitRelStopAutoArrayBTS[i].Value;
                m_OffsetLimitFailMaskArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitFailMaskArrayBTS[i].Value;
            }
        }
        /// <summary>
        /// Resets each saved Manual setting to its element's DefaultValue; the live base arrays are
        /// not touched.
        /// </summary>
        private void PresetUserManualSettingParams_ISDBT()
        {
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                m_OffsetStartFreqArrayBTS_TmpForISDBT[i].Value = m_OffsetStartFreqArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetStopFreqArrayBTS_TmpForISDBT[i].Value = m_OffsetStopFreqArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetStateArrayBTS_TmpForISDBT[i].Value = m_OffsetStateArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetResolutionBWArrayBTS_TmpForISDBT[i].Value = m_OffsetResolutionBWArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[i].Value = m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetMeasBWArrayBTS_TmpForISDBT[i].Value = m_OffsetMeasBWArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetVideoBWArrayBTS_TmpForISDBT[i].Value = m_OffsetVideoBWArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[i].Value = m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetVbwRbwRatioArrayBTS_TmpForISDBT[i].Value = m_OffsetVbwRbwRatioArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetVbwRbwRatioAutoArrayBTS_TmpForISDBT[i].Value = m_OffsetVbwRbwRatioAutoArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetSweepTimeArrayBTS_TmpForISDBT[i].Value = m_OffsetSweepTimeArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[i].Value = m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetLimitRelStartArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitRelStartArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetLimitRelStopArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitRelStopArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[i].DefaultValue;
                m_OffsetLimitFailMaskArrayBTS_TmpForISDBT[i].Value = m_OffsetLimitFailMaskArrayBTS_TmpForISDBT[i].DefaultValue;
            }
        }
        /// <summary>
        /// Restores the nineteen saved settings into the live base BTS arrays. It writes each stop
        /// value before its start value for frequencies and both limit pairs, whereas
        /// StoreCurrentUserManualSetting_ISDBT copies start first. It runs outside any
        /// DeferResolve/Resolve pair in this class.
        /// </summary>
        private void RecallUserManualSetting_ISDBT()
        {
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                m_OffsetStopFrequencyArrayBTS[i].Value = m_OffsetStopFreqArrayBTS_TmpForISDBT[i].Value;
                m_OffsetStartFrequencyArrayBTS[i].Value = m_OffsetStartFreqArrayBTS_TmpForISDBT[i].Value;
                m_OffsetStateArrayBTS[i].Value = m_OffsetStateArrayBTS_TmpForISDBT[i].Value;
                m_OffsetResolutionBWArrayBTS[i].Value = m_OffsetResolutionBWArrayBTS_TmpForISDBT[i].Value;
                m_OffsetResolutionBWAutoArrayBTS[i].Value = m_OffsetResolutionBWAutoArrayBTS_TmpForISDBT[i].Value;
                m_OffsetMeasBWArrayBTS[i].Value = m_OffsetMeasBWArrayBTS_TmpForISDBT[i].Value;
                m_OffsetVideoBWArrayBTS[i].Value = m_OffsetVideoBWArrayBTS_TmpForISDBT[i].Value;
                m_OffsetVideoBWAutoArrayBTS[i].Value = m_OffsetVideoBWAutoArrayBTS_TmpForISDBT[i].Value;
                m_OffsetVbwRbwRatioArrayBTS[i].Value = m_OffsetVbwRbwRatioArrayBTS_TmpForISDBT[i].Value;
                m_OffsetVbwRbwRatioAutoArrayBTS[i].Value = m_OffsetVbwRbwRatioAutoArrayBTS_TmpForISDBT[i].Value;
                m_OffsetSweepTimeArrayBTS[i].Value = m_OffsetSweepTimeArrayBTS_TmpForISDBT[i].Value;
                m_OffsetSweepTimeAutoArrayBTS[i].Value = m_OffsetSweepTimeAutoArrayBTS_TmpForISDBT[i].Value;
                m_OffsetLimitAbsStopArrayBTS[i].Value = m_OffsetLimitAbsStopArrayBTS_TmpForISDBT[i].Value;
                m_OffsetLimitAbsStopAutoArrayBTS[i].Value = m_OffsetLimitAbsStopAutoArrayBTS_TmpForISDBT[i].Value;
                m_OffsetLimitAbsStartArrayBTS[i].Value = m_OffsetLimitAbsStartArrayBTS_TmpForISDBT[i].Value;
                m_OffsetLimitRelStopArrayBTS[i].Value = m_OffsetLimitRelStopArrayBTS_TmpForISDBT[i].Value;
                m_OffsetLimitRelStopAutoArrayBTS[i].Value = m_OffsetLimitRelStopAutoArrayBTS_TmpForISDBT[i].Value;
                m_OffsetLimitRelStartArrayBTS[i].Value = m_OffsetLimitRelStartArrayBTS_TmpForISDBT[i].Value;
                m_OffsetLimitFailMaskArrayBTS[i].Value = m_OffsetLimitFailMaskArrayBTS_TmpForISDBT[i].Value;
            }
        }

        protected override void OnProcessResults()
        {
            base.OnProcessResults();
        }

        /// <summary>
        /// Overridden with an empty body and no base call, so the base implementation is skipped
        /// for this measurement.
        /// </summary>
        protected override void CheckRefPowerLevelForVideoApps()
        {
        }
    }
}
