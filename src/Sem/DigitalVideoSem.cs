/*
 * Configures the spectrum emission mask measurement for the digital video mode. It registers two
 * data serializers, creates the limit type and big/small power parameters, and keeps a saved copy
 * of the user's manual offset settings in the *_TmpForDVB arrays. A change of "Radio BW", limit
 * type or big power output goes through handlers that act only in DigitalVideo mode and end in
 * SetOffsetLimitParams_DigitalVideo. That method picks a limit table from RadioStandardOnSem,
 * applies it with dependency resolution deferred, and restarts the measurement. On 8 and 7 MHz
 * bandwidths, manual settings are copied into the Tmp arrays when leaving Manual and copied back
 * when returning to it, unless m_causedByModeSetupChanging marks the change as coming from mode
 * setup. CheckRefPowerLevelForVideoApps compares the reference channel power with a 25 W threshold
 * and writes per-offset limits directly.
 */
using System;
using System.Collections;
using BriroDor.Application;
using Keysight.SA.Data;
using static BriroDor.MAC.Sem;
using BriroDor.Measurements.Sem;
using BriroDor.Serialize;
using BriroDor.SystemInternal;
using BriroDor.Measurements.Common;
using Common.DR;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Implements the View Measurements of DigitalVideo Sem
    /// </summary>
    public class DigitalVideoSem : SemMeasurement
    {
        /// <summary>
        /// Filled by BindModeSetupDataObjectsForEachMode from the data dictionary entry "Radio BW"
        /// and stays null if that lookup finds nothing. Its Value is cast to enumRadioBW to choose
        /// the bandwidth branch in RadioStandard_ValueChanged, SetOffsetLimitParams_DigitalVideo,
        /// ResetMacParametersOnSetup and CheckRefPowerLevelForVideoApps.
        /// </summary>
        private IEnumParameter m_radioBandwidth;
        /// <summary>
        /// Set by CheckRefPowerLevelForVideoApps: true when the reference channel power is at or
        /// above the 25 W threshold. SetOffsetLimitParams_DigitalVideo reads it to choose between
        /// the Big and Small tables for the NonCritical and Critical limit types. Its change
        /// handler reruns that selection.
        /// </summary>
        private IBooleanParameter m_bigPowerOutput;
        /// <summary>
        /// Holds Manual, NonCritical or Critical. Both its Value and its PreviousValue are read in
        /// SetOffsetLimitParams_DigitalVideo, so the switch from one type to another decides
        /// whether manual settings are stored or recalled. The chosen type is mirrored into
        /// MacMeas.LimitTypeForDVBTH.
        /// </summary>
        private IEnumParameter m_limitType;

        /// <summary>
        /// Set to true by RadioStandard_ValueChanged and cleared at the end of
        /// SetOffsetLimitParams_DigitalVideo. While it is true, a limit type change neither stores
        /// nor recalls the manual offset settings, so a bandwidth change cannot overwrite the saved
        /// copy or the current values with it.
        /// </summary>
        private bool m_causedByModeSetupChanging;

        /// <summary>
        /// The Tmp arrays mirror the base class offset arrays one to one, one element per offset.
        /// StoreCurrentUserManualSetting_DigitalVideo fills them from the live arrays and
        /// RecallUserManualSetting_DigitalVideo writes them back.
        /// PresetUserManualSettingParams_DigitalVideo resets them to the defaults set in
        /// CreateMeasLocalDataObjects. Each one is Stateful, so the saved manual setup travels with
        /// save and recall of the instrument state.
        /// </summary>
        private IDoubleParameterArray m_OffsetStartFreqArrayBTS_TmpForDVB;
        private IDoubleParameterArray m_OffsetStopFreqArrayBTS_TmpForDVB;
        private IBooleanParameterArray m_OffsetStateArrayBTS_TmpForDVB;
        private IDoubleParameterArray m_OffsetSweepTimeArrayBTS_TmpForDVB;
        private IBooleanParameterArray m_OffsetSweepTimeAutoArrayBTS_TmpForDVB;
        private IDoubleParameterArray m_OffsetResolutionBWArrayBTS_TmpForDVB;
        private IBooleanParameterArray m_OffsetResolutionBWAutoArrayBTS_TmpForDVB;
        private IIntParameterArray m_OffsetMeasBWArrayBTS_TmpForDVB;
        private IDoubleParameterArray m_OffsetVideoBWArrayBTS_TmpForDVB;
        private IBooleanParameterArray m_OffsetVideoBWAutoArrayBTS_TmpForDVB;
        private IDoubleParameterArray m_OffsetVbwRbwRatioArrayBTS_TmpForDVB;
        private IBooleanParameterArray m_OffsetVbwRbwRatioAutoArrayBTS_TmpForDVB;
        private IDoubleParameterArray m_OffsetLimitAbsStartArrayBTS_TmpForDVB;
        private IDoubleParameterArray m_OffsetLimitAbsStopArrayBTS_TmpForDVB;
        private IBooleanParameterArray m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB;
        private IDoubleParameterArray m_OffsetLimitRelStartArrayBTS_TmpForDVB;
        private IDoubleParameterArray m_OffsetLimitRelStopArrayBTS_TmpForDVB;
        private IBooleanParameterArray m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB;
        private IEnumParameterArray m_OffsetLimitFailMaskArrayBTS_TmpForDVB;

        /// <summary>
        /// Created in the constructor from the data dictionary and the application's SCPI name,
        /// then registered in DataSerializers so it takes part in the measurement's data
        /// serialization.
        /// </summary>
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;

        /// <summary>
        /// numberOfOffsets defaults to 6. The Tmp array defaults below index elements 0 through 5
        /// directly, and the limit tables in CheckRefPowerLevelForVideoApps have six entries each,
        /// so they rely on at least six offsets.
        /// </summary>
        public DigitalVideoSem(IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode, int numberOfOffsets = 6)
            : base (app, measConfig, measMode, numberOfOffsets)
        {
            // The serializer is built before any override runs its own setup, and it receives the
            // dictionary and SCPI name that this measurement already owns.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(this.DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName);
            DataSerializers.Add((DataContainerType)MAX_ACQUISITION_TRACE_POINTS, m_ChanPlanSerializer);
        }

        #region Override
        /// <summary>
        /// Builds the list of data dictionary names that DVBTHSemMeasResultSerializer receives
        /// together with the sync root, the dictionary, the application SCPI name, the tag "SEM"
        /// and this measurement. The list begins with this class's own limit type key
        /// "LimitTypeForDigitalVideo", followed by the frequency, attenuation, preamp, trigger,
        /// averaging, detector, channel and per-offset BTS settings.
        /// </summary>
        protected override void ConstructMeasResult()
        {
            string[] scpiNameArray = new string[] 
            {
                "LimitTypeForDigitalVideo", "Center Frequency", "TotalAtten", "Electrical Atten Bypass",
                "Electrical Atten", "Electrical Atten Auto", "Electrical Atten State", "Mechanical Atten", "Mechanical Atten Auto",
                "Internal Preamp", "Internal Preamp Band", "Internal Preamp Mode", "PreampHighBandGainDb", "PreampLowBandGainDb",
                "TriggerSource", "Video Trigger Delay", "Video Trigger Delay State", "Video Trigger Level", "Video Trigger Slope",
                "Line Trigger Delay", "Line Trigger Delay State", "Line Trigger Level", "Line Trigger Slope",
                "External1 Trigger Delay", "External1 Trigger Delay State", "External1 Trigger Level", "External1 Trigger Slope",
                "External2 Trigger Delay", "External2 Trigger Delay State", "External2 Trigger Level", "External2 Trigger Slope",                
                "RFBurst Trigger Delay", "RFBurst Trigger Delay State", "RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope",
                "Periodic Timer Offset", "Periodic Timer Period", "Periodic Timer Sync Source",
                "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State",                
                "Automatic Trigger Time", "Automatic Trigger Time State", 
                "Trigger Holdoff", "Trigger Holdoff State",  
                "IFGain", "IFGainAuto", 
                "SemAverageNumber", "SemAverageState", 
                "RrcFilter", "FilterAlpha", "ChannelDetector", "OffsetDetector", "ChannelDetectorState", "OffsetDetectorState", 
                "ViewSelection", "ChanIntegBW", "ChanSpan", 
                "ChanSweepTime", "ChanSweepTimeAuto", 
                "ChanResBW", "ChanResBWAuto", 
                "ChanVideoBW", "ChanVideoBWAuto", 
                "ChanVbwRbwRatio", "ChanVbwRbwRatioAuto",
                "PowerReference", "PSDReference", "PeakReference", "ChanPwrRefAuto",
                "OffsetStateBTS", "OffsetStartFrequencyBTS", "OffsetStopFrequencyBTS",
                "OffsetSideBTS", 
                "OffsetSweepTimeBTS", "OffsetSweepTimeAutoBTS",
                "OffsetResolutionBWBTS", "OffsetResolutionBWAutoBTS",  
                "OffsetMeasBWBTS",
                "OffsetVideoBWBTS", "OffsetVideoBWAutoBTS",  
                "OffsetVbwRbwRatioBTS", "OffsetVbwRbwRatioAutoBTS", 
                "OffsetLimitAbsStartBTS", "OffsetLimitAbsStopBTS",
                "OffsetLimitRelStartBTS", "OffsetLimitRelStopBTS",
                "OffsetLimitFailMaskBTS"
            };

            // The serializer gets SyncRoot, so it can coordinate with other users of that lock
            // object. It is then registered in DataSerializers under container type 64.
            DVBTHSemMeasResultSerializer measResultSerializer =
    new DVBTHSemMeasResultSerializer(this.SyncRoot, scpiNameArray, this.DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName, "SEM", this);
            DataSerializers.Add((DataContainerType)64, measResultSerializer);
        }

        /// <summary>
        /// Points the amplitude correction mode used by the base class at DigitalVideo, so
        /// corrections follow this mode.
        /// </summary>
        protected override void SetAmpCorrEnabledMode()
        {
            m_ampcorEnabledMeasMode = MeasMode.DigitalVideo;
        }


        /// <summary>
        /// Adds nothing beyond the base implementation; the digital video resources are the base
        /// class ones.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
        }

        /// <summary>
        /// Adds nothing beyond the base implementation.
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();
        }

        /// <summary>
        /// The base registrations run first. The DVB common state factory is then added with its
        /// second argument true, so it joins the shared global state set up by the base class.
        /// </summary>
        protected override void CreateMeasGlobalDataObjects(StateFactoryManager stateFactoryManager)
        {
            base.CreateMeasGlobalDataObjects(stateFactoryManager);
            
            stateFactoryManager.Add(new DVBCommonStateFactory(this.DataDictionary), true);
        }

        /// <summary>
        /// The base local data objects are created first, because the Tmp arrays below are sized
        /// from NUM_OF_OFFSETS and the store and recall methods copy to and from the base arrays.
        /// </summary>
        protected override void CreateMeasLocalDataObjects()
        {
            base.CreateMeasLocalDataObjects();

            // Starts as false (small power), which matches the small power, non-critical, 8 MHz
            // table used in OverrideDefaultValuesForEachMode. The key "BigOrSmallPwr" is the name
            // the parameter has in the data dictionary.
            m_bigPowerOutput = new BooleanParameter();
            m_bigPowerOutput.DefaultValue = false;
            m_bigPowerOutput.Key = "BigOrSmallPwr";
            m_bigPowerOutput.Value = m_bigPowerOutput.DefaultValue;
            m_bigPowerOutput.SaveRecallType = DataModificationType.Stateful;

            // The default is NonCritical. Together with the false default of m_bigPowerOutput,
            // this selects the same small power non-critical table on an 8 MHz bandwidth.
            m_limitType = new EnumParameter<enumLimitTypeForDVBTH>(false, null);
            m_limitType.DefaultValue = enumLimitTypeForDVBTH.NonCritical;
            m_limitType.Key = "LimitTypeForDigitalVideo";
            m_limitType.Value = m_limitType.DefaultValue;
            m_limitType.SaveRecallType = DataModificationType.Stateful;
            // The SCPI command, the query and the enum members are registered only in DigitalVideo
            // mode. In other modes the parameter exists and is saved with state, but it has no
            // SCPI binding and no members added here.
            if ((MeasMode)this.m_measMode.Value == MeasMode.DigitalVideo)
            {
                this.ScpiExtender.SetScpiCommand(m_limitType, "[:SENSe]:SEMask:LIMits:TYPE");
                this.ScpiExtender.SetScpiQuery(m_limitType, "[:SENSe]:SEMask:LIMits:TYPE");

                // Each member gives the enum value, the front panel label, the SCPI mnemonic (the
                // upper-case part is the short form, for example MAN for MANual), an index from 0
                // to 2 and two flags.
                m_limitType.Members.Add(new EnumMemberInfo(enumLimitTypeForDVBTH.Manual, "Manual", "MANual", 0, true, true));
                m_limitType.Members.Add(new EnumMemberInfo(enumLimitTypeForDVBTH.NonCritical, "Non-Critical", "NONCritical", 1, true, true));
                m_limitType.Members.Add(new EnumMemberInfo(enumLimitTypeForDVBTH.Critical, "Critical", "CRITical", 2, true, true));
            }

            // 8e6 Hz, so the center frequency default step is 8 MHz.
            m_centerFrequencyStep.DefaultValue = 8e6;

#region User manual settings for digital video
            // The start and stop defaults pair up per offset: offset 0 spans 3.81 to 4.2 MHz,
            // offset 1 spans 4.2 to 6 MHz, and offsets 2 to 5 span 6 to 12 MHz. Every element gets
            // both DefaultValue and Value, so a freshly built object already equals what
            // PresetUserManualSettingParams_DigitalVideo would set.
            m_OffsetStartFreqArrayBTS_TmpForDVB = new FrequencyParameterArray();
            m_OffsetStartFreqArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetStartFreqArrayBTS_TmpForDVB.Key = "OffsetStartFreqBTSTmp_DVB";
            m_OffsetStartFreqArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetStartFreqArrayBTS_TmpForDVB[0].DefaultValue = 3.810e6;
            m_OffsetStartFreqArrayBTS_TmpForDVB[1].DefaultValue = 4.200e6;
            m_OffsetStartFreqArrayBTS_TmpForDVB[2].DefaultValue = 6.0e6;
            m_OffsetStartFreqArrayBTS_TmpForDVB[3].DefaultValue = 6.0e6;
            m_OffsetStartFreqArrayBTS_TmpForDVB[4].DefaultValue = 6.0e6;
            m_OffsetStartFreqArrayBTS_TmpForDVB[5].DefaultValue = 6.0e6;
            m_OffsetStartFreqArrayBTS_TmpForDVB[0].Value = 3.810e6;
            m_OffsetStartFreqArrayBTS_TmpForDVB[1].Value = 4.200e6;
            m_OffsetStartFreqArrayBTS_TmpForDVB[2].Value = 6.0e6;
            m_OffsetStartFreqArrayBTS_TmpForDVB[3].Value = 6.0e6;
            m_OffsetStartFreqArrayBTS_TmpForDVB[4].Value = 6.0e6;
            m_OffsetStartFreqArrayBTS_TmpForDVB[5].Value = 6.0e6;

            // Each stop frequency here equals the next offset's start frequency up to offset 2, so
            // the first three bands are contiguous: 3.81 to 4.2, 4.2 to 6, and 6 to 12 MHz.
            m_OffsetStopFreqArrayBTS_TmpForDVB = new FrequencyParameterArray();
            m_OffsetStopFreqArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetStopFreqArrayBTS_TmpForDVB.Key = "OffsetStopFreqBTSTmp_DVB";
            m_OffsetStopFreqArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetStopFreqArrayBTS_TmpForDVB[0].DefaultValue = 4.200e6;
            m_OffsetStopFreqArrayBTS_TmpForDVB[1].DefaultValue = 6e6;
            m_OffsetStopFreqArrayBTS_TmpForDVB[2].DefaultValue = 12e6;
            m_OffsetStopFreqArrayBTS_TmpForDVB[3].DefaultValue = 12e6;
            m_OffsetStopFreqArrayBTS_TmpForDVB[4].DefaultValue = 12e6;
            m_OffsetStopFreqArrayBTS_TmpForDVB[5].DefaultValue = 12e6;
            m_OffsetStopFreqArrayBTS_TmpForDVB[0].Value = 4.200e6;
            m_OffsetStopFreqArrayBTS_TmpForDVB[1].Value = 6e6;
            m_OffsetStopFreqArrayBTS_TmpForDVB[2].Value = 12e6;
            m_OffsetStopFreqArrayBTS_TmpForDVB[3].Value = 12e6;
            m_OffsetStopFreqArrayBTS_TmpForDVB[4].Value = 12e6;
            m_OffsetStopFreqArrayBTS_TmpForDVB[5].Value = 12e6;

            // Only offsets 0 to 2 are enabled by default. Offsets 3 to 5 repeat the 6 to 12 MHz
            // band but are off, so the default manual setup measures three bands.
            m_OffsetStateArrayBTS_TmpForDVB = new BooleanParameterArray();
            m_OffsetStateArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetStateArrayBTS_TmpForDVB.Key = "OffsetStateBTSTmp_DVB";
            m_OffsetStateArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetStateArrayBTS_TmpForDVB[0].DefaultValue = true;
            m_OffsetStateArrayBTS_TmpForDVB[1].DefaultValue = true;
            m_OffsetStateArrayBTS_TmpForDVB[2].DefaultValue = true;
            m_OffsetStateArrayBTS_TmpForDVB[3].DefaultValue = false;
            m_OffsetStateArrayBTS_TmpForDVB[4].DefaultValue = false;
            m_OffsetStateArrayBTS_TmpForDVB[5].DefaultValue = false;
            m_OffsetStateArrayBTS_TmpForDVB[0].Value = true;
            m_OffsetStateArrayBTS_TmpForDVB[1].Value = true;
            m_OffsetStateArrayBTS_TmpForDVB[2].Value = true;
            m_OffsetStateArrayBTS_TmpForDVB[3].Value = false;
            m_OffsetStateArrayBTS_TmpForDVB[4].Value = false;
            m_OffsetStateArrayBTS_TmpForDVB[5].Value = false;


            // Every offset defaults to a 1 ms sweep time with auto sweep time on, so the stored 1
            // ms value matters only after auto is turned off.
            m_OffsetSweepTimeArrayBTS_TmpForDVB = new TimeParameterArray();
            m_OffsetSweepTimeArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetSweepTimeArrayBTS_TmpForDVB.Key = "OffsetSweepTimeBTSTmp_DVB";
            m_OffsetSweepTimeArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetSweepTimeArrayBTS_TmpForDVB[0].DefaultValue = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForDVB[1].DefaultValue = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForDVB[2].DefaultValue = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForDVB[3].DefaultValue = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForDVB[4].DefaultValue = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForDVB[5].DefaultValue = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForDVB[0].Value = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForDVB[1].Value = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForDVB[2].Value = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForDVB[3].Value = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForDVB[4].Value = 1e-3;
            m_OffsetSweepTimeArrayBTS_TmpForDVB[5].Value = 1e-3;

            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB = new BooleanParameterArray();
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB.Key = "OffsetSweepTimeAutoBTSTmp_DVB";
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[0].DefaultValue = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[1].DefaultValue = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[2].DefaultValue = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[3].DefaultValue = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[4].DefaultValue = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[5].DefaultValue = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[0].Value = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[1].Value = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[2].Value = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[3].Value = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[4].Value = true;
            m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[5].Value = true;

            // The resolution bandwidth defaults to 3.9 kHz with auto off, and the video bandwidth
            // below defaults to 39 kHz with auto on. 39000 / 3900 = 10, which is the same as the
            // default VBW/RBW ratio set further down.
            m_OffsetResolutionBWArrayBTS_TmpForDVB = new FrequencyParameterArray();
            m_OffsetResolutionBWArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetResolutionBWArrayBTS_TmpForDVB.Key = "OffsetRbwBTSTmp_DVB";
            m_OffsetResolutionBWArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetResolutionBWArrayBTS_TmpForDVB[0].DefaultValue = 3900;
            m_OffsetResolutionBWArrayBTS_TmpForDVB[1].DefaultValue = 3900;
            m_OffsetResolutionBWArrayBTS_TmpForDVB[2].DefaultValue = 3900;
            m_OffsetResolutionBWArrayBTS_TmpForDVB[3].DefaultValue = 3900;
            m_OffsetResolutionBWArrayBTS_TmpForDVB[4].DefaultValue = 3900;
            m_OffsetResolutionBWArrayBTS_TmpForDVB[5].DefaultValue = 3900;
            m_OffsetResolutionBWArrayBTS_TmpForDVB[0].Value = 3900;
            m_OffsetResolutionBWArrayBTS_TmpForDVB[1].Value = 3900;
            m_OffsetResolutionBWArrayBTS_TmpForDVB[2].Value = 3900;
            m_OffsetResolutionBWArrayBTS_TmpForDVB[3].Value = 3900;
            m_OffsetResolutionBWArrayBTS_TmpForDVB[4].Value = 3900;
            m_OffsetResolutionBWArrayBTS_TmpForDVB[5].Value = 3900;

            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB = new BooleanParameterArray();
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB.Key = "OffsetRbwAutoBTSTmp_DVB";
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[0].DefaultValue = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[1].DefaultValue = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[2].DefaultValue = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[3].DefaultValue = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[4].DefaultValue = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[5].DefaultValue = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[0].Value = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[1].Value = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[2].Value = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[3].Value = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[4].Value = false;
            m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[5].Value = false;

            // An integer array; every offset defaults to 1.
            m_OffsetMeasBWArrayBTS_TmpForDVB = new IntParameterArray();
            m_OffsetMeasBWArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetMeasBWArrayBTS_TmpForDVB.Key = "OffsetMbwBTSTmp_DVB";
            m_OffsetMeasBWArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetMeasBWArrayBTS_TmpForDVB[0].DefaultValue = 1;
            m_OffsetMeasBWArrayBTS_TmpForDVB[1].DefaultValue = 1;
            m_OffsetMeasBWArrayBTS_TmpForDVB[2].DefaultValue = 1;
            m_OffsetMeasBWArrayBTS_TmpForDVB[3].DefaultValue = 1;
            m_OffsetMeasBWArrayBTS_TmpForDVB[4].DefaultValue = 1;
            m_OffsetMeasBWArrayBTS_TmpForDVB[5].DefaultValue = 1;
            m_OffsetMeasBWArrayBTS_TmpForDVB[0].Value = 1;
            m_OffsetMeasBWArrayBTS_TmpForDVB[1].Value = 1;
            m_OffsetMeasBWArrayBTS_TmpForDVB[2].Value = 1;
            m_OffsetMeasBWArrayBTS_TmpForDVB[3].Value = 1;
            m_OffsetMeasBWArrayBTS_TmpForDVB[4].Value = 1;
            m_OffsetMeasBWArrayBTS_TmpForDVB[5].Value = 1;

            m_OffsetVideoBWArrayBTS_TmpForDVB = new FrequencyParameterArray();
            m_OffsetVideoBWArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetVideoBWArrayBTS_TmpForDVB.Key = "OffsetVbwBTSTmp_DVB";
            m_OffsetVideoBWArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetVideoBWArrayBTS_TmpForDVB[0].DefaultValue = 39000;
            m_OffsetVideoBWArrayBTS_TmpForDVB[1].DefaultValue = 39000;
            m_OffsetVideoBWArrayBTS_TmpForDVB[2].DefaultValue = 39000;
            m_OffsetVideoBWArrayBTS_TmpForDVB[3].DefaultValue = 39000;
            m_OffsetVideoBWArrayBTS_TmpForDVB[4].DefaultValue = 39000;
            m_OffsetVideoBWArrayBTS_TmpForDVB[5].DefaultValue = 39000;
            m_OffsetVideoBWArrayBTS_TmpForDVB[0].Value = 39000;
            m_OffsetVideoBWArrayBTS_TmpForDVB[1].Value = 39000;
            m_OffsetVideoBWArrayBTS_TmpForDVB[2].Value = 39000;
            m_OffsetVideoBWArrayBTS_TmpForDVB[3].Value = 39000;
            m_OffsetVideoBWArrayBTS_TmpForDVB[4].Value = 39000;
            m_OffsetVideoBWArrayBTS_TmpForDVB[5].Value = 39000;

            m_OffsetVideoBWAutoArrayBTS_TmpForDVB = new BooleanParameterArray();
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB.Key = "OffsetVbwAutoBTSTmp_DVB";
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB[0].DefaultValue = true;
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB[1].DefaultValue = true;
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB[2].DefaultValue = true;
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB[3].DefaultValue = true;
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB[4].DefaultValue = true;
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB[5].DefaultValue = true;
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB[0].Value = true;
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB[1].Value = true;
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB[2].Value = true;
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB[3].Value = true;
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB[4].Value = true;
            m_OffsetVideoBWAutoArrayBTS_TmpForDVB[5].Value = true;

            // Unlike the arrays above, the default is set once on the whole array. The loop then
            // copies it into every element, so each of the NUM_OF_OFFSETS elements starts at 10.
            // The key and save type are assigned after the values.
            m_OffsetVbwRbwRatioArrayBTS_TmpForDVB = new DoubleParameterArray();
            m_OffsetVbwRbwRatioArrayBTS_TmpForDVB.DefaultValue = 10;
            m_OffsetVbwRbwRatioArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                m_OffsetVbwRbwRatioArrayBTS_TmpForDVB[i].Value = m_OffsetVbwRbwRatioArrayBTS_TmpForDVB.DefaultValue;
            }
            m_OffsetVbwRbwRatioArrayBTS_TmpForDVB.Key = "OffsetVbwRbwRatioBTSTmp_DVB";
            m_OffsetVbwRbwRatioArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;

            // The loop below gives every element this Tmp array's own DefaultValue as its Value.
            m_OffsetVbwRbwRatioAutoArrayBTS_TmpForDVB = new BooleanParameterArray();
            m_OffsetVbwRbwRatioAutoArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetVbwRbwRatioAutoArrayBTS.DefaultValue = false;
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                m_OffsetVbwRbwRatioAutoArrayBTS_TmpForDVB[i].Value = m_OffsetVbwRbwRatioAutoArrayBTS_TmpForDVB.DefaultValue;
            }
            m_OffsetVbwRbwRatioAutoArrayBTS_TmpForDVB.Key = "OffsetVbwRbwRatioAutoBTSTmp_DVB";
            m_OffsetVbwRbwRatioAutoArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;

            // The absolute limit pairs run 11.2 to -29, -29 to -41, -41 to -66, -66 to -82, then
            // flat at -82. Each stop value equals the next offset's start value, so the default
            // mask has no step between adjacent offsets.
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB = new AmplitudeParameterArray();
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB.Key = "OffsetLimitAbsStartBTSTmp_DVB";
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB[0].DefaultValue = 11.2;
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB[1].DefaultValue = -29;
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB[2].DefaultValue = -41;
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB[3].DefaultValue = -66;
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB[4].DefaultValue = -82;
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB[5].DefaultValue = -82;
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB[0].Value = 11.2;
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB[1].Value = -29;
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB[2].Value = -41;
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB[3].Value = -66;
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB[4].Value = -82;
            m_OffsetLimitAbsStartArrayBTS_TmpForDVB[5].Value = -82;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB = new AmplitudeParameterArray();
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB.Key = "OffsetLimitAbsStopBTSTmp_DVB";
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB[0].DefaultValue = -29;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB[1].DefaultValue = -41;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB[2].DefaultValue = -66;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB[3].DefaultValue = -82;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB[4].DefaultValue = -82;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB[5].DefaultValue = -82;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB[0].Value = -29;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB[1].Value = -41;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB[2].Value = -66;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB[3].Value = -82;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB[4].Value = -82;
            m_OffsetLimitAbsStopArrayBTS_TmpForDVB[5].Value = -82;
            // Relative start and stop limits default to -30 for all six offsets, so the default
            // relative mask is flat.
            m_OffsetLimitRelStartArrayBTS_TmpForDVB = new RelativeAmplitudeParameterArray();
            m_OffsetLimitRelStartArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetLimitRelStartArrayBTS_TmpForDVB.Key = "OffsetLimitRelStartBTSTmp_DVB";
            m_OffsetLimitRelStartArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetLimitRelStartArrayBTS_TmpForDVB[0].DefaultValue = -30;
            m_OffsetLimitRelStartArrayBTS_TmpForDVB[1].DefaultValue = -30;
            m_OffsetLimitRelStartArrayBTS_TmpForDVB[2].DefaultValue = -30;
            m_OffsetLimitRelStartArrayBTS_TmpForDVB[3].DefaultValue = -30;
            m_OffsetLimitRelStartArrayBTS_TmpForDVB[4].DefaultValue = -30;
            m_OffsetLimitRelStartArrayBTS_TmpForDVB[5].DefaultValue = -30;
            m_OffsetLimitRelStartArrayBTS_TmpForDVB[0].Value = -30;
            m_OffsetLimitRelStartArrayBTS_TmpForDVB[1].Value = -30;
            m_OffsetLimitRelStartArrayBTS_TmpForDVB[2].Value = -30;
            m_OffsetLimitRelStartArrayBTS_TmpForDVB[3].Value = -30;
            m_OffsetLimitRelStartArrayBTS_TmpForDVB[4].Value = -30;
            m_OffsetLimitRelStartArrayBTS_TmpForDVB[5].Value = -30;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB = new RelativeAmplitudeParameterArray();
            m_OffsetLimitRelStopArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB.Key = "OffsetLimitRelStopBTSTmp_DVB";
            m_OffsetLimitRelStopArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB[0].DefaultValue = -30;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB[1].DefaultValue = -30;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB[2].DefaultValue = -30;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB[3].DefaultValue = -30;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB[4].DefaultValue = -30;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB[5].DefaultValue = -30;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB[0].Value = -30;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB[1].Value = -30;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB[2].Value = -30;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB[3].Value = -30;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB[4].Value = -30;
            m_OffsetLimitRelStopArrayBTS_TmpForDVB[5].Value = -30;

            // The absolute stop limits default to not auto, so the explicit stop values above are
            // used. The relative stop auto flags further down default to true.
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB = new BooleanParameterArray();
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB.Key = "OffsetLimitAbsStopAutoBTSTmp_DVB";
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[0].DefaultValue = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[1].DefaultValue = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[2].DefaultValue = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[3].DefaultValue = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[4].DefaultValue = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[5].DefaultValue = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[0].Value = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[1].Value = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[2].Value = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[3].Value = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[4].Value = false;
            m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[5].Value = false;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB = new BooleanParameterArray();
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB.Key = "OffsetLimitRelStopAutoBTSTmp_DVB";
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[0].DefaultValue = true;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[1].DefaultValue = true;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[2].DefaultValue = true;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[3].DefaultValue = true;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[4].DefaultValue = true;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[5].DefaultValue = true;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[0].Value = true;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[1].Value = true;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[2].Value = true;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[3].Value = true;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[4].Value = true;
            m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[5].Value = true;

            // Size is set before the loop, so all NUM_OF_OFFSETS elements exist when each receives
            // FailMask.Absolute as its value.
            m_OffsetLimitFailMaskArrayBTS_TmpForDVB = EnumParameterArray<FailMask>.EasyCreateEnumParameterArray(FailMask.Absolute, true);
            m_OffsetLimitFailMaskArrayBTS_TmpForDVB.Size = NUM_OF_OFFSETS;
            m_OffsetLimitFailMaskArrayBTS_TmpForDVB.DefaultValue = FailMask.Absolute;
            m_OffsetLimitFailMaskArrayBTS_TmpForDVB.Key = "OffsetLimitFailMaskBTSTmp_DVB";
            m_OffsetLimitFailMaskArrayBTS_TmpForDVB.SaveRecallType = DataModificationType.Stateful;
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                m_OffsetLimitFailMaskArrayBTS_TmpForDVB[i].Value = m_OffsetLimitFailMaskArrayBTS_TmpForDVB.DefaultValue;
            }
