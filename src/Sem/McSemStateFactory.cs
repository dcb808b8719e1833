namespace BriroDor.Measurements.Sem
{
    using System;
    using BriroDor.Application;
    using Keysight.SA.Data;
    using BriroDor.Measurements.Msr;

    /// <summary>
    /// Builds and registers every SEM multi-carrier setting once in the constructor; keys must stay
    /// unique and stable because save and recall look settings up by key.
    /// </summary>
    public class McSemStateFactory : StateFactoryBase
    {
        private EnumParameter<McCarrierFreqType> _carrierFreqType;
        private AmplitudeParameterArray _carrierPowers;
        private AmplitudeParameterArray _carrierPSDs;
        private IntParameter _maxCarrierPowerIndex;
        private IntParameter _maxCarrierPowerIndexSB2;
        private AmplitudeParameter _carrierTotalPower;
        private FrequencyParameter _carrierTotalBandwidth;
        private AmplitudeParameter _carrierTotalPSD;
        private EnumParameter<InterferenceRegionType> _nonContiguousMeasRegion;

        // Special changes for wireless comms.
        private BooleanParameter m_bwccChanPwrRefAuto;

        private BooleanParameterArray m_chanSpanAutoManArray = null;

        /// <summary>Measure All Ref Carrs
        /// </summary>
        private BooleanParameter _measAllRefCarriers = null;

        /// <summary>Operating Band parameter. TM doesn't allow SCPI enumerators to start with numbers so they will go with the actual values.</summary>
        private IEnumParameter m_operatingBand;

        /// <summary>Operating Band ("OB") start freq + SCPI
        /// </summary>
        private IFrequencyParameter m_OBStartFreq = null;

        /// <summary>Operating Band start freq AUTO parameter.  Uses the operating band start freq if true, else uses the input start freq.
        /// </summary>
        private IBooleanParameter m_OBStartFreqAuto = null;

        /// <summary>Operating Band ("OB") stop freq
        /// </summary>
        private IFrequencyParameter m_OBStopFreq = null;

        /// <summary>Operating Band stop freq AUTO parameter.  Uses the Operating Band stop freq if true, else uses the input stop freq.
        /// </summary>
        private IBooleanParameter m_OBStopFreqAuto = null;

        /// <summary>Band Category parameter. 1 = Category A, 2 = Category B
        /// </summary>
        private IIntParameter m_BandCategory = null;

        /// <summary>Band Category AUTO parameter.  Uses conformance profile if true, else uses the manually set value.
        /// </summary>
        private IBooleanParameter m_BandCategoryAuto = null;

        public McSemStateFactory()
            : base("McSemStateFactory")
        {
            _carrierFreqType = new EnumParameter<McCarrierFreqType>(true, null);
            _carrierFreqType.Key = "CarrierFreqType";
            _carrierFreqType.DefaultValue = McCarrierFreqType.Offset;
            _carrierFreqType.SaveRecallType = SettingSaveRecallType.RF;
            SetScpiCommand(_carrierFreqType, ":DISPlay:SEMask:VIEW1:WINDow1:CINFormation:FREQuency");

            // mcAmplitudeParameterArray for SEM carrier marker powers
            _carrierPowers = new AmplitudeParameterArray();
            _carrierPowers.Key = "SemCarrierPowers";
            // Carrier powers and PSDs are saved as measurement data, not RF setup, so they travel
            // with results rather than with instrument state.
            _carrierPowers.SaveRecallType = SettingSaveRecallType.MeasData;
            _carrierPSDs = new AmplitudeParameterArray();
            _carrierPSDs.Key = "SemCarrierPSDs";
            _carrierPSDs.SaveRecallType = SettingSaveRecallType.MeasData;
            // Help banner error checking (Start)
            _maxCarrierPowerIndex = new IntParameter();
            // These indices are stored only as measurement data for help banner error checks; the
            // SB2 copy tracks the second sub-block separately.
            _maxCarrierPowerIndex.Key = "MaxCarrierPowerIndex";
            _maxCarrierPowerIndex.SaveRecallType = SettingSaveRecallType.MeasData;
            _maxCarrierPowerIndexSB2 = new IntParameter();
            _maxCarrierPowerIndexSB2.Key = "MaxCarrierPowerIndexSB2";
            _maxCarrierPowerIndexSB2.SaveRecallType = SettingSaveRecallType.MeasData;
            // Help banner error checking (End)
            // Carr PSD Total and Carr total
            _carrierTotalPower = new AmplitudeParameter();
            _carrierTotalPower.Key = "CarrierTotalPower";
            _carrierTotalPower.FormatString = "{0:F2} dBm";
            _carrierTotalPower.SaveRecallType = SettingSaveRecallType.MeasData;
            // Totals start at negative infinity so an unmeasured result reads as no power rather
            // than zero dBm, and NaN is accepted so a failed computation can be stored without
            // rejection.
            _carrierTotalPower.Value = Double.NegativeInfinity;
            _carrierTotalPower.NanAllowed = true;

            _carrierTotalBandwidth = new FrequencyParameter();
            _carrierTotalBandwidth.Key = "CarrierTotalPsdBandwidth";
            _carrierTotalBandwidth.SaveRecallType = SettingSaveRecallType.MeasData;
            // Same negative infinity start and NaN allowance as the total power, so all three
            // totals report "not yet measured" the same way.
            _carrierTotalBandwidth.Value = Double.NegativeInfinity;
            _carrierTotalBandwidth.NanAllowed = true;

            _carrierTotalPSD = new AmplitudeParameter();
            _carrierTotalPSD.Key = "CarrierTotalPsd";
            _carrierTotalPSD.FormatString = "{0:F2} dBm";
            _carrierTotalPSD.SaveRecallType = SettingSaveRecallType.MeasData;
            _carrierTotalPSD.Value = Double.NegativeInfinity;
            _carrierTotalPSD.NanAllowed = true;

            // Lim Line ApplyToConformance in the non-SCPI group
            ImmediateAction actionAppOffset = new ImmediateAction();
            // Registered straight into the data dictionary with no remote command, so this action
            // is reachable only from the front panel.
            this.DataDictionary.Add("ApplyCarrConfToOffsLimitForSem", actionAppOffset);

            // Non Contiguous Measurement Region (Start)
            _nonContiguousMeasRegion = new EnumParameter<InterferenceRegionType>(true, null);
            _nonContiguousMeasRegion.Key = "NonContiguousMeasRegion";
            _nonContiguousMeasRegion.SaveRecallType = SettingSaveRecallType.RF;
            _nonContiguousMeasRegion.DefaultValue = InterferenceRegionType.Inner;
            SetScpiCommand(_nonContiguousMeasRegion, "[:SENSe]:SEMask:NCONtiguous:REGion");
            // Non Contiguous Measurement Region (End)

            // Ability to force measurement of all reference carriers
            _measAllRefCarriers = new BooleanParameter();
            // Override key as the framework hides the interface
            _measAllRefCarriers.Key = "MeasAllRefCarriers";
            _measAllRefCarriers.DefaultValue = false;
            _measAllRefCarriers.Value = _measAllRefCarriers.DefaultValue;
            _measAllRefCarriers.SaveRecallType = SettingSaveRecallType.RF;
            SetScpiCommand(_measAllRefCarriers, "[:SENSe]:SEMask:CARRier:MEASure:ALL");

            // Operating Bands available as per Conformance Profile Selection in SEM for Sidelink Channel Bandwidth type-2 (from MSR/ACP)
            m_operatingBand = new EnumParameter<OperatingBand>(true, null);
            m_operatingBand.Key = "OperatingBand";
            m_operatingBand.SaveRecallType = SettingSaveRecallType.RF;
            m_operatingBand.DefaultValue = OperatingBand.None;
            m_operatingBand.Value = m_operatingBand.DefaultValue;
            // The operating band starts at None, so the band edges and category fall back to their
            // own defaults until a band is chosen.
            SetScpiCommand(m_operatingBand, "[:SENSe]:RADio:BAND[:SELect]", true, true);

            m_OBStartFreq = new FrequencyParameter();
            m_OBStartFreq.Key = "OBStartFreq";
            m_OBStartFreq.SaveRecallType = SettingSaveRecallType.RF;
            // Defaults give a 60 MHz band, 2110 MHz to 2170 MHz; both edges share the 10 MHz
            // minimum, but nothing here keeps start below stop.
            m_OBStartFreq.DefaultValue = 2110e6;
            m_OBStartFreq.Value = m_OBStartFreq.DefaultValue;
            m_OBStartFreq.MinValue = 10e6;
            m_OBStartFreq.DisplayName = "OB Start Freq";
            m_OBStartFreq.FormatString = "{0:A13}Hz";
            m_OBStartFreq.Accuracy = new Keysight.Ccl.Api.UI.ComplexAccuracy(12, 0);
            SetScpiCommand(m_OBStartFreq, "[:SENSe]:RADio:BAND:STARt", true, true);

            m_OBStartFreqAuto = new BooleanParameter();
            m_OBStartFreqAuto.Key = "OBStartFreqAuto";
            m_OBStartFreqAuto.SaveRecallType = SettingSaveRecallType.RF;
            // With auto on, the start edge follows the selected operating band; turning it off
            // makes the manual value take effect.
            m_OBStartFreqAuto.DefaultValue = true;
            m_OBStartFreqAuto.Value = m_OBStartFreqAuto.DefaultValue;
            SetScpiCommand(m_OBStartFreqAuto, "[:SENSe]:RADio:BAND:STARt:AUTO", true, true);

            m_OBStopFreq = new FrequencyParameter();
            m_OBStopFreq.Key = "OBStopFreq";
            m_OBStopFreq.SaveRecallType = SettingSaveRecallType.RF;
            m_OBStopFreq.DefaultValue = 2170e6;
            m_OBStopFreq.MinValue = 10e6;
            m_OBStopFreq.Value = m_OBStopFreq.DefaultValue;
            m_OBStopFreq.DisplayName = "OB Stop Freq";
            m_OBStopFreq.FormatString = "{0:A13}Hz";
            m_OBStopFreq.Accuracy = new Keysight.Ccl.Api.UI.ComplexAccuracy(12, 0);
            SetScpiCommand(m_OBStopFreq, "[:SENSe]:RADio:BAND:STOP", true, true);

            m_OBStopFreqAuto = new BooleanParameter();
            m_OBStopFreqAuto.Key = "OBStopFreqAuto";
            m_OBStopFreqAuto.SaveRecallType = SettingSaveRecallType.RF;
            // Works like the start auto flag, so each edge can be overridden on its own.
            m_OBStopFreqAuto.DefaultValue = true;
            m_OBStopFreqAuto.Value = m_OBStopFreqAuto.DefaultValue;
            SetScpiCommand(m_OBStopFreqAuto, "[:SENSe]:RADio:BAND:STOP:AUTO", true, true);

            m_BandCategory = new IntParameter();
            m_BandCategory.Key = "BandCategory";
            m_BandCategory.SaveRecallType = SettingSaveRecallType.RF;
            m_BandCategory.DefaultValue = 1;
            m_BandCategory.Value = m_BandCategory.DefaultValue;
            m_BandCategory.DisplayName = "Band Category";
            // Only 1 and 2 are accepted, matching the two categories named in the field comment;
            // any other value is outside the range.
            m_BandCategory.MinValue = 1;
            m_BandCategory.MaxValue = 2;
            SetScpiCommand(m_BandCategory, "[:SENSe]:RADio:BAND:CATegory", true, true);

            m_BandCategoryAuto = new BooleanParameter();
            m_BandCategoryAuto.Key = "BandCategoryAuto";
            m_BandCategoryAuto.SaveRecallType = SettingSaveRecallType.RF;
            // With auto on, the category comes from the conformance profile and the manual value
            // is ignored.
            m_BandCategoryAuto.DefaultValue = true;
            m_BandCategoryAuto.Value = m_BandCategoryAuto.DefaultValue;
            SetScpiCommand(m_BandCategoryAuto, "[:SENSe]:RADio:BAND:CATegory:AUTO", true, true);

            // Special changes for wireless comms.
            m_bwccChanPwrRefAuto = new BooleanParameter();
            m_bwccChanPwrRefAuto.DefaultValue = true;
            m_bwccChanPwrRefAuto.Key = "BWCCChannelPowerReferenceAuto";
            m_bwccChanPwrRefAuto.SaveRecallType = SettingSaveRecallType.RF;
            m_bwccChanPwrRefAuto.Value = m_bwccChanPwrRefAuto.DefaultValue;

            // SEM Chan Span with Auto/Man
            m_chanSpanAutoManArray = new BooleanParameterArray();
            m_chanSpanAutoManArray.DefaultValue = true;
            m_chanSpanAutoManArray.Key = "SemChanSpanAutoMan";
            // The array always holds two channel-span auto flags, matching the <2> suffix in the
            // command below; indices 0 and 1 are the only valid ones.
            m_chanSpanAutoManArray.Size = 2;
            m_chanSpanAutoManArray.SaveRecallType = SettingSaveRecallType.RF;
            // The false argument differs from the operating band commands, which pass true twice;
            // keep the flags consistent with how this array is addressed remotely.
            this.SetScpiCommand(m_chanSpanAutoManArray, "[:SENSe]:SEMask:FREQuency<2>:SPAN:AUTO", false);
            for (int i = 0; i < 2; i++)
            {
                // Setting the array default alone does not reach the elements already created, so
                // each element gets the default and a matching current value here; resizing later
                // would need the same step for new elements.
                m_chanSpanAutoManArray[i].DefaultValue = m_chanSpanAutoManArray.DefaultValue;
                m_chanSpanAutoManArray[i].Value = m_chanSpanAutoManArray.DefaultValue;
            }
        }
    } //class McSemStateFactory
} //namespace
