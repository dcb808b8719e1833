/*
 * Specializes the base adjacent-channel power measurement for CMMB signals. It registers a setup
 * serializer and a result serializer, binds the Radio BW and Device Type parameters, and rewrites
 * carrier, offset, limit and span defaults when either parameter changes or a preset occurs. The
 * base class fills result arrays with six lower-offset slots (0–5, where slot 0 holds offset index
 * 5), the carriers from slot 6, and six upper-offset slots from 6 plus the carrier count.
 * SpecialChPwrCalc snapshots offset powers and SpecialOffsetCalc derives adjacent powers and
 * pass/fail flags; GetBarDataCollection and the three ScpiResult methods then read those values.
 * CMMB-specific bars, limit tests and SCPI layouts apply only at 8 MHz bandwidth, several of them
 * only for a transmitter; in other cases the base behaviour stands.
 */
using System;
using System.Collections.Generic;

using Keysight.SA.Data;
using BriroDor.Serialize;
using BriroDor.Application;
using Xsa.Measurement.Core;
using BriroDor.Dsp;
using BriroDor.MAC;
using BriroDor.Types;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// The class that measures the CMMB Acpr.
    /// </summary>
    public class CMMBAcpr : AcprMeasurement
    {
        #region Data
        /// <summary>
        /// Radio BW enum parameter, looked up in CreateDataObjects and cast to
        /// CMMBModeParamStateFactory.enumRadioBW wherever it is read. Only BW_8 turns on the
        /// CMMB-specific bars, limit tests and SCPI layouts. It stays null until CreateDataObjects
        /// runs, which is why both value-changed handlers test it before use.
        /// </summary>
        private IEnumParameter m_CMMBRadioBW;
        /// <summary>
        /// Device Type enum parameter, cast to CMMBModeParamStateFactory.enumDeviceType.
        /// Transmitter and Exciter pick different default sets and SCPI layouts. SpecialChPwrCalc,
        /// SpecialOffsetCalc and GetBarDataCollection act only when it is Transmitter and the
        /// bandwidth is BW_8.
        /// </summary>
        private IEnumParameter m_CMMBDeviceType;
        /// <summary>
        /// The six absolute-power fields are snapshots taken by SpecialChPwrCalc from
        /// m_absPowerResults: the lower slots 2, 3 and 4 and the upper slots 7+n, 8+n and 9+n,
        /// where n is the carrier count. The letters B, C and D pair with offset array indices 1, 2
        /// and 3. The bar readouts and the TPRef SCPI layouts read these fields in place of the
        /// averaged arrays. They hold 0 (the C# field default) until SpecialChPwrCalc first runs.
        /// </summary>
        private double m_lowerChDAbsPwrReg;
        private double m_lowerChCAbsPwrReg;
        private double m_lowerChBAbsPwrReg;
        private double m_upperChDAbsPwrReg;
        private double m_upperChCAbsPwrReg;
        private double m_upperChBAbsPwrReg;
        /// <summary>
        /// The relative fields are copied from m_relPowerResults at the same slots as the absolute
        /// ones. The copy happens before the 8 MHz transmitter branch of SpecialChPwrCalc rewrites
        /// those slots, so the fields keep the values from before that rewrite.
        /// </summary>
        private double m_lowerChDRelPwrReg;
        private double m_lowerChCRelPwrReg;
        private double m_lowerChBRelPwrReg;
        private double m_upperChDRelPwrReg;
        private double m_upperChCRelPwrReg;
        private double m_upperChBRelPwrReg;
        /// <summary>
        /// First adjacent absolute power. SpecialOffsetCalc sets it to the larger of the two
        /// guard-slot averaged powers, or to -999 when offset 0 is off. ScpiResult1 slot 29 and
        /// ScpiResult3 slot 25 read it.
        /// </summary>
        private IAmplitudeParameter m_firstAdjABSPwr;
        /// <summary>
        /// Second adjacent absolute power. It is taken from the lower offset-1 slot only
        /// (m_averagedAbsResults[4]), and it becomes -999 when any of offsets 1, 2 or 3 is off.
        /// </summary>
        private IAmplitudeParameter m_secondAdjABSPwr;
        /// <summary>
        /// First adjacent relative power. It is computed as the chosen absolute value minus
        /// m_referencePower rather than read from the relative results array.
        /// </summary>
        private IRelativeAmplitudeParameter m_firstAdjRelPwr;
        /// <summary>
        /// Second adjacent relative power. It is copied directly from m_averagedRelResults[4], so
        /// it pairs with the absolute value above.
        /// </summary>
        private IRelativeAmplitudeParameter m_secondAdjRelPwr;
        /// <summary>
        /// Pass/fail flags written only in the 8 MHz transmitter path of SpecialOffsetCalc. The
        /// first comes from the Offset.A test on the guard pair. The second comes from the Offset.D
        /// test, and it is forced false when offsets 1–3 are not all on.
        /// </summary>
        private IBooleanParameter m_firstAdjPassFailLimit;
        private IBooleanParameter m_secondAdjPassFailLimit;

        /// <summary>
        /// Channel-plan serializer built once in the constructor and registered under the Setup
        /// container. The field keeps the instance reachable for the life of the measurement.
        /// </summary>
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        
        #endregion
        #region Constructor
        /// <summary>
        /// The constructor of <see cref="CMMBAcpr"/>.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="measConfig"></param>
        /// <param name="measMode"></param>
        /// <param name="numberOfCarriers"></param>
        public CMMBAcpr(IApplication parent, IMeasConfig measConfig, MeasMode measMode, int numberOfCarriers = 12)
            : base(parent, measConfig, measMode, numberOfCarriers)
        {
            // The base constructor has already run at this point, so DataDictionary and
            // ParentApplication are available. The serializer is keyed by the application's SCPI
            // name.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer( this.DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName);
            // Setup data goes through this serializer. Result data gets its own serializer in
            // ConstructResultSerializer under DataContainerType.Result.
            this.DataSerializers.Add(DataContainerType.Setup, m_ChanPlanSerializer);   
        }
        #endregion

        #region virtual function of paranet class
        /// <summary>
        /// Create the data object, and call the base class CreateDataObjects.
        /// </summary>
        /// <param name="factoryManager"></param>
        protected override void CreateDataObjects(StateFactoryManager factoryManager)
        {
            // The base call comes first because the lookups below expect the shared parameters,
            // such as Phase Noise Opt, to be in the dictionary already.
            base.CreateDataObjects(factoryManager);

            // Precondition: the dictionary must already hold Phase Noise Opt as an IIntParameter.
            // Otherwise the as cast yields null and the DefaultValue assignment that follows
            // throws.
            IIntParameter trigModeData = this.DataDictionary["Phase Noise Opt"] as IIntParameter;
            // The default becomes 3, and the next line copies it into Value so that the current
            // setting matches the new default immediately instead of waiting for a preset.
            trigModeData.DefaultValue = 3;
            trigModeData.Value = trigModeData.DefaultValue;

            StateFactoryManager factoryManager_DVB;
            // This is a second state-factory manager, separate from the factoryManager argument,
            // built on the same dictionary and the measurement's ScpiExtender. It is held only in
            // this local variable.
            factoryManager_DVB = new StateFactoryManager(this.DataDictionary, this.ScpiExtender);

            // Add state factories that are neccessary
            factoryManager_DVB.Add(new DVBCommonStateFactory(this.DataDictionary), true);

            // Device Type and Radio BW are fetched after DVBCommonStateFactory is added, and the
            // six adjacent-power parameters after DVBAcprParamStateFactory. Keep each group of
            // lookups after the Add call that precedes it.
            m_CMMBDeviceType = this.DataDictionary.SafeGet<IEnumParameter>("Device Type");
            m_CMMBRadioBW = this.DataDictionary.SafeGet<IEnumParameter>("Radio BW");
            // The second factory is added with the same true flag as the first, before the six
            // result parameters are looked up.
            factoryManager_DVB.Add(new DVBAcprParamStateFactory(), true);
            // These four amplitude parameters carry the CMMB first and second adjacent powers.
            // SpecialOffsetCalc writes them and the SCPI result methods read them; their names
            // also appear in the result serializer's name list.
            m_firstAdjABSPwr = this.DataDictionary.SafeGet<IAmplitudeParameter>("First Adjacent Absolute Power");
            m_secondAdjABSPwr = this.DataDictionary.SafeGet<IAmplitudeParameter>("Second Adjacent Absolute Power");
            m_firstAdjRelPwr = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("First Adjacent Relative Power");
            m_secondAdjRelPwr = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Second Adjacent Relative Power");
            // Boolean results of the two adjacent limit tests, written by SpecialOffsetCalc.
            m_firstAdjPassFailLimit = this.DataDictionary.SafeGet<IBooleanParameter>("First Adjacent Pass/Fail Limit");
            m_secondAdjPassFailLimit = this.DataDictionary.SafeGet<IBooleanParameter>("Second Adjacent Pass/Fail Limit");
        }

        /// <summary>
        /// Generate <see cref="CMMBAcprMeasResultSerializer"/>.
        /// </summary>
        protected override void ConstructResultSerializer()
        {
            // Data-dictionary names passed to CMMBAcprMeasResultSerializer as its string-array
            // argument. The block comments group them by setup area: front panel, bandwidth,
            // measurement, carrier and offset arrays, trigger, sweep, and the four CMMB
            // adjacent-power results. Preselector Adjust is listed twice.
            string[] exceptStringArray = new string[]
            {                                                                                                                              
                    /*Setup*/
                    /*Front*/
                    "Center Frequency",
                    "Center Frequency Step",
                    "Center Frequency Step State",
                    "Span",
                    "YRefValue",
                    "Mechanical Atten",
                    "Electrical Atten State",
                    "Electrical Atten",
                    "Preselector Adjust",
                    "MechanicalAttenStepEnum",
                    "YScalePerDiv",
                    "Preselector Adjust",
                    "Internal Preamp",
                    "Internal Preamp Band",
                    "YRefPosition",
                    "AcpAutoScaling",
                    "AcpBarGraph",

                    /*BW&BWOptions*/
                    "Detector Auto",
                    "Detector",
                    "Resolution Band Width",
                    "Resolution Bandwidth Auto",
                    "Video Bandwidth",
                    "Video Bandwidth Auto",
                    "Resolution Bandwidth Shape",
                    "AcpFilterBandwidth",
                    "Average Number",
                    "Average State",
                    "Average Mode",

                    /*MEAS*/
                    "AcpMeasurementMethod",
                    "AcpMeasurementType",
                    "AcpLimitTest",
                    "AcpOffsetMethod",
                    "AcpOffsetFilterAlpha",
                    "AcpNoiseCorrection",
                    "PSD Unit",
                    /*CarArray*/
                    "AcpNumberOfCarriers",
                    "AcpReferenceCarrierArray",
                    "AcpReferenceCarrierModeArray",
                    "AcpReferenceCarrierFrequencyArray",
                    "AcpReferenceCarrierFrequencyStateArray",
                    "AcpPowerReferenceArray",
                    "AcpPowerReferenceModeArray",
                    "AcpPsdReferenceArray",

                    "AcpCarrierCouplingArrayBS",
                    "AcpCarrierPowerPresentArrayBS",
                    "AcpCarrierSpacingArray_BS",
                    "AcpCarrierMeasurementNoiseBandwidthArray_BS",
                    "AcpCarrierMethodArray_BS",
                    "AcpCarrierFilterAlphaArray_BS",
                    "AcpOffsetFrequencyArray_BS",
                    "AcpOffsetFrequencyStateArrayBS",
                    "AcpOffsetIntegrationBandwidthArray_BS",
                    "AcpOffsetResolutionBandwidthArrayUI_BS",
                    "AcpOffsetResolutionBandwidthModeArrayBS",
                    "AcpOffsetVideoBandwidthArray_BS",
                    "AcpOffsetVideoBandwidthStateArrayBS",
                    "AcpOffsetFilterTypeArrayBS",
                    "AcpOffsetFilterBandwidthArrayBS",
                    "AcpOffsetAbsoluteLimitArrayBS",
                    "AcpOffsetFailConditionArrayBS",
                    "AcpOffsetCarrierRelativeLimitArrayBS",
                    "AcpOffsetPsdRelativeLimitArrayBS",

                    /*Trigger*/
                    "TriggerSource",
                    "Line Trigger Slope",
                    "Line Trigger Delay",
                    "Line Trigger Delay State",
                    "External Array Trigger Level",
                    "External Array Trigger Slope",
                    "External Array Trigger Delay",
                    "External Array Trigger Delay State",
                    "RFBurst Trigger Level Abs",
                    "RFBurst Trigger Level Rel",
                    "RFBurst Trigger Level Type",
                    "RFBurst Trigger Slope",
                    "RFBurst Trigger Delay",
                    "RFBurst Trigger Delay State",
                    "Periodic Timer Period",
                    "Periodic Timer Offset",
                    "Periodic Timer Reset Offset Display",
                    "Periodic Timer Sync Source",
                    "Periodic Timer Trigger Delay",
                    "Periodic Timer Trigger Delay State",
                    "Automatic Trigger Time",
                    "Automatic Trigger Time State",
                    "Trigger Holdoff",
                    "Trigger Holdoff State",

                    /*SWEEP*/
                    "Sweep Time",
                    "Sweep Time Auto",
                    "AcpAutoSweepTimeRules",
                    "Sweep Points",

                    /*CMMB*/
                    "First Adjacent Absolute Power",
                    "First Adjacent Relative Power",
                    "Second Adjacent Absolute Power",
                    "Second Adjacent Relative Power",                    
            };

            // Add measurement specific serializers.
            CMMBAcprMeasResultSerializer resultSerializer = new CMMBAcprMeasResultSerializer(this.DisplaySyncRoot, exceptStringArray, this.DataDictionary,
                            this.ParentApplication.ApplicationInfo.ScpiName, "ACP", this);


            // The serializer receives the display sync root, the name list, the dictionary, the
            // application's SCPI name, the literal "ACP" and this measurement, and it is
            // registered under the Result container.
            base.DataSerializers.Add(DataContainerType.Result, resultSerializer);
        }

        /// <summary>
        /// Add event binding
        /// </summary>
        protected override void Initialize()
        {
            // The base Initialize runs before the subscriptions. The subscriptions dereference the
            // two fields set in CreateDataObjects, so that method must have run before this one.
            base.Initialize();

            // From here on, a change to either parameter runs its handler, which rewrites defaults
            // under deferred dependency resolution and then calls AbortAndRestart.
            m_CMMBRadioBW.ValueChanged += new EventHandler(CMMBRadioBW_ValueChanged);
            m_CMMBDeviceType.ValueChanged += new EventHandler(CMMBDeviceType_ValueChanged);
        }

        /// <summary>
        /// Registers the measurement's dependency infos. The base infos come first, then the DVB
        /// and CMMB shared infos, then CMMB couplings for the radio bandwidth, the device type, and
        /// the per-offset array elements at indices 1, 2 and 3.
        /// </summary>
        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // DVBUtilities and CMMBUtilities take their arguments in different orders, so when
            // editing these calls check the order of the measurement, the resolver and the
            // dictionary.
            DVBUtilities.AddDependencyInfo(this, this._dependencyResolver, this.DataDictionary);
            CMMBUtilities.AddDependencyInfo(this._dependencyResolver, this.DataDictionary, this);
            // Couplings keyed on the Radio BW and Device Type parameters, built from the
            // dictionary alone.
            _dependencyResolver.Add(new CMMBAcprRadioBandwidthDepInfo(this.DataDictionary));
            _dependencyResolver.Add(new CMMBAcprDeviceTypeDepInfo(this.DataDictionary));
            // Only offset indices 1, 2 and 3 (letters B, C and D) get CMMB couplings, each for six
            // arrays: absolute limit, carrier-relative limit, fail condition, method, RRC filter
            // alpha, and the UI method array below. Offsets 0, 4 and 5 get none here.
            _dependencyResolver.Add(new CMMBOffsetB_AbsLimArrayCoupleDepInfo(this.OffsetAbsLimitBS[1], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetC_AbsLimArrayCoupleDepInfo(this.OffsetAbsLimitBS[2], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetD_AbsLimArrayCoupleDepInfo(this.OffsetAbsLimitBS[3], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetB_CarRelLimArrayCoupleDepInfo(this.CarRelativeLimitBS[1], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetC_CarRelLimArrayCoupleDepInfo(this.CarRelativeLimitBS[2], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetD_CarRelLimArrayCoupleDepInfo(this.CarRelativeLimitBS[3], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetB_LimFailConditionArrayCoupleDepInfo(this.OffsetFailConditionBS[1], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetC_LimFailConditionArrayCoupleDepInfo(this.OffsetFailConditionBS[2], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetD_LimFailConditionArrayCoupleDepInfo(this.OffsetFailConditionBS[3], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetB_MeasMethodArrayCoupleDepInfo(this.OffsetMethodBS[1], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetC_MeasMethodArrayCoupleDepInfo(this.OffsetMethodBS[2], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetD_MeasMethodArrayCoupleDepInfo(this.OffsetMethodBS[3], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetB_RRCFilterAlphaArrayCoupleDepInfo(this.OffsetFilterAlphaArrayBS[1], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetC_RRCFilterAlphaArrayCoupleDepInfo(this.OffsetFilterAlphaArrayBS[2], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetD_RRCFilterAlphaArrayCoupleDepInfo(this.OffsetFilterAlphaArrayBS[3], this.DataDictionary));

            // The UI method array is fetched by name. If the name is missing or of another type,
            // the as cast yields null and the indexing below throws.
            IEnumParameterArray offsetMethod_UI_Array = this.DataDictionary.SafeGet("AcpOffsetMethodArrayBS_UI") as IEnumParameterArray;
            // Indices 1–3 again, matching the B, C and D couplings registered above for the non-UI
            // method array.
            _dependencyResolver.Add(new CMMBOffsetB_MeasMethod_UI_ArrayCoupleDepInfo(offsetMethod_UI_Array[1], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetC_MeasMethod_UI_ArrayCoupleDepInfo(offsetMethod_UI_Array[2], this.DataDictionary));
            _dependencyResolver.Add(new CMMBOffsetD_MeasMethod_UI_ArrayCoupleDepInfo(offsetMethod_UI_Array[3], this.DataDictionary));
        }

        /// <summary>
        /// Calculates power in the adjacent channels.
        /// </summary>
        protected override void SpecialChPwrCalc()
        {
            // The table holds the carriers plus twelve offset slots, six below and six above, so
            // subtracting 12 leaves the carrier count. With 13 entries this is 1, which puts the
            // lower offsets at slots 0–5, the carrier at 6 and the upper offsets at 7–12.
            int numberOfChannels = m_acprEngine.ChannelParametersTable.Count - 12;

            // Assignment of the measurement results to the variables of ChPwrResults
            m_lowerChBAbsPwrReg = m_absPowerResults[4];
            // The upper slot is 5+n+2, which is 7+n. With n = 1 it is slot 8, the upper partner of
            // lower slot 4; both belong to offset index 1.
            m_upperChBAbsPwrReg = m_absPowerResults[5 + numberOfChannels + 2];
            // C pairs lower slot 3 with upper slot 8+n (offset index 2), and D pairs lower slot 2
            // with upper slot 9+n (offset index 3). With n = 1 the upper slots are 9 and 10.
            m_lowerChCAbsPwrReg = m_absPowerResults[3];
            m_upperChCAbsPwrReg = m_absPowerResults[5 + numberOfChannels + 3];
            m_lowerChDAbsPwrReg = m_absPowerResults[2];
            m_upperChDAbsPwrReg = m_absPowerResults[5 + numberOfChannels + 4];

            // Assignment of the measurement results to the variables of ChPwrResults
            m_lowerChBRelPwrReg = m_relPowerResults[4];
            m_upperChBRelPwrReg = m_relPowerResults[5 + numberOfChannels + 2];
            m_lowerChCRelPwrReg = m_relPowerResults[3];
            m_upperChCRelPwrReg = m_relPowerResults[5 + numberOfChannels + 3];
            m_lowerChDRelPwrReg = m_relPowerResults[2];
            m_upperChDRelPwrReg = m_relPowerResults[5 + numberOfChannels + 4];

            // Only an 8 MHz transmitter gets the extra processing. For every other combination the
            // result arrays keep the base values and only the snapshots above change.
            if (((CMMBModeParamStateFactory.enumRadioBW)(m_CMMBRadioBW.Value)) == CMMBModeParamStateFactory.enumRadioBW.BW_8
                && ((CMMBModeParamStateFactory.enumDeviceType)m_CMMBDeviceType.Value) == CMMBModeParamStateFactory.enumDeviceType.Transmitter
                )
            {
                // CalculateAbsPwrRMSValue receives the six offset-1-to-3 absolute values by value,
                // plus the carrier count. The register fields were filled before this call, so
                // they hold the values from before it.
                CalculateAbsPwrRMSValue(m_absPowerResults[2], m_absPowerResults[3], m_absPowerResults[4], m_absPowerResults[7 + numberOfChannels], m_absPowerResults[8 + numberOfChannels], m_absPowerResults[9 + numberOfChannels], numberOfChannels);
                // The six relative slots are recomputed as absolute minus m_referencePower, so
                // they match whatever the absolute slots hold after the call above. Example:
                // absolute -50.3 dBm with a reference of 10.1 dBm gives -60.4 dB.
                m_relPowerResults[2] = m_absPowerResults[2] - m_referencePower;
                m_relPowerResults[3] = m_absPowerResults[3] - m_referencePower;
                m_relPowerResults[4] = m_absPowerResults[4] - m_referencePower;
                m_relPowerResults[7 + numberOfChannels] = m_absPowerResults[7 + numberOfChannels] - m_referencePower;
                m_relPowerResults[8 + numberOfChannels] = m_absPowerResults[8 + numberOfChannels] - m_referencePower;
                m_relPowerResults[9 + numberOfChannels] = m_absPowerResults[9 + numberOfChannels] - m_referencePower;
            }
        }

        /// <summary>
        /// Creates displayable bar datas.
        /// </summary>
        /// <param name="numberOfChannel"></param>
        /// <param name="barDataCollection"></param>
        protected override void GetBarDataCollection(int numberOfChannel, System.Collections.Hashtable barDataCollection)
        {
            // The base fills the collection first. This override then replaces the keys 0–5 and
            // 6+n to 11+n, and it does so only for an 8 MHz transmitter.
            base.GetBarDataCollection(numberOfChannel, barDataCollection);
            RadioDevice paraDeviceSelection = RadioDevice.Base;

            // The device selection picks which m_numberOfCarriers entry gives the active carrier
            // count. The initial Base value is always overwritten here.
            paraDeviceSelection = (RadioDevice)m_deviceSelection.Value;
            double totalCarrierBandwidth = 0.0;
            // The loop sums the spacings of the active carriers. With one carrier of 8e6 the total
            // is 8e6; with two such carriers it is 16e6.
            for (int i = 0; i < m_numberOfCarriers[(int)paraDeviceSelection].Value; i++)
            {
                totalCarrierBandwidth += CarrierSpacing[i].Value;
            }
            // The two edges sit half the total span above and below center. With a center of 634e6
            // and a total of 8e6 they are 638e6 and 630e6.
            double firstCarrierCenterFreq = CenterFrequency.Value + totalCarrierBandwidth / 2.0;
            double lastCarrierCenterFreg = CenterFrequency.Value - totalCarrierBandwidth / 2.0;
            // Each guard anchor moves half a carrier spacing inward from an edge. One 8 MHz
            // carrier at 634e6 gives 638e6 - 4e6 = 634e6 and 630e6 + 4e6 = 634e6. Two carriers
            // give 638e6 for lowerGuardCenterFreq and 630e6 for upperGuardCenterFreq.
            double lowerGuardCenterFreq = firstCarrierCenterFreq - CarrierSpacing[m_numberOfCarriers[(int)paraDeviceSelection].Value - 1].Value / 2.0;
            double upperGuardCenterFreq = lastCarrierCenterFreg + CarrierSpacing[0].Value / 2.0;

            // Only this combination replaces the base bars. In every other case the collection
            // stays exactly as the base call left it.
            if (((CMMBModeParamStateFactory.enumRadioBW)(m_CMMBRadioBW.Value)) == CMMBModeParamStateFactory.enumRadioBW.BW_8
                && ((CMMBModeParamStateFactory.enumDeviceType)m_CMMBDeviceType.Value) == CMMBModeParamStateFactory.enumDeviceType.Transmitter)
            {
                #region 0Neg----1neg----2Neg----3neg----4neg----5neg---------|Center|-------5pos----4pos----3pos----2pos----1pos----0pos
                // For Channel D Negative
                ResultBarDataHolder barChDataHandlerNeg = new ResultBarDataHolder();
                // Negative-side key 0 is offset array index 5, which uses the Offset.F limit; keys
                // 1–5 step inward down to offset index 0.
                barChDataHandlerNeg.Index = 0;

                // Negative bars are placed below upperGuardCenterFreq. Example with an anchor of
                // 634e6, an offset of 40e6, an integration bandwidth of 7.512e6 and spacing[0] of
                // 8e6: CenterFreq gives 594e6; StartFreq subtracts a further half bandwidth,
                // giving 590.244e6; GapCenterFreq subtracts half a spacing, giving 590e6;
                // GapStartFreq does both, giving 586.244e6.
                switch (OffsetFreqDefine.Value)
                {
                    case OffsetFreqDefineType.CenterFreq:
                        barChDataHandlerNeg.xPosition = upperGuardCenterFreq - OffsetFrequency[5].Value;
                        break;
                    case OffsetFreqDefineType.StartFreq:
                        barChDataHandlerNeg.xPosition = upperGuardCenterFreq - (OffsetFrequency[5].Value + OffsetIntegrationBandWidth[5].Value / 2.0);
                        break;
                    case OffsetFreqDefineType.GapCenterFreq:
                        barChDataHandlerNeg.xPosition = upperGuardCenterFreq - CarrierSpacing[0].Value / 2.0 - OffsetFrequency[5].Value;
                        break;
                    case OffsetFreqDefineType.GapStartFreq:
                        barChDataHandlerNeg.xPosition = upperGuardCenterFreq - CarrierSpacing[0].Value / 2.0 - (OffsetFrequency[5].Value + OffsetIntegrationBandWidth[5].Value / 2.0);
                        break;
                }
                // The bar width is the integration bandwidth of the same offset index. The offset
                // bars use a 17 percent margin and the two guard bars use 12.
                barChDataHandlerNeg.IntegBw = OffsetIntegrationBandWidth[5].Value;
                barChDataHandlerNeg.MarginPercent = 17;
                barChDataHandlerNeg.LimitEnable = m_limitTest.Value;
                // The limit letter follows the offset index: indices 0–5 map to Offset.A–F. Only
                // the side argument differs between the two bars of a pair.
                barChDataHandlerNeg.LimitValue = CalculateOuterLimitValueInDbm(Offset.F, OffsetSideSelection.Neg);
                // Hashtable.Add throws on a key that is already present, and the base call may
                // have added this key, so it is removed first. Remove on a missing key does
                // nothing.
                barDataCollection.Remove(barChDataHandlerNeg.Index);
                // Any measurement type other than TPRef takes the PSD branch, so the readout is
                // either averaged absolute power in dBm or absolute PSD.
                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    barChDataHandlerNeg.ReadoutValue = m_averagedAbsResults[0];
                    barChDataHandlerNeg.ReadoutUnit = "dBm";
                }
                else
                {
                    barChDataHandlerNeg.ReadoutValue = m_absPsdResults[0];
                    // DBM_PER_HZ shows as dBm/Hz. Every other PSD unit value is labelled dBm/MHz.
                    barChDataHandlerNeg.ReadoutUnit = (PowerSpectralDensityUnit)(m_psdUnit.Value) == PowerSpectralDensityUnit.DBM_PER_HZ ? "dBm/Hz" : "dBm/MHz";
                }
                // The bar is shown only while the offset it represents is switched on.
                barChDataHandlerNeg.Visible = OffsetFrequencyState[5].Value;
                barDataCollection.Add(barChDataHandlerNeg.Index, barChDataHandlerNeg);

                // For Channel C Negative
                ResultBarDataHolder barChCDataHandlerNeg = new ResultBarDataHolder();
                // Key 1 is offset index 4 and uses the Offset.E limit. Its TPRef readout comes
                // from averaged slot 1.
                barChCDataHandlerNeg.Index = 1;

                switch (OffsetFreqDefine.Value)
                {
                    case OffsetFreqDefineType.CenterFreq:
                        barChCDataHandlerNeg.xPosition = upperGuardCenterFreq - OffsetFrequency[4].Value;
                        break;
                    case OffsetFreqDefineType.StartFreq:
                        barChCDataHandlerNeg.xPosition = upperGuardCenterFreq - (OffsetFrequency[4].Value + OffsetIntegrationBandWidth[4].Value / 2.0);
                        break;
                    case OffsetFreqDefineType.GapCenterFreq:
                        barChCDataHandlerNeg.xPosition = upperGuardCenterFreq - CarrierSpacing[0].Value / 2.0 - OffsetFrequency[4].Value;
                        break;
                    case OffsetFreqDefineType.GapStartFreq:
                        barChCDataHandlerNeg.xPosition = upperGuardCenterFreq - CarrierSpacing[0].Value / 2.0 - (OffsetFrequency[4].Value + OffsetIntegrationBandWidth[4].Value / 2.0);
                        break;
                }
                barChCDataHandlerNeg.IntegBw = OffsetIntegrationBandWidth[4].Value;
                barChCDataHandlerNeg.MarginPercent = 17;
                barChCDataHandlerNeg.LimitEnable = m_limitTest.Value;
                barChCDataHandlerNeg.LimitValue = CalculateOuterLimitValueInDbm(Offset.E, OffsetSideSelection.Neg);
                barDataCollection.Remove(barChCDataHandlerNeg.Index);
                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    // Averaged absolute result for lower slot 1, the offset-4 position.
                    barChCDataHandlerNeg.ReadoutValue = m_averagedAbsResults[1];
                    barChCDataHandlerNeg.ReadoutUnit = "dBm";
                }
                else
                {
                    barChCDataHandlerNeg.ReadoutValue = m_absPsdResults[1];
                    barChCDataHandlerNeg.ReadoutUnit = (PowerSpectralDensityUnit)(m_psdUnit.Value) == PowerSpectralDensityUnit.DBM_PER_HZ ? "dBm/Hz" : "dBm/MHz";
                }
                barChCDataHandlerNeg.Visible = OffsetFrequencyState[4].Value;
                barDataCollection.Add(barChCDataHandlerNeg.Index, barChCDataHandlerNeg);

                // For Channel B Negative
                ResultBarDataHolder barChBDataHandlerNeg = new ResultBarDataHolder();
                // Key 2 is offset index 3 and uses the Offset.D limit. Its TPRef readout uses the
                // register copied from m_absPowerResults[2], not the averaged array.
                barChBDataHandlerNeg.Index = 2;

                switch (OffsetFreqDefine.Value)
                {
                    case OffsetFreqDefineType.CenterFreq:
                        barChBDataHandlerNeg.xPosition = upperGuardCenterFreq - OffsetFrequency[3].Value;
                        break;
                    case OffsetFreqDefineType.StartFreq:
                        barChBDataHandlerNeg.xPosition = upperGuardCenterFreq - (OffsetFrequency[3].Value + OffsetIntegrationBandWidth[3].Value / 2.0);
                        break;
                    case OffsetFreqDefineType.GapCenterFreq:
                        barChBDataHandlerNeg.xPosition = upperGuardCenterFreq - CarrierSpacing[0].Value / 2.0 - OffsetFrequency[3].Value;
                        break;
                    case OffsetFreqDefineType.GapStartFreq:
                        barChBDataHandlerNeg.xPosition = upperGuardCenterFreq - CarrierSpacing[0].Value / 2.0 - (OffsetFrequency[3].Value + OffsetIntegrationBandWidth[3].Value / 2.0);
                        break;
                }
                barChBDataHandlerNeg.IntegBw = OffsetIntegrationBandWidth[3].Value;
                barChBDataHandlerNeg.MarginPercent = 17;
                barChBDataHandlerNeg.LimitEnable = m_limitTest.Value;
                barChBDataHandlerNeg.LimitValue = CalculateOuterLimitValueInDbm(Offset.D, OffsetSideSelection.Neg);
                barDataCollection.Remove(barChBDataHandlerNeg.Index);
                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    // m_lowerChDAbsPwrReg is the snapshot of slot 2, so the bar key and the result
                    // slot agree.
                    barChBDataHandlerNeg.ReadoutValue = m_lowerChDAbsPwrReg;
                    barChBDataHandlerNeg.ReadoutUnit = "dBm";
                }
                else
                {
                    barChBDataHandlerNeg.ReadoutValue = m_absPsdResults[2];
                    barChBDataHandlerNeg.ReadoutUnit = (PowerSpectralDensityUnit)(m_psdUnit.Value) == PowerSpectralDensityUnit.DBM_PER_HZ ? "dBm/Hz" : "dBm/MHz";
                }
                barChBDataHandlerNeg.Visible = OffsetFrequencyState[3].Value;
                barDataCollection.Add(barChBDataHandlerNeg.Index, barChBDataHandlerNeg);

                // For Channel 9M Negative
                ResultBarDataHolder barCh9MDataHandlerNeg = new ResultBarDataHolder();
                // Key 3 is offset index 2 and uses the Offset.C limit. Its TPRef readout is the
                // register copied from slot 3.
                barCh9MDataHandlerNeg.Index = 3;
                switch (OffsetFreqDefine.Value)
                {
                    case OffsetFreqDefineType.CenterFreq:
                        barCh9MDataHandlerNeg.xPosition = upperGuardCenterFreq - OffsetFrequency[2].Value;
                        break;
                    case OffsetFreqDefineType.StartFreq:
                        barCh9MDataHandlerNeg.xPosition = upperGuardCenterFreq - (OffsetFrequency[2].Value + OffsetIntegrationBandWidth[2].Value / 2.0);
                        break;
                    case OffsetFreqDefineType.GapCenterFreq:
                        barCh9MDataHandlerNeg.xPosition = upperGuardCenterFreq - CarrierSpacing[0].Value / 2.0 - OffsetFrequency[2].Value;
                        break;
                    case OffsetFreqDefineType.GapStartFreq:
                        barCh9MDataHandlerNeg.xPosition = upperGuardCenterFreq - CarrierSpacing[0].Value / 2.0 - (OffsetFrequency[2].Value + OffsetIntegrationBandWidth[2].Value / 2.0);
                        break;
                }
                barCh9MDataHandlerNeg.IntegBw = OffsetIntegrationBandWidth[2].Value;
                barCh9MDataHandlerNeg.MarginPercent = 17;
                barCh9MDataHandlerNeg.LimitEnable = m_limitTest.Value;
                barCh9MDataHandlerNeg.LimitValue = CalculateOuterLimitValueInDbm(Offset.C, OffsetSideSelection.Neg);
                barDataCollection.Remove(barCh9MDataHandlerNeg.Index);
                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    // The register snapshot of m_absPowerResults[3], filled by SpecialChPwrCalc.
                    barCh9MDataHandlerNeg.ReadoutValue = m_lowerChCAbsPwrReg;
                    barCh9MDataHandlerNeg.ReadoutUnit = "dBm";
                }
                else
                {
                    barCh9MDataHandlerNeg.ReadoutValue = m_absPsdResults[3];
                    barCh9MDataHandlerNeg.ReadoutUnit = (PowerSpectralDensityUnit)(m_psdUnit.Value) == PowerSpectralDensityUnit.DBM_PER_HZ ? "dBm/Hz" : "dBm/MHz";
                }
                barCh9MDataHandlerNeg.Visible = OffsetFrequencyState[2].Value;
                barDataCollection.Add(barCh9MDataHandlerNeg.Index, barCh9MDataHandlerNeg);

                // For Channel 8M Negative
                ResultBarDataHolder barCh8MDataHandlerNeg = new ResultBarDataHolder();
                // Key 4 is offset index 1 and uses the Offset.B limit. Its TPRef readout is the
                // register copied from slot 4.
                barCh8MDataHandlerNeg.Index = 4;

                switch (OffsetFreqDefine.Value)
                {
                    case OffsetFreqDefineType.CenterFreq:
                        barCh8MDataHandlerNeg.xPosition = upperGuardCenterFreq - OffsetFrequency[1].Value;
                        break;
                    case OffsetFreqDefineType.StartFreq:
                        barCh8MDataHandlerNeg.xPosition = upperGuardCenterFreq - (OffsetFrequency[1].Value + OffsetIntegrationBandWidth[1].Value / 2.0);
                        break;
                    case OffsetFreqDefineType.GapCenterFreq:
                        barCh8MDataHandlerNeg.xPosition = upperGuardCenterFreq - CarrierSpacing[0].Value / 2.0 - OffsetFrequency[1].Value;
                        break;
                    case OffsetFreqDefineType.GapStartFreq:
                        barCh8MDataHandlerNeg.xPosition = upperGuardCenterFreq - CarrierSpacing[0].Value / 2.0 - (OffsetFrequency[1].Value + OffsetIntegrationBandWidth[1].Value / 2.0);
                        break;
                }
                barCh8MDataHandlerNeg.IntegBw = OffsetIntegrationBandWidth[1].Value;
                barCh8MDataHandlerNeg.MarginPercent = 17;
                barCh8MDataHandlerNeg.LimitEnable = m_limitTest.Value;
                barCh8MDataHandlerNeg.LimitValue = CalculateOuterLimitValueInDbm(Offset.B, OffsetSideSelection.Neg);
                barDataCollection.Remove(barCh8MDataHandlerNeg.Index);
                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    // The snapshot of m_absPowerResults[4], the lower offset-1 slot.
                    barCh8MDataHandlerNeg.ReadoutValue = m_lowerChBAbsPwrReg;
                    barCh8MDataHandlerNeg.ReadoutUnit = "dBm";
                }
                else
                {
                    barCh8MDataHandlerNeg.ReadoutValue = m_absPsdResults[4];
                    barCh8MDataHandlerNeg.ReadoutUnit = (PowerSpectralDensityUnit)(m_psdUnit.Value) == PowerSpectralDensityUnit.DBM_PER_HZ ? "dBm/Hz" : "dBm/MHz";
                }
                barCh8MDataHandlerNeg.Visible = OffsetFrequencyState[1].Value;
                barDataCollection.Add(barCh8MDataHandlerNeg.Index, barCh8MDataHandlerNeg);

                // For Channel Guard Negative
                ResultBarDataHolder barGuardDataHandlerNeg = new ResultBarDataHolder();
                // Key 5 is the innermost negative bar, offset index 0 with the Offset.A limit. It
                // is one of the two bars with a 12 percent margin.
                barGuardDataHandlerNeg.Index = 5;

                switch (OffsetFreqDefine.Value)
                {
                    case OffsetFreqDefineType.CenterFreq:
                        // With the transmitter default offset of 8e6 and one carrier at 634e6,
                        // CenterFreq places this bar at 626e6. StartFreq places it at 634e6 - (8e6
                        // + 3.756e6) = 622.244e6.
                        barGuardDataHandlerNeg.xPosition = upperGuardCenterFreq - OffsetFrequency[0].Value;
                        break;
                    case OffsetFreqDefineType.StartFreq:
                        barGuardDataHandlerNeg.xPosition = upperGuardCenterFreq - (OffsetFrequency[0].Value + OffsetIntegrationBandWidth[0].Value / 2.0);
                        break;
                    case OffsetFreqDefineType.GapCenterFreq:
                        barGuardDataHandlerNeg.xPosition = upperGuardCenterFreq - CarrierSpacing[0].Value / 2.0 - OffsetFrequency[0].Value;
                        break;
                    case OffsetFreqDefineType.GapStartFreq:
                        barGuardDataHandlerNeg.xPosition = upperGuardCenterFreq - CarrierSpacing[0].Value / 2.0 - (OffsetFrequency[0].Value + OffsetIntegrationBandWidth[0].Value / 2.0);
                        break;
                }
                barGuardDataHandlerNeg.IntegBw = OffsetIntegrationBandWidth[0].Value;
                barGuardDataHandlerNeg.MarginPercent = 12;
                barGuardDataHandlerNeg.LimitEnable = m_limitTest.Value;
                barGuardDataHandlerNeg.LimitValue = CalculateOuterLimitValueInDbm(Offset.A, OffsetSideSelection.Neg);
                barDataCollection.Remove(barGuardDataHandlerNeg.Index);
                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    // Averaged absolute result in lower slot 5, the same value SpecialOffsetCalc
                    // compares for the first adjacent power.
                    barGuardDataHandlerNeg.ReadoutValue = m_averagedAbsResults[5];
                    barGuardDataHandlerNeg.ReadoutUnit = "dBm";
                }
                else
                {
                    barGuardDataHandlerNeg.ReadoutValue = m_absPsdResults[5];
                    barGuardDataHandlerNeg.ReadoutUnit = (PowerSpectralDensityUnit)(m_psdUnit.Value) == PowerSpectralDensityUnit.DBM_PER_HZ ? "dBm/Hz" : "dBm/MHz";
                }
                barGuardDataHandlerNeg.Visible = OffsetFrequencyState[0].Value;
                barDataCollection.Add(barGuardDataHandlerNeg.Index, barGuardDataHandlerNeg);
                #endregion

                #region 0Neg----1neg----2Neg----3neg----4neg----5neg---------|Center|-------5pos----4pos----3pos----2pos----1pos----0pos
                // For Channel Guard Positive
                ResultBarDataHolder barGuardDataHandlerPos = new ResultBarDataHolder();
                // Upper keys begin at 6 plus the numberOfChannel argument; with one carrier this
                // is 7. The keys and the readout slots both come from that argument.
                barGuardDataHandlerPos.Index = 6 + numberOfChannel;
                switch (OffsetFreqDefine.Value)
                {
                    case OffsetFreqDefineType.CenterFreq:
                        // Positive bars are placed above lowerGuardCenterFreq. One carrier at
                        // 634e6 with an 8e6 offset gives 642e6 in CenterFreq mode.
                        barGuardDataHandlerPos.xPosition = lowerGuardCenterFreq + OffsetFrequency[0].Value;
                        break;
                    case OffsetFreqDefineType.StartFreq:
                        barGuardDataHandlerPos.xPosition = lowerGuardCenterFreq + (OffsetFrequency[0].Value + OffsetIntegrationBandWidth[0].Value / 2.0);
                        break;
                    case OffsetFreqDefineType.GapCenterFreq:
                        // The gap modes add half of the last active carrier's spacing, index
                        // m_numberOfCarriers - 1. For one carrier that is CarrierSpacing[0], so
                        // 634e6 + 4e6 + 8e6 = 646e6.
                        barGuardDataHandlerPos.xPosition = lowerGuardCenterFreq + CarrierSpacing[m_numberOfCarriers[(int)paraDeviceSelection].Value - 1].Value / 2.0 + OffsetFrequency[0].Value;
                        break;
                    case OffsetFreqDefineType.GapStartFreq:
                        barGuardDataHandlerPos.xPosition = lowerGuardCenterFreq + CarrierSpacing[m_numberOfCarriers[(int)paraDeviceSelection].Value - 1].Value / 2.0 + (OffsetFrequency[0].Value + OffsetIntegrationBandWidth[0].Value / 2.0);
                        break;
                }
                barGuardDataHandlerPos.IntegBw = OffsetIntegrationBandWidth[0].Value;
                barGuardDataHandlerPos.MarginPercent = 12;
                barGuardDataHandlerPos.LimitEnable = m_limitTest.Value;
                // Same Offset.A limit as the negative guard bar, evaluated for the positive side.
                barGuardDataHandlerPos.LimitValue = CalculateOuterLimitValueInDbm(Offset.A, OffsetSideSelection.Pos);
                barDataCollection.Remove(barGuardDataHandlerPos.Index);
                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    // Averaged absolute result in upper slot 6+n, the partner of lower slot 5.
                    barGuardDataHandlerPos.ReadoutValue = m_averagedAbsResults[6 + numberOfChannel];
                    barGuardDataHandlerPos.ReadoutUnit = "dBm";
                }
                else
                {
                    barGuardDataHandlerPos.ReadoutValue = m_absPsdResults[6 + numberOfChannel];
                    barGuardDataHandlerPos.ReadoutUnit = (PowerSpectralDensityUnit)(m_psdUnit.Value) == PowerSpectralDensityUnit.DBM_PER_HZ ? "dBm/Hz" : "dBm/MHz";
                }
                barGuardDataHandlerPos.Visible = OffsetFrequencyState[0].Value;
                barDataCollection.Add(barGuardDataHandlerPos.Index, barGuardDataHandlerPos);

                // For Channel 8M Positive
                ResultBarDataHolder barCh8MDataHandlerPos = new ResultBarDataHolder();
                // Key 7+n is offset index 1 and uses the Offset.B limit. Its TPRef readout is the
                // snapshot of m_absPowerResults[7+n].
                barCh8MDataHandlerPos.Index = 7 + numberOfChannel;
                switch (OffsetFreqDefine.Value)
                {
                    case OffsetFreqDefineType.CenterFreq:
                        barCh8MDataHandlerPos.xPosition = lowerGuardCenterFreq + OffsetFrequency[1].Value;
                        break;
                    case OffsetFreqDefineType.StartFreq:
                        barCh8MDataHandlerPos.xPosition = lowerGuardCenterFreq + (OffsetFrequency[1].Value + OffsetIntegrationBandWidth[1].Value / 2.0);
                        break;
                    case OffsetFreqDefineType.GapCenterFreq:
                        barCh8MDataHandlerPos.xPosition = lowerGuardCenterFreq + CarrierSpacing[m_numberOfCarriers[(int)paraDeviceSelection].Value - 1].Value / 2.0 + OffsetFrequency[1].Value;
                        break;
                    case OffsetFreqDefineType.GapStartFreq:
                        barCh8MDataHandlerPos.xPosition = lowerGuardCenterFreq + CarrierSpacing[m_numberOfCarriers[(int)paraDeviceSelection].Value - 1].Value / 2.0 + (OffsetFrequency[1].Value + OffsetIntegrationBandWidth[1].Value / 2.0);
                        break;
                }
                barCh8MDataHandlerPos.IntegBw = OffsetIntegrationBandWidth[1].Value;
                barCh8MDataHandlerPos.MarginPercent = 17;
                barCh8MDataHandlerPos.LimitEnable = m_limitTest.Value;
                barCh8MDataHandlerPos.LimitValue = CalculateOuterLimitValueInDbm(Offset.B, OffsetSideSelection.Pos);
                barDataCollection.Remove(barCh8MDataHandlerPos.Index);
                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    // The register filled from upper slot 5+n+2 in SpecialChPwrCalc, which equals
                    // this bar's key.
                    barCh8MDataHandlerPos.ReadoutValue = m_upperChBAbsPwrReg;
                    barCh8MDataHandlerPos.ReadoutUnit = "dBm";
                }
                else
                {
                    barCh8MDataHandlerPos.ReadoutValue = m_absPsdResults[7 + numberOfChannel];
                    barCh8MDataHandlerPos.ReadoutUnit = (PowerSpectralDensityUnit)(m_psdUnit.Value) == PowerSpectralDensityUnit.DBM_PER_HZ ? "dBm/Hz" : "dBm/MHz";
                }
                barCh8MDataHandlerPos.Visible = OffsetFrequencyState[1].Value;
                barDataCollection.Add(barCh8MDataHandlerPos.Index, barCh8MDataHandlerPos);

                // For Channel 9M Postive
                ResultBarDataHolder barCh9MDataHandlerPos = new ResultBarDataHolder();
                // Key 8+n is offset index 2 with the Offset.C limit, read from the snapshot of
                // slot 8+n.
                barCh9MDataHandlerPos.Index = 8 + numberOfChannel;
                switch (OffsetFreqDefine.Value)
                {
                    case OffsetFreqDefineType.CenterFreq:
                        barCh9MDataHandlerPos.xPosition = lowerGuardCenterFreq + OffsetFrequency[2].Value;
                        break;
                    case OffsetFreqDefineType.StartFreq:
                        barCh9MDataHandlerPos.xPosition = lowerGuardCenterFreq + (OffsetFrequency[2].Value + OffsetIntegrationBandWidth[2].Value / 2.0);
                        break;
                    case OffsetFreqDefineType.GapCenterFreq:
                        barCh9MDataHandlerPos.xPosition = lowerGuardCenterFreq + CarrierSpacing[m_numberOfCarriers[(int)paraDeviceSelection].Value - 1].Value / 2.0 + OffsetFrequency[2].Value;
                        break;
                    case OffsetFreqDefineType.GapStartFreq:
                        barCh9MDataHandlerPos.xPosition = lowerGuardCenterFreq + CarrierSpacing[m_numberOfCarriers[(int)paraDeviceSelection].Value - 1].Value / 2.0 + (OffsetFrequency[2].Value + OffsetIntegrationBandWidth[2].Value / 2.0);
                        break;
                }
                barCh9MDataHandlerPos.IntegBw = OffsetIntegrationBandWidth[2].Value;
                barCh9MDataHandlerPos.MarginPercent = 17;
                barCh9MDataHandlerPos.LimitEnable = m_limitTest.Value;
                barCh9MDataHandlerPos.LimitValue = CalculateOuterLimitValueInDbm(Offset.C, OffsetSideSelection.Pos);
                barDataCollection.Remove(barCh9MDataHandlerPos.Index);
                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    barCh9MDataHandlerPos.ReadoutValue = m_upperChCAbsPwrReg;
                    barCh9MDataHandlerPos.ReadoutUnit = "dBm";
                }
                else
                {
                    barCh9MDataHandlerPos.ReadoutValue = m_absPsdResults[8 + numberOfChannel];
                    barCh9MDataHandlerPos.ReadoutUnit = (PowerSpectralDensityUnit)(m_psdUnit.Value) == PowerSpectralDensityUnit.DBM_PER_HZ ? "dBm/Hz" : "dBm/MHz";
                }
                barCh9MDataHandlerPos.Visible = OffsetFrequencyState[2].Value;
                barDataCollection.Add(barCh9MDataHandlerPos.Index, barCh9MDataHandlerPos);

                // For Channel B Positive
                ResultBarDataHolder barChBDataHandlerPos = new ResultBarDataHolder();
                // Key 9+n is offset index 3 with the Offset.D limit, read from the snapshot of
                // slot 9+n.
                barChBDataHandlerPos.Index = 9 + numberOfChannel;
                switch (OffsetFreqDefine.Value)
                {
                    case OffsetFreqDefineType.CenterFreq:
                        barChBDataHandlerPos.xPosition = lowerGuardCenterFreq + OffsetFrequency[3].Value;
                        break;
                    case OffsetFreqDefineType.StartFreq:
                        barChBDataHandlerPos.xPosition = lowerGuardCenterFreq + (OffsetFrequency[3].Value + OffsetIntegrationBandWidth[3].Value / 2.0);
                        break;
                    case OffsetFreqDefineType.GapCenterFreq:
                        barChBDataHandlerPos.xPosition = lowerGuardCenterFreq + CarrierSpacing[m_numberOfCarriers[(int)paraDeviceSelection].Value - 1].Value / 2.0 + OffsetFrequency[3].Value;
                        break;
                    case OffsetFreqDefineType.GapStartFreq:
                        barChBDataHandlerPos.xPosition = lowerGuardCenterFreq + CarrierSpacing[m_numberOfCarriers[(int)paraDeviceSelection].Value - 1].Value / 2.0 + (OffsetFrequency[3].Value + OffsetIntegrationBandWidth[3].Value / 2.0);
                        break;
                }
                barChBDataHandlerPos.IntegBw = OffsetIntegrationBandWidth[3].Value;
                barChBDataHandlerPos.MarginPercent = 17;
                barChBDataHandlerPos.LimitEnable = m_limitTest.Value;
                barChBDataHandlerPos.LimitValue = CalculateOuterLimitValueInDbm(Offset.D, OffsetSideSelection.Pos);
                barDataCollection.Remove(barChBDataHandlerPos.Index);
                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    barChBDataHandlerPos.ReadoutValue = m_upperChDAbsPwrReg;
                    barChBDataHandlerPos.ReadoutUnit = "dBm";
                }
                else
                {
                    barChBDataHandlerPos.ReadoutValue = m_absPsdResults[9 + numberOfChannel];
                    barChBDataHandlerPos.ReadoutUnit = (PowerSpectralDensityUnit)(m_psdUnit.Value) == PowerSpectralDensityUnit.DBM_PER_HZ ? "dBm/Hz" : "dBm/MHz";
                }
                barChBDataHandlerPos.Visible = OffsetFrequencyState[3].Value;
                barDataCollection.Add(barChBDataHandlerPos.Index, barChBDataHandlerPos);

                // For Channel C Positive
                ResultBarDataHolder barChCDataHandlerPos = new ResultBarDataHolder();
                // Key 10+n is offset index 4 with the Offset.E limit. Like its negative partner,
                // it reads the averaged array directly.
                barChCDataHandlerPos.Index = 10 + numberOfChannel;
                switch (OffsetFreqDefine.Value)
                {
                    case OffsetFreqDefineType.CenterFreq:
                        barChCDataHandlerPos.xPosition = lowerGuardCenterFreq + OffsetFrequency[4].Value;
                        break;
                    case OffsetFreqDefineType.StartFreq:
                        barChCDataHandlerPos.xPosition = lowerGuardCenterFreq + (OffsetFrequency[4].Value + OffsetIntegrationBandWidth[4].Value / 2.0);
                        break;
                    case OffsetFreqDefineType.GapCenterFreq:
                        barChCDataHandlerPos.xPosition = lowerGuardCenterFreq + CarrierSpacing[m_numberOfCarriers[(int)paraDeviceSelection].Value - 1].Value / 2.0 + OffsetFrequency[4].Value;
                        break;
                    case OffsetFreqDefineType.GapStartFreq:
                        barChCDataHandlerPos.xPosition = lowerGuardCenterFreq + CarrierSpacing[m_numberOfCarriers[(int)paraDeviceSelection].Value - 1].Value / 2.0 + (OffsetFrequency[4].Value + OffsetIntegrationBandWidth[4].Value / 2.0);
                        break;
                }
                barChCDataHandlerPos.IntegBw = OffsetIntegrationBandWidth[4].Value;
                barChCDataHandlerPos.MarginPercent = 17;
                barChCDataHandlerPos.LimitEnable = m_limitTest.Value;
                barChCDataHandlerPos.LimitValue = CalculateOuterLimitValueInDbm(Offset.E, OffsetSideSelection.Pos);
                barDataCollection.Remove(barChCDataHandlerPos.Index);
                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    barChCDataHandlerPos.ReadoutValue = m_averagedAbsResults[10 + numberOfChannel];
                    barChCDataHandlerPos.ReadoutUnit = "dBm";
                }
                else
                {
                    barChCDataHandlerPos.ReadoutValue = m_absPsdResults[10 + numberOfChannel];
                    barChCDataHandlerPos.ReadoutUnit = (PowerSpectralDensityUnit)(m_psdUnit.Value) == PowerSpectralDensityUnit.DBM_PER_HZ ? "dBm/Hz" : "dBm/MHz";
                }
                barChCDataHandlerPos.Visible = OffsetFrequencyState[4].Value;
                barDataCollection.Add(barChCDataHandlerPos.Index, barChCDataHandlerPos);

                // For Channel D Positive
                ResultBarDataHolder barChDDataHandlerPos = new ResultBarDataHolder();
                // Key 11+n is offset index 5 with the Offset.F limit. With n carriers the table
                // has n+12 entries, so 11+n is its last slot.
                barChDDataHandlerPos.Index = 11 + numberOfChannel;
                switch (OffsetFreqDefine.Value)
                {
                    case OffsetFreqDefineType.CenterFreq:
                        barChDDataHandlerPos.xPosition = lowerGuardCenterFreq + OffsetFrequency[5].Value;
                        break;
                    case OffsetFreqDefineType.StartFreq:
                        barChDDataHandlerPos.xPosition = lowerGuardCenterFreq + (OffsetFrequency[5].Value + OffsetIntegrationBandWidth[5].Value / 2.0);
                        break;
                    case OffsetFreqDefineType.GapCenterFreq:
                        barChDDataHandlerPos.xPosition = lowerGuardCenterFreq + CarrierSpacing[m_numberOfCarriers[(int)paraDeviceSelection].Value - 1].Value / 2.0 + OffsetFrequency[5].Value;
                        break;
                    case OffsetFreqDefineType.GapStartFreq:
                        barChDDataHandlerPos.xPosition = lowerGuardCenterFreq + CarrierSpacing[m_numberOfCarriers[(int)paraDeviceSelection].Value - 1].Value / 2.0 + (OffsetFrequency[5].Value + OffsetIntegrationBandWidth[5].Value / 2.0);
                        break;
                }
                barChDDataHandlerPos.IntegBw = OffsetIntegrationBandWidth[5].Value;
                barChDDataHandlerPos.MarginPercent = 17;
                barChDDataHandlerPos.LimitEnable = m_limitTest.Value;
                barChDDataHandlerPos.LimitValue = CalculateOuterLimitValueInDbm(Offset.F, OffsetSideSelection.Pos);
                barDataCollection.Remove(barChDDataHandlerPos.Index);
                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    barChDDataHandlerPos.ReadoutValue = m_averagedAbsResults[11 + numberOfChannel];
                    barChDDataHandlerPos.ReadoutUnit = "dBm";
                }
                else
                {
                    barChDDataHandlerPos.ReadoutValue = m_absPsdResults[11 + numberOfChannel];
                    barChDDataHandlerPos.ReadoutUnit = (PowerSpectralDensityUnit)(m_psdUnit.Value) == PowerSpectralDensityUnit.DBM_PER_HZ ? "dBm/Hz" : "dBm/MHz";
                }
                barChDDataHandlerPos.Visible = OffsetFrequencyState[5].Value;
                barDataCollection.Add(barChDDataHandlerPos.Index, barChDDataHandlerPos);
                #endregion
            }
        }

        /// <summary>
        /// Calculating the limit results.
        /// </summary>
        protected override void SpecialOffsetCalc()
        {
            // Same carrier count as in SpecialChPwrCalc, used to locate the upper-side slots.
            int numberOfAdjChannel = m_acprEngine.ChannelParametersTable.Count - 12;

            // All three blocks below repeat this 8 MHz transmitter test. For any other combination
            // no adjacent values, flags or DTMB summaries are written, and the previous ones
            // remain.
            if (((CMMBModeParamStateFactory.enumRadioBW)(m_CMMBRadioBW.Value)) == CMMBModeParamStateFactory.enumRadioBW.BW_8
                    && ((CMMBModeParamStateFactory.enumDeviceType)m_CMMBDeviceType.Value) == CMMBModeParamStateFactory.enumDeviceType.Transmitter)
            {
                // First adjacent test: the guard pair, lower index 5 and upper index 6+n, checked
                // against the limits of Offset.A.
                OffsetResultsHolder holder = new OffsetResultsHolder();
                #region Setting offset holder for First Offset
                // The holder takes frequency and integration bandwidth from index 0 of
                // m_offsetFrequencyArrayCopy and m_offsetIntegrationBandwidthArrayCopy, and takes
                // its powers from slot 5 and slot 6+n (7 for one carrier).
                holder.OffsetFrequency = m_offsetFrequencyArrayCopy[0];
                holder.IntegBw = m_offsetIntegrationBandwidthArrayCopy[0];
                holder.LowerDBc = m_averagedRelResults[5];
                holder.LowerDBm = m_averagedAbsResults[5];
                holder.LowerRelPsdInDB = m_relPsdResults[5];
                holder.LowerAbsPsd = m_absPsdResults[5];
                holder.LowerRefPowerDBm = m_referencePowersInDbm[5];
                holder.LowerRefPsdDBmPerHz = m_referencePsdsInDbmPerHz[5];
                holder.LowerRefPsdDBmPerMHz = m_referencePsdsInDbmPerMHz[5];
                holder.UpperDBc = m_averagedRelResults[6 + numberOfAdjChannel];
                holder.UpperDBm = m_averagedAbsResults[6 + numberOfAdjChannel];
                holder.UpperRelPsdInDB = m_relPsdResults[6 + numberOfAdjChannel];
                holder.UpperAbsPsd = m_absPsdResults[6 + numberOfAdjChannel];
                holder.UpperRefPowerDBm = m_referencePowersInDbm[6 + numberOfAdjChannel];
                holder.UpperRefPsdDBmPerHz = m_referencePsdsInDbmPerHz[6 + numberOfAdjChannel];
                holder.UpperRefPsdDBmPerMHz = m_referencePsdsInDbmPerMHz[6 + numberOfAdjChannel];
                // The flag passes only if both the lower and the upper test pass. Because &&
                // short-circuits, the upper test does not run once the lower test fails.
                holder.Offset = Offset.A;
                holder.OffsetGroup = OffsetGroup.Offset;
                holder.PowerRefType = OffsetPowerRefType.RmsCarrier;
                holder.LowerReferenceCarrierIndices = this.ReferenceCarrierIndicesResults[5];
                holder.UpperReferenceCarrierIndices = this.ReferenceCarrierIndicesResults[6 + numberOfAdjChannel];
                // With the NoiseEquivalentBandwidth method the filter column reads "---".
                // Otherwise it shows ON or OFF from m_offsetMethodArrayCopy[0].
                if (((AclrEnum.MeasurementMethod)MeasurementMethod.Value) !=AclrEnum.MeasurementMethod.NoiseEquivalentBandwidth)
                {
                    if (m_offsetMethodArrayCopy[0])
                    {
                        holder.Filter = "ON";
                    }
                    else
                    {
                        holder.Filter = "OFF";
                    }
                }
                else
                {
                    holder.Filter = "---";
                }
                #endregion Setting offset holder for First Offset
                // Tolerance limit test
                (m_firstAdjPassFailLimit).Value = DoLimitTestOuter(Offset.A, holder, UpperLowerSelection.Lower) && DoLimitTestOuter(Offset.A, holder, UpperLowerSelection.Upper);
            }
            // This block runs on its own test, so it writes the second flag even when the first
            // block has already run for the same call.
            if (((CMMBModeParamStateFactory.enumRadioBW)(m_CMMBRadioBW.Value)) == CMMBModeParamStateFactory.enumRadioBW.BW_8
                    && ((CMMBModeParamStateFactory.enumDeviceType)m_CMMBDeviceType.Value) == CMMBModeParamStateFactory.enumDeviceType.Transmitter)
            {
                // The second adjacent test needs offsets 1, 2 and 3 all on. If any is off, the
                // flag is set to false without building a holder.
                if (this.OffsetFrequencyState[1].Value && this.OffsetFrequencyState[2].Value && this.OffsetFrequencyState[3].Value)
                {
                    OffsetResultsHolder holder = new OffsetResultsHolder();
                    #region Setting offset holder for Second Offset
                    // Frequency and bandwidth come from copy index 3, and the powers from lower
                    // slot 2 and upper slot 9+n, which are the offset-3 positions on both sides.
                    holder.OffsetFrequency = m_offsetFrequencyArrayCopy[3];
                    holder.IntegBw = m_offsetIntegrationBandwidthArrayCopy[3];
                    holder.LowerDBc = m_averagedRelResults[2];
                    holder.LowerDBm = m_averagedAbsResults[2];
                    holder.LowerRelPsdInDB = m_relPsdResults[2];
                    holder.LowerAbsPsd = m_absPsdResults[2];
                    holder.LowerRefPowerDBm = m_referencePowersInDbm[2];
                    holder.LowerRefPsdDBmPerHz = m_referencePsdsInDbmPerHz[2];
                    holder.LowerRefPsdDBmPerMHz = m_referencePsdsInDbmPerMHz[2];
                    holder.UpperDBc = m_averagedRelResults[9 + numberOfAdjChannel];
                    holder.UpperDBm = m_averagedAbsResults[9 + numberOfAdjChannel];
                    holder.UpperRelPsdInDB = m_relPsdResults[9 + numberOfAdjChannel];
                    holder.UpperAbsPsd = m_absPsdResults[9 + numberOfAdjChannel];
                    holder.UpperRefPowerDBm = m_referencePowersInDbm[9 + numberOfAdjChannel];
                    holder.UpperRefPsdDBmPerHz = m_referencePsdsInDbmPerHz[9 + numberOfAdjChannel];
                    holder.UpperRefPsdDBmPerMHz = m_referencePsdsInDbmPerMHz[9 + numberOfAdjChannel];
                    // The limits of Offset.D are used, matching the index-3 frequency
                    // and integration bandwidth copies above.
                    holder.Offset = Offset.D;
                    holder.OffsetGroup = OffsetGroup.Offset;
                    holder.PowerRefType = OffsetPowerRefType.RmsCarrier;
                    holder.LowerReferenceCarrierIndices = this.ReferenceCarrierIndicesResults[2];
                    holder.UpperReferenceCarrierIndices = this.ReferenceCarrierIndicesResults[9 + numberOfAdjChannel];
                    if (((AclrEnum.MeasurementMethod)MeasurementMethod.Value) !=AclrEnum.MeasurementMethod.NoiseEquivalentBandwidth)
                    {
                        // Only method index 3 decides ON or OFF here, whereas the DTMB summary
                        // below needs methods 1, 2 and 3 all on.
                        if (m_offsetMethodArrayCopy[3])
                        {
                            holder.Filter = "ON";
                        }
                        else
                        {
                            holder.Filter = "OFF";
                        }
                    }
                    else
                    {
                        holder.Filter = "---";
                    }
                    #endregion Setting offset holder for Second Offset

                    //Tolerance limit test
                    (m_secondAdjPassFailLimit).Value = DoLimitTestOuter(Offset.D, holder, UpperLowerSelection.Lower) && DoLimitTestOuter(Offset.D, holder, UpperLowerSelection.Upper);
                }
                else
                {
                    (m_secondAdjPassFailLimit).Value = false;
                }
            }

            // The first adjacent power takes the larger of the guard slots 5 and 6+n, and a tie
            // keeps the lower side. Example: -40.2 and -38.7 dBm give -38.7 dBm, and a 10 dBm
            // reference gives -48.7 dB. The second adjacent power comes from lower slot 4 alone.
            if (((CMMBModeParamStateFactory.enumRadioBW)(m_CMMBRadioBW.Value)) == CMMBModeParamStateFactory.enumRadioBW.BW_8
                        && ((CMMBModeParamStateFactory.enumDeviceType)m_CMMBDeviceType.Value) == CMMBModeParamStateFactory.enumDeviceType.Transmitter)
            {
                //if BW is different, Carrier spacing will be different.
                if (m_averagedAbsResults[5] >= m_averagedAbsResults[6 + numberOfAdjChannel])
                {
                    (m_firstAdjABSPwr).Value = m_averagedAbsResults[5];
                    (m_firstAdjRelPwr).Value = m_averagedAbsResults[5] - m_referencePower;
                }
                else
                {
                    (m_firstAdjABSPwr).Value = m_averagedAbsResults[6 + numberOfAdjChannel];
                    (m_firstAdjRelPwr).Value = m_averagedAbsResults[6 + numberOfAdjChannel] - m_referencePower;
                }
                (m_secondAdjABSPwr).Value = m_averagedAbsResults[4];
                (m_secondAdjRelPwr).Value = m_averagedRelResults[4];
                
                // Entry 0 summarizes the first adjacent power and entry 1 the second, each as
                // formatted strings.
                OffsetResultsHolderForDTMB[] tempOffsetForDTMB = new OffsetResultsHolderForDTMB[2];

                tempOffsetForDTMB[0] = new OffsetResultsHolderForDTMB();
                // When offset 0 is on, the values are formatted with two decimals: -38.7 becomes
                // "-38.70". Otherwise the two parameters are overwritten with -999 and every field
                // reads "---".
                if (this.OffsetFrequencyState[0].Value)
                {
                    tempOffsetForDTMB[0].AbsoluteDBm = (m_firstAdjABSPwr).Value.ToString("F2");
                    tempOffsetForDTMB[0].RelativeDBc = (m_firstAdjRelPwr).Value.ToString("F2");

                    // The filter column uses OffsetMethod[0], not m_offsetMethodArrayCopy[0] as
                    // the limit-test holder above does.
                    if (this.OffsetMethod[0].Value)
                    {
                        tempOffsetForDTMB[0].Filter = "ON";
                    }
                    else
                    {
                        tempOffsetForDTMB[0].Filter = "OFF";
                    }
                }
                else
                {
                    (m_firstAdjABSPwr).Value = -999;
                    (m_firstAdjRelPwr).Value = -999;

                    // The -999 written just above also reaches ScpiResult1 slots 28–29 and the
                    // ScpiResult3 limit rows for the first adjacent power.
                    tempOffsetForDTMB[0].AbsoluteDBm = "---";
                    tempOffsetForDTMB[0].RelativeDBc = "---";
                    tempOffsetForDTMB[0].Filter = "---";
                }
                // The second summary needs offsets 1, 2 and 3 all on, matching the gate on the
                // second limit test.
                tempOffsetForDTMB[1] = new OffsetResultsHolderForDTMB();
                if (this.OffsetFrequencyState[1].Value && this.OffsetFrequencyState[2].Value && this.OffsetFrequencyState[3].Value)
                {
                    tempOffsetForDTMB[1].AbsoluteDBm = (m_secondAdjABSPwr).Value.ToString("F2");
                    tempOffsetForDTMB[1].RelativeDBc = (m_secondAdjRelPwr).Value.ToString("F2");

                    // ON requires methods 1, 2 and 3 all true. For example, true, true and false
                    // gives "OFF".
                    if (this.OffsetMethod[1].Value && this.OffsetMethod[2].Value && this.OffsetMethod[3].Value)
                    {
                        tempOffsetForDTMB[1].Filter = "ON";
                    }
                    else
                    {
                        tempOffsetForDTMB[1].Filter = "OFF";
                    }
                }
                else
                {
                    (m_secondAdjABSPwr).Value = -999;
                    (m_secondAdjRelPwr).Value = -999;
                    // As with the first entry, the parameters now hold -999, which the SCPI result
                    // methods report.
                    tempOffsetForDTMB[1].AbsoluteDBm = "---";
                    tempOffsetForDTMB[1].RelativeDBc = "---";
                    tempOffsetForDTMB[1].Filter = "---";
                }
                // The whole two-entry array is replaced on every 8 MHz transmitter run.
                this.m_acpResultsHolder.OffsetResultsForDTMB = tempOffsetForDTMB;
            }
        }
        
        /// <summary>
        /// Method to add extra data in result SCPI query.
        /// </summary>
        /// <returns></returns>
        protected override double[] ScpiResult1()
        {
            int numberOfChannels = m_acprEngine.ChannelParametersTable.Count - 12;
            double[] results1;
            // The CMMB layout is used only with exactly one carrier (a table of 13 entries) at 8
            // MHz. Every other case returns the base array unchanged.
            if (numberOfChannels == 1
                && ((CMMBModeParamStateFactory.enumRadioBW)(m_CMMBRadioBW.Value)) == CMMBModeParamStateFactory.enumRadioBW.BW_8)
            {
                // Transmitter and default share one case, so any device value other than Exciter
                // gets the transmitter layout.
                switch ((CMMBModeParamStateFactory.enumDeviceType)m_CMMBDeviceType.Value)
                {
                    #region Transmitter
                    case CMMBModeParamStateFactory.enumDeviceType.Transmitter:
                    default:
                        // All 32 slots start at -999. If the measurement type is neither TPRef nor
                        // PSDRef, nothing overwrites them.
                        results1 = new double[32];
                        for (int i = 0; i < 32; i++)
                        {
                            results1[i] = -999;
                        }

                        if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                        {
                            // Slots 0 and 2 are fixed at 0.0, and slots 1 and 3 carry the total
                            // carrier power and the reference power.
                            results1[0] = 0.0;
                            results1[1] = m_totalCarrierPower;
                            results1[2] = 0.0;
                            results1[3] = m_referencePower;
                            // Slots 4–7 are the guard pair. With one carrier the upper partner is
                            // slot 7 of the result arrays.
                            results1[4] = m_averagedRelResults[5];                  //Guard
                            results1[5] = m_averagedAbsResults[5];
                            results1[6] = m_averagedRelResults[6 + numberOfChannels];
                            results1[7] = m_averagedAbsResults[6 + numberOfChannels];

                            // Slots 8–19 hold offsets 1, 2 and 3 as relative/absolute pairs, lower
                            // side then upper, taken from the register snapshots.
                            results1[8] = m_lowerChBRelPwrReg;                           //5MHz
                            results1[9] = m_lowerChBAbsPwrReg;
                            results1[10] = m_upperChBRelPwrReg;
                            results1[11] = m_upperChBAbsPwrReg;
                            results1[12] = m_lowerChCRelPwrReg;                          //7MHz
                            results1[13] = m_lowerChCAbsPwrReg;
                            results1[14] = m_upperChCRelPwrReg;
                            results1[15] = m_upperChCAbsPwrReg;
                            results1[16] = m_lowerChDRelPwrReg;                          //12MHz
                            results1[17] = m_lowerChDAbsPwrReg;
                            results1[18] = m_upperChDRelPwrReg;
                            results1[19] = m_upperChDAbsPwrReg;

                            // Slots 20–27 hold offsets 4 and 5 from lower slots 1 and 0 and upper
                            // slots 10+n and 11+n, which are 11 and 12 for one carrier.
                            results1[20] = m_averagedRelResults[1];                 //8MHz                                                                               
                            results1[21] = m_averagedAbsResults[1];
                            results1[22] = m_averagedRelResults[6 + numberOfChannels + 4];
                            results1[23] = m_averagedAbsResults[6 + numberOfChannels + 4];
                            results1[24] = m_averagedRelResults[0];                 //9MHz                                                                               
                            results1[25] = m_averagedAbsResults[0];
                            results1[26] = m_averagedRelResults[6 + numberOfChannels + 5];
                            results1[27] = m_averagedAbsResults[6 + numberOfChannels + 5];

                            // Slots 28–31 carry the adjacent-power parameters, which hold -999
                            // when SpecialOffsetCalc found their offsets off.
                            results1[28] = ((m_firstAdjRelPwr)).Value;                //2ndAltPwr
                            results1[29] = ((m_firstAdjABSPwr)).Value;
                            results1[30] = ((m_secondAdjRelPwr)).Value;              //3rdAltPwr
                            results1[31] = ((m_secondAdjABSPwr)).Value;
                        }
                        else if ((MeasurementType)m_measurementType.Value == MeasurementType.PSDRef)
                        {
                            // The PSD layout mirrors the TPRef one, with total carrier PSD and
                            // reference carrier PSD in slots 1 and 3.
                            results1[0] = 0.0;
                            results1[1] = m_totalCarrierPsd;
                            results1[2] = 0.0;
                            results1[3] = m_referenceCarrierPsd;
                            results1[4] = m_relPsdResults[5];                    //Guard
                            results1[5] = m_absPsdResults[5];
                            results1[6] = m_relPsdResults[6 + numberOfChannels];
                            results1[7] = m_absPsdResults[6 + numberOfChannels];

                            // For offsets 1–3 PSD reads the arrays directly: lower slots 4, 3 and
                            // 2 and upper slots 7+n, 8+n and 9+n, which are 8, 9 and 10 for one
                            // carrier.
                            results1[8] = m_relPsdResults[4];                    //5MHz
                            results1[9] = m_absPsdResults[4];
                            results1[10] = m_relPsdResults[6 + numberOfChannels + 1];
                            results1[11] = m_absPsdResults[6 + numberOfChannels + 1];
                            results1[12] = m_relPsdResults[3];                   //7MHz
                            results1[13] = m_absPsdResults[3];
                            results1[14] = m_relPsdResults[6 + numberOfChannels + 2];
                            results1[15] = m_absPsdResults[6 + numberOfChannels + 2];
                            results1[16] = m_relPsdResults[2];                   //12MHz
                            results1[17] = m_absPsdResults[2];
                            results1[18] = m_relPsdResults[6 + numberOfChannels + 3];
                            results1[19] = m_absPsdResults[6 + numberOfChannels + 3];

                            results1[20] = m_relPsdResults[1];                 //8MHz                                                                               
                            results1[21] = m_absPsdResults[1];
                            results1[22] = m_relPsdResults[6 + numberOfChannels + 4];
                            results1[23] = m_absPsdResults[6 + numberOfChannels + 4];
                            results1[24] = m_relPsdResults[0];                 //9MHz                                                                               
                            results1[25] = m_absPsdResults[0];
                            results1[26] = m_relPsdResults[6 + numberOfChannels + 5];
                            results1[27] = m_absPsdResults[6 + numberOfChannels + 5];

                            // No adjacent values are reported in PSD mode.
                            results1[28] = -999;                //2ndAltPwr
                            results1[29] = -999;
                            results1[30] = -999;              //3rdAltPwr
                            results1[31] = -999;
                        }
                        break;
                    #endregion

                    #region Exciter
                    // The exciter layout uses the same slots, but it reads the averaged arrays for
                    // offsets 1–3 instead of the register snapshots.
                    case CMMBModeParamStateFactory.enumDeviceType.Exciter:
                        results1 = new double[32];
                        for (int i = 0; i < 32; i++)
                        {
                            results1[i] = -999;
                        }

                        if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                        {
                            results1[0] = 0.0;
                            results1[1] = m_totalCarrierPower;
                            results1[2] = 0.0;
                            results1[3] = m_referencePower;
                            results1[4] = m_averagedRelResults[5];                  //Guard
                            results1[5] = m_averagedAbsResults[5];
                            results1[6] = m_averagedRelResults[6 + numberOfChannels];
                            results1[7] = m_averagedAbsResults[6 + numberOfChannels];

                            // Lower slot 4 and upper slot 7+n, the offset-1 pair, read directly
                            // from the averaged arrays.
                            results1[8] = m_averagedRelResults[4];                  //8MHz 
                            results1[9] = m_averagedAbsResults[4];
                            results1[10] = m_averagedRelResults[6 + numberOfChannels + 1];
                            results1[11] = m_averagedAbsResults[6 + numberOfChannels + 1];
                            results1[12] = m_averagedRelResults[3];                 //9MHz 
                            results1[13] = m_averagedAbsResults[3];
                            results1[14] = m_averagedRelResults[6 + numberOfChannels + 2];
                            results1[15] = m_averagedAbsResults[6 + numberOfChannels + 2];

                            results1[16] = m_averagedRelResults[2];                 //10MHz 
                            results1[17] = m_averagedAbsResults[2];
                            results1[18] = m_averagedRelResults[6 + numberOfChannels + 3];
                            results1[19] = m_averagedAbsResults[6 + numberOfChannels + 3];
                            results1[20] = m_averagedRelResults[1];                 //11MHz  
                            results1[21] = m_averagedAbsResults[1];
                            results1[22] = m_averagedRelResults[6 + numberOfChannels + 4];
                            results1[23] = m_averagedAbsResults[6 + numberOfChannels + 4];
                            results1[24] = m_averagedRelResults[0];                 //12MHz 
                            results1[25] = m_averagedAbsResults[0];
                            results1[26] = m_averagedRelResults[6 + numberOfChannels + 5];
                            results1[27] = m_averagedAbsResults[6 + numberOfChannels + 5];

                            // Slots 28–31 stay -999 for an exciter in both measurement types.
                            results1[28] = -999;                //2ndAltPwr
                            results1[29] = -999;
                            results1[30] = -999;              //3rdAltPwr
                            results1[31] = -999;
                        }
                        else if ((MeasurementType)m_measurementType.Value == MeasurementType.PSDRef)
                        {
                            // The exciter PSD layout is identical to the transmitter one apart
                            // from the trailing comments.
                            results1[0] = 0.0;
                            results1[1] = m_totalCarrierPsd;
                            results1[2] = 0.0;
                            results1[3] = m_referenceCarrierPsd;
                            results1[4] = m_relPsdResults[5];                    //Guard
                            results1[5] = m_absPsdResults[5];
                            results1[6] = m_relPsdResults[6 + numberOfChannels];
                            results1[7] = m_absPsdResults[6 + numberOfChannels];

                            results1[8] = m_relPsdResults[4];                    //8MHz 
                            results1[9] = m_absPsdResults[4];
                            results1[10] = m_relPsdResults[6 + numberOfChannels + 1];
                            results1[11] = m_absPsdResults[6 + numberOfChannels + 1];
                            results1[12] = m_relPsdResults[3];                   //9MHz 
                            results1[13] = m_absPsdResults[3];
                            results1[14] = m_relPsdResults[6 + numberOfChannels + 2];
                            results1[15] = m_absPsdResults[6 + numberOfChannels + 2];

                            results1[16] = m_relPsdResults[2];                   //10MHz 
                            results1[17] = m_absPsdResults[2];
                            results1[18] = m_relPsdResults[6 + numberOfChannels + 3];
                            results1[19] = m_absPsdResults[6 + numberOfChannels + 3];
                            results1[20] = m_relPsdResults[1];                 //11MHz  
                            results1[21] = m_absPsdResults[1];
                            results1[22] = m_relPsdResults[6 + numberOfChannels + 4];
                            results1[23] = m_absPsdResults[6 + numberOfChannels + 4];
                            results1[24] = m_relPsdResults[0];                 //12MHz 
                            results1[25] = m_absPsdResults[0];
                            results1[26] = m_relPsdResults[6 + numberOfChannels + 5];
                            results1[27] = m_absPsdResults[6 + numberOfChannels + 5];

                            results1[28] = -999;                //2ndAltPwr
                            results1[29] = -999;
                            results1[30] = -999;              //3rdAltPwr
                            results1[31] = -999;
                        }
                        break;
                    #endregion
                }
                // The conversion runs only on the CMMB path, after both device cases have filled
                // the array.
                ConvertNanToNegative999InArray(results1);
            }
            else
            {
                // Any other carrier count or bandwidth returns the base layout.
                results1 = base.ScpiResult1();
            }
            return results1;
        }

        /// <summary>
        /// Method to add extra data in result SCPI query.
        /// </summary>
        /// <returns></returns>
        protected override double[] ScpiResult2()
        {
            double[] results2;
            int numberOfChannels = m_acprEngine.ChannelParametersTable.Count - 12;
            // Unlike ScpiResult1, this layout needs only 8 MHz bandwidth, for any device type and
            // any carrier count.
            if (((CMMBModeParamStateFactory.enumRadioBW)(m_CMMBRadioBW.Value)) == CMMBModeParamStateFactory.enumRadioBW.BW_8)
            {
                #region Remote result format in spec define
                // All 48 slots start at -999, so unused carrier pairs and unknown measurement
                // types read -999.
                results2 = new double[48];
                for (int i = 0; i < 48; i++)
                {
                    results2[i] = -999;
                }

                if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                {
                    // Carrier i fills slots 2i and 2i+1 from result slot 6+i. Two carriers fill
                    // slots 0–3 from slots 6 and 7. To stay below slot 24, the carrier count must
                    // be at most 12.
                    for (int i = 0; i < numberOfChannels; i++)
                    {
                        results2[i * 2] = m_averagedRelResults[6 + i];
                        results2[i * 2 + 1] = m_averagedAbsResults[6 + i];
                    }
                    // Slots 24–27 are the guard pair: lower slot 5 and upper slot 6+n.
                    results2[24] = m_averagedRelResults[5];                     //GUARD
                    results2[25] = m_averagedAbsResults[5];

                    results2[26] = m_averagedRelResults[(6 + numberOfChannels)];//8MHz
                    results2[27] = m_averagedAbsResults[(6 + numberOfChannels)];

                    // Slots 28–39 take the register snapshots of offsets 1–3 for both device
                    // types.
                    results2[28] = m_lowerChBRelPwrReg;                         //5MHz
                    results2[29] = m_lowerChBAbsPwrReg;
                    results2[30] = m_upperChBRelPwrReg;
                    results2[31] = m_upperChBAbsPwrReg;
                    results2[32] = m_lowerChCRelPwrReg;                         //7MHz
                    results2[33] = m_lowerChCAbsPwrReg;
                    results2[34] = m_upperChCRelPwrReg;
                    results2[35] = m_upperChCAbsPwrReg;
                    results2[36] = m_lowerChDRelPwrReg;                         //12MHz
                    results2[37] = m_lowerChDAbsPwrReg;
                    results2[38] = m_upperChDRelPwrReg;
                    results2[39] = m_upperChDAbsPwrReg;

                    // Slots 40–47 carry offsets 4 and 5 from the averaged arrays.
                    results2[40] = m_averagedRelResults[1];                     //8MHz                                                                               
                    results2[41] = m_averagedAbsResults[1];
                    results2[42] = m_averagedRelResults[6 + numberOfChannels + 4];
                    results2[43] = m_averagedAbsResults[6 + numberOfChannels + 4];
                    results2[44] = m_averagedRelResults[0];                     //9MHz                                                                               
                    results2[45] = m_averagedAbsResults[0];
                    results2[46] = m_averagedRelResults[6 + numberOfChannels + 5];
                    results2[47] = m_averagedAbsResults[6 + numberOfChannels + 5];
                }
                else if ((MeasurementType)m_measurementType.Value == MeasurementType.PSDRef)
                {
                    // Same carrier packing as the TPRef branch, using the relative and absolute
                    // PSD arrays.
                    for (int i = 0; i < numberOfChannels; i++)
                    {
                        results2[i * 2] = m_relPsdResults[6 + i];
                        results2[i * 2 + 1] = m_absPsdResults[6 + i];
                    }
                    results2[24] = m_relPsdResults[5];                     //GUARD
                    results2[25] = m_absPsdResults[5];

                    results2[26] = m_relPsdResults[(6 + numberOfChannels)];//8MHz
                    results2[27] = m_absPsdResults[(6 + numberOfChannels)];

                    // The PSD path uses the arrays for offsets 1–3 rather than the register
                    // snapshots.
                    results2[28] = m_relPsdResults[4];                     //5MHz
                    results2[29] = m_absPsdResults[4];
                    results2[30] = m_relPsdResults[6 + numberOfChannels + 1];
                    results2[31] = m_absPsdResults[6 + numberOfChannels + 1];
                    results2[32] = m_relPsdResults[3];                     //7MHz
                    results2[33] = m_absPsdResults[3];
                    results2[34] = m_relPsdResults[6 + numberOfChannels + 2];
                    results2[35] = m_absPsdResults[6 + numberOfChannels + 2];
                    results2[36] = m_relPsdResults[2];                     //12MHz
                    results2[37] = m_absPsdResults[2];
                    results2[38] = m_relPsdResults[6 + numberOfChannels + 3];
                    results2[39] = m_absPsdResults[6 + numberOfChannels + 3];

                    results2[40] = m_relPsdResults[1];                     //8MHz                                                                               
                    results2[41] = m_absPsdResults[1];
                    results2[42] = m_relPsdResults[6 + numberOfChannels + 4];
                    results2[43] = m_absPsdResults[6 + numberOfChannels + 4];
                    results2[44] = m_relPsdResults[0];                     //9MHz                                                                               
                    results2[45] = m_absPsdResults[0];
                    results2[46] = m_relPsdResults[6 + numberOfChannels + 5];
                    results2[47] = m_absPsdResults[6 + numberOfChannels + 5];
                }
                // Applied to the whole 48-slot array, including the -999 defaults.
                ConvertNanToNegative999InArray(results2);
                #endregion
            }
            else
            {
                // At any bandwidth other than 8 MHz, the base layout is returned.
                results2 = base.ScpiResult2();
            }
            return results2;
        }

        /// <summary>
        /// Method to add extra data in result SCPI query.
        /// </summary>
        /// <returns></returns>
        protected override double[] ScpiResult3()
        {
            double[] results3;
            int numberOfChannels = m_acprEngine.ChannelParametersTable.Count - 12;
            // This layout needs only 8 MHz bandwidth. No carrier-count check is made, and no NaN
            // conversion is applied.
            if (((CMMBModeParamStateFactory.enumRadioBW)(m_CMMBRadioBW.Value)) == CMMBModeParamStateFactory.enumRadioBW.BW_8)
            {               
                switch ((CMMBModeParamStateFactory.enumDeviceType)m_CMMBDeviceType.Value)
                {
                    #region Transmitter
                    case CMMBModeParamStateFactory.enumDeviceType.Transmitter:
                    default:
                        // These gates decide whether the adjacent rows are tested: offset 0 alone
                        // for the first adjacent power, and offsets 1, 2 and 3 all on for the
                        // second.
                        bool paraOffsetSwitchfloatOffset1 = OffsetFrequencyState[0].Value; // open mask or not
                        bool paraOffsetSwitchfloatOffset2 = OffsetFrequencyState[1].Value && OffsetFrequencyState[2].Value && OffsetFrequencyState[3].Value;
                        #region Remote result format in spec define
                        // All 28 entries start at 1 and stay 1 if the measurement type is neither
                        // TPRef nor PSDRef.
                        results3 = new double[28];

                        for (int i = 0; i < 28; i++)
                        {
                            results3[i] = 1;
                        }

                        if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                        {
                            // Each offset k fills rows 4k to 4k+3: lower relative, lower absolute,
                            // upper relative, upper absolute. For k = 2 these are rows 8–11, from
                            // lower slot 3 and upper slot 8+n. The offset's on/off state is passed
                            // to LimitResult with each value.
                            results3[0] = LimitResult(OffsetFrequencyState[0].Value, m_averagedRelResults[5], CarRelativeLimit[0].Value); //m_averagedRelResults[5] is the carrier offset
                            results3[1] = LimitResult(OffsetFrequencyState[0].Value, m_averagedAbsResults[5], OffsetAbsLimit[0].Value);

                            results3[2] = LimitResult(OffsetFrequencyState[0].Value, m_averagedRelResults[(numberOfChannels + 6)], CarRelativeLimit[0].Value); //m_averagedRelResults[6] is carrier offset
                            results3[3] = LimitResult(OffsetFrequencyState[0].Value, m_averagedAbsResults[(numberOfChannels + 6)], OffsetAbsLimit[0].Value);

                            results3[4] = LimitResult(OffsetFrequencyState[1].Value, m_averagedRelResults[4], CarRelativeLimit[1].Value); //m_averagedRelResults[4] is the carrier offset0
                            results3[5] = LimitResult(OffsetFrequencyState[1].Value, m_averagedAbsResults[4], OffsetAbsLimit[1].Value);

                            results3[6] = LimitResult(OffsetFrequencyState[1].Value, m_averagedRelResults[(numberOfChannels + 7)], CarRelativeLimit[1].Value); //m_averagedRelResults[7] is num˜channels + 7 offset
                            results3[7] = LimitResult(OffsetFrequencyState[1].Value, m_averagedAbsResults[(numberOfChannels + 7)], OffsetAbsLimit[1].Value);

                            // Offset 2 is checked against limit index 2, from lower slot 3 and
                            // upper slot 8+n.
                            results3[8] = LimitResult(OffsetFrequencyState[2].Value, m_averagedRelResults[3], CarRelativeLimit[2].Value);
                            results3[9] = LimitResult(OffsetFrequencyState[2].Value, m_averagedAbsResults[3], OffsetAbsLimit[2].Value);

                            results3[10] = LimitResult(OffsetFrequencyState[2].Value, m_averagedRelResults[(numberOfChannels + 8)], CarRelativeLimit[2].Value);
                            results3[11] = LimitResult(OffsetFrequencyState[2].Value, m_averagedAbsResults[(numberOfChannels + 8)], OffsetAbsLimit[2].Value);

                            // Offset 3, from lower slot 2 and upper slot 9+n.
                            results3[12] = LimitResult(OffsetFrequencyState[3].Value, m_averagedRelResults[2], CarRelativeLimit[3].Value);
                            results3[13] = LimitResult(OffsetFrequencyState[3].Value, m_averagedAbsResults[2], OffsetAbsLimit[3].Value);

                            results3[14] = LimitResult(OffsetFrequencyState[3].Value, m_averagedRelResults[(numberOfChannels + 9)], CarRelativeLimit[3].Value);
                            results3[15] = LimitResult(OffsetFrequencyState[3].Value, m_averagedAbsResults[(numberOfChannels + 9)], OffsetAbsLimit[3].Value);

                            // Offset 4, which is off by default in both device presets.
                            results3[16] = LimitResult(OffsetFrequencyState[4].Value, m_averagedRelResults[1], CarRelativeLimit[4].Value);
                            results3[17] = LimitResult(OffsetFrequencyState[4].Value, m_averagedAbsResults[1], OffsetAbsLimit[4].Value);

                            results3[18] = LimitResult(OffsetFrequencyState[4].Value, m_averagedRelResults[(numberOfChannels + 10)], CarRelativeLimit[4].Value);
                            results3[19] = LimitResult(OffsetFrequencyState[4].Value, m_averagedAbsResults[(numberOfChannels + 10)], OffsetAbsLimit[4].Value);

                            // Offset 5, from lower slot 0 and upper slot 11+n.
                            results3[20] = LimitResult(OffsetFrequencyState[5].Value, m_averagedRelResults[0], CarRelativeLimit[5].Value);
                            results3[21] = LimitResult(OffsetFrequencyState[5].Value, m_averagedAbsResults[0], OffsetAbsLimit[5].Value);

                            results3[22] = LimitResult(OffsetFrequencyState[5].Value, m_averagedRelResults[(numberOfChannels + 11)], CarRelativeLimit[5].Value);
                            results3[23] = LimitResult(OffsetFrequencyState[5].Value, m_averagedAbsResults[(numberOfChannels + 11)], OffsetAbsLimit[5].Value);

                            // Rows 24–27 check the adjacent-power parameters: the first against
                            // offset-0 limits and the second against offset-1 limits.
                            results3[24] = LimitResult(paraOffsetSwitchfloatOffset1, (m_firstAdjRelPwr).Value, CarRelativeLimit[0].Value);
                            results3[25] = LimitResult(paraOffsetSwitchfloatOffset1, (m_firstAdjABSPwr).Value, OffsetAbsLimit[0].Value);
                            results3[26] = LimitResult(paraOffsetSwitchfloatOffset2, (m_secondAdjRelPwr).Value, CarRelativeLimit[1].Value);
                            results3[27] = LimitResult(paraOffsetSwitchfloatOffset2, (m_secondAdjABSPwr).Value, OffsetAbsLimit[1].Value);
                        }
                        else if ((MeasurementType)m_measurementType.Value == MeasurementType.PSDRef)
                        {
                            // In PSD mode relative values use PsdRelativeLimit, while absolute
                            // values still use OffsetAbsLimit.
                            results3[0] = LimitResult(OffsetFrequencyState[0].Value, m_relPsdResults[5], PsdRelativeLimit[0].Value);
                            results3[1] = LimitResult(OffsetFrequencyState[0].Value, m_absPsdResults[5], OffsetAbsLimit[0].Value);

                            results3[2] = LimitResult(OffsetFrequencyState[0].Value, m_relPsdResults[(numberOfChannels + 6)], PsdRelativeLimit[0].Value);
                            results3[3] = LimitResult(OffsetFrequencyState[0].Value, m_absPsdResults[(numberOfChannels + 6)], OffsetAbsLimit[0].Value);

                            results3[4] = LimitResult(OffsetFrequencyState[1].Value, m_relPsdResults[4], PsdRelativeLimit[1].Value);
                            results3[5] = LimitResult(OffsetFrequencyState[1].Value, m_absPsdResults[4], OffsetAbsLimit[1].Value);

                            results3[6] = LimitResult(OffsetFrequencyState[1].Value, m_relPsdResults[(numberOfChannels + 7)], PsdRelativeLimit[1].Value);
                            results3[7] = LimitResult(OffsetFrequencyState[1].Value, m_absPsdResults[(numberOfChannels + 7)], OffsetAbsLimit[1].Value);

                            results3[8] = LimitResult(OffsetFrequencyState[2].Value, m_relPsdResults[3], PsdRelativeLimit[2].Value);
                            results3[9] = LimitResult(OffsetFrequencyState[2].Value, m_absPsdResults[3], OffsetAbsLimit[2].Value);

                            results3[10] = LimitResult(OffsetFrequencyState[2].Value, m_relPsdResults[(numberOfChannels + 8)], PsdRelativeLimit[2].Value);
                            results3[11] = LimitResult(OffsetFrequencyState[2].Value, m_absPsdResults[(numberOfChannels + 8)], OffsetAbsLimit[2].Value);

                            results3[12] = LimitResult(OffsetFrequencyState[3].Value, m_relPsdResults[2], PsdRelativeLimit[3].Value);
                            results3[13] = LimitResult(OffsetFrequencyState[3].Value, m_absPsdResults[2], OffsetAbsLimit[3].Value);

                            results3[14] = LimitResult(OffsetFrequencyState[3].Value, m_relPsdResults[(numberOfChannels + 9)], PsdRelativeLimit[3].Value);
                            results3[15] = LimitResult(OffsetFrequencyState[3].Value, m_absPsdResults[(numberOfChannels + 9)], OffsetAbsLimit[3].Value);

                            results3[16] = LimitResult(OffsetFrequencyState[4].Value, m_relPsdResults[1], PsdRelativeLimit[4].Value);
                            results3[17] = LimitResult(OffsetFrequencyState[4].Value, m_absPsdResults[1], OffsetAbsLimit[4].Value);

                            results3[18] = LimitResult(OffsetFrequencyState[4].Value, m_relPsdResults[(numberOfChannels + 10)], PsdRelativeLimit[4].Value);
                            results3[19] = LimitResult(OffsetFrequencyState[4].Value, m_absPsdResults[(numberOfChannels + 10)], OffsetAbsLimit[4].Value);

                            results3[20] = LimitResult(OffsetFrequencyState[5].Value, m_relPsdResults[0], PsdRelativeLimit[5].Value);
                            results3[21] = LimitResult(OffsetFrequencyState[5].Value, m_absPsdResults[0], OffsetAbsLimit[5].Value);

                            results3[22] = LimitResult(OffsetFrequencyState[5].Value, m_relPsdResults[(numberOfChannels + 11)], PsdRelativeLimit[5].Value);
                            results3[23] = LimitResult(OffsetFrequencyState[5].Value, m_absPsdResults[(numberOfChannels + 11)], OffsetAbsLimit[5].Value);

                            // In PSD mode the adjacent rows are fixed at -999.
                            results3[24] = -999;
                            results3[25] = -999;
                            results3[26] = -999;
                            results3[27] = -999;
                        }
                        #endregion
                        break;
                    #endregion

                    #region Exciter
                    case CMMBModeParamStateFactory.enumDeviceType.Exciter:
                        #region Remote result format in spec define
                        // The exciter rows repeat the transmitter rows 0–23. This case has no
                        // default label, since the transmitter case takes every other device
                        // value.
                        results3 = new double[28];

                        for (int i = 0; i < 28; i++)
                        {
                            results3[i] = 1;
                        }

                        if ((MeasurementType)m_measurementType.Value == MeasurementType.TPRef)
                        {
                            results3[0] = LimitResult(OffsetFrequencyState[0].Value, m_averagedRelResults[5], CarRelativeLimit[0].Value); //m_averagedRelResults[5] is the carrier offset
                            results3[1] = LimitResult(OffsetFrequencyState[0].Value, m_averagedAbsResults[5], OffsetAbsLimit[0].Value);

                            results3[2] = LimitResult(OffsetFrequencyState[0].Value, m_averagedRelResults[(numberOfChannels + 6)], CarRelativeLimit[0].Value); //m_averagedRelResults[6] is carrier offset
                            results3[3] = LimitResult(OffsetFrequencyState[0].Value, m_averagedAbsResults[(numberOfChannels + 6)], OffsetAbsLimit[0].Value);

                            results3[4] = LimitResult(OffsetFrequencyState[1].Value, m_averagedRelResults[4], CarRelativeLimit[1].Value); //m_averagedRelResults[4] is the carrier offset
                            results3[5] = LimitResult(OffsetFrequencyState[1].Value, m_averagedAbsResults[4], OffsetAbsLimit[1].Value);

                            results3[6] = LimitResult(OffsetFrequencyState[1].Value, m_averagedRelResults[(numberOfChannels + 7)], CarRelativeLimit[1].Value); //m_averagedRelResults[7] is num˜channels + 7 offset
                            results3[7] = LimitResult(OffsetFrequencyState[1].Value, m_averagedAbsResults[(numberOfChannels + 7)], OffsetAbsLimit[1].Value);

                            results3[8] = LimitResult(OffsetFrequencyState[2].Value, m_averagedRelResults[3], CarRelativeLimit[2].Value);
                            results3[9] = LimitResult(OffsetFrequencyState[2].Value, m_averagedAbsResults[3], OffsetAbsLimit[2].Value);

                            results3[10] = LimitResult(OffsetFrequencyState[2].Value, m_averagedRelResults[(numberOfChannels + 8)], CarRelativeLimit[2].Value);
                            results3[11] = LimitResult(OffsetFrequencyState[2].Value, m_averagedAbsResults[(numberOfChannels + 8)], OffsetAbsLimit[2].Value);

                            results3[12] = LimitResult(OffsetFrequencyState[3].Value, m_averagedRelResults[2], CarRelativeLimit[3].Value);
                            results3[13] = LimitResult(OffsetFrequencyState[3].Value, m_averagedAbsResults[2], OffsetAbsLimit[3].Value);

                            results3[14] = LimitResult(OffsetFrequencyState[3].Value, m_averagedRelResults[(numberOfChannels + 9)], CarRelativeLimit[3].Value);
                            results3[15] = LimitResult(OffsetFrequencyState[3].Value, m_averagedAbsResults[(numberOfChannels + 9)], OffsetAbsLimit[3].Value);

                            results3[16] = LimitResult(OffsetFrequencyState[4].Value, m_averagedRelResults[1], CarRelativeLimit[4].Value);
                            results3[17] = LimitResult(OffsetFrequencyState[4].Value, m_averagedAbsResults[1], OffsetAbsLimit[4].Value);

                            results3[18] = LimitResult(OffsetFrequencyState[4].Value, m_averagedRelResults[(numberOfChannels + 10)], CarRelativeLimit[4].Value);
                            results3[19] = LimitResult(OffsetFrequencyState[4].Value, m_averagedAbsResults[(numberOfChannels + 10)], OffsetAbsLimit[4].Value);

                            results3[20] = LimitResult(OffsetFrequencyState[5].Value, m_averagedRelResults[0], CarRelativeLimit[5].Value);
                            results3[21] = LimitResult(OffsetFrequencyState[5].Value, m_averagedAbsResults[0], OffsetAbsLimit[5].Value);

                            results3[22] = LimitResult(OffsetFrequencyState[5].Value, m_averagedRelResults[(numberOfChannels + 11)], CarRelativeLimit[5].Value);
                            results3[23] = LimitResult(OffsetFrequencyState[5].Value, m_averagedAbsResults[(numberOfChannels + 11)], OffsetAbsLimit[5].Value);

                            // For an exciter, rows 24–27 are -999 in both measurement types.
                            results3[24] = -999;
                            results3[25] = -999;
                            results3[26] = -999;
                            results3[27] = -999;
                        }
                        else if ((MeasurementType)m_measurementType.Value == MeasurementType.PSDRef)
                        {
                            // The exciter PSD rows repeat the transmitter PSD rows.
                            results3[0] = LimitResult(OffsetFrequencyState[0].Value, m_relPsdResults[5], PsdRelativeLimit[0].Value);
                            results3[1] = LimitResult(OffsetFrequencyState[0].Value, m_absPsdResults[5], OffsetAbsLimit[0].Value);

                            results3[2] = LimitResult(OffsetFrequencyState[0].Value, m_relPsdResults[(numberOfChannels + 6)], PsdRelativeLimit[0].Value);
                            results3[3] = LimitResult(OffsetFrequencyState[0].Value, m_absPsdResults[(numberOfChannels + 6)], OffsetAbsLimit[0].Value);

                            results3[4] = LimitResult(OffsetFrequencyState[1].Value, m_relPsdResults[4], PsdRelativeLimit[1].Value);
                            results3[5] = LimitResult(OffsetFrequencyState[1].Value, m_absPsdResults[4], OffsetAbsLimit[1].Value);

                            results3[6] = LimitResult(OffsetFrequencyState[1].Value, m_relPsdResults[(numberOfChannels + 7)], PsdRelativeLimit[1].Value);
                            results3[7] = LimitResult(OffsetFrequencyState[1].Value, m_absPsdResults[(numberOfChannels + 7)], OffsetAbsLimit[1].Value);

                            results3[8] = LimitResult(OffsetFrequencyState[2].Value, m_relPsdResults[3], PsdRelativeLimit[2].Value);
                            results3[9] = LimitResult(OffsetFrequencyState[2].Value, m_absPsdResults[3], OffsetAbsLimit[2].Value);

                            results3[10] = LimitResult(OffsetFrequencyState[2].Value, m_relPsdResults[(numberOfChannels + 8)], PsdRelativeLimit[2].Value);
                            results3[11] = LimitResult(OffsetFrequencyState[2].Value, m_absPsdResults[(numberOfChannels + 8)], OffsetAbsLimit[2].Value);

                            results3[12] = LimitResult(OffsetFrequencyState[3].Value, m_relPsdResults[2], PsdRelativeLimit[3].Value);
                            results3[13] = LimitResult(OffsetFrequencyState[3].Value, m_absPsdResults[2], OffsetAbsLimit[3].Value);

                            results3[14] = LimitResult(OffsetFrequencyState[3].Value, m_relPsdResults[(numberOfChannels + 9)], PsdRelativeLimit[3].Value);
                            results3[15] = LimitResult(OffsetFrequencyState[3].Value, m_absPsdResults[(numberOfChannels + 9)], OffsetAbsLimit[3].Value);

                            results3[16] = LimitResult(OffsetFrequencyState[4].Value, m_relPsdResults[1], PsdRelativeLimit[4].Value);
                            results3[17] = LimitResult(OffsetFrequencyState[4].Value, m_absPsdResults[1], OffsetAbsLimit[4].Value);

                            results3[18] = LimitResult(OffsetFrequencyState[4].Value, m_relPsdResults[(numberOfChannels + 10)], PsdRelativeLimit[4].Value);
                            results3[19] = LimitResult(OffsetFrequencyState[4].Value, m_absPsdResults[(numberOfChannels + 10)], OffsetAbsLimit[4].Value);

                            results3[20] = LimitResult(OffsetFrequencyState[5].Value, m_relPsdResults[0], PsdRelativeLimit[5].Value);
                            results3[21] = LimitResult(OffsetFrequencyState[5].Value, m_absPsdResults[0], OffsetAbsLimit[5].Value);

                            results3[22] = LimitResult(OffsetFrequencyState[5].Value, m_relPsdResults[(numberOfChannels + 11)], PsdRelativeLimit[5].Value);
                            results3[23] = LimitResult(OffsetFrequencyState[5].Value, m_absPsdResults[(numberOfChannels + 11)], OffsetAbsLimit[5].Value);

                            results3[24] = -999;
                            results3[25] = -999;
                            results3[26] = -999;
                            results3[27] = -999;
                        }
                        #endregion
                        break;
                    #endregion
                }
            }
            else
            {
                // At any bandwidth other than 8 MHz, the base limit layout is returned.
                results3 = base.ScpiResult3();
            }
            return results3;
        }
        #endregion

        #region Event Hanlders
        /// <summary>
        /// Add accomplish after preset.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            // The base preset runs first, and both handlers are then replayed so that the CMMB
            // defaults overwrite its values. Each handler ends with AbortAndRestart, so a preset
            // issues two restarts.
            base.OnPresetted(sender, e);

            // Bandwidth is handled before device type. At 8 MHz both handlers write the same
            // device-type defaults, and at other bandwidths the device handler returns early.
            this.CMMBRadioBW_ValueChanged(this, EventArgs.Empty);
            this.CMMBDeviceType_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handles a Radio BW change by rewriting the dependent defaults and restarting the
        /// measurement.
        /// </summary>
        protected void CMMBRadioBW_ValueChanged(object sender, EventArgs e)
        {
            // Before CreateDataObjects runs, the fields are null. In that case the defaults are
            // skipped, but the restart below still happens.
            if (this.m_CMMBRadioBW != null && this.m_CMMBDeviceType != null)
            {
                // If a caller has already deferred resolution, that caller performs the Resolve.
                // Otherwise this handler defers, writes all defaults, and resolves once they are
                // in place.
                if (DependencyResolver.IsDeferResolve)
                {
                    this.SetMeasurementDefault_RadioBwChange_CMMB();                    
                }
                else
                {
                    DependencyResolver.DeferResolve();
                    this.SetMeasurementDefault_RadioBwChange_CMMB();
                    DependencyResolver.Resolve();
                }
            }
            // The restart runs on every call, whether or not defaults were written.
            this.AbortAndRestart();
        }

        /// <summary>
        /// Handles a Device Type change. Device-specific defaults exist only at 8 MHz.
        /// </summary>
        private void CMMBDeviceType_ValueChanged(object sender, EventArgs e)
        {
            if (this.m_CMMBRadioBW != null && this.m_CMMBDeviceType != null)
            {
                // At any other bandwidth there is nothing to rewrite, so the handler restarts and
                // returns, which keeps AbortAndRestart from being called a second time below.
                if (((CMMBModeParamStateFactory.enumRadioBW)(m_CMMBRadioBW.Value)) != CMMBModeParamStateFactory.enumRadioBW.BW_8)
                {
                    this.AbortAndRestart();
                    return;
                }
                // Same deferral pattern as the bandwidth handler.
                if (DependencyResolver.IsDeferResolve)
                {
                    this.SetMeasurementDefault_DeviceTypeChange_CMMB();                    
                }
                else
                {
                    DependencyResolver.DeferResolve();
                    this.SetMeasurementDefault_DeviceTypeChange_CMMB();
                    DependencyResolver.Resolve();
                }
            }
            this.AbortAndRestart();
        }

        /// <summary>
        /// Rewrites both DefaultValue and Value for each parameter, so the current setting and its
        /// default change together. BW_2 leaves everything unchanged except the reference carrier
        /// frequencies written at the end.
        /// </summary>
        private void SetMeasurementDefault_RadioBwChange_CMMB()
        {            
            switch ((CMMBModeParamStateFactory.enumRadioBW)(m_CMMBRadioBW.Value))
            {
                #region 2M
                // At 2 MHz no carrier or offset defaults are changed.
                case CMMBModeParamStateFactory.enumRadioBW.BW_2:
                    break;
                #endregion

                #region 8M
                case CMMBModeParamStateFactory.enumRadioBW.BW_8:
                    // At 8 MHz the device type selects the default set. Device values other than
                    // Transmitter and Exciter change nothing.
                    switch ((CMMBModeParamStateFactory.enumDeviceType)m_CMMBDeviceType.Value)
                    {

                        #region Transmitter
                        case CMMBModeParamStateFactory.enumDeviceType.Transmitter:
                            // The loop always writes 12 carrier slots, the constructor's default
                            // carrier count, whatever carrier count is active. Each slot gets 8e6
                            // spacing and a 7.512e6 noise bandwidth, leaving 0.244e6 on each side.
                            for (int i = 0; i < 12; i++)
                            {
                                CarrierSpacingBS[i].DefaultValue = 8e6;
                                CarrierSpacingBS[i].Value = 8e6;
                                CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 7.512e6;
                                CarrierMeasurementNoiseBandwidthBS[i].Value = 7.512e6;
                            }
                            // Offsets 0–3 are turned on and 4–5 off. That is the guard offset plus
                            // exactly the three offsets the second adjacent test needs.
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

                            // The offsets fall at one to four 8 MHz channel spacings (8, 16, 24
                            // and 32 MHz). The unused offsets 4 and 5 are set to 0.
                            OffsetFrequencyBS[0].DefaultValue = 8e6;
                            OffsetFrequencyBS[0].Value = 8e6;
                            OffsetFrequencyBS[1].DefaultValue = 16e6;
                            OffsetFrequencyBS[1].Value = 16e6;
                            OffsetFrequencyBS[2].DefaultValue = 24e6;
                            OffsetFrequencyBS[2].Value = 24e6;
                            OffsetFrequencyBS[3].DefaultValue = 32e6;
                            OffsetFrequencyBS[3].Value = 32e6;
                            OffsetFrequencyBS[4].DefaultValue = 0;
                            OffsetFrequencyBS[4].Value = 0;
                            OffsetFrequencyBS[5].DefaultValue = 0;
                            OffsetFrequencyBS[5].Value = 0;

                            // Every offset integrates over 7.512e6, the same as the carrier noise
                            // bandwidth.
                            OffsetIntegrationBandWidthBS[0].DefaultValue = 7.512e6;
                            OffsetIntegrationBandWidthBS[0].Value = 7.512e6;
                            OffsetIntegrationBandWidthBS[1].DefaultValue = 7.512e6;
                            OffsetIntegrationBandWidthBS[1].Value = 7.512e6;
                            OffsetIntegrationBandWidthBS[2].DefaultValue = 7.512e6;
                            OffsetIntegrationBandWidthBS[2].Value = 7.512e6;
                            OffsetIntegrationBandWidthBS[3].DefaultValue = 7.512e6;
                            OffsetIntegrationBandWidthBS[3].Value = 7.512e6;
                            OffsetIntegrationBandWidthBS[4].DefaultValue = 7.512e6;
                            OffsetIntegrationBandWidthBS[4].Value = 7.512e6;
                            OffsetIntegrationBandWidthBS[5].DefaultValue = 7.512e6;
                            OffsetIntegrationBandWidthBS[5].Value = 7.512e6;

                            // All six method flags default to false.
                            OffsetMethodBS[0].DefaultValue = false;
                            OffsetMethodBS[0].Value = false;
                            OffsetMethodBS[1].DefaultValue = false;
                            OffsetMethodBS[1].Value = false;
                            OffsetMethodBS[2].DefaultValue = false;
                            OffsetMethodBS[2].Value = false;
                            OffsetMethodBS[3].DefaultValue = false;
                            OffsetMethodBS[3].Value = false;
                            OffsetMethodBS[4].DefaultValue = false;
                            OffsetMethodBS[4].Value = false;
                            OffsetMethodBS[5].DefaultValue = false;
                            OffsetMethodBS[5].Value = false;

                            // The RRC filter alpha is 0.22 for every offset.
                            OffsetFilterAlphaArrayBS[0].DefaultValue = 0.22;
                            OffsetFilterAlphaArrayBS[0].Value = 0.22;
                            OffsetFilterAlphaArrayBS[1].DefaultValue = 0.22;
                            OffsetFilterAlphaArrayBS[1].Value = 0.22;
                            OffsetFilterAlphaArrayBS[2].DefaultValue = 0.22;
                            OffsetFilterAlphaArrayBS[2].Value = 0.22;
                            OffsetFilterAlphaArrayBS[3].DefaultValue = 0.22;
                            OffsetFilterAlphaArrayBS[3].Value = 0.22;
                            OffsetFilterAlphaArrayBS[4].DefaultValue = 0.22;
                            OffsetFilterAlphaArrayBS[4].Value = 0.22;
                            OffsetFilterAlphaArrayBS[5].DefaultValue = 0.22;
                            OffsetFilterAlphaArrayBS[5].Value = 0.22;

                            // The absolute limit is 11.14 for the four active offsets and 50.00
                            // for the two inactive ones.
                            OffsetAbsLimitBS[0].DefaultValue = 11.14;
                            OffsetAbsLimitBS[0].Value = 11.14;
                            OffsetAbsLimitBS[1].DefaultValue = 11.14;
                            OffsetAbsLimitBS[1].Value = 11.14;
                            OffsetAbsLimitBS[2].DefaultValue = 11.14;
                            OffsetAbsLimitBS[2].Value = 11.14;
                            OffsetAbsLimitBS[3].DefaultValue = 11.14;
                            OffsetAbsLimitBS[3].Value = 11.14;
                            OffsetAbsLimitBS[4].DefaultValue = 50.00;
                            OffsetAbsLimitBS[4].Value = 50.00;
                            OffsetAbsLimitBS[5].DefaultValue = 50.00;
                            OffsetAbsLimitBS[5].Value = 50.00;

                            // Relative limits: -45 for the guard offset, -60 for offsets 1–3, and
                            // 50 for 4–5.
                            CarRelativeLimitBS[0].DefaultValue = -45.00;
                            CarRelativeLimitBS[0].Value = -45.00;
                            CarRelativeLimitBS[1].DefaultValue = -60.00;
                            CarRelativeLimitBS[1].Value = -60.00;
                            CarRelativeLimitBS[2].DefaultValue = -60.00;
                            CarRelativeLimitBS[2].Value = -60.00;
                            CarRelativeLimitBS[3].DefaultValue = -60.00;
                            CarRelativeLimitBS[3].Value = -60.00;
                            CarRelativeLimitBS[4].DefaultValue = 50.00;
                            CarRelativeLimitBS[4].Value = 50.00;
                            CarRelativeLimitBS[5].DefaultValue = 50.00;
                            CarRelativeLimitBS[5].Value = 50.00;

                            // Fail conditions: Or for the guard, And for offsets 1–3, and Relative
                            // for 4–5.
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

                            // The outermost active offset plus half its bandwidth, 32e6 + 3.756e6
                            // = 35.756e6, fits inside the ±36e6 that a 72 MHz span covers around
                            // the center.
                            Span.DefaultValue = 72e6;
                            Span.Value = 72e6;
                            break;
                        #endregion

                        #region Exciter
                        // The exciter set enables only the guard offset.
                        case CMMBModeParamStateFactory.enumDeviceType.Exciter:
                            for (int i = 0; i < 12; i++)
                            {
                                CarrierSpacingBS[i].DefaultValue = 8e6;
                                CarrierSpacingBS[i].Value = 8e6;
                                CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 7.512e6;
                                CarrierMeasurementNoiseBandwidthBS[i].Value = 7.512e6;
                            }
                            // Offsets 1–3 are off here. In ScpiResult3 their rows are then
                            // computed with a false state.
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

                            // Only offset 0 gets a frequency, 8e6; the rest are 0.
                            OffsetFrequencyBS[0].DefaultValue = 8e6;
                            OffsetFrequencyBS[0].Value = 8e6;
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

                            OffsetIntegrationBandWidthBS[0].DefaultValue = 7.512e6;
                            OffsetIntegrationBandWidthBS[0].Value = 7.512e6;
                            OffsetIntegrationBandWidthBS[1].DefaultValue = 7.512e6;
                            OffsetIntegrationBandWidthBS[1].Value = 7.512e6;
                            OffsetIntegrationBandWidthBS[2].DefaultValue = 7.512e6;
                            OffsetIntegrationBandWidthBS[2].Value = 7.512e6;
                            OffsetIntegrationBandWidthBS[3].DefaultValue = 7.512e6;
                            OffsetIntegrationBandWidthBS[3].Value = 7.512e6;
                            OffsetIntegrationBandWidthBS[4].DefaultValue = 7.512e6;
                            OffsetIntegrationBandWidthBS[4].Value = 7.512e6;
                            OffsetIntegrationBandWidthBS[5].DefaultValue = 7.512e6;
                            OffsetIntegrationBandWidthBS[5].Value = 7.512e6;

                            OffsetMethodBS[0].DefaultValue = false;
                            OffsetMethodBS[0].Value = false;
                            OffsetMethodBS[1].DefaultValue = false;
                            OffsetMethodBS[1].Value = false;
                            OffsetMethodBS[2].DefaultValue = false;
                            OffsetMethodBS[2].Value = false;
                            OffsetMethodBS[3].DefaultValue = false;
                            OffsetMethodBS[3].Value = false;
                            OffsetMethodBS[4].DefaultValue = false;
                            OffsetMethodBS[4].Value = false;
                            OffsetMethodBS[5].DefaultValue = false;
                            OffsetMethodBS[5].Value = false;

                            OffsetFilterAlphaArrayBS[0].DefaultValue = 0.22;
                            OffsetFilterAlphaArrayBS[0].Value = 0.22;
                            OffsetFilterAlphaArrayBS[1].DefaultValue = 0.22;
                            OffsetFilterAlphaArrayBS[1].Value = 0.22;
                            OffsetFilterAlphaArrayBS[2].DefaultValue = 0.22;
                            OffsetFilterAlphaArrayBS[2].Value = 0.22;
                            OffsetFilterAlphaArrayBS[3].DefaultValue = 0.22;
                            OffsetFilterAlphaArrayBS[3].Value = 0.22;
                            OffsetFilterAlphaArrayBS[4].DefaultValue = 0.22;
                            OffsetFilterAlphaArrayBS[4].Value = 0.22;
                            OffsetFilterAlphaArrayBS[5].DefaultValue = 0.22;
                            OffsetFilterAlphaArrayBS[5].Value = 0.22;

                            // The absolute limit is 50 on every offset.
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

                            // Relative limit -50 for the guard offset and 50 for all others.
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

                            // Every offset uses the Relative fail condition.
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

                            // 8e6 + 3.756e6 = 11.756e6 fits inside the ±12e6 of a 24 MHz span.
                            Span.DefaultValue = 24e6;
                            Span.Value = 24e6;
                            break;
                        #endregion

                        // Other device values leave the current settings unchanged.
                        default:
                            break;
                    }
                    break;
                #endregion

                // Bandwidth values other than BW_2 and BW_8 also leave the current settings
                // unchanged.
                default:
                    break;
            }

            // Reference carrier frequency slots 0 and 1 are set to 634e6 on every call, whatever
            // branch ran above.
            m_referenceCarrierFrequencyArray[0].DefaultValue = 634.0e6;
            m_referenceCarrierFrequencyArray[0].Value = 634.0e6;
            m_referenceCarrierFrequencyArray[1].DefaultValue = 634.0e6;
            m_referenceCarrierFrequencyArray[1].Value = 634.0e6;
        }

        /// <summary>
        /// Writes the device-type defaults without checking bandwidth itself. Its only caller here
        /// runs it only at 8 MHz.
        /// </summary>
        private void SetMeasurementDefault_DeviceTypeChange_CMMB()
        {            
            switch ((CMMBModeParamStateFactory.enumDeviceType)m_CMMBDeviceType.Value)
            {

                #region Transmitter
                // These transmitter values equal the 8 MHz transmitter branch of
                // SetMeasurementDefault_RadioBwChange_CMMB. Keep the two copies identical, or the
                // result depends on which parameter changed last.
                case CMMBModeParamStateFactory.enumDeviceType.Transmitter:
                    // As in the bandwidth method, all 12 carrier slots are written regardless of
                    // the active carrier count.
                    for (int i = 0; i < 12; i++)
                    {
                        CarrierSpacingBS[i].DefaultValue = 8e6;
                        CarrierSpacingBS[i].Value = 8e6;
                        CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 7.512e6;
                        CarrierMeasurementNoiseBandwidthBS[i].Value = 7.512e6;
                    }
                    // On/off states that feed the gates in SpecialOffsetCalc and ScpiResult3: 0–3
                    // on, 4–5 off.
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

                    // Offset frequencies of 8, 16, 24 and 32 MHz, which GetBarDataCollection
                    // places on either side of the guard anchors.
                    OffsetFrequencyBS[0].DefaultValue = 8e6;
                    OffsetFrequencyBS[0].Value = 8e6;
                    OffsetFrequencyBS[1].DefaultValue = 16e6;
                    OffsetFrequencyBS[1].Value = 16e6;
                    OffsetFrequencyBS[2].DefaultValue = 24e6;
                    OffsetFrequencyBS[2].Value = 24e6;
                    OffsetFrequencyBS[3].DefaultValue = 32e6;
                    OffsetFrequencyBS[3].Value = 32e6;
                    OffsetFrequencyBS[4].DefaultValue = 0;
                    OffsetFrequencyBS[4].Value = 0;
                    OffsetFrequencyBS[5].DefaultValue = 0;
                    OffsetFrequencyBS[5].Value = 0;

                    // An integration bandwidth of 7.512e6 for all six offsets, which also sets the
                    // bar widths.
                    OffsetIntegrationBandWidthBS[0].DefaultValue = 7.512e6;
                    OffsetIntegrationBandWidthBS[0].Value = 7.512e6;
                    OffsetIntegrationBandWidthBS[1].DefaultValue = 7.512e6;
                    OffsetIntegrationBandWidthBS[1].Value = 7.512e6;
                    OffsetIntegrationBandWidthBS[2].DefaultValue = 7.512e6;
                    OffsetIntegrationBandWidthBS[2].Value = 7.512e6;
                    OffsetIntegrationBandWidthBS[3].DefaultValue = 7.512e6;
                    OffsetIntegrationBandWidthBS[3].Value = 7.512e6;
                    OffsetIntegrationBandWidthBS[4].DefaultValue = 7.512e6;
                    OffsetIntegrationBandWidthBS[4].Value = 7.512e6;
                    OffsetIntegrationBandWidthBS[5].DefaultValue = 7.512e6;
                    OffsetIntegrationBandWidthBS[5].Value = 7.512e6;

                    // All offset method flags are false.
                    OffsetMethodBS[0].DefaultValue = false;
                    OffsetMethodBS[0].Value = false;
                    OffsetMethodBS[1].DefaultValue = false;
                    OffsetMethodBS[1].Value = false;
                    OffsetMethodBS[2].DefaultValue = false;
                    OffsetMethodBS[2].Value = false;
                    OffsetMethodBS[3].DefaultValue = false;
                    OffsetMethodBS[3].Value = false;
                    OffsetMethodBS[4].DefaultValue = false;
                    OffsetMethodBS[4].Value = false;
                    OffsetMethodBS[5].DefaultValue = false;
                    OffsetMethodBS[5].Value = false;

                    // Filter alpha 0.22 throughout.
                    OffsetFilterAlphaArrayBS[0].DefaultValue = 0.22;
                    OffsetFilterAlphaArrayBS[0].Value = 0.22;
                    OffsetFilterAlphaArrayBS[1].DefaultValue = 0.22;
                    OffsetFilterAlphaArrayBS[1].Value = 0.22;
                    OffsetFilterAlphaArrayBS[2].DefaultValue = 0.22;
                    OffsetFilterAlphaArrayBS[2].Value = 0.22;
                    OffsetFilterAlphaArrayBS[3].DefaultValue = 0.22;
                    OffsetFilterAlphaArrayBS[3].Value = 0.22;
                    OffsetFilterAlphaArrayBS[4].DefaultValue = 0.22;
                    OffsetFilterAlphaArrayBS[4].Value = 0.22;
                    OffsetFilterAlphaArrayBS[5].DefaultValue = 0.22;
                    OffsetFilterAlphaArrayBS[5].Value = 0.22;

                    // Absolute limits used by DoLimitTestOuter and LimitResult: 11.14 on offsets
                    // 0–3 and 50.00 on 4–5.
                    OffsetAbsLimitBS[0].DefaultValue = 11.14;
                    OffsetAbsLimitBS[0].Value = 11.14;
                    OffsetAbsLimitBS[1].DefaultValue = 11.14;
                    OffsetAbsLimitBS[1].Value = 11.14;
                    OffsetAbsLimitBS[2].DefaultValue = 11.14;
                    OffsetAbsLimitBS[2].Value = 11.14;
                    OffsetAbsLimitBS[3].DefaultValue = 11.14;
                    OffsetAbsLimitBS[3].Value = 11.14;
                    OffsetAbsLimitBS[4].DefaultValue = 50.00;
                    OffsetAbsLimitBS[4].Value = 50.00;
                    OffsetAbsLimitBS[5].DefaultValue = 50.00;
                    OffsetAbsLimitBS[5].Value = 50.00;

                    // Relative limits of -45, -60, -60, -60, 50 and 50, in offset order.
                    CarRelativeLimitBS[0].DefaultValue = -45.00;
                    CarRelativeLimitBS[0].Value = -45.00;
                    CarRelativeLimitBS[1].DefaultValue = -60.00;
                    CarRelativeLimitBS[1].Value = -60.00;
                    CarRelativeLimitBS[2].DefaultValue = -60.00;
                    CarRelativeLimitBS[2].Value = -60.00;
                    CarRelativeLimitBS[3].DefaultValue = -60.00;
                    CarRelativeLimitBS[3].Value = -60.00;
                    CarRelativeLimitBS[4].DefaultValue = 50.00;
                    CarRelativeLimitBS[4].Value = 50.00;
                    CarRelativeLimitBS[5].DefaultValue = 50.00;
                    CarRelativeLimitBS[5].Value = 50.00;

                    // The Or/And/Relative pattern is the same as in the bandwidth method.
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

                    // A 72 MHz span, as in the bandwidth method.
                    Span.DefaultValue = 72e6;
                    Span.Value = 72e6;
                    break;
                #endregion

                #region Exciter
                // These exciter values equal the exciter branch of the bandwidth method. Change
                // both together.
                case CMMBModeParamStateFactory.enumDeviceType.Exciter:
                    // Same 12-slot carrier defaults as the transmitter.
                    for (int i = 0; i < 12; i++)
                    {
                        CarrierSpacingBS[i].DefaultValue = 8e6;
                        CarrierSpacingBS[i].Value = 8e6;
                        CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 7.512e6;
                        CarrierMeasurementNoiseBandwidthBS[i].Value = 7.512e6;
                    }
                    // Only the guard offset is on for an exciter.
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

                    // Only offset 0 keeps a nonzero frequency, 8e6.
                    OffsetFrequencyBS[0].DefaultValue = 8e6;
                    OffsetFrequencyBS[0].Value = 8e6;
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

                    // A 7.512e6 integration bandwidth, even on the offsets left off.
                    OffsetIntegrationBandWidthBS[0].DefaultValue = 7.512e6;
                    OffsetIntegrationBandWidthBS[0].Value = 7.512e6;
                    OffsetIntegrationBandWidthBS[1].DefaultValue = 7.512e6;
                    OffsetIntegrationBandWidthBS[1].Value = 7.512e6;
                    OffsetIntegrationBandWidthBS[2].DefaultValue = 7.512e6;
                    OffsetIntegrationBandWidthBS[2].Value = 7.512e6;
                    OffsetIntegrationBandWidthBS[3].DefaultValue = 7.512e6;
                    OffsetIntegrationBandWidthBS[3].Value = 7.512e6;
                    OffsetIntegrationBandWidthBS[4].DefaultValue = 7.512e6;
                    OffsetIntegrationBandWidthBS[4].Value = 7.512e6;
                    OffsetIntegrationBandWidthBS[5].DefaultValue = 7.512e6;
                    OffsetIntegrationBandWidthBS[5].Value = 7.512e6;

                    // Method flags are all false.
                    OffsetMethodBS[0].DefaultValue = false;
                    OffsetMethodBS[0].Value = false;
                    OffsetMethodBS[1].DefaultValue = false;
                    OffsetMethodBS[1].Value = false;
                    OffsetMethodBS[2].DefaultValue = false;
                    OffsetMethodBS[2].Value = false;
                    OffsetMethodBS[3].DefaultValue = false;
                    OffsetMethodBS[3].Value = false;
                    OffsetMethodBS[4].DefaultValue = false;
                    OffsetMethodBS[4].Value = false;
                    OffsetMethodBS[5].DefaultValue = false;
                    OffsetMethodBS[5].Value = false;

                    // Alpha 0.22 on all offsets.
                    OffsetFilterAlphaArrayBS[0].DefaultValue = 0.22;
                    OffsetFilterAlphaArrayBS[0].Value = 0.22;
                    OffsetFilterAlphaArrayBS[1].DefaultValue = 0.22;
                    OffsetFilterAlphaArrayBS[1].Value = 0.22;
                    OffsetFilterAlphaArrayBS[2].DefaultValue = 0.22;
                    OffsetFilterAlphaArrayBS[2].Value = 0.22;
                    OffsetFilterAlphaArrayBS[3].DefaultValue = 0.22;
                    OffsetFilterAlphaArrayBS[3].Value = 0.22;
                    OffsetFilterAlphaArrayBS[4].DefaultValue = 0.22;
                    OffsetFilterAlphaArrayBS[4].Value = 0.22;
                    OffsetFilterAlphaArrayBS[5].DefaultValue = 0.22;
                    OffsetFilterAlphaArrayBS[5].Value = 0.22;

                    // A uniform absolute limit of 50.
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

                    // The guard offset's relative limit is -50, and all others are 50.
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

                    // The Relative fail condition on every offset.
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

                    // A 24 MHz span covers the single active offset.
                    Span.DefaultValue = 24e6;
                    Span.Value = 24e6;
                    break;
                #endregion

                // Device values other than Transmitter and Exciter leave the settings as they are.
                default:
                    break;
            }
            // Both reference carrier frequency slots are reset to 634e6 after the switch, as in
            // the bandwidth method.
            m_referenceCarrierFrequencyArray[0].DefaultValue = 634.0e6;
            m_referenceCarrierFrequencyArray[0].Value = 634.0e6;
            m_referenceCarrierFrequencyArray[1].DefaultValue = 634.0e6;
            m_referenceCarrierFrequencyArray[1].Value = 634.0e6;
        }
        #endregion
    }
}
