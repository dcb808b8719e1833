/*
 * Rebuilds the result table shown for the flexible WLAN capture measurement from the current burst
 * setup. SetupDisplayResult clears the manager's list. When display is switched on, it then adds
 * three blocks in turn: TX power, modulation accuracy and TX output spectrum. Each block has a
 * heading row followed by one row per measured quantity per burst. Each row ties enable parameters
 * from the data dictionary to callbacks for the value and the pass/fail state, plus an object
 * array naming the analysis, result, burst and step it stands for. The whole rebuild runs under
 * the manager's UI update lock and ends by clearing the rebuild request flag and raising the
 * manager's redraw and updated flags.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Utility;
using Agilent.Vsa.Steps.Interop;
using Agilent.Vsa.Assets.Interop;
using BriroDor.Vsa.Interfaces;
using BriroDor.InstConfInterfaces;
using Keysight.SA.InstConfInterfaces;
using System.Resources;
using BriroDor.MAC;
using Agilent.Vsa.Trace.Interop;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement
    {
        /// <summary>
        /// Every loop indexes m_AcqRadioStandard, m_AcqFrequency and the three burst-state arrays
        /// by burstIndex from 0 to m_NumberOfBursts - 1, so each must hold at least that many
        /// elements before this runs. With N bursts the list ends with 3 + 55 * N entries. That is
        /// three headings plus, for each burst, 3 TX power rows, 12 modulation rows and 40 spectrum
        /// rows, so N = 2 gives 3 + 110 = 113 entries. With N = 0 only the three headings are
        /// added.
        /// </summary>
        internal void SetupDisplayResult()
        {
            // While the application is recalling state the method returns at once and changes
            // nothing. The old list stays in place and m_UpdateDisplayResult keeps whatever value
            // it had, because the line that clears it is never reached.
            if (this.ParentApplication.IsStateRecalling)
                return;

            // Holding the manager's UI update lock across the clear, every add and the final flags
            // means any other code that takes the same lock sees either the old list or the
            // finished new one, never a list partway rebuilt.
            lock (m_manager.UIUpdateSyncRoot)
            {
                // Clearing first keeps a rebuild from stacking rows on top of the previous list.
                // If display results is off, the list simply stays empty after this.
                m_manager.RemoveAllMeasInfo();

                // When display results is off, every add is skipped, but the request flag is still
                // cleared and the redraw flags are still set below, so the view is refreshed with
                // an empty table.
                if (m_DisplayResults.Value)
                {
                    // Add TX Power measurements  
                    MeasurementInfo measInfo = new MeasurementInfo("------------TX Power------------", "");
                    // Both the category enable and the measurement enable of the heading are bound
                    // to the one "TXP Enable" parameter, so that single switch drives both.
                    measInfo.CategoryEnableData = this.DataDictionary.SafeGet<IBooleanParameter>("TXP Enable");
                    measInfo.MeasEnableData = this.DataDictionary.SafeGet<IBooleanParameter>("TXP Enable");
                    // m_FalseParameter as the pass/fail enable keeps a pass/fail flag off the
                    // heading, which carries no result of its own.
                    measInfo.PassFailEnableData = m_FalseParameter;
                    m_manager.AddMeasInfo(measInfo);

                    // Read once into a local, so all three loops below use the same burst count
                    // within this call.
                    int numberOfBursts = m_NumberOfBursts.Value;
                    for (int burstIndex = 0; burstIndex < numberOfBursts; burstIndex++)
                    {
                        // The measure enable and the display enable for this burst both come from
                        // the same element of TxPowerBurstStateArray, so one per-burst switch
                        // governs both. The array is looked up in the dictionary by name on every
                        // pass.
                        IBooleanParameter measBurstStateParam = this.DataDictionary.SafeGet<IBooleanParameterArray>("TxPowerBurstStateArray")[burstIndex];
                        IBooleanParameter dispBurstStateParam = this.DataDictionary.SafeGet<IBooleanParameterArray>("TxPowerBurstStateArray")[burstIndex];
                        // The stored value is cast to ListSequencerRadioStandard and is used only
                        // to choose the label text below.
                        ListSequencerRadioStandard radioStandard = (ListSequencerRadioStandard)m_AcqRadioStandard[burstIndex].Value;
                        string radioString;
                        // The label fragment opens the parenthesis that the burst label closes
                        // after the frequency.
                        switch (radioStandard)
                        {
                            case ListSequencerRadioStandard.RadioStd80211ag:    radioString = " ( 802.11ag; "; break;
                            case ListSequencerRadioStandard.RadioStd80211bg:    radioString = " ( 802.11bg; "; break;
                            case ListSequencerRadioStandard.RadioStdDSSSOFDM:   radioString = " ( DSSSOFDM; "; break;
                            case ListSequencerRadioStandard.RadioStd80211n20:   radioString = " ( 802.11n20M; "; break;
                            case ListSequencerRadioStandard.RadioStd80211n40:   radioString = " ( 802.11n40M;"; break;
                            case ListSequencerRadioStandard.RadioStd80211ac20:  radioString = " ( 802.11ac20M; "; break;
                            case ListSequencerRadioStandard.RadioStd80211ac40:  radioString = " ( 802.11ac40M; "; break;
                            // Any standard that is not one of the seven listed cases falls here
                            // and is labelled as 802.11ag.
                            default:                                            radioString = " ( 802.11ag; "; break;
                        }
                        // Labels are 1-based. For example, burstIndex 1 with RadioStd80211ac20
                        // gives "Burst2 ( 802.11ac20M; " followed by the formatted acquisition
                        // frequency and " )". Every row of that burst in this block shares this
                        // one label.
                        string BurstString = "Burst" + (burstIndex + 1) + radioString + m_AcqFrequency[burstIndex].FormattedValue + " )";

                        // Arguments for each row are passed in this order: burst label, row name,
                        // display enable, measure enable, pass/fail enable, a null, the value
                        // callback, the pass/fail callback, a second null, and then an object
                        // array. The object array holds the analysis bit, the result member for
                        // the value, the result member for pass/fail, the burst index and the
                        // analysis step index. Total Power reads Power with PassFailStatus from
                        // the TX power results.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "Total Power", dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANTxPowerAnalysis, ListSequencerWLANTxPowerResults.Power, ListSequencerWLANTxPowerResults.PassFailStatus, burstIndex, m_TxpAnalysisStepIndex}));
                        // Peak PSD pairs the PeakPsd value with its own PassFailPeakPsd member,
                        // not with the general status used by Total Power.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "Peak PSD", dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANTxPowerAnalysis, ListSequencerWLANTxPowerResults.PeakPsd, ListSequencerWLANTxPowerResults.PassFailPeakPsd, burstIndex, m_TxpAnalysisStepIndex }));
                        // A null value callback and a null value member make this a pass/fail-only
                        // row. It reports PassFailOverall for the burst and shows no number.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "Overall Pass/Fail", dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, null, GetPassFailResult,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANTxPowerAnalysis, null, ListSequencerWLANTxPowerResults.PassFailOverall, burstIndex, m_TxpAnalysisStepIndex }));
                    }
                    // measInfo is pointed at a new object for the modulation accuracy heading. The
                    // earlier heading has already been handed to AddMeasInfo, and this one is
                    // bound to "EVM Enable" in the same way.
                    measInfo = new MeasurementInfo("------------Mod Accuracy------------", "");
                    measInfo.CategoryEnableData = this.DataDictionary.SafeGet<IBooleanParameter>("EVM Enable");
                    measInfo.MeasEnableData = this.DataDictionary.SafeGet<IBooleanParameter>("EVM Enable");
                    measInfo.PassFailEnableData = m_FalseParameter;
                    m_manager.AddMeasInfo(measInfo);

                    // This loop follows the same per-burst pattern as the TX power loop. The burst
                    // switches now come from EVMBurstStateArray, and every row points at
                    // WLANEVMAnalysis and m_EVMAnalysisStepIndex.
                    for (int burstIndex = 0; burstIndex < numberOfBursts; burstIndex++)
                    {
                        // As in the TX power loop, one element drives both the measure enable and
                        // the display enable for all twelve rows of this burst.
                        IBooleanParameter measBurstStateParam = this.DataDictionary.SafeGet<IBooleanParameterArray>("EVMBurstStateArray")[burstIndex];
                        IBooleanParameter dispBurstStateParam = this.DataDictionary.SafeGet<IBooleanParameterArray>("EVMBurstStateArray")[burstIndex];
                        ListSequencerRadioStandard radioStandard = (ListSequencerRadioStandard)m_AcqRadioStandard[burstIndex].Value;
                        string radioString;
                        // The mapping is identical to the TX power block, so a burst's label reads
                        // the same in every section.
                        switch (radioStandard)
                        {
                            case ListSequencerRadioStandard.RadioStd80211ag: radioString = " ( 802.11ag; "; break;
                            case ListSequencerRadioStandard.RadioStd80211bg: radioString = " ( 802.11bg; "; break;
                            case ListSequencerRadioStandard.RadioStdDSSSOFDM: radioString = " ( DSSSOFDM; "; break;
                            case ListSequencerRadioStandard.RadioStd80211n20: radioString = " ( 802.11n20M; "; break;
                            case ListSequencerRadioStandard.RadioStd80211n40: radioString = " ( 802.11n40M;"; break;
                            case ListSequencerRadioStandard.RadioStd80211ac20: radioString = " ( 802.11ac20M; "; break;
                            case ListSequencerRadioStandard.RadioStd80211ac40: radioString = " ( 802.11ac40M; "; break;
                            default: radioString = " ( 802.11ag; "; break;
                        }
                        // The label is rebuilt from the same per-burst collections, so
                        // m_AcqFrequency must also cover every burstIndex here.
                        string BurstString = "Burst" + (burstIndex + 1) + radioString + m_AcqFrequency[burstIndex].FormattedValue + " )";

                        // Frequency Error, Symbol Clock Error, Chip Clock Error and Center Freq
                        // Leakage each pair a value member with a pass/fail member of the EVM
                        // results and use m_TrueParameter for pass/fail enable.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "Frequency Error", dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANEVMAnalysis, ListSequencerWLANEVMResults.FreqErr, ListSequencerWLANEVMResults.PassFailFreqErr, burstIndex, m_EVMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "Symbol Clock Error", dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANEVMAnalysis, ListSequencerWLANEVMResults.SymbolClockError, ListSequencerWLANEVMResults.PassFailSCE, burstIndex, m_EVMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "Chip Clock Error", dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANEVMAnalysis, ListSequencerWLANEVMResults.ChipClockError, ListSequencerWLANEVMResults.PassFailCCE, burstIndex, m_EVMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "Center Freq Leakage(IQ Offset)", dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANEVMAnalysis, ListSequencerWLANEVMResults.CenterFreqLeakage, ListSequencerWLANEVMResults.PassFailCFL, burstIndex, m_EVMAnalysisStepIndex }));
                        // Spectral Flatness is a pass/fail-only row. Its value callback and value
                        // member are null, and its pass/fail member is PassFailCFL.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "Spectral Flatness", dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, null, GetPassFailResult,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANEVMAnalysis, null, ListSequencerWLANEVMResults.PassFailCFL, burstIndex, m_EVMAnalysisStepIndex }));
                        // Carrier Suppression reads CarrierSuppression with PassFailCS.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "Carrier Suppression", dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANEVMAnalysis, ListSequencerWLANEVMResults.CarrierSuppression, ListSequencerWLANEVMResults.PassFailCS, burstIndex, m_EVMAnalysisStepIndex }));
                        // RMS EVM reads RMSEvm with PassFailRMSEvm.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "RMS EVM", dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANEVMAnalysis, ListSequencerWLANEVMResults.RMSEvm, ListSequencerWLANEVMResults.PassFailRMSEvm, burstIndex, m_EVMAnalysisStepIndex }));
                        // Peak EVM is a value-only row, reading PeakEvmToAll. It gets
                        // m_FalseParameter as pass/fail enable, and both its pass/fail callback
                        // and its pass/fail member are null.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "Peak EVM", dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetMeasurementResult, null,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANEVMAnalysis, ListSequencerWLANEVMResults.PeakEvmToAll, null, burstIndex, m_EVMAnalysisStepIndex }));
                        // The 1000-chip peak EVM row does carry a pass/fail, read from
                        // PassFailPeakEvmTo1KChips alongside the PeakEvmTo1KChips value.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "802.11b 1000 chips Peak EVM", dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANEVMAnalysis, ListSequencerWLANEVMResults.PeakEvmTo1KChips, ListSequencerWLANEVMResults.PassFailPeakEvmTo1KChips, burstIndex, m_EVMAnalysisStepIndex }));
                        // IQ Gain Imbalance and IQ Quad Error are value-only rows, built the same
                        // way as Peak EVM.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "IQ Gain Imbalance", dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetMeasurementResult, null,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANEVMAnalysis, ListSequencerWLANEVMResults.IQGainImbalance, null, burstIndex, m_EVMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "IQ Quad Error", dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetMeasurementResult, null,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANEVMAnalysis, ListSequencerWLANEVMResults.IQQuadError, null, burstIndex, m_EVMAnalysisStepIndex }));
                        // Each burst in this block ends with the EVM overall verdict, a
                        // pass/fail-only row like the one that ends each TX power burst.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, "Overall Pass/Fail", dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, null, GetPassFailResult,
                                                                                null, new object[] { ListSequencerMeasBitMap.WLANEVMAnalysis, null, ListSequencerWLANEVMResults.PassFailOverall, burstIndex, m_EVMAnalysisStepIndex }));
                    }
                    // Heading for the output spectrum block, with both the category enable and the
                    // measurement enable bound to "SEM Enable".
                    measInfo = new MeasurementInfo("------TX Output Spectrum-----", "");
                    measInfo.CategoryEnableData = this.DataDictionary.SafeGet<IBooleanParameter>("SEM Enable");
                    measInfo.MeasEnableData = this.DataDictionary.SafeGet<IBooleanParameter>("SEM Enable");
                    m_manager.AddMeasInfo(measInfo);

                    // Each burst gets 40 spectrum rows. The first four are summary rows. Then come
                    // offsets A, B and C, each lower then upper, and each of those six groups has
                    // five value rows followed by one limit-delta row.
                    for (int burstIndex = 0; burstIndex < numberOfBursts; burstIndex++)
                    {
                        // The per-burst switch here comes from TXOutputBurstStateArray and, as in
                        // the other blocks, drives both enables.
                        IBooleanParameter measBurstStateParam = this.DataDictionary.SafeGet<IBooleanParameterArray>("TXOutputBurstStateArray")[burstIndex];
                        IBooleanParameter dispBurstStateParam = this.DataDictionary.SafeGet<IBooleanParameterArray>("TXOutputBurstStateArray")[burstIndex];
                        ListSequencerRadioStandard radioStandard = (ListSequencerRadioStandard)m_AcqRadioStandard[burstIndex].Value;
                        string radioString;
                        // The mapping is the same as in the two blocks above, so labels match
                        // across sections.
                        switch (radioStandard)
                        {
                            case ListSequencerRadioStandard.RadioStd80211ag: radioString = " ( 802.11ag; "; break;
                            case ListSequencerRadioStandard.RadioStd80211bg: radioString = " ( 802.11bg; "; break;
                            case ListSequencerRadioStandard.RadioStdDSSSOFDM: radioString = " ( DSSSOFDM; "; break;
                            case ListSequencerRadioStandard.RadioStd80211n20: radioString = " ( 802.11n20M; "; break;
                            case ListSequencerRadioStandard.RadioStd80211n40: radioString = " ( 802.11n40M;"; break;
                            case ListSequencerRadioStandard.RadioStd80211ac20: radioString = " ( 802.11ac20M; "; break;
                            case ListSequencerRadioStandard.RadioStd80211ac40: radioString = " ( 802.11ac40M; "; break;
                            default: radioString = " ( 802.11ag; "; break;
                        }
                        // This is the same label format as above, for example "Burst1 ( 802.11ag;
                        // " plus the formatted frequency and " )" for burstIndex 0.
                        string BurstString = "Burst" + (burstIndex + 1) + radioString + m_AcqFrequency[burstIndex].FormattedValue + " )";

                        // Spectrum row names come from m_ResourceManager by key, not from literal
                        // text. These rows use the combined SEM callbacks in place of
                        // GetMeasurementResult and GetPassFailResult. This overall row passes
                        // AnalysisValid as its value member and OverallPassFail as its pass/fail
                        // member, under the Sem bit and m_SEMAnalysisStepIndex.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Overall_Pass_Fail"), dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetCombinedSEMMeasurementResult, GetCombinedSEMPassFailResult,
                                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.AnalysisValid, ListSequencerSemResults.OverallPassFail, burstIndex, m_SEMAnalysisStepIndex }));
                        // Total power, spectrum peak and peak frequency are reference rows that
                        // show values only. Each gets m_FalseParameter as pass/fail enable and has
                        // no pass/fail callback or member.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Total_Pwr_Ref"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.TotalPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Spectrum_Peak_Ref"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.FftPeakPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Peak_Freq_Ref"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.PeakFreq, null, burstIndex, m_SEMAnalysisStepIndex }));
                        // Lower offset A has five value-only rows: absolute and relative
                        // integrated power, absolute and relative peak power, and peak frequency.
                        // The relative members carry the RelRef suffix.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetA_Abs_Int_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetAIntegPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetA_Rel_Int_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetAIntegPowerRelRef, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetA_Abs_Peak_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetAPeakPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetA_Rel_Peak_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetAPeakPowerRelRef, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetA_Peak_Freq"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetAPeakFreq, null, burstIndex, m_SEMAnalysisStepIndex }));
                        // Each offset group ends in a limit-delta row, the only row in that group
                        // with a pass/fail. It passes the offset's validity flag as the value
                        // member and the offset's pass/fail flag as the pass/fail member, and it
                        // gets m_TrueParameter as pass/fail enable.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetA_Limit_Delta"), dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetCombinedSEMMeasurementResult, GetCombinedSEMPassFailResult,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetAValidityFlag, ListSequencerSemResults.LowOffsetAPassFailFlag, burstIndex, m_SEMAnalysisStepIndex }));
                        // Upper offset A repeats the lower layout using the Upp members: five
                        // value rows, then its limit-delta row.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetA_Abs_Int_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetAIntegPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetA_Rel_Int_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetAIntegPowerRelRef, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetA_Abs_Peak_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetAPeakPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetA_Rel_Peak_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetAPeakPowerRelRef, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetA_Peak_Freq"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetAPeakFreq, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetA_Limit_Delta"), dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetCombinedSEMMeasurementResult, GetCombinedSEMPassFailResult,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetAValidityFlag, ListSequencerSemResults.UppOffsetAPassFailFlag, burstIndex, m_SEMAnalysisStepIndex }));
                        // Offset B follows, lower then upper, with the same six-row layout as
                        // offset A.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetB_Abs_Int_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetBIntegPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetB_Rel_Int_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetBIntegPowerRelRef, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetB_Abs_Peak_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetBPeakPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetB_Rel_Peak_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetBPeakPowerRelRef, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetB_Peak_Freq"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetBPeakFreq, null, burstIndex, m_SEMAnalysisStepIndex }));
                        // Lower offset B's verdict row uses LowOffsetBValidityFlag and
                        // LowOffsetBPassFailFlag.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetB_Limit_Delta"), dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetCombinedSEMMeasurementResult, GetCombinedSEMPassFailResult,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetBValidityFlag, ListSequencerSemResults.LowOffsetBPassFailFlag, burstIndex, m_SEMAnalysisStepIndex }));
                        // Upper offset B value rows read the UppOffsetB members.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetB_Abs_Int_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetBIntegPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetB_Rel_Int_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetBIntegPowerRelRef, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetB_Abs_Peak_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetBPeakPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetB_Rel_Peak_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetBPeakPowerRelRef, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetB_Peak_Freq"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetBPeakFreq, null, burstIndex, m_SEMAnalysisStepIndex }));
                        // Upper offset B's verdict row uses UppOffsetBValidityFlag and
                        // UppOffsetBPassFailFlag.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetB_Limit_Delta"), dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetCombinedSEMMeasurementResult, GetCombinedSEMPassFailResult,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetBValidityFlag, ListSequencerSemResults.UppOffsetBPassFailFlag, burstIndex, m_SEMAnalysisStepIndex }));
                        // Offset C follows, lower then upper, with the same six-row layout.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetC_Abs_Int_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetCIntegPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetC_Rel_Int_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetCIntegPowerRelRef, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetC_Abs_Peak_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetCPeakPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetC_Rel_Peak_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetCPeakPowerRelRef, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetC_Peak_Freq"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetCPeakFreq, null, burstIndex, m_SEMAnalysisStepIndex }));
                        // Lower offset C's verdict row uses LowOffsetCValidityFlag and
                        // LowOffsetCPassFailFlag.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Lower_OffsetC_Limit_Delta"), dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetCombinedSEMMeasurementResult, GetCombinedSEMPassFailResult,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.LowOffsetCValidityFlag, ListSequencerSemResults.LowOffsetCPassFailFlag, burstIndex, m_SEMAnalysisStepIndex }));
                        // Upper offset C value rows read the UppOffsetC members.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetC_Abs_Int_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetCIntegPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetC_Rel_Int_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetCIntegPowerRelRef, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetC_Abs_Peak_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetCPeakPower, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetC_Rel_Peak_Pwr"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetCPeakPowerRelRef, null, burstIndex, m_SEMAnalysisStepIndex }));
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetC_Peak_Freq"), dispBurstStateParam, measBurstStateParam, m_FalseParameter, null, GetCombinedSEMMeasurementResult, null,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetCPeakFreq, null, burstIndex, m_SEMAnalysisStepIndex }));
                        // The last row of each burst is the upper offset C verdict, which closes
                        // the 40-row group.
                        m_manager.AddMeasInfo(GetMeasurementInfo(BurstString, m_ResourceManager.GetString("Upper_OffsetC_Limit_Delta"), dispBurstStateParam, measBurstStateParam, m_TrueParameter, null, GetCombinedSEMMeasurementResult, GetCombinedSEMPassFailResult,
                                                                null, new object[] { ListSequencerMeasBitMap.Sem, ListSequencerSemResults.UppOffsetCValidityFlag, ListSequencerSemResults.UppOffsetCPassFailFlag, burstIndex, m_SEMAnalysisStepIndex }));
                    }
                }

                // The rebuild request is cleared only after the list is rebuilt or left empty. The
                // recall path above returns before this line, so during recall the flag keeps its
                // previous value.
                m_UpdateDisplayResult.Value = false;

                // Both manager flags are set inside the lock and after every row is in place, so
                // code that takes the same lock sees them together with the finished list.
                m_manager.ResultsRedraw = true;
                m_manager.ResultsUpdated = true;
            }
        }
    }
}
