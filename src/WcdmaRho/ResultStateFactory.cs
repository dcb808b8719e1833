/*
 * Sets up, in one constructor, the named result parameters this measurement exposes: a 25-slot
 * list-parameter array keyed for MEAS/READ/FETC output, plus many standalone integer, double,
 * amplitude, frequency, string, boolean and list parameters. Slots 1 to 24 of the array are each
 * assigned to a field, and each field is the same object as its slot, so a Key or DefaultValue set
 * through the field names and configures that slot. The standalone parameters get only a key and,
 * where needed, a display format, unit suffix, internal unit, NaN permission, default value or
 * save/recall type. No measured values are written here; the constructor only gives every result a
 * key and its display and default settings.
 */
namespace BriroDor.Measurements.WcdmaRho
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using BriroDor.Application;
    using Keysight.SA.Data;
    
    /// <summary>
    /// Defines the ResultStateFactory used for the Measurement Extension.
    /// </summary>
    [DesignerCategory("")]
    public class ResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Constructor for the class, typically called by the TM framework. Use this constructor to
        /// define the states in the state machine.
        /// </summary>
        /// <param name="platform">The platform object, if needed to access platform methods or properties.</param>
        public ResultStateFactory(Hashtable platform)
            : base("ResultStateFactory")
        {
            // m_ResultVectors
            this.m_ResultVectors = new SAListParameterArray<double>();
            // Setting DefaultValue through the indexer on slots 9 and 11 compiles only if each
            // element is a reference type, so every field taken from this array below refers to
            // the array's own element, and renaming it through the field renames the slot.
            this.m_ResultVectors.Key = "MEAS/READ/FETC Results";
                // Size is set before any slot is read, so the indexes 1 to 24 used below all fall
                // inside the 25 slots numbered 0 through 24.
                this.m_ResultVectors.Size = 25;
                // The key of slot 1 carries the same number as its index; slots 14, 15, 17, 18, 19
                // and 20 follow the same pattern.
                this.m_ScalarResults1 = this.m_ResultVectors[1];
                    this.m_ScalarResults1.Key = "Scalar Results n=1";
                    // Detected slot format and preamble signature are separate integer parameters
                    // with their own keys, not elements of the slot-1 list.
                    this.m_dpcchSlotFormatDetected = new IntParameter();
                    this.m_dpcchSlotFormatDetected.Key = "Dpcch Slot Format Detected";
                    this.m_prachPreambleSignatureDetected = new IntParameter();
                    this.m_prachPreambleSignatureDetected.Key = "Prach Preamble Signature Detected";
                // Slots 2 to 5 are trace vectors that only receive a key here; unlike slots 9 and
                // 11 they get no explicit DefaultValue.
                this.m_EvmVector = this.m_ResultVectors[2];
                    this.m_EvmVector.Key = "EVM Vector";
                this.m_MagErrorVector = this.m_ResultVectors[3];
                    this.m_MagErrorVector.Key = "Mag Error Vector";
                this.m_PhaseErrorVector = this.m_ResultVectors[4];
                    this.m_PhaseErrorVector.Key = "Phase Error Vector";
                this.m_IqTraceVector = this.m_ResultVectors[5];
                    this.m_IqTraceVector.Key = "IQ Trace Vector";
                
                // Slot 6 is the pass/fail list; the six integer parameters that follow, one per
                // limit test (RMS EVM, peak EVM, rho, peak CDE, frequency error, CPICH power), are
                // separate objects rather than entries read from that list.
                this.m_PassFailList = this.m_ResultVectors[6];
                    this.m_PassFailList.Key = "Pass/Fail List";
                    this.m_RmsEvmPassFail = new IntParameter();
                    this.m_RmsEvmPassFail.Key = "RMS EVM Pass/Fail Result";
                    this.m_PeakEvmPassFail = new IntParameter();
                    this.m_PeakEvmPassFail.Key = "Peak EVM Pass/Fail Result";
                    this.m_RhoPassFail = new IntParameter();
                    this.m_RhoPassFail.Key = "Rho Pass Fail";
                    this.m_PeakCdePassFail = new IntParameter();
                    this.m_PeakCdePassFail.Key = "Peak CDE Pass/Fail";
                    this.m_FreqErrorPassFail = new IntParameter();
                    this.m_FreqErrorPassFail.Key = "Frequency Error Pass/Fail";
                    this.m_CpichPowerPassFail = new IntParameter();
                    this.m_CpichPowerPassFail.Key = "CPICH Power over a Frame Pass/Fail";
                
                // Slots 7 and 8 get keys only; the symbol width and active-state lists created
                // right after slot 8 are standalone SAListParameter objects, not taken from the
                // array.
                this.m_OvsfResultsVector = this.m_ResultVectors[7];
                    this.m_OvsfResultsVector.Key = "OVSF Results Vector";
                this.m_SingleSlotCdpVector = this.m_ResultVectors[8];
                    this.m_SingleSlotCdpVector.Key = "CDP Vector of Single Slot";
                    this.m_SingleSlotSymbolWidth = new SAListParameter<double>();
                    this.m_SingleSlotSymbolWidth.Key = "Symbol Width of Single Slot";
                    this.m_SingleSlotActiveStates = new SAListParameter<double>();
                    this.m_SingleSlotActiveStates.Key = "Active State of Single Slot";
                    // Slot 9's default is set through the array before its field is assigned;
                    // since both name the same object, setting it through the field afterwards
                    // would have the same effect. The default wraps the one-element
                    // m_invalidTrace0 array, which as a field initializer already exists when this
                    // constructor body runs.
                    this.m_ResultVectors[9].DefaultValue = new SAListValue<double>(this.m_invalidTrace0);
                this.m_RmsEvmVectorPerSlot = this.m_ResultVectors[9];
                    this.m_RmsEvmVectorPerSlot.Key = "RMS EVM Vector per Slot";
                // Slot 10 is keyed as the peak CDE trace and, unlike its neighbours 9 and 11, gets
                // no explicit default.
                this.m_PeakCdeTraceVector = this.m_ResultVectors[10];
                    this.m_PeakCdeTraceVector.Key = "Peak CDE All Info Trace Vector";
                    
                // Slot 11 repeats the slot-9 pattern: default set through the array index, then
                // the field assigned, then the key set through the field.
                this.m_ResultVectors[11].DefaultValue = new SAListValue<double>(this.m_invalidTrace0);
                this.m_FreqErrorVectorPerSlot = this.m_ResultVectors[11];
                    this.m_FreqErrorVectorPerSlot.Key = "Frequency Error per Slot";
                // Slots 12 and 13 hold the per-slot CPICH power and average total power vectors
                // and receive keys only.
                this.m_SlotCpichPowerVector = this.m_ResultVectors[12];
                    this.m_SlotCpichPowerVector.Key = "Slot CPICH Power Vector";
                this.m_SlotAverageTotalPowerVector = this.m_ResultVectors[13];
                    this.m_SlotAverageTotalPowerVector.Key = "Slot Average Total Power Vector";
                
                // Slot 14 heads the averaged results; each DoubleParameter below pairs a
                // fixed-point format with a unit suffix, so an RMS EVM of 2.3456 formats with
                // {0:F2} as 2.35 and carries the % suffix.
                this.m_ScalarResults14 = this.m_ResultVectors[14];
                    this.m_ScalarResults14.Key = "Scalar Results n=14";
                    this.m_RmsEvmAvg = new DoubleParameter();
                    this.m_RmsEvmAvg.Key = "RMS EVM Avg";
                    this.m_RmsEvmAvg.FormatString = "{0:F2}";
                    this.m_RmsEvmAvg.FormattedValueSuffix = "%";
                    this.m_PeakEvmAvg = new DoubleParameter();
                    this.m_PeakEvmAvg.Key = "Peak EVM Avg";
                    this.m_PeakEvmAvg.FormatString = "{0:F2}";
                    this.m_PeakEvmAvg.FormattedValueSuffix = "%";
                    this.m_MagErrorAvg = new DoubleParameter();
                    this.m_MagErrorAvg.Key = "Mag Error Avg";
                    this.m_MagErrorAvg.FormatString = "{0:F2}";
                    this.m_MagErrorAvg.FormattedValueSuffix = "%";
                    // Phase error uses the degree sign as its suffix instead of %, so 1.234 is
                    // shown as 1.23 with °.
                    this.m_PhaseErrorAvg = new DoubleParameter();
                    this.m_PhaseErrorAvg.Key = "Phase Error Avg";
                    this.m_PhaseErrorAvg.FormatString = "{0:F2}";
                    this.m_PhaseErrorAvg.FormattedValueSuffix = "°";		//0xb0
                    // The amplitude and frequency types write their unit inside the format string
                    // instead of through FormattedValueSuffix, so an I/Q offset of -31.456 formats
                    // as -31.46dB.
                    this.m_IqOffsetAvg = new RelativeAmplitudeParameter();
                    this.m_IqOffsetAvg.Key = "I/Q Offset";
                    this.m_IqOffsetAvg.FormatString = "{0:F2}dB";
                    this.m_FreqErrorAvg = new FrequencyParameter();
                    this.m_FreqErrorAvg.Key = "Frequency Error Avg";
                    this.m_FreqErrorAvg.FormatString = "{0:F2}Hz";
                    // Rho keeps five decimals: 0.9987654 formats as 0.99877.
                    this.m_RhoResultAvg = new DoubleParameter();
                    this.m_RhoResultAvg.Key = "Rho Result Avg";
                    this.m_RhoResultAvg.FormatString = "{0:F5}";
                    this.m_PeakCdeAvg = new RelativeAmplitudeParameter();
                    this.m_PeakCdeAvg.Key = "Peak Cde Result Avg";
                    this.m_PeakCdeAvg.FormatString = "{0:F2}dB";
                    // Channel number and active channel count are integers and get no format
                    // string.
                    this.m_PeakCdeChNum = new IntParameter();
                    this.m_PeakCdeChNum.Key = "Peak Cde Channel Number";
                    this.m_NumOfActiveChannelsAvg = new IntParameter();
                    this.m_NumOfActiveChannelsAvg.Key = "Number of Active Channels Averaged";
                    // Time offset is a plain double shown in chips with three decimals, so 0.12345
                    // becomes 0.123; its meas-offset counterpart further down uses a TimeParameter
                    // instead.
                    this.m_TimeOffsetAvg = new DoubleParameter();
                    this.m_TimeOffsetAvg.Key = "Time Offset Result";
                    this.m_TimeOffsetAvg.FormatString = "{0:F3}";
                    this.m_TimeOffsetAvg.FormattedValueSuffix = "chips";
                    this.m_CpichPowerSlotAvg = new RelativeAmplitudeParameter();
                    this.m_CpichPowerSlotAvg.Key = "CPICH Power over a Slot";
                    this.m_CpichPowerSlotAvg.FormatString = "{0:F2}dB";
                    // Total power is the only averaged result with an absolute amplitude type; it
                    // admits NaN, and its internal unit is dBm, the same unit its format string
                    // appends.
                    this.m_TotalPowerSlotAvg = new AmplitudeParameter();
                    this.m_TotalPowerSlotAvg.NanAllowed = true;
                    this.m_TotalPowerSlotAvg.Key = "Total Power over a Slot";
                    this.m_TotalPowerSlotAvg.InternalUnit = AntennaAmplitudeUnit.dBm; // Internal unit
                    this.m_TotalPowerSlotAvg.FormatString = "{0:F2}dBm";
                    // First slot number is an integer with no format and is the last entry of the
                    // slot-14 group.
                    this.m_FirstSlotNumber = new IntParameter();
                    this.m_FirstSlotNumber.Key = "First Slot Number";
                
                // Slot 15 mirrors slot 14 with maximum values, keeping the same types and formats,
                // but no channel number, active channel count or first slot number is created for
                // it.
                this.m_ScalarResults15 = this.m_ResultVectors[15];
                    this.m_ScalarResults15.Key = "Scalar Results n=15";
                    this.m_RmsEvmMax = new DoubleParameter();
                    this.m_RmsEvmMax.Key = "RMS EVM Max";
                    this.m_RmsEvmMax.FormatString = "{0:F2}";
                    this.m_RmsEvmMax.FormattedValueSuffix = "%";
                    // This key reads Peak EVM PeakHold Max instead of the plain name-plus-Max form
                    // used by its neighbours, so any lookup by key has to use it exactly as
                    // written.
                    this.m_PeakEvmMax = new DoubleParameter();
                    this.m_PeakEvmMax.Key = "Peak EVM PeakHold Max";
                    this.m_PeakEvmMax.FormatString = "{0:F2}";
                    this.m_PeakEvmMax.FormattedValueSuffix = "%";
                    this.m_MagErrorMax = new DoubleParameter();
                    this.m_MagErrorMax.Key = "Mag Error Max";
                    this.m_MagErrorMax.FormatString = "{0:F2}";
                    this.m_MagErrorMax.FormattedValueSuffix = "%";
                    this.m_PhaseErrorMax = new DoubleParameter();
                    this.m_PhaseErrorMax.Key = "Phase Error Max";
                    this.m_PhaseErrorMax.FormatString = "{0:F2}";
                    this.m_PhaseErrorMax.FormattedValueSuffix = "°";		//0xb0
                    this.m_IqOffsetMax = new RelativeAmplitudeParameter();
                    this.m_IqOffsetMax.Key = "I/Q Offset Max";
                    this.m_IqOffsetMax.FormatString = "{0:F2}dB";
                    this.m_FreqErrorMax = new FrequencyParameter();
                    this.m_FreqErrorMax.Key = "Frequency Error Max";
                    this.m_FreqErrorMax.FormatString = "{0:F2}Hz";
                    this.m_RhoResultMax = new DoubleParameter();
                    this.m_RhoResultMax.Key = "Rho Result Max";
                    this.m_RhoResultMax.FormatString = "{0:F5}";
                    this.m_PeakCdeMax = new RelativeAmplitudeParameter();
                    this.m_PeakCdeMax.Key = "Peak Cde Result Max";
                    this.m_PeakCdeMax.FormatString = "{0:F2}dB";
                    this.m_TimeOffsetMax = new DoubleParameter();
                    this.m_TimeOffsetMax.Key = "Time Offset Result Max";
                    this.m_TimeOffsetMax.FormatString = "{0:F3}";
                    this.m_TimeOffsetMax.FormattedValueSuffix = "chips";
                    this.m_CpichPowerSlotMax = new RelativeAmplitudeParameter();
                    this.m_CpichPowerSlotMax.Key = "CPICH Power over a Slot Max";
                    this.m_CpichPowerSlotMax.FormatString = "{0:F2}dB";
                    // Like its slot-14 twin, the maximum total power admits NaN and uses dBm as
                    // its internal unit.
                    this.m_TotalPowerSlotMax = new AmplitudeParameter();
                    this.m_TotalPowerSlotMax.NanAllowed = true;
                    this.m_TotalPowerSlotMax.Key = "Total Power over a Slot Max";
                    this.m_TotalPowerSlotMax.InternalUnit = AntennaAmplitudeUnit.dBm;		// Internal unit
                    this.m_TotalPowerSlotMax.FormatString = "{0:F2}dBm";
                
                // Slot 16 is the active RCDE channel list and receives a key only.
                this.m_ActiveRCdeChannelListVector = this.m_ResultVectors[16];
                    this.m_ActiveRCdeChannelListVector.Key = "Active RCDE Channel List Trace Vector";
                    
                // Slots 17 and 18 hold RCDE results, average in 17 and maximum in 18; the
                // relative-amplitude values all format to two decimals with dB.
                this.m_ScalarResults17 = this.m_ResultVectors[17];
                    this.m_ScalarResults17.Key = "Scalar Results n=17";
                    this.m_Avg64QamRCdeAvg = new RelativeAmplitudeParameter();
                    this.m_Avg64QamRCdeAvg.Key = "Avg 64QAM RCDE Avg";
                    this.m_Avg64QamRCdeAvg.FormatString = "{0:F2}dB";
                    this.m_PeakRCdeAvg = new RelativeAmplitudeParameter();
                    this.m_PeakRCdeAvg.Key = "Peak RCDE Avg";
                    this.m_PeakRCdeAvg.FormatString = "{0:F2}dB";
                    
                this.m_ScalarResults18 = this.m_ResultVectors[18];
                    this.m_ScalarResults18.Key = "Scalar Results n=18";
                    this.m_Avg64QamRCdeMax = new RelativeAmplitudeParameter();
                    this.m_Avg64QamRCdeMax.Key = "Avg 64QAM RCDE Max";
                    this.m_Avg64QamRCdeMax.FormatString = "{0:F2}dB";
                    this.m_PeakRCdeMax = new RelativeAmplitudeParameter();
                    this.m_PeakRCdeMax.Key = "Peak RCDE Max";
                    this.m_PeakRCdeMax.FormatString = "{0:F2}dB";
                    // Symbol rate and code index are doubles formatted with {0:F0}, which rounds
                    // to a whole number (37.6 shows as 38), while the I/Q part keeps two decimals.
                    this.m_PeakRCdeMaxSymbolRate = new DoubleParameter();
                    this.m_PeakRCdeMaxSymbolRate.Key = "Peak RCDE Max Symbol Rate";
                    this.m_PeakRCdeMaxSymbolRate.FormatString = "{0:F0}";
                    this.m_PeakRCdeMaxCodeIndex = new DoubleParameter();
                    this.m_PeakRCdeMaxCodeIndex.Key = "Peak RCDE Max Code Index";
                    this.m_PeakRCdeMaxCodeIndex.FormatString = "{0:F0}";
                    this.m_PeakRCdeMaxIqPart = new DoubleParameter();
                    this.m_PeakRCdeMaxIqPart.Key = "Peak RCDE Max IQ Part";
                    this.m_PeakRCdeMaxIqPart.FormatString = "{0:F2}";
                    
                // Slot 19 groups the detected scrambling code and the I/Q gain imbalance and
                // quadrature error results; these five are the only parameters in the constructor
                // given the PreservedButDoNotRun save/recall type.
                this.m_ScalarResults19 = this.m_ResultVectors[19];
                    this.m_ScalarResults19.Key = "Scalar Results n=19";
                    // The default here is NaN rather than a code number such as 0, which the
                    // NanAllowed flag set just before it admits.
                    this.m_DetectedPScrmableCode = new DoubleParameter();
                    this.m_DetectedPScrmableCode.Key = "Detected Primary Scrmable Code";
                    this.m_DetectedPScrmableCode.FormatString = "{0:F0}";
                    this.m_DetectedPScrmableCode.NanAllowed = true;
                    this.m_DetectedPScrmableCode.DefaultValue = double.NaN;
                    this.m_DetectedPScrmableCode.SaveRecallType = SaveRecallType.PreservedButDoNotRun;
                    // Gain imbalance and quadrature error take 0.0 as DefaultValue and copy it
                    // into Value at once, so each holds 0.0 after construction; NanAllowed is set
                    // afterwards and still admits NaN.
                    this.m_IQGainImbalanceAvg = new RelativeAmplitudeParameter();
                    this.m_IQGainImbalanceAvg.Key = "IQ Gain Imbalance Avg";
                    this.m_IQGainImbalanceAvg.DefaultValue = 0.0;
                    this.m_IQGainImbalanceAvg.Value = this.m_IQGainImbalanceAvg.DefaultValue;
                    this.m_IQGainImbalanceAvg.FormatString = "{0:F2}dB";
                    this.m_IQGainImbalanceAvg.NanAllowed = true;
                    this.m_IQGainImbalanceAvg.SaveRecallType = SaveRecallType.PreservedButDoNotRun;
                    this.m_IQGainImbalanceMax = new RelativeAmplitudeParameter();
                    this.m_IQGainImbalanceMax.Key = "IQ Gain Imbalance Max";
                    this.m_IQGainImbalanceMax.DefaultValue = 0.0;
                    this.m_IQGainImbalanceMax.Value = this.m_IQGainImbalanceMax.DefaultValue;
                    this.m_IQGainImbalanceMax.FormatString = "{0:F2}dB";
                    this.m_IQGainImbalanceMax.NanAllowed = true;
                    this.m_IQGainImbalanceMax.SaveRecallType = SaveRecallType.PreservedButDoNotRun;
                    // Quadrature error is a plain double with a degree suffix rather than an angle
                    // type, so 1.234 is shown as 1.23 with °.
                    this.m_IQQuadErrorAvg = new DoubleParameter();
                    this.m_IQQuadErrorAvg.Key = "IQ Quad Error Avg";
                    this.m_IQQuadErrorAvg.DefaultValue = 0.0;
                    this.m_IQQuadErrorAvg.Value = this.m_IQQuadErrorAvg.DefaultValue;
                    this.m_IQQuadErrorAvg.FormatString = "{0:F2}";
                    this.m_IQQuadErrorAvg.FormattedValueSuffix = "°";//0xb0
                    this.m_IQQuadErrorAvg.NanAllowed = true;
                    this.m_IQQuadErrorAvg.SaveRecallType = SaveRecallType.PreservedButDoNotRun;
                    this.m_IQQuadErrorMax = new DoubleParameter();
                    this.m_IQQuadErrorMax.Key = "IQ Quad Error Max";
                    this.m_IQQuadErrorMax.DefaultValue = 0.0;
                    this.m_IQQuadErrorMax.Value = this.m_IQQuadErrorMax.DefaultValue;
                    this.m_IQQuadErrorMax.FormatString = "{0:F2}";
                    this.m_IQQuadErrorMax.FormattedValueSuffix = "°";//0xb0
                    this.m_IQQuadErrorMax.NanAllowed = true;
                    this.m_IQQuadErrorMax.SaveRecallType = SaveRecallType.PreservedButDoNotRun;
                    
                this.m_ScalarResults20 = this.m_ResultVectors[20];
                    this.m_ScalarResults20.Key = "Scalar Results n=20";
                    this.m_IOffsetAvg = new DoubleParameter();
                    this.m_IOffsetAvg.Key = "I Offset Avg";
                    this.m_IOffsetAvg.FormatString = "{0:F2}";
                    this.m_IOffsetAvg.NanAllowed = true;
                    this.m_IOffsetAvg.DefaultValue = double.NaN;
                    this.m_IOffsetMax = new DoubleParameter();
                    this.m_IOffsetMax.Key = "I Offset Max";
                    this.m_IOffsetMax.FormatString = "{0:F2}";
                    this.m_IOffsetMax.NanAllowed = true;
                    this.m_IOffsetMax.DefaultValue = double.NaN;
                    this.m_QOffsetAvg = new DoubleParameter();
                    this.m_QOffsetAvg.Key = "Q Offset Avg";
                    this.m_QOffsetAvg.FormatString = "{0:F2}";
                    this.m_QOffsetAvg.NanAllowed = true;
                    this.m_QOffsetAvg.DefaultValue = double.NaN;
                    this.m_QOffsetMax = new DoubleParameter();
                    this.m_QOffsetMax.Key = "Q Offset Max";
                    this.m_QOffsetMax.FormatString = "{0:F2}";
                    this.m_QOffsetMax.NanAllowed = true;
                    this.m_QOffsetMax.DefaultValue = double.NaN;
                    // Each of these per-slot lists defaults to an SAListValue built from the
                    // one-element m_invalidTrace0 array, the same default given to slots 9 and 11.
                    this.m_IqCompensatedVector = new SAListParameter<double>();
                    this.m_IqCompensatedVector.Key = "IQ Compensated Vector";
                    this.m_IqCompensatedVector.DefaultValue = new SAListValue<double>(this.m_invalidTrace0);
                    this.m_SlotPeakCdeCodeLevel = new SAListParameter<double>();
                    this.m_SlotPeakCdeCodeLevel.Key = "Slot Peak CDE Code Level";
                    this.m_SlotPeakCdeCodeLevel.DefaultValue = new SAListValue<double>(this.m_invalidTrace0);
                    this.m_SlotPeakCdeCodeIndex = new SAListParameter<double>();
                    this.m_SlotPeakCdeCodeIndex.Key = "Slot Peak CDE Code Index";
                    this.m_SlotPeakCdeCodeIndex.DefaultValue = new SAListValue<double>(this.m_invalidTrace0);
                    this.m_SlotPeakCdeIqPart = new SAListParameter<double>();
                    this.m_SlotPeakCdeIqPart.Key = "Slot Peak CDE I/Q Part";
                    this.m_SlotPeakCdeIqPart.DefaultValue = new SAListValue<double>(this.m_invalidTrace0);
                    this.m_SlotPeakCdeValue = new SAListParameter<double>();
                    this.m_SlotPeakCdeValue.Key = "Slot Peak CDE Value";
                    this.m_SlotPeakCdeValue.DefaultValue = new SAListValue<double>(this.m_invalidTrace0);
                    // A general ListParameter whose ElementType is a BooleanParameter instance, so
                    // its entries are typed as booleans instead of the doubles held by the
                    // SAListParameter<double> lists.
                    this.m_ActiveSlotFlagVector = new ListParameter();
                    this.m_ActiveSlotFlagVector.Key = "Active Slot Flag Vector";
                    this.m_ActiveSlotFlagVector.ElementType = new BooleanParameter();
                    // Code level and index use {0:D}, the integer decimal format, so 7 shows as 7
                    // with no fraction; the I/Q part of the peak is a string parameter instead.
                    this.m_PeakCdeCodeLevel = new IntParameter();
                    this.m_PeakCdeCodeLevel.Key = "Peak CDE Code Level";
                    this.m_PeakCdeCodeLevel.FormatString = "{0:D}";
                    this.m_PeakCdeCodeIq = new StringParameter();
                    this.m_PeakCdeCodeIq.Key = "Peak CDE Code I/Q Type";
                    // The peak active CDE set repeats the peak CDE fields: average, maximum, code
                    // level, code index and I/Q type.
                    this.m_PeakActiveCdeAvg = new RelativeAmplitudeParameter();
                    this.m_PeakActiveCdeAvg.Key = "Peak Active CDE Averaged";
                    this.m_PeakActiveCdeAvg.FormatString = "{0:F2}dB";
                    this.m_PeakActiveCdeMax = new RelativeAmplitudeParameter();
                    this.m_PeakActiveCdeMax.Key = "Peak Active CDE Max";
                    this.m_PeakActiveCdeMax.FormatString = "{0:F2}dB";
                    this.m_PeakActiveCdeCodeLevel = new IntParameter();
                    this.m_PeakActiveCdeCodeLevel.Key = "Peak Active CDE Code Level";
                    this.m_PeakActiveCdeCodeLevel.FormatString = "{0:D}";
                    this.m_PeakActiveCdeCodeIndex = new IntParameter();
                    this.m_PeakActiveCdeCodeIndex.Key = "Peak Active CDE Code Index";
                    this.m_PeakActiveCdeCodeIndex.FormatString = "{0:D}";
                    this.m_PeakActiveCdeIqPart = new StringParameter();
                    this.m_PeakActiveCdeIqPart.Key = "Peak Active CDE I/Q Type";
                    // The peak active channel count sits here rather than with the other maxima in
                    // slot 15.
                    this.m_NumOfActiveChannelsMax = new IntParameter();
                    this.m_NumOfActiveChannelsMax.Key = "Number of Active Channels Peak";
                    // The first PCG index list has no explicit default, unlike the magnitude and
                    // phase error per-slot lists below it.
                    this.m_FirstPcgIndexVectorSlot = new SAListParameter<double>();
                    this.m_FirstPcgIndexVectorSlot.Key = "First PCG Index Vector per Slot";
                    this.m_MagErrorVectorPerSlot = new SAListParameter<double>();
                    this.m_MagErrorVectorPerSlot.Key = "RMS Magnitude Error per Slot";
                    this.m_MagErrorVectorPerSlot.DefaultValue = new SAListValue<double>(this.m_invalidTrace0);
                    this.m_PhaseErrorVectorPerSlot = new SAListParameter<double>();
                    this.m_PhaseErrorVectorPerSlot.Key = "RMS Phase Error per slot";
                    this.m_PhaseErrorVectorPerSlot.DefaultValue = new SAListValue<double>(this.m_invalidTrace0);
                
                // One meas-offset parameter per averaged or peak result; only keys are set, except
                // total power, which also admits NaN like the averaged and maximum total power.
                this.m_RhoMeasOffset = new DoubleParameter();
                    this.m_RhoMeasOffset.Key = "RHO Meas Offset";
                this.m_RmsEvmMeasOffset = new DoubleParameter();
                    this.m_RmsEvmMeasOffset.Key = "RMS EVM Meas Offset";
                this.m_PeakEvmMeasOffset = new DoubleParameter();
                    this.m_PeakEvmMeasOffset.Key = "Peak EVM Meas Offset";
                this.m_FreqErrorMeasOffset = new FrequencyParameter();
                    this.m_FreqErrorMeasOffset.Key = "Frequency Error Meas Offset";
                this.m_CpichPowerMeasOffset = new RelativeAmplitudeParameter();
                    this.m_CpichPowerMeasOffset.Key = "CPICH Power Meas Offset";
                this.m_TotalPowerMeasOffset = new AmplitudeParameter();
                    this.m_TotalPowerMeasOffset.Key = "Total Power Meas Offset";
                    this.m_TotalPowerMeasOffset.NanAllowed = true;
                this.m_MagErrorMeasOffset = new DoubleParameter();
                    this.m_MagErrorMeasOffset.Key = "Mag Error Meas Offset"; 
                this.m_PhaseErrorMeasOffset = new DoubleParameter();
                    this.m_PhaseErrorMeasOffset.Key = "Phase Error Meas Offset";
                this.m_IqOffsetMeasOffset = new RelativeAmplitudeParameter();
                    this.m_IqOffsetMeasOffset.Key = "I/Q Offset Meas Offset";
                // A TimeParameter is stored in a field typed IDoubleParameter, which compiles only
                // because TimeParameter implements that interface.
                this.m_TimeOffsetMeasOffset = new TimeParameter();
                    this.m_TimeOffsetMeasOffset.Key = "Time Offset Meas Offset";
                this.m_NumOfActiveChannelsMeasOffset = new IntParameter();
                    this.m_NumOfActiveChannelsMeasOffset.Key = "Number of Active Channels Meas Offset";
                this.m_PeakCdeMeasOffset = new RelativeAmplitudeParameter();
                    this.m_PeakCdeMeasOffset.Key = "Peak CDE Meas Offset";
                this.m_PeakCdeCodeLevelMeasOffset = new IntParameter();
                    this.m_PeakCdeCodeLevelMeasOffset.Key = "Peak CDE Code Level Meas Offset";
                this.m_PeakCdeCodeIndexMeasOffset = new IntParameter();
                    this.m_PeakCdeCodeIndexMeasOffset.Key = "Peak CDE Code Index Meas Offset";
                // The I/Q part offsets are string parameters, matching the string type of
                // m_PeakCdeCodeIq and m_PeakActiveCdeIqPart.
                this.m_PeakCdeIqPartMeasOffset = new StringParameter();
                    this.m_PeakCdeIqPartMeasOffset.Key = "Peak CDE I/Q Part Meas Offset";
                this.m_PeakActiveCdeMeasOffset = new RelativeAmplitudeParameter();
                    this.m_PeakActiveCdeMeasOffset.Key = "PeakActive CDE Meas Offset";
                this.m_PeakActiveCdeCodeLevelMeasOffset = new IntParameter();
                    this.m_PeakActiveCdeCodeLevelMeasOffset.Key = "PeakActive CDE Code Level Meas Offset";
                this.m_PeakActiveCdeCodeIndexMeasOffset = new IntParameter();
                    this.m_PeakActiveCdeCodeIndexMeasOffset.Key = "PeakActive CDE Code Index Meas Offset";
                this.m_PeakActiveCdeIqPartMeasOffset = new StringParameter();
                    this.m_PeakActiveCdeIqPartMeasOffset.Key = "PeakActive CDE I/Q Part Meas Offset";
                // PSCH and SSCH powers are absolute amplitudes that admit NaN; unlike the total
                // power results, no internal unit is set for them.
                this.m_PschAvgPower = new AmplitudeParameter();
                    this.m_PschAvgPower.Key = "Unnormalized PSCH";
                    this.m_PschAvgPower.NanAllowed = true;
                this.m_SschAvgPower = new AmplitudeParameter();
                    this.m_SschAvgPower.Key = "Unnormalized SSCH";
                    this.m_SschAvgPower.NanAllowed = true;
                // This preamble signature result is a separate integer from the one created under
                // slot 1 and has its own key.
                this.m_PreambleSignatureResult = new IntParameter();
                    this.m_PreambleSignatureResult.Key = "Wcdma Preamble Signature Result";
                // Overall pass/fail starts true: DefaultValue is true and Value is copied from it
                // immediately.
                this.m_PassFail = new BooleanParameter();
                    this.m_PassFail.Key = "Pass/Fail";
                    this.m_PassFail.DefaultValue = true;
                    this.m_PassFail.Value = this.m_PassFail.DefaultValue;
                // Slots 21 to 24 are assigned last, after the standalone parameters; the order
                // does not matter because each field names its slot by index.
                this.m_IPolarVector = this.m_ResultVectors[21];
                    this.m_IPolarVector.Key = "I Polar Vector";
                this.m_QPolarVector = this.m_ResultVectors[22];
                    this.m_QPolarVector.Key = "Q Polar Vector";
                this.m_IFullPolarVector = this.m_ResultVectors[23];
                    this.m_IFullPolarVector.Key = "I Full Polar Vector";
                this.m_QFullPolarVector = this.m_ResultVectors[24];
                    this.m_QFullPolarVector.Key = "Q Full Polar Vector";
                // The single-slot symbol rate list and the three pass/fail lists for meas offset,
                // average and peak are standalone lists outside the 25-slot array.
                this.m_SingleSlotSymbolRate = new SAListParameter<double>();
                    this.m_SingleSlotSymbolRate.Key = "Symbol Rate of Single Slot";
                this.m_PassFailListMeasOffset = new SAListParameter<double>();
                    this.m_PassFailListMeasOffset.Key = "Pass/Fail List MeasOffset";
                this.m_PassFailListAverage = new SAListParameter<double>();
                    this.m_PassFailListAverage.Key = "Pass/Fail List Average";
                this.m_PassFailListPeak = new SAListParameter<double>();
                    this.m_PassFailListPeak.Key = "Pass/Fail List Peak";
        }

        // Result Vectors
        private Keysight.SA.Data.SAListParameterArray<double> m_ResultVectors;
                    // Scalar Results n=1
                    private double[] m_invalidTrace0 = new double[1];
                    /// <summary>
                    /// Refers to slot 1 of m_ResultVectors; assigned once in the constructor and
                    /// the same object as that slot.
                    /// </summary>
                    private Keysight.SA.Data.SAListParameter<double> m_ScalarResults1;
                    /// <summary>
                    /// Detected slot format and preamble signature integers, created beside slot 1
                    /// but not stored in it.
                    /// </summary>
                    private Keysight.SA.Data.IIntParameter m_dpcchSlotFormatDetected;
                    private Keysight.SA.Data.IIntParameter m_prachPreambleSignatureDetected;
                
                    // m_EvmVector
                    private Keysight.SA.Data.SAListParameter<double> m_EvmVector;
                
                    /// <summary>
                    /// Refers to slot 3, the magnitude error trace.
                    /// </summary>
                    private Keysight.SA.Data.SAListParameter<double> m_MagErrorVector;
                
                    /// <summary>
                    /// Refers to slot 4, the phase error trace.
                    /// </summary>
                    private Keysight.SA.Data.SAListParameter<double> m_PhaseErrorVector;
                
                    /// <summary>
                    /// Refers to slot 5, the I/Q trace.
                    /// </summary>
                    private Keysight.SA.Data.SAListParameter<double> m_IqTraceVector;
                
                    /// <summary>
                    /// Refers to slot 6, the pass/fail list.
                    /// </summary>
                    private Keysight.SA.Data.SAListParameter<double> m_PassFailList;
                
                    // Scalar Results n=6
                    private Keysight.SA.Data.IIntParameter m_RmsEvmPassFail;
                    /// <summary>
                    /// These and m_RmsEvmPassFail are separate IntParameters keyed per limit test,
                    /// not entries read from m_PassFailList.
                    /// </summary>
                    private Keysight.SA.Data.IIntParameter m_PeakEvmPassFail;
                    private Keysight.SA.Data.IIntParameter m_RhoPassFail;
                    private Keysight.SA.Data.IIntParameter m_PeakCdePassFail;
                    private Keysight.SA.Data.IIntParameter m_FreqErrorPassFail;
                    private Keysight.SA.Data.IIntParameter m_CpichPowerPassFail;
                
                    // m_OvsfResultsVector
                    private Keysight.SA.Data.SAListParameter<double> m_OvsfResultsVector;
                
                    /// <summary>
                    /// Refers to slot 8; the two lists after it are standalone and share only the
                    /// single-slot wording of their keys.
                    /// </summary>
                    private Keysight.SA.Data.SAListParameter<double> m_SingleSlotCdpVector;
                    private Keysight.SA.Data.SAListParameter<double> m_SingleSlotSymbolWidth;
                    private Keysight.SA.Data.SAListParameter<double> m_SingleSlotActiveStates;
                
                    /// <summary>
                    /// Refer to slots 9 and 10; only slot 9 defaults to the one-element
                    /// m_invalidTrace0 list.
                    /// </summary>
                    private Keysight.SA.Data.SAListParameter<double> m_RmsEvmVectorPerSlot;
                    private Keysight.SA.Data.SAListParameter<double> m_PeakCdeTraceVector;
                
                    /// <summary>
                    /// Refer to slots 11, 12 and 13; only slot 11 has an explicit default.
                    /// </summary>
                    private Keysight.SA.Data.SAListParameter<double> m_FreqErrorVectorPerSlot;
                    private Keysight.SA.Data.SAListParameter<double> m_SlotCpichPowerVector;
                    private Keysight.SA.Data.SAListParameter<double> m_SlotAverageTotalPowerVector;
                    /// <summary>
                    /// Refers to slot 14; the averaged results declared after it are standalone
                    /// parameters, not its elements.
                    /// </summary>
                    private Keysight.SA.Data.SAListParameter<double> m_ScalarResults14;
                    private Keysight.SA.Data.IDoubleParameter m_RmsEvmAvg;
                    private Keysight.SA.Data.IDoubleParameter m_PeakEvmAvg;
                    private Keysight.SA.Data.IDoubleParameter m_MagErrorAvg;
                    private Keysight.SA.Data.IDoubleParameter m_PhaseErrorAvg;
                    /// <summary>
                    /// Declared through interfaces such as IRelativeAmplitudeParameter and
                    /// IFrequencyParameter while the constructor creates concrete classes, so Key,
                    /// FormatString and the other properties set there are members of these
                    /// interfaces.
                    /// </summary>
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_IqOffsetAvg;
                    private Keysight.SA.Data.IFrequencyParameter m_FreqErrorAvg;
                    private Keysight.SA.Data.IDoubleParameter m_RhoResultAvg;
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_PeakCdeAvg;
                    private Keysight.SA.Data.IIntParameter m_PeakCdeChNum;
                    private Keysight.SA.Data.IIntParameter m_NumOfActiveChannelsAvg;
                    private Keysight.SA.Data.IDoubleParameter m_TimeOffsetAvg;
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_CpichPowerSlotAvg;
                    /// <summary>
                    /// NaN-capable total power for the slot-14 group, kept in dBm internally.
                    /// </summary>
                    private Keysight.SA.Data.IAmplitudeParameter m_TotalPowerSlotAvg;
                    private Keysight.SA.Data.IIntParameter m_FirstSlotNumber;
                
                    // Scalar Results n=15
                    private Keysight.SA.Data.SAListParameter<double> m_ScalarResults15;
                    /// <summary>
                    /// Maximum counterparts of the slot-14 results; every key ends in Max, and the
                    /// PeakHold wording sits only in m_PeakEvmMax.
                    /// </summary>
                    private Keysight.SA.Data.IDoubleParameter m_RmsEvmMax;
                    private Keysight.SA.Data.IDoubleParameter m_PeakEvmMax;
                    private Keysight.SA.Data.IDoubleParameter m_MagErrorMax;
                    private Keysight.SA.Data.IDoubleParameter m_PhaseErrorMax;
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_IqOffsetMax;
                    private Keysight.SA.Data.IFrequencyParameter m_FreqErrorMax;
                    private Keysight.SA.Data.IDoubleParameter m_RhoResultMax;
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_PeakCdeMax;
                    private Keysight.SA.Data.IDoubleParameter m_TimeOffsetMax;
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_CpichPowerSlotMax;
                    private Keysight.SA.Data.IAmplitudeParameter m_TotalPowerSlotMax;
                
                    //m_ActiveRCdeChannelListVector
                    private Keysight.SA.Data.SAListParameter<double> m_ActiveRCdeChannelListVector;
                    
                    // m_ScalarResults17
                    private Keysight.SA.Data.SAListParameter<double> m_ScalarResults17;
                    /// <summary>
                    /// RCDE averages grouped under slot 17.
                    /// </summary>
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_Avg64QamRCdeAvg;
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_PeakRCdeAvg;
                    
                    // m_ScalarResults18
                    private Keysight.SA.Data.SAListParameter<double> m_ScalarResults18;
                
                    /// <summary>
                    /// RCDE maxima grouped under slot 18, including where the peak occurred: symbol
                    /// rate, code index and I/Q part, all stored as doubles.
                    /// </summary>
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_Avg64QamRCdeMax;
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_PeakRCdeMax;
                    private Keysight.SA.Data.IDoubleParameter m_PeakRCdeMaxSymbolRate;
                    private Keysight.SA.Data.IDoubleParameter m_PeakRCdeMaxCodeIndex;
                    private Keysight.SA.Data.IDoubleParameter m_PeakRCdeMaxIqPart;
                    
                    // m_ScalarResults19
                    private Keysight.SA.Data.SAListParameter<double> m_ScalarResults19;
                    /// <summary>
                    /// Defaults to NaN and uses the PreservedButDoNotRun save/recall type.
                    /// </summary>
                    private Keysight.SA.Data.IDoubleParameter m_DetectedPScrmableCode;
                    
                    /// <summary>
                    /// Gain imbalance is a relative amplitude in dB while quadrature error is a
                    /// plain double in degrees; all four start at 0.0.
                    /// </summary>
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_IQGainImbalanceAvg;
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_IQGainImbalanceMax;
                    private Keysight.SA.Data.IDoubleParameter m_IQQuadErrorAvg;
                    private Keysight.SA.Data.IDoubleParameter m_IQQuadErrorMax;
                    
                    // m_ScalarResults20
                    private Keysight.SA.Data.SAListParameter<double> m_ScalarResults20;
                    private Keysight.SA.Data.IDoubleParameter m_IOffsetAvg;
                    private Keysight.SA.Data.IDoubleParameter m_IOffsetMax;
                    private Keysight.SA.Data.IDoubleParameter m_QOffsetAvg;
                    private Keysight.SA.Data.IDoubleParameter m_QOffsetMax;
                
                    // m_IqCompensatedVector
                    private Keysight.SA.Data.SAListParameter<double> m_IqCompensatedVector;
                
                    // m_SlotPeakCdeCodeLevel
                    private Keysight.SA.Data.SAListParameter<double> m_SlotPeakCdeCodeLevel;
                    /// <summary>
                    /// Per-slot peak CDE lists for code index, I/Q part and value, each defaulting
                    /// to the one-element list like m_SlotPeakCdeCodeLevel; the per-slot I/Q part
                    /// is a double list, while the single peak I/Q type is a string.
                    /// </summary>
                    private Keysight.SA.Data.SAListParameter<double> m_SlotPeakCdeCodeIndex;
                    private Keysight.SA.Data.SAListParameter<double> m_SlotPeakCdeIqPart;
                    private Keysight.SA.Data.SAListParameter<double> m_SlotPeakCdeValue;
                    /// <summary>
                    /// Boolean-element list, as set by its ElementType in the constructor.
                    /// </summary>
                    private Keysight.SA.Data.IListParameter m_ActiveSlotFlagVector;
                    /// <summary>
                    /// Peak CDE code level as an integer formatted with {0:D}, and its I/Q type as
                    /// a string.
                    /// </summary>
                    private Keysight.SA.Data.IIntParameter m_PeakCdeCodeLevel;
                    private Keysight.SA.Data.IStringParameter m_PeakCdeCodeIq;
                    /// <summary>
                    /// Peak active CDE results; level and index are integers formatted with {0:D},
                    /// the I/Q part is a string.
                    /// </summary>
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_PeakActiveCdeAvg;
                    private Keysight.SA.Data.IRelativeAmplitudeParameter m_PeakActiveCdeMax;
                    private Keysight.SA.Data.IIntParameter m_PeakActiveCdeCodeLevel;
                    private Keysight.SA.Data.IIntParameter m_PeakActiveCdeCodeIndex;
                    private Keysight.SA.Data.IStringParameter m_PeakActiveCdeIqPart;
                    /// <summary>
                    /// Peak active channel count; its averaged counterpart is
                    /// m_NumOfActiveChannelsAvg in the slot-14 group.
                    /// </summary>
                    private Keysight.SA.Data.IIntParameter m_NumOfActiveChannelsMax;
                    /// <summary>
                    /// Per-slot first PCG index list with no explicit default.
                    /// </summary>
                    private Keysight.SA.Data.SAListParameter<double> m_FirstPcgIndexVectorSlot;
                
                
                // m_MagErrorVectorPerSlot
                private Keysight.SA.Data.SAListParameter<double> m_MagErrorVectorPerSlot;
                
                /// <summary>
                /// Per-slot RMS phase error, defaulting to the one-element list like the magnitude
                /// error list above.
                /// </summary>
                private Keysight.SA.Data.SAListParameter<double> m_PhaseErrorVectorPerSlot;
                
                /// <summary>
                /// Meas-offset parameters, each named after an averaged or peak result; the
                /// constructor sets only their keys, plus NaN permission for total power.
                /// </summary>
                private Keysight.SA.Data.IDoubleParameter m_RhoMeasOffset;
                private Keysight.SA.Data.IDoubleParameter m_RmsEvmMeasOffset;
                private Keysight.SA.Data.IDoubleParameter m_PeakEvmMeasOffset;
                private Keysight.SA.Data.IFrequencyParameter m_FreqErrorMeasOffset;
                private Keysight.SA.Data.IRelativeAmplitudeParameter m_CpichPowerMeasOffset;
                private Keysight.SA.Data.IAmplitudeParameter m_TotalPowerMeasOffset;
                private Keysight.SA.Data.IDoubleParameter m_MagErrorMeasOffset;
                private Keysight.SA.Data.IDoubleParameter m_PhaseErrorMeasOffset;
                private Keysight.SA.Data.IRelativeAmplitudeParameter m_IqOffsetMeasOffset;
                /// <summary>
                /// Declared as IDoubleParameter but holding a TimeParameter.
                /// </summary>
                private Keysight.SA.Data.IDoubleParameter m_TimeOffsetMeasOffset;
                private Keysight.SA.Data.IIntParameter m_NumOfActiveChannelsMeasOffset;
                private Keysight.SA.Data.IRelativeAmplitudeParameter m_PeakCdeMeasOffset;
                private Keysight.SA.Data.IIntParameter m_PeakCdeCodeLevelMeasOffset;
                private Keysight.SA.Data.IIntParameter m_PeakCdeCodeIndexMeasOffset;
                private Keysight.SA.Data.IStringParameter m_PeakCdeIqPartMeasOffset;
                private Keysight.SA.Data.IRelativeAmplitudeParameter m_PeakActiveCdeMeasOffset;
                private Keysight.SA.Data.IIntParameter m_PeakActiveCdeCodeLevelMeasOffset;
                private Keysight.SA.Data.IIntParameter m_PeakActiveCdeCodeIndexMeasOffset;
                private Keysight.SA.Data.IStringParameter m_PeakActiveCdeIqPartMeasOffset;
                /// <summary>
                /// Unnormalized PSCH and SSCH powers; both admit NaN.
                /// </summary>
                private Keysight.SA.Data.IAmplitudeParameter m_PschAvgPower;
                private Keysight.SA.Data.IAmplitudeParameter m_SschAvgPower;
                
                /// <summary>
                /// Integer preamble signature result, distinct from
                /// m_prachPreambleSignatureDetected.
                /// </summary>
                private Keysight.SA.Data.IIntParameter m_PreambleSignatureResult;
                
                /// <summary>
                /// Overall pass/flag flag, true both by default and at construction.
                /// </summary>
                private Keysight.SA.Data.IBooleanParameter m_PassFail;
                
                /// <summary>
                /// Refer to slots 21 to 24, the last four of the 25.
                /// </summary>
                private Keysight.SA.Data.SAListParameter<double> m_IPolarVector;
                private Keysight.SA.Data.SAListParameter<double> m_QPolarVector;
                private Keysight.SA.Data.SAListParameter<double> m_IFullPolarVector;
                private Keysight.SA.Data.SAListParameter<double> m_QFullPolarVector;
                /// <summary>
                /// Standalone symbol rate list for a single slot.
                /// </summary>
                private Keysight.SA.Data.SAListParameter<double> m_SingleSlotSymbolRate;
                /// <summary>
                /// Pass/fail lists for meas offset, average and peak; none of them lives in
                /// m_ResultVectors, unlike m_PassFailList at slot 6.
                /// </summary>
                private Keysight.SA.Data.SAListParameter<double> m_PassFailListMeasOffset;
                private Keysight.SA.Data.SAListParameter<double> m_PassFailListAverage;
                private Keysight.SA.Data.SAListParameter<double> m_PassFailListPeak;
    }
}
