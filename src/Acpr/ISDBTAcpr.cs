/*
 * Defines the ISDBT ACP measurement and two result serializers, one for DTMB and one for ISDBT,
 * which rework the setting labels their shared base serializer provides. Each serializer
 * constructor first removes a fixed set of setting keys, in both BS and MS forms, from the
 * inherited NameConversionTable. It then adds display names back for the BS keys only. ISDBTAcpr
 * registers a channel-plan serializer for data objects in its constructor, and builds an
 * ISDBTAcprMeasResultSerializer with its own key list for measurement data. Its overrides call the
 * base step first, then apply ISDBT values: a phase noise option, DVB and ISDBT dependency rules,
 * and reference carrier frequencies after preset.
 */
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Serialize;
using Agilent.TMFramework;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using System;
using System.Collections.Generic;
using BriroDor.Graph;
using static BriroDor.Measurements.Acpr.AcprMeasResultSerializer;

namespace BriroDor.Measurements.Acpr
{
#region DTMB Acpr Meas Result Serializer class

    /// <summary>
    /// Result serializer whose constructor removes and re-adds the same entries as
    /// ISDBTAcprMeasResultSerializer, then appends four result-name mappings that the ISDBT
    /// serializer does not have.
    /// </summary>
    public class DTMBAcprMeasResultSerializer : AcprMeasResultSerializer
    {
        /// <summary>
        /// The base constructor runs before this body, so the removals and additions below edit a
        /// table that has already been filled; every argument is passed through unchanged.
        /// </summary>
        public DTMBAcprMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName,
                                            string measName, AcprMeasurement theMeas)
            : base(measSyncObject, keys, dic, appName, measName, theMeas) { 
            // The carrier count and the reference carrier, power reference and PSD reference
            // entries are removed and never added back, so this table keeps no label for them.
            NameConversionTable.Remove(cAcpNumberOfCarriers);  
	        NameConversionTable.Remove(cAcpReferenceCarrierArray);
	        NameConversionTable.Remove(cAcpReferenceCarrierModeArray);
	        NameConversionTable.Remove(cAcpReferenceCarrierFrequencyArray);
	        NameConversionTable.Remove(cAcpReferenceCarrierFrequencyStateArray);
	        NameConversionTable.Remove(cAcpPowerReferenceArray);
	        NameConversionTable.Remove(cAcpPowerReferenceModeArray);
	        NameConversionTable.Remove(cAcpPsdReferenceArray);
	        
            // Carrier settings are removed in BS/MS pairs; only the BS key of each pair gets a
            // label back further down, so the MS keys end with no entry.
            NameConversionTable.Remove(cAcpCarrierCouplingArrayBS);
	        NameConversionTable.Remove(cAcpCarrierCouplingArrayMS);
	        NameConversionTable.Remove(cAcpCarrierPowerPresentArrayBS);
	        NameConversionTable.Remove(cAcpCarrierPowerPresentArrayMS);
	        NameConversionTable.Remove(cAcpCarrierSpacingArray_BS);
	        NameConversionTable.Remove(cAcpCarrierSpacingArray_MS);
	        NameConversionTable.Remove(cAcpCarrierMeasurementNoiseBandwidthArray_BS);
	        NameConversionTable.Remove(cAcpCarrierMeasurementNoiseBandwidthArray_MS);
	        NameConversionTable.Remove(cAcpCarrierMethodArray_BS);
	        NameConversionTable.Remove(cAcpCarrierMethodArray_MS);
	        NameConversionTable.Remove(cAcpCarrierFilterAlphaArray_BS);
	        NameConversionTable.Remove(cAcpCarrierFilterAlphaArray_MS);
	        
            // Offset frequency, bandwidth and video bandwidth settings follow the same pattern of
            // removing both BS and MS forms.
            NameConversionTable.Remove(cAcpOffsetFrequencyArray_BS);
	        NameConversionTable.Remove(cAcpOffsetFrequencyArray_MS);
	        NameConversionTable.Remove(cAcpOffsetFrequencyStateArrayBS);
	        NameConversionTable.Remove(cAcpOffsetFrequencyStateArrayMS);
	        NameConversionTable.Remove(cAcpOffsetIntegrationBandwidthArray_BS);
	        NameConversionTable.Remove(cAcpOffsetIntegrationBandwidthArray_MS);
	        NameConversionTable.Remove(cAcpOffsetResolutionBandwidthArrayUI_BS);
	        NameConversionTable.Remove(cAcpOffsetResolutionBandwidthArrayUI_MS);
	        NameConversionTable.Remove(cAcpOffsetResolutionBandwidthModeArrayBS);
	        NameConversionTable.Remove(cAcpOffsetResolutionBandwidthModeArrayMS);
	        NameConversionTable.Remove(cAcpOffsetVideoBandwidthArray_BS);
	        NameConversionTable.Remove(cAcpOffsetVideoBandwidthArray_MS);
	        NameConversionTable.Remove(cAcpOffsetVideoBandwidthStateArrayBS);
	        NameConversionTable.Remove(cAcpOffsetVideoBandwidthStateArrayMS); 
	        
            // Offset filter type and bandwidth are removed in both forms, and only the BS forms
            // are added back below.
            NameConversionTable.Remove(cAcpOffsetFilterTypeArrayBS);
            NameConversionTable.Remove(cAcpOffsetFilterTypeArrayMS);
	        NameConversionTable.Remove(cAcpOffsetFilterBandwidthArrayBS);
	        NameConversionTable.Remove(cAcpOffsetFilterBandwidthArrayMS);
	        
            // Limit and fail-condition entries are removed in both forms; their BS keys are
            // relabeled in the last group of additions.
            NameConversionTable.Remove(cAcpOffsetAbsoluteLimitArrayBS);
            NameConversionTable.Remove(cAcpOffsetAbsoluteLimitArrayMS);
            NameConversionTable.Remove(cAcpOffsetFailConditionArrayBS);
            NameConversionTable.Remove(cAcpOffsetFailConditionArrayMS);
            NameConversionTable.Remove(cAcpOffsetCarrierRelativeLimitArrayBS);
            NameConversionTable.Remove(cAcpOffsetCarrierRelativeLimitArrayMS);
            NameConversionTable.Remove(cAcpOffsetPsdRelativeLimitArrayBS);
            NameConversionTable.Remove(cAcpOffsetPsdRelativeLimitArrayMS);

            // Every key is removed above before it is added here, so each key is absent when it is
            // added; if NameConversionTable is a dictionary, Add on a key already present would
            // throw. The carrier labels, such as "Carrier Spacing", carry no BS suffix even though
            // they are keyed on the BS constants.
            NameConversionTable.Add(cAcpCarrierCouplingArrayBS, "Carrier Coupling");
            NameConversionTable.Add(cAcpCarrierPowerPresentArrayBS, "Carrier Pwr Present");
            NameConversionTable.Add(cAcpCarrierSpacingArray_BS, "Carrier Spacing");
            NameConversionTable.Add(cAcpCarrierMeasurementNoiseBandwidthArray_BS, "Measurement Noise Bandwidth");
            NameConversionTable.Add(cAcpCarrierMethodArray_BS, "Method");
            NameConversionTable.Add(cAcpCarrierFilterAlphaArray_BS, "Filter Alpha");
	        
            // Offset labels start with "Offset" and use short forms such as "Integ BW" and "Res
            // BW". The video bandwidth state key gets the label "Offset Video BW Mode".
            NameConversionTable.Add(cAcpOffsetFrequencyArray_BS, "Offset Freq");
            NameConversionTable.Add(cAcpOffsetFrequencyStateArrayBS, "Offset Freq State");
            NameConversionTable.Add(cAcpOffsetIntegrationBandwidthArray_BS, "Offset Integ BW");
            NameConversionTable.Add(cAcpOffsetResolutionBandwidthArrayUI_BS, "Offset Res BW");
            NameConversionTable.Add(cAcpOffsetResolutionBandwidthModeArrayBS, "Offset Res BW Mode");
            NameConversionTable.Add(cAcpOffsetVideoBandwidthArray_BS, "Offset Video BW");
            NameConversionTable.Add(cAcpOffsetVideoBandwidthStateArrayBS, "Offset Video BW Mode");
	        
            // Filter labels keep the BS-only pattern: the MS forms removed above stay unmapped.
            NameConversionTable.Add(cAcpOffsetFilterTypeArrayBS, "Offset Filter Type");
            NameConversionTable.Add(cAcpOffsetFilterBandwidthArrayBS, "Offset Filter BW");
	        
            // The relative limit labels tell the carrier-based limit and the PSD-based limit apart
            // with the "(Car)" and "(PSD)" suffixes.
            NameConversionTable.Add(cAcpOffsetAbsoluteLimitArrayBS, "Offset Abs Limit");
            NameConversionTable.Add(cAcpOffsetFailConditionArrayBS, "Offset Fail");
            NameConversionTable.Add(cAcpOffsetCarrierRelativeLimitArrayBS, "Offset Rel Lim (Car)");
            NameConversionTable.Add(cAcpOffsetPsdRelativeLimitArrayBS, "Offset Rel Lim (PSD)");
        
            //Relative and absolute meas results for ACP naming
        
            NameConversionTable.Add("First Adjacent Absolute Power", "1st Adjacent Absolute Power");
            // These four entries map result names, not setting keys, and replace spelled-out
            // ordinals with numeric ones; for example "Second Adjacent Relative Power" becomes
            // "2nd Adjacent Relative Power". They are plain strings, not constants, and are not
            // removed first.
            NameConversionTable.Add("First Adjacent Relative Power", "1st Adjacent Relative Power");
            NameConversionTable.Add("Second Adjacent Absolute Power", "2nd Adjacent Absolute Power");
            NameConversionTable.Add("Second Adjacent Relative Power", "2nd Adjacent Relative Power");
        }
    }
