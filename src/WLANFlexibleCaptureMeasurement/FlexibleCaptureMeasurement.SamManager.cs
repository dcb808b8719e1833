/////////////////////////////////////////////////////////////////////////////
// FlexibleCaptureMeasurement.cs
/////////////////////////////////////////////////////////////////////////////
using System.Collections.Generic;
using System.Resources;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.Physics;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using Keysight.SA.Data;
using Keysight.SA.Graph.DrawEngine;
using Keysight.SA.Physics;
using SAInstConf = InstConfiguration.Instrument.InstConfig;
using BriroDor.Common;
using Keysight.SA.InstConfInterfaces;
using System.Text;
using InstConfiguration.Instrument;
using System.Windows.Forms;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement
    {
        /// <summary>
        /// Builds a new SAM manager and registers every result row it handles. For each of three
        /// categories (TX power, modulation accuracy and spectrum emission), it adds one header
        /// entry and then a fixed set of rows for each of 45 bursts, and it registers SCPI commands
        /// last. Counting from the code: TX power adds 1 + 45×3 = 136 entries, modulation accuracy
        /// adds 1 + 45×12 = 541 and spectrum emission adds 1 + 45×40 = 1801, which gives 2478
        /// AddMeasInfo calls in that order. Each call also replaces m_manager,
        /// m_RemoteResultManager and m_WLANCombinedSEMMeasList with new objects.
        /// </summary>
        private void CreateSamManager()
        {
            // Each call creates a new manager instance, and every AddMeasInfo and AddScpiCommands
            // call below goes to this instance, not to any manager built earlier.
            m_manager = new SAMManager(DataDictionary, true, true);
            // Only the initial capacity is set here and the list starts empty. The value 45 is the
            // same as the per-burst loop bound used in all three categories below.
            m_WLANCombinedSEMMeasList = new List<WLANCombinedSEMMeasurementDescriptor>(45);
            // The flag is set before any AddMeasInfo call, so it is already in place on the
            // manager while the 2478 entries are registered.
            m_manager.XASequencedResults = true;
            // Created next to the manager, so each rebuild replaces both objects together.
            m_RemoteResultManager = new FlexCapRemoteResultManager();

            // Update Display Flag
            m_UpdateDisplayResult = DataDictionary.SafeGet<IBooleanParameter>("UpdateDisplayResult");
            // Forces the shared UpdateDisplayResult parameter from DataDictionary to true each
            // time this method runs, whatever value it held before.
            m_UpdateDisplayResult.Value = true;

            //Display Results
            m_DisplayResults = DataDictionary.SafeGet<IBooleanParameter>("Display Results");

            // This parameter is created locally rather than fetched from DataDictionary. Its
            // current value starts at the default of -1, which lies outside the 0-based burst
            // indexes 0 through 44 used in the loops below.
            m_SequenceFetchResult = new IntParameter();
            m_SequenceFetchResult.CustomerVisible = false;
            m_SequenceFetchResult.DefaultValue = -1;
            m_SequenceFetchResult.Key = "SequenceFetchResult";
            m_SequenceFetchResult.Value = m_SequenceFetchResult.DefaultValue;

            // A fixed true flag shared by every row below that passes m_TrueParameter. Checked row
            // by row, each of those rows also supplies a pass/fail handler and a pass/fail result
            // index.
            m_TrueParameter = new BooleanParameter();
            m_TrueParameter.CustomerVisible = false;
            m_TrueParameter.DefaultValue = true;
            m_TrueParameter.Key = "TrueParameter";
            m_TrueParameter.Value = true;
            // Enabled is switched off after the value is set. The flag keeps the value true that
            // was assigned here.
            m_TrueParameter.Enabled = false;

            // The fixed false counterpart. Each row that passes it also passes null for both the
            // pass/fail handler and the pass/fail index, so those rows carry only a displayed
            // value. The TX power and modulation headers use it as their PassFailEnableData.
            m_FalseParameter = new BooleanParameter();
            m_FalseParameter.CustomerVisible = false;
            m_FalseParameter.DefaultValue = false;
            m_FalseParameter.Key = "FalseParameter";
            m_FalseParameter.Value = false;
            m_FalseParameter.Enabled = false;

            // Initialised with true as both its default and current value, like m_TrueParameter,
            // but its Enabled flag is not set here.
            m_PassFailResultParamter = new BooleanParameter();
            m_PassFailResultParamter.CustomerVisible = false;
            m_PassFailResultParamter.DefaultValue = true;
            m_PassFailResultParamter.Key = "TrueParameter";
            m_PassFailResultParamter.Value = true;

            // Reused for all three category headers. Each header gets a new MeasurementInfo object
            // before it is filled in and passed to AddMeasInfo.
            MeasurementInfo TempMeasurementInfo;
            IBooleanParameterArray TxPowerBurstStateArray = DataDictionary.SafeGet<IBooleanParameterArray>("TxPowerBurstStateArray");
            IBooleanParameterArray TXOutputBurstStateArray = DataDictionary.SafeGet<IBooleanParameterArray>("TXOutputBurstStateArray");

            //Tx Power
            TempMeasurementInfo = new MeasurementInfo("------------TX Power------------", "");
            // Category enable and measurement enable both read the same TXP Enable parameter, so
            // changing that one parameter changes both settings of this header.
            TempMeasurementInfo.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>("TXP Enable");
            TempMeasurementInfo.MeasEnableData = DataDictionary.SafeGet<IBooleanParameter>("TXP Enable");
            TempMeasurementInfo.PassFailEnableData = m_FalseParameter;
            // The header is added before its burst loop, so it is the first of the 136 TX power
            // entries in the manager.
            m_manager.AddMeasInfo(TempMeasurementInfo);

            // The loop index is 0-based and the labels are 1-based. For example, burst = 0 gives
            // "Burst1" and burst = 44 gives "Burst45", so the state array is read at indexes 0
            // through 44.
            for (int burst = 0; burst < 45; burst++)
            {
                // The capture state and the result state are both taken from the same element of
                // TxPowerBurstStateArray, so one per-burst flag feeds both arguments.
                IBooleanParameter Capture_Burst_StateData = DataDictionary.SafeGet<IBooleanParameterArray>("TxPowerBurstStateArray")[burst];
                IBooleanParameter ResultBurstStateData = DataDictionary.SafeGet<IBooleanParameterArray>("TxPowerBurstStateArray")[burst];

                // Each TX power row passes the TXPowerView bitmap, a value index, a pass/fail
                // index, the burst index and then 0 as the last argument. Modulation rows pass 2
                // and spectrum emission rows pass 1 in that last position.
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "Total Power", Capture_Burst_StateData, ResultBurstStateData, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, ListSequencerMeasBitMap.TXPowerView, ListSequencerWLANTxPowerResults.TxPower, ListSequencerWLANTxPowerResults.TxPowerOffsetDoneOK, burst, 0));
                // Peak PSD takes its value from PeakPower and its pass/fail from Mask. Total
                // Power, by contrast, pairs its value with a DoneOK index.
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "Peak PSD", Capture_Burst_StateData, ResultBurstStateData, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, ListSequencerMeasBitMap.TXPowerView, ListSequencerWLANTxPowerResults.PeakPower, ListSequencerWLANTxPowerResults.Mask, burst, 0));
                // The text handler and the value index are both null, so this burst summary row
                // supplies only the pass/fail side, read from the Pass index.
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "Overall Pass/Fail", Capture_Burst_StateData, ResultBurstStateData, m_TrueParameter, null, null, new UpdateDisplayPassFailHandler(GetPassFailResult), null, ListSequencerMeasBitMap.TXPowerView, null, ListSequencerWLANTxPowerResults.Pass, burst, 0));
            }

            //Mod Accuracy
            TempMeasurementInfo = new MeasurementInfo("------------Mod Accuracy------------", "");
            // Both enables read the single EVM Enable parameter, in the same way as the TX power
            // header.
            TempMeasurementInfo.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>("EVM Enable");
            TempMeasurementInfo.MeasEnableData = DataDictionary.SafeGet<IBooleanParameter>("EVM Enable");
            TempMeasurementInfo.PassFailEnableData = m_FalseParameter;
            m_manager.AddMeasInfo(TempMeasurementInfo);

            // Each burst adds twelve rows. Nine of them pass m_TrueParameter with
            // GetPassFailResult, and three pass m_FalseParameter with no pass/fail handler.
            for (int burst = 0; burst < 45; burst++)
            {
                // States come from EVMBurstStateArray, so the modulation rows of a burst follow a
                // different array from that burst's TX power rows.
                IBooleanParameter Capture_Burst_StateData = DataDictionary.SafeGet<IBooleanParameterArray>("EVMBurstStateArray")[burst];
                IBooleanParameter ResultBurstStateData = DataDictionary.SafeGet<IBooleanParameterArray>("EVMBurstStateArray")[burst];

                // Frequency error, symbol clock error, chip clock error and centre-frequency
                // leakage each pair their value index with their own DoneOK pass/fail index.
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "Frequency Error", Capture_Burst_StateData, ResultBurstStateData, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, ListSequencerMeasBitMap.Modulation, ListSequencerWLANEVMResults.FrequencyError, ListSequencerWLANEVMResults.FrequencyErrorDoneOK, burst, 2));
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "Symbol Clock Error", Capture_Burst_StateData, ResultBurstStateData, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, ListSequencerMeasBitMap.Modulation, ListSequencerWLANEVMResults.SymbolClockError, ListSequencerWLANEVMResults.SymbolClockErrorDoneOK, burst, 2));
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "Chip Clock Error", Capture_Burst_StateData, ResultBurstStateData, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, ListSequencerMeasBitMap.Modulation, ListSequencerWLANEVMResults.ChipClockError, ListSequencerWLANEVMResults.ChipClockErrorDoneOK, burst, 2));
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "Center Freq Leakage(IQ Offset)", Capture_Burst_StateData, ResultBurstStateData, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, ListSequencerMeasBitMap.Modulation, ListSequencerWLANEVMResults.CenterFreqLeakageIQOffset, ListSequencerWLANEVMResults.CenterFreqLeakageDoneOK, burst, 2));
                // Spectral flatness has no text handler and no value index. Like the Overall row,
                // it supplies only a pass/fail index, here SpectralFlatnessDoneOK.
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "Spectral Flatness", Capture_Burst_StateData, ResultBurstStateData, m_TrueParameter, null, null, new UpdateDisplayPassFailHandler(GetPassFailResult), null, ListSequencerMeasBitMap.Modulation, null, ListSequencerWLANEVMResults.SpectralFlatnessDoneOK, burst, 2));
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "Carrier Suppression", Capture_Burst_StateData, ResultBurstStateData, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, ListSequencerMeasBitMap.Modulation, ListSequencerWLANEVMResults.CarrierSuppression, ListSequencerWLANEVMResults.CarrierSuppressionDoneOK, burst, 2));
                // RMS EVM takes its pass/fail from StatusCode rather than from a DoneOK index.
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "RMS EVM", Capture_Burst_StateData, ResultBurstStateData, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, ListSequencerMeasBitMap.Modulation, ListSequencerWLANEVMResults.RMSEVM, ListSequencerWLANEVMResults.StatusCode, burst, 2));
                // A value-only row: it passes m_FalseParameter, a null pass/fail handler and a
                // null pass/fail index, and keeps only GetMeasurementResult for its text.
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "Peak EVM", Capture_Burst_StateData, ResultBurstStateData, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), null, null, ListSequencerMeasBitMap.Modulation, ListSequencerWLANEVMResults.PeakEVM, null, burst, 2));
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "802.11b 1000 chips Peak EVM", Capture_Burst_StateData, ResultBurstStateData, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), new UpdateDisplayPassFailHandler(GetPassFailResult), null, ListSequencerMeasBitMap.Modulation, ListSequencerWLANEVMResults.DSSS_Peak_EVM, ListSequencerWLANEVMResults.DSSS_Peak_EVM_DoneOK, burst, 2));
                // IQ gain imbalance and IQ quadrature error follow the same value-only pattern as
                // Peak EVM.
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "IQ Gain Imbalance", Capture_Burst_StateData, ResultBurstStateData, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), null, null, ListSequencerMeasBitMap.Modulation, ListSequencerWLANEVMResults.IQGainImbalance, null, burst, 2));
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "IQ Quad Error", Capture_Burst_StateData, ResultBurstStateData, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult), null, null, ListSequencerMeasBitMap.Modulation, ListSequencerWLANEVMResults.IQQuadError, null, burst, 2));
                // The modulation burst summary reads TotalPass, whereas the TX power summary reads
                // Pass. It has no text handler, so only pass/fail is supplied.
                m_manager.AddMeasInfo(GetMeasurementInfo("Burst" + (burst + 1), "Overall Pass/Fail", Capture_Burst_StateData, ResultBurstStateData, m_TrueParameter, null, null, new UpdateDisplayPassFailHandler(GetPassFailResult), null, ListSequencerMeasBitMap.Modulation, null, ListSequencerWLANEVMResults.TotalPass, burst, 2));
            }

            //TX Output Spectrum
            TempMeasurementInfo = new MeasurementInfo("------TX Output Spectrum-----", "");
            // Both enables of the spectrum emission header read the single SEM Enable parameter.
            TempMeasurementInfo.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>("SEM Enable");
            TempMeasurementInfo.MeasEnableData = DataDictionary.SafeGet<IBooleanParameter>("SEM Enable");
            // Added before its burst loop, so this header precedes the 1800 spectrum emission
            // burst rows.
            m_manager.AddMeasInfo(TempMeasurementInfo);

            // Each burst adds 40 rows: an overall row and three reference rows, then six offset
            // groups (lower A, upper A, lower B, upper B, lower C, upper C) of six rows each. For
            // example, 4 + 6×6 = 40.
            for (int burst = 0; burst < 45; burst++)
            {
                // The label is built once per burst and shared by all 40 rows. For example, burst
                // = 9 gives "Burst10".
                var lbl = "Burst" + (burst + 1);

                // Both state arguments read the same element of TXOutputBurstStateArray, which is
                // fetched from DataDictionary again on every iteration.
                var burstState = DataDictionary.SafeGet<IBooleanParameterArray>("TXOutputBurstStateArray")[burst];
                var burstStateResult = DataDictionary.SafeGet<IBooleanParameterArray>("TXOutputBurstStateArray")[burst];

                // Row names in this category come from ResourceManager.GetString, which looks the
                // key up for the current UI culture and returns null for a key the resources lack.
                // The other two categories use literal names. This overall row passes TotalPass as
                // both its value index and its pass/fail index, and, unlike the other overall
                // rows, it also has a text handler.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Overall_Pass_Fail"), burstState, burstStateResult, m_TrueParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), new UpdateDisplayPassFailHandler(GetCombinedSEMPassFailResult), null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.TotalPass, ListSequencerSemResults.TotalPass, burst, 1));
                // The reference rows are value-only. They pass m_FalseParameter and no pass/fail
                // index, and their text comes from GetCombinedSEMMeasurementResult.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Total_Pwr_Ref"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.BurstRefPwr, null, burst, 1));

                // The spectrum peak and peak frequency reference rows use the same value-only
                // layout as the total power reference row, each with its own result index.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Spectrum_Peak_Ref"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.PeakPwrPsdRefPa, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Peak_Freq_Ref"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.PeakFreqRef, null, burst, 1));

                // Lower A
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetA_Abs_Int_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerAIntAbs, null, burst, 1));
                // Each offset group registers five value-only rows (integrated absolute and
                // relative power, peak absolute and relative power, and peak frequency) followed
                // by one limit delta row.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetA_Rel_Int_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerAIntRel, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetA_Abs_Peak_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerAPkAbs, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetA_Rel_Peak_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerAPkRel, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetA_Peak_Freq"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerAFreq, null, burst, 1));
                // Only the limit delta row of a group carries pass/fail. It pairs the OffLowerA
                // value with OffLowerADoneOK and uses GetCombinedSEMPassFailResult.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetA_Limit_Delta"), burstState, burstStateResult, m_TrueParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), new UpdateDisplayPassFailHandler(GetCombinedSEMPassFailResult), null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerA, ListSequencerSemResults.OffLowerADoneOK, burst, 1));

                // Upper A
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetA_Abs_Int_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperAIntAbs, null, burst, 1));
                // Upper A repeats the Lower A layout with OffUpperA indexes. Within each burst,
                // the rows are added in the group order lower A, upper A, lower B, upper B, lower
                // C, upper C.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetA_Rel_Int_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperAIntRel, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetA_Abs_Peak_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperAPkAbs, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetA_Rel_Peak_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperAPkRel, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetA_Peak_Freq"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperAFreq, null, burst, 1));
                // The upper A limit delta pairs OffUpperA with OffUpperADoneOK for pass/fail.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetA_Limit_Delta"), burstState, burstStateResult, m_TrueParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), new UpdateDisplayPassFailHandler(GetCombinedSEMPassFailResult), null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperA, ListSequencerSemResults.OffUpperADoneOK, burst, 1));

                // Lower B
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetB_Abs_Int_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerBIntAbs, null, burst, 1));
                // Lower B uses the same five value-only rows with OffLowerB indexes.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetB_Rel_Int_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerBIntRel, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetB_Abs_Peak_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerBPkAbs, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetB_Rel_Peak_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerBPkRel, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetB_Peak_Freq"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerBFreq, null, burst, 1));
                // The lower B pass/fail row pairs OffLowerB with OffLowerBDoneOK.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetB_Limit_Delta"), burstState, burstStateResult, m_TrueParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), new UpdateDisplayPassFailHandler(GetCombinedSEMPassFailResult), null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerB, ListSequencerSemResults.OffLowerBDoneOK, burst, 1));

                // Upper B
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetB_Abs_Int_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperBIntAbs, null, burst, 1));
                // Upper B mirrors lower B, with OffUpperB indexes.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetB_Rel_Int_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperBIntRel, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetB_Abs_Peak_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperBPkAbs, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetB_Rel_Peak_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperBPkRel, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetB_Peak_Freq"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperBFreq, null, burst, 1));
                // The upper B pass/fail row pairs OffUpperB with OffUpperBDoneOK.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetB_Limit_Delta"), burstState, burstStateResult, m_TrueParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), new UpdateDisplayPassFailHandler(GetCombinedSEMPassFailResult), null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperB, ListSequencerSemResults.OffUpperBDoneOK, burst, 1));

                // Lower C
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetC_Abs_Int_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerCIntAbs, null, burst, 1));
                // Lower C follows the same layout, with OffLowerC indexes.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetC_Rel_Int_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerCIntRel, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetC_Abs_Peak_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerCPkAbs, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetC_Rel_Peak_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerCPkRel, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetC_Peak_Freq"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerCFreq, null, burst, 1));
                // The lower C pass/fail row pairs OffLowerC with OffLowerCDoneOK.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Lower_OffsetC_Limit_Delta"), burstState, burstStateResult, m_TrueParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), new UpdateDisplayPassFailHandler(GetCombinedSEMPassFailResult), null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffLowerC, ListSequencerSemResults.OffLowerCDoneOK, burst, 1));

                // Upper C
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetC_Abs_Int_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperCIntAbs, null, burst, 1));
                // Upper C is the last offset group added for each burst.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetC_Rel_Int_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperCIntRel, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetC_Abs_Peak_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperCPkAbs, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetC_Rel_Peak_Pwr"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperCPkRel, null, burst, 1));
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetC_Peak_Freq"), burstState, burstStateResult, m_FalseParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), null, null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperCFreq, null, burst, 1));
                // This is the last row for a burst. Across all iterations, each burst ends with
                // six limit delta rows, which together with the overall row give seven pass/fail
                // rows per burst.
                m_manager.AddMeasInfo(GetMeasurementInfo(lbl, m_ResourceManager.GetString("Upper_OffsetC_Limit_Delta"), burstState, burstStateResult, m_TrueParameter, null, new UpdateDisplayTextHandler(GetCombinedSEMMeasurementResult), new UpdateDisplayPassFailHandler(GetCombinedSEMPassFailResult), null, ListSequencerMeasBitMap.SEM, ListSequencerSemResults.OffUpperC, ListSequencerSemResults.OffUpperCDoneOK, burst, 1));
            }
            // Runs once, after all 2478 entries are registered, and receives the same
            // DataDictionary that the rows read from. If it were moved above the loops, it would
            // act on a manager that holds only part of the list.
            m_manager.AddScpiCommands(DataDictionary, ScpiExtender);
        }
    }
}
