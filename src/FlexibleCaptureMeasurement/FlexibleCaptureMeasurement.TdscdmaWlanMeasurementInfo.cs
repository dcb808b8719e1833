/*
 * Registers result entries with m_SAMManager for one acquisition and one analysis step. Each
 * method covers one analysis kind and files its entries under its own category string. Every
 * method first builds that category from the indices shifted to start at one, then calls
 * AddMeasInfo once per result, passing a localized label, three flag parameters, the
 * GetMeasurementResult delegate, either GetPassFailResult or null, and an object array that
 * identifies the result. That array always holds five items in a fixed order: the measurement bit,
 * a result member, a pass/fail result member or null, and the unshifted acquisition and analysis
 * step indices. Nothing is stored here apart from what m_SAMManager accumulates, so calling a
 * method twice with the same indices repeats the same twenty, fifteen, one or fifteen AddMeasInfo
 * calls.
 */
using System.Windows.Forms;
using System.Resources;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;

using Agilent.SAPhysics;

using Agilent.TMFramework;
using Agilent.TMFramework.DataAnalysis;
using Agilent.TMFramework.InstrumentIO;
using BriroDor.MAC;
using BriroDor.Types;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, BriroDor.InstInterfaces.IFlexCaptureMeasurement, BriroDor.InstInterfaces.IDataContainer
    {
        /// <summary>
        /// Adds twenty entries under the Tdscdma_Mod_Acc category, all tagged with
        /// ListSequencerMeasBitMap.TdscdmaModAcc and all sharing one category string. Six of them
        /// (overall, RMS EVM, peak EVM, frequency error, rho and peak CDE) supply
        /// GetPassFailResult, and the other fourteen are value-only. Entries are handed to
        /// AddMeasInfo in the order written, so inserting a row changes where it falls relative to
        /// its neighbours in m_SAMManager's list.
        /// </summary>
        void AddTdscdmaModAccMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // Only the category text uses the shifted indices. For example, AcquisitionIndex 0 and
            // AnalysisStepIndex 2 give GetCategoryString(1, 3, "Tdscdma_Mod_Acc"), while every
            // object array below still carries 0 and 2, so keep the shift here and not in the
            // arrays.
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Tdscdma_Mod_Acc");
            // The overall row puts LimitPassFail in both result slots, so its value and its
            // pass/fail come from the same member. Throughout this file the third flag is
            // m_TrueParameter exactly on rows that pass GetPassFailResult and m_FalseParameter on
            // rows that pass null. The null before GetMeasurementResult and the null after the
            // pass/fail argument are the same on every row.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Overall_Pass_Fail"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.LimitPassFail, ListSequencerTdscdmaModAccResults.LimitPassFail,
                AcquisitionIndex, AnalysisStepIndex}));
            // RMS EVM pairs a UseRMSEVMPassFail member in the result slot with a separate
            // RMSEVMPassFail member in the pass/fail slot. The peak EVM, frequency error, rho and
            // peak CDE rows follow the same Use.../...PassFail pairing.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_RMS_EVM"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.UseRMSEVMPassFail, ListSequencerTdscdmaModAccResults.RMSEVMPassFail,
                AcquisitionIndex, AnalysisStepIndex}));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Peak_EVM"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.UsePeakEVMPassFail, ListSequencerTdscdmaModAccResults.PeakEVMPassFail,
                AcquisitionIndex, AnalysisStepIndex}));
            // From this row onward, value-only rows pass null both for the pass/fail delegate and
            // for the third array item. This keeps the five-item array shape and the index
            // positions identical to the pass/fail rows.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Mag_Error"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.MagError, null,
                AcquisitionIndex, AnalysisStepIndex}));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Peak_Mag_Error"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.PeakMagError, null,
                AcquisitionIndex, AnalysisStepIndex}));
            // Phase error and peak phase error mirror the magnitude pair above: two value-only
            // rows that differ only in label key and result member.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Phase_Error"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.PhaseError, null,
                AcquisitionIndex, AnalysisStepIndex}));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Peak_Phase_Error"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.PeakPhaseError, null,
                AcquisitionIndex, AnalysisStepIndex}));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_IQ_Offset"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.IQOffset, null,
                AcquisitionIndex, AnalysisStepIndex}));
            // Frequency error switches back to a pass/fail row. The third flag returns to
            // m_TrueParameter, and GetPassFailResult and FreqErrPassFail are supplied together, as
            // on every pass/fail row.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Freq_Error"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.UseFreqErrPassFail, ListSequencerTdscdmaModAccResults.FreqErrPassFail,
                AcquisitionIndex, AnalysisStepIndex}));
            // Rho is also pass/fail-capable, pairing UseRhoPassFail with RhoPassFail.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Rho"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.UseRhoPassFail, ListSequencerTdscdmaModAccResults.RhoPassFail,
                AcquisitionIndex, AnalysisStepIndex}));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Quadrature_Error"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.QuadError, null,
                AcquisitionIndex, AnalysisStepIndex}));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Gain_Imbalance"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.GainImbalance, null,
                AcquisitionIndex, AnalysisStepIndex}));
            // Peak CDE carries pass/fail. The code level and code index rows that follow it are
            // value-only companions, each with its own result member.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Pk_CDE"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.UsePkCDEPassFail, ListSequencerTdscdmaModAccResults.PkCDEPassFail,
                AcquisitionIndex, AnalysisStepIndex}));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Pk_CDE_Code_Level"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.PkCDECodeLevel, null,
                AcquisitionIndex, AnalysisStepIndex}));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Pk_CDE_Code_Index"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.PkCDECodeIndex, null,
                AcquisitionIndex, AnalysisStepIndex}));
            // The active-channel CDE trio repeats the peak CDE layout, but all three rows are
            // value-only, including the level itself.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Pk_Active_CDE"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.PkActiveCDE, null,
                AcquisitionIndex, AnalysisStepIndex}));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Pk_Active_CDE_Code_Level"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.PkActiveCDECodeLevel, null,
                AcquisitionIndex, AnalysisStepIndex}));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Pk_Active_CDE_Code_Index"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.PkActiveCDECodeIndex, null,
                AcquisitionIndex, AnalysisStepIndex}));
            // The number of active channels and the time offset close the list as value-only rows.
            // Time offset is registered last.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_No_of_Active_Chan"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.NoOfActiveChan, null,
                AcquisitionIndex, AnalysisStepIndex}));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Time_Offset"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerTdscdmaModAccResults.TimeOffset, null,
                AcquisitionIndex, AnalysisStepIndex}));
        }


        /// <summary>
        /// Adds fifteen entries under the Power_v_Time category, all tagged with
        /// ListSequencerMeasBitMap.TdPvt. Only the first row supplies GetPassFailResult and the
        /// true third flag, and the remaining fourteen are value-only rows with null in the
        /// pass/fail slot.
        /// </summary>
        void AddTdscdmaPvtMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // Same shift as the other methods: acquisition 2 and step 0 produce
            // GetCategoryString(3, 1, "Power_v_Time"), while the arrays keep 2 and 0.
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Power_v_Time");
            // The overall row reuses ControlPWRPassFail for both result slots, so its displayed
            // value and its pass/fail verdict come from one member, as the other overall rows in
            // this file do.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Overall_Pass_Fail"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.ControlPWRPassFail, ListSequencerTdPvtResults.ControlPWRPassFail, AcquisitionIndex, AnalysisStepIndex}));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mean_Power"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.MeanPower, null, AcquisitionIndex, AnalysisStepIndex }));
            // The label key passed to GetString and the result member in the array are chosen
            // independently, so changing one here does not change the other. Max_Power and
            // Min_Power are bound to MaxTimeDmainPower and MinTimeDmainPower.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Max_Power"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.MaxTimeDmainPower, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Min_Power"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.MinTimeDmainPower, null, AcquisitionIndex, AnalysisStepIndex }));
            // Off_Power reads BeforeAfterPower, while the separate before and after levels get
            // their own rows further down.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Off_Power"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.BeforeAfterPower, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Burst_Width"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.BurstWidth, null, AcquisitionIndex, AnalysisStepIndex }));
            // Burst start time and its maximum are two distinct result members, so each needs its
            // own row.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Burst_Start_Time"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.BurstStartTime, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Max_Burst_Start_Time"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.BurstStartTimeMaxValue, null, AcquisitionIndex, AnalysisStepIndex }));
            // Ramp-up and ramp-down times are value-only rows, like the burst timing rows above
            // them.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("RampUp_Time"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.RampUpTime, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("RampDown_Time"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.RampDownTime, null, AcquisitionIndex, AnalysisStepIndex }));
            // The trace sample interval and the number of trace samples are registered as ordinary
            // scalar results, through the same GetMeasurementResult delegate as the power values.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Trace_SampleInterval"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.TimeDomainTraceSampleInt, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Trace_NumOfSamples"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.TimeDomainTraceSampleNum, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Off_Power_Before"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.BeforePowerLevel, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Neg50dBm_Power"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.NeedToMoveDownBeforeBurst, null, AcquisitionIndex, AnalysisStepIndex }));
            // Off_Power_After is the final Power_v_Time entry.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Off_Power_After"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdPvt, ListSequencerTdPvtResults.AfterPowerLevel, null, AcquisitionIndex, AnalysisStepIndex }));
        }

        /// <summary>
        /// Registers a single value-only entry under the Tdscdma_Cdp category, tagged with
        /// ListSequencerMeasBitMap.TdscdmaCdp. The category key and the label key are the same
        /// resource name.
        /// </summary>
        void AddTdscdmaCdpMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Tdscdma_Cdp");
            // With no pass/fail delegate, the third flag is m_FalseParameter and the third array
            // item is null, matching every other value-only row.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Tdscdma_Cdp"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaCdp, ListSequencerTdscdmaCdpResults.Tdscdmacdp, null, AcquisitionIndex, AnalysisStepIndex }));
        }

        /// <summary>
        /// Adds fifteen entries under the Wlan_Mod_Acc category, with result members taken from
        /// ListSequencerWLANEVMResults. Nine rows supply GetPassFailResult (overall, RMS EVM,
        /// frequency error, the two clock errors, carrier suppression, IQ offset, peak EVM over
        /// chips, and spectral flatness), and six are value-only.
        /// </summary>
        void AddWlanModAccMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // The category follows the same shifted-index rule. For example, indices 1 and 1
            // become GetCategoryString(2, 2, "Wlan_Mod_Acc").
            string categoryString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Wlan_Mod_Acc");
            // The overall row puts OverallPF in both result slots, so the value and the verdict
            // share one member.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Overall_Pass_Fail"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.OverallPF, ListSequencerWLANEVMResults.OverallPF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_RMS_EVM"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.UseRMSEVMPF, ListSequencerWLANEVMResults.RMSEVMPF, AcquisitionIndex, AnalysisStepIndex }));
            // This row is value-only: no pass/fail delegate, a false third flag, and null in the
            // pass/fail slot, even though its neighbours on either side carry pass/fail.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_Peak_EVM"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.UsePeakEVMPF, null, AcquisitionIndex, AnalysisStepIndex }));
            // The rows from frequency error through the 1k-chip peak EVM each pair a Use...PF
            // member with its ...PF member and supply GetPassFailResult with a true third flag.
            // Change all three together if a row moves between pass/fail and value-only.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Frequency_Error"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.UseFreqErrPF, ListSequencerWLANEVMResults.FreqErrPF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("LTE_SymClkErrDisp"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.UseSysClkErrPF, ListSequencerWLANEVMResults.SysClkErrPF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Chip_Clk_Err"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.UseChipClkErrPF, ListSequencerWLANEVMResults.ChipClkErrPF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Carr_Suppression"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.UseCarrSuppPF, ListSequencerWLANEVMResults.CarrSuppPF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Mod_Acc_IQ_Offset"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.UseIQOffsetPF, ListSequencerWLANEVMResults.IQOffsetPF, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Wlan_1k_Chips_Pk_Evm"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.UsePkEvmPF, ListSequencerWLANEVMResults.PkEvmPF, AcquisitionIndex, AnalysisStepIndex }));
            // The rows from here through Peak_Burst_Pwr are value-only, each binding a label key
            // from GetString to a Use... result member with null in the pass/fail slot.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("LTE_IQGainImbalanceDisp"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.UseErrVecPF, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("LTE_IQQuadErrorDisp"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.UseErrMagPF, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Data_Rate"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.UseEVMUnits, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Avg_Burst_Pwr"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.UseAvgBurstPow, null, AcquisitionIndex, AnalysisStepIndex }));
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Peak_Burst_Pwr"), m_TrueParameter, m_TrueParameter, m_FalseParameter, null, GetMeasurementResult, null, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.UsePeakBurstPow, null, AcquisitionIndex, AnalysisStepIndex }));
            // Spectral flatness is registered last and, like the overall row, places
            // SpecFlatnessPF in both result slots with GetPassFailResult supplied.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(categoryString, m_ResourceManager.GetString("Spec_Flat"), m_TrueParameter, m_TrueParameter, m_TrueParameter, null, GetMeasurementResult, GetPassFailResult, null, new object[] { ListSequencerMeasBitMap.TdscdmaModAcc, ListSequencerWLANEVMResults.SpecFlatnessPF, ListSequencerWLANEVMResults.SpecFlatnessPF, AcquisitionIndex, AnalysisStepIndex }));
        }
    }
}
