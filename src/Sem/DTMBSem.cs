/*
 * Specializes the shared SEM measurement for the DTMB mode. It registers a channel-plan trace
 * serializer and a results serializer, sets DTMB defaults, and keeps the offset limit presets in
 * step with the "Radio BW" parameter. The framework calls the overrides.
 * BindModeSetupDataObjectsForEachMode hooks the "Radio BW" change event, and from then on a
 * bandwidth change or a preset goes through RadioStandard_ValueChanged to
 * SetOffsetLimitParams_DTMB. That method writes the 6 MHz or 8 MHz preset table inside a deferred
 * dependency-resolve block.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.Serialize;
using BriroDor.Vsa;
using Keysight.SA.Data;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.Sem
{
    public class DTMBSem : SemMeasurement
    {
        /// <summary>
        /// Enum "Radio BW" parameter from the data dictionary. It is assigned only in
        /// BindModeSetupDataObjectsForEachMode, so it is null until that runs, and
        /// SetOffsetLimitParams_DTMB reads it.
        /// </summary>
        private IEnumParameter m_DTMBRadioBW;
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;

        #region Constructors
        /// <summary>
        /// The base constructor runs first, so DataDictionary and ParentApplication are already
        /// available when the channel-plan serializer is built here. numberOfOffsets defaults to 6
        /// and is passed on to the base unchanged.
        /// </summary>
        public DTMBSem(IApplication app, IMeasConfig measConfig, MeasMode measMode, int numberOfOffsets = 6)
            :
            base(app, measConfig, measMode, numberOfOffsets)
        {
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            // Registered under the Trace container, separate from the results serializer that
            // ConstructMeasResult adds under Results.
            DataSerializers.Add(DataContainerType.Trace, m_ChanPlanSerializer);
        }
        #endregion

        #region Overrides
        protected override void ConstructMeasResult()
        {
            // Keys are grouped under SCPI index markers. A marker with nothing after it adds no
            // keys here: indexes 2 to 4 come from the result trace array in the serializer, and 7
            // to 12 come from the measurement's ScpiIndexN methods. The Chan block follows the
            // index 5 marker, and the Offset block sits under index 6.
            string[] UIColumnStringArrayForSEM = new string[]
            {
                //scpi index:1
                "Center Frequency", "TotalAtten", "Electrical Atten Bypass", "Electrical Atten",
                "Electrical Atten Auto", "Electrical Atten State", "Mechanical Atten", "Mechanical Atten Auto",
                "Internal Preamp", "Internal Preamp Band", "Internal Preamp Mode", "PreampHighBandGainDb",
                "PreampLowBandGainDb", "TriggerSource", "Video Trigger Delay", "Video Trigger Delay State",
                "Video Trigger Level", "Video Trigger Slope", "Line Trigger Delay", "Line Trigger Delay State",
                "Line Trigger Level", "Line Trigger Slope", "External1 Trigger Delay", "External1 Trigger Delay State",
                "External1 Trigger Level", "External1 Trigger Slope", "External2 Trigger Delay", "External2 Trigger Delay State",
                "External2 Trigger Level", "External2 Trigger Slope", "RFBurst Trigger Delay", "RFBurst Trigger Delay State",
                "RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope",
                "Periodic Timer Offset", "Periodic Timer Period", "Periodic Timer Sync Source", "Periodic Timer Trigger Delay",
                "Periodic Timer Trigger Delay State", "Automatic Trigger Time", "Automatic Trigger Time State", "Trigger Holdoff",
                "Trigger Holdoff State", "IFGain", "IFGainAuto", "SemAverageNumber", "SemAverageState", "RrcFilter",
                "FilterAlpha", "ChannelDetector", "OffsetDetector", "ChannelDetectorState", "OffsetDetectorState", "ViewSelection",

                //scpi index:2
                //scpi index:3
                //scpi index:4
                //scpi index:5
                "ChanIntegBW", "ChanSpan", "ChanSweepTime", "ChanSweepTimeAuto", "ChanResBW", "ChanResBWAuto", "ChanVideoBW",
                "ChanVideoBWAuto", "ChanVbwRbwRatio", "ChanVbwRbwRatioAuto", "PowerReference", "PSDReference", "PeakReference",
                "ChanPwrRefAuto",

                //scpi index:6
                "OffsetStateBTS", "OffsetStartFrequencyBTS", "OffsetStopFrequencyBTS", "OffsetSideBTS", "OffsetSweepTimeBTS",
                "OffsetSweepTimeAutoBTS", "OffsetResolutionBWBTS", "OffsetResolutionBWAutoBTS", "OffsetMeasBWBTS",
                "OffsetVideoBWBTS", "OffsetVideoBWAutoBTS", "OffsetVbwRbwRatioBTS", "OffsetVbwRbwRatioAutoBTS",
                "OffsetLimitAbsStartBTS", "OffsetLimitAbsStopBTS", "OffsetLimitRelStartBTS", "OffsetLimitRelStopBTS",
                "OffsetLimitFailMaskBTS",

                //scpi index:7
                //scpi index:8
                //scpi index:9
                //scpi index:10
                //scpi index:11
                //scpi index:12
            };

            // Passing this lets the serializer call the measurement's ScpiIndexNResults methods
            // when it builds results. SyncRoot is the object it synchronizes on.
            DTMBSemMeasResultSerializer measResultDataSerializer = new DTMBSemMeasResultSerializer(SyncRoot,
                                                                                                 UIColumnStringArrayForSEM,
                                                                                                 DataDictionary,
                                                                                                 ParentApplication.ApplicationInfo.ScpiName,
                                                                                                 "SEM",
                                                                                                 this);
            DataSerializers.Add(DataContainerType.Results, measResultDataSerializer);
        }

        protected override void SetAmpCorrEnabledMode()
        {
            m_ampcorEnabledMeasMode = MeasMode.DTMB;
        }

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

            // The DVB common state factory is added after the base factories, so those DVB
            // parameters sit in the dictionary alongside the base ones.
            stateFactoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);
        }

        protected override void CreateMeasLocalDataObjects()
        {
            base.CreateMeasLocalDataObjects();
            // 8e6 is an 8 MHz step. It is set after the base call so it replaces the base default,
            // and it matches the 8 MHz table used in OverrideDefaultValuesForEachMode.
            m_centerFrequencyStep.DefaultValue = 8e6;
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void BindModeSetupDataObjectsForEachMode()
        {
            m_DTMBRadioBW = DataDictionary.SafeGet<IEnumParameter>("Radio BW");
            // From here on, every change of Radio BW reapplies the offset limit presets through
            // the overridden handler.
            m_DTMBRadioBW.ValueChanged += RadioStandard_ValueChanged;
        }

        protected override void AddDependencyInfos()
        {
            // Base dependencies are registered first. Then the DVB-shared rules and then the DTMB
            // rules are added to the same resolver.
            base.AddDependencyInfos();
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            DTMBUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
        }

        public override void ConstructRelationWithMac(string appName)
        {
            base.ConstructRelationWithMac(appName);
        }

        protected override void ResetMacParametersOnSetup()
        {
            base.ResetMacParametersOnSetup();
        }
        protected override void OverrideDefaultValuesForEachMode()
        {
            // Defaults always come from the 8 MHz table, whatever Radio BW holds, and the flag is
            // true. The runtime path passes false. OnPresetted then reapplies the table for the
            // actual bandwidth.
            SetRadioStdDependentPresetValues(RadioStandardOnSem.RadioStdHashtableDTMBBw8MHz, true);
        }
        #endregion
        #region Event Handlers
        protected override void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            // Radio BW changes are ignored unless the measurement mode is DTMB, so the other modes
            // keep their own presets.
            if ((MeasMode)m_measMode.Value != MeasMode.DTMB)
            {
                return;
            }
            SetOffsetLimitParams_DTMB();
        }
        #endregion

        #region Methods
        private void SetOffsetLimitParams_DTMB()
        {
            Hashtable radioStandardPresetValues = null;

            // Maps the enum to a preset table, for example BW_6 to the 6 MHz table.
            switch ((DTMBModeParamStateFactory.enumRadioBW)m_DTMBRadioBW.Value)
            {
                case DTMBModeParamStateFactory.enumRadioBW.BW_6:
                    radioStandardPresetValues = RadioStandardOnSem.RadioStdHashtableDTMBBw6MHz;
                    break;
                case DTMBModeParamStateFactory.enumRadioBW.BW_8:
                    radioStandardPresetValues = RadioStandardOnSem.RadioStdHashtableDTMBBw8MHz;
                    break;
            }

            // Any enum value other than BW_6 or BW_8 leaves the table null, and no parameter
            // changes.
            if (radioStandardPresetValues != null)
            {
                // The method defers only if nobody else is deferring already. Called on its own,
                // it defers, writes all values and resolves once. If a caller already deferred,
                // needResolve is false and the caller does the resolve, so dependencies are not
                // resolved halfway through the caller's batch.
                bool needResolve = !_dependencyResolver.IsDeferResolve;
                if (needResolve)
                {
                    _dependencyResolver.DeferResolve();
                }
                SetRadioStdDependentPresetValues(radioStandardPresetValues, false);
                if (needResolve)
                {
                    _dependencyResolver.Resolve();
                }
            }
        }       

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);

            // Runs after the base preset, so the 8 MHz defaults are replaced by the table for the
            // current Radio BW. With BW_6, for example, the 6 MHz values win.
            RadioStandard_ValueChanged(this, EventArgs.Empty);
        }
        #endregion
    }
}