#endregion

    #region ISDBT Meas and AcprMeas classes


    /// <summary>
    /// This class is for ISDBT Acpr measurements.
    /// </summary>
    public class ISDBTAcpr : AcprMeasurement
    {
        /// <summary>
        /// Created once in the constructor and kept for the life of the measurement; it works on
        /// the same DataDictionary as the result serializer.
        /// </summary>
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer = null;

        /// <summary>
        /// Constructor of ISDBTAcpr
        /// </summary>
        /// <param name="parent">The parent</param>
        /// <param name="measConfig">The measConfig</param>
        /// <param name="measMode">The measMode of this ISDBTAcpr</param>
        public ISDBTAcpr(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode, int numberOfCarriers = 12)
            : base(parent, measConfig, measMode, numberOfCarriers)
        {
            //Setup the Serializer for Channel Plan info            
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            // Registered under DataObjects, separate from the MeasData entry added in
            // ConstructResultSerializer, so channel-plan data and results sit under different
            // container types.
            DataSerializers.Add(DataContainerType.DataObjects, m_ChanPlanSerializer);
        }

        /// <summary>
        /// Builds the measurement-result serializer from a fixed list of setting keys and registers
        /// it with DataSerializers.
        /// </summary>
        protected override void ConstructResultSerializer()
        {
            // Keys mix literal setting names with base-class constants. For each carrier and
            // offset array, only the BS constant is listed, matching the BS-only labels the ISDBT
            // serializer adds. The carrier count and reference-array constants are listed even
            // though that serializer removes their labels from its table.
            string[] resultSerializationKeys ={
	                                "Center Frequency",
	                                "Center Frequency Step",
	                                "Center Frequency Step State",
	                                "Span",
	                                cYRefValue,
	                                "Mechanical Atten",
	                                "Electrical Atten State",
	                                "Electrical Atten",
	                                "Preselector Adjust",
	                                cMechanicalAttenStepEnum,
	                                cYScalePerDiv,
	                                "Preselector Adjust",
	                                "Internal Preamp",
	                                "Internal Preamp Band",
	                                cYRefPosition,
	                                "AcpAutoScaling",
	                                "AcpBarGraph",
	                                "Detector Auto",
	                                cDetector,
	                                "Resolution Band Width",
	                                "Resolution Bandwidth Auto",
	                                "Video Bandwidth",
	                                "Video Bandwidth Auto",
	                                "Resolution Bandwidth Shape",
	                                "AcpFilterBandwidth", 
	                                "Average Number",
	                                "Average State",
	                                "Average Mode",
	                                "AcpMeasurementMethod",
	                                "AcpMeasurementType",
	                                "AcpLimitTest",
	                                "AcpOffsetMethod",
	                                "AcpOffsetFilterAlpha",
	                                "AcpNoiseCorrection",
	                                "PSD Unit",
	                                cAcpNumberOfCarriers,
	                                cAcpReferenceCarrierArray,
	                                cAcpReferenceCarrierModeArray,
	                                cAcpReferenceCarrierFrequencyArray,
	                                cAcpReferenceCarrierFrequencyStateArray,
	                                cAcpPowerReferenceArray,
	                                cAcpPowerReferenceModeArray,
	                                cAcpPsdReferenceArray,
	                                cAcpCarrierCouplingArrayBS,
	                                cAcpCarrierPowerPresentArrayBS,
	                                cAcpCarrierSpacingArray_BS,
	                                cAcpCarrierMeasurementNoiseBandwidthArray_BS,
	                                cAcpCarrierMethodArray_BS,
	                                cAcpCarrierFilterAlphaArray_BS,
	                                cAcpOffsetFrequencyArray_BS,
	                                cAcpOffsetFrequencyStateArrayBS,
	                                cAcpOffsetIntegrationBandwidthArray_BS,
	                                cAcpOffsetResolutionBandwidthArrayUI_BS,
	                                cAcpOffsetResolutionBandwidthModeArrayBS,
	                                cAcpOffsetVideoBandwidthArray_BS,
	                                cAcpOffsetVideoBandwidthStateArrayBS,
	                                cAcpOffsetFilterTypeArrayBS,
	                                cAcpOffsetFilterBandwidthArrayBS,
	                                cAcpOffsetAbsoluteLimitArrayBS,
	                                cAcpOffsetFailConditionArrayBS,
	                                cAcpOffsetCarrierRelativeLimitArrayBS,
	                                cAcpOffsetPsdRelativeLimitArrayBS,
	                                cTriggerSource,  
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
	                                "Sweep Time",
	                                "Sweep Time Auto",
	                                "AcpAutoSweepTimeRules",
	                                "Sweep Points"
                                };
            //Create data serializers
            ISDBTAcprMeasResultSerializer resultSerializer = new ISDBTAcprMeasResultSerializer(DisplaySyncRoot, resultSerializationKeys, DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "ACP", this);
            // Registered under MeasData with "ACP" as the measurement name and DisplaySyncRoot as
            // the sync object, alongside the DataObjects entry made in the constructor.
            DataSerializers.Add(DataContainerType.MeasData, resultSerializer);
        }

        ///This class is from DVB acp state factory.
        protected override void CreateDataObjects(StateFactoryManager factoryManager)
        {
            // The base objects are created first, so the "Phase Noise Opt" lookup below reads the
            // dictionary after the base setup, and the values written here replace any the base
            // gave it.
            base.CreateDataObjects(factoryManager);
            IIntParameter Phase = DataDictionary["Phase Noise Opt"] as IIntParameter;
            // DefaultValue is set first and then copied into Value, so the current value becomes 3
            // at once, not only after a later reset to defaults.
            Phase.DefaultValue = 3;
            Phase.Value = Phase.DefaultValue;
            // A second StateFactoryManager is built over the same DataDictionary and ScpiExtender,
            // and the DVB common state factory is added to it with the flag set to true.
            StateFactoryManager factoryManagerDVB = new StateFactoryManager(DataDictionary, ScpiExtender);
            factoryManagerDVB.Add(new DVBCommonStateFactory(DataDictionary), true);
        }
        
        /// <summary>
        /// This method is to add dependency info.
        /// </summary>
        protected override void AddDependencyInfos()
        {
            // Rules are registered in this order on the same _dependencyResolver and
            // DataDictionary: base first, then DVB, then ISDBT. The two utility calls take their
            // arguments in different orders.
            base.AddDependencyInfos();
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            ISDBTUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
        }

        /// <summary>
        /// This method is invoke when after we preset the instrument.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            // The base preset runs first, so it cannot overwrite these values. Entries 0 and 1 of
            // the reference carrier frequency array both get the same value as default and current
            // value, which needs the array to hold at least two entries.
            base.OnPresetted(sender, e);
            m_referenceCarrierFrequencyArray[0].DefaultValue = 7.13142857E8;
            m_referenceCarrierFrequencyArray[0].Value = 7.13142857E8;
            m_referenceCarrierFrequencyArray[1].DefaultValue = 7.13142857E8;
            m_referenceCarrierFrequencyArray[1].Value = 7.13142857E8;
        }
    }

    #endregion

    #region ISDBT meas result serializer
    /// <summary>
    /// For ISDBT ACPR serializer.
    /// </summary>
    public class ISDBTAcprMeasResultSerializer : AcprMeasResultSerializer
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="measSyncObject">measSyncObject</param>
        /// <param name="keys">keys</param>
        /// <param name="dic">dic</param>
        /// <param name="appName">appName</param>
        /// <param name="measName">measName</param>
        /// <param name="theMeas">theMeas</param>
        public ISDBTAcprMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName,
                                            string measName, AcprMeasurement theMeas)
            : base(measSyncObject, keys, dic, appName, measName, theMeas){
            // The removals match the DTMB serializer entry for entry. The carrier count and
            // reference entries are dropped for good, and each carrier or offset key is dropped in
            // both its BS and MS forms.
            NameConversionTable.Remove(cAcpNumberOfCarriers);
            NameConversionTable.Remove(cAcpReferenceCarrierArray);
            NameConversionTable.Remove(cAcpReferenceCarrierModeArray);
            NameConversionTable.Remove(cAcpReferenceCarrierFrequencyArray);
            NameConversionTable.Remove(cAcpReferenceCarrierFrequencyStateArray);
            NameConversionTable.Remove(cAcpPowerReferenceArray);
            NameConversionTable.Remove(cAcpPowerReferenceModeArray);
            NameConversionTable.Remove(cAcpPsdReferenceArray);

            // As in the DTMB serializer, the MS key of each carrier pair is removed and gets no
            // label back.
            NameConversionTable.Remove(cAcpCarrierCouplingArrayBS);
            NameConversionTable.Remove(cAcpCarrierCouplingArrayMS);
            NameConversionTable.Remove(cAcpCarrierPowerPresentArrayBS);
            NameConversionTable.Remove(cAcpCarrierPowerPresentArrayMS);
            NameConversionTable.Remove(cAcpCarrierSpacingArray_BS);
            NameConversionTable.Remove(cAcpCarrierSpacingArray_MS);
            NameConversionTable.Remove(cAcpCarrierMeasurementNoiseBandwidthArray_BS);
            NameConversionTable.Remove(cAcpCarrierMeasurementNoiseBandwidthArray_MS);
            NameConversionTable.Remove(cAcpCarrierMethodArray_BS);
            NameConversionTable.Remove(cAcpCarrierMethodArray_MS);
            NameConversionTable.Remove(cAcpCarrierFilterAlphaArray_BS);
            NameConversionTable.Remove(cAcpCarrierFilterAlphaArray_MS);

            // Offset frequency and bandwidth keys are cleared in both forms before the BS forms
            // are relabeled below.
            NameConversionTable.Remove(cAcpOffsetFrequencyArray_BS);
            NameConversionTable.Remove(cAcpOffsetFrequencyArray_MS);
            NameConversionTable.Remove(cAcpOffsetFrequencyStateArrayBS);
            NameConversionTable.Remove(cAcpOffsetFrequencyStateArrayMS);
            NameConversionTable.Remove(cAcpOffsetIntegrationBandwidthArray_BS);
            NameConversionTable.Remove(cAcpOffsetIntegrationBandwidthArray_MS);
            NameConversionTable.Remove(cAcpOffsetResolutionBandwidthArrayUI_BS);
            NameConversionTable.Remove(cAcpOffsetResolutionBandwidthArrayUI_MS);
            NameConversionTable.Remove(cAcpOffsetResolutionBandwidthModeArrayBS);
            NameConversionTable.Remove(cAcpOffsetResolutionBandwidthModeArrayMS);
            NameConversionTable.Remove(cAcpOffsetVideoBandwidthArray_BS);
            NameConversionTable.Remove(cAcpOffsetVideoBandwidthArray_MS);
            NameConversionTable.Remove(cAcpOffsetVideoBandwidthStateArrayBS);
            NameConversionTable.Remove(cAcpOffsetVideoBandwidthStateArrayMS);

            NameConversionTable.Remove(cAcpOffsetFilterTypeArrayBS);
            NameConversionTable.Remove(cAcpOffsetFilterTypeArrayMS);
            NameConversionTable.Remove(cAcpOffsetFilterBandwidthArrayBS);
            NameConversionTable.Remove(cAcpOffsetFilterBandwidthArrayMS);

            NameConversionTable.Remove(cAcpOffsetAbsoluteLimitArrayBS);
            NameConversionTable.Remove(cAcpOffsetAbsoluteLimitArrayMS);
            NameConversionTable.Remove(cAcpOffsetFailConditionArrayBS);
            NameConversionTable.Remove(cAcpOffsetFailConditionArrayMS);
            NameConversionTable.Remove(cAcpOffsetCarrierRelativeLimitArrayBS);
            NameConversionTable.Remove(cAcpOffsetCarrierRelativeLimitArrayMS);
            NameConversionTable.Remove(cAcpOffsetPsdRelativeLimitArrayBS);
            NameConversionTable.Remove(cAcpOffsetPsdRelativeLimitArrayMS);

            // Only the BS keys get labels back, with the same text as the DTMB serializer; each
            // was removed above, so none is present when it is added.
            NameConversionTable.Add(cAcpCarrierCouplingArrayBS, "Carrier Coupling");
            NameConversionTable.Add(cAcpCarrierPowerPresentArrayBS, "Carrier Pwr Present");
            NameConversionTable.Add(cAcpCarrierSpacingArray_BS, "Carrier Spacing");
            NameConversionTable.Add(cAcpCarrierMeasurementNoiseBandwidthArray_BS, "Measurement Noise Bandwidth");
            NameConversionTable.Add(cAcpCarrierMethodArray_BS, "Method");
            NameConversionTable.Add(cAcpCarrierFilterAlphaArray_BS, "Filter Alpha");

            NameConversionTable.Add(cAcpOffsetFrequencyArray_BS, "Offset Freq");
            NameConversionTable.Add(cAcpOffsetFrequencyStateArrayBS, "Offset Freq State");
            NameConversionTable.Add(cAcpOffsetIntegrationBandwidthArray_BS, "Offset Integ BW");
            NameConversionTable.Add(cAcpOffsetResolutionBandwidthArrayUI_BS, "Offset Res BW");
            NameConversionTable.Add(cAcpOffsetResolutionBandwidthModeArrayBS, "Offset Res BW Mode");
            NameConversionTable.Add(cAcpOffsetVideoBandwidthArray_BS, "Offset Video BW");
            NameConversionTable.Add(cAcpOffsetVideoBandwidthStateArrayBS, "Offset Video BW Mode");

            NameConversionTable.Add(cAcpOffsetFilterTypeArrayBS, "Offset Filter Type");
            NameConversionTable.Add(cAcpOffsetFilterBandwidthArrayBS, "Offset Filter BW");

            // No result-name mappings follow the limit labels, which is the only difference in
            // table contents from the DTMB serializer.
            NameConversionTable.Add(cAcpOffsetAbsoluteLimitArrayBS, "Offset Abs Limit");
            NameConversionTable.Add(cAcpOffsetFailConditionArrayBS, "Offset Fail");
            NameConversionTable.Add(cAcpOffsetCarrierRelativeLimitArrayBS, "Offset Rel Lim (Car)");
            NameConversionTable.Add(cAcpOffsetPsdRelativeLimitArrayBS, "Offset Rel Lim (PSD)");
        }
    }
#endregion
}
