/*
 * Binds the measurement's named parameters from the shared m_data container to typed fields, one
 * lookup per field, so the rest of the class can use strongly typed handles instead of looking
 * names up again. The lookups come in groups: averaging and view settings, frequencies, actual
 * acquisition values, format and standard selections, signal-field status, scalar EVM and
 * impairment results, decoded signal fields, limit tests with their limits, and trace vectors.
 * Each lookup pairs a string key with the parameter interface expected for it. Keys are either
 * NameStrings constants or literals written inline.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanEvm
{
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Each statement asks m_data for one parameter by its name, with the generic argument
        /// giving the parameter kind, and stores what comes back in a field. No value is read,
        /// checked or converted here. Lookups are by name, so every literal key and every
        /// NameStrings constant must stay equal to the name the parameter carries in m_data. The
        /// type argument must also stay the kind stored there. Because the method is protected
        /// virtual, a derived class that overrides it keeps these bindings only if it calls the
        /// base method.
        /// </summary>
        protected virtual void BindResultData()
        {
            m_data.SafeGet<IExpRepeatParameter>("Average Mode");
            // Averaging and smoothing settings. The two on/off states are bound as booleans, and
            // window length, average number and average counter as integers. Average Mode is
            // requested as IExpRepeatParameter, not IEnumParameter like most selections in this
            // method. If its kind changes in m_data, the type argument here must change with it.
            m_averageState = m_data.SafeGet<IBooleanParameter>("Average State");
            m_smoothState = m_data.SafeGet<IBooleanParameter>(NameStrings.ViewSmoothTrace);
            m_smoothWindowLength = m_data.SafeGet<IIntParameter>(NameStrings.ViewSmoothWindowLength);
            m_averageNumber = m_data.SafeGet<IIntParameter>("Average Number");
            m_averageCounter = m_data.SafeGet<IIntParameter>("Average Counter");
            m_averageMode = m_data.SafeGet<IExpRepeatParameter>("Average Mode");
            // The overall center frequency and one carrier frequency per segment are kept in
            // separate fields, so each segment's value stays distinct. SegmentNumber is bound
            // beside them as an enum selection.
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_segment1Frequency = m_data.SafeGet<IFrequencyParameter>("CarrierFreqSegment1");
            m_segment2Frequency = m_data.SafeGet<IFrequencyParameter>("CarrierFreqSegment2");
            m_segmentNumber = m_data.SafeGet<IEnumParameter>(NameStrings.SegmentNumber);
            // Actual acquisition values are bound with interfaces that match their units: sample
            // interval and acquisition time as ITimeParameter, IF bandwidth as
            // IFrequencyParameter, and sample count, result length and carrier count as
            // IIntParameter. The detected peak power is a plain double fetched by a literal key.
            m_detectedPeakPower = m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
            m_actualSampleInterval = m_data.SafeGet<ITimeParameter>(NameStrings.ActualSampleInterval);
            m_actualIfbw = m_data.SafeGet<IFrequencyParameter>(NameStrings.ActualIFBW);
            m_actualNumOfSamples = m_data.SafeGet<IIntParameter>(NameStrings.ActualNumOfSamples);
            m_actualAcqTime = m_data.SafeGet<ITimeParameter>(NameStrings.ActualAcqTime);
            m_acturalResultLen = m_data.SafeGet<IIntParameter>(NameStrings.ActuralResultLen);
            m_acturalCarriewNum = m_data.SafeGet<IIntParameter>(NameStrings.ActuralCarriewNum);
            // Format and standard selections are enums. The data rate is bound in two shapes: a
            // single double under ActuralDataRate and a list of doubles under AxActualDataRate.
            // Code needing more than one rate value must read the list field. HeLtfSize and
            // WLANRadioStd use inline literal keys.
            m_subCarrierStd11N = m_data.SafeGet<IEnumParameter>(NameStrings.SubCarrierStd11n);
            m_ofdmActuralModeFormat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDMActuralModeFormat);
            m_dsssActuralModeFormat = m_data.SafeGet<IEnumParameter>(NameStrings.DSSSActuralModeFormat);
            m_acturalDataRate = m_data.SafeGet<IDoubleParameter>(NameStrings.ActuralDataRate);
            m_axActualDataRate = m_data.SafeGet<SAListParameter<double>>(NameStrings.AxActualDataRate);
            m_acturalGuardInterval = m_data.SafeGet<IDoubleParameter>(NameStrings.ActuralGuardInterval);
            m_GuardIntervalSel = m_data.SafeGet<IEnumParameter>(NameStrings.GuardIntervalSel);
            m_HeLTFSize = m_data.SafeGet<IEnumParameter>("HeLtfSize");
            m_Modformat = m_data.SafeGet<IEnumParameter>(NameStrings.ModFormat);
            m_measOffset = m_data.SafeGet<IIntParameter>(NameStrings.MeasOffset);
            m_subCarrierNum = m_data.SafeGet<IIntParameter>(NameStrings.SubCarrierNum);
            m_sucCarrierType = m_data.SafeGet<IEnumParameter>(NameStrings.InternalSubCarrierSel);
            m_radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_carrIQ = m_data.SafeGet<IBooleanParameter>(NameStrings.CarrIQEstimation);
            // The HE subcarrier spacing has its own field and key beside the general spacing, so
            // both can be held at the same time. Counts are integers, and spacings are frequency
            // parameters.
            m_totalSubCarrierNum = m_data.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
            m_subCarrierSpacing = m_data.SafeGet<IFrequencyParameter>(NameStrings.SubCarrierSpacing);
            m_heSubCarrierSpacing = m_data.SafeGet<IFrequencyParameter>(NameStrings.HESubCarrierSpacing);
            // The IQ rotation view is bound as a pair: a boolean state and a double angle.
            m_degreeRotationState = m_data.SafeGet<IBooleanParameter>(NameStrings.ViewIQRotationState);
            m_degreeRotation = m_data.SafeGet<IDoubleParameter>(NameStrings.ViewIQRotation);
            // Status enums for the signal fields of the 11n, 11ac, 11ax and 11ah formats, one
            // field per signal field. The 11ac MIMO usage type and transmit channel count are
            // looked up by inline literals rather than NameStrings constants.
            m_ofdm11nHtsigStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11nHTSIGStat);
            m_ofdm11acVhtSigAStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11acVHTSIGAStat);
            m_ofdm11axHESigAStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11axHESIGAStat);
            m_ofdm11axHESigBStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11axHESIGBStat);
            m_ofdm11acVhtSigBStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11acVHTSIGBStat);
            m_ofdm11nLsigStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11nLSIGStat);
            m_ofdm11NStd = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11nStd);
            m_ofdm11NStreamsOut = m_data.SafeGet<IIntParameter>(NameStrings.OFDM11nStreamsOut);
            m_acMimoUsgType = m_data.SafeGet<IEnumParameter>("ofdm11acMIMOUsageType");
            m_acChans = m_data.SafeGet<IIntParameter>("ofdm11acTxChans");
            m_fftSemWideSpanNonT80 = m_data.SafeGet<IBooleanParameter>(NameStrings.FftSemWideSpanNonT80);
            // The 11ah group adds its own subcarrier standard, three SIG status enums and a
            // standard enum. It also binds two booleans under the OFDM11ahSU and OFDM11ahFixPilot
            // names.
            m_subCarrierStd11ah = m_data.SafeGet<IEnumParameter>(NameStrings.SubCarrierStd11ah);
            m_ofdm11ahSigStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11ahSIGStat);
            m_ofdm11ahSigAStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11ahSIGAStat);
            m_ofdm11ahSigBStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11ahSIGBStat);
            m_ofdm11ahStd = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11ahStd);
            m_ofdm11ahSU = m_data.SafeGet<IBooleanParameter>(NameStrings.OFDM11ahSU);
            m_ofdm11ahFixPilot = m_data.SafeGet<IBooleanParameter>(NameStrings.OFDM11ahFixPilot);
            // Scalar results, mostly as Max/Avg pairs of doubles. Frequency error is bound twice
            // per statistic: in hertz as IFrequencyParameter and in ppm as IDoubleParameter.
            // MaxPeakEvmIndex is an integer kept beside the EVM values.
            m_BurstLength = m_data.SafeGet<IDoubleParameter>(NameStrings.BurstLength);
            m_rmsEvmMax = m_data.SafeGet<IDoubleParameter>(NameStrings.RmsEvmMax);
            m_rmsEvmAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.RmsEvmAvg);
            m_peakEvmMax = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakEvmMax);
            m_peakEvmAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakEvmAvg);
            m_pilotEvmMax = m_data.SafeGet<IDoubleParameter>(NameStrings.PilotEvmMax);
            m_pilotEvmAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.PilotEvmAvg);
            m_dataEvmMax = m_data.SafeGet<IDoubleParameter>(NameStrings.DataEvmMax);
            m_dataEvmAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.DataEvmAvg);
            m_maxPeakEvmIndex = m_data.SafeGet<IIntParameter>(NameStrings.MaxPeakEvmIndex);
            m_freqErrorMaxHz = m_data.SafeGet<IFrequencyParameter>(NameStrings.FreqErrorMaxHz);
            m_freqErrorAvgHz = m_data.SafeGet<IFrequencyParameter>(NameStrings.FreqErrorAvgHz);
            m_freqErrorMaxPpm = m_data.SafeGet<IDoubleParameter>(NameStrings.FreqErrorMaxPpm);
            m_freqErrorAvgPpm = m_data.SafeGet<IDoubleParameter>(NameStrings.FreqErrorAvgPpm);
            m_clockErrorMax = m_data.SafeGet<IDoubleParameter>(NameStrings.ClockErrorMax);
            m_clockErrorAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.ClockErrorAvg);
            m_iqOffsetMax = m_data.SafeGet<IDoubleParameter>(NameStrings.IQOffsetMax);
            m_iqOffsetAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.IQOffsetAvg);
            m_timeOffset = m_data.SafeGet<IDoubleParameter>(NameStrings.TimeOffset);
            // The common pilot error and the packet extension duration use literal keys. The
            // common pilot error is bound both as a plain value and as a separate Degree
            // parameter, so neither form is converted from the other here.
            m_CPEAvg = m_data.SafeGet<IDoubleParameter>("CommonPilotErrorAvg");
            m_CPEMax = m_data.SafeGet<IDoubleParameter>("CommonPilotErrorMax");
            m_CPEAvg_Deg = m_data.SafeGet<IDoubleParameter>("CommonPilotErrorAvgDegree");
            m_CPEMax_Deg = m_data.SafeGet<IDoubleParameter>("CommonPilotErrorMaxDegree");
            m_PEDuration = m_data.SafeGet<IDoubleParameter>("PacketExtentionDuration");
            m_gainImbalanceMax = m_data.SafeGet<IDoubleParameter>(NameStrings.GainImbalanceMax);
            m_gainImbalanceAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.GainImbalanceAvg);
            m_quadrErrorMax = m_data.SafeGet<IDoubleParameter>(NameStrings.QuadrErrorMax);
            m_quadrErrorAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.QuadrErrorAvg);
            m_avgBurstPowerMax = m_data.SafeGet<IDoubleParameter>(NameStrings.AvgBurstPowerMax);
            m_avgBurstPowerAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.AvgBurstPowerAvg);
            m_peakBurstPowerMax = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakBurstPowerMax);
            m_peakBurstPowerAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakBurstPowerAvg);
            m_peakToAvgRatioMax = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakToAvgRatioMax);
            m_peakToAvgRatioAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakToAvgRatioAvg);
            // The ByPercent parameters repeat each EVM statistic under its own name. Both forms of
            // a metric are therefore bound side by side, with no conversion in this class.
            m_rmsEvmMaxByPercent = m_data.SafeGet<IDoubleParameter>(NameStrings.RmsEvmMaxByPercent);
            m_rmsEvmAvgByPercent = m_data.SafeGet<IDoubleParameter>(NameStrings.RmsEvmAvgByPercent);
            m_peakEvmMaxByPercent = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakEvmMaxByPercent);
            m_peakEvmAvgByPercent = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakEvmAvgByPercent);
            m_pilotEvmMaxByPercent = m_data.SafeGet<IDoubleParameter>(NameStrings.PilotEvmMaxByPercent);
            m_pilotEvmAvgByPercent = m_data.SafeGet<IDoubleParameter>(NameStrings.PilotEvmAvgByPercent);
            m_dataEvmMaxByPercent = m_data.SafeGet<IDoubleParameter>(NameStrings.DataEvmMaxByPercent);
            m_dataEvmAvgByPercent = m_data.SafeGet<IDoubleParameter>(NameStrings.DataEvmAvgByPercent);
            // IQ timing skew is bound as ITimeParameter rather than double, unlike the other
            // Max/Avg impairment pairs.
            m_iqTimingSkewMax = m_data.SafeGet<ITimeParameter>(NameStrings.IqTimingSkewMax);
            m_iqTimingSkewAvg = m_data.SafeGet<ITimeParameter>(NameStrings.IqTimingSkewAvg);
            m_Ofdm11acStdMode = m_data.SafeGet<IEnumParameter>("ofdm11acStdMode");
            // In-band emission is bound as an RU index and a symbol index plus four doubles. These
            // are the Max and Avg statistics of both the maximum and the average emission, so each
            // of the four names is a distinct parameter.
            m_MaxInBandEmissionRuIdx = m_data.SafeGet<IIntParameter>("MaxInBandEmissionRuIdx");
            m_MaxInBandEmissionSymbolIdx = m_data.SafeGet<IIntParameter>("MaxInBandEmissionSymbolIdx");
            m_MaxInBandEmissionMax = m_data.SafeGet<IDoubleParameter>("MaxInBandEmissionMax");
            m_AvgInBandEmissionMax = m_data.SafeGet<IDoubleParameter>("AvgInBandEmissionMax");
            m_MaxInBandEmissionAvg = m_data.SafeGet<IDoubleParameter>("MaxInBandEmissionAvg");
            m_AvgInBandEmissionAvg = m_data.SafeGet<IDoubleParameter>("AvgInBandEmissionAvg");
            m_activeRuIndex = m_data.SafeGet<IIntParameter>("Ofdm11axActiveRuIndex");
            // Chip EVM, magnitude error and phase error each come as RMS and peak pairs. The peak
            // magnitude and phase errors also bind an integer index.
            m_chipPeakEvmMax = m_data.SafeGet<IDoubleParameter>(NameStrings.ChipPeakEvmMax);
            m_chipPeakEvmAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.ChipPeakEvmAvg);
            m_rmsMagErrorMax = m_data.SafeGet<IDoubleParameter>(NameStrings.RmsMagErrorMax);
            m_rmsMagErrorAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.RmsMagErrorAvg);
            m_peakMagErrorMax = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakMagErrorMax);
            m_peakMagErrorAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakMagErrorAvg);
            m_maxPeakMagErrorIndex = m_data.SafeGet<IIntParameter>(NameStrings.MaxPeakMagErrorIndex);
            m_rmsPhaseErrorMax = m_data.SafeGet<IDoubleParameter>(NameStrings.RmsPhaseErrorMax);
            m_rmsPhaseErrorAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.RmsPhaseErrorAvg);
            m_peakPhaseErrorMax = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakPhaseErrorMax);
            m_peakPhaseErrorAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakPhaseErrorAvg);
            m_peakMagErrorMax = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakMagErrorMax);
            m_peakMagErrorAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakMagErrorAvg);
            m_maxPeakPhaseErrorIndex = m_data.SafeGet<IIntParameter>(NameStrings.MaxPeakPhaseErrorIndex);
            // Carrier suppression uses Min and Avg instead of the Max and Avg used by the other
            // results. The 11ac TXBF gain is a double fetched by a literal key.
            m_carrSupprMin = m_data.SafeGet<IDoubleParameter>(NameStrings.CarrSupprMin);
            m_carrSupprAvg = m_data.SafeGet<IDoubleParameter>(NameStrings.CarrSupprAvg);
            m_txBFGain = m_data.SafeGet<IDoubleParameter>("ofdm11acTXBFGain");
            // Decoded HT-SIG and L-SIG fields, plus PSDU byte and symbol counts. Bit fields,
            // lengths and counts are integers, yes/no or coded choices are enums, and the legacy
            // data rate is a double.
            m_mcsIndex = m_data.SafeGet<IIntParameter>(NameStrings.McsIndex);
            m_cbw = m_data.SafeGet<IEnumParameter>(NameStrings.Cbw);
            m_htDataLen = m_data.SafeGet<IIntParameter>(NameStrings.HTDataLen);
            m_smooth = m_data.SafeGet<IEnumParameter>(NameStrings.Smooth);
            m_notSounding = m_data.SafeGet<IEnumParameter>(NameStrings.NotSounding);
            m_htSigReserved = m_data.SafeGet<IIntParameter>(NameStrings.HTSigReserved);
            m_aggregation = m_data.SafeGet<IEnumParameter>(NameStrings.Aggregation);
            m_stbc = m_data.SafeGet<IIntParameter>(NameStrings.STBC);
            m_fecCoding = m_data.SafeGet<IEnumParameter>(NameStrings.FECCoding);
            m_shortGi = m_data.SafeGet<IEnumParameter>(NameStrings.ShortGI);
            m_extStreamsNumber = m_data.SafeGet<IIntParameter>(NameStrings.ExtStreamsNumber);
            m_crcResult = m_data.SafeGet<IIntParameter>(NameStrings.CRCResult);
            m_htSigTail = m_data.SafeGet<IIntParameter>(NameStrings.HTSigTail);
            m_lDataRate = m_data.SafeGet<IDoubleParameter>(NameStrings.LDataRate);
            m_lReserved = m_data.SafeGet<IIntParameter>(NameStrings.LReserved);
            m_lDataLen = m_data.SafeGet<IIntParameter>(NameStrings.LDataLen);
            m_lParity = m_data.SafeGet<IIntParameter>(NameStrings.LParity);
            m_lSigTail = m_data.SafeGet<IIntParameter>(NameStrings.LSigTail);
            m_numPsduBytes = m_data.SafeGet<IIntParameter>(NameStrings.numPsduBytes);
            m_numSymbols = m_data.SafeGet<IIntParameter>(NameStrings.numSymbols);
            // Each limit test is bound as a pair: an enum for the test setting and a boolean for
            // its fail status. There are six such pairs: RMS EVM, frequency error, clock error, IQ
            // offset, chip EVM and RF carrier suppression.
            m_rmsEvmTest = m_data.SafeGet<IEnumParameter>(NameStrings.RmsEvmLimitTest);
            m_rmsEvmFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.RmsEvmFailStatus);
            m_freqErrorTest = m_data.SafeGet<IEnumParameter>(NameStrings.FreqErrorTest);
            m_freqErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.FreqErrorFailStatus);
            m_clockErrorTest = m_data.SafeGet<IEnumParameter>(NameStrings.ClockErrorTest);
            m_clockErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.ClockErrorFailStatus);
            m_iqOffsetTest = m_data.SafeGet<IEnumParameter>(NameStrings.IQOffsetTest);
            m_iqOffsetFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.IQOffsetFailStatus);
            m_chipsEvmTest = m_data.SafeGet<IEnumParameter>(NameStrings.ChipsEvmTest);
            m_chipsEvmFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.ChipsEvmFailStatus);
            m_rfCarrSuppTest = m_data.SafeGet<IEnumParameter>(NameStrings.RfCarrSuppTest);
            m_rfCarrSuppFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.RfCarrSuppFailStatus);
            // The OFDM RMS EVM limit, frequency and clock error limits, the general RMS EVM limit
            // and the chip EVM limit are doubles. The per-rate limits from 6 to 54 and the
            // per-modulation limits are IRelativeAmplitudeParameter.
            m_limitOfdmRmsEvm = m_data.SafeGet<IDoubleParameter>(NameStrings.LimitOFDMRmsEvm);
            m_limit6MRmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit6MRmsEvm);
            m_limit9MRmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit9MRmsEvm);
            m_limit12MRmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit12MRmsEvm);
            m_limit18MRmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit18MRmsEvm);
            m_limit24MRmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit24MRmsEvm);
            m_limit36MRmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit36MRmsEvm);
            m_limit48MRmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit48MRmsEvm);
            m_limit54MRmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit54MRmsEvm);
            m_limitFreqError = m_data.SafeGet<IDoubleParameter>(NameStrings.LimitFreqError);
            m_limitClockError = m_data.SafeGet<IDoubleParameter>(NameStrings.LimitClockError);
            m_limitIqOffset = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LimitIQOffset);
            // Some field names differ from their keys: m_limitBpskR1B2Rep2RmsEvm reads
            // LimitBpskR1B2RepRmsEvm, and m_limit1000ChipsEvm reads LimitChipsEvm. When searching
            // by key, look for the NameStrings name, not the field name.
            m_limitBpskR1B2Rep2RmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LimitBpskR1B2RepRmsEvm);
            m_limitBpskR1B2RmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LimitBpskR1B2RmsEvm);
            m_limitBpskR3B4RmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LimitBpskR3B4RmsEvm);
            m_limitQpskR1B2RmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LimitQpskR1B2RmsEvm);
            m_limitQpskR3B4RmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LimitQpskR3B4RmsEvm);
            m_limit16QamR1B2RmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit16QamR1B2RmsEvm);
            m_limit16QamR3B4RmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit16QamR3B4RmsEvm);
            m_limit64QamR2B3RmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit64QamR2B3RmsEvm);
            m_limit64QamR3B4RmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit64QamR3B4RmsEvm);
            m_limit64QamR5B6RmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit64QamR5B6RmsEvm);
            m_limit256QamR3B4RmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit256QamR3B4RmsEvm);
            m_limit256QamR5B6RmsEvm = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit256QamR5B6RmsEvm);
            m_limitRfCarrSuppress = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LimitRfCarrSuppress);
            m_limitRmsEvm = m_data.SafeGet<IDoubleParameter>(NameStrings.LimitRmsEvm);
            m_limit1000ChipsEvm = m_data.SafeGet<IDoubleParameter>(NameStrings.LimitChipsEvm);
            // The 11ax RMS EVM limits are arrays of relative amplitudes, split into common and
            // trigger-based, with DCM and MCS7 variants. The MCS7 power limit is an absolute
            // amplitude whose key is spelled MaxPowerofMcs7. The trigger-based MCS and DCM choice
            // are bound as an integer and a boolean.
            m_LimitAxCommonDcmRmsEvmArray = m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxCommonDcmRmsEvmArray);
            m_LimitAxCommonRmsEvmArray = m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxCommonRmsEvmArray);
            m_LimitAxTriggerBasedDcmRmsEvmArray = m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxTriggerBasedDcmRmsEvmArray);
            m_LimitAxTriggerBasedMcs7DcmRmsEvmArray = m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxTriggerBasedMcs7DcmRmsEvmArray);
            m_LimitAxTriggerBasedMcs7RmsEvmArray = m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxTriggerBasedMcs7RmsEvmArray);
            m_LimitAxTriggerBasedRmsEvmArray = m_data.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxTriggerBasedRmsEvmArray);
            m_MaxPowerOfMcs7 = m_data.SafeGet<IAmplitudeParameter>(NameStrings.MaxPowerofMcs7);
            m_AxTriggerBasedMcs = m_data.SafeGet<IIntParameter>(NameStrings.AxTriggerBasedMcs);
            m_AxTriggerBasedDcm = m_data.SafeGet<IBooleanParameter>(NameStrings.AxTriggerBasedDcm);

            // Unused tone error results mix shapes: a list of booleans for fail indicators, a list
            // of floats for margins, an integer under UnusedToneError_R, and a double for the used
            // tone RMS error. All four use literal keys.
            m_UnusedToneErrorFailIndicatorV = m_data.SafeGet<SAListParameter<bool>>("UnusedToneErrorFailIndicator");
            m_UnusedToneErrorMarginV = m_data.SafeGet<SAListParameter<float>>("UnusedToneErrorMargin");
            m_unusedToneError_R = m_data.SafeGet<IIntParameter>("UnusedToneError_R");
            m_UsedToneErrorRms = m_data.SafeGet<IDoubleParameter>("UsedToneErrorRms");

            // Trace vectors are bound as float lists. The element type must match the list stored
            // in m_data; in this method only FftSemInfo and AxActualDataRate are double lists.
            m_iqRawDataV = m_data.SafeGet<SAListParameter<float>>(NameStrings.IQRawDataV);
            m_iqPolarV = m_data.SafeGet<SAListParameter<float>>(NameStrings.IQPolarV);
            m_magErrorV = m_data.SafeGet<SAListParameter<float>>(NameStrings.MagErrorV);
            m_phaseErrorV = m_data.SafeGet<SAListParameter<float>>(NameStrings.PhaseErrorV);
            m_evmChipV = m_data.SafeGet<SAListParameter<float>>(NameStrings.EvmChipV);
            m_evmSymbolV = m_data.SafeGet<SAListParameter<float>>(NameStrings.EvmSymbolV);
            // The smoothed EVM-per-symbol vector has its own key and field, separate from the
            // unsmoothed one, so both stay available together.
            m_smoothedEvmSymbolV = m_data.SafeGet<SAListParameter<float>>(NameStrings.SmoothedEvmSymbolV);
            m_evmCarrierV = m_data.SafeGet<SAListParameter<float>>(NameStrings.EvmCarrierV);
            m_demodBitsV = m_data.SafeGet<SAListParameter<float>>(NameStrings.DemodBitsV);
            m_ofdm11nHtSigBitV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11nHTSigBitV);
            m_ofdm11acVhtSigBitV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11acVHTSigBitV);
            m_ofdm11nLSigBitV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11nLSigBitV);
            m_ofdm11NBurstInfoV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11nBurstInfoV);
            m_ofdm11acUserInfoV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11acUserInfoV);
            // The MAC header is bound twice under two keys: once as a float vector and once as an
            // IStringParameter.
            m_sigBitsVector = m_data.SafeGet<SAListParameter<float>>(NameStrings.SIGBitsVector);
            m_macHeaderVector = m_data.SafeGet<SAListParameter<float>>(NameStrings.MACHEADERVector);
            m_macHeaderVectorString = m_data.SafeGet<IStringParameter>(NameStrings.MACHEADERVectorString);
            // 11ax tone-level traces: power against subcarrier, unused tone error against RU, the
            // unused tone error limit mask and a distance vector. All are fetched by literal keys.
            m_ofdm11axPowerVsSubCarrier = m_data.SafeGet<SAListParameter<float>>("Ofdm11axPowerVsSubCarrierV");
            m_ofdm11axUnusedToneErrorVsRu = m_data.SafeGet<SAListParameter<float>>("Ofdm11axUnusedToneErrorVsRuV");
            m_unusedToneErrorLimitMask = m_data.SafeGet<SAListParameter<float>>("UnusedToneErrorLimitMask");
            m_unusedToneErrorDistanceV = m_data.SafeGet<SAListParameter<float>>("UnusedToneErrorDistanceV");
            m_ofdm11ahSigBitV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11ahSigBitV);
            m_ofdm11ahSigAplusBBitV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11ahSigAplusBBitV);
            m_ofdm11ahTravelPilotLocV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11ahTravelPilotLocV);
            m_ofdm11axSigABitV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11axSigABitV);
            // SIG-B bits are split into common and user parts, each bound as two vectors numbered
            // 1 and 2. RuCountFromSIGBCommonPart is a single integer bound between them and the
            // OFDM vectors.
            m_ofdm11axSigBCommonBitV1 = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11axSigBCommonBitV1);
            m_ofdm11axSigBCommonBitV2 = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11axSigBCommonBitV2);
            m_ofdm11axSigBBitV1 = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11axSigBBitV1);
            m_ofdm11axSigBBitV2 = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11axSigBBitV2);
            m_RuCountFromSIGBCommonPart = m_data.SafeGet<IIntParameter>("RuCountFromSIGBCommonPart");
            // Vector forms of the OFDM impairments (frequency error, IQ gain imbalance, quadrature
            // error and IQ time skew) are bound as float lists alongside the scalar results above.
            m_ofdmPreFreqErrV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDMPreFreqErrV);
            m_ofdmIqGainImbV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDMIqGainImbV);
            m_ofdmIqQuarErrorV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDMIqQuarErrorV);
            m_ofdmIqTimeSkewV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDMIqTimeSkewV);
            m_dsssPreambleBitsV = m_data.SafeGet<SAListParameter<float>>(NameStrings.DsssPreambleV);
            m_dsssHeaderBitsV = m_data.SafeGet<SAListParameter<float>>(NameStrings.DsssHeaderV);
            m_dsssDataBitsV = m_data.SafeGet<SAListParameter<float>>(NameStrings.DsssDataV);
            // The FFT spectrum-emission traces are bound as four float lists: spectrum, normalized
            // spectrum, relative limit and failed points. The related FftSemInfo is a list of
            // doubles.
            m_fftSemSpectrum = m_data.SafeGet<SAListParameter<float>>(NameStrings.FftSemSpectrumV);
            m_fftSemSpectrumNormalized = m_data.SafeGet<SAListParameter<float>>(NameStrings.FftSemSpectrumNormalizedV);
            m_fftSemRelLimit = m_data.SafeGet<SAListParameter<float>>(NameStrings.FftSemRelLimitV);
            m_fftSemFailedPoints = m_data.SafeGet<SAListParameter<float>>(NameStrings.FftSemFailedPointsV);
            m_fftSemInfo = m_data.SafeGet<SAListParameter<double>>(NameStrings.FftSemInfo);
            // The flatness trace uses a NameStrings key, while its upper and lower limit traces
            // use literal keys. All three are float lists.
            m_flatnessTrace = m_data.SafeGet<SAListParameter<float>>(NameStrings.FlatnessV);
            m_flatnessUpperLimitTrace = m_data.SafeGet<SAListParameter<float>>("FlatnessUpperLimitV");
            m_flatnessLowerLimitTrace = m_data.SafeGet<SAListParameter<float>>("FlatnessLowerLimitV");
            m_iPolarV = m_data.SafeGet<SAListParameter<float>>(NameStrings.IPolarV);
            m_qPolarV = m_data.SafeGet<SAListParameter<float>>(NameStrings.QPolarV);
            m_iFullPolarV = m_data.SafeGet<SAListParameter<float>>(NameStrings.IFullPolarV);
            m_qFullPolarV = m_data.SafeGet<SAListParameter<float>>(NameStrings.QFullPolarV);
            m_statePositionV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDMStatePositionV);
            // The TXBF calibration angle and magnitude vectors use literal keys in the same
            // ofdm11acTXBF naming as the TXBF gain bound above.
            m_bfCalAngleV = m_data.SafeGet<SAListParameter<float>>("ofdm11acTXBFCalAngleV");
            m_bfCalMagV = m_data.SafeGet<SAListParameter<float>>("ofdm11acTXBFCalMagV");
        }
    }
}
