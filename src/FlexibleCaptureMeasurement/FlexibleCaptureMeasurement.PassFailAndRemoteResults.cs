/*
 * Turns sequencer results into pass/fail answers, and declares which sequencer results each
 * measurement type exposes for remote readout. The two pass/fail readers unpack a MeasurementInfo
 * appendix: a bit map, a result index, zero-based main and sub acquisition indices, and an
 * optional sub-class id. They look up the matching measurement descriptor in m_Sequence and map
 * its numeric result onto a bool, writing PassFailResultData only for the not-measured code. Each
 * Add...RemoteResultsInfo helper builds one typed definition keyed by a sequencer bit map,
 * registers it with the given FlexCapRemoteResultManager, and then appends that measurement's
 * result identifiers in a fixed order. The pass/fail readers need m_Sequence and
 * m_AcqRadioStandard to already hold entries for the acquisition that the appendix points at.
 */
using BriroDor.Application;
using Keysight.NativeMemory.Arrays;
using Agilent.TMFrameworkInternal;
using Agilent.TMFrameworkInternal.DataAnalysis;
using Agilent.TMFrameworkInternal.DataVisualization;
using Agilent.TMFramework;
using Keysight.SA.Data;
using Agilent.TMFrameworkInternal.InstrumentIO;
using System.Windows.Forms;
using BriroDor.PlatformDatabase;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        #region Pass/Fail results methods.

        /// <summary>
        /// Reads a single scalar result for the measurement described by info and reduces it to a
        /// bool. -1 sets info.PassFailResultData.Value to false and returns true, 1 returns false,
        /// and any other value, such as 0 or 2, returns true. If no descriptor is found, result
        /// stays at its initial -1, so a missing measurement is handled exactly like the
        /// not-measured code.
        /// </summary>
        private bool GetPassFailResult(MeasurementInfo info)
        {
            // Appendix is cast straight to object[] with fixed slot positions, so a caller must
            // fill slots 0, 2, 3 and 4 with the exact types cast below, or the casts throw
            // InvalidCastException.
            object[] info_appendix = (object[])info.Appendix;
            int appendix_length = info_appendix.Length;
            ListSequencerMeasBitMap measBitMap = (ListSequencerMeasBitMap)info_appendix[0];
            // Slot 2 selects which result of the descriptor is read. Slot 1 is not read by this
            // method.
            int resultIndex = (int)info_appendix[2];

            // The acquisition indices in the appendix are zero-based. They index
            // m_AcqRadioStandard directly and are shifted by one for the sequence lookup.
            int acqMainIndex = (int)info_appendix[3];
            int acqSubIndex = (int)info_appendix[4];
            double result = -1;
            bool isMeasured = true;

            // This extensibility mechanism is to allow us to add additional fields to the appendix
            // without breaking compatibility with our driver code.
            object subClassId = null;
            // Slot 5 is read only when present, so shorter appendices still work and subClassId
            // stays null.
            if (appendix_length > 5)
            {
                subClassId = info_appendix[5];
            }

            // For example, acqMainIndex 0 and acqSubIndex 2 ask the sequence for step 1, sub-step
            // 3, and use the radio standard stored at m_AcqRadioStandard[0]. That array must
            // therefore have an entry at acqMainIndex, or the lookup throws before the sequence is
            // consulted.
            MeasurementDescriptorBase measChild = m_Sequence.GetMeasurementAndVerifyRadioStandard(
                acqMainIndex + 1, 
                acqSubIndex + 1, 
                measBitMap,
                (ListSequencerRadioStandard)m_AcqRadioStandard[acqMainIndex].Value);
         
            // A null descriptor skips the read, leaving result at -1.
            if (measChild != null)
            {
                // subClassId is passed through as-is, including null, so the descriptor picks the
                // sub-result when slot 5 is supplied.
                result = measChild.GetMeasurementResult(resultIndex, subClassId);
            }
            // These are exact floating-point comparisons, so only a value of precisely -1.0 or 1.0
            // selects the first two branches. Anything else, including values near those, falls to
            // the final branch.
            if (result == -1) // Not Measured
            {
                // This is the only branch that touches info. The pass and fail branches leave
                // PassFailResultData as the caller set it.
                info.PassFailResultData.Value = false;
                isMeasured = true;
            }
            else if (result == 1) // Fail
            {
                isMeasured = false;
            }
            else // Pass
            {
                isMeasured = true;
            }
            // The returned flag and PassFailResultData carry separate information: the flag is
            // false only for result 1, and the data value is forced to false only for result -1.
            return isMeasured;
        }

        /// <summary>
        /// This variant reads one element from an array result instead of a single scalar, indexed
        /// by the appendix's slot 6. It uses the plain GetMeasurement lookup, without the
        /// radio-standard check, and maps the chosen element onto a bool with the same -1 / 1 /
        /// other rules as GetPassFailResult.
        /// </summary>
        private bool GetBtPowerPassFailResult(MeasurementInfo info)
        {
            // The slot layout matches GetPassFailResult for slots 0 and 2 through 5, with one
            // extra slot at index 6.
            object[] btPower_appendix = (object[])info.Appendix;
            int appendix_length = btPower_appendix.Length;
            ListSequencerMeasBitMap measBitMap = (ListSequencerMeasBitMap)btPower_appendix[0];
            int resultIndex = (int)btPower_appendix[2];
            int acqMainIndex = (int)btPower_appendix[3];
            int acqSubIndex = (int)btPower_appendix[4];

            // This extensibility mechanism is to allow us to add additional fields to the appendix
            // without breaking compatibility with our driver code.
            object subClassId = null;
            // Slot 5 is optional here as in GetPassFailResult. subClassId is not passed to the
            // array lookup below.
            if (appendix_length > 5)
            {
                subClassId = btPower_appendix[5];
            }
            
            // Slot 6 is read without a length check, so this method needs an appendix of at least
            // seven entries. With fewer entries the read throws IndexOutOfRangeException.
            int pbgsIndex = (int)btPower_appendix[6];
            double result = -1;
            float[] tempResult = null;
            
            bool isMeasured = true;

            // Indices are shifted by one as in GetPassFailResult. For example, main 1 and sub 0
            // request step 2, sub-step 1.
            MeasurementDescriptorBase measChild = m_Sequence.GetMeasurement(acqMainIndex + 1, acqSubIndex + 1, measBitMap);
            if (measChild != null)
            {
                // The whole result array is fetched by resultIndex, and only one element is used
                // afterwards.
                tempResult = measChild.GetMeasurementResultArray(resultIndex);
            }
            // A null array, from a missing descriptor or no data, leaves result at -1, which is
            // then reported as not measured. A non-null array must be longer than pbgsIndex, or
            // indexing throws.
            if (tempResult != null)
            {
                // The float element widens to double before the exact comparisons below. For
                // example, an element of 1.0f becomes 1.0 and takes the fail branch.
                result = tempResult[pbgsIndex];
            }
            // The branches mirror GetPassFailResult: -1 writes false into PassFailResultData and
            // returns true, 1 returns false, and any other value returns true.
            if (result == -1) // Not Measured
            {
                info.PassFailResultData.Value = false;
                isMeasured = true;
            }
            else if (result == 1) // Fail
            {
                isMeasured = false;
            }
            else // Pass
            {
                isMeasured = true;
            }
            // As in GetPassFailResult, false is returned only when the selected element equals
            // exactly 1.
            return isMeasured;
        }
        #endregion

        #region Remote Result Helper Methods.

        /// <summary>
        /// Each helper in this region follows the same order: build the typed definition from a bit
        /// map and an integer, register it with the manager, then Add the result identifiers. The
        /// identifier order in the Add calls is the order the definition receives them.
        /// </summary>
        private void AddBasicTransmitPowerRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The integer argument is a fixed constant passed to the constructor. It is not
            // computed from the Add calls that follow.
            FlexCapRemoteResultDefinition<ListSequencerBasicTxPowerResults> byMeas = new FlexCapRemoteResultDefinition<ListSequencerBasicTxPowerResults>(ListSequencerMeasBitMap.SequencerMeas_Basic, 4);
            // This overload takes no mode name, unlike the GSM, CDMA2k, EVDO, WCDMA and LTE
            // helpers further down.
            remoteResultMgr.AddRemoteResultDefinition(byMeas);

            // All four Basic transmit-power entries pass false as the second argument.
            byMeas.Add(ListSequencerBasicTxPowerResults.SequencerResult_ocXdBc_Offset, false);
            byMeas.Add(ListSequencerBasicTxPowerResults.SequencerResult_ocXdBc_Peak, false);
            byMeas.Add(ListSequencerBasicTxPowerResults.SequencerResult_ocXdBc_Avg, false);
            byMeas.Add(ListSequencerBasicTxPowerResults.SequencerResult_ocXdBc_FallingEdge, false);
        }

        /// <summary>
        /// Registers the phase and frequency error results under their own bit map, with three
        /// entries, all passing false.
        /// </summary>
        private void AddBasicPhaseFreqErrorRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The constructor constant here is 3, fixed like the others in this region.
            FlexCapRemoteResultDefinition<ListSequencerBasicPhaseFreqResults> byMeas = new FlexCapRemoteResultDefinition<ListSequencerBasicPhaseFreqResults>(ListSequencerMeasBitMap.SequencerMeas_BasicPhaseFreqErr, 3);
            remoteResultMgr.AddRemoteResultDefinition(byMeas);

            byMeas.Add(ListSequencerBasicPhaseFreqResults.SequencerResult_PhaseError, false);
            byMeas.Add(ListSequencerBasicPhaseFreqResults.SequencerResult_FreqErrorTransmit, false);
            byMeas.Add(ListSequencerBasicPhaseFreqResults.SequencerResult_FreqErrorAverage, false);            
        }

        /// <summary>
        /// This is the one Basic helper where most entries pass true. Only the time axis passes
        /// false.
        /// </summary>
        private void AddBasicDiscretePAvTRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The constant 1537 goes into the constructor unchanged, with no computation here.
            FlexCapRemoteResultDefinition<ListSequencerBasicDiscretePAvTResults> byMeas = new FlexCapRemoteResultDefinition<ListSequencerBasicDiscretePAvTResults>(ListSequencerMeasBitMap.SequencerMeas_BasicDiscretePowerVsTime, 1537);
            remoteResultMgr.AddRemoteResultDefinition(byMeas);

            byMeas.Add(ListSequencerBasicDiscretePAvTResults.SequencerResult_Time, false);
            // PvsT and both mask limit entries pass true as the second argument, while
            // SequencerResult_Time passes false.
            byMeas.Add(ListSequencerBasicDiscretePAvTResults.SequencerResult_PvsT, true);
            byMeas.Add(ListSequencerBasicDiscretePAvTResults.SequencerResult_MaskUpperLimit, true);
            byMeas.Add(ListSequencerBasicDiscretePAvTResults.SequencerResult_MaskLowerLimit, true);
        }

        /// <summary>
        /// Declares the Basic IQ data results: a time entry followed by I, Q and the instantaneous
        /// frequency, amplitude and phase entries.
        /// </summary>
        private void AddBasicIqDataRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            FlexCapRemoteResultDefinition<ListSequencerBasicIQDataResults> byMeas = new FlexCapRemoteResultDefinition<ListSequencerBasicIQDataResults>(ListSequencerMeasBitMap.SequencerMeas_BasicIQData, 6);
            remoteResultMgr.AddRemoteResultDefinition(byMeas);
            
            // All six IQ entries pass false.
            byMeas.Add(ListSequencerBasicIQDataResults.SequencerResult_Time, false);
            byMeas.Add(ListSequencerBasicIQDataResults.SequencerResult_I, false);
            byMeas.Add(ListSequencerBasicIQDataResults.SequencerResult_Q, false);
            byMeas.Add(ListSequencerBasicIQDataResults.SequencerResult_InstFreq, false);
            byMeas.Add(ListSequencerBasicIQDataResults.SequencerResult_InstAmpl, false);
            byMeas.Add(ListSequencerBasicIQDataResults.SequencerResult_InstPhase, false);
        }

        /// <summary>
        /// Declares the GMSK PFER results. Every Add call passes false.
        /// </summary>
        private void AddGmskPferRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // Registered without a mode name, even though the PvT helper uses the "GSM Mode"
            // overload.
            FlexCapRemoteResultDefinition<ListSequencerGmskPferResults> byMeas = new FlexCapRemoteResultDefinition<ListSequencerGmskPferResults>(ListSequencerMeasBitMap.SequencerMeas_GmskPfer, 17);
            remoteResultMgr.AddRemoteResultDefinition(byMeas);
            // The two PFER values and the PPK entries come first, then the RMS entries in
            // ascending slot counts from 5 to 200.
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_PeakPferDbc, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_RmsPferDbc, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_PPK4p5Limit, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_PPK4p5, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_PPKFollowingSlot, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_PPKRestSlots, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_RMS_5slots, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_RMS_10slots, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_RMS_20slots, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_RMS_35slots, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_RMS_50slots, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_RMS_75slots, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_RMS_100slots, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_RMS_125slots, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_RMS_150slots, false);
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_RMS_175slots, false);            
            byMeas.Add(ListSequencerGmskPferResults.SequencerResult_RMS_200slots, false);            
        }

        /// <summary>
        /// Declares the EDGE EVM results, grouped as overall, MEVM, 8PSK and GMSK peaks with their
        /// slot and symbol numbers, followed by limit margin, IQ and trace-style entries.
        /// </summary>
        private void AddEdgeEvmRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // Uses the EdgeEVM bit map and the constant 26, with no mode name.
            FlexCapRemoteResultDefinition<ListSequencerEdgeEvmResults> byMeas = new FlexCapRemoteResultDefinition<ListSequencerEdgeEvmResults>(ListSequencerMeasBitMap.SequencerMeas_EdgeEVM, 26);
            remoteResultMgr.AddRemoteResultDefinition(byMeas);
            // Every entry in this helper passes false.
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_Peak, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakSlotNumber, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakSymbolNumber, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_Rms, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakMevm, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakMevmSlotNumber, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakMevmSymbolNumber, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_RmsMevm, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakPsk8, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakPsk8SlotNumber, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakPsk8SymbolNumber, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_RmsPsk8, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakGmsk, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakGmskSlotNumber, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakGmskSymbolNumber, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_RmsGmsk, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakEvmLimitMargin, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakEvmLimitMarginSlotNumber, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PeakEvmLimitMarginSymbolNumber, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_IQImage, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_IQOriginOffset, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_Symbols, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_Time, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_FreqError, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_MagError, false);
            byMeas.Add(ListSequencerEdgeEvmResults.SequencerResult_PhaseError, false);
        }

        /// <summary>
        /// Declares the PvT results. Only the synch signal and envelope power entries pass true.
        /// </summary>
        private void AddPvtRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The constant 39 is passed to the constructor unchanged.
            FlexCapRemoteResultDefinition<ListSequencerPvtResults> byMeas = new FlexCapRemoteResultDefinition<ListSequencerPvtResults>(ListSequencerMeasBitMap.SequencerMeas_Pvt, 39);
            // Unlike the Basic helpers, this definition is registered under the mode name "GSM
            // Mode".
            remoteResultMgr.AddRemoteResultDefinition("GSM Mode", byMeas);
            
            byMeas.Add(ListSequencerPvtResults.SequencerResult_ArmOffset, false);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_PvsT, false);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_PvsTMaskTime, false);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_PvsTMaskReferenceLevel, false);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_PvsTMaskUpperLimit, false);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_PvsTMaskLowerLimit, false);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_PeakReferenceLevel, false);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_Peak, false);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_DroopReferenceLevel, false);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_DroopUpperLimit, false);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_Droop, false);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_SynchOffset, false);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_SynchSignalMaskUpperLimit, false);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_SynchSignalMaskLowerLimit, false);
            // SequencerResult_SynchSignal and SequencerResult_EnvelopePower are the two PvT
            // entries passing true. Their neighbours, including SequencerResult_EnvelopeTime, pass
            // false.
            byMeas.Add(ListSequencerPvtResults.SequencerResult_SynchSignal, true);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_EnvelopePower, true);
            byMeas.Add(ListSequencerPvtResults.SequencerResult_EnvelopeTime, false);
        }

        /// <summary>
        /// Declares four ORFS results. The two switching Type M entries pass true, while the plain
        /// modulation and switching entries pass false.
        /// </summary>
        private void AddOrfsRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // The constant 242 is passed to the constructor unchanged.
            FlexCapRemoteResultDefinition<ListSequencerOrfsResults> byMeas = new FlexCapRemoteResultDefinition<ListSequencerOrfsResults>(ListSequencerMeasBitMap.SequencerMeas_Orfs, 242);
            remoteResultMgr.AddRemoteResultDefinition(byMeas);

            byMeas.Add(ListSequencerOrfsResults.SequencerResult_Modulation, false);
            // Only the TypeM and TypeM100 switching entries pass true in this helper.
            byMeas.Add(ListSequencerOrfsResults.SequencerResult_Switching_TypeM, true);
            byMeas.Add(ListSequencerOrfsResults.SequencerResult_Switching_TypeM100, true);
            byMeas.Add(ListSequencerOrfsResults.SequencerResult_Switching, false);
        }
        
        /// <summary>
        /// Declares the QPSK EVM results, each peak, slot, symbol and RMS value in a without-delay
        /// and with-delay pair, plus IQ and IQ origin offset. All entries pass false.
        /// </summary>
        private void AddQPSKEVMRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            FlexCapRemoteResultDefinition<ListSequencerQpskEvmResults> byMeas = new FlexCapRemoteResultDefinition<ListSequencerQpskEvmResults>(ListSequencerMeasBitMap.SequencerMeas_QPSK_EVM, 18);
            remoteResultMgr.AddRemoteResultDefinition(byMeas);
            // The with/without-delay pairs sit next to each other, except slot and symbol numbers,
            // which are listed as a without-delay pair followed by a with-delay pair.
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_PeakEvmDecisionOffsetWithoutDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_PeakEvmDecisionOffsetWithDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_PeakEvmSlotNumberWithoutDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_PeakEvmSymbolNumberWithoutDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_PeakEvmSlotNumberWithDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_PeakEvmSymbolNumberWithDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_RmsEvmWithoutDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_RmsEvmWithDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_PeakMevmWithoutDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_PeakMevmWithDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_PeakMevmSlotNumberWithoutDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_PeakMevmSymbolNumberWithoutDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_PeakMevmSlotNumberWithDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_PeakMevmSymbolNumberWithDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_RmsMevmWithoutDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_RmsMevmWithDelay, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_Iq, false);
            byMeas.Add(ListSequencerQpskEvmResults.SequencerResult_IqOriginOffset, false);
        }
        
        /// <summary>
        /// Declares the CDMA2000 modulation accuracy results under "CDMA2k Mode".
        /// </summary>
        private void AddCdma2kModAccRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            FlexCapRemoteResultDefinition<ListSequencerC2KModAccResults> byMeas = new FlexCapRemoteResultDefinition<ListSequencerC2KModAccResults>(ListSequencerMeasBitMap.SequencerMeas_CDMA2000_ModulationAccuracy, 18);
            // The EVDO, WCDMA and LTE helpers share this bit map. The mode name string given here
            // and the result enum type are what set this definition apart from them.
            remoteResultMgr.AddRemoteResultDefinition("CDMA2k Mode", byMeas);

            // Entries come with and without pilot where both exist, followed by WCDMA-named phase
            // entries, primary and secondary frequency error, and IQ entries, all passing false.
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_RhoWithPilot, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_RhoWithoutPilot, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_PeakCodeDomainErrorDbWithPilot, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_PeakCodeDomainErrorDbWithoutPilot, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_PeakCodeDomainErrorModIndexWithPilot, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_PeakCodeDomainErrorModIndexWithoutPilot, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_PeakCodeDomainErrorModIndex, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_PeakCodeDomainErrorPnWithPilot, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_PeakCodeDomainErrorPnWithoutPilot, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_PeakCodeChannelWithPilot, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_PeakCodeChannelWithoutPilot, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_WcdmaMaxPhaseDiff, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_WcdmaRms, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_WcdmaPeak, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_C2kPrimaryFreqError, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_C2kSecondaryFreqError, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_VSE_IQ, false);
            byMeas.Add(ListSequencerC2KModAccResults.SequencerResult_IqOriginOffset, false);
        }

        /// <summary>
        /// Declares the 1xEV-DO modulation accuracy results in groups: slot error, Message,
        /// Preamble, frequency error and Pilot. All entries pass false.
        /// </summary>
        private void Add1xEvdoModAccRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // Uses the same CDMA2000 modulation accuracy bit map as the CDMA2k, WCDMA and LTE
            // helpers. The constant here is 53.
            FlexCapRemoteResultDefinition<ListSequencer1xEvdoModAccResults> byMeas = new FlexCapRemoteResultDefinition<ListSequencer1xEvdoModAccResults>(ListSequencerMeasBitMap.SequencerMeas_CDMA2000_ModulationAccuracy, 53);
            // The mode name "EVDO Mode" and the ListSequencer1xEvdoModAccResults type tell this
            // registration apart from the other definitions on the shared bit map.
            remoteResultMgr.AddRemoteResultDefinition("EVDO Mode", byMeas);

            // The Message, Preamble and Pilot groups list similar fields in a similar order, but
            // Pilot has fewer entries, for example no CDP or magnitude-error entries.
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_SlotError, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_CDMAAx, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_Threshold, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_EVM, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_EVM_Index, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_Magnitude, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_Phase, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_CdpCdP, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_CdpCdPIndex, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_ChannelPhase, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_ChannelCdp, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_ChannelPhaseErrNorefindex, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_ChannelPhaseErr, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_ChannelMagErr, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_MaxavgEVM, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_MaxEVM, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_EVM_Flag, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_CDPw, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_CDPwIndex, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_IQChip, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Message_SymbNum, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_Threshold, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_EVM, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_EVM_Index, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_Magnitude, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_Phase, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_CdpCdP, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_CdpCdpIndex, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_ChannelPhase, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_ChannelCDP, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_ChannelPhaseErrNoREfindex, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_ChannelMagErr, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_ChannelPhaseErr, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_MaxavgEVM, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_MaxEVM, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_EVM_Flag, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_CDPw, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_CDPwIndex, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_IQChip, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Preamble_SymbNum, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_FrequencyErr_ppm, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_FrequencyErr_Hz, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_Threshold, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_EVM, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_EVM_Index, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_Magnitude, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_Phase, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_ChannelPhase, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_MaxavgEVM, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_MaxEVM, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_EVM_Flag, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_IQChip, false);
            byMeas.Add(ListSequencer1xEvdoModAccResults.SequencerResult_Pilot_SymbNum, false);
        }

        /// <summary>
        /// Declares the WCDMA modulation accuracy results under "WCDMA Mode". The headline values
        /// come first, then BER blocks for Type3, Type2 and Type1 in that order.
        /// </summary>
        private void AddWcdmaModAccRemoteResultsInfo(FlexCapRemoteResultManager remoteResultMgr)
        {
            // This shares the CDMA2000 modulation accuracy bit map with the CDMA2k, EVDO and LTE
            // definitions.
            FlexCapRemoteResultDefinition<ListSequencerWcdmaModAccResults> byMeas = new FlexCapRemoteResultDefinition<ListSequencerWcdmaModAccResults>(ListSequencerMeasBitMap.SequencerMeas_CDMA2000_ModulationAccuracy, 25);
            remoteResultMgr.AddRemoteResultDefinition("WCDMA Mode", byMeas);
            
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Rho, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_PeakCodeDomainErrorDb, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_PeakCodeDomainErrorPn, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_PeakCodeChannel, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_ModulationType, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_MaxPhaseDiff, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_WcdmaRms, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_WcdmaPeak, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_FreqError, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_IqOriginOffset, false);
            // Each BER block lists Ber, TotalBits, TotalBitErrors, TotalBlockErrors and BestSync.
            // Types run from 3 down to 1.
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type3Ber, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type3TotalBits, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type3TotalBitErrors, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type3TotalBlockErrors, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type3BestSync, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type2Ber, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type2TotalBits, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type2TotalBitErrors, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type2TotalBlockErrors, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type2BestSync, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type1Ber, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type1TotalBits, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type1TotalBitErrors, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type1TotalBlockErrors, false);
            byMeas.Add(ListSequencerWcdmaModAccResults.SequencerResult_Type1BestSync, false);
        }
        
        /// <summary>
        /// Declares the LTE EVM results. This is the only helper here whose mode name comes from
        /// the caller, so one method can register the same result list under more than one name.
        /// </summary>
        private void AddLteModAccRemoteResultsInfo(string modeName, FlexCapRemoteResultManager remoteResultMgr)
        {
            // Uses the shared CDMA2000 modulation accuracy bit map with the LTE EVM result type
            // and the constant 31.
            FlexCapRemoteResultDefinition<ListSequencerLteEvmResults> byMeas = new FlexCapRemoteResultDefinition<ListSequencerLteEvmResults>(ListSequencerMeasBitMap.SequencerMeas_CDMA2000_ModulationAccuracy, 31);
            // modeName is passed straight to the manager, with no check for null or duplicate
            // names here.
            remoteResultMgr.AddRemoteResultDefinition(modeName, byMeas);

            // Entries run through resource block allocation, DMRS and data EVM and MEVM values,
            // then frequency, phase, magnitude, timing and IQ impairment values. All entries pass
            // false.
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_NumRbAlloc, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_RBAlloc, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_DmrsInBandEmission, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_PeakEvmDmrs, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_PeakEvmDataWithDecisionOffset, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_PeakEvmDataWithoutDecisionOffset, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_PeakEvmDecisionOffset, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_RmsEvmDmrs, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_RmsEvmDataWithDecisionOffset, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_RmsEvmDataWithoutDecisionOffset, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_Iq, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_IqOriginOffset, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_PeakMevmDmrs, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_PeakMevmDataWithDecisionOffset, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_PeakMevmDataWithoutDecisionOffset, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_RmsMevmDmrs, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_RmsMevmDataWithDecisionOffset, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_RmsMevmDataWithoutDecisionOffset, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_MaxFreqErr, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_RmsPhaseErr, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_Cp_Valid, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_Carrier_OFDM_Symb_Nums, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_ErrorBoundary_PktAvg, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_RmsMagErr, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_PeakMagErr, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_PeakPhaseErr, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_TimeOffset, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_SymbolClockErr, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_IqGainImbalance, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_IqQuadErr, false);
            byMeas.Add(ListSequencerLteEvmResults.SequencerResult_IqTimingSkew, false);
        }              
        #endregion
    }
}
