/*
 * Part of the ACP measurement class. It holds constants and index enums for offset results, builds
 * and registers the measurement-result serializer, refreshes state when the measurement is swapped
 * in, decides whether an inner offset uses a cumulative reference, and adds a preselector-bypass
 * lock to the physics resource list. ConstructResultSerializer chooses one of two parameter-name
 * lists according to MeasurementMode. It passes that list, the data dictionary, the application's
 * SCPI name and this measurement to an AcprMeasResultSerializer. In ESC mode it also records the
 * first element of several carrier and reference arrays as extra items. The serializer is then
 * stored in DataSerializers under DataContainerType.MeasResult. SwappedIn calls the base class
 * first, then updates microwave-path settings, and only in ESC mode refreshes the tracking state.
 */
namespace BriroDor.Measurements.Acpr
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using BriroDor.Physics;
    using Agilent.SAPhysics.Interfaces1;
    using Agilent.SAPhysics.ResourceLock;
    using Application;
    using Data;
    using Keysight.SA.Data;
    using Serialize;
    using Types;
    
    public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
    {
        #region Reserved SCPI tokens
        /// <summary>
        /// Parameterless, void delegate type. It is internal, so only this assembly can create or
        /// invoke instances.
        /// </summary>
        internal delegate void SpanChangedDelegate();
        #endregion //Reserved SCPI tokens

        #region Miscellaneous values

        protected static readonly double NoiseBW_Factor_Default = 1.06; // Used in freq domain channel power calculation.
        /// <summary>
        /// Static readonly values: their use is not shown in this file, but a change reaches every
        /// instance of the class and its subclasses.
        /// </summary>
        protected static readonly double FFT_NormFactor_Flattop = 1.013; // Factor from fft norm and NENBW for flattop window
        protected static readonly double FFT_NormFactor_Guassian = 1.0559;
        /// <summary>
        /// Public static readonly, so other classes can read it but cannot reassign it.
        /// </summary>
        public static readonly int TRACE_NUM = 3;
        private static readonly double _negative999 = -999;
        /// <summary>
        /// Generic lower/upper pair restricted to value types. As a struct it is copied on
        /// assignment, so changing a copy's Lower or Upper leaves the original untouched.
        /// </summary>
        protected struct IndexPair<T> where T : struct
        {
            public T Lower;
            public T Upper;
        }

        /// <summary>
        /// Slot numbering interleaves sides. Offset n (A = 0) uses 2n for Lower and 2n + 1 for
        /// Upper, so OffsetCUpper is 2·2 + 1 = 5. The six offsets fill 12 slots, numbered 0 to 11.
        /// </summary>
        public enum InnerResultIndex
        {
            OffsetALower = 0,
            OffsetAUpper = 1,
            OffsetBLower = 2,
            OffsetBUpper = 3,
            OffsetCLower = 4,
            OffsetCUpper = 5,
            OffsetDLower = 6,
            OffsetDUpper = 7,
            OffsetELower = 8,
            OffsetEUpper = 9,
            OffsetFLower = 10,
            OffsetFUpper = 11
        }

        /// <summary>
        /// Numbered exactly like InnerResultIndex. As a separate enum type, an inner index cannot
        /// be passed where an outer one is expected without an explicit cast.
        /// </summary>
        public enum OuterResultIndex
        {
            OffsetALower = 0,
            OffsetAUpper = 1,
            OffsetBLower = 2,
            OffsetBUpper = 3,
            OffsetCLower = 4,
            OffsetCUpper = 5,
            OffsetDLower = 6,
            OffsetDUpper = 7,
            OffsetELower = 8,
            OffsetEUpper = 9,
            OffsetFLower = 10,
            OffsetFUpper = 11
        }

        /// <summary>
        /// Normal is the first member, so it has value 0 and is what an unassigned field of this
        /// type holds.
        /// </summary>
        public enum ReferenceCollectType
        {
            Normal,
            OuterLeft, 
            OuterRight
        };

        #endregion //Miscellaneous values

        #region Protected enums
        /// <summary>
        /// Upper is declared first, so it is value 0 and the default of an unassigned field.
        /// </summary>
        protected enum UpperLowerSelection
        {
            Upper,
            Lower
        }
        #endregion Protected enums

        #region Methods

        /// <summary>
        /// Builds the result serializer from a mode-specific list of data-dictionary parameter
        /// names and adds it to DataSerializers. It reads MeasurementMode, the carrier fields and
        /// the data dictionary, so those must be set up before it runs. It is virtual, so
        /// subclasses can replace the whole construction.
        /// </summary>
        protected virtual void ConstructResultSerializer()
        {
            string[] autoSerializeParameter = null;

            // The ESC list holds only the BS variants of the carrier and offset arrays. It leaves
            // out the carrier count, the reference-carrier arrays and the power/PSD reference
            // arrays, which are added as separate items after the serializer is created.
            if(this.MeasurementMode == MeasMode.ESC)
            {
                autoSerializeParameter = new string[] {                                    
                                    MCC.CENTER_FREQUENCY,
                                    MCC.CENTER_FREQUENCY_STEP,
                                    MCC.CENTER_FREQUENCY_STEP_STATE,
                                    MCC.SPAN,

                                    MCC.REFERENCE_VALUE,

                                    MCC.MECHANICAL_ATTEN_AUTO,

                                    MCC.ATTEN_SWITCH_STATE,
                                    MCC.ATTENUATION,
                                    
                                    "MechanicalAttenStepEnum",

                                    MCC.SCALE_PER_DIVISION,

                                    MCC.PRESELECTOR_ADJUST,

                                    MCC.INTERNAL_PREAMP_STATE,
                                    MCC.INTERNAL_PREAMP_BAND,

                                    MCC.REFERENCE_LEVEL_POSITION,
                                    
                                    MCC.AcpAutoScaling,
                                    MCC.AcpBarGraph,

                                    MCC.DETECTOR_AUTO,
                                    MCC.DETECTOR,
                                    MCC.RESOLUTION_BANDWIDTH,
                                    MCC.RESOLUTION_BANDWIDTH_AUTO,
                                    MCC.VIDEO_BANDWIDTH,
                                    MCC.VIDEO_BANDWIDTH_AUTO,
                                    MCC.RESOLUTION_BANDWIDTH_SHAPE,
                                    MCC.AcpFilterBandwidth,

                                    MCC.AVERAGE_NUMBER,
                                    MCC.AVERAGE_STATE,
                                    MCCE.AVERAGE_TYPE,

                                    MCC.AcpMeasurementMethod,
                                    MCC.AcpMeasurementType,
                                    MCC.AcpLimitTest,
                                    MCC.AcpOffsetMethod,
                                    MCC.AcpOffsetFilterAlpha,
                                    MCC.AcpNoiseCorrection,
                                    MCC.PSD_UNIT,

                                    // carrier setup
                                    MCC.AcpCarrierCouplingArrayBS,           
                                    MCC.AcpCarrierPowerPresentArrayBS,  
                                    MCC.SpectrumProducts_CarrierSpacingArray_BS, 
                                    MCC.AcpCarrierMeasurementNoiseBandwidthArray_BS,
                                    MCC.AcpCarrierMethodArray_BS,      
                                    MCC.AcpCarrierFilterAlphaArray_BS,           
                                
                                    // Offset Setup
                                    MCC.AcpOffsetFrequencyArray_BS,              
                                    MCC.AcpOffsetFrequencyStateArrayBS,          
                                    MCC.SpectrumProducts_OffsetIntegrationBandwidthArray_BS,
                                    MCC.SpectrumProducts_OffsetResolutionBandwidthArrayUI_BS,
                                    MCC.SpectrumProducts_OffsetResolutionBandwidthModeArrayBS,
                                    MCC.SpectrumProducts_OffsetVideoBandwidthArray_BS,     
                                    MCC.SpectrumProducts_OffsetVideoBandwidthStateArrayBS,   
                                    MCC.SpectrumProducts_OffsetFilterTypeArrayBS,
                                    MCC.SpectrumProducts_OffsetFilterBandwidthArrayBS,
                                    MCC.SpectrumProducts_OffsetAbsoluteLimitArrayBS,             
                                    MCC.SpectrumProducts_OffsetFailConditionArrayBS,             
                                    MCC.SpectrumProducts_OffsetCarrierRelativeLimitArrayBS,      
                                    MCC.SpectrumProducts_OffsetPsdRelativeLimitArrayBS, 

                                    // Conventional Trigger
                                    MCC.TriggerSource,
    
                                    MCC.LINE_TRIGGER_SLOPE, 
                                    MCC.LINE_TRIGGER_DELAY,
                                    MCC.LINE_TRIGGER_DELAY_STATE,
    
                                    MCC.EXTERNAL_TRIGGER_LEVEL,
                                    MCC.EXTERNAL_TRIGGER_SLOPE, 
                                    MCC.EXTERNAL_TRIGGER_DELAY,         
                                    MCC.EXTERNAL_TRIGGER_DELAY_STATE,   

                                    MCC.RFBURST_TRIGGER_LEVEL, 
                                    MCC.RFBURST_TRIGGER_LEVEL_REL,
                                    MCC.RFBURST_TRIGGER_LEVEL_TYPE, 
                                    MCC.RFBURST_TRIGGER_SLOPE, 
                                    MCC.RFBURST_TRIGGER_DELAY,     
                                    MCC.RFBURST_TRIGGER_DELAY_STATE,
                                    
                                    MCC.PERIODIC_TIMER_PERIOD,
                                    MCC.PERIODIC_TIMER_OFFSET,
                                    MCC.PERIODIC_TIMER_RESET_OFFSET_DISPLAY,
                                    MCC.PERIODIC_TIMER_SYNC_SOURCE,
                                    MCC.PERIODIC_TIMER_TRIGGER_DELAY,
                                    MCC.PERIODIC_TIMER_TRIGGER_DELAY_STATE,

                                    // Trigger Common
                                    MCC.AUTOMATIC_TRIGGER_TIME,
                                    MCC.AUTOMATIC_TRIGGER_TIME_STATE,
                                    MCC.TRIGGER_HOLDOFF, 
                                    MCC.TRIGGER_HOLDOFF_STATE,

                                    //sweep setting
                                    MCC.SWEEP_TIME_, 
                                    MCC.SWEEP_TIME_AUTO, 
                                    MCC.AcpAutoSweepTimeRules, 

                                    // Misc Setting
                                    MCC.SWEEP_POINTS, 
                                    MCC.INPUT_PORT,
                                    MCC.FpowRbwMode,
                                    MCC.FpowIfGainOffset};
            }
            else
            {
                // In every other mode, both BS and MS variants of each carrier and offset array
                // are listed, together with the carrier count and all reference-carrier and
                // power/PSD reference arrays. This list therefore covers every carrier setting
                // that ESC handles through additional items.
                autoSerializeParameter = new string[] {
                                    MCC.CENTER_FREQUENCY,
                                    MCC.CENTER_FREQUENCY_STEP,
                                    MCC.CENTER_FREQUENCY_STEP_STATE,
                                    MCC.SPAN,

                                    MCC.REFERENCE_VALUE,

                                    MCC.MECHANICAL_ATTEN_AUTO,

                                    MCC.ATTEN_SWITCH_STATE,
                                    MCC.ATTENUATION,

                                    MCC.PRESELECTOR_ADJUST,

                                    "MechanicalAttenStepEnum",

                                    MCC.SCALE_PER_DIVISION,

                                    MCC.PRESELECTOR_ADJUST,

                                    MCC.INTERNAL_PREAMP_STATE,
                                    MCC.INTERNAL_PREAMP_BAND,

                                    MCC.REFERENCE_LEVEL_POSITION,
                                    
                                    MCC.AcpAutoScaling,
                                    MCC.AcpBarGraph,

                                    MCC.DETECTOR_AUTO,
                                    MCC.DETECTOR,
                                    MCC.RESOLUTION_BANDWIDTH,
                                    MCC.RESOLUTION_BANDWIDTH_AUTO,
                                    MCC.VIDEO_BANDWIDTH,
                                    MCC.VIDEO_BANDWIDTH_AUTO,
                                    MCC.RESOLUTION_BANDWIDTH_SHAPE,
                                    MCC.AcpFilterBandwidth,

                                    MCC.AVERAGE_NUMBER,
                                    MCC.AVERAGE_STATE,
                                    MCCE.AVERAGE_TYPE,

                                    MCC.AcpMeasurementMethod,
                                    MCC.AcpMeasurementType,
                                    MCC.AcpLimitTest,
                                    MCC.AcpOffsetMethod,
                                    MCC.AcpOffsetFilterAlpha,
                                    MCC.AcpNoiseCorrection,
                                    MCC.PSD_UNIT,

                                    // Carrier Setup
                                    MCC.AcpNumberOfCarriers,
                                    MCC.AcpReferenceCarrierArray,
                                    MCC.AcpReferenceCarrierModeArray,
                                    MCC.AcpReferenceCarrierFrequencyArray,
                                    MCC.AcpReferenceCarrierFrequencyStateArray,

                                    MCC.AcpPowerReferenceArray,
                                    MCC.AcpPowerReferenceModeArray,
                                    MCC.AcpPsdReferenceArray,
                                    MCC.AcpCarrierCouplingArrayBS,
                                    MCC.AcpCarrierCouplingArrayMS,
                                    MCC.AcpCarrierPowerPresentArrayBS,
                                    MCC.AcpCarrierPowerPresentArrayMS,
                                    MCC.SpectrumProducts_CarrierSpacingArray_BS,
                                    MCC.SpectrumProducts_CarrierSpacingArray_MS,
                                    MCC.AcpCarrierMeasurementNoiseBandwidthArray_BS,
                                    MCC.AcpCarrierMeasurementNoiseBandwidthArray_MS,
                                    MCC.AcpCarrierMethodArray_BS,
                                    MCC.AcpCarrierMethodArray_MS,
                                    MCC.AcpCarrierFilterAlphaArray_BS,
                                    MCC.AcpCarrierFilterAlphaArray_MS,
                                
                                    // Offset Setup
                                    MCC.AcpOffsetFrequencyArray_BS,
                                    MCC.AcpOffsetFrequencyArray_MS,
                                    MCC.AcpOffsetFrequencyStateArrayBS,
                                    MCC.AcpOffsetFrequencyStateArrayMS,
                                    MCC.SpectrumProducts_OffsetIntegrationBandwidthArray_BS,
                                    MCC.SpectrumProducts_OffsetIntegrationBandwidthArray_MS,
                                    MCC.SpectrumProducts_OffsetResolutionBandwidthArrayUI_BS,
                                    MCC.SpectrumProducts_OffsetResolutionBandwidthArrayUI_MS,
                                    MCC.SpectrumProducts_OffsetResolutionBandwidthModeArrayBS,
                                    MCC.SpectrumProducts_OffsetResolutionBandwidthModeArrayMS,
                                    MCC.SpectrumProducts_OffsetVideoBandwidthArray_BS,
                                    MCC.SpectrumProducts_OffsetVideoBandwidthArray_MS,
                                    MCC.SpectrumProducts_OffsetVideoBandwidthStateArrayBS,
                                    MCC.SpectrumProducts_OffsetVideoBandwidthStateArrayMS,
                                    MCC.SpectrumProducts_OffsetFilterTypeArrayBS,
                                    MCC.SpectrumProducts_OffsetFilterTypeArrayMS,
                                    MCC.SpectrumProducts_OffsetFilterBandwidthArrayBS,
                                    MCC.SpectrumProducts_OffsetFilterBandwidthArrayMS,
                                    MCC.SpectrumProducts_OffsetAbsoluteLimitArrayBS,
                                    MCC.SpectrumProducts_OffsetAbsoluteLimitArrayMS,
                                    MCC.SpectrumProducts_OffsetFailConditionArrayBS,
                                    MCC.SpectrumProducts_OffsetFailConditionArrayMS,
                                    MCC.SpectrumProducts_OffsetCarrierRelativeLimitArrayBS,
                                    MCC.SpectrumProducts_OffsetCarrierRelativeLimitArrayMS,
                                    MCC.SpectrumProducts_OffsetPsdRelativeLimitArrayBS,
                                    MCC.SpectrumProducts_OffsetPsdRelativeLimitArrayMS,
                                    
                                    // Conventional Trigger
                                    MCC.TriggerSource,
    
                                    MCC.LINE_TRIGGER_SLOPE, 
                                    MCC.LINE_TRIGGER_DELAY,
                                    MCC.LINE_TRIGGER_DELAY_STATE,
    
                                    MCC.EXTERNAL_TRIGGER_LEVEL,
                                    MCC.EXTERNAL_TRIGGER_SLOPE, 
                                    MCC.EXTERNAL_TRIGGER_DELAY,         
                                    MCC.EXTERNAL_TRIGGER_DELAY_STATE,   

                                    MCC.RFBURST_TRIGGER_LEVEL, 
                                    MCC.RFBURST_TRIGGER_LEVEL_REL,
                                    MCC.RFBURST_TRIGGER_LEVEL_TYPE, 
                                    MCC.RFBURST_TRIGGER_SLOPE, 
                                    MCC.RFBURST_TRIGGER_DELAY,     
                                    MCC.RFBURST_TRIGGER_DELAY_STATE,
                                    
                                    MCC.PERIODIC_TIMER_PERIOD,
                                    MCC.PERIODIC_TIMER_OFFSET,
                                    MCC.PERIODIC_TIMER_RESET_OFFSET_DISPLAY,
                                    MCC.PERIODIC_TIMER_SYNC_SOURCE,
                                    MCC.PERIODIC_TIMER_TRIGGER_DELAY,
                                    MCC.PERIODIC_TIMER_TRIGGER_DELAY_STATE,

                                    // Trigger Common
                                    MCC.AUTOMATIC_TRIGGER_TIME,
                                    MCC.AUTOMATIC_TRIGGER_TIME_STATE,
                                    MCC.TRIGGER_HOLDOFF, 
                                    MCC.TRIGGER_HOLDOFF_STATE,

                                    //sweep setting
                                    MCC.SWEEP_TIME_, 
                                    MCC.SWEEP_TIME_AUTO, 
                                    MCC.AcpAutoSweepTimeRules, 

                                    // Misc Setting
                                    MCC.SWEEP_POINTS, 
                                    MCC.INPUT_PORT,
                                    MCC.FpowRbwMode,
                                    MCC.FpowIfGainOffset};
            }

            // The serializer receives the display sync root, the chosen name list, the data
            // dictionary, the application's SCPI name, the fixed "ACP" string and this
            // measurement. It is created the same way in both modes, and only the name list
            // differs.
            AcprMeasResultSerializer serializer = new AcprMeasResultSerializer(this.DisplaySyncRoot,
                                                                                autoSerializeParameter,
                                                                                this.DataDictionary,
                                                                                this.ParentApplication.ApplicationInfo.ScpiName,
                                                                                "ACP",                                                                                                                  
                                                                                this);

            // ESC mode reads only element 0 of each carrier and reference array and stores it
            // under a display label. So for ESC, only the first entry of these arrays is recorded
            // in the result.
            if (this.MeasurementMode == MeasMode.ESC)
            {
                serializer.AdditionalItemTable.Add("Carriers", this.m_numberOfCarriers[0]);
                serializer.AdditionalItemTable.Add("Ref Carrier", this.m_referenceCarrierArray[0]);
                serializer.AdditionalItemTable.Add("Ref Carrier Mode", this.m_referenceCarrierModeArray[0]);
                serializer.AdditionalItemTable.Add("Ref Car Freq", this.m_referenceCarrierFrequencyArray[0]);
                serializer.AdditionalItemTable.Add("Ref Car Freq State", this.m_referenceCarrierFrequencyStateArray[0]);
                // These three values are fetched from the data dictionary through SafeGet with the
                // array interface the code expects. The four lines above read fields of this class
                // directly.
                serializer.AdditionalItemTable.Add("Power Ref", DataDictionary.SafeGet<IAmplitudeParameterArray>(MCC.AcpPowerReferenceArray)[0]);
                serializer.AdditionalItemTable.Add("Power Ref State", DataDictionary.SafeGet<IBooleanParameterArray>(MCC.AcpPowerReferenceModeArray)[0]);
                serializer.AdditionalItemTable.Add("PSD Ref", DataDictionary.SafeGet<IDoubleParameterArray>(MCC.AcpPsdReferenceArray)[0]);
            }

            // Registration is the last step, so the serializer that gets stored already includes
            // the ESC extra items added above.
            this.DataSerializers.Add(DataContainerType.MeasResult, serializer);
        }

        /// <summary>
        /// Runs when this measurement is swapped in. The base class handles its part first, then
        /// the microwave-path settings are recomputed from the dictionary's table of implemented
        /// paths. ESC tracking is refreshed last and only in ESC mode.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();

            // The table is read from the data dictionary on every swap-in, so the settings reflect
            // the current contents of that dictionary entry.
            Hashtable microhwavePathImplemented = _dataDictionary.SafeGet<Hashtable>(MCC.MICROWAVE_PATH_IMPLEMENTED);

            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, microhwavePathImplemented);

            if (MeasurementMode == MeasMode.ESC)
            {
                // If in esc mode, update the tracking state.
                _escMeasLocalParamEvents.UpdateTrackingState();
            }
        }

        /// <summary>
        /// The base version returns 0 for every offset, side and gap. Subclasses that know the
        /// offset layout override it, and gapIndex defaults to 0 when not given.
        /// </summary>
        protected virtual double CalculateInnerOffsetCenterFrequency( Offset offsetSelection, OffsetSideSelection offsetSide, int gapIndex = 0)
        {
            return 0;
        }

        /// <summary>
        /// Returns true only when the carrier power reference type is Maximum or
        /// MaxPwrCarrierInSubBlock, and the inner offset at offsetIndex has its power reference set
        /// to PowerRefCarrier. For example, a Maximum carrier reference with offset 1 set to
        /// PowerRefCarrier gives true. The same offset under any other carrier reference type gives
        /// false.
        /// </summary>
        protected bool IsInnerOffsetRefCumulative(int offsetIndex)
        {
            var carrierPowerRefType =  CarrierPowerRefType.Value;
            bool carrierPowerRefTypeTotal = carrierPowerRefType == PowerRefTypeStateFactory.PowerRefType.Maximum ||
                                              carrierPowerRefType == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock;

            // Returning early here means the inner-offset array is not read at all unless the
            // carrier reference type is one of the two listed.
            if (!carrierPowerRefTypeTotal)
                return false;
            return InnerOffsetPowerRefTypeArray[offsetIndex].Value == OffsetPowerRefType.PowerRefCarrier;
        }

        /// <summary>
        /// Determines the physics resources that need to be locked for this module.
        /// </summary>
        protected override List<ResourcesToAcquireEnum> GetRequiredPhysicsResourceList(List<ResourcesToAcquireEnum> requiredPhysicsResourceList)
        {
            // The base class may return null. In that case a new empty list takes its place, so
            // the Add call below always has a list to work on.
            requiredPhysicsResourceList = base.GetRequiredPhysicsResourceList(requiredPhysicsResourceList);

            if (requiredPhysicsResourceList == null)
                requiredPhysicsResourceList = new List<ResourcesToAcquireEnum>();

            // The extra lock is considered only when UseStandardPhysicsLocks is true. It is added
            // when image protection is enabled and the preselection setting equals
            // OffPreselectorOff.
            if (UseStandardPhysicsLocks)
            {
                bool imageProtectState = _dataDictionary.SafeGet<IBooleanParameter>(MCC.ImageProtectionEnableState).Value;

                if (imageProtectState == true)
                {
                    object imagePreselectorEnum = _dataDictionary.SafeGet<IEnumParameter>(MCC.ImageProtection).Value;

                    // Value is an object, so Equals compares the boxed value by both type and
                    // value. A value of another enum type, or a plain integer with the same
                    // number, does not match.
                    if (imagePreselectorEnum.Equals(SWPreselectionEnum.OffPreselectorOff))
                    {
                        requiredPhysicsResourceList.Add(ResourcesToAcquireEnum.PhysicsExclusive_PreselectorBypass);
                    }
                }
            }
            // Returns either the list that came back from the base class or the new one, with the
            // bypass lock added if its conditions were met.
            return requiredPhysicsResourceList;
        }
        #endregion
    }
}	