#endregion
        }

        /// <summary>
        /// Adds nothing beyond the base initialization.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void BindModeSetupDataObjectsForEachMode()
        {
            // SafeGet is used and the result is checked before subscribing. If no "Radio BW" entry
            // exists, no bandwidth handler is attached and m_radioBandwidth stays null.
            m_radioBandwidth = this.DataDictionary.SafeGet<IEnumParameter>("Radio BW");
            if (null != m_radioBandwidth)
            {
                m_radioBandwidth.ValueChanged += new EventHandler(RadioStandard_ValueChanged);
            }
        }
        protected override void InitializeEvents()
        {
            // The base events are wired first. The two subscriptions use fields created in
            // CreateMeasLocalDataObjects, so that method must already have run. Both handlers
            // return early outside DigitalVideo mode and otherwise rerun
            // SetOffsetLimitParams_DigitalVideo.
            base.InitializeEvents();

            m_bigPowerOutput.ValueChanged += new EventHandler(DigitalVideoChanPwrRef_ValueChanged);
            m_limitType.ValueChanged += new EventHandler(DigitalVideoLimitType_ValueChanged);
        }

        protected override void AddDependencyInfos()
        {
            // The base dependencies are added first, then the center frequency min/max dependency
            // for this measurement and the DVB and DVB-T/H helper dependencies, all on the same
            // _dependencyResolver.
            base.AddDependencyInfos();

            _dependencyResolver.Add(new DigitalVideoSemCurrentCFMinMaxDepInfo(this.DataDictionary));
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, this.DataDictionary); 
            DVB_THUtilities.AddDependencyInfo(_dependencyResolver, this.DataDictionary, this);
        }

        /// <summary>
        /// Adds nothing beyond the base implementation.
        /// </summary>
        public override void ConstructRelationWithMac(string appName)
        {
            base.ConstructRelationWithMac(appName);
        }

        protected override void ResetMacParametersOnSetup()
        {
            // The base reset runs first; then the DVB-T/H flags on MacMeas are derived again from
            // the current mode, radio bandwidth and limit type.
            base.ResetMacParametersOnSetup();

            try
            {
                // For example, with the mode DigitalVideo and the bandwidth BW_7: IsDVBTHMode is
                // true, IsDVBTHModeB7M is true and IsDVBTHModeB8M is false. With BW_6 both
                // bandwidth flags are false.
                MacMeas.IsDVBTHMode = (MeasMode)this.m_measMode.Value == MeasMode.DigitalVideo;
                MacMeas.IsDVBTHModeB7M = (StateFactoryDigitalVideoModeSetup.enumRadioBW)this.m_radioBandwidth.Value == StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_7;
                MacMeas.IsDVBTHModeB8M = (StateFactoryDigitalVideoModeSetup.enumRadioBW)this.m_radioBandwidth.Value == StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8;
                MacMeas.LimitTypeForDVBTH = (enumLimitTypeForDVBTH)this.m_limitType.Value;
            }
            catch (Exception e)
            {
                // Any exception from the casts or property sets is logged as an error event and
                // not rethrown, so setup goes on with whatever flags were assigned before the
                // failure.
                MessageLogger.Instance.Publish("DVB-T/H SemMeasurement.ResetMacParametersOnSetup", System.Diagnostics.EventLogEntryType.Error, new string[] { e.Message.ToString() });
            }
        }
        /// <summary>
        /// Loads the preset values from the small power, non-critical, 8 MHz table, with true as
        /// the second argument. This is the same table the default limit type and power flag would
        /// select on an 8 MHz bandwidth. SetOffsetLimitParams_DigitalVideo passes false instead.
        /// </summary>
        protected override void OverrideDefaultValuesForEachMode()
        {
            base.SetRadioStdDependentPresetValues(RadioStandardOnSem.RadioStdHashtableDvbthSmallPwrNonCriticalBw8MHz, true);
        }
        /// <summary>
        /// Outside DigitalVideo mode the handler does nothing. It is also called directly from
        /// OnPresetted, with this measurement as the sender.
        /// </summary>
        protected override void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            if ((MeasMode)this.m_measMode.Value != MeasMode.DigitalVideo)
            {
                return;
            }

            //1. To prevent from recall user manual setting limit when process on recall current setting
            //2. To just modify radio bandwidth and keep limit type.
            //3. To prevent from overwriting current setting
            m_causedByModeSetupChanging = true;

            // Unknown bandwidth values fall into the BW_8 handling through the shared default
            // label. 8 and 7 MHz get the NonCritical limit type and set the matching MacMeas flag;
            // 6, 5, 1.7 and 10 MHz clear both flags and force Manual.
            switch ((StateFactoryDigitalVideoModeSetup.enumRadioBW)this.m_radioBandwidth.Value)
            {
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8:
                default:
                    MacMeas.IsDVBTHModeB8M = true;
                    MacMeas.IsDVBTHModeB7M = false;
                    // Assigning the limit type can raise DigitalVideoLimitType_ValueChanged, which
                    // calls SetOffsetLimitParams_DigitalVideo and clears the flag set above. When
                    // that happens, the flag is set again before the explicit call at the end of
                    // this method runs a second time.
                    this.m_limitType.Value = enumLimitTypeForDVBTH.NonCritical;
                    break;
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_7:
                    MacMeas.IsDVBTHModeB8M = false;
                    MacMeas.IsDVBTHModeB7M = true;
                    // Same as the 8 MHz case but with the 7 MHz flag set. If the limit type was
                    // already NonCritical, no change event may fire, and the explicit call at the
                    // end still reloads the tables.
                    this.m_limitType.Value = enumLimitTypeForDVBTH.NonCritical;                    
                    break;
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_6:
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_5:
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_1_7:
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_10:
                    MacMeas.IsDVBTHModeB8M = false;
                    MacMeas.IsDVBTHModeB7M = false;
                    // Manual is forced for these bandwidths because
                    // SetOffsetLimitParams_DigitalVideo has a table for them only when the limit
                    // type is Manual.
                    this.m_limitType.Value = enumLimitTypeForDVBTH.Manual;
                    break;
            }
            // Whether or not a nested limit type handler ran, this makes the final call run with
            // store and recall suppressed. A bandwidth change therefore never copies the live
            // offsets into the Tmp arrays, nor the Tmp arrays back into the live offsets.
            m_causedByModeSetupChanging = true;
            SetOffsetLimitParams_DigitalVideo();
        }
        /// <summary>
        /// The base preset runs first. The bandwidth handler then reapplies the limit table for the
        /// current bandwidth, and only after that are the Tmp arrays reset. Because the flag
        /// suppresses storing during the handler, the reset values are not overwritten by the live
        /// offsets.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);

            RadioStandard_ValueChanged(this, EventArgs.Empty);
            PresetUserManualSettingParams_DigitalVideo();
        }

        /// <summary>
        /// Reached whenever m_limitType raises ValueChanged, including the assignments made inside
        /// RadioStandard_ValueChanged. The mode check keeps other modes from loading digital video
        /// tables.
        /// </summary>
        private void DigitalVideoLimitType_ValueChanged(object sender, EventArgs e)
        {
            if ((MeasMode)this.m_measMode.Value != MeasMode.DigitalVideo)
            {
                return;
            }

            SetOffsetLimitParams_DigitalVideo();
        }

        /// <summary>
        /// Reached when m_bigPowerOutput raises ValueChanged, for example from
        /// CheckRefPowerLevelForVideoApps. The limit table is reselected, because the Big and Small
        /// tables differ.
        /// </summary>
        private void DigitalVideoChanPwrRef_ValueChanged(object sender, EventArgs e)
        {
            if ((MeasMode)this.m_measMode.Value != MeasMode.DigitalVideo)
            {
                return;
            }

            SetOffsetLimitParams_DigitalVideo();
        }

        /// <summary>
        /// Chooses a limit table from the radio bandwidth, the limit type and the power flag,
        /// mirrors the limit type into MacMeas, and applies the table if one was chosen. It then
        /// clears m_causedByModeSetupChanging and restarts the measurement. The store and recall
        /// calls depend on PreviousValue, so this must run in response to the limit type change
        /// that produced that previous value.
        /// </summary>
        private void SetOffsetLimitParams_DigitalVideo()
        {
            Hashtable limitHtbl = null;
            StateFactoryDigitalVideoModeSetup.enumRadioBW radioBandWidth = (StateFactoryDigitalVideoModeSetup.enumRadioBW)this.m_radioBandwidth.Value;       
            switch (radioBandWidth)
            {
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8:
                    switch ((enumLimitTypeForDVBTH)this.m_limitType.Value)
                    {
                        case enumLimitTypeForDVBTH.NonCritical:
                            // For example, a user switches from Manual to NonCritical on 8 MHz:
                            // PreviousValue is Manual and the flag is false, so the live offsets
                            // are copied into the Tmp arrays before the standard table below
                            // replaces them. This allows a later return to Manual to restore them.
                            if ((enumLimitTypeForDVBTH)this.m_limitType.PreviousValue == enumLimitTypeForDVBTH.Manual && (false == m_causedByModeSetupChanging))
                            {
                                StoreCurrentUserManualSetting_DigitalVideo();
                            }

                            // Big selects the table for reference power of 25 W or more, as set by
                            // CheckRefPowerLevelForVideoApps; otherwise the small power table is
                            // used.
                            if (this.m_bigPowerOutput.Value)
                            {
                                limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthBigPwrNonCriticalBw8MHz;
                            }
                            else
                            {
                                limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthSmallPwrNonCriticalBw8MHz;
                            }
                            // MacMeas receives the same limit type, so its DVB-T/H handling agrees
                            // with the loaded table.
                            MacMeas.LimitTypeForDVBTH = enumLimitTypeForDVBTH.NonCritical;
                            break;
                        case enumLimitTypeForDVBTH.Critical:
                            // Same store rule as NonCritical: only a change out of Manual that did
                            // not come from mode setup saves the user's offsets.
                            if ((enumLimitTypeForDVBTH)this.m_limitType.PreviousValue == enumLimitTypeForDVBTH.Manual && (false == m_causedByModeSetupChanging))
                            {
                                StoreCurrentUserManualSetting_DigitalVideo();
                            }

                            if (this.m_bigPowerOutput.Value)
                            {
                                limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthBigPwrCriticalBw8MHz;
                            }
                            else
                            {
                                
                                limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthSmallPwrCriticalBw8MHz;
                            }
                            MacMeas.LimitTypeForDVBTH = enumLimitTypeForDVBTH.Critical;
                            break;
                        case enumLimitTypeForDVBTH.Manual:
                            // For example, a user switches from Critical to Manual: PreviousValue
                            // is not Manual and the flag is false, so the saved Tmp values are
                            // copied back into the live offsets. Afterwards the small power
                            // non-critical table is still assigned and applied below with false as
                            // its second argument.
                            if ((enumLimitTypeForDVBTH)this.m_limitType.PreviousValue != enumLimitTypeForDVBTH.Manual && (false == m_causedByModeSetupChanging))
                            {
                                RecallUserManualSetting_DigitalVideo();
                            }
                            limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthSmallPwrNonCriticalBw8MHz;
                            MacMeas.LimitTypeForDVBTH = enumLimitTypeForDVBTH.Manual;
                            break;
                    }
                    break;
                // The 7 MHz branch repeats the 8 MHz rules for storing, recalling and the
                // Big/Small choice, using the 7 MHz tables.
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_7:
                    switch ((enumLimitTypeForDVBTH)this.m_limitType.Value)
                    {
                        case enumLimitTypeForDVBTH.NonCritical:
                            if ((enumLimitTypeForDVBTH)this.m_limitType.PreviousValue == enumLimitTypeForDVBTH.Manual && (false == m_causedByModeSetupChanging))
                            {
                                StoreCurrentUserManualSetting_DigitalVideo();
                            }

                            if (this.m_bigPowerOutput.Value)
                            {
                                limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthBigPwrNonCriticalBw7MHz;
                            }
                            else
                            {
                                limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthSmallPwrNonCriticalBw7MHz;
                            }

                            MacMeas.LimitTypeForDVBTH = enumLimitTypeForDVBTH.NonCritical;
                            break;
                        case enumLimitTypeForDVBTH.Critical:
                            if ((enumLimitTypeForDVBTH)this.m_limitType.PreviousValue == enumLimitTypeForDVBTH.Manual && (false == m_causedByModeSetupChanging))
                            {
                                StoreCurrentUserManualSetting_DigitalVideo();
                            }

                            if (this.m_bigPowerOutput.Value)
                            {
                                limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthBigPwrCriticalBw7MHz;
                            }
                            else
                            {
                                limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthSmallPwrCriticalBw7MHz;
                            }

                            MacMeas.LimitTypeForDVBTH = enumLimitTypeForDVBTH.Critical;
                            break;
                        case enumLimitTypeForDVBTH.Manual:
                            // Same recall rule as the 8 MHz Manual case. The 7 MHz small power
                            // non-critical table is the one applied afterwards.
                            if ((enumLimitTypeForDVBTH)this.m_limitType.PreviousValue != enumLimitTypeForDVBTH.Manual && (false == m_causedByModeSetupChanging))
                            {
                                RecallUserManualSetting_DigitalVideo();
                            }
                            limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthSmallPwrNonCriticalBw7MHz;
                            MacMeas.LimitTypeForDVBTH = enumLimitTypeForDVBTH.Manual;
                            break;
                    }
                    break;
                // These bandwidths have a single table each, selected only when the limit type is
                // Manual. Otherwise limitHtbl stays null and no table is applied. MacMeas is set
                // to Manual in both cases. There is no store or recall here, so the Tmp arrays are
                // left untouched.
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_6:
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_5:
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_1_7:
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_10:
                    if ((enumLimitTypeForDVBTH)this.m_limitType.Value == enumLimitTypeForDVBTH.Manual)
                    {
                        if (radioBandWidth == StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_6)
                        {
                            limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthBw6MHz;
                        }
                        else if (radioBandWidth == StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_5)
                        {
                            limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthBw5MHz;
                        }
                        else if (radioBandWidth == StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_1_7)
                        {
                            limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthBw1_7MHz;
                        }
                        else if (radioBandWidth == StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_10)
                        {
                            limitHtbl = RadioStandardOnSem.RadioStdHashtableDvbthBw10MHz;
                        }
                    }
                    MacMeas.LimitTypeForDVBTH = enumLimitTypeForDVBTH.Manual;
                    break;
            }

            // With no table, for example a 6 MHz bandwidth with a limit type other than Manual,
            // the apply step is skipped, but the flag is still cleared and the measurement still
            // restarts.
            if (limitHtbl != null)
            {
                // Resolution is deferred only if no outer caller has deferred it already. The
                // outer caller then keeps ownership of the final Resolve, and the many parameter
                // writes from the table are resolved once instead of one by one.
                bool needResolve = !_dependencyResolver.IsDeferResolve;

                if (needResolve)
                {
                    _dependencyResolver.DeferResolve();
                }

                // Writes the table's values into the measurement parameters, with false as the
                // second argument, unlike the preset path.
                this.SetRadioStdDependentPresetValues(limitHtbl, false);

                if (needResolve)
                {
                    _dependencyResolver.Resolve();
                }
            }
#region Restart sem
            // Clearing the flag here ends the suppression window, so the next limit type change
            // made by the user stores or recalls as usual. The restart then runs with the new
            // limits.
            m_causedByModeSetupChanging = false;
            this.AbortAndRestart();
#endregion
        }

        /// <summary>
        /// Copies every live per-offset setting from the base arrays into the matching Tmp array,
        /// index by index up to NUM_OF_OFFSETS. The Tmp arrays then hold the manual setup until it
        /// is recalled.
        /// </summary>
        private void StoreCurrentUserManualSetting_DigitalVideo()
        {
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                m_OffsetStartFreqArrayBTS_TmpForDVB[i].Value = m_OffsetStartFrequencyArrayBTS[i].Value;
                m_OffsetStopFreqArrayBTS_TmpForDVB[i].Value = m_OffsetStopFrequencyArrayBTS[i].Value;
                m_OffsetStateArrayBTS_TmpForDVB[i].Value = m_OffsetStateArrayBTS[i].Value;

                m_OffsetResolutionBWArrayBTS_TmpForDVB[i].Value = m_OffsetResolutionBWArrayBTS[i].Value;
                m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[i].Value = m_OffsetResolutionBWAutoArrayBTS[i].Value;

                m_OffsetMeasBWArrayBTS_TmpForDVB[i].Value = m_OffsetMeasBWArrayBTS[i].Value;
                m_OffsetVideoBWArrayBTS_TmpForDVB[i].Value = m_OffsetVideoBWArrayBTS[i].Value;
                m_OffsetVideoBWAutoArrayBTS_TmpForDVB[i].Value = m_OffsetVideoBWAutoArrayBTS[i].Value;
                m_OffsetVbwRbwRatioArrayBTS_TmpForDVB[i].Value = m_OffsetVbwRbwRatioArrayBTS[i].Value;
                m_OffsetVbwRbwRatioAutoArrayBTS_TmpForDVB[i].Value = m_OffsetVbwRbwRatioAutoArrayBTS[i].Value;
                m_OffsetSweepTimeArrayBTS_TmpForDVB[i].Value = m_OffsetSweepTimeArrayBTS[i].Value;
                m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[i].Value = m_OffsetSweepTimeAutoArrayBTS[i].Value;
                m_OffsetLimitAbsStartArrayBTS_TmpForDVB[i].Value = m_OffsetLimitAbsStartArrayBTS[i].Value;
                m_OffsetLimitAbsStopArrayBTS_TmpForDVB[i].Value = m_OffsetLimitAbsStopArrayBTS[i].Value;
                m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[i].Value = m_OffsetLimitAbsStopAutoArrayBTS[i].Value;
                m_OffsetLimitRelStartArrayBTS_TmpForDVB[i].Value = m_OffsetLimitRelStartArrayBTS[i].Value;
                m_OffsetLimitRelStopArrayBTS_TmpForDVB[i].Value = m_OffsetLimitRelStopArrayBTS[i].Value;
                m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[i].Value = m_OffsetLimitRelStopAutoArrayBTS[i].Value;
                m_OffsetLimitFailMaskArrayBTS_TmpForDVB[i].Value = m_OffsetLimitFailMaskArrayBTS[i].Value;
            }
        }
        /// <summary>
        /// Resets every Tmp element to its own DefaultValue, which are the values assigned in
        /// CreateMeasLocalDataObjects, for example offset 0 back to 3.81 to 4.2 MHz. Only the saved
        /// copy changes; the live offsets are not touched.
        /// </summary>
        private void PresetUserManualSettingParams_DigitalVideo()
        {
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                m_OffsetStartFreqArrayBTS_TmpForDVB[i].Value = m_OffsetStartFreqArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetStopFreqArrayBTS_TmpForDVB[i].Value = m_OffsetStopFreqArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetStateArrayBTS_TmpForDVB[i].Value = m_OffsetStateArrayBTS_TmpForDVB[i].DefaultValue;

                m_OffsetResolutionBWArrayBTS_TmpForDVB[i].Value = m_OffsetResolutionBWArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[i].Value = m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[i].DefaultValue;

                m_OffsetMeasBWArrayBTS_TmpForDVB[i].Value = m_OffsetMeasBWArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetVideoBWArrayBTS_TmpForDVB[i].Value = m_OffsetVideoBWArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetVideoBWAutoArrayBTS_TmpForDVB[i].Value = m_OffsetVideoBWAutoArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetVbwRbwRatioArrayBTS_TmpForDVB[i].Value = m_OffsetVbwRbwRatioArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetVbwRbwRatioAutoArrayBTS_TmpForDVB[i].Value = m_OffsetVbwRbwRatioAutoArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetSweepTimeArrayBTS_TmpForDVB[i].Value = m_OffsetSweepTimeArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[i].Value = m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetLimitAbsStartArrayBTS_TmpForDVB[i].Value = m_OffsetLimitAbsStartArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetLimitAbsStopArrayBTS_TmpForDVB[i].Value = m_OffsetLimitAbsStopArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[i].Value = m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetLimitRelStartArrayBTS_TmpForDVB[i].Value = m_OffsetLimitRelStartArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetLimitRelStopArrayBTS_TmpForDVB[i].Value = m_OffsetLimitRelStopArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[i].Value = m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[i].DefaultValue;
                m_OffsetLimitFailMaskArrayBTS_TmpForDVB[i].Value = m_OffsetLimitFailMaskArrayBTS_TmpForDVB[i].DefaultValue;
            }
        }
        /// <summary>
        /// Writes every Tmp element back into the live base arrays. The stop limits are assigned
        /// before the start limits in both the absolute and the relative groups.
        /// </summary>
        private void RecallUserManualSetting_DigitalVideo()
        {
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                m_OffsetStartFrequencyArrayBTS[i].Value = m_OffsetStartFreqArrayBTS_TmpForDVB[i].Value;
                m_OffsetStopFrequencyArrayBTS[i].Value = m_OffsetStopFreqArrayBTS_TmpForDVB[i].Value;
                m_OffsetStateArrayBTS[i].Value = m_OffsetStateArrayBTS_TmpForDVB[i].Value;

                m_OffsetResolutionBWArrayBTS[i].Value = m_OffsetResolutionBWArrayBTS_TmpForDVB[i].Value;
                m_OffsetResolutionBWAutoArrayBTS[i].Value = m_OffsetResolutionBWAutoArrayBTS_TmpForDVB[i].Value;

                m_OffsetMeasBWArrayBTS[i].Value = m_OffsetMeasBWArrayBTS_TmpForDVB[i].Value;
                m_OffsetVideoBWArrayBTS[i].Value = m_OffsetVideoBWArrayBTS_TmpForDVB[i].Value;
                m_OffsetVideoBWAutoArrayBTS[i].Value = m_OffsetVideoBWAutoArrayBTS_TmpForDVB[i].Value;
                m_OffsetVbwRbwRatioArrayBTS[i].Value = m_OffsetVbwRbwRatioArrayBTS_TmpForDVB[i].Value;
                m_OffsetVbwRbwRatioAutoArrayBTS[i].Value = m_OffsetVbwRbwRatioAutoArrayBTS_TmpForDVB[i].Value;
                m_OffsetSweepTimeArrayBTS[i].Value = m_OffsetSweepTimeArrayBTS_TmpForDVB[i].Value;
                m_OffsetSweepTimeAutoArrayBTS[i].Value = m_OffsetSweepTimeAutoArrayBTS_TmpForDVB[i].Value;
                m_OffsetLimitAbsStopArrayBTS[i].Value = m_OffsetLimitAbsStopArrayBTS_TmpForDVB[i].Value;
                m_OffsetLimitAbsStopAutoArrayBTS[i].Value = m_OffsetLimitAbsStopAutoArrayBTS_TmpForDVB[i].Value;
                m_OffsetLimitAbsStartArrayBTS[i].Value = m_OffsetLimitAbsStartArrayBTS_TmpForDVB[i].Value;
                m_OffsetLimitRelStopArrayBTS[i].Value = m_OffsetLimitRelStopArrayBTS_TmpForDVB[i].Value;
                m_OffsetLimitRelStopAutoArrayBTS[i].Value = m_OffsetLimitRelStopAutoArrayBTS_TmpForDVB[i].Value;
                m_OffsetLimitRelStartArrayBTS[i].Value = m_OffsetLimitRelStartArrayBTS_TmpForDVB[i].Value;
                m_OffsetLimitFailMaskArrayBTS[i].Value = m_OffsetLimitFailMaskArrayBTS_TmpForDVB[i].Value;
            }           
        }
        /// <summary>
        /// Adds nothing beyond the base result processing.
        /// </summary>
        protected override void OnProcessResults()
        {
            base.OnProcessResults();
        }
        #endregion

        #region override
        /// <summary>
        /// Sets the power flag from the reference channel power. Then, unless the restart flag is
        /// set, it writes the start and stop limits and the fail mask of each offset directly for
        /// the 8 and 7 MHz bandwidths, based on the limit type. The Manual limit type and the other
        /// bandwidths get no direct writes.
        /// </summary>
        protected override void CheckRefPowerLevelForVideoApps()
        {
            // Power threshold = 25W
            double lowEuPwrThreshold = 10 * Math.Log10(25 * 1000);
            // 25 W = 25 * 1000 mW = 25000 mW, and 10 * log10(25000) ≈ 43.98, so a reference of 45
            // sets the flag true and 40 sets it false. When the assignment raises ValueChanged,
            // DigitalVideoChanPwrRef_ValueChanged reloads the limit table and restarts before the
            // direct writes below.
            if (this.m_ChanPwrRef.Value >= lowEuPwrThreshold)
            {
                m_bigPowerOutput.Value = true;
            }
            else
            {
                m_bigPowerOutput.Value = false;
            }

            // The direct limit writes are skipped entirely when m_isDigitalVideoSemRestartNeeded
            // is true.
            if (false == this.m_isDigitalVideoSemRestartNeeded.Value)
            {
                // A single counter is reused by every loop; each loop resets it to 0 before use.
                int i = 0; 
                // DVB-T/H b8M
                double[] absStartFreqOffsetAndLimitB8MNonCriticalBig = new double[] { 11.2, -29, -41, -66, -82, -82 };
                // Each table has six entries, so the offset arrays must hold at least six
                // elements. The relative values equal the absolute ones minus 44, for example 11.2
                // - 44 = -32.8 and -29 - 44 = -73. The Big and Small variants differ only in their
                // first start value, 11.2 against 11.8, and Critical lies 10 below NonCritical at
                // entries 1 to 3, for example -39 against -29.
                double[] absStopFreqOffsetAndLimitB8MNonCriticalBig = new double[] { -29, -41, -66, -82, -82, -82 };
                double[] absStartFreqOffsetAndLimitB8MCriticalBig = new double[] { 11.2, -39, -51, -76, -82, -82 };
                double[] absStopFreqOffsetAndLimitB8MCriticalBig = new double[] { -39, -51, -76, -82, -82, -82 };
                double[] relStartFreqOffsetAndLimitB8MNonCriticalBig = new double[] { -32.8, -73, -85, -110, -126, -126 };
                double[] relStopFreqOffsetAndLimitB8MNonCriticalBig = new double[] { -73, -85, -110, -126, -126, -126 };
                double[] relStartFreqOffsetAndLimitB8MCriticalBig = new double[] { -32.8, -83, -95, -120, -126, -126 };
                double[] relStopFreqOffsetAndLimitB8MCriticalBig = new double[] { -83, -95, -120, -126, -126, -126 };
                double[] absStartFreqOffsetAndLimitB8MNonCriticalSmall = new double[] { 11.8, -29, -41, -66, -82, -82 };
                double[] absStopFreqOffsetAndLimitB8MNonCriticalSmall = new double[] { -29, -41, -66, -82, -82, -82 };
                double[] absStartFreqOffsetAndLimitB8MCriticalSmall = new double[] { 11.8, -39, -51, -76, -82, -82 };
                double[] absStopFreqOffsetAndLimitB8MCriticalSmall = new double[] { -39, -51, -76, -82, -82, -82 };
                double[] relStartFreqOffsetAndLimitB8MNonCriticalSmall = new double[] { -32.2, -73, -85, -110, -126, -126 };
                double[] relStopFreqOffsetAndLimitB8MNonCriticalSmall = new double[] { -73, -85, -110, -126, -126, -126 };
                double[] relStartFreqOffsetAndLimitB8MCriticalSmall = new double[] { -32.2, -83, -95, -120, -126, -126 };
                double[] relStopFreqOffsetAndLimitB8MCriticalSmall = new double[] { -83, -95, -120, -126, -126, -126 };

                // Only BW_8 and BW_7 are handled; any other bandwidth leaves the offset limits as
                // they are.
                switch ((StateFactoryDigitalVideoModeSetup.enumRadioBW)this.m_radioBandwidth.Value)
                {
                    case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8:
                        // At or above the threshold, the relative start and stop limits are
                        // written and every offset's fail mask becomes Relative. Below it, the
                        // absolute limits are written and the mask becomes Absolute. For example,
                        // a reference of 45 with NonCritical sets relative start[0] to -32.8 and
                        // stop[0] to -73.
                        if(this.m_ChanPwrRef.Value >= lowEuPwrThreshold)
                        {
                            if ((enumLimitTypeForDVBTH)this.m_limitType.Value == enumLimitTypeForDVBTH.NonCritical)
                            {
                                i = 0;
                                for(; i < relStartFreqOffsetAndLimitB8MNonCriticalBig.Length; i++)
                                {
                                    m_OffsetLimitRelStartArrayBTS[i].Value = relStartFreqOffsetAndLimitB8MNonCriticalBig[i];
                                    m_OffsetLimitRelStopArrayBTS[i].Value = relStopFreqOffsetAndLimitB8MNonCriticalBig[i];
                                    m_OffsetLimitFailMaskArrayBTS[i].Value = FailMask.Relative;
                                }
                            }
                            else if ((enumLimitTypeForDVBTH)this.m_limitType.Value == enumLimitTypeForDVBTH.Critical)
                            {
                                i = 0;
                                for (; i < relStartFreqOffsetAndLimitB8MCriticalBig.Length; i++)
                                {
                                    m_OffsetLimitRelStartArrayBTS[i].Value = relStartFreqOffsetAndLimitB8MCriticalBig[i];
                                    m_OffsetLimitRelStopArrayBTS[i].Value = relStopFreqOffsetAndLimitB8MCriticalBig[i];
                                    m_OffsetLimitFailMaskArrayBTS[i].Value = FailMask.Relative;
                                }
                            }
                        }
                        else
                        {
                            // Below the threshold, the 8 MHz branch writes the arrays with the Big
                            // suffix into the absolute limits, so offset 0 starts at 11.2 for both
                            // NonCritical and Critical.
                            if ((enumLimitTypeForDVBTH)this.m_limitType.Value == enumLimitTypeForDVBTH.NonCritical)
                            {
                                i = 0;
                                for (; i < absStartFreqOffsetAndLimitB8MNonCriticalBig.Length; i++)
                                {
                                    m_OffsetLimitAbsStartArrayBTS[i].Value = absStartFreqOffsetAndLimitB8MNonCriticalBig[i];
                                    m_OffsetLimitAbsStopArrayBTS[i].Value = absStopFreqOffsetAndLimitB8MNonCriticalBig[i];
                                    m_OffsetLimitFailMaskArrayBTS[i].Value = FailMask.Absolute;
                                }
                            }
                            else if ((enumLimitTypeForDVBTH)this.m_limitType.Value == enumLimitTypeForDVBTH.Critical)
                            {
                                i = 0;
                                for (; i < absStartFreqOffsetAndLimitB8MCriticalBig.Length; i++)
                                {
                                    m_OffsetLimitAbsStartArrayBTS[i].Value = absStartFreqOffsetAndLimitB8MCriticalBig[i];
                                    m_OffsetLimitAbsStopArrayBTS[i].Value = absStopFreqOffsetAndLimitB8MCriticalBig[i];
                                    m_OffsetLimitFailMaskArrayBTS[i].Value = FailMask.Absolute;
                                }
                            }
                        }
                        break;
                    // The 7 MHz branch makes the same threshold test and the same
                    // relative/absolute split, but reads the arrays with the Small suffix. With
                    // NonCritical above the threshold, relative start[0] becomes -32.2.
                    case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_7:
                        // DVB-T/H b7M
                        if (this.m_ChanPwrRef.Value >= lowEuPwrThreshold)
                        {
                            if ((enumLimitTypeForDVBTH)this.m_limitType.Value == enumLimitTypeForDVBTH.NonCritical)
                            {
                                i = 0;
                                for (; i < relStartFreqOffsetAndLimitB8MNonCriticalSmall.Length; i++)
                                {
                                    m_OffsetLimitRelStartArrayBTS[i].Value = relStartFreqOffsetAndLimitB8MNonCriticalSmall[i];
                                    m_OffsetLimitRelStopArrayBTS[i].Value = relStopFreqOffsetAndLimitB8MNonCriticalSmall[i];
                                    m_OffsetLimitFailMaskArrayBTS[i].Value = FailMask.Relative;
                                }
                            }
                            else if ((enumLimitTypeForDVBTH)this.m_limitType.Value == enumLimitTypeForDVBTH.Critical)
                            {
                                i = 0;
                                // The loop bound comes from the stop array here, while the other
                                // loops use the start array; all the tables have six entries, so
                                // the bounds are equal.
                                for (; i < relStopFreqOffsetAndLimitB8MCriticalSmall.Length; i++)
                                {
                                    m_OffsetLimitRelStartArrayBTS[i].Value = relStartFreqOffsetAndLimitB8MCriticalSmall[i];
                                    m_OffsetLimitRelStopArrayBTS[i].Value = relStopFreqOffsetAndLimitB8MCriticalSmall[i];
                                    m_OffsetLimitFailMaskArrayBTS[i].Value = FailMask.Relative;
                                }
                            }
                        }
                        else
                        {
                            if ((enumLimitTypeForDVBTH)this.m_limitType.Value == enumLimitTypeForDVBTH.NonCritical)
                            {
                                i = 0;
                                for (; i < absStopFreqOffsetAndLimitB8MNonCriticalSmall.Length; i++)
                                {
                                    m_OffsetLimitAbsStartArrayBTS[i].Value = absStartFreqOffsetAndLimitB8MNonCriticalSmall[i];
                                    m_OffsetLimitAbsStopArrayBTS[i].Value = absStopFreqOffsetAndLimitB8MNonCriticalSmall[i];
                                    m_OffsetLimitFailMaskArrayBTS[i].Value = FailMask.Absolute;
                                }
                            }
                            else if ((enumLimitTypeForDVBTH)this.m_limitType.Value == enumLimitTypeForDVBTH.Critical)
                            {
                                i = 0;
                                // Below the threshold with Critical on 7 MHz, the absolute start
                                // values become 11.8, -39, -51, -76, -82, -82, and every mask is
                                // set to Absolute.
                                for (; i < absStartFreqOffsetAndLimitB8MCriticalSmall.Length; i++)
                                {
                                    m_OffsetLimitAbsStartArrayBTS[i].Value = absStartFreqOffsetAndLimitB8MCriticalSmall[i];
                                    m_OffsetLimitAbsStopArrayBTS[i].Value = absStopFreqOffsetAndLimitB8MCriticalSmall[i];
                                    m_OffsetLimitFailMaskArrayBTS[i].Value = FailMask.Absolute;
                                }
                            }
                        }
                        break;
                }
            }
        }
        #endregion
    }
}
