/*
 * Describes the result layouts that the flexible capture measurement publishes for several
 * list-sequencer measurements: WLAN switch MIMO EVM, Bluetooth ACP, IBSP, IBEM, Bluetooth
 * modulation accuracy and basic EVM. Each Add...RemoteResultsInfo method builds a typed
 * FlexCapRemoteResultDefinition from a ListSequencerMeasBitMap flag and a number. It hands that
 * definition to the supplied FlexCapRemoteResultManager, then fills it with result enum values in
 * a fixed sequence, each paired with a boolean. AddBasicEvmMeasurementInfo works differently: it
 * registers seven display entries for one acquisition and analysis step with m_SAMManager. Each of
 * those entries carries an object array holding the bitmap flag, the result enum values and the
 * step indices. The methods keep no state of their own; they only read the manager, resource and
 * parameter fields of the class.
 */
using System.Resources;

using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Dsp;
using BriroDor.BackusDsp;

using Keysight.SA.Data;
using Keysight.SA.Hooks;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.MAC;

using BriroDor.GpsaEngine;
using BriroDor.Types;
using BriroDor.Graph.DrawEngine;

using MeasCore;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        /// <summary>
        /// Builds the WLAN switch MIMO EVM layout from 89 entries, all flagged false. The entries
        /// are grouped roughly as pass/fail, stream index, frequency and common pilot errors, then
        /// average/peak EVM pairs for data and pilot. There are Sub1 and Sub2 variants per
        /// modulation, with power, IQ image and detect-count results placed between them.
        /// </summary>
        private void AddWlanSwitchMimoEvmRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The definition is typed on ListSequencerWlanSwitchMimoEvmResults, so only values of
            // that enum can be added below. It is keyed by the WlanSwitchMimoEvm bitmap flag.
            FlexCapRemoteResultDefinition<ListSequencerWlanSwitchMimoEvmResults> evmRemoteResultDef = new FlexCapRemoteResultDefinition<ListSequencerWlanSwitchMimoEvmResults>(ListSequencerMeasBitMap.WlanSwitchMimoEvm, 89);

            // Uses the overload without a mode string, unlike the Bluetooth ACP and modulation
            // accuracy methods. The definition is registered first, and every entry is added to
            // the same object afterwards.
            remoteResultMgr.AddRemoteResultDefinition(evmRemoteResultDef);
            // Failed and Passed open the sequence, as in the Bluetooth power layouts. Every entry
            // in this method passes false as the second argument.
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.Failed, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.Passed, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.StreamIndex, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.FrequencyError, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.CommonPilotError, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.CommonPilotImage, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.CommonPilotQuad, false);
            // From here on, each Average entry is immediately followed by its Peak counterpart. A
            // new modulation or sub-band should keep that Average-then-Peak pairing and its
            // Sub1/Sub2 order.
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQpsk, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQpsk, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQpskSub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQpskSub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQpskSub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQpskSub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilot, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilot, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotSub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotSub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotSub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotSub2, false);
            // Power, droop and IQ image rejection results sit between the QPSK pilot entries and
            // the BPSK entries. This means the sequence is not strictly grouped by modulation, and
            // an insertion must follow the existing positions rather than a sorted order.
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AveragePower, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PrePower, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PowerDroop, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.IqImageRejectAmplitude, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.IqImageRejectPhase, false);
            // The BPSK names use the Avg prefix where the other modulations use Average. The enum
            // members are referenced as they are named.
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AvgEvmDataBpsk, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataBpsk, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AvgEvmPilotBpsk, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotBpsk, false);
            // NonHeDetectCount is placed between the BPSK pilot entries and the preamble EVM
            // group.
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.NonHeDetectCount, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPreamble, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPreamble, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPreambleSub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPreambleSub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPreambleSub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPreambleSub2, false);
            // PreambleSubcEnable separates the preamble EVM group from the per-subcarrier BPSK
            // entries that follow it.
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PreambleSubcEnable, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmSubc1Bpsk, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmSubc1Bpsk, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmSubc2Bpsk, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmSubc2Bpsk, false);
            // NonHeStbcDetectCount closes the subcarrier group. The 16QAM, 64QAM, QBPSK and 256QAM
            // blocks follow, each with data and pilot entries and Sub1/Sub2 variants.
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.NonHeStbcDetectCount, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQam16, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQam16, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQam16Sub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQam16Sub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQam16Sub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQam16Sub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotQam16, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotQam16, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotQam16Sub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotQam16Sub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotQam16Sub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotQam16Sub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQam64, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQam64, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQam64Sub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQam64Sub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQam64Sub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQam64Sub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotQam64, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotQam64, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotQam64Sub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotQam64Sub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotQam64Sub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotQam64Sub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQbpsk, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQbpsk, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQbpskSub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQbpskSub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQbpskSub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQbpskSub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotQbpsk, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotQbpsk, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotQbpskSub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotQbpskSub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotQbpskSub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotQbpskSub2, false);
            // The 256QAM block is the last in the sequence, so it ends with
            // PeakEvmPilotQam256Sub2.
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQam256, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQam256, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQam256Sub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQam256Sub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmDataQam256Sub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmDataQam256Sub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotQam256, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotQam256, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotQam256Sub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotQam256Sub1, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.AverageEvmPilotQam256Sub2, false);
            evmRemoteResultDef.Add(ListSequencerWlanSwitchMimoEvmResults.PeakEvmPilotQam256Sub2, false);
        }

        /// <summary>
        /// Builds the Bluetooth ACP layout from seven ListSequencerBtPowerResults values. That enum
        /// is shared with the IBSP and IBEM methods below, which differ only in some entries, the
        /// bitmap flag, the number and how they register.
        /// </summary>
        private void AddBluetoothAcpRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The second constructor argument is 85 here, the same as for IBSP; IBEM passes 87.
            FlexCapRemoteResultDefinition<ListSequencerBtPowerResults> powerRemoteResultDef = new FlexCapRemoteResultDefinition<ListSequencerBtPowerResults>(ListSequencerMeasBitMap.BluetoothAcp, 85);

            // Registers under the "BLUETOOTH Mode" string overload, as the modulation accuracy
            // layout does. IBSP and IBEM use the overload without a string.
            remoteResultMgr.AddRemoteResultDefinition("BLUETOOTH Mode", powerRemoteResultDef);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.Failed, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.Passed, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.AveragePowerBurst, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.AveragePowerDwell, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.FrequencyOffset, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.AcpLo1, false);
            // AcpUp1 is the only entry here given true. The same last-entry-true pattern recurs in
            // the IBSP and IBEM methods, while every other entry in the file is false.
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.AcpUp1, true);
        }

        /// <summary>
        /// Builds the Bluetooth IBSP layout. It follows the ACP sequence, except that
        /// AveragePowerAverage and RollRate replace AveragePowerDwell and FrequencyOffset in the
        /// fourth and fifth positions.
        /// </summary>
        private void AddBluetoothIbspRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // Keyed by the BtIbsp bitmap flag with the same enum type as ACP. The bitmap flag, not
            // the enum type, separates the two definitions.
            FlexCapRemoteResultDefinition<ListSequencerBtPowerResults> powerRemoteResultDef = new FlexCapRemoteResultDefinition<ListSequencerBtPowerResults>(ListSequencerMeasBitMap.BtIbsp, 85);

            remoteResultMgr.AddRemoteResultDefinition(powerRemoteResultDef);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.Failed, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.Passed, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.AveragePowerBurst, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.AveragePowerAverage, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.RollRate, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.AcpLo1, false);
            // As with ACP, only this final AcpUp1 entry passes true.
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.AcpUp1, true);
        }

        /// <summary>
        /// Builds the Bluetooth IBEM layout. Its seven entries match the ACP list one for one, but
        /// it uses the BtIbem flag, the number 87 and registration without a mode string.
        /// </summary>
        private void AddBluetoothIbemRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            FlexCapRemoteResultDefinition<ListSequencerBtPowerResults> powerRemoteResultDef = new FlexCapRemoteResultDefinition<ListSequencerBtPowerResults>(ListSequencerMeasBitMap.BtIbem, 87);

            remoteResultMgr.AddRemoteResultDefinition(powerRemoteResultDef);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.Failed, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.Passed, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.AveragePowerBurst, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.AveragePowerDwell, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.FrequencyOffset, false);
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.AcpLo1, false);
            // The trailing AcpUp1 entry again carries true, matching the other two power layouts.
            powerRemoteResultDef.Add(ListSequencerBtPowerResults.AcpUp1, true);
        }

        /// <summary>
        /// Builds the Bluetooth modulation accuracy layout from 28 ListSequencerBluetoothEVMResults
        /// entries, all flagged false. It is registered under "BLUETOOTH Mode" with the
        /// BluetoothEvm bitmap flag.
        /// </summary>
        private void AddBluetoothModAccRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            FlexCapRemoteResultDefinition<ListSequencerBluetoothEVMResults> modaccRemoteResultDef = new FlexCapRemoteResultDefinition<ListSequencerBluetoothEVMResults>(ListSequencerMeasBitMap.BluetoothEvm, 28);

            // Uses the same "BLUETOOTH Mode" string as the ACP layout.
            remoteResultMgr.AddRemoteResultDefinition("BLUETOOTH Mode", modaccRemoteResultDef);
            // The sequence opens with DetectedPacketSize rather than Failed/Passed; this enum has
            // no pass/fail entries in this layout.
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.DetectedPacketSize, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.FrequencyOffset, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.TxPower, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.TxAcp, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.TxAcpU, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.TxAcpL, false);
            // The four deviation results run max peak, min peak, average, then initial, before
            // FrequencyRate.
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.TxMaxPeakFrequencyDeviation, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.TxMinPeakFrequencyDeviation, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.TxAverageFrequencyDeviation, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.TxInitialFrequencyDeviation, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.FrequencyRate, false);
            // The Edr-prefixed entries form one contiguous block from EdrDetectedMode to
            // EdrBasedBestFrequency. DeltaTxPower is the only entry in the block without the
            // prefix.
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.EdrDetectedMode, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.EdrDeltaFrequency, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.EdrTxPower, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.DeltaTxPower, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.EdrTxAcpU, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.EdrTxAcpL, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.EdrBased1MbpsFrequencyOffset, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.EdrBased2MbpsFrequencyOffset, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.EdrBased3MbpsFrequencyOffset, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.EdrBasedWorstFrequencyOffset, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.EdrBasedBestFrequency, false);
            // The dispersion model results close the layout, with the model value first and its
            // parameters after it.
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.DispersionModel, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.DispersionModelBeta, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.DispersionModelSigma, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.DispersionModelDeltaF1, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.DispersionModelDeltaF2, false);
            modaccRemoteResultDef.Add(ListSequencerBluetoothEVMResults.DispersionModelMaxF0FN, false);
        }

        /// <summary>
        /// Adds the seven basic EVM display entries for one acquisition and analysis step. The
        /// indices arrive zero-based and are stored unchanged in each entry's object array.
        /// </summary>
        private void AddBasicEvmMeasurementInfo(int AcquisitionIndex, int AnalysisStepIndex)
        {
            // The category string is built from one-based positions. For example, AcquisitionIndex
            // 0 and AnalysisStepIndex 2 give GetCategoryString(1, 3, "Basic_Evm"). All seven
            // entries share that category.
            string BasicEvmString = GetCategoryString(AcquisitionIndex + 1, AnalysisStepIndex + 1, "Basic_Evm");

            // The object array holds, in order: the bitmap flag, the value enum, the matching
            // passed enum or null, the acquisition index and the analysis step index. This entry
            // is one of three that pass m_TrueParameter as the fifth argument, together with a
            // GetPassFailResult handler and a passed enum (FrequencyPassed).
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(BasicEvmString, m_ResourceManager.GetString("Frequency_Error"), m_TrueParameter,
                m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult),
                new UpdateDisplayPassFailHandler(GetPassFailResult), null,
                new object[] {ListSequencerMeasBitMap.BasicEvm, ListSequencerBasicEvmResults.Frequency,
                    ListSequencerBasicEvmResults.FrequencyPassed, AcquisitionIndex, AnalysisStepIndex}));

            // Entries without a pass/fail verdict pass m_FalseParameter, a null pass/fail handler
            // and null in the third array slot. These three choices should be changed together for
            // any entry.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(BasicEvmString, m_ResourceManager.GetString("Frequency_Deviation"), m_TrueParameter,
                m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult),
                null, null,
                new object[] { ListSequencerMeasBitMap.BasicEvm, ListSequencerBasicEvmResults.FrequencyDeviation,
                    null, AcquisitionIndex, AnalysisStepIndex }));

            // The "SymbolRate_Error" label is bound to the SymbolTiming value and its
            // SymbolTimingPassed verdict. It is the second of the three entries with a pass/fail
            // handler.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(BasicEvmString, m_ResourceManager.GetString("SymbolRate_Error"), m_TrueParameter,
                m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult),
                new UpdateDisplayPassFailHandler(GetPassFailResult), null,
                new object[] {ListSequencerMeasBitMap.BasicEvm, ListSequencerBasicEvmResults.SymbolTiming,
                    ListSequencerBasicEvmResults.SymbolTimingPassed, AcquisitionIndex, AnalysisStepIndex}));

            // Peak EVM is display-only: it has no verdict enum and no pass/fail handler.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(BasicEvmString, m_ResourceManager.GetString("SymbolPeak_Evm"), m_TrueParameter,
                m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult),
                null, null,
                new object[] { ListSequencerMeasBitMap.BasicEvm, ListSequencerBasicEvmResults.EvmPeak,
                    null, AcquisitionIndex, AnalysisStepIndex }));

            // RMS EVM follows the same display-only pattern as the peak entry above.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(BasicEvmString, m_ResourceManager.GetString("SymbolRms_Evm"), m_TrueParameter,
                m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult),
                null, null,
                new object[] { ListSequencerMeasBitMap.BasicEvm, ListSequencerBasicEvmResults.EvmRms,
                    null, AcquisitionIndex, AnalysisStepIndex }));

            // Offset peak EVM is also display-only, so it carries no verdict.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(BasicEvmString, m_ResourceManager.GetString("SymbolOffsetPeak_Evm"), m_TrueParameter,
                m_TrueParameter, m_FalseParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult),
                null, null,
                new object[] { ListSequencerMeasBitMap.BasicEvm, ListSequencerBasicEvmResults.EvmOffsetPeak,
                    null, AcquisitionIndex, AnalysisStepIndex }));

            // Offset RMS EVM is the third and last entry with a verdict, read through
            // EvmOffsetRmsPassed. It also carries GetPassFailResult and m_TrueParameter in the
            // fifth position.
            m_SAMManager.AddMeasInfo(GetMeasurementInfo(BasicEvmString, m_ResourceManager.GetString("SymbolOffsetRms_Evm"), m_TrueParameter,
                m_TrueParameter, m_TrueParameter, null, new UpdateDisplayTextHandler(GetMeasurementResult),
                new UpdateDisplayPassFailHandler(GetPassFailResult), null,
                new object[] {ListSequencerMeasBitMap.BasicEvm, ListSequencerBasicEvmResults.EvmOffsetRms,
                    ListSequencerBasicEvmResults.EvmOffsetRmsPassed, AcquisitionIndex, AnalysisStepIndex}));

       }

        /// <summary>
        /// Builds the basic EVM remote layout from seven ListSequencerBasicEvmResults entries, all
        /// flagged false, registered without a mode string.
        /// </summary>
        private void AddBasicEVMRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            FlexCapRemoteResultDefinition<ListSequencerBasicEvmResults> evmRemoteResultDef = new FlexCapRemoteResultDefinition<ListSequencerBasicEvmResults>(ListSequencerMeasBitMap.BasicEvm, 7);

            remoteResultMgr.AddRemoteResultDefinition(evmRemoteResultDef);
            // Failed leads the sequence, but no Passed entry follows, and none of the per-result
            // Passed values used by the display entries appear here.
            evmRemoteResultDef.Add(ListSequencerBasicEvmResults.Failed, false);
            // The remaining entries are value results in display order, except that
            // FrequencyDeviation, which has a display entry, is not part of this layout.
            evmRemoteResultDef.Add(ListSequencerBasicEvmResults.Frequency, false);
            evmRemoteResultDef.Add(ListSequencerBasicEvmResults.SymbolTiming, false);
            evmRemoteResultDef.Add(ListSequencerBasicEvmResults.EvmPeak, false);
            evmRemoteResultDef.Add(ListSequencerBasicEvmResults.EvmRms, false);
            evmRemoteResultDef.Add(ListSequencerBasicEvmResults.EvmOffsetPeak, false);
            evmRemoteResultDef.Add(ListSequencerBasicEvmResults.EvmOffsetRms, false);
        }
    }
}
