/*
 * Configures a spectrum emission mask measurement for CMMB mode by overriding setup hooks of
 * SemMeasurement. The constructor registers a channel-plan serializer, and ConstructMeasResult
 * registers a parameter serializer built from a fixed list of 88 data-dictionary keys. The other
 * overrides add a Digital Video state factory, set an 8 MHz center-frequency step default, and add
 * DVB and CMMB dependency rules after the base ones. They also load the 8 MHz CMMB radio-standard
 * preset table as the mode defaults. Several overrides only forward to the base class.
 */
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class CMMBSem : SemMeasurement
    {
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;

        public CMMBSem(BriroDor.Application.IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode, int numberOfOffsets = 6)
            : base(app, measConfig, measMode, numberOfOffsets)
        {
            // The channel-plan serializer is kept in a field and added to DataSerializers under
            // MAX_ACQUISITION_TRACE_POINTS cast to DataContainerType, the same key DigitalCATVSem
            // uses for its own channel-plan serializer.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            DataSerializers.Add((DataContainerType)MAX_ACQUISITION_TRACE_POINTS, m_ChanPlanSerializer);
        }
        protected override void ConstructMeasResult()
        {
            // The array size and the number of initializers must agree or the code does not
            // compile, so adding a key means raising 88 too. The last 18 keys, the ones ending in
            // BTS, are renamed by CMMBSemMeasResultSerializer through its NameConversionTable, so
            // an added or renamed BTS key needs a matching entry there.
            string[] measResultKeys = new string[88]
            {
                "Center Frequency",
                "TotalAtten",
                "Electrical Atten Bypass",
                "Electrical Atten",
                "Electrical Atten Auto",
                "Electrical Atten State",
                "Mechanical Atten",
                "Mechanical Atten Auto",
                "Internal Preamp",
                "Internal Preamp Band",
                "Internal Preamp Mode",
                "PreampHighBandGainDb",
                "PreampLowBandGainDb",
                "TriggerSource",
                "Video Trigger Delay",
                "Video Trigger Delay State",
                "Video Trigger Level",
                "Video Trigger Slope",
                "Line Trigger Delay",
                "Line Trigger Delay State",
                "Line Trigger Level",
                "Line Trigger Slope",
                "External1 Trigger Delay",
                "External1 Trigger Delay State",
                "External1 Trigger Level",
                "External1 Trigger Slope",
                "External2 Trigger Delay",
                "External2 Trigger Delay State",
                "External2 Trigger Level",
                "External2 Trigger Slope",
                "RFBurst Trigger Delay",
                "RFBurst Trigger Delay State",
                "RFBurst Trigger Level Abs",
                "RFBurst Trigger Level Rel",
                "RFBurst Trigger Level Type",
                "RFBurst Trigger Slope",
                "Periodic Timer Offset",
                "Periodic Timer Period",
                "Periodic Timer Sync Source",
                "Periodic Timer Trigger Delay",
                "Periodic Timer Trigger Delay State",
                "Automatic Trigger Time",
                "Automatic Trigger Time State",
                "Trigger Holdoff",
                "Trigger Holdoff State",
                "IFGain",
                "IFGainAuto",
                "SemAverageNumber",
                "SemAverageState",
                "RrcFilter",
                "FilterAlpha",
                "ChannelDetector",
                "OffsetDetector",
                "ChannelDetectorState",
                "OffsetDetectorState",
                "ViewSelection",
                "ChanIntegBW",
                "ChanSpan",
                "ChanSweepTime",
                "ChanSweepTimeAuto",
                "ChanResBW",
                "ChanResBWAuto",
                "ChanVideoBW",
                "ChanVideoBWAuto",
                "ChanVbwRbwRatio",
                "ChanVbwRbwRatioAuto",
                "PowerReference",
                "PSDReference",
                "PeakReference",
                "ChanPwrRefAuto",

                "OffsetStateBTS",
                "OffsetStartFrequencyBTS",
                "OffsetStopFrequencyBTS",
                "OffsetSideBTS",
                "OffsetSweepTimeBTS",
                "OffsetSweepTimeAutoBTS",
                "OffsetResolutionBWBTS",
                "OffsetResolutionBWAutoBTS",
                "OffsetMeasBWBTS",
                "OffsetVideoBWBTS",
                "OffsetVideoBWAutoBTS",
                "OffsetVbwRbwRatioBTS",
                "OffsetVbwRbwRatioAutoBTS",
                "OffsetLimitAbsStartBTS",
                "OffsetLimitAbsStopBTS",
                "OffsetLimitRelStartBTS",
                "OffsetLimitRelStopBTS",
                "OffsetLimitFailMaskBTS"
            };



            // The serializer gets SyncRoot, the key list and the data dictionary. It also gets
            // this measurement, whose ScpiIndexNResults methods it calls for results 1 and 5 to
            // 12.
            CMMBSemMeasResultSerializer semResultSerializer = new CMMBSemMeasResultSerializer(SyncRoot,
                measResultKeys, DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "SEM", this);
            // Unlike DigitalCATVSem, which keeps the base result construction, this override does
            // not call base.ConstructMeasResult; the Parameters entry comes from this serializer.
            DataSerializers.Add(DataContainerType.Parameters, semResultSerializer);

        }
        protected override void SetAmpCorrEnabledMode()
        {
            // Sets the field to the fixed CMMB value, whatever measMode was passed to the
            // constructor.
            m_ampcorEnabledMeasMode = MeasMode.CMMB;
        }
        public override void PrepareResources()
        {
            base.PrepareResources();
        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();
        }

        protected override void CreateMeasGlobalDataObjects(BriroDor.Application.StateFactoryManager stateFactoryManager)
        {
            base.CreateMeasGlobalDataObjects(stateFactoryManager);

            //Additional dataobjects for Digital Video
            stateFactoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);
        }

        protected override void CreateMeasLocalDataObjects()
        {
            base.CreateMeasLocalDataObjects();
            // Runs after base.CreateMeasLocalDataObjects, so this 8E6 (8 MHz) default replaces
            // whatever default the base gave the step parameter.
            m_centerFrequencyStep.DefaultValue = 8E6;
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // DVB rules are added after the base rules and before the CMMB-specific ones;
            // DigitalCATVSem uses the same DVB helper.
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            CMMBUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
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
            // The CMMB 8 MHz table is applied with true here, whereas the runtime radio-standard
            // handlers in the sibling measurements pass false to the same method.
            SetRadioStdDependentPresetValues(RadioStandardOnSem.RadioStdHashtableCMMBBw8MHz, true);
        }
    }
}
