/*
 * Sets up the result parameters of a CMMB EVM measurement: scalar readings, limit-test outcomes,
 * flags, per-slot logical-channel settings, and the trace vectors returned by READ/FETCH. Each
 * parameter gets its lookup key, display format, optional unit suffix and save/recall behaviour.
 * The constructor runs two passes. InitializeDataObjects configures parameters already allocated
 * by field initializers. InitializeListParameters builds the ten-entry results vector array,
 * renames selected entries through alias fields, and fills a parallel array with NaN placeholders
 * for invalid results. Most readings come as a current and an NAvg pair sharing one format, and
 * most parameters are marked SaveRecallType.None.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.CMMBEvmMeasurement
{
    /// <summary>
    /// Responsible for instantiating state objects that belong to this measurement.
    /// These objects are registered with the Application Data State.
    /// </summary>
    [DesignerCategory("")]
    public class ResultsStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Sets both the Size and the key loop bound of the seven per-slot LCH arrays, so the two
        /// cannot drift apart. Raising it to 41, for example, adds an element keyed "40" to each
        /// array.
        /// </summary>
        public const int TOTAL_SLOT_NUM = 40;

        /// <summary>
        /// Field initializers run before this body, so every parameter created with new in its
        /// declaration already exists when InitializeDataObjects runs.
        /// </summary>
        public ResultsStateFactory()
        {
            InitializeDataObjects();
            // m_ResultsVectors and m_InvalidResults have no field initializer and are created only
            // inside this call, so they are null until it has run.
            InitializeListParameters();
        }

        /// <summary>
        /// Each block below touches only its own parameter, setting Key, format and save/recall
        /// type, so the blocks do not depend on one another's order.
        /// </summary>
        private void InitializeDataObjects()
        {
            // F2 gives two decimals, so 12.3 renders as "12.30", and the suffix here is "dBm".
            m_ChannelPower.FormatString = "{0:F2}";
            m_ChannelPower.Key = "ChannelPower";
            m_ChannelPower.FormattedValueSuffix = "dBm";
            m_ChannelPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            // NanAllowed is set on almost every double reading. The timing skew and trigger delay
            // pairs further down do not set it, and neither do the integer position parameters.
            m_ChannelPower.NanAllowed = true;

            m_ChannelPowerNAvg.FormatString = "{0:F2}";
            m_ChannelPowerNAvg.Key = "ChannelPowerNAvg";
            m_ChannelPowerNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_ChannelPowerNAvg.NanAllowed = true;

            m_MER.FormatString = "{0:F2}";
            m_MER.Key = "MER";
            m_MER.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_MER.NanAllowed = true;

            m_MERNAvg.FormatString = "{0:F2}";
            m_MERNAvg.Key = "MERNAvg";
            m_MERNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_MERNAvg.NanAllowed = true;

            m_MERpk.FormatString = "{0:F2}";
            m_MERpk.Key = "MERpk";
            m_MERpk.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_MERpk.NanAllowed = true;

            // "{0:D}" formats a whole number, for example 37 as "37". This integer companion to
            // m_MERpk sets no NanAllowed.
            m_MERpkPos.FormatString = "{0:D}";
            m_MERpkPos.Key = "MERpkPos";
            m_MERpkPos.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            // Only Key and DefaultValue are set, so save/recall and format stay at the parameter's
            // own defaults, and the starting default is LimitTestResult.NoTest.
            MERTest.Key = "MERTest";
            MERTest.DefaultValue = LimitTestResult.NoTest;

            m_EVM.FormatString = "{0:F2}";
            m_EVM.Key = "EVM";
            m_EVM.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_EVM.NanAllowed = true;

            m_EVMNAvg.FormatString = "{0:F2}";
            m_EVMNAvg.Key = "EVMNAvg";
            m_EVMNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_EVMNAvg.NanAllowed = true;

            m_EVMpk.FormatString = "{0:F2}";
            m_EVMpk.Key = "EVMpk";
            m_EVMpk.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_EVMpk.NanAllowed = true;

            m_EVMpkPos.FormatString = "{0:D}";
            m_EVMpkPos.Key = "EVMpkPos";
            m_EVMpkPos.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_MagErms.FormatString = "{0:F2}";
            m_MagErms.Key = "MagErms";
            m_MagErms.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_MagErms.NanAllowed = true;

            m_MagErmsNAvg.FormatString = "{0:F2}";
            m_MagErmsNAvg.Key = "MagErmsNAvg";
            m_MagErmsNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_MagErmsNAvg.NanAllowed = true;

            m_MagEpk.FormatString = "{0:F2}";
            m_MagEpk.Key = "MagEpk";
            m_MagEpk.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_MagEpk.NanAllowed = true;

            m_MEpkPos.FormatString = "{0:D}";
            // The field is m_MEpkPos but the key is "MagEpkPos". Anything looking it up by key
            // must use the key string, not the field name.
            m_MEpkPos.Key = "MagEpkPos";
            m_MEpkPos.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_PErms.FormatString = "{0:F2}";
            m_PErms.Key = "PErms";
            m_PErms.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_PErms.NanAllowed = true;

            m_PErmsNAvg.FormatString = "{0:F2}";
            m_PErmsNAvg.Key = "PErmsNAvg";
            m_PErmsNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_PErmsNAvg.NanAllowed = true;
            
            m_PEpk.FormatString = "{0:F2}";
            m_PEpk.Key = "PEpk";
            m_PEpk.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_PEpk.NanAllowed = true;

            m_PEpkPos.FormatString = "{0:D}";
            m_PEpkPos.Key = "PEpkPos";
            m_PEpkPos.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_FrequencyError.FormatString = "{0:F2}";
            m_FrequencyError.Key = "FrequencyError";
            m_FrequencyError.FormattedValueSuffix = "Hz";
            m_FrequencyError.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_FrequencyError.NanAllowed = true;

            m_FrequencyErrorNAvg.FormatString = "{0:F2}";
            m_FrequencyErrorNAvg.Key = "FrequencyErrorNAvg";
            m_FrequencyErrorNAvg.FormattedValueSuffix = "Hz";
            m_FrequencyErrorNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_FrequencyErrorNAvg.NanAllowed = true;

            // F4 keeps four decimals, so 0.5 renders as "0.5000". This pair and the QuadErr pair
            // below use F4, with "dB" and "deg" suffixes.
            m_AIdB.FormatString = "{0:F4}";
            m_AIdB.Key = "GainImbalancedB";
            m_AIdB.FormattedValueSuffix = "dB";
            m_AIdB.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_AIdB.NanAllowed = true;

            m_AIdBNAvg.FormatString = "{0:F4}";
            m_AIdBNAvg.Key = "GainImbalancedBNAvg";
            m_AIdBNAvg.FormattedValueSuffix = "dB";
            m_AIdBNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_AIdBNAvg.NanAllowed = true;

            m_QE.FormatString = "{0:F4}";
            m_QE.Key = "QuadErr";
            m_QE.FormattedValueSuffix = "deg";
            m_QE.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_QE.NanAllowed = true;

            m_QENAvg.FormatString = "{0:F4}";
            m_QENAvg.Key = "QuadErrNAvg";
            m_QENAvg.FormattedValueSuffix = "deg";
            m_QENAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_QENAvg.NanAllowed = true;

            // E4 is exponential notation with four decimals. In .NET, 0.000123 renders as
            // "1.2300E-004". These four timing values do not set NanAllowed.
            m_TS.FormatString = "{0:E4}";
            m_TS.Key = "TimingSkew";
            m_TS.FormattedValueSuffix = "us";
            m_TS.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_TSNAvg.FormatString = "{0:E4}";
            m_TSNAvg.Key = "TimingSkewNAvg";
            m_TSNAvg.FormattedValueSuffix = "us";
            m_TSNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_TrigDelay.FormatString = "{0:E4}";
            m_TrigDelay.Key = "TrigDelay";
            m_TrigDelay.FormattedValueSuffix = "us";
            m_TrigDelay.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_TrigDelayNAvg.FormatString = "{0:E4}";
            m_TrigDelayNAvg.Key = "TrigDelayNAvg";
            m_TrigDelayNAvg.FormattedValueSuffix = "us";
            m_TrigDelayNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_SyncCurrentSlot.FormatString = "{0:D}";
            m_SyncCurrentSlot.Key = "SyncCurrentSlot";
            // DefaultValue is assigned first and then copied into Value, so the parameter starts
            // at its default of 0 right after construction. RegionIndex, TransIndex (128),
            // LCH_Number (1) and the boolean flags below follow the same pattern.
            m_SyncCurrentSlot.DefaultValue = 0;
            m_SyncCurrentSlot.Value = m_SyncCurrentSlot.DefaultValue;
            m_SyncCurrentSlot.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_RegionIndex.FormatString = "{0:D}";
            m_RegionIndex.Key = "RegionIndex";
            m_RegionIndex.DefaultValue = 0;
            m_RegionIndex.Value = m_RegionIndex.DefaultValue;
            m_RegionIndex.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_TransIndex.FormatString = "{0:D}";
            m_TransIndex.Key = "TransIndex";
            m_TransIndex.DefaultValue = 128;
            m_TransIndex.Value = m_TransIndex.DefaultValue;
            m_TransIndex.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            m_LCHNum.FormatString = "{0:D}";
            m_LCHNum.Key = "LCH_Number";
            m_LCHNum.DefaultValue = 1;
            m_LCHNum.Value = m_LCHNum.DefaultValue;
            m_LCHNum.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            // Size has to be set before the loop indexes elements 0 through 39 to give each its
            // key.
            m_LCHStart.Size = TOTAL_SLOT_NUM;
            m_LCHStart.Key = "LCH_Start";
            m_LCHStart.DefaultValue = 0;
            m_LCHStart.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            // Element i receives the key i.ToString(), so index 7 is keyed "7".
            for (int i = 0; i < TOTAL_SLOT_NUM; i++) { m_LCHStart[i].Key = i.ToString(); }

            m_LCHLen.Size = TOTAL_SLOT_NUM;
            m_LCHLen.Key = "LCH_Length";
            // The per-slot arrays set DefaultValue but never copy it into element Values. Length
            // and ModType default to 1, while Start, RS, LDPC, Scramble and Interleaving default
            // to 0.
            m_LCHLen.DefaultValue = 1;
            m_LCHLen.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            for (int i = 0; i < TOTAL_SLOT_NUM; i++) { m_LCHLen[i].Key = i.ToString(); }

            m_LCHModType.Size = TOTAL_SLOT_NUM;
            m_LCHModType.Key = "LCH_ModType";
            m_LCHModType.DefaultValue = 1;
            m_LCHModType.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            for (int i = 0; i < TOTAL_SLOT_NUM; i++) { m_LCHModType[i].Key = i.ToString(); }

            m_LCHRS.Size = TOTAL_SLOT_NUM;
            m_LCHRS.Key = "LCH_RS";
            m_LCHRS.DefaultValue = 0;
            m_LCHRS.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            for (int i = 0; i < TOTAL_SLOT_NUM; i++) { m_LCHRS[i].Key = i.ToString(); }

            m_LCHLDPC.Size = TOTAL_SLOT_NUM;
            m_LCHLDPC.Key = "LCH_LDPC";
            m_LCHLDPC.DefaultValue = 0;
            m_LCHLDPC.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            for (int i = 0; i < TOTAL_SLOT_NUM; i++) { m_LCHLDPC[i].Key = i.ToString(); }

            m_LCHScramb.Size = TOTAL_SLOT_NUM;
            m_LCHScramb.Key = "LCH_Scramble";
            m_LCHScramb.DefaultValue = 0;
            m_LCHScramb.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            for (int i = 0; i < TOTAL_SLOT_NUM; i++) { m_LCHScramb[i].Key = i.ToString(); }

            m_LCHIntlv.Size = TOTAL_SLOT_NUM;
            m_LCHIntlv.Key = "LCH_Interleaving";
            m_LCHIntlv.DefaultValue = 0;
            m_LCHIntlv.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            for (int i = 0; i < TOTAL_SLOT_NUM; i++) { m_LCHIntlv[i].Key = i.ToString(); }

            // The data, continual-pilot and scattered-pilot EVM and MER readings each come as a
            // current/NAvg pair with F2 format, NaN allowed and no unit suffix.
            m_DataEVM.FormatString = "{0:F2}";
            m_DataEVM.Key = "DataEVM";
            m_DataEVM.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_DataEVM.NanAllowed = true;

            m_DataEVMNAvg.FormatString = "{0:F2}";
            m_DataEVMNAvg.Key = "DataEVMNAvg";
            m_DataEVMNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_DataEVMNAvg.NanAllowed = true;

            m_ContPilotEVM.FormatString = "{0:F2}";
            m_ContPilotEVM.Key = "ContPilotEVM";
            m_ContPilotEVM.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_ContPilotEVM.NanAllowed = true;

            m_ContPilotEVMNAvg.FormatString = "{0:F2}";
            m_ContPilotEVMNAvg.Key = "ContPilotEVMNAvg";
            m_ContPilotEVMNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_ContPilotEVMNAvg.NanAllowed = true;

            m_ScatPilotEVM.FormatString = "{0:F2}";
            m_ScatPilotEVM.Key = "ScatPilotEVM";
            m_ScatPilotEVM.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_ScatPilotEVM.NanAllowed = true;

            m_ScatPilotEVMNAvg.FormatString = "{0:F2}";
            m_ScatPilotEVMNAvg.Key = "ScatPilotEVMNAvg";
            m_ScatPilotEVMNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_ScatPilotEVMNAvg.NanAllowed = true;

            m_DataMER.FormatString = "{0:F2}";
            m_DataMER.Key = "DataMER";
            m_DataMER.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_DataMER.NanAllowed = true;

            m_DataMERNAvg.FormatString = "{0:F2}";
            m_DataMERNAvg.Key = "DataMERNAvg";
            m_DataMERNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_DataMERNAvg.NanAllowed = true;

            m_ContPilotMER.FormatString = "{0:F2}";
            m_ContPilotMER.Key = "ContPilotMER";
            m_ContPilotMER.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_ContPilotMER.NanAllowed = true;

            m_ContPilotMERNAvg.FormatString = "{0:F2}";
            m_ContPilotMERNAvg.Key = "ContPilotMERNAvg";
            m_ContPilotMERNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_ContPilotMERNAvg.NanAllowed = true;

            m_ScatPilotMER.FormatString = "{0:F2}";
            m_ScatPilotMER.Key = "ScatPilotMER";
            m_ScatPilotMER.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_ScatPilotMER.NanAllowed = true;

            m_ScatPilotMERNAvg.FormatString = "{0:F2}";
            m_ScatPilotMERNAvg.Key = "ScatPilotMERNAvg";
            m_ScatPilotMERNAvg.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_ScatPilotMERNAvg.NanAllowed = true;

            // The public flatness results pair a four-decimal double, with NaN allowed, with an
            // integer Pos companion in D format that sets no NanAllowed.
            AmpvsFreqMaxSubCF.FormatString = "{0:F4}";
            AmpvsFreqMaxSubCF.Key = "ResAmpvsFreqMaxSubCF";
            AmpvsFreqMaxSubCF.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            AmpvsFreqMaxSubCF.NanAllowed = true;

            AmpvsFreqMaxPos.FormatString = "{0:D}";
            AmpvsFreqMaxPos.Key = "ResAmpvsFreqMaxPos";
            AmpvsFreqMaxPos.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            AmpvsFreqMinSubCF.FormatString = "{0:F4}";
            AmpvsFreqMinSubCF.Key = "ResAmpvsFreqMinSubCF";
            AmpvsFreqMinSubCF.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            AmpvsFreqMinSubCF.NanAllowed = true;

            AmpvsFreqMinPos.FormatString = "{0:D}";
            AmpvsFreqMinPos.Key = "ResAmpvsFreqMinPos";
            AmpvsFreqMinPos.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            // DisplayName repeats the key. SaveRecallType is left untouched here, unlike the
            // InvalidLCH and InvalidSlot flags that follow.
            IsFrameSync.Key = "IsFrameSync";
            IsFrameSync.DisplayName = "IsFrameSync";
            IsFrameSync.DefaultValue = false;
            IsFrameSync.Value = IsFrameSync.DefaultValue;

            InvalidLCH.Key = "InvalidLCH";
            InvalidLCH.DisplayName = "InvalidLCH";
            InvalidLCH.DefaultValue = false;
            InvalidLCH.Value = InvalidLCH.DefaultValue;
            // InvalidLCH and InvalidSlot are the only parameters in this class set to
            // SaveRecallType.Autostates rather than None.
            InvalidLCH.SaveRecallType = Keysight.SA.Data.SaveRecallType.Autostates;

            InvalidSlot.Key = "InvalidSlot";
            InvalidSlot.DisplayName = "InvalidSlot";
            InvalidSlot.DefaultValue = false;
            InvalidSlot.Value = InvalidSlot.DefaultValue;
            InvalidSlot.SaveRecallType = Keysight.SA.Data.SaveRecallType.Autostates;

            // No DefaultValue is assigned, so its starting value is whatever IntParameter begins
            // with.
            InvalidSlotFirst.FormatString = "{0:D}";
            InvalidSlotFirst.Key = "InvalidSlotFirst";
            InvalidSlotFirst.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            LimitTest.Key = "LimitTest";
            // Only DefaultValue is set, and Value is not copied from it as it is for the other
            // booleans.
            LimitTest.DefaultValue = false;

            MaxFlatnessTest.Key = "MaxFlatnessTest";
            MaxFlatnessTest.DefaultValue = LimitTestResult.NoTest;

            MinFlatnessTest.Key = "MinFlatnessTest";
            MinFlatnessTest.DefaultValue = LimitTestResult.NoTest;

            // The three peak-to-peak vs-frequency values share F2 format, NaN allowed and no
            // suffix.
            pkToPkAmptd.FormatString = "{0:F2}";
            pkToPkAmptd.Key = "PkToPkAmptdVsFreq";
            pkToPkAmptd.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            pkToPkAmptd.NanAllowed = true;

            pkToPkPhase.FormatString = "{0:F2}";
            pkToPkPhase.Key = "PkToPkPhaseVsFreq";
            pkToPkPhase.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            pkToPkPhase.NanAllowed = true;

            pkToPkGroupDelay.FormatString = "{0:F2}";
            pkToPkGroupDelay.Key = "PkToPkGroupDelayVsFreq";
            pkToPkGroupDelay.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            pkToPkGroupDelay.NanAllowed = true;
        }

        private void InitializeListParameters()
        {
            // IsResultsUpdated - vector was updated False/True.
            m_IsResultsUpdated.Key = "IsResultsUpdated";
            m_IsResultsUpdated.DefaultValue = false;
            // Both DefaultValue and Value are false, so the flag reads false from construction on.
            m_IsResultsUpdated.Value = false;

            // Voltage Vector (SA internal state for cross-measurement data) ResultsVectors for Measurement
            // READ/FETCH or MEASURE
            m_ResultsVectors = new SAListParameterArray<float>();
            m_ResultsVectors.Key = "MeasReadFetch";
            // Every Results value used as an index in this method must be below this Size of 10.
            m_ResultsVectors.Size = 10;
            m_ResultsVectors.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            // Invalid Results for READ/FETCH - NaN to display when results are updated and invalid
            m_InvalidResults = new SAListParameterArray<float>();
            // The key contains spaces and slashes, unlike the other keys. Lookups must use it
            // exactly as written.
            m_InvalidResults.Key = "MEAS/READ/FETC Invalid Results";
            m_InvalidResults.Size = 10;
            m_InvalidResults.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            // A single one-element list holding NaN is built once. The same invalidValue object is
            // then assigned to each of the ten entries, so an invalid result reads as the list
            // [NaN].
            SAListValue<float> invalidValue = new SAListValue<float>(new float[]{float.NaN});
            // The ten indices filled here include ChannelPower and EVM, which get no named alias
            // in m_ResultsVectors below.
            m_InvalidResults[(int)Results.ChannelPower].Value = invalidValue;
            m_InvalidResults[(int)Results.EVM].Value = invalidValue;
            m_InvalidResults[(int)Results.IqMeas].Value = invalidValue;
            m_InvalidResults[(int)Results.MERvsCarrier].Value = invalidValue;
            m_InvalidResults[(int)Results.AmpvsCarrier].Value = invalidValue;
            m_InvalidResults[(int)Results.PhasevsCarrier].Value = invalidValue;
            m_InvalidResults[(int)Results.GDvsCarrier].Value = invalidValue;
            m_InvalidResults[(int)Results.AmpvsTime].Value = invalidValue;
            m_InvalidResults[(int)Results.MERvsSlot].Value = invalidValue;
            m_InvalidResults[(int)Results.EVMvsCarrier].Value = invalidValue;

            // Raw IQ data from DSP.
            m_IqRawData.Key = "IqRawData";
            // m_IqRawData and m_IqRef are standalone list parameters outside m_ResultsVectors,
            // with no entry in m_InvalidResults.
            m_IqRawData.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            // Initialize parameters that define key names for I/Q measured vector and error vector
            m_IqMeas = m_ResultsVectors[(int) Results.IqMeas];
            // Each alias takes the m_ResultsVectors element at its Results index and gives it a
            // readable key. The ChannelPower and EVM elements are not renamed here.
            m_IqMeas.Key = "IqMeas";

            m_MERVsCarrier = m_ResultsVectors[(int) Results.MERvsCarrier];
            m_MERVsCarrier.Key = "MERvsCarrier";

            m_AmpvsCarrier = m_ResultsVectors[(int) Results.AmpvsCarrier];
            m_AmpvsCarrier.Key = "AmpvsCarrier";

            m_PhasevsCarrier = m_ResultsVectors[(int) Results.PhasevsCarrier];
            m_PhasevsCarrier.Key = "PhasevsCarrier";

            m_GDvsCarrier = m_ResultsVectors[(int) Results.GDvsCarrier];
            m_GDvsCarrier.Key = "GDvsCarrier";

            m_AmpvsTime = m_ResultsVectors[(int)Results.AmpvsTime];
            // The key is spelled "ChanelAmpResponse" and does not match the field or the Results
            // name, so lookups must use this exact string.
            m_AmpvsTime.Key = "ChanelAmpResponse";

            m_MERvsSlotV = m_ResultsVectors[(int)Results.MERvsSlot];
            m_MERvsSlotV.Key = "MERvsSlot";

            m_IqRef.Key = "IqRef";
            m_IqRef.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            // This alias field lacks the m_ prefix but follows the same index-then-rename step as
            // the others.
            EVMvsCarrier = m_ResultsVectors[(int)Results.EVMvsCarrier];
            EVMvsCarrier.Key = "EVMvsCarrier";
        }

        private IBooleanParameter m_IsResultsUpdated = new BooleanParameter();
        /// <summary>
        /// Created in InitializeListParameters. The private list aliases below refer to entries
        /// taken from it.
        /// </summary>
        private SAListParameterArray<float> m_ResultsVectors;
        private SAListParameter<float> m_IqMeas;
        private SAListParameter<float> m_AmpvsTime;
        private SAListParameter<float> m_MERVsCarrier;
        private SAListParameter<float> m_AmpvsCarrier;
        private SAListParameter<float> m_PhasevsCarrier;
        private SAListParameter<float> m_GDvsCarrier;
        private SAListParameter<float> m_MERvsSlotV;
        private SAListParameter<float> EVMvsCarrier;
        private IDoubleParameter m_ChannelPower = new DoubleParameter();
        private IDoubleParameter m_ChannelPowerNAvg = new DoubleParameter();
        private IDoubleParameter m_MER = new DoubleParameter();
        private IDoubleParameter m_MERNAvg = new DoubleParameter();
        private IDoubleParameter m_MERpk = new DoubleParameter();
        private IIntParameter m_MERpkPos = new IntParameter();
        /// <summary>
        /// Public, unlike most readings, so other code can set the MER limit outcome directly. The
        /// true argument is passed through to EnumParameter unchanged.
        /// </summary>
        public IEnumParameter MERTest = new EnumParameter<LimitTestResult>(true);
        private IDoubleParameter m_EVM = new DoubleParameter();
        private IDoubleParameter m_EVMNAvg = new DoubleParameter();
        private IDoubleParameter m_EVMpk = new DoubleParameter();
        private IIntParameter m_EVMpkPos = new IntParameter();
        private IDoubleParameter m_MagErms = new DoubleParameter();
        private IDoubleParameter m_MagErmsNAvg = new DoubleParameter();
        private IDoubleParameter m_MagEpk = new DoubleParameter();
        private IIntParameter m_MEpkPos = new IntParameter();
        private IDoubleParameter m_PErms = new DoubleParameter();
        private IDoubleParameter m_PErmsNAvg = new DoubleParameter();
        private IDoubleParameter m_PEpk = new DoubleParameter();
        private IIntParameter m_PEpkPos = new IntParameter();
        private IDoubleParameter m_FrequencyError = new DoubleParameter();
        private IDoubleParameter m_FrequencyErrorNAvg = new DoubleParameter();
        private IDoubleParameter m_AIdB = new DoubleParameter();
        private IDoubleParameter m_AIdBNAvg = new DoubleParameter();
        private IDoubleParameter m_QE = new DoubleParameter();
        private IDoubleParameter m_QENAvg = new DoubleParameter();
        private IDoubleParameter m_TS = new DoubleParameter();
        private IDoubleParameter m_TSNAvg = new DoubleParameter();
        private IDoubleParameter m_TrigDelay = new DoubleParameter();
        private IDoubleParameter m_TrigDelayNAvg = new DoubleParameter();
        private IIntParameter m_SyncCurrentSlot = new IntParameter();
        private IIntParameter m_RegionIndex = new IntParameter();
        private IIntParameter m_TransIndex = new IntParameter();
        private IIntParameter m_LCHNum = new IntParameter();
        private IDoubleParameter m_DataEVM = new DoubleParameter();
        private IDoubleParameter m_DataEVMNAvg = new DoubleParameter();
        private IDoubleParameter m_ContPilotEVM = new DoubleParameter();
        private IDoubleParameter m_ContPilotEVMNAvg = new DoubleParameter();
        private IDoubleParameter m_ScatPilotEVM = new DoubleParameter();
        private IDoubleParameter m_ScatPilotEVMNAvg = new DoubleParameter();
        private IDoubleParameter m_DataMER = new DoubleParameter();
        private IDoubleParameter m_DataMERNAvg = new DoubleParameter();
        private IDoubleParameter m_ContPilotMER = new DoubleParameter();
        private IDoubleParameter m_ContPilotMERNAvg = new DoubleParameter();
        private IDoubleParameter m_ScatPilotMER = new DoubleParameter();
        private IDoubleParameter m_ScatPilotMERNAvg = new DoubleParameter();

        /// <summary>
        /// Flatness results are public fields and are configured in InitializeDataObjects with the
        /// keys prefixed "ResAmpvsFreq".
        /// </summary>
        public IDoubleParameter AmpvsFreqMaxSubCF = new DoubleParameter();
        public IIntParameter AmpvsFreqMaxPos = new IntParameter();
        public IDoubleParameter AmpvsFreqMinSubCF = new DoubleParameter();
        public IIntParameter AmpvsFreqMinPos = new IntParameter();
        public IEnumParameter MaxFlatnessTest = new EnumParameter<LimitTestResult>(true);
        public IEnumParameter MinFlatnessTest = new EnumParameter<LimitTestResult>(true);

        /// <summary>
        /// Public synchronisation and validity flags, all starting false. InvalidSlotFirst is their
        /// integer companion and has no default set.
        /// </summary>
        public IBooleanParameter IsFrameSync = new BooleanParameter();
        public IBooleanParameter InvalidLCH = new BooleanParameter();
        public IBooleanParameter InvalidSlot = new BooleanParameter();
        public IIntParameter InvalidSlotFirst = new IntParameter();
        private IBooleanParameter LimitTest = new BooleanParameter();
        /// <summary>
        /// Allocated here rather than in InitializeListParameters, which only assigns their keys
        /// and save/recall type.
        /// </summary>
        private SAListParameter<float> m_IqRawData = new SAListParameter<float>();
        private SAListParameter<float> m_IqRef = new SAListParameter<float>();
        private IDoubleParameter pkToPkAmptd = new DoubleParameter();
        private IDoubleParameter pkToPkPhase = new DoubleParameter();
        private IDoubleParameter pkToPkGroupDelay = new DoubleParameter();

        /// <summary>
        /// Created in InitializeListParameters with the same Size as m_ResultsVectors, so the two
        /// can be indexed by the same Results values.
        /// </summary>
        private SAListParameterArray<float> m_InvalidResults;
        /// <summary>
        /// The seven per-slot logical-channel arrays, each sized to TOTAL_SLOT_NUM and keyed per
        /// index in InitializeDataObjects.
        /// </summary>
        private IIntParameterArray m_LCHStart = new IntParameterArray();
        private IIntParameterArray m_LCHLen = new IntParameterArray();
        private IIntParameterArray m_LCHModType = new IntParameterArray();
        private IIntParameterArray m_LCHRS = new IntParameterArray();
        private IIntParameterArray m_LCHLDPC = new IntParameterArray();
        private IIntParameterArray m_LCHScramb = new IntParameterArray();
        private IIntParameterArray m_LCHIntlv = new IntParameterArray();
    }
}
