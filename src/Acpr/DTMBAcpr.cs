/*
 * Extends the generic adjacent channel power measurement for DTMB signals, keyed on two extra
 * settings: radio bandwidth and device type. Changing either setting, or a preset, rewrites the
 * carrier, offset, limit and span defaults in one batch, then restarts the measurement. After a
 * run with 8 MHz bandwidth and a transmitter device, it does four things: saves the per-offset
 * powers for offsets B to D, reworks them through an RMS step, derives first and second adjacent
 * figures with pass/fail flags, and redraws those bars. The twelve register fields and the four
 * adjacent-power parameters carry results from the calculation hooks to the bar graph and to the
 * three fixed-length SCPI result arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.MAC;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.SA.Data;
using Xsa.Measurement.Core;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements.Acpr
{
    /// <summary> Adjacent channel power measurement for DTMB signals. </summary>
    public class DTMBAcpr : AcprMeasurement
    {
        /// <summary>
        /// Radio bandwidth selector. It is looked up and subscribed in Initialize, not in
        /// CreateDataObjects, so it stays null until Initialize has run; both change handlers test
        /// for that.
        /// </summary>
        private IEnumParameter m_DTMBCurrentSignalBW;
        /// <summary>
        /// Device type selector, assigned in CreateDataObjects. Initialize subscribes to it, so the
        /// assignment must come first.
        /// </summary>
        private IEnumParameter m_DTMBDeviceType;
        /// <summary>
        /// DTMB-only result parameters filled by SpecialOffsetCalc and read back by the SCPI
        /// results. The first adjacent value is the larger of the lower and upper offset A powers;
        /// the second is read from result index 4.
        /// </summary>
        protected IAmplitudeParameter m_firstAdjABSPwr;
        protected IAmplitudeParameter m_secondAdjABSPwr;
        protected IRelativeAmplitudeParameter m_firstAdjRelPwr;
        protected IRelativeAmplitudeParameter m_secondAdjRelPwr;
        /// <summary>
        /// Pass/fail flags for the first and second adjacent tests. Each holds true only when both
        /// the lower and the upper side pass DoLimitTestOuter.
        /// </summary>
        protected IBooleanParameter m_firstAdjPassFailLimit;
        protected IBooleanParameter m_secondAdjPassFailLimit;
        /// <summary>
        /// Offset B, C and D powers copied from the engine results in SpecialChPwrCalc before the
        /// RMS step runs. The bar graph and the SCPI arrays report these saved values, not the
        /// averaged ones, for those three offsets.
        /// </summary>
        private double m_lowerChDAbsPwrRegDTMB;
        private double m_lowerChCAbsPwrRegDTMB;
        private double m_lowerChBAbsPwrRegDTMB;
        private double m_upperChDAbsPwrRegDTMB;
        private double m_upperChCAbsPwrRegDTMB;
        private double m_upperChBAbsPwrRegDTMB;
        /// <summary>
        /// Relative counterparts of the saved absolute values, taken from the relative results at
        /// the same indices and at the same moment.
        /// </summary>
        private double m_lowerChDRelPwrRegDTMB;
        private double m_lowerChCRelPwrRegDTMB;
        private double m_lowerChBRelPwrRegDTMB;
        private double m_upperChDRelPwrRegDTMB;
        private double m_upperChCRelPwrRegDTMB;
        private double m_upperChBRelPwrRegDTMB;
        /// <summary>
        /// Serializer for the channel plan. It is created once in the constructor and registered
        /// with the data serializers.
        /// </summary>
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;

        /// <summary>
        /// Passes numberOfCarriers (12 unless given) straight to the base class. The
        /// SetMeasurementDefault methods also write carrier spacing and noise bandwidth for array
        /// entries 0 to 11, so the carrier arrays need at least twelve entries.
        /// </summary>
        public DTMBAcpr(IApplication parent, IMeasConfig measConfig, MeasMode measMode, int numberOfCarriers = 12)
            : base(parent, measConfig, measMode, numberOfCarriers)
        {
            // The cast to the concrete DataDictionary type throws InvalidCastException if the
            // dictionary is another implementation. The SCPI name of the parent application is
            // handed on to the serializer.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer((Keysight.SA.Data.DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            // Registered under the ChannelPlan key, next to the MeasResults serializer that
            // ConstructResultSerializer adds.
            DataSerializers.Add(DataContainerType.ChannelPlan, m_ChanPlanSerializer);
        }

        #region Data objects and serializers
        /// <summary>
        /// Builds on the base data objects, then adjusts DTMB defaults and keeps references to the
        /// DTMB parameters. The base call must come first, because every lookup below reads entries
        /// that the base or the added factories put into DataDictionary.
        /// </summary>
        protected override void CreateDataObjects(StateFactoryManager factoryManager)
        {
            base.CreateDataObjects(factoryManager);

            // The parameter is fetched with an as-cast, so a missing key or a different type gives
            // null and throws on the next line. The default is set to 3 and copied into Value so
            // the current value matches it right away.
            IIntParameter phaseNoiseOpt = DataDictionary["Phase Noise Opt"] as IIntParameter;
            phaseNoiseOpt.DefaultValue = 3;
            phaseNoiseOpt.Value = phaseNoiseOpt.DefaultValue;

            // A separate factory manager over the same dictionary and SCPI extender. The
            // factoryManager argument only reaches the base call; the two DVB factories are added
            // to this local manager instead.
            StateFactoryManager dvbFactoryManager = new StateFactoryManager(DataDictionary, ScpiExtender);
            dvbFactoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);

            // The BS and MS UI arrays for offset method both default to RRC. The second factory is
            // added only after these defaults are set, keeping that order.
            IEnumParameterArray offsetMethodArrayBS = DataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetMethodArrayBS_UI");
            offsetMethodArrayBS.DefaultValue = BriroDor.Measurements.Acpr.OffsetMethod.RRC;
            IEnumParameterArray offsetMethodArrayMS = DataDictionary.SafeGet<IEnumParameterArray>("AcpOffsetMethodArrayMS_UI");
            offsetMethodArrayMS.DefaultValue = BriroDor.Measurements.Acpr.OffsetMethod.RRC;

            // Adds the DVB ACPR parameter factory after the offset-method defaults have been
            // written.
            dvbFactoryManager.Add(new DVBAcprParamStateFactory(), true);

            // All seven references use as-casts. A missing or mistyped entry leaves the field
            // null, and the failure only shows up later, for example at the subscription in
            // Initialize or when SpecialOffsetCalc writes results.
            m_DTMBDeviceType = DataDictionary["Device Type"] as IEnumParameter;
            m_firstAdjABSPwr = DataDictionary["First Adjacent Absolute Power"] as IAmplitudeParameter;
            m_secondAdjABSPwr = DataDictionary["Second Adjacent Absolute Power"] as IAmplitudeParameter;
            m_firstAdjRelPwr = DataDictionary["First Adjacent Relative Power"] as IRelativeAmplitudeParameter;
            m_secondAdjRelPwr = DataDictionary["Second Adjacent Relative Power"] as IRelativeAmplitudeParameter;
            m_firstAdjPassFailLimit = DataDictionary["First Adjacent Pass/Fail Limit"] as IBooleanParameter;
            m_secondAdjPassFailLimit = DataDictionary["Second Adjacent Pass/Fail Limit"] as IBooleanParameter;
        }

        /// <summary>
        /// Registers the result serializer with the list of parameter names it covers.
        /// </summary>
        protected override void ConstructResultSerializer()
        {
            // The order of these names is what the serializer receives. The last four are the DTMB
            // adjacent power parameters that SpecialOffsetCalc writes, so results it produces
            // travel with the saved measurement results.
            string[] registerNames = new string[]
            {
                "Center Frequency", "Center Frequency Step", "Center Frequency Step State", "Span", "YRefValue",
                "Mechanical Atten", "Electrical Atten State", "Electrical Atten", "Preselector Adjust", "MechanicalAttenStepEnum",
                "YScalePerDiv", "Preselector Adjust", "Internal Preamp", "Internal Preamp Band", "YRefPosition",
                "AcpAutoScaling", "AcpBarGraph", "Detector Auto", "Detector", "Resolution Band Width",
                "Resolution Bandwidth Auto", "Video Bandwidth", "Video Bandwidth Auto", "Resolution Bandwidth Shape", "AcpFilterBandwidth",
                "Average Number", "Average State", "Average Mode", "AcpMeasurementMethod", "AcpMeasurementType",
                "AcpLimitTest", "AcpOffsetMethod", "AcpOffsetFilterAlpha", "AcpNoiseCorrection", "PSD Unit",
                "AcpNumberOfCarriers", "AcpReferenceCarrierArray", "AcpReferenceCarrierModeArray", "AcpReferenceCarrierFrequencyArray", "AcpReferenceCarrierFrequencyStateArray",
                "AcpPowerReferenceArray", "AcpPowerReferenceModeArray", "AcpPsdReferenceArray", "AcpCarrierCouplingArrayBS", "AcpCarrierPowerPresentArrayBS",
                "AcpCarrierSpacingArray_BS", "AcpCarrierMeasurementNoiseBandwidthArray_BS", "AcpCarrierMethodArray_BS", "AcpCarrierFilterAlphaArray_BS", "AcpOffsetFrequencyArray_BS",
                "AcpOffsetFrequencyStateArrayBS", "AcpOffsetIntegrationBandwidthArray_BS", "AcpOffsetResolutionBandwidthArrayUI_BS", "AcpOffsetResolutionBandwidthModeArrayBS", "AcpOffsetVideoBandwidthArray_BS",
                "AcpOffsetVideoBandwidthStateArrayBS", "AcpOffsetFilterTypeArrayBS", "AcpOffsetFilterBandwidthArrayBS", "AcpOffsetAbsoluteLimitArrayBS", "AcpOffsetFailConditionArrayBS",
                "AcpOffsetCarrierRelativeLimitArrayBS", "AcpOffsetPsdRelativeLimitArrayBS", "TriggerSource", "Line Trigger Slope", "Line Trigger Delay",
                "Line Trigger Delay State", "External Array Trigger Level", "External Array Trigger Slope", "External Array Trigger Delay", "External Array Trigger Delay State",
                "RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope", "RFBurst Trigger Delay",
                "RFBurst Trigger Delay State", "Periodic Timer Period", "Periodic Timer Offset", "Periodic Timer Reset Offset Display", "Periodic Timer Sync Source",
                "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State", "Automatic Trigger Time", "Automatic Trigger Time State", "Trigger Holdoff",
                "Trigger Holdoff State", "Sweep Time", "Sweep Time Auto", "AcpAutoSweepTimeRules", "Sweep Points",
                "First Adjacent Absolute Power", "First Adjacent Relative Power", "Second Adjacent Absolute Power", "Second Adjacent Relative Power"
            };

            // The measurement passes itself and the display sync root to the serializer, along
            // with the "ACP" tag and the application SCPI name. It is stored under MeasResults,
            // separate from the channel-plan entry.
            DTMBAcprMeasResultSerializer resultSerializer = new DTMBAcprMeasResultSerializer(DisplaySyncRoot, registerNames, (Keysight.SA.Data.DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "ACP", this);
            DataSerializers.Add(DataContainerType.MeasResults, resultSerializer);
        }

        /// <summary>
        /// Runs after the base initialization and wires the two DTMB change handlers. Each handler
        /// rewrites defaults and restarts the measurement.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // Fetched with an as-cast, so a missing "Radio BW" entry leaves the field null and the
            // subscription on the next line throws.
            m_DTMBCurrentSignalBW = DataDictionary["Radio BW"] as IEnumParameter;
            m_DTMBCurrentSignalBW.ValueChanged += new EventHandler(DTMBCurrentSignalBW_ValueChanged);
            // m_DTMBDeviceType is dereferenced here, so CreateDataObjects must already have
            // assigned it.
            m_DTMBDeviceType.ValueChanged += new EventHandler(DTMBDeviceType_ValueChanged);
        }

        /// <summary>
        /// Adds the DVB and DTMB shared dependency rules, then the rules specific to this
        /// measurement. The base rules are added first.
        /// </summary>
        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();

            // Shared DVB and DTMB rules. The two helpers take their arguments in different orders.
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            DTMBUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);

            // Rules triggered by radio bandwidth and by device type, each built over the whole
            // dictionary.
            _dependencyResolver.Add(new DTMBAcprRadioBandwidthDepInfo(DataDictionary));
            _dependencyResolver.Add(new DTMBAcprDeviceTypeDepInfo(DataDictionary));

            // Coupling rules for absolute limit, carrier-relative limit, fail condition, offset
            // method and filter alpha, for array entries 1 to 3 (offsets B, C and D) only. Entries
            // 0, 4 and 5 get no DTMB coupling here.
            _dependencyResolver.Add(new DTMBOffsetB_AbsLimArrayCoupleDepInfo(OffsetAbsLimitBS[1], DataDictionary));
            _dependencyResolver.Add(new DTMBOffsetC_AbsLimArrayCoupleDepInfo(OffsetAbsLimitBS[2], DataDictionary));
            _dependencyResolver.Add(new DTMBOffsetD_AbsLimArrayCoupleDepInfo(OffsetAbsLimitBS[3], DataDictionary));

            _dependencyResolver.Add(new DTMBOffsetB_CarRelLimArrayCoupleDepInfo(CarRelativeLimitBS[1], DataDictionary));
            _dependencyResolver.Add(new DTMBOffsetC_CarRelLimArrayCoupleDepInfo(CarRelativeLimitBS[2], DataDictionary));
            _dependencyResolver.Add(new DTMBOffsetD_CarRelLimArrayCoupleDepInfo(CarRelativeLimitBS[3], DataDictionary));

            _dependencyResolver.Add(new DTMBOffsetB_LimFailConditionArrayCoupleDepInfo(OffsetFailConditionBS[1], DataDictionary));
            _dependencyResolver.Add(new DTMBOffsetC_LimFailConditionArrayCoupleDepInfo(OffsetFailConditionBS[2], DataDictionary));
            _dependencyResolver.Add(new DTMBOffsetD_LimFailConditionArrayCoupleDepInfo(OffsetFailConditionBS[3], DataDictionary));

            _dependencyResolver.Add(new DTMBOffsetB_MeasMethodArrayCoupleDepInfo(OffsetMethodBS[1], DataDictionary));
            _dependencyResolver.Add(new DTMBOffsetC_MeasMethodArrayCoupleDepInfo(OffsetMethodBS[2], DataDictionary));
            _dependencyResolver.Add(new DTMBOffsetD_MeasMethodArrayCoupleDepInfo(OffsetMethodBS[3], DataDictionary));

            _dependencyResolver.Add(new DTMBOffsetB_RRCFilterAlphaArrayCoupleDepInfo(OffsetFilterAlphaArrayBS[1], DataDictionary));
            _dependencyResolver.Add(new DTMBOffsetC_RRCFilterAlphaArrayCoupleDepInfo(OffsetFilterAlphaArrayBS[2], DataDictionary));
            _dependencyResolver.Add(new DTMBOffsetD_RRCFilterAlphaArrayCoupleDepInfo(OffsetFilterAlphaArrayBS[3], DataDictionary));

            // The UI copy of the offset method array gets the same B, C and D couplings. SafeGet
            // with an as-cast gives null if the entry is not an IEnumParameterArray, and the
            // indexing below then throws.
            IEnumParameterArray offsetMethodArrayUI = DataDictionary.SafeGet("AcpOffsetMethodArrayBS_UI") as IEnumParameterArray;
            _dependencyResolver.Add(new DTMBOffsetB_MeasMethod_UI_ArrayCoupleDepInfo(offsetMethodArrayUI[1], DataDictionary));
            _dependencyResolver.Add(new DTMBOffsetC_MeasMethod_UI_ArrayCoupleDepInfo(offsetMethodArrayUI[2], DataDictionary));
            _dependencyResolver.Add(new DTMBOffsetD_MeasMethod_UI_ArrayCoupleDepInfo(offsetMethodArrayUI[3], DataDictionary));
        }
        #endregion

        #region Power calculations
        /// <summary>
        /// True only when radio bandwidth is BW_8 and device type is Transmitter. Any other pair,
        /// including BW_8 with Exciter, makes the DTMB result hooks return early or leave the base
        /// results unchanged.
        /// </summary>
        private bool IsBw8Transmitter()
        {
            return (DTMBModeParamStateFactory.enumRadioBW)m_DTMBCurrentSignalBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8
                && (DTMBModeParamStateFactory.enumDeviceType)m_DTMBDeviceType.Value == DTMBModeParamStateFactory.enumDeviceType.Transmitter;
        }

        /// <summary>
        /// Saves the offset B, C and D powers into the register fields. For an 8 MHz transmitter it
        /// then runs the RMS step over those six slots and rebuilds their relative values.
        /// </summary>
        protected override void SpecialChPwrCalc()
        {
            // The engine table holds six lower offsets, the carriers, then six upper offsets.
            // Subtracting 12 leaves the carrier count. For example, 13 rows give 1 carrier: lower
            // F to A sit at 0 to 5, the carrier at 6, and upper A to F at 7 to 12.
            int numberOfChannels = m_acprEngine.ChannelParametersTable.Count - 12;

            // The lower side counts down from 4, so B is 4, C is 3 and D is 2. The upper side
            // counts up from 6 + numberOfChannels, so with one carrier, upper B, C and D are 8, 9
            // and 10. These copies are taken before the RMS call, so they keep the engine values.
            m_lowerChBAbsPwrRegDTMB = m_absPowerResults[4];
            m_upperChBAbsPwrRegDTMB = m_absPowerResults[5 + numberOfChannels + 2];
            m_lowerChCAbsPwrRegDTMB = m_absPowerResults[3];
            m_upperChCAbsPwrRegDTMB = m_absPowerResults[5 + numberOfChannels + 3];
            m_lowerChDAbsPwrRegDTMB = m_absPowerResults[2];
            m_upperChDAbsPwrRegDTMB = m_absPowerResults[5 + numberOfChannels + 4];

            m_lowerChBRelPwrRegDTMB = m_relPowerResults[4];
            m_upperChBRelPwrRegDTMB = m_relPowerResults[5 + numberOfChannels + 2];
            m_lowerChCRelPwrRegDTMB = m_relPowerResults[3];
            m_upperChCRelPwrRegDTMB = m_relPowerResults[5 + numberOfChannels + 3];
            m_lowerChDRelPwrRegDTMB = m_relPowerResults[2];
            m_upperChDRelPwrRegDTMB = m_relPowerResults[5 + numberOfChannels + 4];

            // Other bandwidth and device combinations keep the engine results as they are. Only
            // the register copies are refreshed.
            if (IsBw8Transmitter())
            {
                // The six arguments are lower D, C, B and upper B, C, D, which match index 7 + n
                // to 9 + n for the upper side, and the carrier count is passed last.
                CalculateAbsPwrRMSValue(m_absPowerResults[2], m_absPowerResults[3], m_absPowerResults[4], m_absPowerResults[7 + numberOfChannels], m_absPowerResults[8 + numberOfChannels], m_absPowerResults[9 + numberOfChannels], numberOfChannels);

                // Each relative entry is rebuilt as absolute minus m_referencePower, using
                // whatever the absolute array holds after the RMS call. For example, -40 dBm
                // against a 10 dBm reference gives -50 dB.
                m_relPowerResults[2] = m_absPowerResults[2] - m_referencePower;
                m_relPowerResults[3] = m_absPowerResults[3] - m_referencePower;
                m_relPowerResults[4] = m_absPowerResults[4] - m_referencePower;
                m_relPowerResults[7 + numberOfChannels] = m_absPowerResults[7 + numberOfChannels] - m_referencePower;
                m_relPowerResults[8 + numberOfChannels] = m_absPowerResults[8 + numberOfChannels] - m_referencePower;
                m_relPowerResults[9 + numberOfChannels] = m_absPowerResults[9 + numberOfChannels] - m_referencePower;
            }
        }

        /// <summary>
        /// For an 8 MHz transmitter, builds the first and second adjacent result holders, runs
        /// their limit tests and sets the four adjacent power parameters. It also publishes the
        /// two-row DTMB table through m_acpResultsHolder. For any other configuration it returns
        /// before touching those parameters, so they keep earlier values.
        /// </summary>
        protected override void SpecialOffsetCalc()
        {
            int numberOfChannels = m_acprEngine.ChannelParametersTable.Count - 12;

            // The carrier count is computed before this check but is only needed in the DTMB path.
            if (!IsBw8Transmitter())
            {
                return;
            }

            // The first adjacent holder is built from offset A: entry 0 of the copied offset
            // arrays, lower result index 5 and upper index 6 + numberOfChannels.
            OffsetResultsHolder firstAdjacent = new OffsetResultsHolder();
            firstAdjacent.OffsetFrequency = m_offsetFrequencyArrayCopy[0];
            firstAdjacent.IntegBw = m_offsetIntegrationBandwidthArrayCopy[0];
            // Powers and PSDs are read from the averaged and PSD result arrays, not from the
            // register fields, so this test sees the values after the RMS step.
            firstAdjacent.LowerDBc = m_averagedRelResults[5];
            firstAdjacent.LowerDBm = m_averagedAbsResults[5];
            firstAdjacent.LowerRelPsdInDB = m_relPsdResults[5];
            firstAdjacent.LowerAbsPsd = m_absPsdResults[5];
            firstAdjacent.LowerRefPowerDBm = m_referencePowersInDbm[5];
            firstAdjacent.LowerRefPsdDBmPerHz = m_referencePsdsInDbmPerHz[5];
            firstAdjacent.LowerRefPsdDBmPerMHz = m_referencePsdsInDbmPerMHz[5];
            firstAdjacent.UpperDBc = m_averagedRelResults[6 + numberOfChannels];
            firstAdjacent.UpperDBm = m_averagedAbsResults[6 + numberOfChannels];
            firstAdjacent.UpperRelPsdInDB = m_relPsdResults[6 + numberOfChannels];
            firstAdjacent.UpperAbsPsd = m_absPsdResults[6 + numberOfChannels];
            firstAdjacent.UpperRefPowerDBm = m_referencePowersInDbm[6 + numberOfChannels];
            firstAdjacent.UpperRefPsdDBmPerHz = m_referencePsdsInDbmPerHz[6 + numberOfChannels];
            firstAdjacent.UpperRefPsdDBmPerMHz = m_referencePsdsInDbmPerMHz[6 + numberOfChannels];
            // Marked as offset A in the outer group, with the carrier as power reference.
            // DoLimitTestOuter uses these settings to choose limits.
            firstAdjacent.Offset = Offset.A;
            firstAdjacent.OffsetGroup = OffsetGroup.Outer;
            firstAdjacent.PowerRefType = OffsetPowerRefType.Carrier;
            firstAdjacent.LowerReferenceCarrierIndices = ReferenceCarrierIndicesResults[5];
            firstAdjacent.UpperReferenceCarrierIndices = ReferenceCarrierIndicesResults[6 + numberOfChannels];
            // Outside Fast measurement method, the filter text reflects the copied offset method
            // flag: "ON" when set, "OFF" when clear. Fast mode shows "---".
            if ((AclrEnum.MeasurementMethod)MeasurementMethod.Value != AclrEnum.MeasurementMethod.Fast)
            {
                if (m_offsetMethodArrayCopy[0])
                {
                    firstAdjacent.Filter = "ON";
                }
                else
                {
                    firstAdjacent.Filter = "OFF";
                }
            }
            else
            {
                firstAdjacent.Filter = "---";
            }
            // Both sides must pass. The && short-circuits, so the upper test is skipped when the
            // lower side already fails.
            m_firstAdjPassFailLimit.Value = DoLimitTestOuter(Offset.A, firstAdjacent, AcprMeasurement.UpperLowerSelection.Lower)
                && DoLimitTestOuter(Offset.A, firstAdjacent, AcprMeasurement.UpperLowerSelection.Upper);

            // A second adjacent result is produced only when offsets B, C and D (state entries 1,
            // 2 and 3) are all enabled. Otherwise its pass flag is forced false.
            if (OffsetFrequencyState[1].Value && OffsetFrequencyState[2].Value && OffsetFrequencyState[3].Value)
            {
                OffsetResultsHolder secondAdjacent = new OffsetResultsHolder();
                // This holder uses entry 3 of the offset arrays (offset D) for frequency and
                // bandwidth, and the offset D result slots: lower index 2 and upper 9 +
                // numberOfChannels.
                secondAdjacent.OffsetFrequency = m_offsetFrequencyArrayCopy[3];
                secondAdjacent.IntegBw = m_offsetIntegrationBandwidthArrayCopy[3];
                // With one carrier, the upper offset D slot is index 10, matching the layout
                // traced in SpecialChPwrCalc.
                secondAdjacent.LowerDBc = m_averagedRelResults[2];
                secondAdjacent.LowerDBm = m_averagedAbsResults[2];
                secondAdjacent.LowerRelPsdInDB = m_relPsdResults[2];
                secondAdjacent.LowerAbsPsd = m_absPsdResults[2];
                secondAdjacent.LowerRefPowerDBm = m_referencePowersInDbm[2];
                secondAdjacent.LowerRefPsdDBmPerHz = m_referencePsdsInDbmPerHz[2];
                secondAdjacent.LowerRefPsdDBmPerMHz = m_referencePsdsInDbmPerMHz[2];
                secondAdjacent.UpperDBc = m_averagedRelResults[9 + numberOfChannels];
                secondAdjacent.UpperDBm = m_averagedAbsResults[9 + numberOfChannels];
                secondAdjacent.UpperRelPsdInDB = m_relPsdResults[9 + numberOfChannels];
                secondAdjacent.UpperAbsPsd = m_absPsdResults[9 + numberOfChannels];
                secondAdjacent.UpperRefPowerDBm = m_referencePowersInDbm[9 + numberOfChannels];
                secondAdjacent.UpperRefPsdDBmPerHz = m_referencePsdsInDbmPerHz[9 + numberOfChannels];
                secondAdjacent.UpperRefPsdDBmPerMHz = m_referencePsdsInDbmPerMHz[9 + numberOfChannels];
                secondAdjacent.Offset = Offset.D;
                secondAdjacent.OffsetGroup = OffsetGroup.Outer;
                secondAdjacent.PowerRefType = OffsetPowerRefType.Carrier;
                secondAdjacent.LowerReferenceCarrierIndices = ReferenceCarrierIndicesResults[2];
                secondAdjacent.UpperReferenceCarrierIndices = ReferenceCarrierIndicesResults[9 + numberOfChannels];
                if ((AclrEnum.MeasurementMethod)MeasurementMethod.Value != AclrEnum.MeasurementMethod.Fast)
                {
                    if (m_offsetMethodArrayCopy[3])
                    {
                        secondAdjacent.Filter = "ON";
                    }
                    else
                    {
                        secondAdjacent.Filter = "OFF";
                    }
                }
                else
                {
                    secondAdjacent.Filter = "---";
                }
                // Limit-tested as offset D, again requiring both sides to pass.
                m_secondAdjPassFailLimit.Value = DoLimitTestOuter(Offset.D, secondAdjacent, AcprMeasurement.UpperLowerSelection.Lower)
                    && DoLimitTestOuter(Offset.D, secondAdjacent, AcprMeasurement.UpperLowerSelection.Upper);
            }
            else
            {
                // false here means the test was not run because B, C or D is disabled. It does not
                // come from a measured failure.
                m_secondAdjPassFailLimit.Value = false;
            }

            // The first adjacent power is the larger of lower and upper offset A. On a tie the
            // lower side wins. The relative value is that power minus m_referencePower; for
            // example, -38 dBm against a 12 dBm reference gives -50.
            if (m_averagedAbsResults[5] >= m_averagedAbsResults[6 + numberOfChannels])
            {
                m_firstAdjABSPwr.Value = m_averagedAbsResults[5];
                m_firstAdjRelPwr.Value = m_averagedAbsResults[5] - m_referencePower;
            }
            else
            {
                m_firstAdjABSPwr.Value = m_averagedAbsResults[6 + numberOfChannels];
                m_firstAdjRelPwr.Value = m_averagedAbsResults[6 + numberOfChannels] - m_referencePower;
            }
            // The second adjacent power is read from index 4 in both the absolute and the relative
            // averaged arrays. It is not adjusted by the reference power.
            m_secondAdjABSPwr.Value = m_averagedAbsResults[4];
            m_secondAdjRelPwr.Value = m_averagedRelResults[4];

            // A two-row table: row 0 is the first adjacent result and row 1 the second. Values are
            // text so that disabled rows can show "---".
            OffsetResultsHolderForDTMB[] dtmbResults = new OffsetResultsHolderForDTMB[2];

            dtmbResults[0] = new OffsetResultsHolderForDTMB();
            // The "F2" format keeps two decimals, so -45.678 becomes "-45.68". Unlike the
            // limit-test holder, the filter text here reads the live OffsetMethod entry and does
            // not check Fast mode.
            if (OffsetFrequencyState[0].Value)
            {
                dtmbResults[0].AbsoluteDBm = m_firstAdjABSPwr.Value.ToString("F2");
                dtmbResults[0].RelativeDBc = m_firstAdjRelPwr.Value.ToString("F2");
                if (this.OffsetMethod[0].Value)
                {
                    dtmbResults[0].Filter = "ON";
                }
                else
                {
                    dtmbResults[0].Filter = "OFF";
                }
            }
            else
            {
                // A disabled offset A overwrites both parameters with -999.0. The SCPI arrays,
                // which read the parameters, then report -999 for them.
                m_firstAdjABSPwr.Value = -999.0;
                m_firstAdjRelPwr.Value = -999.0;
                dtmbResults[0].AbsoluteDBm = "---";
                dtmbResults[0].RelativeDBc = "---";
                dtmbResults[0].Filter = "---";
            }

            dtmbResults[1] = new OffsetResultsHolderForDTMB();
            // The second row uses the same B, C and D condition as the limit test above. Filter
            // shows "ON" only if all three offset methods are set.
            if (OffsetFrequencyState[1].Value && OffsetFrequencyState[2].Value && OffsetFrequencyState[3].Value)
            {
                dtmbResults[1].AbsoluteDBm = m_secondAdjABSPwr.Value.ToString("F2");
                dtmbResults[1].RelativeDBc = m_secondAdjRelPwr.Value.ToString("F2");
                // One clear method among B, C and D is enough to show "OFF".
                if (this.OffsetMethod[1].Value && this.OffsetMethod[2].Value && this.OffsetMethod[3].Value)
                {
                    dtmbResults[1].Filter = "ON";
                }
                else
                {
                    dtmbResults[1].Filter = "OFF";
                }
            }
            else
            {
                m_secondAdjABSPwr.Value = -999.0;
                m_secondAdjRelPwr.Value = -999.0;
                dtmbResults[1].AbsoluteDBm = "---";
                dtmbResults[1].RelativeDBc = "---";
                dtmbResults[1].Filter = "---";
            }

            // Published only on the BW_8 transmitter path. Other configurations leave whatever
            // table was set earlier.
            m_acpResultsHolder.OffsetResultsForDTMB = dtmbResults;
        }
        #endregion

        #region Bar graph
        /// <summary>
        /// Starts from the bars built by the base class. For an 8 MHz transmitter it then replaces
        /// the twelve offset bars. Offsets B, C and D show the saved register powers; A, E and F
        /// show averaged results.
        /// </summary>
        protected override void GetBarDataCollection(int numberOfChannel, Hashtable barDataCollection)
        {
            // The base bars stay in place for other configurations. Bars replaced below are
            // removed by key first.
            base.GetBarDataCollection(numberOfChannel, barDataCollection);

            // The carrier count comes from the count parameter of the selected radio device, not
            // from the engine table. At least one carrier is needed, because the last-spacing
            // lookup below uses numberOfCarriers - 1.
            RadioDevice radioDevice = (RadioDevice)m_deviceSelection.Value;
            int numberOfCarriers = m_numberOfCarriers[(int)radioDevice].Value;

            // Get total span
            double totalSpan = 0.0;
            // The carrier block width is the sum of the spacings. For example, two 8 MHz carriers
            // give 16 MHz.
            for (int i = 0; i < numberOfCarriers; i++)
            {
                totalSpan += CarrierSpacing[i].Value;
            }

            // Half the width either side of center frequency, then moved inward by half the first
            // or last spacing, gives the centers of the outermost carriers. At 666 MHz with two 8
            // MHz carriers: 674 - 4 = 670 MHz upper and 658 + 4 = 662 MHz lower.
            double upperCarrierFreq = CenterFrequency.Value + (totalSpan / 2);
            double lowerCarrierFreq = CenterFrequency.Value - (totalSpan / 2);
            double lastCarrierSpacing = CarrierSpacing[numberOfCarriers - 1].Value;
            double upperLimit = upperCarrierFreq - (lastCarrierSpacing / 2);
            double lowerLimit = lowerCarrierFreq + (CarrierSpacing[0].Value / 2);

            // Positions are computed before this check, but only the DTMB path uses them.
            if (!IsBw8Transmitter())
            {
                return;
            }

            // Bar index 0 to 5 maps to offset index 5 to 0, so index 5 is offset A. Lower B, C and
            // D bars show the saved register powers; lower E and F read averaged results 1 and 0.
            AddLowerBar(barDataCollection, 0, 5, Offset.F, 17, lowerLimit, m_averagedAbsResults[0]);
            AddLowerBar(barDataCollection, 1, 4, Offset.E, 17, lowerLimit, m_averagedAbsResults[1]);
            AddLowerBar(barDataCollection, 2, 3, Offset.D, 17, lowerLimit, m_lowerChDAbsPwrRegDTMB);
            AddLowerBar(barDataCollection, 3, 2, Offset.C, 17, lowerLimit, m_lowerChCAbsPwrRegDTMB);
            AddLowerBar(barDataCollection, 4, 1, Offset.B, 17, lowerLimit, m_lowerChBAbsPwrRegDTMB);
            // Offset A bars use a margin of 12; the other offsets use 17.
            AddLowerBar(barDataCollection, 5, 0, Offset.A, 12, lowerLimit, m_averagedAbsResults[5]);

            // Upper bars start at 6 + numberOfChannel, with offset index rising from A to F. B, C
            // and D again come from the register fields. The last carrier spacing is passed on for
            // the spacing-based position modes.
            AddUpperBar(barDataCollection, 6 + numberOfChannel, 0, Offset.A, 12, upperLimit, lastCarrierSpacing, m_averagedAbsResults[6 + numberOfChannel]);
            AddUpperBar(barDataCollection, 7 + numberOfChannel, 1, Offset.B, 17, upperLimit, lastCarrierSpacing, m_upperChBAbsPwrRegDTMB);
            AddUpperBar(barDataCollection, 8 + numberOfChannel, 2, Offset.C, 17, upperLimit, lastCarrierSpacing, m_upperChCAbsPwrRegDTMB);
            AddUpperBar(barDataCollection, 9 + numberOfChannel, 3, Offset.D, 17, upperLimit, lastCarrierSpacing, m_upperChDAbsPwrRegDTMB);
            AddUpperBar(barDataCollection, 10 + numberOfChannel, 4, Offset.E, 17, upperLimit, lastCarrierSpacing, m_averagedAbsResults[10 + numberOfChannel]);
            AddUpperBar(barDataCollection, 11 + numberOfChannel, 5, Offset.F, 17, upperLimit, lastCarrierSpacing, m_averagedAbsResults[11 + numberOfChannel]);
        }

        /// <summary>
        /// Builds one lower-side bar and replaces any bar already stored at the same index. The
        /// position measures outward, below lowerLimit, in the way OffsetFreqDefine selects. Limit
        /// value comes from the negative side.
        /// </summary>
        private void AddLowerBar(Hashtable barDataCollection, int index, int offsetIndex, Offset offset, int marginPercent, double lowerLimit, double absoluteReadout)
        {
            ResultBarDataHolder bar = new ResultBarDataHolder();
            bar.Index = index;
            // If OffsetFreqDefine holds a value outside these four cases, xPosition keeps its
            // initial value.
            switch ((OffsetFreqDefineType)OffsetFreqDefine.Value)
            {
                case OffsetFreqDefineType.Center_Frequency:
                    // Offset from the carrier center. With lowerLimit 662 MHz and an 8 MHz offset,
                    // the bar sits at 654 MHz.
                    bar.xPosition = lowerLimit - OffsetFrequency[offsetIndex].Value;
                    break;

                case OffsetFreqDefineType.IntegrationBw_Offset_Center_Frequency:
                    // Offset measured to the near edge of the integration band, so half the band
                    // is added. 662 - (8 + 7.56 / 2) = 650.22 MHz.
                    bar.xPosition = lowerLimit - (OffsetFrequency[offsetIndex].Value + (OffsetIntegrationBandWidth[offsetIndex].Value / 2));
                    break;

                case OffsetFreqDefineType.Spacing:
                    // Offset measured from the carrier edge, using half of the first carrier's
                    // spacing. 662 - 4 - 8 = 650 MHz.
                    bar.xPosition = lowerLimit - (CarrierSpacing[0].Value / 2) - OffsetFrequency[offsetIndex].Value;
                    break;

                case OffsetFreqDefineType.IntegrationBw_Offset_Spacing:
                    bar.xPosition = lowerLimit - (CarrierSpacing[0].Value / 2) - (OffsetFrequency[offsetIndex].Value + (OffsetIntegrationBandWidth[offsetIndex].Value / 2));
                    break;
            }
            bar.IntegBw = OffsetIntegrationBandWidth[offsetIndex].Value;
            bar.MarginPercent = marginPercent;
            bar.LimitEnable = m_limitTest.Value;
            bar.LimitValue = CalculateOuterLimitValueInDbm(offset, OffsetSideSelection.Neg);
            // Hashtable.Add throws ArgumentException on a duplicate key, so the base bar at this
            // index is removed first. Remove does nothing if the key is absent.
            barDataCollection.Remove(bar.Index);
            SetBarReadout(bar, absoluteReadout, m_absPsdResults[index]);
            // Visibility follows the state of that offset, so disabled offsets keep a bar entry
            // that is hidden.
            bar.Visible = OffsetFrequencyState[offsetIndex].Value;
            barDataCollection.Add(bar.Index, bar);
        }

        /// <summary>
        /// Mirror of AddLowerBar for the upper side. Positions grow above upperLimit. The spacing
        /// modes use the last carrier's spacing instead of the first, and the limit comes from the
        /// positive side.
        /// </summary>
        private void AddUpperBar(Hashtable barDataCollection, int index, int offsetIndex, Offset offset, int marginPercent, double upperLimit, double lastCarrierSpacing, double absoluteReadout)
        {
            ResultBarDataHolder bar = new ResultBarDataHolder();
            bar.Index = index;
            switch ((OffsetFreqDefineType)OffsetFreqDefine.Value)
            {
                case OffsetFreqDefineType.Center_Frequency:
                    // With upperLimit 670 MHz and an 8 MHz offset, the bar sits at 678 MHz.
                    bar.xPosition = upperLimit + OffsetFrequency[offsetIndex].Value;
                    break;

                case OffsetFreqDefineType.IntegrationBw_Offset_Center_Frequency:
                    bar.xPosition = upperLimit + (OffsetFrequency[offsetIndex].Value + (OffsetIntegrationBandWidth[offsetIndex].Value / 2));
                    break;

                case OffsetFreqDefineType.Spacing:
                    // From the edge of the last carrier: 670 + 4 + 8 = 682 MHz.
                    bar.xPosition = upperLimit + (lastCarrierSpacing / 2) + OffsetFrequency[offsetIndex].Value;
                    break;

                case OffsetFreqDefineType.IntegrationBw_Offset_Spacing:
                    bar.xPosition = upperLimit + (lastCarrierSpacing / 2) + (OffsetFrequency[offsetIndex].Value + (OffsetIntegrationBandWidth[offsetIndex].Value / 2));
                    break;
            }
            bar.IntegBw = OffsetIntegrationBandWidth[offsetIndex].Value;
            bar.MarginPercent = marginPercent;
            bar.LimitEnable = m_limitTest.Value;
            bar.LimitValue = CalculateOuterLimitValueInDbm(offset, OffsetSideSelection.Pos);
            barDataCollection.Remove(bar.Index);
            SetBarReadout(bar, absoluteReadout, m_absPsdResults[index]);
            bar.Visible = OffsetFrequencyState[offsetIndex].Value;
            barDataCollection.Add(bar.Index, bar);
        }

        /// <summary>
        /// Chooses the bar label. TPRef shows the given absolute power in dBm. Any other
        /// measurement type shows the PSD value with the unit chosen below.
        /// </summary>
        private void SetBarReadout(ResultBarDataHolder bar, double absoluteReadout, double psdReadout)
        {
            // The PSD readout is always m_absPsdResults at the bar's own index, even for bars
            // whose absolute readout comes from a register field.
            if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
            {
                bar.ReadoutValue = absoluteReadout;
                bar.ReadoutUnit = "dBm";
            }
            else
            {
                bar.ReadoutValue = psdReadout;
                // Any unit other than dBmPerHz is labelled dBm/MHz.
                bar.ReadoutUnit = (PowerSpectralDensityUnit)m_psdUnit.Value == PowerSpectralDensityUnit.dBmPerHz ? "dBm/Hz" : "dBm/MHz";
            }
        }
        #endregion

        #region Remote results
        /// <summary>
        /// Writes 24 values from startIndex, four per offset A to F: lower relative, lower
        /// absolute, upper relative, upper absolute. Lower entries read index 5 - offset, upper
        /// entries 6 + numberOfChannels + offset.
        /// </summary>
        private static void FillOffsetResults(double[] results, int startIndex, IList<double> relativeResults, IList<double> absoluteResults, int numberOfChannels)
        {
            // For offset B (1) with startIndex 4 and one carrier: results[8] = rel[4], results[9]
            // = abs[4], results[10] = rel[8], results[11] = abs[8].
            for (int offset = 0; offset < 6; offset++)
            {
                results[startIndex + offset * 4] = relativeResults[5 - offset];
                results[startIndex + offset * 4 + 1] = absoluteResults[5 - offset];
                results[startIndex + offset * 4 + 2] = relativeResults[6 + numberOfChannels + offset];
                results[startIndex + offset * 4 + 3] = absoluteResults[6 + numberOfChannels + offset];
            }
        }

        /// <summary>
        /// Writes the twelve saved values in the same four-per-offset order, for B, C and then D.
        /// Starting at the B slot of a FillOffsetResults block therefore replaces exactly the B, C
        /// and D entries.
        /// </summary>
        private void FillDtmbRegisterResults(double[] results, int startIndex)
        {
            results[startIndex] = m_lowerChBRelPwrRegDTMB;
            results[startIndex + 1] = m_lowerChBAbsPwrRegDTMB;
            results[startIndex + 2] = m_upperChBRelPwrRegDTMB;
            results[startIndex + 3] = m_upperChBAbsPwrRegDTMB;
            results[startIndex + 4] = m_lowerChCRelPwrRegDTMB;
            results[startIndex + 5] = m_lowerChCAbsPwrRegDTMB;
            results[startIndex + 6] = m_upperChCRelPwrRegDTMB;
            results[startIndex + 7] = m_upperChCAbsPwrRegDTMB;
            results[startIndex + 8] = m_lowerChDRelPwrRegDTMB;
            results[startIndex + 9] = m_lowerChDAbsPwrRegDTMB;
            results[startIndex + 10] = m_upperChDRelPwrRegDTMB;
            results[startIndex + 11] = m_upperChDAbsPwrRegDTMB;
        }

        /// <summary>
        /// Fills results[0..23] with one limit result per value, in the same four-per-offset order
        /// as FillOffsetResults. An offset whose state is off is passed to LimitResult with its
        /// state flag.
        /// </summary>
        private void FillLimitResults(double[] results, IList<double> relativeResults, IList<double> absoluteResults, bool usePsdLimits, int numberOfChannels)
        {
            for (int offset = 0; offset < 6; offset++)
            {
                bool offsetState = OffsetFrequencyState[offset].Value;
                // PSD mode compares relative values with the PSD relative limits; otherwise the
                // carrier-relative limits are used. The absolute limit is shared by both.
                double relativeLimit = usePsdLimits ? PsdRelativeLimit[offset].Value : CarRelativeLimit[offset].Value;
                double absoluteLimit = OffsetAbsLimit[offset].Value;

                // Lower and upper values of an offset are checked against the same limit pair.
                results[offset * 4] = LimitResult(offsetState, relativeResults[5 - offset], relativeLimit);
                results[offset * 4 + 1] = LimitResult(offsetState, absoluteResults[5 - offset], absoluteLimit);
                results[offset * 4 + 2] = LimitResult(offsetState, relativeResults[numberOfChannels + 6 + offset], relativeLimit);
                results[offset * 4 + 3] = LimitResult(offsetState, absoluteResults[numberOfChannels + 6 + offset], absoluteLimit);
            }
        }

        /// <summary>
        /// Builds a 32-value array only with exactly one carrier and 8 MHz bandwidth; any other
        /// setup uses the base result. Entries start at -999.0, and NaN values are also turned into
        /// -999, so anything not written reads as -999.
        /// </summary>
        protected override double[] ScpiResult1()
        {
            // Same layout rule as SpecialChPwrCalc: engine rows minus the twelve offset slots.
            int numberOfChannels = m_acprEngine.ChannelParametersTable.Count - 12;
            double[] results;

            // Device type is not part of this condition. It only decides, in TPRef mode, whether
            // the DTMB-specific slots are written.
            if (numberOfChannels == 1 && (DTMBModeParamStateFactory.enumRadioBW)m_DTMBCurrentSignalBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8)
            {
                DTMBModeParamStateFactory.enumDeviceType deviceType = (DTMBModeParamStateFactory.enumDeviceType)m_DTMBDeviceType.Value;

                // Layout in TPRef: [0] 0, [1] total carrier power, [2] 0, [3] reference power,
                // [4..27] offsets A to F, [28..31] first and second adjacent relative and
                // absolute.
                results = new double[32];
                for (int i = 0; i < 32; i++)
                {
                    results[i] = -999.0;
                }

                MeasurementType measurementType = (MeasurementType)m_measurementType.Value;
                if (measurementType == MeasurementType.TPRef)
                {
                    results[0] = 0.0;
                    results[1] = m_totalCarrierPower;
                    results[2] = 0.0;
                    results[3] = m_referencePower;
                    // The offset block begins at 4, so offset A fills 4 to 7 and B to D fill 8 to
                    // 19.
                    FillOffsetResults(results, 4, m_averagedRelResults, m_averagedAbsResults, numberOfChannels);

                    // For any device type except Exciter, entries 8 to 19 are overwritten with the
                    // saved values from before the RMS step, and the adjacent figures fill 28 to
                    // 31. Exciter leaves 8 to 19 with averaged results and 28 to 31 at -999.
                    if (deviceType != DTMBModeParamStateFactory.enumDeviceType.Exciter)
                    {
                        FillDtmbRegisterResults(results, 8);
                        results[28] = m_firstAdjRelPwr.Value;
                        results[29] = m_firstAdjABSPwr.Value;
                        results[30] = m_secondAdjRelPwr.Value;
                        results[31] = m_secondAdjABSPwr.Value;
                    }
                }
                else if (measurementType == MeasurementType.PSDRef)
                {
                    // PSD mode mirrors the first four entries with PSD totals, and writes the
                    // offset block from the PSD arrays. It has no register or adjacent entries, so
                    // 28 to 31 stay -999.
                    results[0] = 0.0;
                    results[1] = m_totalCarrierPsd;
                    results[2] = 0.0;
                    results[3] = m_referenceCarrierPsd;
                    FillOffsetResults(results, 4, m_relPsdResults, m_absPsdResults, numberOfChannels);
                }

                // A measurement type other than TPRef or PSDRef leaves every entry at -999.
                ConvertNanToNegative999InArray(results);
            }
            else
            {
                results = base.ScpiResult1();
            }

            return results;
        }

        /// <summary>
        /// For 8 MHz bandwidth, whatever the carrier count or device type, builds 48 values:
        /// carrier pairs from index 0, the offset block from 24, and in TPRef the saved B to D
        /// values over 28 to 39. Entries not written, and NaN values, read as -999.
        /// </summary>
        protected override double[] ScpiResult2()
        {
            double[] results;
            int numberOfChannels = m_acprEngine.ChannelParametersTable.Count - 12;

            if ((DTMBModeParamStateFactory.enumRadioBW)m_DTMBCurrentSignalBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8)
            {
                // Entries 0 to 23 leave room for twelve carrier pairs before the offset block at
                // 24.
                results = new double[48];
                for (int i = 0; i < 48; i++)
                {
                    results[i] = -999.0;
                }

                MeasurementType measurementType = (MeasurementType)m_measurementType.Value;
                if (measurementType == MeasurementType.TPRef)
                {
                    // Carrier rows start at engine index 6, right after the six lower offsets.
                    // Each carrier takes a relative then an absolute slot.
                    for (int channel = 0; channel < numberOfChannels; channel++)
                    {
                        results[channel * 2] = m_averagedRelResults[6 + channel];
                        results[channel * 2 + 1] = m_averagedAbsResults[6 + channel];
                    }
                    // The offset block occupies 24 to 47, so offset A is 24 to 27.
                    FillOffsetResults(results, 24, m_averagedRelResults, m_averagedAbsResults, numberOfChannels);
                    // Starting at 28 replaces offsets B, C and D (28 to 39) with saved values.
                    // Unlike ScpiResult1, this happens for Exciter too.
                    FillDtmbRegisterResults(results, 28);
                }
                else if (measurementType == MeasurementType.PSDRef)
                {
                    // The PSD variant reads carriers and offsets from the PSD arrays and has no
                    // register overwrite.
                    for (int channel = 0; channel < numberOfChannels; channel++)
                    {
                        results[channel * 2] = m_relPsdResults[6 + channel];
                        results[channel * 2 + 1] = m_absPsdResults[6 + channel];
                    }
                    FillOffsetResults(results, 24, m_relPsdResults, m_absPsdResults, numberOfChannels);
                }

                ConvertNanToNegative999InArray(results);
            }
            else
            {
                results = base.ScpiResult2();
            }

            return results;
        }

        /// <summary>
        /// For 8 MHz bandwidth, builds 28 limit results: 0 to 23 per offset from FillLimitResults,
        /// and 24 to 27 for the first and second adjacent tests. Entries not written keep 1.0. This
        /// method does not run the NaN-to-minus-999 conversion.
        /// </summary>
        protected override double[] ScpiResult3()
        {
            double[] results;
            int numberOfChannels = m_acprEngine.ChannelParametersTable.Count - 12;

            if ((DTMBModeParamStateFactory.enumRadioBW)m_DTMBCurrentSignalBW.Value == DTMBModeParamStateFactory.enumRadioBW.BW_8)
            {
                DTMBModeParamStateFactory.enumDeviceType deviceType = (DTMBModeParamStateFactory.enumDeviceType)m_DTMBDeviceType.Value;

                // The second adjacent test counts as enabled only when B, C and D are all on, the
                // same rule SpecialOffsetCalc uses.
                bool firstAdjacentEnabled = OffsetFrequencyState[0].Value;
                bool secondAdjacentEnabled = OffsetFrequencyState[1].Value && OffsetFrequencyState[2].Value && OffsetFrequencyState[3].Value;

                // A measurement type other than TPRef or PSDRef leaves all 28 entries at 1.0.
                results = new double[28];
                for (int i = 0; i < 28; i++)
                {
                    results[i] = 1.0;
                }

                MeasurementType measurementType = (MeasurementType)m_measurementType.Value;
                if (measurementType == MeasurementType.TPRef)
                {
                    // TPRef tests relative values against the carrier-relative limits.
                    FillLimitResults(results, m_averagedRelResults, m_averagedAbsResults, false, numberOfChannels);

                    if (deviceType != DTMBModeParamStateFactory.enumDeviceType.Exciter)
                    {
                        // The first adjacent test uses offset A limits (entry 0). The second
                        // reuses the offset B limits (entry 1), even though its value was tested
                        // against offset D in SpecialOffsetCalc.
                        results[24] = LimitResult(firstAdjacentEnabled, m_firstAdjRelPwr.Value, CarRelativeLimit[0].Value);
                        results[25] = LimitResult(firstAdjacentEnabled, m_firstAdjABSPwr.Value, OffsetAbsLimit[0].Value);
                        results[26] = LimitResult(secondAdjacentEnabled, m_secondAdjRelPwr.Value, CarRelativeLimit[1].Value);
                        results[27] = LimitResult(secondAdjacentEnabled, m_secondAdjABSPwr.Value, OffsetAbsLimit[1].Value);
                    }
                    else
                    {
                        // Exciter gets -999 in the adjacent slots instead of limit results.
                        results[24] = -999.0;
                        results[25] = -999.0;
                        results[26] = -999.0;
                        results[27] = -999.0;
                    }
                }
                else if (measurementType == MeasurementType.PSDRef)
                {
                    // The PSD variant uses the PSD relative limits and marks the adjacent slots
                    // -999.
                    FillLimitResults(results, m_relPsdResults, m_absPsdResults, true, numberOfChannels);
                    results[24] = -999.0;
                    results[25] = -999.0;
                    results[26] = -999.0;
                    results[27] = -999.0;
                }
            }
            else
            {
                results = base.ScpiResult3();
            }

            return results;
        }
        #endregion

        #region Preset and parameter change handlers
        /// <summary>
        /// After the base preset, runs both DTMB handlers so the DTMB defaults are applied again
        /// for the current bandwidth and device type. Each handler call ends with its own
        /// AbortAndRestart.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            // Bandwidth runs first. The device-type handler then applies its own defaults on top
            // of any BW_8 values.
            DTMBCurrentSignalBW_ValueChanged(this, EventArgs.Empty);
            DTMBDeviceType_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rewrites the DTMB defaults for the new bandwidth, then restarts. If either selector
        /// field is still null, defaults are skipped but the restart still happens.
        /// </summary>
        private void DTMBCurrentSignalBW_ValueChanged(object sender, EventArgs e)
        {
            if (m_DTMBCurrentSignalBW != null && m_DTMBDeviceType != null)
            {
                // When resolution is already deferred, the writes go straight in and the outer
                // caller's Resolve handles them. Otherwise the writes are wrapped in this
                // handler's own DeferResolve and Resolve pair.
                if (DependencyResolver.IsDeferResolve == true)
                {
                    SetMeasurementDefault_RadioBwChange_DTMB();
                }
                else
                {
                    DependencyResolver.DeferResolve();
                    SetMeasurementDefault_RadioBwChange_DTMB();
                    DependencyResolver.Resolve();
                }
            }

            // Runs whether or not defaults were written.
            AbortAndRestart();
        }

        /// <summary>
        /// Rewrites device-type defaults, but only at 8 MHz bandwidth. Any other bandwidth just
        /// restarts, because both device presets below assume 8 MHz spacing.
        /// </summary>
        private void DTMBDeviceType_ValueChanged(object sender, EventArgs e)
        {
            if (m_DTMBCurrentSignalBW != null && m_DTMBDeviceType != null)
            {
                // The early branch restarts once and returns, so the trailing AbortAndRestart is
                // not reached twice.
                if ((DTMBModeParamStateFactory.enumRadioBW)m_DTMBCurrentSignalBW.Value != DTMBModeParamStateFactory.enumRadioBW.BW_8)
                {
                    AbortAndRestart();
                    return;
                }

                // Same deferral handling as the bandwidth handler.
                if (DependencyResolver.IsDeferResolve == true)
                {
                    SetMeasurementDefault_DeviceTypeChange_DTMB();
                }
                else
                {
                    DependencyResolver.DeferResolve();
                    SetMeasurementDefault_DeviceTypeChange_DTMB();
                    DependencyResolver.Resolve();
                }

            }
            // With a null selector field, no defaults are written but the measurement still
            // restarts.
            AbortAndRestart();
        }
        #endregion
       
        #region SetMeasurementDefault

        /// <summary>
        /// Writes bandwidth-specific defaults to the BS carrier and offset arrays. Each parameter
        /// gets both DefaultValue and Value, so the default follows the band, not only the live
        /// value. BW_8 branches again on device type; any other bandwidth changes only the
        /// reference carrier frequencies.
        /// </summary>
        private void SetMeasurementDefault_RadioBwChange_DTMB()
        {
            switch ((DTMBModeParamStateFactory.enumRadioBW)m_DTMBCurrentSignalBW.Value)
            {
                // 6 MHz band: all twelve carriers at 6 MHz spacing and 5.67 MHz noise bandwidth,
                // with only offset A enabled at 6 MHz.
                case DTMBModeParamStateFactory.enumRadioBW.BW_6:
                    for (int i = 0; i < 12; i++)
                    {
                        CarrierSpacingBS[i].DefaultValue = 6000000.0;
                        CarrierSpacingBS[i].Value = 6000000.0;

                        CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 5670000.0;
                        CarrierMeasurementNoiseBandwidthBS[i].Value = 5670000.0;
                    }

                    // Entries 0 to 5 are offsets A to F, matching the indices the result code
                    // reads.
                    OffsetFrequencyStateBS[0].DefaultValue = true;
                    OffsetFrequencyStateBS[0].Value = true;
                    OffsetFrequencyStateBS[1].DefaultValue = false;
                    OffsetFrequencyStateBS[1].Value = false;
                    OffsetFrequencyStateBS[2].DefaultValue = false;
                    OffsetFrequencyStateBS[2].Value = false;
                    OffsetFrequencyStateBS[3].DefaultValue = false;
                    OffsetFrequencyStateBS[3].Value = false;
                    OffsetFrequencyStateBS[4].DefaultValue = false;
                    OffsetFrequencyStateBS[4].Value = false;
                    OffsetFrequencyStateBS[5].DefaultValue = false;
                    OffsetFrequencyStateBS[5].Value = false;

                    // Disabled offsets get zero frequency and zero integration bandwidth.
                    OffsetFrequencyBS[0].DefaultValue = 6000000.0;
                    OffsetFrequencyBS[0].Value = 6000000.0;
                    OffsetFrequencyBS[1].DefaultValue = 0;
                    OffsetFrequencyBS[1].Value = 0;
                    OffsetFrequencyBS[2].DefaultValue = 0;
                    OffsetFrequencyBS[2].Value = 0;
                    OffsetFrequencyBS[3].DefaultValue = 0;
                    OffsetFrequencyBS[3].Value = 0;
                    OffsetFrequencyBS[4].DefaultValue = 0;
                    OffsetFrequencyBS[4].Value = 0;
                    OffsetFrequencyBS[5].DefaultValue = 0;
                    OffsetFrequencyBS[5].Value = 0;

                    OffsetIntegrationBandWidthBS[0].DefaultValue = 5670000.0;
                    OffsetIntegrationBandWidthBS[0].Value = 5670000.0;
                    OffsetIntegrationBandWidthBS[1].DefaultValue = 0;
                    OffsetIntegrationBandWidthBS[1].Value = 0;
                    OffsetIntegrationBandWidthBS[2].DefaultValue = 0;
                    OffsetIntegrationBandWidthBS[2].Value = 0;
                    OffsetIntegrationBandWidthBS[3].DefaultValue = 0;
                    OffsetIntegrationBandWidthBS[3].Value = 0;
                    OffsetIntegrationBandWidthBS[4].DefaultValue = 0;
                    OffsetIntegrationBandWidthBS[4].Value = 0;
                    OffsetIntegrationBandWidthBS[5].DefaultValue = 0;
                    OffsetIntegrationBandWidthBS[5].Value = 0;

                    OffsetMethodBS[0].DefaultValue = true;
                    OffsetMethodBS[0].Value = true;
                    OffsetMethodBS[1].DefaultValue = true;
                    OffsetMethodBS[1].Value = true;
                    OffsetMethodBS[2].DefaultValue = true;
                    OffsetMethodBS[2].Value = true;
                    OffsetMethodBS[3].DefaultValue = true;
                    OffsetMethodBS[3].Value = true;
                    OffsetMethodBS[4].DefaultValue = true;
                    OffsetMethodBS[4].Value = true;
                    OffsetMethodBS[5].DefaultValue = true;
                    OffsetMethodBS[5].Value = true;

                    OffsetFilterAlphaArrayBS[0].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[0].Value = 0.05;
                    OffsetFilterAlphaArrayBS[1].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[1].Value = 0.05;
                    OffsetFilterAlphaArrayBS[2].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[2].Value = 0.05;
                    OffsetFilterAlphaArrayBS[3].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[3].Value = 0.05;
                    OffsetFilterAlphaArrayBS[4].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[4].Value = 0.05;
                    OffsetFilterAlphaArrayBS[5].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[5].Value = 0.05;

                    // In this band the absolute and carrier-relative limits are all 50 and the
                    // fail condition is Relative.
                    OffsetAbsLimitBS[0].DefaultValue = 50;
                    OffsetAbsLimitBS[0].Value = 50;
                    OffsetAbsLimitBS[1].DefaultValue = 50;
                    OffsetAbsLimitBS[1].Value = 50;
                    OffsetAbsLimitBS[2].DefaultValue = 50;
                    OffsetAbsLimitBS[2].Value = 50;
                    OffsetAbsLimitBS[3].DefaultValue = 50;
                    OffsetAbsLimitBS[3].Value = 50;
                    OffsetAbsLimitBS[4].DefaultValue = 50;
                    OffsetAbsLimitBS[4].Value = 50;
                    OffsetAbsLimitBS[5].DefaultValue = 50;
                    OffsetAbsLimitBS[5].Value = 50;

                    CarRelativeLimitBS[0].DefaultValue = 50;
                    CarRelativeLimitBS[0].Value = 50;
                    CarRelativeLimitBS[1].DefaultValue = 50;
                    CarRelativeLimitBS[1].Value = 50;
                    CarRelativeLimitBS[2].DefaultValue = 50;
                    CarRelativeLimitBS[2].Value = 50;
                    CarRelativeLimitBS[3].DefaultValue = 50;
                    CarRelativeLimitBS[3].Value = 50;
                    CarRelativeLimitBS[4].DefaultValue = 50;
                    CarRelativeLimitBS[4].Value = 50;
                    CarRelativeLimitBS[5].DefaultValue = 50;
                    CarRelativeLimitBS[5].Value = 50;

                    OffsetFailConditionBS[0].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[0].Value = FailCondition.Relative;
                    OffsetFailConditionBS[1].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[1].Value = FailCondition.Relative;
                    OffsetFailConditionBS[2].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[2].Value = FailCondition.Relative;
                    OffsetFailConditionBS[3].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[3].Value = FailCondition.Relative;
                    OffsetFailConditionBS[4].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[4].Value = FailCondition.Relative;
                    OffsetFailConditionBS[5].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[5].Value = FailCondition.Relative;

                    // Span for the 6 MHz setup.
                    Span.DefaultValue = 1.8E7;
                    Span.Value = 1.8E7;
                    break;

                // At 8 MHz the values depend on device type. A device type other than Transmitter
                // or Exciter writes nothing in this branch.
                case DTMBModeParamStateFactory.enumRadioBW.BW_8:
                    switch ((DTMBModeParamStateFactory.enumDeviceType)m_DTMBDeviceType.Value)
                    {
                        // Transmitter preset: offsets A to D on, at 8, 16, 24 and 32 MHz, each
                        // with 7.56 MHz integration bandwidth. These four offsets feed the first
                        // and second adjacent results.
                        case DTMBModeParamStateFactory.enumDeviceType.Transmitter:
                            for (int i = 0; i < 12; i++)
                            {
                                CarrierSpacingBS[i].DefaultValue = 8000000.0;
                                CarrierSpacingBS[i].Value = 8000000.0;

                                CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 7560000.0;
                                CarrierMeasurementNoiseBandwidthBS[i].Value = 7560000.0;
                            }

                            // Offsets B, C and D must all be on for SpecialOffsetCalc and
                            // ScpiResult3 to produce the second adjacent result.
                            OffsetFrequencyStateBS[0].DefaultValue = true;
                            OffsetFrequencyStateBS[0].Value = true;
                            OffsetFrequencyStateBS[1].DefaultValue = true;
                            OffsetFrequencyStateBS[1].Value = true;
                            OffsetFrequencyStateBS[2].DefaultValue = true;
                            OffsetFrequencyStateBS[2].Value = true;
                            OffsetFrequencyStateBS[3].DefaultValue = true;
                            OffsetFrequencyStateBS[3].Value = true;
                            OffsetFrequencyStateBS[4].DefaultValue = false;
                            OffsetFrequencyStateBS[4].Value = false;
                            OffsetFrequencyStateBS[5].DefaultValue = false;
                            OffsetFrequencyStateBS[5].Value = false;

                            // The offset frequencies step by one 8 MHz carrier spacing.
                            OffsetFrequencyBS[0].DefaultValue = 8000000.0;
                            OffsetFrequencyBS[0].Value = 8000000.0;
                            OffsetFrequencyBS[1].DefaultValue = 16000000;
                            OffsetFrequencyBS[1].Value = 16000000.0;
                            OffsetFrequencyBS[2].DefaultValue = 24000000;
                            OffsetFrequencyBS[2].Value = 24000000.0;
                            OffsetFrequencyBS[3].DefaultValue = 32000000;
                            OffsetFrequencyBS[3].Value = 32000000.0;
                            OffsetFrequencyBS[4].DefaultValue = 0;
                            OffsetFrequencyBS[4].Value = 0;
                            OffsetFrequencyBS[5].DefaultValue = 0;
                            OffsetFrequencyBS[5].Value = 0;

                            OffsetIntegrationBandWidthBS[0].DefaultValue = 7560000.0;
                            OffsetIntegrationBandWidthBS[0].Value = 7560000.0;
                            OffsetIntegrationBandWidthBS[1].DefaultValue = 7560000.0;
                            OffsetIntegrationBandWidthBS[1].Value = 7560000.0;
                            OffsetIntegrationBandWidthBS[2].DefaultValue = 7560000.0;
                            OffsetIntegrationBandWidthBS[2].Value = 7560000.0;
                            OffsetIntegrationBandWidthBS[3].DefaultValue = 7560000.0;
                            OffsetIntegrationBandWidthBS[3].Value = 7560000.0;
                            OffsetIntegrationBandWidthBS[4].DefaultValue = 0;
                            OffsetIntegrationBandWidthBS[4].Value = 0;
                            OffsetIntegrationBandWidthBS[5].DefaultValue = 0;
                            OffsetIntegrationBandWidthBS[5].Value = 0;

                            OffsetMethodBS[0].DefaultValue = true;
                            OffsetMethodBS[0].Value = true;
                            OffsetMethodBS[1].DefaultValue = true;
                            OffsetMethodBS[1].Value = true;
                            OffsetMethodBS[2].DefaultValue = true;
                            OffsetMethodBS[2].Value = true;
                            OffsetMethodBS[3].DefaultValue = true;
                            OffsetMethodBS[3].Value = true;
                            OffsetMethodBS[4].DefaultValue = true;
                            OffsetMethodBS[4].Value = true;
                            OffsetMethodBS[5].DefaultValue = true;
                            OffsetMethodBS[5].Value = true;

                            OffsetFilterAlphaArrayBS[0].DefaultValue = 0.05;
                            OffsetFilterAlphaArrayBS[0].Value = 0.05;
                            OffsetFilterAlphaArrayBS[1].DefaultValue = 0.05;
                            OffsetFilterAlphaArrayBS[1].Value = 0.05;
                            OffsetFilterAlphaArrayBS[2].DefaultValue = 0.05;
                            OffsetFilterAlphaArrayBS[2].Value = 0.05;
                            OffsetFilterAlphaArrayBS[3].DefaultValue = 0.05;
                            OffsetFilterAlphaArrayBS[3].Value = 0.05;
                            OffsetFilterAlphaArrayBS[4].DefaultValue = 0.05;
                            OffsetFilterAlphaArrayBS[4].Value = 0.05;
                            OffsetFilterAlphaArrayBS[5].DefaultValue = 0.05;
                            OffsetFilterAlphaArrayBS[5].Value = 0.05;

                            // Offsets A to D share one absolute limit. E and F keep 50.
                            OffsetAbsLimitBS[0].DefaultValue = 11.14;
                            OffsetAbsLimitBS[0].Value = 11.14;
                            OffsetAbsLimitBS[1].DefaultValue = 11.14;
                            OffsetAbsLimitBS[1].Value = 11.14;
                            OffsetAbsLimitBS[2].DefaultValue = 11.14;
                            OffsetAbsLimitBS[2].Value = 11.14;
                            OffsetAbsLimitBS[3].DefaultValue = 11.14;
                            OffsetAbsLimitBS[3].Value = 11.14;
                            OffsetAbsLimitBS[4].DefaultValue = 50;
                            OffsetAbsLimitBS[4].Value = 50;
                            OffsetAbsLimitBS[5].DefaultValue = 50;
                            OffsetAbsLimitBS[5].Value = 50;

                            // The carrier-relative limit is -45 for offset A and -60 for offsets B
                            // to D.
                            CarRelativeLimitBS[0].DefaultValue = -45;
                            CarRelativeLimitBS[0].Value = -45;
                            CarRelativeLimitBS[1].DefaultValue = -60;
                            CarRelativeLimitBS[1].Value = -60;
                            CarRelativeLimitBS[2].DefaultValue = -60;
                            CarRelativeLimitBS[2].Value = -60;
                            CarRelativeLimitBS[3].DefaultValue = -60;
                            CarRelativeLimitBS[3].Value = -60;
                            CarRelativeLimitBS[4].DefaultValue = 50;
                            CarRelativeLimitBS[4].Value = 50;
                            CarRelativeLimitBS[5].DefaultValue = 50;
                            CarRelativeLimitBS[5].Value = 50;

                            // Offset A fails on either limit (Or), offsets B to D only on both
                            // (And), and E and F on the relative limit.
                            OffsetFailConditionBS[0].DefaultValue = FailCondition.Or;
                            OffsetFailConditionBS[0].Value = FailCondition.Or;
                            OffsetFailConditionBS[1].DefaultValue = FailCondition.And;
                            OffsetFailConditionBS[1].Value = FailCondition.And;
                            OffsetFailConditionBS[2].DefaultValue = FailCondition.And;
                            OffsetFailConditionBS[2].Value = FailCondition.And;
                            OffsetFailConditionBS[3].DefaultValue = FailCondition.And;
                            OffsetFailConditionBS[3].Value = FailCondition.And;
                            OffsetFailConditionBS[4].DefaultValue = FailCondition.Relative;
                            OffsetFailConditionBS[4].Value = FailCondition.Relative;
                            OffsetFailConditionBS[5].DefaultValue = FailCondition.Relative;
                            OffsetFailConditionBS[5].Value = FailCondition.Relative;

                            // This span is wide enough for the 32 MHz offset D on each side.
                            Span.DefaultValue = 7.2E7;
                            Span.Value = 7.2E7;
                            break;

                        // Exciter preset: same carrier settings as the transmitter, but only
                        // offset A is enabled. The DTMB adjacent results are not produced for this
                        // device type.
                        case DTMBModeParamStateFactory.enumDeviceType.Exciter:
                            for (int i = 0; i < 12; i++)
                            {
                                CarrierSpacingBS[i].DefaultValue = 8000000.0;
                                CarrierSpacingBS[i].Value = 8000000.0;

                                CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 7560000.0;
                                CarrierMeasurementNoiseBandwidthBS[i].Value = 7560000.0;
                            }

                            // Offsets B to F are off, with zero frequency and bandwidth set below.
                            OffsetFrequencyStateBS[0].DefaultValue = true;
                            OffsetFrequencyStateBS[0].Value = true;
                            OffsetFrequencyStateBS[1].DefaultValue = false;
                            OffsetFrequencyStateBS[1].Value = false;
                            OffsetFrequencyStateBS[2].DefaultValue = false;
                            OffsetFrequencyStateBS[2].Value = false;
                            OffsetFrequencyStateBS[3].DefaultValue = false;
                            OffsetFrequencyStateBS[3].Value = false;
                            OffsetFrequencyStateBS[4].DefaultValue = false;
                            OffsetFrequencyStateBS[4].Value = false;
                            OffsetFrequencyStateBS[5].DefaultValue = false;
                            OffsetFrequencyStateBS[5].Value = false;

                            OffsetFrequencyBS[0].DefaultValue = 8000000.0;
                            OffsetFrequencyBS[0].Value = 8000000.0;
                            OffsetFrequencyBS[1].DefaultValue = 0;
                            OffsetFrequencyBS[1].Value = 0;
                            OffsetFrequencyBS[2].DefaultValue = 0;
                            OffsetFrequencyBS[2].Value = 0;
                            OffsetFrequencyBS[3].DefaultValue = 0;
                            OffsetFrequencyBS[3].Value = 0;
                            OffsetFrequencyBS[4].DefaultValue = 0;
                            OffsetFrequencyBS[4].Value = 0;
                            OffsetFrequencyBS[5].DefaultValue = 0;
                            OffsetFrequencyBS[5].Value = 0;

                            OffsetIntegrationBandWidthBS[0].DefaultValue = 7560000.0;
                            OffsetIntegrationBandWidthBS[0].Value = 7560000.0;
                            OffsetIntegrationBandWidthBS[1].DefaultValue = 0;
                            OffsetIntegrationBandWidthBS[1].Value = 0;
                            OffsetIntegrationBandWidthBS[2].DefaultValue = 0;
                            OffsetIntegrationBandWidthBS[2].Value = 0;
                            OffsetIntegrationBandWidthBS[3].DefaultValue = 0;
                            OffsetIntegrationBandWidthBS[3].Value = 0;
                            OffsetIntegrationBandWidthBS[4].DefaultValue = 0;
                            OffsetIntegrationBandWidthBS[4].Value = 0;
                            OffsetIntegrationBandWidthBS[5].DefaultValue = 0;
                            OffsetIntegrationBandWidthBS[5].Value = 0;

                            OffsetMethodBS[0].DefaultValue = true;
                            OffsetMethodBS[0].Value = true;
                            OffsetMethodBS[1].DefaultValue = true;
                            OffsetMethodBS[1].Value = true;
                            OffsetMethodBS[2].DefaultValue = true;
                            OffsetMethodBS[2].Value = true;
                            OffsetMethodBS[3].DefaultValue = true;
                            OffsetMethodBS[3].Value = true;
                            OffsetMethodBS[4].DefaultValue = true;
                            OffsetMethodBS[4].Value = true;
                            OffsetMethodBS[5].DefaultValue = true;
                            OffsetMethodBS[5].Value = true;

                            OffsetFilterAlphaArrayBS[0].DefaultValue = 0.05;
                            OffsetFilterAlphaArrayBS[0].Value = 0.05;
                            OffsetFilterAlphaArrayBS[1].DefaultValue = 0.05;
                            OffsetFilterAlphaArrayBS[1].Value = 0.05;
                            OffsetFilterAlphaArrayBS[2].DefaultValue = 0.05;
                            OffsetFilterAlphaArrayBS[2].Value = 0.05;
                            OffsetFilterAlphaArrayBS[3].DefaultValue = 0.05;
                            OffsetFilterAlphaArrayBS[3].Value = 0.05;
                            OffsetFilterAlphaArrayBS[4].DefaultValue = 0.05;
                            OffsetFilterAlphaArrayBS[4].Value = 0.05;
                            OffsetFilterAlphaArrayBS[5].DefaultValue = 0.05;
                            OffsetFilterAlphaArrayBS[5].Value = 0.05;

                            OffsetAbsLimitBS[0].DefaultValue = 50;
                            OffsetAbsLimitBS[0].Value = 50;
                            OffsetAbsLimitBS[1].DefaultValue = 50;
                            OffsetAbsLimitBS[1].Value = 50;
                            OffsetAbsLimitBS[2].DefaultValue = 50;
                            OffsetAbsLimitBS[2].Value = 50;
                            OffsetAbsLimitBS[3].DefaultValue = 50;
                            OffsetAbsLimitBS[3].Value = 50;
                            OffsetAbsLimitBS[4].DefaultValue = 50;
                            OffsetAbsLimitBS[4].Value = 50;
                            OffsetAbsLimitBS[5].DefaultValue = 50;
                            OffsetAbsLimitBS[5].Value = 50;

                            // Only offset A gets a negative relative limit (-50). All other limits
                            // stay 50, with Relative fail condition.
                            CarRelativeLimitBS[0].DefaultValue = -50;
                            CarRelativeLimitBS[0].Value = -50;
                            CarRelativeLimitBS[1].DefaultValue = 50;
                            CarRelativeLimitBS[1].Value = 50;
                            CarRelativeLimitBS[2].DefaultValue = 50;
                            CarRelativeLimitBS[2].Value = 50;
                            CarRelativeLimitBS[3].DefaultValue = 50;
                            CarRelativeLimitBS[3].Value = 50;
                            CarRelativeLimitBS[4].DefaultValue = 50;
                            CarRelativeLimitBS[4].Value = 50;
                            CarRelativeLimitBS[5].DefaultValue = 50;
                            CarRelativeLimitBS[5].Value = 50;

                            OffsetFailConditionBS[0].DefaultValue = FailCondition.Relative;
                            OffsetFailConditionBS[0].Value = FailCondition.Relative;
                            OffsetFailConditionBS[1].DefaultValue = FailCondition.Relative;
                            OffsetFailConditionBS[1].Value = FailCondition.Relative;
                            OffsetFailConditionBS[2].DefaultValue = FailCondition.Relative;
                            OffsetFailConditionBS[2].Value = FailCondition.Relative;
                            OffsetFailConditionBS[3].DefaultValue = FailCondition.Relative;
                            OffsetFailConditionBS[3].Value = FailCondition.Relative;
                            OffsetFailConditionBS[4].DefaultValue = FailCondition.Relative;
                            OffsetFailConditionBS[4].Value = FailCondition.Relative;
                            OffsetFailConditionBS[5].DefaultValue = FailCondition.Relative;
                            OffsetFailConditionBS[5].Value = FailCondition.Relative;

                            // Narrower span than the transmitter, since only offset A is measured.
                            Span.DefaultValue = 2.4E7;
                            Span.Value = 2.4E7;
                            break;
                    }
                    break;

                // Bandwidth values other than BW_6 and BW_8 leave the carrier and offset arrays as
                // they are.
                default:
                    break;
            }

            // Reference carrier frequency entries 0 and 1 are reset to the same value for every
            // bandwidth, including the default case.
            m_referenceCarrierFrequencyArray[0].DefaultValue = 666000000;
            m_referenceCarrierFrequencyArray[0].Value = 666000000;

            m_referenceCarrierFrequencyArray[1].DefaultValue = 666000000;
            m_referenceCarrierFrequencyArray[1].Value = 666000000;
        }

        /// <summary>
        /// Applies the 8 MHz preset for the current device type. Its Transmitter and Exciter blocks
        /// write the same values as the BW_8 branch of SetMeasurementDefault_RadioBwChange_DTMB, so
        /// a change to one preset belongs in both methods. It does not check bandwidth itself;
        /// DTMBDeviceType_ValueChanged calls it only at BW_8.
        /// </summary>
        private void SetMeasurementDefault_DeviceTypeChange_DTMB()
        {
            // A device type outside these two cases skips the array writes but still reaches the
            // reference-frequency reset.
            switch ((DTMBModeParamStateFactory.enumDeviceType)m_DTMBDeviceType.Value)
            {
                // Transmitter: offsets A to D on at 8 MHz steps, with the split limits and Or/And
                // fail conditions used for the adjacent tests.
                case DTMBModeParamStateFactory.enumDeviceType.Transmitter:
                    for (int i = 0; i < 12; i++)
                    {
                        CarrierSpacingBS[i].DefaultValue = 8000000.0;
                        CarrierSpacingBS[i].Value = 8000000.0;

                        CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 7560000.0;
                        CarrierMeasurementNoiseBandwidthBS[i].Value = 7560000.0;
                    }

                    OffsetFrequencyStateBS[0].DefaultValue = true;
                    OffsetFrequencyStateBS[0].Value = true;
                    OffsetFrequencyStateBS[1].DefaultValue = true;
                    OffsetFrequencyStateBS[1].Value = true;
                    OffsetFrequencyStateBS[2].DefaultValue = true;
                    OffsetFrequencyStateBS[2].Value = true;
                    OffsetFrequencyStateBS[3].DefaultValue = true;
                    OffsetFrequencyStateBS[3].Value = true;
                    OffsetFrequencyStateBS[4].DefaultValue = false;
                    OffsetFrequencyStateBS[4].Value = false;
                    OffsetFrequencyStateBS[5].DefaultValue = false;
                    OffsetFrequencyStateBS[5].Value = false;

                    OffsetFrequencyBS[0].DefaultValue = 8000000.0;
                    OffsetFrequencyBS[0].Value = 8000000.0;
                    OffsetFrequencyBS[1].DefaultValue = 16000000;
                    OffsetFrequencyBS[1].Value = 16000000.0;
                    OffsetFrequencyBS[2].DefaultValue = 24000000;
                    OffsetFrequencyBS[2].Value = 24000000.0;
                    OffsetFrequencyBS[3].DefaultValue = 32000000;
                    OffsetFrequencyBS[3].Value = 32000000.0;
                    OffsetFrequencyBS[4].DefaultValue = 0;
                    OffsetFrequencyBS[4].Value = 0;
                    OffsetFrequencyBS[5].DefaultValue = 0;
                    OffsetFrequencyBS[5].Value = 0;

                    OffsetIntegrationBandWidthBS[0].DefaultValue = 7560000.0;
                    OffsetIntegrationBandWidthBS[0].Value = 7560000.0;
                    OffsetIntegrationBandWidthBS[1].DefaultValue = 7560000.0;
                    OffsetIntegrationBandWidthBS[1].Value = 7560000.0;
                    OffsetIntegrationBandWidthBS[2].DefaultValue = 7560000.0;
                    OffsetIntegrationBandWidthBS[2].Value = 7560000.0;
                    OffsetIntegrationBandWidthBS[3].DefaultValue = 7560000.0;
                    OffsetIntegrationBandWidthBS[3].Value = 7560000.0;
                    OffsetIntegrationBandWidthBS[4].DefaultValue = 0;
                    OffsetIntegrationBandWidthBS[4].Value = 0;
                    OffsetIntegrationBandWidthBS[5].DefaultValue = 0;
                    OffsetIntegrationBandWidthBS[5].Value = 0;

                    OffsetMethodBS[0].DefaultValue = true;
                    OffsetMethodBS[0].Value = true;
                    OffsetMethodBS[1].DefaultValue = true;
                    OffsetMethodBS[1].Value = true;
                    OffsetMethodBS[2].DefaultValue = true;
                    OffsetMethodBS[2].Value = true;
                    OffsetMethodBS[3].DefaultValue = true;
                    OffsetMethodBS[3].Value = true;
                    OffsetMethodBS[4].DefaultValue = true;
                    OffsetMethodBS[4].Value = true;
                    OffsetMethodBS[5].DefaultValue = true;
                    OffsetMethodBS[5].Value = true;

                    OffsetFilterAlphaArrayBS[0].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[0].Value = 0.05;
                    OffsetFilterAlphaArrayBS[1].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[1].Value = 0.05;
                    OffsetFilterAlphaArrayBS[2].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[2].Value = 0.05;
                    OffsetFilterAlphaArrayBS[3].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[3].Value = 0.05;
                    OffsetFilterAlphaArrayBS[4].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[4].Value = 0.05;
                    OffsetFilterAlphaArrayBS[5].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[5].Value = 0.05;

                    OffsetAbsLimitBS[0].DefaultValue = 11.14;
                    OffsetAbsLimitBS[0].Value = 11.14;
                    OffsetAbsLimitBS[1].DefaultValue = 11.14;
                    OffsetAbsLimitBS[1].Value = 11.14;
                    OffsetAbsLimitBS[2].DefaultValue = 11.14;
                    OffsetAbsLimitBS[2].Value = 11.14;
                    OffsetAbsLimitBS[3].DefaultValue = 11.14;
                    OffsetAbsLimitBS[3].Value = 11.14;
                    OffsetAbsLimitBS[4].DefaultValue = 50;
                    OffsetAbsLimitBS[4].Value = 50;
                    OffsetAbsLimitBS[5].DefaultValue = 50;
                    OffsetAbsLimitBS[5].Value = 50;

                    CarRelativeLimitBS[0].DefaultValue = -45;
                    CarRelativeLimitBS[0].Value = -45;
                    CarRelativeLimitBS[1].DefaultValue = -60;
                    CarRelativeLimitBS[1].Value = -60;
                    CarRelativeLimitBS[2].DefaultValue = -60;
                    CarRelativeLimitBS[2].Value = -60;
                    CarRelativeLimitBS[3].DefaultValue = -60;
                    CarRelativeLimitBS[3].Value = -60;
                    CarRelativeLimitBS[4].DefaultValue = 50;
                    CarRelativeLimitBS[4].Value = 50;
                    CarRelativeLimitBS[5].DefaultValue = 50;
                    CarRelativeLimitBS[5].Value = 50;

                    OffsetFailConditionBS[0].DefaultValue = FailCondition.Or;
                    OffsetFailConditionBS[0].Value = FailCondition.Or;
                    OffsetFailConditionBS[1].DefaultValue = FailCondition.And;
                    OffsetFailConditionBS[1].Value = FailCondition.And;
                    OffsetFailConditionBS[2].DefaultValue = FailCondition.And;
                    OffsetFailConditionBS[2].Value = FailCondition.And;
                    OffsetFailConditionBS[3].DefaultValue = FailCondition.And;
                    OffsetFailConditionBS[3].Value = FailCondition.And;
                    OffsetFailConditionBS[4].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[4].Value = FailCondition.Relative;
                    OffsetFailConditionBS[5].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[5].Value = FailCondition.Relative;

                    Span.DefaultValue = 7.2E7;
                    Span.Value = 7.2E7;
                    break;

                // Exciter: only offset A on, relative limit -50, and span matching the exciter
                // case of the bandwidth method.
                case DTMBModeParamStateFactory.enumDeviceType.Exciter:
                    for (int i = 0; i < 12; i++)
                    {
                        CarrierSpacingBS[i].DefaultValue = 8000000.0;
                        CarrierSpacingBS[i].Value = 8000000.0;

                        CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 7560000.0;
                        CarrierMeasurementNoiseBandwidthBS[i].Value = 7560000.0;
                    }

                    OffsetFrequencyStateBS[0].DefaultValue = true;
                    OffsetFrequencyStateBS[0].Value = true;
                    OffsetFrequencyStateBS[1].DefaultValue = false;
                    OffsetFrequencyStateBS[1].Value = false;
                    OffsetFrequencyStateBS[2].DefaultValue = false;
                    OffsetFrequencyStateBS[2].Value = false;
                    OffsetFrequencyStateBS[3].DefaultValue = false;
                    OffsetFrequencyStateBS[3].Value = false;
                    OffsetFrequencyStateBS[4].DefaultValue = false;
                    OffsetFrequencyStateBS[4].Value = false;
                    OffsetFrequencyStateBS[5].DefaultValue = false;
                    OffsetFrequencyStateBS[5].Value = false;

                    OffsetFrequencyBS[0].DefaultValue = 8000000.0;
                    OffsetFrequencyBS[0].Value = 8000000.0;
                    OffsetFrequencyBS[1].DefaultValue = 0;
                    OffsetFrequencyBS[1].Value = 0;
                    OffsetFrequencyBS[2].DefaultValue = 0;
                    OffsetFrequencyBS[2].Value = 0;
                    OffsetFrequencyBS[3].DefaultValue = 0;
                    OffsetFrequencyBS[3].Value = 0;
                    OffsetFrequencyBS[4].DefaultValue = 0;
                    OffsetFrequencyBS[4].Value = 0;
                    OffsetFrequencyBS[5].DefaultValue = 0;
                    OffsetFrequencyBS[5].Value = 0;

                    OffsetIntegrationBandWidthBS[0].DefaultValue = 7560000.0;
                    OffsetIntegrationBandWidthBS[0].Value = 7560000.0;
                    OffsetIntegrationBandWidthBS[1].DefaultValue = 0;
                    OffsetIntegrationBandWidthBS[1].Value = 0;
                    OffsetIntegrationBandWidthBS[2].DefaultValue = 0;
                    OffsetIntegrationBandWidthBS[2].Value = 0;
                    OffsetIntegrationBandWidthBS[3].DefaultValue = 0;
                    OffsetIntegrationBandWidthBS[3].Value = 0;
                    OffsetIntegrationBandWidthBS[4].DefaultValue = 0;
                    OffsetIntegrationBandWidthBS[4].Value = 0;
                    OffsetIntegrationBandWidthBS[5].DefaultValue = 0;
                    OffsetIntegrationBandWidthBS[5].Value = 0;

                    OffsetMethodBS[0].DefaultValue = true;
                    OffsetMethodBS[0].Value = true;
                    OffsetMethodBS[1].DefaultValue = true;
                    OffsetMethodBS[1].Value = true;
                    OffsetMethodBS[2].DefaultValue = true;
                    OffsetMethodBS[2].Value = true;
                    OffsetMethodBS[3].DefaultValue = true;
                    OffsetMethodBS[3].Value = true;
                    OffsetMethodBS[4].DefaultValue = true;
                    OffsetMethodBS[4].Value = true;
                    OffsetMethodBS[5].DefaultValue = true;
                    OffsetMethodBS[5].Value = true;

                    OffsetFilterAlphaArrayBS[0].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[0].Value = 0.05;
                    OffsetFilterAlphaArrayBS[1].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[1].Value = 0.05;
                    OffsetFilterAlphaArrayBS[2].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[2].Value = 0.05;
                    OffsetFilterAlphaArrayBS[3].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[3].Value = 0.05;
                    OffsetFilterAlphaArrayBS[4].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[4].Value = 0.05;
                    OffsetFilterAlphaArrayBS[5].DefaultValue = 0.05;
                    OffsetFilterAlphaArrayBS[5].Value = 0.05;

                    OffsetAbsLimitBS[0].DefaultValue = 50;
                    OffsetAbsLimitBS[0].Value = 50;
                    OffsetAbsLimitBS[1].DefaultValue = 50;
                    OffsetAbsLimitBS[1].Value = 50;
                    OffsetAbsLimitBS[2].DefaultValue = 50;
                    OffsetAbsLimitBS[2].Value = 50;
                    OffsetAbsLimitBS[3].DefaultValue = 50;
                    OffsetAbsLimitBS[3].Value = 50;
                    OffsetAbsLimitBS[4].DefaultValue = 50;
                    OffsetAbsLimitBS[4].Value = 50;
                    OffsetAbsLimitBS[5].DefaultValue = 50;
                    OffsetAbsLimitBS[5].Value = 50;

                    CarRelativeLimitBS[0].DefaultValue = -50;
                    CarRelativeLimitBS[0].Value = -50;
                    CarRelativeLimitBS[1].DefaultValue = 50;
                    CarRelativeLimitBS[1].Value = 50;
                    CarRelativeLimitBS[2].DefaultValue = 50;
                    CarRelativeLimitBS[2].Value = 50;
                    CarRelativeLimitBS[3].DefaultValue = 50;
                    CarRelativeLimitBS[3].Value = 50;
                    CarRelativeLimitBS[4].DefaultValue = 50;
                    CarRelativeLimitBS[4].Value = 50;
                    CarRelativeLimitBS[5].DefaultValue = 50;
                    CarRelativeLimitBS[5].Value = 50;

                    OffsetFailConditionBS[0].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[0].Value = FailCondition.Relative;
                    OffsetFailConditionBS[1].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[1].Value = FailCondition.Relative;
                    OffsetFailConditionBS[2].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[2].Value = FailCondition.Relative;
                    OffsetFailConditionBS[3].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[3].Value = FailCondition.Relative;
                    OffsetFailConditionBS[4].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[4].Value = FailCondition.Relative;
                    OffsetFailConditionBS[5].DefaultValue = FailCondition.Relative;
                    OffsetFailConditionBS[5].Value = FailCondition.Relative;

                    Span.DefaultValue = 2.4E7;
                    Span.Value = 2.4E7;
                    break;
            }

            // Same reset of reference carrier frequency entries 0 and 1 as at the end of the
            // bandwidth method.
            m_referenceCarrierFrequencyArray[0].DefaultValue = 666000000;
            m_referenceCarrierFrequencyArray[0].Value = 666000000;

            m_referenceCarrierFrequencyArray[1].DefaultValue = 666000000;
            m_referenceCarrierFrequencyArray[1].Value = 666000000;
        }
        #endregion
    }
}
