/*
 * Reconfigures the adjacent channel power measurement whenever its measurement method changes. It
 * picks resolution and video bandwidth, sweep time, span, filter shape and noise correction from
 * the new method and the active mode or, in data mode, the radio standard. ChangeMeasurementMethod
 * first resets shared settings, then switches on the new method and uses
 * MeasurementMethod.PreviousValue to refuse unsupported combinations and to move the bar graph
 * setting in and out of m_storedBarGraphState. A similar save and restore pairs
 * AcpAutoSweepTimeRules with its Saved copy in the data dictionary. GetMinSweepTime and
 * GetSweepType compute, from explicit inputs, the same sweep-time floor and sweep type that
 * ChangeMeasurementMethod applies, and SetFastModeValueForWCDMA writes the WCDMA setup used by the
 * Cpu method.
 */
namespace BriroDor.Measurements.Acpr
{
    using System;
    using Keysight.Ccl.Api;
    using Keysight.SA.Data;
    using InstInterfaces = BriroDor.InstInterfaces;
    using MAC = BriroDor.MAC;
    using Utils = BriroDor.Utils;

	public partial class AcprMeasurement : Application.MeasurementBase,
		IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
    {
        /// <summary>
        /// Acts on the value already in MeasurementMethod, so the new method must be set before
        /// this runs. The refusing branches write PreviousValue back into MeasurementMethod. Every
        /// accepted Gpu or Cpu entry saves and forces the bar graph, and Normal, Enhanced and
        /// FastPower restore it when leaving those two methods.
        /// </summary>
        private void ChangeMeasurementMethod()
        {
            IEnumParameter radioStandardSaved;
            IEnumParameter autoSweepTimeRules;

            // Sets the RBW mode and VBW state flags of all six offsets to true for both the BS and
            // MS sets on every method change, so earlier offset bandwidth settings do not carry
            // over; six matches the six offsets written in SetFastModeValueForWCDMA.
            for (int n = 0; n < 6; n++)
            {
                OffsetRbwModeBS[n].Value = true;
                OffsetRbwModeMS[n].Value = true;
                OffsetVideoBandwidthStateBS[n].Value = true;
                OffsetVideoBandwidthStateMS[n].Value = true;                
            }

            // Both lookups use 'as', so either variable is null when the name is missing or holds
            // another parameter type, and every later use checks both for null. The Saved entry
            // holds the auto sweep time rule that the Cpu WCDMA path replaces with Norm.
            radioStandardSaved =
            DataDictionary.SafeGet("AcpAutoSweepTimeRulesSaved") as IEnumParameter;
            autoSweepTimeRules =
                DataDictionary.SafeGet("AcpAutoSweepTimeRules") as IEnumParameter;
            // Sweep type and sweep-time floor are reset for every method; only the FastPower case
            // changes them again, matching GetSweepType and GetMinSweepTime.
            SweepType.Value = SweepType.DefaultValue;

            // Example: when the LO can sweep the floor is 1 ms, otherwise 100 ns; FastPower later
            // replaces this floor with a span-dependent one.
            SweepTime.MinValue = Utils.PlatformUtils.LOCanSweep(m_platformDatabase) ? 0.001 : 1e-7;

            switch ((BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.Value)
            {
                case BriroDor.MAC.AclrEnum.MeasurementMethod.Normal:
                    // Normal starts from the default RBW and RBW mode; the standard-specific
                    // branches below override them, and any other mode or standard keeps these
                    // defaults.
                    m_filterType.Value = FilterType.Gaussian;
                    ResBW.Value = ResBW.DefaultValue;
                    ResBwMode.Value = ResBwMode.DefaultValue;
                    if(MeasurementMode == BriroDor.Measurements.MeasMode.WCDMA || (MeasurementMode == BriroDor.Measurements.MeasMode.DataMode && m_radioStandard.Value.Equals(BriroDor.Types.RadioStandard.WCDMA)))
                    {
                        ResBW.Value = 100e3;//The value is defined by VSA here is RRC alpha=0.22
                        ResBwMode.Value = false;
                        VideoBW.Value = 1e6;
                        VideoBwAutoState.Value = false;
                        SweepTime.Value = 0.029; //3GPP: at least 29 ms for each power measurement
                        SweepTimeAutoState.Value = false;
                    }
                    else if(MeasurementMode == BriroDor.Measurements.MeasMode.CDMA1XEVDO || (MeasurementMode == BriroDor.Measurements.MeasMode.DataMode && m_radioStandard.Value.Equals(BriroDor.Types.RadioStandard.CdmaEvdo)))
                    {
                        // EVDO uses a 30 kHz RBW with a 300 kHz VBW, ten times the RBW, and a
                        // sweep time near 33.3 ms, all with auto coupling off.
                        ResBW.Value = 30e3; //3GPP C.P1001-C-v1.0: 30k
                        ResBwMode.Value = false;
                        VideoBW.Value = 0.3e6;
                        VideoBwAutoState.Value = false;
                        SweepTime.Value = 0.033334;
                        SweepTimeAutoState.Value = false;
                    }
                    else if(MeasurementMode == BriroDor.Measurements.MeasMode.CDMA2K || (MeasurementMode == BriroDor.Measurements.MeasMode.DataMode && m_radioStandard.Value.Equals(BriroDor.Types.RadioStandard.CdmaTdma)))
                    {
                        // In this branch ResBwMode stays at the default set above and
                        // SweepTimeAutoState is not written, unlike the WCDMA and EVDO branches.
                        ResBW.Value = 15e3;//3GPP C.P1001-C-v1.0: 30k, CDMA2K change to 15k due to new filter (flattop)
                        VideoBW.Value = 0.15e6;
                        VideoBwAutoState.Value = false;
                        SweepTime.Value = 0.0594;
                        // Data mode with the CdmaTdma standard fixes the span at 3.99 MHz; the
                        // CDMA2K mode itself returns the span to its preset.
                        if (MeasurementMode == BriroDor.Measurements.MeasMode.DataMode)
                        {
                            Span.Value = 3.99e6;
                        }
                        else
                        {
                            Span.Preset();                            
                        }
                    }

                    // Gpu and Cpu force the bar graph on, so leaving either of them restores the
                    // setting saved in m_storedBarGraphState.
                    if( (BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue ==
                        BriroDor.MAC.AclrEnum.MeasurementMethod.Gpu ||
                        (BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue ==
                        BriroDor.MAC.AclrEnum.MeasurementMethod.Cpu )
                    {
                        m_barGraph.Value = m_storedBarGraphState.Value;
                    }
                    // Copies back the auto sweep time rule that the Cpu WCDMA path stored before
                    // forcing Norm; the copy happens whenever both entries exist, whether or not a
                    // save took place.
                    if( autoSweepTimeRules != null && radioStandardSaved != null )
                    {
                        autoSweepTimeRules.Value = radioStandardSaved.Value;
                    }
                    break;
                case BriroDor.MAC.AclrEnum.MeasurementMethod.Enhanced:
                    // TDSCDMA refuses Enhanced: error -221 is posted, the method goes back to the
                    // previous value, and nothing else in this case runs.
                    if (MeasurementMode == BriroDor.Measurements.MeasMode.TDSCDMA)
                    {
                        m_messageService.PostErrorMsg((ScpiStatusNumber)(-221),
                            AutoConfig.RadioStdAndMeasErrorMsg);
                        MeasurementMethod.Value = MeasurementMethod.PreviousValue;
                    }
                    else
                    {
                        m_filterType.Value = FilterType.Gaussian;
                        if (MeasurementMode == BriroDor.Measurements.MeasMode.WCDMA || 
                            (MeasurementMode == BriroDor.Measurements.MeasMode.DataMode && m_radioStandard.Value.Equals(BriroDor.Types.RadioStandard.WCDMA)))
                        {
                            SweepTime.Value = 0.108;
                            SweepTimeAutoState.Value = false;
                            ResBW.Value = 27000;
                            ResBwMode.Value = false;
                        } 
                        // Enhanced caps RBW at 30 kHz in manual mode: for example a 100 kHz RBW
                        // becomes 30 kHz, while the 27 kHz just set for WCDMA passes unchanged.
                        if (ResBW.Value > 30000)
                        {
                            ResBW.Value = 30000;
                            ResBwMode.Value = false;
                        }
                        // Same bar graph restore as in Normal, for a return from Gpu or Cpu.
                        if ((BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue ==
                        BriroDor.MAC.AclrEnum.MeasurementMethod.Gpu ||
                        (BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue ==
                        BriroDor.MAC.AclrEnum.MeasurementMethod.Cpu )
                        {
                            m_barGraph.Value = m_storedBarGraphState.Value;
                        }

                        if (autoSweepTimeRules != null && radioStandardSaved != null)
                        {
                            autoSweepTimeRules.Value = radioStandardSaved.Value;
                        }

                    }                                                                                                            
                    break;
                case BriroDor.MAC.AclrEnum.MeasurementMethod.Gpu:
                    // Gpu is refused for TDSCDMA, MSR, FDDLTEADV, TDDLTEADV and NR5G; the break
                    // leaves the switch before noise correction, filter, bar graph or sweep rules
                    // are touched.
                    if(MeasurementMode == BriroDor.Measurements.MeasMode.TDSCDMA ||
                         MeasurementMode == BriroDor.Measurements.MeasMode.MSR ||
                         MeasurementMode == BriroDor.Measurements.MeasMode.FDDLTEADV ||
                         MeasurementMode == BriroDor.Measurements.MeasMode.TDDLTEADV ||
                         MeasurementMode == BriroDor.Measurements.MeasMode.NR5G )
                    {
                        m_messageService.PostErrorMsg((ScpiStatusNumber)(-221),
                            AutoConfig.FastModeRadioStdAndMeasErrorMsg);
                        MeasurementMethod.Value = MeasurementMethod.PreviousValue;
                        break;
                    }
                        else if(MeasurementMode == BriroDor.Measurements.MeasMode.CDMA1XEVDO)
                    {
                        // EVDO machine mode
                        //ResBW is 1.3e6, VBW 1.3e6
                        ResBW.Value = 1.3e6;
                        ResBwMode.Value = false;
                        VideoBW.Value = 1.3e6;
                        VideoBwAutoState.Value = false;
                        SweepTime.Value = 0.033334;
                        SweepTimeAutoState.Value = false;
                    }
                    else if(MeasurementMode == BriroDor.Measurements.MeasMode.CDMA2K || (MeasurementMode == BriroDor.Measurements.MeasMode.DataMode && m_radioStandard.Value.Equals(BriroDor.Types.RadioStandard.CdmaTdma)))
                    {
                        // CDMA2K machine mode
                        //ResBW is 220K, VBW 2.2e6
                        if (MeasurementMode == BriroDor.Measurements.MeasMode.DataMode &&
                            m_radioStandard.Value.Equals(BriroDor.Types.RadioStandard.CdmaTdma))
                        {
                            // Only data mode with CdmaTdma writes the 220 kHz RBW and 2.2 MHz VBW;
                            // the CDMA2K mode itself keeps its current RBW and VBW here.
                            ResBW.Value = 220e3;
                            VideoBW.Value = 2.2e6;
                        }
                        SweepTime.Value = 0.0594;
                        if (MeasurementMode == BriroDor.Measurements.MeasMode.DataMode)
                        {
                            Span.Value = 3.99e6;
                        }
                        else
                        {
                            Span.Preset();
                        }
                    }

                    // Every accepted Gpu setup turns noise correction off and uses the flattop
                    // filter for CDMA2K or data mode with CdmaTdma, Gaussian for all others.
                    NoiseCorrection.Value = false;
                    if (MeasurementMode == BriroDor.Measurements.MeasMode.CDMA2K ||
                (MeasurementMode == BriroDor.Measurements.MeasMode.DataMode &&
                    m_radioStandard.Value.Equals(BriroDor.Types.RadioStandard.CdmaTdma)))
                    {
                        m_filterType.Value = FilterType.Flattop;
                    }
                    else
                    {
                        m_filterType.Value = FilterType.Gaussian;
                    }

                    // The bar graph is saved only when arriving from a method that does not force
                    // it on; a switch between Gpu and Cpu keeps the earlier saved value instead of
                    // storing the forced true.
                    if( (BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue == BriroDor.MAC.AclrEnum.MeasurementMethod.Normal ||
                        (BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue == BriroDor.MAC.AclrEnum.MeasurementMethod.Enhanced ||
                        (BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue == BriroDor.MAC.AclrEnum.MeasurementMethod.FastPower)
                    {
                        m_storedBarGraphState.Value = m_barGraph.Value;
                    }
                    m_barGraph.Value = true;
                // Like Normal and Enhanced, an accepted Gpu restores the saved auto sweep time
                // rule.
                if( autoSweepTimeRules != null && radioStandardSaved != null )
                {
                    autoSweepTimeRules.Value = radioStandardSaved.Value;
                }
                    break;
                
                case BriroDor.MAC.AclrEnum.MeasurementMethod.Cpu:
                    // In data mode the radio standard replaces the mode; because MeasMode and
                    // RadioStandard are different enum types and boxed Equals across them is
                    // false, each test below checks both a MeasMode and a RadioStandard value.
                    object currentMeasureMode = MeasurementMode;
                    if (MeasurementMode == BriroDor.Measurements.MeasMode.DataMode)
                        currentMeasureMode = DataDictionary.SafeGet<IEnumParameter>(BriroDor.Names.RadioStandard).Value;
                    //Only for WCDMA and CDMA2K right now
                    if (currentMeasureMode.Equals(BriroDor.Measurements.MeasMode.WCDMA) || currentMeasureMode.Equals(BriroDor.Types.RadioStandard.WCDMA))
                    {
                        // WCDMA and CDMA2K each get their full preset first; noise correction is
                        // then switched off and the bar graph saved and forced on, as in Gpu.
                        SetFastModeValueForWCDMA();
                        NoiseCorrection.Value = false;

                        if ((BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue == BriroDor.MAC.AclrEnum.MeasurementMethod.Normal ||
                                    (BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue == BriroDor.MAC.AclrEnum.MeasurementMethod.Enhanced ||
                                    (BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue == BriroDor.MAC.AclrEnum.MeasurementMethod.FastPower)
                        {
                            m_storedBarGraphState.Value = m_barGraph.Value;
                        }
                        m_barGraph.Value = true;

                        // Cpu WCDMA stores the current auto sweep time rule in the Saved entry and
                        // forces Norm; Normal, Enhanced and Gpu copy it back. The CDMA2K branch
                        // below does not make this swap.
                        if (radioStandardSaved != null && autoSweepTimeRules != null)
                        {
                            radioStandardSaved.Value = autoSweepTimeRules.Value;
                            autoSweepTimeRules.Value = AutoSweepTimeRulesSelection.Norm;
                        }
                    }
                    else if (currentMeasureMode.Equals(BriroDor.Measurements.MeasMode.CDMA2K) || currentMeasureMode.Equals(BriroDor.Types.RadioStandard.CdmaTdma))
                    {
                        SetFastModeValueForCDMA2K();
                        NoiseCorrection.Value = false;
                        if ((BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue == BriroDor.MAC.AclrEnum.MeasurementMethod.Normal ||
                    (BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue == BriroDor.MAC.AclrEnum.MeasurementMethod.Enhanced ||
                    (BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue == BriroDor.MAC.AclrEnum.MeasurementMethod.FastPower)
                        {
                            m_storedBarGraphState.Value = m_barGraph.Value;
                        }
                        m_barGraph.Value = true;
                    }
                    else
                    {
                        // Any other mode or standard is refused with error -221 and the previous
                        // method is written back.
                        m_messageService.PostErrorMsg((ScpiStatusNumber)(-221),
                        AutoConfig.FastModeRadioStdAndMeasErrorMsg);
                        MeasurementMethod.Value = MeasurementMethod.PreviousValue;
                    }
                    break;

                case BriroDor.MAC.AclrEnum.MeasurementMethod.FastPower:
                    // FastPower uses interleaved IF acquisition and replaces the sweep-time floor
                    // with one computed from the current MeasSpan, the same calculation
                    // GetMinSweepTime makes.
                    SweepType.Value = Types.AcquisitionTech.InterleavedIF;
                    SweepTime.MinValue = BriroDor.Measurements.AcpSweepTimeDepInfo.CalculateMinimumSweepTimeForFastPower(DataDictionary.SafeGet<IFrequencyParameter>("MeasSpan").Value);

                    // FastPower does not force the bar graph on, so it only restores the stored
                    // state after Gpu or Cpu, and it leaves the auto sweep time rule unchanged.
                    if ((BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue ==
                        BriroDor.MAC.AclrEnum.MeasurementMethod.Gpu ||
                        (BriroDor.MAC.AclrEnum.MeasurementMethod)MeasurementMethod.PreviousValue ==
                        BriroDor.MAC.AclrEnum.MeasurementMethod.Cpu )
                    {
                        m_barGraph.Value = m_storedBarGraphState.Value;
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the sweep-time floor without writing any parameter, by the rule
        /// ChangeMeasurementMethod applies: for example loCanSweep true with Normal gives 0.001 s,
        /// loCanSweep false with Enhanced gives 1e-7 s, and FastPower ignores loCanSweep and uses
        /// the span-based value.
        /// </summary>
        private double GetMinSweepTime(bool loCanSweep, BriroDor.MAC.AclrEnum.MeasurementMethod measMethod, double span)
        {
            double minSweepTime = loCanSweep ? 0.001 : 1e-7;
            if(measMethod == MAC.AclrEnum.MeasurementMethod.FastPower)
                minSweepTime = BriroDor.Measurements.AcpSweepTimeDepInfo.CalculateMinimumSweepTimeForFastPower(span);
            return minSweepTime;
        }

        /// <summary>
        /// Returns the sweep type ChangeMeasurementMethod would apply: InterleavedIF for FastPower,
        /// otherwise the default of SweepType cast to AcquisitionTech.
        /// </summary>
        private Types.AcquisitionTech GetSweepType(BriroDor.MAC.AclrEnum.MeasurementMethod measMethod)
        {
            Types.AcquisitionTech sweepType = (Types.AcquisitionTech)SweepType.DefaultValue;
            if(measMethod == MAC.AclrEnum.MeasurementMethod.FastPower)
                sweepType = Types.AcquisitionTech.InterleavedIF;
            return sweepType;
        }

        /// <summary>
        /// Writes a single-carrier WCDMA setup. Data mode writes the BS parameter arrays with the
        /// carrier at index 0; other modes write the general arrays with the carrier noise
        /// bandwidth and method at the index from m_deviceSelection. Offset method, offset filter
        /// alpha and the sweep, detector, bandwidth and span settings are the same in both
        /// branches.
        /// </summary>
        private void SetFastModeValueForWCDMA()
        {
            if(MeasurementMode == BriroDor.Measurements.MeasMode.DataMode)
            {
                // One carrier with a 3.84 MHz noise bandwidth, RRC carrier method and alpha 0.22.
                NumberOfCarriers.Value = 1;

                //3GPP
                CarrierMeasurementNoiseBandwidth[0].Value = 3.84e6;
                CarrierMethodSelection[0].Value = CarrierMethod.RRC;
                CarrierFilterAlphaBS[0].Value = 0.22;

                // Only the first two offsets are enabled, at 5 MHz and 10 MHz; the other four are
                // disabled and set to 0 so no earlier offset values remain.
                OffsetFrequencyStateBS[0].Value = true;
                OffsetFrequencyStateBS[1].Value = true;
                OffsetFrequencyStateBS[2].Value = false;
                OffsetFrequencyStateBS[3].Value = false;
                OffsetFrequencyStateBS[4].Value = false;
                OffsetFrequencyStateBS[5].Value = false;

                OffsetFrequencyBS[0].Value = 5.0e6;
                OffsetFrequencyBS[1].Value = 10.0e6;
                OffsetFrequencyBS[2].Value = 0;
                OffsetFrequencyBS[3].Value = 0;
                OffsetFrequencyBS[4].Value = 0;
                OffsetFrequencyBS[5].Value = 0;

                // All six offsets get a 3.84 MHz integration bandwidth and the RRC alpha below,
                // the disabled ones included.
                OffsetIntegrationBandWidthBS[0].Value = 3.84e6;
                OffsetIntegrationBandWidthBS[1].Value = 3.84e6;
                OffsetIntegrationBandWidthBS[2].Value = 3.84e6;
                OffsetIntegrationBandWidthBS[3].Value = 3.84e6;
                OffsetIntegrationBandWidthBS[4].Value = 3.84e6;
                OffsetIntegrationBandWidthBS[5].Value = 3.84e6;

                OffsetMethod[0].Value = true;
                OffsetMethod[1].Value = true;
                OffsetMethod[2].Value = true;
                OffsetMethod[3].Value = true;
                OffsetMethod[4].Value = true;
                OffsetMethod[5].Value = true;

                //According to ACLR 0.9.6, 5.1.9.1 Specifications on Measurement 
                //Filters and Measuring Method, take RRC filter with α=0.22
                OffsetFilterAlpha[0].Value = 0.22;
                OffsetFilterAlpha[1].Value = 0.22;
                OffsetFilterAlpha[2].Value = 0.22;
                OffsetFilterAlpha[3].Value = 0.22;
                OffsetFilterAlpha[4].Value = 0.22;
                OffsetFilterAlpha[5].Value = 0.22;        
        
    
                MeasType.Value = MeasurementType.TPRef;

                // A fixed 7.5 ms sweep with auto sweep time off, 596 points and the RMS detector.
                SweepTime.Value = 7.5e-3;
                SweepTimeAutoState.Value = false;

                SweepPoints.Value = 596;
                DetectorSelection.Value = BriroDor.Types.Detector.RMS;

                //For EASR, the recommended filter bandwidth for narrow
                //noise measurements = 390.0 kHz
                ResBW.Value = 390e3;
                ResBwMode.Value = false;
                m_filterType.Value = FilterType.Gaussian;

                // VBW is written as 5 MHz but its auto state is left on, while RBW is fixed at 390
                // kHz in manual mode.
                VideoBW.Value = 5.0e6;
                VideoBwAutoState.Value = true;

                // The 24.6848 MHz span covers both outer offsets: 10 MHz plus half of 3.84 MHz is
                // 11.92 MHz per side, 23.84 MHz in total, leaving 0.4224 MHz to spare on each
                // side.
                Span.Value = 24684800.0;

                // The trace type array is looked up with 'as', so when it is missing or of another
                // type only the Average setting for trace 0 is skipped.
                IEnumParameterArray traceTypeArray =
                    DataDictionary.SafeGet("AcpTraceTypeArray") as IEnumParameterArray;
                if (traceTypeArray != null)
                    traceTypeArray[0].Value = TraceType.Average;
            }
            else
            {
                // Same values as the data mode branch, written to the general arrays instead of
                // the BS ones.
                NumberOfCarriers.Value = 1;

                //3GPP
                CarrierMeasurementNoiseBandwidth[(int)m_deviceSelection.Value].Value = 3.84e6;
                CarrierMethodSelection[(int)m_deviceSelection.Value].Value = CarrierMethod.RRC;
                // The carrier alpha goes to index 0 even though the noise bandwidth and method
                // above use the m_deviceSelection index.
                CarrierFilterAlpha[0].Value = 0.22;

                OffsetFrequencyState[0].Value = true;
                OffsetFrequencyState[1].Value = true;
                OffsetFrequencyState[2].Value = false;
                OffsetFrequencyState[3].Value = false;
                OffsetFrequencyState[4].Value = false;
                OffsetFrequencyState[5].Value = false;

                OffsetFrequency[0].Value = 5.0e6;
                OffsetFrequency[1].Value = 10.0e6;
                OffsetFrequency[2].Value = 0;
                OffsetFrequency[3].Value = 0;
                OffsetFrequency[4].Value = 0;
                OffsetFrequency[5].Value = 0;

                OffsetIntegrationBandWidth[0].Value = 3.84e6;
                OffsetIntegrationBandWidth[1].Value = 3.84e6;
                OffsetIntegrationBandWidth[2].Value = 3.84e6;
                OffsetIntegrationBandWidth[3].Value = 3.84e6;
                OffsetIntegrationBandWidth[4].Value = 3.84e6;
                OffsetIntegrationBandWidth[5].Value = 3.84e6;

                OffsetMethod[0].Value = true;
                OffsetMethod[1].Value = true;
                OffsetMethod[2].Value = true;
                OffsetMethod[3].Value = true;
                OffsetMethod[4].Value = true;
                OffsetMethod[5].Value = true;

                //According to ACLR 0.9.6, 5.1.9.1 Specifications on Measurement 
                //Filters and Measuring Method, take RRC filter with α=0.22
                OffsetFilterAlpha[0].Value = 0.22;
                OffsetFilterAlpha[1].Value = 0.22;
                OffsetFilterAlpha[2].Value = 0.22;
                OffsetFilterAlpha[3].Value = 0.22;
                OffsetFilterAlpha[4].Value = 0.22;
                OffsetFilterAlpha[5].Value = 0.22;        

                MeasType.Value = MeasurementType.TPRef;

                SweepTime.Value = 7.5e-3;
                SweepTimeAutoState.Value = false;

                SweepPoints.Value = 596;
                DetectorSelection.Value = BriroDor.Types.Detector.RMS;

                //For EASR, the recommended filter bandwidth for narrow
                //noise measurements = 390.0 kHz
                ResBW.Value = 390e3;
                ResBwMode.Value = false;
                m_filterType.Value = FilterType.Gaussian;

                VideoBW.Value = 5.0e6;
                VideoBwAutoState.Value = true;

                Span.Value = 24684800.0;

                IEnumParameterArray traceTypeArray =
                    DataDictionary.SafeGet("AcpTraceTypeArray") as IEnumParameterArray;
                if (traceTypeArray != null)
                    traceTypeArray[0].Value = TraceType.Average;
            } 
        }
    }
}
