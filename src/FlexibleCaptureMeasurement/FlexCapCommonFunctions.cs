/*
 * Keeps a list sequence of acquisitions and analysis steps consistent across a set of
 * data-dictionary parameters, checks the sequence before it runs, and moves it to and from a
 * tab-separated text file. UpdateObjectReference must run first, because every other helper reads
 * the static parameter references it stores. Acquisition settings live in arrays indexed by
 * zero-based acquisition. The steps of all acquisitions sit back to back in flat arrays, and
 * per-acquisition step counts turn an acquisition and step into a flat index and back. Pending
 * insert or delete positions come from InsertDelActivity, InsertDelAcquisition and
 * InsertDelAnalysisStep, which the update methods consume and clear; WCDMA code-channel tables,
 * sync-mode mapping, license and hardware queries, and parameter-to-array conversion sit
 * alongside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;

using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.InternalSource;
using BriroDor.Measurements.TestModel;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Utils.DataDictionary;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.MAC.Sequencer;
using BriroDor.MAC;
using BriroDor.Application;
using static BriroDor.MAC.WcdmaDemodCommon;
using BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Verification, common code
    /// </summary>
    public class FlexCapCommonFunctions
    {
        /// <summary>
        /// Measurement object stored by UpdateObjectReference. Only checkBasicIQDataRfEnvelope
        /// reads it, to see whether the RF envelope result is enabled.
        /// </summary>
        private static FlexibleCaptureMeasurement m_Meas = null;

        /// <summary>
        /// Current acquisition count. Most loops over acquisitions are bounded by its Value.
        /// UpdateAcquisitionReferenece compares Value with PreviousValue to decide how many
        /// acquisition rows to insert or delete.
        /// </summary>
        private static IIntParameter m_NumberOfAcquisitions;
        /// <summary>
        /// Step count of each acquisition, indexed by zero-based acquisition. Summing the entries
        /// before an acquisition gives the flat index of its first analysis step, which is how
        /// ComputeAnalysisStepReference and both update methods find step rows.
        /// </summary>
        private static IIntParameterArray m_AnalysisStepsReference;
        private static IIntParameterArray m_AcqAvgNumber;
        private static IEnumParameterArray m_AcqRadioStandard;
        private static IEnumParameterArray m_AcqBand;
        private static IEnumParameterArray m_AcqDevice;
        private static IIntParameterArray m_AcqChannel;
        /// <summary>
        /// Active registers hold the settings of the acquisition and step currently selected.
        /// UpdateParameterStateByCooperationType changes their enable state, and
        /// AnalyzerAcquisitionRead takes several import defaults from their DefaultValue.
        /// </summary>
        private static IEnumParameter m_AcqActiveDevice;
        private static IIntParameter m_AcqActiveChannel;
        /// <summary>
        /// One-based number of the acquisition shown in the Active registers.
        /// UpdateParameterStateByCooperationType compares a zero-based index with its Value minus
        /// one.
        /// </summary>
        private static IIntParameter m_AcqActive;
        private static IIntParameter m_AnalysisStepActive;
        private static IIntParameter m_AcqActiveAvgNumber;
        private static IEnumParameter m_AcqActiveRadioStandard;
        private static IEnumParameter m_AcqActiveBand;
        private static IFrequencyParameter m_AcqActiveFrequency;
        private static IAmplitudeParameter m_AcqActivePeakPower;
        private static IEnumParameter m_AcqActiveInstGainEnum;
        private static IRelativeAmplitudeParameter m_AcqActiveElecAtten;
        private static ITimeParameter m_AcqActiveTransitionTime;
        private static ITimeParameter m_AcqActiveDuration;
        private static IEnumParameter m_AcqActiveInputTrigger;
        private static IAmplitudeParameter m_AcqActiveTriggerLevel;
        private static ITimeParameter m_AcqActiveTriggerDelay;
        private static IEnumParameter m_AcqActiveOutputTrigger;
        private static IEnumParameter m_AcqActiveMPAdapterInputPort;
        private static IBooleanParameter m_AcqActiveMPAdapterPreamp;
        private static IEnumParameter m_AcqActiveCooperationType;
        private static IEnumParameter m_AcqActiveSignalInputPort;
        private static IIntParameter m_NumberOfAnalysisStepsActive;

        /// <summary>
        /// Per-acquisition arrays, indexed by zero-based acquisition and sized by the acquisition
        /// count. The gain enum, electronic attenuation and preamp arrays can be left null by
        /// UpdateObjectReference.
        /// </summary>
        private static IFrequencyParameterArray m_AcqFrequency;
        private static IAmplitudeParameterArray m_AcqPeakPower;
        private static IEnumParameterArray m_AcqInstrumentGainEnum;
        private static IRelativeAmplitudeParameterArray m_AcqElectronicAtten;
        private static ITimeParameterArray m_AcqTransitionTime;
        private static ITimeParameterArray m_AcqDuration;
        private static IEnumParameterArray m_AcqInputTrigger;
        private static IAmplitudeParameterArray m_AcqTriggerLevel;
        private static ITimeParameterArray m_AcqTriggerDelay;
        private static IEnumParameterArray m_AcqOutputTrigger;
        private static IEnumParameterArray m_AcqMPAdapterInputPort;
        private static IBooleanParameterArray m_AcqMPAdapterPreamp;
        private static IEnumParameterArray m_AcqCooperationType;
        private static IEnumParameterArray m_AcqSignalInputPort;
        private static IIntParameterArray m_NumberOfAnalysisSteps;
        private static IIntParameterArray m_AnalysisSteps;
        /// <summary>
        /// Sum of all per-acquisition step counts, which is the number of rows in use in the flat
        /// step arrays. Its Value minus PreviousValue tells the update methods how many step rows
        /// to insert or delete.
        /// </summary>
        private static IIntParameter m_TotalAnalysisSteps;
        /// <summary>
        /// Flat per-analysis-step arrays, indexed by the reference from
        /// ComputeAnalysisStepReference rather than by acquisition.
        /// </summary>
        private static ITimeParameterArray m_AnalysisStepOffset;
        private static ITimeParameterArray m_AnalysisStepInterval;
        private static IIntParameterArray m_AnalysisStepMeasBitMap;
        private static IAmplitudeParameterArray m_AnalysisStepExpectedPower;
        private static ITimeParameter m_AnalysisStepActiveOffset;
        private static ITimeParameter m_AnalysisStepActiveInterval;
        private static IIntParameter m_AnalysisStepActiveMeasBitMap;
        private static IAmplitudeParameter m_AnalysisStepActiveExpectedPower;
        /// <summary>
        /// On/Off switches, one per bit of an analysis step's measurement bitmap. UpdateMeasStates
        /// writes every one of them on each call.
        /// </summary>
        private static IEnumParameter m_BasicTransmitPowerState;
        private static IEnumParameter m_BasicPhaseFreqErrorState;
        private static IEnumParameter m_BasicDiscretePAvTState;
        private static IEnumParameter m_BasicIqDataState;
        private static IEnumParameter m_PvtState;
        private static IEnumParameter m_OrfsState;
        private static IEnumParameter m_GmskPferState;
        private static IEnumParameter m_EdgeEvmState;
        private static IEnumParameter m_AcpState;
        private static IEnumParameter m_SemState;
        private static IEnumParameter m_ObwState;
        private static IEnumParameter m_ModAccState;
        private static IEnumParameter m_QpskEvmState;
        private static IEnumParameter m_CdpState;
        private static IEnumParameter m_PhaseDisconState;
        private static IEnumParameter m_LoopbackBerState;
        private static IEnumParameter m_BtIbemState;
        private static IEnumParameter m_BtIbspState;
        private static IEnumParameter m_MimoEvmState;
        private static IEnumParameter m_BasicEvmState;
        private static IEnumParameter m_BasicPSDState;
        private static IEnumParameter m_BasicEvmModFormatParam;
        /// <summary>
        /// Discrete PAvT intervals, given as a center time and a width per index, with the step
        /// count below. verifyBasicPAvTMeasTimeLessThanAnalysisTime reads them as one set that
        /// applies to every step carrying the Basic Discrete PAvT bit.
        /// </summary>
        private static ITimeParameterArray m_BasicDiscretePAvTIntervalCenterTime;
        private static ITimeParameterArray m_BasicDiscretePAvTIntervalWidth;
        private static IIntParameter m_BasicDiscretePAvTStepCount;

        /// <summary>
        /// Message service looked up by UpdateObjectReference. The verification and existence
        /// checks post their errors and warnings through it.
        /// </summary>
        private static IMessageService m_messageService = null;

        /// <summary>
        /// Callers set this before a count change. The next UpdateAcquisitionReferenece or
        /// UpdateAnalysisStepReference then inserts or deletes at InsertDelAcquisition and
        /// InsertDelAnalysisStep instead of at the end. Both methods clear it afterwards.
        /// </summary>
        private static bool m_InsertDelActivity;
        /// <summary>
        /// Arrays that must grow and shrink together. The acquisition table is shifted by
        /// acquisition index and the step table by flat step reference. Entries of the acquisition
        /// table can be null, and the loops over it skip them or return early.
        /// </summary>
        private static IParameterArray[] m_AnalysisStepParamsArrayTable;
        private static IParameterArray[] m_AcqParamsArrayTable;
        /// <summary>
        /// When true, Peak Power and Analysis Step Expected Power are left out of copying from the
        /// lead acquisition and out of enable-state changes, so they stay per acquisition and per
        /// step.
        /// </summary>
        private static IBooleanParameter m_CooperationParamEnable;

        public static bool InsertDelActivity
        {
            get { return m_InsertDelActivity; }
            set { m_InsertDelActivity = value; }
        }

        /// <summary>
        /// One-based acquisition position used while InsertDelActivity is true.
        /// UpdateAcquisitionReferenece starts shifting at index InsertDelAcquisition - 1.
        /// </summary>
        public static int InsertDelAcquisition
        {
            get;
            set;
        }

        /// <summary>
        /// One-based step position within the acquisition, used while InsertDelActivity is true.
        /// UpdateAnalysisStepReference turns it into a flat index by adding the step counts of
        /// earlier acquisitions.
        /// </summary>
        public static int InsertDelAnalysisStep
        {
            get;
            set;
        }
        
        /// <summary>
        /// Binds every static field to its dictionary entry and stores the measurement. Calling it
        /// again rebinds everything to another dictionary. It also clears any pending insert or
        /// delete and looks up the message service.
        /// </summary>
        public static void UpdateObjectReference(IDataDictionary dd, FlexibleCaptureMeasurement meas)
        {
            m_Meas = meas;

            m_NumberOfAcquisitions = dd.SafeGet<IIntParameter>("List Seq Number of Acquisitions");
            m_AnalysisStepsReference = dd.SafeGet<IIntParameterArray>("List Seq Analysis Steps Reference");
            m_AcqAvgNumber = dd.SafeGet<IIntParameterArray>("List Seq Acq Avg Number");
            m_AcqRadioStandard = dd.SafeGet<IEnumParameterArray>("List Seq Acq Radio Standard");
            m_AcqBand = dd.SafeGet<IEnumParameterArray>("List Seq Acq Band");
            m_AcqDevice = dd.SafeGet<IEnumParameterArray>("List Seq Acq Device");
            m_AcqChannel = dd.SafeGet<IIntParameterArray>("List Seq Acq Channel");
            m_AcqActiveDevice = dd.SafeGet<IEnumParameter>("List Seq Active Device");
            m_AcqActiveChannel = dd.SafeGet<IIntParameter>("List Seq Active Channel");

            m_AcqActive = dd.SafeGet<IIntParameter>("List Seq Acq Active");
            m_AnalysisStepActive = dd.SafeGet<IIntParameter>("List Seq Analysis Step Active");
            m_AcqActiveAvgNumber = dd.SafeGet<IIntParameter>("List Seq Active Avg Number");
            m_AcqActiveRadioStandard = dd.SafeGet<IEnumParameter>("List Seq Active Radio Standard");
            m_AcqActiveBand = dd.SafeGet<IEnumParameter>("List Seq Acq Active Band");
            m_AcqActiveFrequency = dd.SafeGet<IFrequencyParameter>("List Seq Active Frequency");
            m_AcqActivePeakPower = dd.SafeGet<IAmplitudeParameter>("List Seq Active Peak Power");
            m_AcqActiveInstGainEnum = dd.SafeGet<IEnumParameter>("List Seq Active Inst Gain Enum");
            m_AcqActiveElecAtten = dd.SafeGet<IRelativeAmplitudeParameter>("List Seq Inst Gain Low");
            m_AcqActiveTransitionTime = dd.SafeGet<ITimeParameter>("List Seq Active Transition Time");
            m_AcqActiveDuration = dd.SafeGet<ITimeParameter>("List Seq Active Duration");
            m_AcqActiveInputTrigger = dd.SafeGet<IEnumParameter>("List Seq Active Input Trigger");
            m_AcqActiveTriggerLevel = dd.SafeGet<IAmplitudeParameter>("List Seq Active Trigger Level");
            m_AcqActiveTriggerDelay = dd.SafeGet<ITimeParameter>("List Seq Active Trigger Delay");
            m_AcqActiveOutputTrigger = dd.SafeGet<IEnumParameter>("List Seq Active Output Trigger");
            m_AcqActiveMPAdapterInputPort = dd.SafeGet<IEnumParameter>("List Seq Active Multiport Adapter Input Port");
            m_AcqActiveMPAdapterPreamp = dd.SafeGet<IBooleanParameter>("List Seq Active Multiport Adapter Preamp");
            m_AcqActiveCooperationType = dd.SafeGet<IEnumParameter>("List Seq Active Cooperation type");
            m_AcqActiveSignalInputPort = dd.SafeGet<IEnumParameter>("List Seq Active Signal Input Port");

            m_NumberOfAnalysisStepsActive = dd.SafeGet<IIntParameter>("List Seq Number of Analysis Steps Active");

            m_AcqFrequency = dd.SafeGet<IFrequencyParameterArray>("List Seq Acq Frequency");
            m_AcqPeakPower = dd.SafeGet<IAmplitudeParameterArray>("List Seq Peak Power");
            // The gain enum, electronic attenuation and preamp arrays are not bound when RF input
            // power ranging is available and the memory-optimized constant is set. They stay null,
            // and their null table entries are skipped by the sync, state and insert/delete
            // helpers.
            if (!IoUtils.RFInputPowerRangingAvailable ||
                !FlexCapConstants.OPTIMIZED_MEMORY)
            {
                m_AcqInstrumentGainEnum = dd.SafeGet<IEnumParameterArray>("List Seq Acq Inst Gain Enum");
                m_AcqElectronicAtten = dd.SafeGet<IRelativeAmplitudeParameterArray>("List Seq Acq Elec Atten");
            }
            else
            {
                m_AcqInstrumentGainEnum = null;
                m_AcqElectronicAtten = null;
            }
            m_AcqTransitionTime = dd.SafeGet<ITimeParameterArray>("List Seq Acq Transition Time");
            m_AcqDuration = dd.SafeGet<ITimeParameterArray>("List Seq Acq Duration");
            m_AcqInputTrigger = dd.SafeGet<IEnumParameterArray>("List Seq Acq Input Trigger");
            m_AcqTriggerLevel = dd.SafeGet<IAmplitudeParameterArray>("List Seq Acq Trigger Level");
            m_AcqTriggerDelay = dd.SafeGet<ITimeParameterArray>("List Seq Acq Trigger Delay");
            m_AcqOutputTrigger = dd.SafeGet<IEnumParameterArray>("List Seq Acq Output Trigger");
            m_AcqMPAdapterInputPort = dd.SafeGet<IEnumParameterArray>("List Seq Acq Multiport Adapter Input Port");
            if (!IoUtils.RFInputPowerRangingAvailable ||
                !FlexCapConstants.OPTIMIZED_MEMORY)
            {
                m_AcqMPAdapterPreamp = dd.SafeGet<IBooleanParameterArray>("List Seq Acq Multiport Adapter Preamp");
            }
            else
            {
                m_AcqMPAdapterPreamp = null;
            }
            m_AcqCooperationType = dd.SafeGet<IEnumParameterArray>("List Seq Acq Cooperation Type");
            m_AcqSignalInputPort = dd.SafeGet<IEnumParameterArray>("List Seq Acq Signal Input Port");

            m_NumberOfAnalysisSteps = dd.SafeGet<IIntParameterArray>("List Seq Number of Analysis Steps");
            m_AnalysisSteps = dd.SafeGet<IIntParameterArray>("List Seq Analysis Step");
            m_TotalAnalysisSteps = dd.SafeGet<IIntParameter>("TotalAnalysisSteps");
            m_AnalysisStepOffset = dd.SafeGet<ITimeParameterArray>("List Seq Analysis Step Offset");
            m_AnalysisStepInterval = dd.SafeGet<ITimeParameterArray>("List Seq Analysis Step Interval");
            m_AnalysisStepMeasBitMap = dd.SafeGet<IIntParameterArray>("List Seq Analysis Step Meas Bit Map");
            m_AnalysisStepExpectedPower = dd.SafeGet<IAmplitudeParameterArray>("List Seq Analysis Step Expected Power");
            m_AnalysisStepActiveOffset = dd.SafeGet<ITimeParameter>("List Seq Analysis Step Active Offset");
            m_AnalysisStepActiveInterval = dd.SafeGet<ITimeParameter>("List Seq Analysis Step Active Interval");
            m_AnalysisStepActiveMeasBitMap = dd.SafeGet<IIntParameter>("List Seq Analysis Step Active Meas Bit Map");
            m_AnalysisStepActiveExpectedPower = dd.SafeGet<IAmplitudeParameter>("List Seq Analysis Step Active Expected Power");


            m_BasicTransmitPowerState = dd.SafeGet<IEnumParameter>("Basic Transmit Power Active State");
            m_BasicPhaseFreqErrorState = dd.SafeGet<IEnumParameter>("Basic Phase Freq Error Active State");
            m_BasicDiscretePAvTState = dd.SafeGet<IEnumParameter>("Basic Discrete PAvT Active State");
            m_BasicIqDataState = dd.SafeGet<IEnumParameter>("Basic IQ Data Active State");
            m_PvtState = dd.SafeGet<IEnumParameter>("Pvt Active State");
            m_OrfsState = dd.SafeGet<IEnumParameter>("Orfs Active State");
            m_GmskPferState = dd.SafeGet<IEnumParameter>("Gmsk Pfer Active State");
            m_EdgeEvmState = dd.SafeGet<IEnumParameter>("Edge Evm Active State");
            m_AcpState = dd.SafeGet<IEnumParameter>("Acp Active State");
            m_SemState = dd.SafeGet<IEnumParameter>("Sem Active State");
            m_ObwState = dd.SafeGet<IEnumParameter>("Obw Active State");
            m_ModAccState = dd.SafeGet<IEnumParameter>("Mod Acc Active State");
            m_QpskEvmState = dd.SafeGet<IEnumParameter>("Qpsk Evm Active State");
            m_CdpState = dd.SafeGet<IEnumParameter>("Cdp Active State");
            m_PhaseDisconState = dd.SafeGet<IEnumParameter>("Phase Discon Active State");
            m_LoopbackBerState = dd.SafeGet<IEnumParameter>("Loopback Ber Active State");
            m_BtIbemState = dd.SafeGet<IEnumParameter>("BT Ibem Activate State");
            m_BtIbspState = dd.SafeGet<IEnumParameter>("BT Ibsp Activate State");
            m_MimoEvmState = dd.SafeGet<IEnumParameter>("Mimo Evm Active State");
            m_BasicEvmState = dd.SafeGet<IEnumParameter>("Basic EVM Active State");
            m_BasicPSDState = dd.SafeGet<IEnumParameter>("Basic PSD Active State");

            m_BasicDiscretePAvTIntervalCenterTime = dd.SafeGet<ITimeParameterArray>("Basic Discrete PAvT Interval Center Time");
            m_BasicDiscretePAvTIntervalWidth = dd.SafeGet<ITimeParameterArray>("Basic Discrete PAvT Interval Width");
            m_BasicDiscretePAvTStepCount = dd.SafeGet<IIntParameter>("Basic Discrete PAvT Step Count");

            m_BasicEvmModFormatParam = dd.SafeGet<IEnumParameter>("Basic Evm Modulation Format");

            m_CooperationParamEnable = dd.SafeGet<IBooleanParameter>("CooperationParamEnable");

            // Membership decides which arrays move together when acquisitions are inserted,
            // deleted or copied; the order only sets the processing order.
            // m_AnalysisStepsReference is included, so the step counts shift along with their
            // acquisitions.
            m_AcqParamsArrayTable = new IParameterArray[]
            {
                m_AnalysisStepsReference,
                m_AcqAvgNumber,
                m_AcqRadioStandard,
                m_AcqBand,
                m_AcqDevice,
                m_AcqChannel, 
                m_AcqFrequency,
                m_AcqPeakPower,
                m_AcqInstrumentGainEnum,
                m_AcqElectronicAtten,
                m_AcqTransitionTime,
                m_AcqDuration,
                m_AcqInputTrigger,
                m_AcqTriggerLevel,
                m_AcqTriggerDelay,
                m_AcqOutputTrigger,
                m_AcqMPAdapterInputPort,
                m_AcqMPAdapterPreamp,
                m_AcqCooperationType,
                m_AcqSignalInputPort,
                m_NumberOfAnalysisSteps,
                m_AnalysisSteps,
            };

            // Only these four step arrays follow step inserts, step deletes and cooperation
            // copies. m_AnalysisStepsReference is adjusted separately by
            // UpdateAnalysisStepReference.
            m_AnalysisStepParamsArrayTable = new IParameterArray[]
            {
                m_AnalysisStepOffset,
                m_AnalysisStepInterval,
                m_AnalysisStepMeasBitMap, 
                m_AnalysisStepExpectedPower,
            };

            m_InsertDelActivity = false;

            // The service is fetched once here and used by every message-posting check afterwards.
            m_messageService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
            
        }

        /// <summary>
        /// <para>syncup Slave type acquisition with primary type</para>
        /// <para>update analysis steps total number</para>
        /// <para>update cooperated acquisition analysis step reference</para>
        /// 
        /// </summary>
        /// <param name="acqIndex"></param>
        public static void SyncupWithPrimary(int acqIndex)
        {
            // acqIndex is zero-based, and an out-of-range index returns at once. A Primary
            // acquisition also returns at once: in this method it neither leads a group nor joins
            // one.
            if (acqIndex >= m_NumberOfAcquisitions.Value)
                return;

            if (acqIndex < 0)
                return;

            // The cooperation type is read from the dictionary array, so the result follows the
            // types stored for the sequence at the time of the call.
            if ((ListSequencerCooperationType)m_AcqCooperationType[acqIndex].Value == ListSequencerCooperationType.Primary)
                return;

            // A Slave acquisition is the source for its group. Each following acquisition, up to
            // the next Slave or Primary, copies its settings. Example: with types Slave,
            // CooperatedSlave, CoolerationUpper, Primary at indexes 0 to 3 and acqIndex 0, index 0
            // is copied into 1 and into 2, and the scan stops at 3.
            if ((ListSequencerCooperationType)m_AcqCooperationType[acqIndex].Value == ListSequencerCooperationType.Slave)
            {
                for (int i = acqIndex + 1; i < m_NumberOfAcquisitions.Value; i++)
                {
                    if ((ListSequencerCooperationType)m_AcqCooperationType[i].Value == ListSequencerCooperationType.Slave ||
                        (ListSequencerCooperationType)m_AcqCooperationType[i].Value == ListSequencerCooperationType.Primary)
                        break;
                    SyncupWithPrimary(acqIndex, i);
                }

                return;
            }
            else
            {
                // Any other type is a group member. The scan goes backwards for the nearest Slave,
                // giving up at a Primary or after index 0, and copies only into acqIndex. Example:
                // with types Primary, Slave, CooperatedSlave and acqIndex 2, the Slave at 1 is
                // found and copied into 2. With types Primary, CooperatedSlave nothing is found
                // and nothing changes.
                int lastPrimaryAcqIndex = -1;

                for (int i = acqIndex - 1; i >= 0; i--)
                {
                    if ((ListSequencerCooperationType)m_AcqCooperationType[i].Value == ListSequencerCooperationType.Primary)
                        break;

                    if ((ListSequencerCooperationType)m_AcqCooperationType[i].Value == ListSequencerCooperationType.Slave)
                    {
                        lastPrimaryAcqIndex = i;
                        break;
                    }
                }

                // lastPrimaryAcqIndex stays -1 when no Slave lies between acqIndex and the
                // previous Primary or the start, so nothing is copied.
                if (lastPrimaryAcqIndex >= 0)
                    SyncupWithPrimary(lastPrimaryAcqIndex, acqIndex);

            }
        }

        /// <summary>
        /// <para> Sync slave acquisition parameter with primary </para>
        /// </summary>
        /// <param name="primaryAcqIndex"></param>
        /// <param name="cooperatedAcqIndex"></param>
        private static void SyncupWithPrimary(int primaryAcqIndex, int cooperatedAcqIndex)
        {
            // Copies every bound acquisition array from primaryAcqIndex into cooperatedAcqIndex
            // except the listed keys. The analysis step count is among the copied arrays.
            // Afterwards the method resizes the cooperated acquisition's step rows and copies each
            // step's settings. Both indexes are zero-based.
            foreach (IParameterArray dictPara in m_AcqParamsArrayTable)
            {
                if (dictPara != null)
                {
                    // When Cooperation is enabled
                    if (m_CooperationParamEnable.Value)
                    {
                        // sync-up all parameters, exception are below
                        if (dictPara.Key == "List Seq Acq Cooperation Type" ||
                            dictPara.Key == "List Seq Analysis Steps Reference" ||
                            dictPara.Key == "List Seq Analysis Step" ||
                            dictPara.Key == "List Seq Acq Input Trigger" ||
                            dictPara.Key == "List Seq Acq Signal Input Port")
                            continue;
                        // Peak Power stays per acquisition only while cooperation parameters are
                        // enabled. In the disabled branch it is copied along with the other
                        // settings.
                        if (dictPara.Key == "List Seq Peak Power")
                            continue;
                    }
                    // When Cooperation is disabled
                    else
                    {
                        // Each acquisition s paxrameters are independent,
                        // but Cooperation Type, Analysis Steps Reference, and Analysis Step
                        // have no UI nor SCPI, and have to be excluded.
                        if (dictPara.Key == "List Seq Acq Cooperation Type" ||
                            dictPara.Key == "List Seq Analysis Steps Reference" ||
                            dictPara.Key == "List Seq Analysis Step" ||
                            dictPara.Key == "List Seq Acq Input Trigger" ||
                            dictPara.Key == "List Seq Acq Signal Input Port")
                            continue;
                    }
                    
                    // Enabled is set true for the write and restored afterwards, so the copy
                    // leaves each element's enable state as it was.
                    bool origEnable = dictPara[cooperatedAcqIndex].Enabled;
                    dictPara[cooperatedAcqIndex].Enabled = true;
                    dictPara[cooperatedAcqIndex].Value = dictPara[primaryAcqIndex].Value;
                    dictPara[cooperatedAcqIndex].Enabled = origEnable;
                }
            }
            // The step count was copied above, so its Value minus PreviousValue is the change in
            // this acquisition's steps, and adding it keeps the total equal to the sum of all
            // counts. Example: a copy that raised the count from 1 to 3 adds 2.
            // UpdateAnalysisStepReference then uses the total's change to insert or delete this
            // acquisition's step rows and update its entry in m_AnalysisStepsReference.
            IIntParameter temp = m_TotalAnalysisSteps;
            temp.Value += m_NumberOfAnalysisSteps[cooperatedAcqIndex].Value - m_NumberOfAnalysisSteps[cooperatedAcqIndex].PreviousValue;

            // update the references
            UpdateAnalysisStepReference(cooperatedAcqIndex + 1);

            // update the current analysis step
            for (int stepId = 0; stepId < m_NumberOfAnalysisSteps[primaryAcqIndex].Value; stepId++)
            {
                // Both references are computed after the resize, so they point into the updated
                // flat layout. Example: counts [2,2] after growing from [2,1], with primary 0 and
                // cooperated 1, map step 2 to reference 1 in the primary and to reference 3 in the
                // cooperated acquisition.
                int currentAnalysisStepIndex = ComputeAnalysisStepReference(cooperatedAcqIndex + 1, stepId + 1);
                int previousAnalysisStepIndex = ComputeAnalysisStepReference(primaryAcqIndex + 1, stepId + 1);

                foreach (IParameterArray dictPara in m_AnalysisStepParamsArrayTable)
                {
                    // Expected Power, like Peak Power, is kept per step while cooperation
                    // parameters are enabled.
                    if (m_CooperationParamEnable.Value &&
                        dictPara.Key == "List Seq Analysis Step Expected Power")
                        continue;

                    bool origEnable = dictPara[currentAnalysisStepIndex].Enabled;
                    dictPara[currentAnalysisStepIndex].Enabled = true;
                    dictPara[currentAnalysisStepIndex].Value = dictPara[previousAnalysisStepIndex].Value;
                    dictPara[currentAnalysisStepIndex].Enabled = origEnable;
                }
            }
        }

        /// <summary>
        /// Sets the enable state of one acquisition's settings, of its first analysis step's
        /// settings and, for the active acquisition, of the Active registers. index is zero-based.
        /// The skipped keys match SyncupWithPrimary, except that Analysis Step is not skipped here.
        /// </summary>
        public static void UpdateParameterStateByCooperationType(bool state, int index)
        {
            foreach (IParameterArray dictPara in m_AcqParamsArrayTable)
            {
                if (dictPara != null)
                {
                    // When Cooperation is enabled
                    if (m_CooperationParamEnable.Value)
                    {
                        // sync-up all parameters, exception are below
                        if (dictPara.Key == "List Seq Acq Cooperation Type" ||
                            dictPara.Key == "List Seq Analysis Steps Reference" ||
                            dictPara.Key == "List Seq Acq Input Trigger" ||
                            dictPara.Key == "List Seq Acq Signal Input Port")
                            continue;
                        if (dictPara.Key == "List Seq Peak Power")
                            continue;
                    }
                    // When Cooperation is disabled
                    else
                    {
                        // Each acquisition s paxrameters are independent,
                        // but Cooperation Type and Analysis Steps Reference
                        // have no UI nor SCPI, and have to be excluded.
                        if (dictPara.Key == "List Seq Acq Cooperation Type" ||
                            dictPara.Key == "List Seq Analysis Steps Reference" ||
                            dictPara.Key == "List Seq Acq Input Trigger" ||
                            dictPara.Key == "List Seq Acq Signal Input Port")
                            continue;
                    }

                    dictPara[index].Enabled = state;
                }

            }

            // Only the acquisition's first step row is changed, and its other steps keep their
            // state. Example: counts [2,3] with index 1 give reference 2 + 1 - 1 = 2.
            int analysisStepIndex = ComputeAnalysisStepReference(index + 1, 1);

            foreach (IParameterArray dictPara in m_AnalysisStepParamsArrayTable)
            {
                if (m_CooperationParamEnable.Value &&
                    dictPara.Key == "List Seq Analysis Step Expected Power")
                    continue;

                // Step table entries are not null-checked here, unlike the acquisition table loop
                // above.
                dictPara[analysisStepIndex].Enabled = state;
            }

            // edit command cannot modify Active registers except below parameters.
            // The active registers hold current result, if cooperation type is changed, all the cooperated acquisitions
            // will turn into normal, but all the active registers cannot be updated.
            // So, acquisition paramters have to be replaced here.
            if (index == m_AcqActive.Value - 1)
            {
                // m_AcqActive is one-based, so this runs when index names the acquisition shown in
                // the Active registers. The Active input trigger, cooperation type and signal
                // input port registers are not touched, matching the acquisition keys excluded
                // above.
                m_AcqActiveAvgNumber.Enabled = state;
                m_AcqActiveRadioStandard.Enabled = state;
                m_AcqActiveBand.Enabled = state;
                m_AcqActiveDevice.Enabled = state;
                m_AcqActiveChannel.Enabled = state;
                m_AcqActiveFrequency.Enabled = state;
                // Peak Power and Expected Power follow the same cooperation-enabled exception as
                // the arrays.
                if (!m_CooperationParamEnable.Value)
                    m_AcqActivePeakPower.Enabled = state;
                m_AcqActiveInstGainEnum.Enabled = state;
                m_AcqActiveElecAtten.Enabled = state;
                m_AcqActiveTransitionTime.Enabled = state;
                m_AcqActiveDuration.Enabled = state;
                m_AcqActiveTriggerLevel.Enabled = state;
                m_AcqActiveTriggerDelay.Enabled = state;
                m_AcqActiveOutputTrigger.Enabled = state;
                m_AcqActiveMPAdapterInputPort.Enabled = state;
                m_AcqActiveMPAdapterPreamp.Enabled = state;
                m_NumberOfAnalysisStepsActive.Enabled = state;

                m_AnalysisStepActiveOffset.Enabled = state;
                m_AnalysisStepActiveInterval.Enabled = state;
                m_AnalysisStepActiveMeasBitMap.Enabled = state;
                if (!m_CooperationParamEnable.Value)
                    m_AnalysisStepActiveExpectedPower.Enabled = state;
            }
        }

        /// <summary>
        /// Each switch is turned On when its bit is set in measBitMap and Off otherwise, so one
        /// call overwrites all twenty-one switches. Example: 0x101 turns on Basic Transmit Power
        /// and ACP and turns off the rest. Bits above 0x100000 are ignored.
        /// </summary>
        public static void UpdateMeasStates(int measBitMap)
        {
            if ((measBitMap & 0x1) == 0x1) // BasicTransmitPower
                m_BasicTransmitPowerState.Value = OnOff.On;
            else
                m_BasicTransmitPowerState.Value = OnOff.Off;
            if ((measBitMap & 0x2) == 0x2) // BasicPhaseFreqError, Vsa use PFER
                m_BasicPhaseFreqErrorState.Value = OnOff.On;
            else
                m_BasicPhaseFreqErrorState.Value = OnOff.Off;
            if ((measBitMap & 0x4) == 0x4) // BasicDiscretePAvT
                m_BasicDiscretePAvTState.Value = OnOff.On;
            else
                m_BasicDiscretePAvTState.Value = OnOff.Off;
            if ((measBitMap & 0x8) == 0x8) // BasicIqData
                m_BasicIqDataState.Value = OnOff.On;
            else
                m_BasicIqDataState.Value = OnOff.Off;
            if ((measBitMap & 0x10) == 0x10) // PVT
                m_PvtState.Value = OnOff.On;
            else
                m_PvtState.Value = OnOff.Off;
            if ((measBitMap & 0x20) == 0x20) // ORFS
                m_OrfsState.Value = OnOff.On;
            else
                m_OrfsState.Value = OnOff.Off;
            if ((measBitMap & 0x40) == 0x40) // GmskPfer
                m_GmskPferState.Value = OnOff.On;
            else
                m_GmskPferState.Value = OnOff.Off;
            if ((measBitMap & 0x80) == 0x80) // EdgeEVM
                m_EdgeEvmState.Value = OnOff.On;
            else
                m_EdgeEvmState.Value = OnOff.Off;
            if ((measBitMap & 0x100) == 0x100) // ACP
                m_AcpState.Value = OnOff.On;
            else
                m_AcpState.Value = OnOff.Off;
            if ((measBitMap & 0x200) == 0x200) // SEM
                m_SemState.Value = OnOff.On;
            else
                m_SemState.Value = OnOff.Off;
            if ((measBitMap & 0x400) == 0x400) // OBW
                m_ObwState.Value = OnOff.On;
            else
                m_ObwState.Value = OnOff.Off;
            if ((measBitMap & 0x800) == 0x800) // ModAcc
                m_ModAccState.Value = OnOff.On;
            else
                m_ModAccState.Value = OnOff.Off;
            if ((measBitMap & 0x1000) == 0x1000) // QPSK EVM
                m_QpskEvmState.Value = OnOff.On;
            else
                m_QpskEvmState.Value = OnOff.Off;
            if ((measBitMap & 0x2000) == 0x2000) // CDP
                m_CdpState.Value = OnOff.On;
            else
                m_CdpState.Value = OnOff.Off;
            if ((measBitMap & 0x4000) == 0x4000) // Dp Sync, Vsa use PhaseDiscon
                m_PhaseDisconState.Value = OnOff.On;
            else
                m_PhaseDisconState.Value = OnOff.Off;
            if ((measBitMap & 0x8000) == 0x8000) // Loopback BER
                m_LoopbackBerState.Value = OnOff.On;
            else
                m_LoopbackBerState.Value = OnOff.Off;
            // IBEM uses 0x20000 and IBSP uses 0x10000, so these two checks are not in bit order.
            if ((measBitMap & 0x20000) == 0x20000) // BT IBEM
                m_BtIbemState.Value = OnOff.On;
            else
                m_BtIbemState.Value = OnOff.Off;
            if ((measBitMap & 0x10000) == 0x10000) // BT IBSP
                m_BtIbspState.Value = OnOff.On;
            else
                m_BtIbspState.Value = OnOff.Off;
            if ((measBitMap & 0x40000) == 0x40000) // MIMO EVM
                m_MimoEvmState.Value = OnOff.On;
            else
                m_MimoEvmState.Value = OnOff.Off;
            if ((measBitMap & 0x80000) == 0x80000) // BasicEvm
                m_BasicEvmState.Value = OnOff.On;
            else
                m_BasicEvmState.Value = OnOff.Off;
            if ((measBitMap & 0x100000) == 0x100000) // BasicPSD
                m_BasicPSDState.Value = OnOff.On;
            else
                m_BasicPSDState.Value = OnOff.Off;
        }

        //
        // Given acquisition & analysis step, compute analysis step reference.
        //
        // arguments: acquisition - acquisition [1-10]
        //	          analysisStep - analysis step within acquisition [1,2,..]
        //
        // return: analysis step reference [0,1,2..]
        public static int ComputeAnalysisStepReference(int acquisition, int analysisStep)
        {
            // The result is the sum of the step counts of all earlier acquisitions, plus the
            // one-based step, minus one, giving a zero-based flat index. Example: counts [2,3,1]
            // with acquisition 3 and step 2 give 2 + 3 + 2 - 1 = 6. Acquisition 1 sums nothing, so
            // its step 1 maps to 0.
            int analysisStepReference = 0;
            for (int i = 0; i < acquisition - 1; i++)
            {
                analysisStepReference += m_AnalysisStepsReference[i].Value;
            }

            analysisStepReference += analysisStep;
            // The decrement turns the one-based step into the zero-based flat index.
            analysisStepReference--;

            return analysisStepReference;
        }

        // Given analysis step reference [0,1,2..], compute acquisition & analysis step.
        //
        // arguments: reference - analysis step reference number
        //
        // return: acquisition - acquisition [1-10]
        //		   analysisStep - analysis step within acquisition [1,2,..]
        public static void ComputeAcqNumberFromReference(int reference, out int acqNumber, out int analysisStepNumber)
        {
            // Walks the step counts, subtracting each acquisition's count while reference is at
            // least that count. Example: counts [2,3,1] and reference 4. 4 is not below 2, so the
            // acquisition becomes 1 and 2 is left. 2 is below 3, so the loop stops and the result
            // is acquisition 2, step 3. The assert checks that reference lies below the total.
            AssertUtil.DebugAssert("SequenceAnalyzer", reference <= m_TotalAnalysisSteps.Value - 1);

            acqNumber = 0;
            analysisStepNumber = 0;

            // The loop stops one short of the acquisition count. The last acquisition is never
            // tested, so whatever reference remains is assigned to it.
            for (int i = 0; i < m_NumberOfAcquisitions.Value - 1; i++)
            {
                if (reference < m_AnalysisStepsReference[i].Value)
                    break;
                acqNumber++;
                reference -= m_AnalysisStepsReference[i].Value;
            }

            acqNumber++;
            analysisStepNumber = reference + 1;
        }

        /// <summary>
        /// Opens insertCount slots at startIndex in an array whose first arrayLength entries are in
        /// use. Entries from startIndex onward move up by insertCount, carrying value and enable
        /// state, and the new slots take default value and enable state. Example: arrayLength 4,
        /// startIndex 1 and insertCount 2 move 3 to 5, 2 to 4 and 1 to 3, then reset 1 and 2.
        /// </summary>
        private static void InsertParameterToArray(IParameterArray paramArray, int arrayLength, int startIndex, int insertCount)
        {
            int validCount = arrayLength + insertCount;

            AssertUtil.DebugAssert("SequenceAnalyzer",
                startIndex <= arrayLength, "Insert to Parameter Array Error, Start Index is greater than array length.");

            // The assert runs before the null check, so a null table entry is still range-checked
            // and then ignored.
            if (paramArray == null)
                return;

            // Copying goes from the top down, so each source entry is read before a shifted value
            // lands on it.
            for (int i = validCount; i > startIndex + insertCount; i--)
            {
                paramArray[i - 1].Enabled = true;
                paramArray[i - 1].Value = paramArray[i - insertCount - 1].Value;
                paramArray[i - 1].Enabled = paramArray[i - insertCount - 1].Enabled;
            }

            // Enable state is reset before the value. Each inserted slot starts from its own
            // defaults.
            for (int i = 0; i < insertCount; i++)
            {
                paramArray[startIndex + i].Enabled = paramArray[startIndex + i].DefaultEnableState;
                // A new Expected Power slot starts at the lower of its default and the Peak Power
                // of the acquisition that owns it. The owner is found by turning the flat index
                // back into an acquisition number, using the step counts as they stand at this
                // moment.
                if (paramArray.Key == "List Seq Analysis Step Expected Power")
                {
                    int acq, step;
                    ComputeAcqNumberFromReference(startIndex + i, out acq, out step);
                    paramArray[startIndex + i].Value = Math.Min((paramArray as IAmplitudeParameterArray)[startIndex + i].DefaultValue, m_AcqPeakPower[acq - 1].Value);
                }
                else
                    paramArray[startIndex + i].Value = paramArray[startIndex + i].DefaultValue;
            }
        }

        /// <summary>
        /// Removes delCount entries starting at startIndex from the first arrayLength entries in
        /// use. Later entries move down by delCount with their enable state, and the freed tail
        /// slots take defaults. Example: arrayLength 5, startIndex 1 and delCount 2 copy 3 to 1 and
        /// 4 to 2, then reset 3 and 4.
        /// </summary>
        private static void DeleteParameterFromArray(IParameterArray paramArray, int arrayLength, int startIndex, int delCount)
        {
            int validCount = arrayLength - delCount;

            AssertUtil.DebugAssert("SequenceAnalyzer",
                (startIndex + delCount) <= arrayLength, "Delete From Parameter Array Error");

            if (paramArray == null)
                return;

            // Copying goes upward from startIndex, so each source is read before it is
            // overwritten.
            for (int i = startIndex; i < validCount; i++)
            {
                paramArray[i].Enabled = true;
                paramArray[i].Value = paramArray[i + delCount].Value;
                paramArray[i].Enabled = paramArray[i + delCount].Enabled;
            }

            // Tail slots past the new length are reset, so no stale copies remain beyond the rows
            // in use.
            for (int i = 0; i < delCount; i++)
            {
                paramArray[validCount + i].Enabled = paramArray[validCount + i].DefaultEnableState;
                paramArray[validCount + i].Value = paramArray[validCount + i].DefaultValue;
            }

        }

        /// <summary>
        /// Must run after the acquisition count and the total step count have both changed, while
        /// their PreviousValue still holds the old counts. The deltas and array lengths are taken
        /// from those values. Acquisition arrays shift by the acquisition delta and step arrays by
        /// the total step delta.
        /// </summary>
        public static void UpdateAcquisitionReferenece()
        {
            int startAcqIndex = 0;
            int startAnalysisStepIndex = 0;

            // Both deltas are needed: acquisition rows and step rows change by different amounts
            // when the added or removed acquisitions own several steps.
            int acqDelta = m_NumberOfAcquisitions.Value - m_NumberOfAcquisitions.PreviousValue;
            int analysisStepDelta = m_TotalAnalysisSteps.Value - m_TotalAnalysisSteps.PreviousValue;

            // With an insert or delete pending, work starts at the chosen one-based acquisition
            // and at the flat index of its first step. Otherwise rows are added or removed at the
            // end. Example: going from 3 to 5 acquisitions with nothing pending inserts two
            // acquisition rows at index 3.
            if (m_InsertDelActivity)
            {
                startAcqIndex = InsertDelAcquisition - 1;

                for (int i = 0; i < InsertDelAcquisition - 1; i++)
                {
                    startAnalysisStepIndex += m_AnalysisStepsReference[i].Value;
                }
            }
            else
            {
                // With nothing pending, the smaller of old and new count is where the end of the
                // sequence grows or shrinks.
                startAcqIndex = Math.Min(m_NumberOfAcquisitions.PreviousValue, m_NumberOfAcquisitions.Value);
                startAnalysisStepIndex = Math.Min(m_TotalAnalysisSteps.PreviousValue, m_TotalAnalysisSteps.Value);
            }

            // Acquisition arrays are shifted first, so m_AnalysisStepsReference already holds the
            // shifted counts when new Expected Power slots look up their owning acquisition.
            if (acqDelta > 0)
            {
                foreach (IParameterArray dictPara in m_AcqParamsArrayTable)
                {
                    InsertParameterToArray(dictPara, m_NumberOfAcquisitions.PreviousValue, startAcqIndex, Math.Abs(acqDelta));
                }

                foreach (IParameterArray dictPara in m_AnalysisStepParamsArrayTable)
                {
                    InsertParameterToArray(dictPara, m_TotalAnalysisSteps.PreviousValue, startAnalysisStepIndex, Math.Abs(analysisStepDelta));
                }
            }
            else if (acqDelta < 0)
            {
                // Deleting uses the same start positions. With nothing pending that is the new
                // count, so the rows past it are cleared. Equal acquisition counts leave every
                // array unchanged, even if the total step count moved.
                foreach (IParameterArray dictPara in m_AcqParamsArrayTable)
                {
                    DeleteParameterFromArray(dictPara, m_NumberOfAcquisitions.PreviousValue, startAcqIndex, Math.Abs(acqDelta));
                }

                foreach (IParameterArray dictPara in m_AnalysisStepParamsArrayTable)
                {
                    DeleteParameterFromArray(dictPara, m_TotalAnalysisSteps.PreviousValue, startAnalysisStepIndex, Math.Abs(analysisStepDelta));
                }
            }

            // The pending flag is cleared on every path, including when the counts did not change.
            m_InsertDelActivity = false;

            return;
        }

        /// <summary>
        /// Adds or removes step rows for one acquisition, given as a one-based number, after
        /// m_TotalAnalysisSteps has changed. It then adds the same delta to that acquisition's
        /// entry in m_AnalysisStepsReference. The entry is updated last, so positions are computed
        /// from the old layout.
        /// </summary>
        public static void UpdateAnalysisStepReference(int acquisition)
        {
            int startAnalysisStepIndex = 0;
            int analysisStepDelta = 0;

            // With an insert or delete pending, the position is the chosen step. Otherwise it is
            // the acquisition's last step. Example: counts [2,3] and acquisition 2 give 2 + 3 - 1
            // = 4 with nothing pending, or 2 + InsertDelAnalysisStep - 1 with one pending.
            if (m_InsertDelActivity)
            {
                for (int i = 0; i < acquisition - 1; i++)
                {
                    startAnalysisStepIndex += m_AnalysisStepsReference[i].Value;
                }
                startAnalysisStepIndex = startAnalysisStepIndex + InsertDelAnalysisStep - 1;

            }
            else
            {
                for (int i = 0; i < acquisition - 1; i++)
                {
                    startAnalysisStepIndex += m_AnalysisStepsReference[i].Value;
                }
                startAnalysisStepIndex = startAnalysisStepIndex + m_AnalysisStepsReference[acquisition - 1].Value - 1;
            }

            // The whole change in the total is applied to this one acquisition. Callers change
            // only this acquisition's step count between updates.
            analysisStepDelta = m_TotalAnalysisSteps.Value - m_TotalAnalysisSteps.PreviousValue;

            int absAnalysisStepDelta = Math.Abs(analysisStepDelta);
            // Deleted rows end at the computed position. Example: removing 2 rows at position 4
            // deletes rows 3 and 4, so with nothing pending the acquisition's last steps go.
            if (analysisStepDelta < 0)
            {
                foreach (IParameterArray dictPara in m_AnalysisStepParamsArrayTable)
                {
                    DeleteParameterFromArray(dictPara, m_TotalAnalysisSteps.PreviousValue, startAnalysisStepIndex - absAnalysisStepDelta + 1, absAnalysisStepDelta);
                }
            }
            else if (analysisStepDelta > 0)
            {
                foreach (IParameterArray dictPara in m_AnalysisStepParamsArrayTable)
                {
                    // A pending insert goes in front of the chosen step. Otherwise the new rows
                    // follow the acquisition's last step.
                    if (m_InsertDelActivity)
						InsertParameterToArray(dictPara, m_TotalAnalysisSteps.PreviousValue, startAnalysisStepIndex, absAnalysisStepDelta);
                    else
                        InsertParameterToArray(dictPara, m_TotalAnalysisSteps.PreviousValue, startAnalysisStepIndex + 1, absAnalysisStepDelta);
                }
            }

            // A negative delta lowers the count. Example: counts [2,3] with a delta of -1 leave
            // acquisition 2 with 2 steps.
            m_AnalysisStepsReference[acquisition - 1].Value = m_AnalysisStepsReference[acquisition - 1].Value + analysisStepDelta;

            m_InsertDelActivity = false;

            return;
        }

		/// <summary>
		/// Writes the sequence as tab-separated text: a header row, a marker row, a version row,
		/// then one settings row per acquisition, each followed by one row per analysis step.
		/// Settings come from the measurement's query methods rather than from the fields bound
		/// here. Nothing is written when the system data service is missing.
		/// </summary>
		public static void DoExportSequence(StreamWriter sw)
		{
            ISystemDataService sdsvc = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (sdsvc == null)
                return;

            // The acquisition count and step counts are read from the measurement's own
            // dictionary, not from the fields bound in UpdateObjectReference.
            IFlexCaptureMeasurement flexCapMeas = InstrumentServiceProvider.GetService<IFlexCaptureMeasurement>();
            IIntParameter numOfAcqu = flexCapMeas.DataDictionary["List Seq Number of Acquisitions"] as IIntParameter;

            // These locals only seed the ref arguments. Each query overwrites them for the current
            // acquisition or step.
            ListSequencerRadioStandard radioStd = ListSequencerRadioStandard.EvDO;
            ListSequencerRadioBand radioBand = ListSequencerRadioBand.CDMA_BC15;
            RadioDevice radioDevice = RadioDevice.BTS;
            double chanFreq = 0;
            int average = 0;
            double pkPower = 0;
            ListSequencerInstrumentGain instGain = ListSequencerInstrumentGain.Middle;
            double trTime = 0;
            double aqDuration = 0;
            ListSequencerTriggerInput trigType = ListSequencerTriggerInput.Free;
            double trigLevel = 0;
            double trigDelay = 0;
            ListSequencerTriggerOutput trigOutType = ListSequencerTriggerOutput.None;
            double attn = 0;
            double analysisOffset = 0;
            double analysisInterval = 0;
            int measBitMap = 0;
            double expectedPower = 0;
            int totalAnalysisSteps = 0;
            // Every column is separated by one tab, and empty columns are kept as consecutive
            // tabs.
            string delim = "\t";
            MultiportAdapterInputPort mpaInputPort = MultiportAdapterInputPort.A1;
            bool mpaPreamp = false;
            ListSequencerCooperationType cooperationType = ListSequencerCooperationType.Primary;    //normal, primary or secondary
            RfInputPort portRfInput = RfInputPort.RFIO;


            // write the header & version (compatible with W2708)
            sw.WriteLine("#Acq Number\tRadio Standard\tRadio Band\tDevice\tFreq(MHz)/Chan\tAverage Count\tPeak Power (dBm)\tInstrument Gain (Type)\tTransition Time (ms)\tAcq Duration (ms)\tInput Trigger Type\tRFB Input Trigger Level (dBm)\tInput Trigger Delay (ms)\tOutput Trigger\tInstrument Gain (Low Value)\tMPA Input Port\tMPA Preamplifier\tIntegration Type\tAcq Signal InputPort\tAnalysis Number\tAnalysis Offset (ms)\tAnalysis Interval (ms)\tMeasurement Bitmap\tExp Power at DUT Output (dBm)");
            sw.WriteLine("### Analyzer ###");
            // DoImportSequence rejects files whose version is higher than this one.
            sw.WriteLine("Version:" + FlexCapRegexPattern.SPREADSHEET_ANALYZER_VERSION.ToString());

            int acqCount = numOfAcqu.Value;
            for (int i = 0; i < acqCount; i++)
            {
                // Acquisition numbers passed to the query are one-based. A Custom band carries a
                // frequency in hertz, which is written in MHz; other bands carry a channel number,
                // written unchanged. Times are written in milliseconds and divided back on import.
                // Example: a Custom frequency of 1.95e9 is written as 1950.
                flexCapMeas.AcquisitionSetupQuery(i+1, ref radioStd, ref radioBand, ref radioDevice, ref chanFreq, ref average, ref pkPower, ref instGain,
                                                 ref trTime, ref aqDuration, ref trigType, ref trigLevel, ref trigDelay, ref trigOutType, ref attn,
                                                 ref mpaInputPort, ref mpaPreamp, ref cooperationType, ref portRfInput);

                // the file version is kept unchanged, because importing the file needs to keep behavior compatibility.
                if (radioBand == ListSequencerRadioBand.Custom)
                    chanFreq = chanFreq / 1e6;

                // write (each line goes to one acq & two analysis steps, 1st line is both acq & analysis, 2nd line is only analysis)
                sw.WriteLine((i+1).ToString()   + delim+ radioStd.ToString()    + delim+ radioBand.ToString()       + delim+ radioDevice.ToString()
                                                + delim+ chanFreq.ToString()    + delim+ average.ToString()         + delim+ pkPower.ToString()
                                                + delim+ instGain.ToString()    + delim+ (trTime * 1000).ToString()   + delim+ (aqDuration * 1000).ToString()
                                                + delim+ trigType.ToString()    + delim+ trigLevel.ToString()       + delim+ (trigDelay * 1000).ToString()
                                                + delim+ trigOutType.ToString() + delim+ attn.ToString()            + delim+ mpaInputPort.ToString()
                                                + delim+ mpaPreamp  + delim+ cooperationType.ToString()  +delim+ portRfInput.ToString());

                // Steps are queried by one-based acquisition and step number, up to this
                // acquisition's step count.
                IIntParameterArray stepCount = flexCapMeas.DataDictionary["List Seq Number of Analysis Steps"] as IIntParameterArray;
                int analysisCount = stepCount[i].Value;
                int analysisReference = ComputeAnalysisStepReference(i, 1);


                for (int j = 0; j < analysisCount; j++)
                {
                    flexCapMeas.AnalysisStepSetupQuery(i + 1, j+1, ref analysisOffset, ref analysisInterval, ref measBitMap, ref expectedPower);

                    // The leading tabs leave the acquisition columns empty, so the step number
                    // falls under the Analysis Number heading. Offset and interval are written in
                    // milliseconds.
                    sw.WriteLine("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" + (j + 1).ToString()
                                                                                    + delim+ (analysisOffset  * 1000).ToString() + delim+ (analysisInterval * 1000).ToString()
                                                                                    + delim+ measBitMap.ToString()  + delim+ expectedPower.ToString());
                    totalAnalysisSteps++;
                }
            }

            return;
        }

        /// <summary>
        /// Shrinks the sequence to one acquisition with one step and an empty bitmap before an
        /// import, so the file's acquisitions are numbered onto a fresh sequence starting at 1.
        /// </summary>
        private static void ResetSequence()
        {
            m_NumberOfAcquisitions.Value = 1;
            m_NumberOfAnalysisSteps[0].Value = 1;
            m_AnalysisStepMeasBitMap[0].Value = 0;
        }

		/// <summary>
		/// Replaces the sequence from a file's lines. Only one version line is allowed, and it must
		/// come before any data line, because AnalyzerSequenceRead throws while no version is
		/// known. A file version above SPREADSHEET_ANALYZER_VERSION is rejected, and equal or lower
		/// versions are passed to ParseLine with each line. Failures are raised as
		/// InvalidDataException after the sequence has been reset.
		/// </summary>
		public static void DoImportSequence(List<string> sequenceList)
		{
            Version version = null;

            ResetSequence();

            foreach (string line in sequenceList)
            {
                // Version lines are recognized by their prefix. Every other line, including header
                // or marker rows, goes on to AnalyzerSequenceRead.
                if (line.StartsWith("Version:"))
                {
                    if (version != null)
                        throw new InvalidDataException("Invalid sequence file version");

                    // The pattern allows leading spaces and spaces after the colon, then three
                    // numeric groups for Major, Minor and Build, each parsed with int.Parse.
                    Match match = Regex.Match(line, @"^ *Version: *(?'Major'[0-9]\d*).(?'Minor'[0-9]\d*).(?'Build'[0-9]\d*)$");
                    if (!match.Success)
                        throw new InvalidDataException("Invalid sequence file version");
                    else
                    {
                        version = new Version(int.Parse(match.Groups["Major"].Value),
                                              int.Parse(match.Groups["Minor"].Value),
                                              int.Parse(match.Groups["Build"].Value));
                        // Only newer versions are refused. Older files are read with the version
                        // they declare.
                        if (version > FlexCapRegexPattern.SPREADSHEET_ANALYZER_VERSION)
                            throw new InvalidDataException("Sequence file version mismatch");
                    }
                }
                else
                    AnalyzerSequenceRead(version, line);
            }
        }

        /// <summary>
        /// Sends one non-version line to the acquisition parser or the analysis parser. A line
        /// matching the acquisition pattern takes priority even if the analysis pattern also
        /// matches, and a line matching neither aborts the import. When the system data service is
        /// missing the line is skipped without error.
        /// </summary>
        private static void AnalyzerSequenceRead(Version ver, string line)
        {
            ISystemDataService sdsvc = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (sdsvc == null)
                return;

            // Any line that arrives before a version line has been read causes an
            // InvalidDataException.
            if (ver == null)
                throw new InvalidDataException("Invalid sequence file version");

            Match currentAcq = null;
            Match currentAnalysis = null;
            FlexCapRegexPattern.ParseLine(line, ver, out currentAcq, out currentAnalysis);

            // ParseLine fills both matches. Only their Success flags decide which parser runs.
            if (currentAcq.Success)
            {
                AnalyzerAcquisitionRead(currentAcq.Groups);
            }
            else if(currentAnalysis.Success)
            {
                AnalyzerAnalysisRead(currentAnalysis.Groups);
            }
            else
                throw new InvalidDataException("Failed to Import Sequence File");

            return;
        }

        /// <summary>
        /// One-based acquisition number from the last acquisition line. The analysis lines that
        /// follow attach their steps to it, so a step line relies on an acquisition line having
        /// been read before it.
        /// </summary>
        private static int m_AcqNumberParsing;
        private static void AnalyzerAcquisitionRead(GroupCollection acqGroups)
        {
            // Acquisition lines must be numbered 1, 2, 3 and so on: a number is accepted when it
            // is 1 or one above the current count. Example: with 2 acquisitions, number 3 is
            // accepted and number 5 throws. Number 1 is always accepted and restarts the count.
            m_AcqNumberParsing = int.Parse(acqGroups["AcqNum"].Value);

            if (m_NumberOfAcquisitions.Value != (m_AcqNumberParsing - 1) && m_AcqNumberParsing != 1)
                throw new InvalidDataException("Acquisitions are out of sequence");

            // The range check comes after the order check, so an in-order number past
            // MAX_NUM_OF_ACQUISITIONS still fails before any count is written.
            if (m_AcqNumberParsing > FlexCapConstants.MAX_NUM_OF_ACQUISITIONS)
                throw new InvalidDataException("Acquisition number is out of range");

            //update NumberOfActions and initialize number of analysis steps when stepNum==1;
            m_NumberOfAcquisitions.Value = m_AcqNumberParsing;
            // Each acquisition starts with one step, and the analysis lines that follow raise the
            // count.
            m_NumberOfAnalysisSteps[m_AcqNumberParsing - 1].Value = 1;

            try
            {
                ListSequencerRadioStandard radioStd = FlexCapRegexPattern.Parse(acqGroups, "RadioStd", ListSequencerRadioStandard.DEFAULT);
                ListSequencerRadioBand radioBand = FlexCapRegexPattern.Parse(acqGroups, "Band", ListSequencerRadioBand.Custom);
                RadioDevice radioDevice = FlexCapRegexPattern.Parse(acqGroups, "Device", RadioDevice.MS);
                double chanFreq;
                // Custom bands store hertz but files carry MHz, so the value is scaled by 1e6.
                // Other bands carry a channel number that is used as is.
                if (radioBand == ListSequencerRadioBand.Custom)
                    chanFreq = FlexCapRegexPattern.Parse(acqGroups, "ChanFreq", 0.0) * 1e6;
                else
                    chanFreq = FlexCapRegexPattern.Parse(acqGroups, "ChanFreq", 0.0);
                int averagenum = FlexCapRegexPattern.Parse(acqGroups, "Average", 1);
                double pkpower = FlexCapRegexPattern.Parse(acqGroups, "PeakPwr", 0.0);
                ListSequencerInstrumentGain instGain = FlexCapRegexPattern.Parse(acqGroups, "InstGain", ListSequencerInstrumentGain.Middle);
                // File times are in milliseconds. Dividing by 1e3 gives seconds, rounded to 9
                // decimal places, a resolution of one nanosecond. Example: 0.577 ms becomes
                // 0.000577 s.
                double duration = Math.Round(FlexCapRegexPattern.Parse(acqGroups, "Duration", 0.0) / 1e3, 9);
                double transTime = Math.Round(FlexCapRegexPattern.Parse(acqGroups, "Transistion", 0.0) / 1e3, 9);
                ListSequencerTriggerInput triggerType = FlexCapRegexPattern.Parse(acqGroups, "InputTriggerType", ListSequencerTriggerInput.Free);
                double triggerLevel = FlexCapRegexPattern.Parse(acqGroups, "TriggerLevel", 0.0);
                double triggerDelay = Math.Round(FlexCapRegexPattern.Parse(acqGroups, "TriggerDelay", 0.0) / 1e3, 9);
                ListSequencerTriggerOutput outputTrigType = FlexCapRegexPattern.Parse(acqGroups, "OutputTriggerType", ListSequencerTriggerOutput.None);
                // The defaults for these later columns come from the Active registers'
                // DefaultValue.
                double attn = FlexCapRegexPattern.Parse(acqGroups, "ElecAtten", m_AcqActiveElecAtten.DefaultValue);
                bool mpaPreamp = FlexCapRegexPattern.Parse(acqGroups, "MPAdapterPreamp", m_AcqActiveMPAdapterPreamp.DefaultValue);
                MultiportAdapterInputPort adapterInputPort = FlexCapRegexPattern.Parse(acqGroups, "MPAdapterInputPort", (MultiportAdapterInputPort)m_AcqActiveMPAdapterInputPort.DefaultValue);
                ListSequencerCooperationType cooperationType = FlexCapRegexPattern.Parse(acqGroups, "CooperationType", (ListSequencerCooperationType)m_AcqActiveCooperationType.DefaultValue);
                RfInputPort portnum = FlexCapRegexPattern.Parse(acqGroups, "AcqSignalInputPort", (RfInputPort)m_AcqActiveSignalInputPort.DefaultValue);

                IFlexCaptureMeasurement flexCapMeas = InstrumentServiceProvider.GetService<IFlexCaptureMeasurement>();

                flexCapMeas.AcquisitionSetupCmd(m_AcqNumberParsing, radioStd, radioBand, radioDevice, chanFreq, averagenum, pkpower,
                                                                                    instGain, transTime, duration,
                                                                                    triggerType, triggerLevel, triggerDelay, outputTrigType,
                                                                                    attn, adapterInputPort, mpaPreamp, cooperationType, portnum, true);
            }
            catch (ArgumentException e)
            {
                // An ArgumentException from parsing or from the setup command is rethrown as
                // InvalidDataException with the same message, so the import surfaces a single
                // exception type.
                throw new InvalidDataException(e.Message);
            }
            return;
        }

        private static void AnalyzerAnalysisRead(GroupCollection analysisGroups)
        {
            // Step lines are applied only when the current acquisition is Primary or Slave. For
            // any other cooperation type they are ignored and that acquisition's steps stay as
            // they are.
            ListSequencerCooperationType cooperationType = (ListSequencerCooperationType)m_AcqCooperationType[m_AcqNumberParsing - 1].Value;
            if (cooperationType != ListSequencerCooperationType.Primary && cooperationType != ListSequencerCooperationType.Slave)
                return ;

            // Steps follow the same numbering rule as acquisitions: 1, or one above the current
            // count. Example: with 1 step, step 2 is accepted and step 4 throws.
            int stepNumParsing = int.Parse(analysisGroups["AnalysisStepNum"].Value);
            if (m_NumberOfAnalysisSteps[m_AcqNumberParsing - 1].Value != (stepNumParsing - 1) && stepNumParsing != 1)
                throw new InvalidDataException("Analysis steps are out of sequence");

            m_NumberOfAnalysisSteps[m_AcqNumberParsing - 1].Value = stepNumParsing;

            // Offset and interval use the same millisecond-to-second conversion as acquisition
            // times. The bitmap default 1 is the Basic Transmit Power bit in UpdateMeasStates.
            double offset = Math.Round(FlexCapRegexPattern.Parse(analysisGroups, "Offset", 0.0) / 1e3, 9);
            double interval = Math.Round(FlexCapRegexPattern.Parse(analysisGroups, "Interval", 0.0) / 1e3, 9);
            int bitmap = FlexCapRegexPattern.Parse(analysisGroups, "Bitmap", 1);
            double exppower = FlexCapRegexPattern.Parse(analysisGroups, "ExpPower", 0.0);

            IFlexCaptureMeasurement flexCapMeas = InstrumentServiceProvider.GetService<IFlexCaptureMeasurement>();

            // The step count is raised before the setup command, so the command addresses a step
            // that already exists in the count.
            flexCapMeas.AnalysisStepSetupCmd(m_AcqNumberParsing, stepNumParsing, offset, interval, bitmap, exppower, true);

            return;
        }

        /// <summary>
        /// Builds a 2048-slot table with 1.0 at the slot of each code channel of a standard test
        /// model and 0.0 elsewhere. Slots are grouped by code level, and each level's block starts
        /// at GetLevelOffset.
        /// </summary>
        public static float[] GetStandardActiveFlagUserEntryV(TestModelWcdmaBsType symbolBoundary, int minCodeLevel)
        {
            int arraySize = 2048;
            float[] actFlags = new float[arraySize];
            int numOfChan;
            TestModelConfig3GPPType testModelType;
            OvsfCodeStruct3gppDownlink[] ovsfCodeInfo;
            int levelOffset;


            for (int i = 0; i < arraySize; i++)
            {
                actFlags[i] = 0.0f;
            }

            // None and Custom have no standard channel list, so they return the all-zero table.
            if (symbolBoundary == TestModelWcdmaBsType.None ||
                symbolBoundary == TestModelWcdmaBsType.Custom)
            {
                return actFlags;
            }

            testModelType = GetStandardTestModelId(symbolBoundary);
            // Home base station test models come from a separate table in the standard data.
            if (!IsHomeBSTestModel(testModelType))
            {
                ovsfCodeInfo = TestModelStandardData3gpp.ReferTestModelDownlink(testModelType, out numOfChan);
            }
            else
            {
                ovsfCodeInfo = TestModelStandardData3gpp.ReferTestModelDownlinkHomeBS(testModelType, out numOfChan);
            }

            for (int i = 0; i < numOfChan; i++)
            {
                // Example: minCodeLevel 2 and symbol rate 30000 give code level 7 and offset 4 + 8
                // + 16 + 32 + 64 = 124, so code number 5 sets slot 129.
                levelOffset = GetLevelOffset(ovsfCodeInfo[i].symbolRate, minCodeLevel);
                int arrayIndex = levelOffset + ovsfCodeInfo[i].codeNumber;
                actFlags[arrayIndex] = 1.0f;
            }
            return actFlags;
        }

        /// <summary>
        /// Maps each test model choice to the test model type of the same name. Any value without a
        /// case, including None and Custom, yields TM1w16Dpch.
        /// </summary>
        public static TestModelConfig3GPPType GetStandardTestModelId(TestModelWcdmaBsType symbolBoundary)
        {
            TestModelConfig3GPPType type = TestModelConfig3GPPType.TM1w16Dpch;

            switch (symbolBoundary)
            {
                case TestModelWcdmaBsType.TM1w16Dpch:
                    type = TestModelConfig3GPPType.TM1w16Dpch;
                    break;
                case TestModelWcdmaBsType.TM1w16DpchwSccpch:
                    type = TestModelConfig3GPPType.TM1w16DpchwSccpch;
                    break;
                case TestModelWcdmaBsType.TM1w32Dpch:
                    type = TestModelConfig3GPPType.TM1w32Dpch;
                    break;
                case TestModelWcdmaBsType.TM1w32DpchwSccpch:
                    type = TestModelConfig3GPPType.TM1w32DpchwSccpch;
                    break;
                case TestModelWcdmaBsType.TM1w64Dpch:
                    type = TestModelConfig3GPPType.TM1w64Dpch;
                    break;
                case TestModelWcdmaBsType.TM1w64DpchwSccpch:
                    type = TestModelConfig3GPPType.TM1w64DpchwSccpch;
                    break;
                case TestModelWcdmaBsType.TM1w4DpchwSccpch:
                    type = TestModelConfig3GPPType.TM1w4DpchwSccpch;
                    break;
                case TestModelWcdmaBsType.TM1w8DpchwSccpch:
                    type = TestModelConfig3GPPType.TM1w8DpchwSccpch;
                    break;
                case TestModelWcdmaBsType.TM2:
                    type = TestModelConfig3GPPType.TM2;
                    break;
                case TestModelWcdmaBsType.TM2wSccpch:
                    type = TestModelConfig3GPPType.TM2wSccpch;
                    break;
                case TestModelWcdmaBsType.TM3w16Dpch:
                    type = TestModelConfig3GPPType.TM3w16Dpch;
                    break;
                case TestModelWcdmaBsType.TM3w16DpchwSccpch:
                    type = TestModelConfig3GPPType.TM3w16DpchwSccpch;
                    break;
                case TestModelWcdmaBsType.TM3w32Dpch:
                    type = TestModelConfig3GPPType.TM3w32Dpch;
                    break;
                case TestModelWcdmaBsType.TM3w32DpchwSccpch:
                    type = TestModelConfig3GPPType.TM3w32DpchwSccpch;
                    break;
                case TestModelWcdmaBsType.TM3w4DpchwSccpch:
                    type = TestModelConfig3GPPType.TM3w4DpchwSccpch;
                    break;
                case TestModelWcdmaBsType.TM3w8DpchwSccpch:
                    type = TestModelConfig3GPPType.TM3w8DpchwSccpch;
                    break;
                case TestModelWcdmaBsType.TM4:
                    type = TestModelConfig3GPPType.TM4;
                    break;
                case TestModelWcdmaBsType.TM4wCpich:
                    type = TestModelConfig3GPPType.TM4wCpich;
                    break;
                case TestModelWcdmaBsType.TM5Hspdsch2:
                    type = TestModelConfig3GPPType.TM5Hspdsch2;
                    break;
                case TestModelWcdmaBsType.TM5Hspdsch4:
                    type = TestModelConfig3GPPType.TM5Hspdsch4;
                    break;
                case TestModelWcdmaBsType.TM5Hspdsch8:
                    type = TestModelConfig3GPPType.TM5Hspdsch8;
                    break;
                case TestModelWcdmaBsType.TM5Dpch4:
                    type = TestModelConfig3GPPType.TM5Dpch4;
                    break;
                case TestModelWcdmaBsType.TM6Hspdsch8:
                    type = TestModelConfig3GPPType.TM6Hspdsch8;
                    break;
                case TestModelWcdmaBsType.TM6Dpch4:
                    type = TestModelConfig3GPPType.TM6Dpch4;
                    break;
            }

            return type;
        }

        /// <summary>
        /// True for the six test models read from the home base station table: the 4- and 8-channel
        /// TM1 and TM3 variants, and the TM5 and TM6 Dpch4 types.
        /// </summary>
        public static bool IsHomeBSTestModel(TestModelConfig3GPPType testModelType)
        {
            if (testModelType == TestModelConfig3GPPType.TM1w4DpchwSccpch ||
                testModelType == TestModelConfig3GPPType.TM1w8DpchwSccpch ||
                testModelType == TestModelConfig3GPPType.TM3w4DpchwSccpch ||
                testModelType == TestModelConfig3GPPType.TM3w8DpchwSccpch ||
                testModelType == TestModelConfig3GPPType.TM5Dpch4 ||
                testModelType == TestModelConfig3GPPType.TM6Dpch4)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static float[] GetCustomActiveFlagUserEntryV(DataDictionary WCDMA_dataDictionary, bool isBase, int minCodeLevel)
        {
            int arraySize = 2048;
            float[] actFlags = new float[arraySize];
            int numOfActiveChan;
            int customChannel_codeNumber;
            int customChannel_symbolRate;
            int customChannel_iqPhase;
            int levelOffset;

            for (int i = 0; i < arraySize; i++)
            {
                actFlags[i] = (float)0.0;
            }
            // For a base station the channel count and the symbol rate and code number lists are
            // read from the BTS entries.
            if (isBase)
            {
                numOfActiveChan = DDUtil.ExtractIntVal(WCDMA_dataDictionary, "Number Of Custom Active Channels BTS");
                for (int i = 0; (i < numOfActiveChan); i++)
                {
                    customChannel_symbolRate = (WCDMA_dataDictionary.SafeGet<IIntParameterArray>("Custom Active Ch List SymbolRate BTS"))[i].Value;
                    customChannel_codeNumber = (WCDMA_dataDictionary.SafeGet<IIntParameterArray>("Custom Active Ch List CodeNumber BTS"))[i].Value;

                    levelOffset = GetLevelOffset(customChannel_symbolRate, minCodeLevel);
                    int arrayIndex = levelOffset + customChannel_codeNumber;
                    actFlags[arrayIndex] = (float)1.0;
                }
            }
            else
            {
                numOfActiveChan = DDUtil.ExtractIntVal(WCDMA_dataDictionary, "Number Of Custom Active Channels BTS");
                for (int i = 0; (i < numOfActiveChan); i++)
                {
                    customChannel_symbolRate = (WCDMA_dataDictionary.SafeGet<IIntParameterArray>("Custom Active Ch List Symbol Rate MS"))[i].Value;
                    customChannel_codeNumber = (WCDMA_dataDictionary.SafeGet<IIntParameterArray>("Custom Active Ch List Code Number MS"))[i].Value;
                    customChannel_iqPhase = (WCDMA_dataDictionary.SafeGet<IIntParameterArray>("Custom Active Ch List IQ Phase MS"))[i].Value;

                    int Q = ((TestModelEntryIqPhaseType)customChannel_iqPhase == TestModelEntryIqPhaseType.IPH) ? 0 : 1;
                    levelOffset = 2 * GetLevelOffset(customChannel_symbolRate, minCodeLevel);
                    int arrayIndex = levelOffset + (2 * customChannel_codeNumber) + Q;
                    actFlags[arrayIndex] = (float)1.0;
                }
            }

            return actFlags;
        }

        /// <summary>
        /// Each halving of the symbol rate raises the code level by one, from 1920000 at level 1 to
        /// 7500 at level 9. Unlisted rates fall back to level 8, the same level as 15000.
        /// </summary>
        private static int GetCodeLevel(int symbolRate)
        {
            int codeLevel;
            switch (symbolRate)
            {
                case 7500:
                    codeLevel = 9;
                    break;
                case 15000:
                    codeLevel = 8;
                    break;
                case 30000:
                    codeLevel = 7;
                    break;
                case 60000:
                    codeLevel = 6;
                    break;
                case 120000:
                    codeLevel = 5;
                    break;
                case 240000:
                    codeLevel = 4;
                    break;
                case 480000:
                    codeLevel = 3;
                    break;
                case 960000:
                    codeLevel = 2;
                    break;
                case 1920000:
                    codeLevel = 1;
                    break;
                default:
                    codeLevel = 8;
                    break;
            }

            return codeLevel;
        }

        /// <summary>
        /// The spreading factor doubles with each level. Example: level 8 gives 1 &lt;&lt; 8 = 256.
        /// </summary>
        private static int GetSpreadingFactor(int codeLevel)
        {
            return 1 << codeLevel;
        }

        /// <summary>
        /// Adds the spreading factors of every level from minCodeLevel up to, but not including,
        /// the channel's level; that sum is where the level's block starts in the flag tables.
        /// Example: minCodeLevel 1 and rate 240000, which is level 4, give 2 + 4 + 8 = 14.
        /// </summary>
        public static int GetLevelOffset(int symbolRate, int minCodeLevel)
        {
            int levelOffset = 0;
            int codeLevel = GetCodeLevel(symbolRate);
            // A level equal to minCodeLevel gives 0 here. A level below it also gives 0, because
            // the loop below never runs.
            if (codeLevel == minCodeLevel)
            {
                levelOffset = 0;
            }
            else
            {
                int spreadingCode = 0;
                for (int levelIndex = minCodeLevel; (levelIndex < codeLevel); levelIndex++)
                {
                    spreadingCode = GetSpreadingFactor(levelIndex);
                    levelOffset += spreadingCode;
                }
            }
            return levelOffset;
        }

        /// <summary>
        /// Returns the uplink slot format as text. DPCCH with formats 0 to 5 gives that digit.
        /// DPCCH with Auto keeps the starting "0", and any other DPCCH format throws. PRACH message
        /// gives "1", and every other sync type gives "0".
        /// </summary>
        public static string GetSlotFormatInText(DataDictionary dataDictionary, string syncTypekey, string slotFormatKey)
        {
            string slotFormatText = "0";
            DemodSyncTypeMs syncTypeMs = (DemodSyncTypeMs)DDUtil.ExtractEnumVal(dataDictionary, syncTypekey);
            SlotFormatType slotFormat = (SlotFormatType)DDUtil.ExtractEnumVal(dataDictionary, slotFormatKey);
            // The slot format is read for every sync type but only used in the DPCCH case.
            switch (syncTypeMs)
            {
                case DemodSyncTypeMs.DPCCH:
                    switch (slotFormat)
                    {
                        case SlotFormatType.SLOT_FORMAT_AUTO:
                            break;
                        case SlotFormatType.SLOT_FORMAT0:
                            slotFormatText = "0";
                            break;
                        case SlotFormatType.SLOT_FORMAT1:
                            slotFormatText = "1";
                            break;
                        case SlotFormatType.SLOT_FORMAT2:
                            slotFormatText = "2";
                            break;
                        case SlotFormatType.SLOT_FORMAT3:
                            slotFormatText = "3";
                            break;
                        case SlotFormatType.SLOT_FORMAT4:
                            slotFormatText = "4";
                            break;
                        case SlotFormatType.SLOT_FORMAT5:
                            slotFormatText = "5";
                            break;
                        default:
                            throw new Exception("WcdmaRho:GetSlotFormatInText(): Unexpected syncTypeMs.");
                    }
                    break;
                case DemodSyncTypeMs.PRACH_MESSAGE:
                    slotFormatText = "1";
                    break;
            }

            return slotFormatText;
        }

        /// <summary>
        /// Auto mode reports 16 in place of a stored signature number. Otherwise the stored value
        /// is returned.
        /// </summary>
        public static int GetPrachPreambleSignature(DataDictionary WCDMA_dataDictionary)
        {
            int prachPreambleSignature = DDUtil.ExtractIntVal(WCDMA_dataDictionary, KeyStrings.PreambleSignature);
            bool prachPreambleSignatureAuto = DDUtil.ExtractBoolVal(WCDMA_dataDictionary, KeyStrings.PreambleSignatureAuto);

            int value;
            if (prachPreambleSignatureAuto)
            {
                value = 16;
            }
            else
            {
                value = prachPreambleSignature;
            }
            return value;
        }

        /// <summary>
        /// DPCCH becomes AUTO_SLOT_FORMAT when the dictionary's slot format is Auto and DPCCH
        /// otherwise. PRACH message maps directly, and every other sync type falls back to DPCCH.
        /// The slot format is read only in the DPCCH case.
        /// </summary>
        public static NextBopSyncModeUplinkType SyncTypeIdForMacUplink(DataDictionary WCDMA_dataDictionary, DemodSyncTypeMs syncType)
        {
            if (syncType == DemodSyncTypeMs.DPCCH)
            {
                SlotFormatType slotFormat = (SlotFormatType)DDUtil.ExtractEnumVal(WCDMA_dataDictionary,
                                                                            KeyStrings.SlotFormat);
                if (slotFormat == SlotFormatType.SLOT_FORMAT_AUTO)
                {
                    return NextBopSyncModeUplinkType.AUTO_SLOT_FORMAT;
                }
                else
                {
                    return NextBopSyncModeUplinkType.DPCCH;
                }
            }
            else if (syncType == DemodSyncTypeMs.PRACH_MESSAGE)
            {
                return NextBopSyncModeUplinkType.PRACH_MESSAGE;
            }
            else
            {
                return NextBopSyncModeUplinkType.DPCCH;
            }
        }

        /// <summary>
        /// Base stations start at code level 2. A mobile starts at level 1 only with HSDPA, and at
        /// level 2 otherwise. Level 1 matches the 1920000 symbol rate in GetCodeLevel.
        /// </summary>
        public static int MinSpreadingCodeLevel(bool isBase, bool isHsdpaEnable)
        {
            int minCodeLevel;
            if (isBase)
            {
                minCodeLevel = 2;
            }
            else if (isHsdpaEnable)
            {
                minCodeLevel = 1;
            }
            else
            {
                minCodeLevel = 2;
            }
            return minCodeLevel;
        }

        /// <summary>
        /// Highest code level: 9 for a base station, which is the 7500 rate in GetCodeLevel, and 8
        /// for a mobile.
        /// </summary>
        public static int MaxSpreadingCodeLevel(bool isBase)
        {
            int maxCodeLevel;
            if (isBase)
            {
                maxCodeLevel = 9;
            }
            else
            {
                maxCodeLevel = 8;
            }
            return maxCodeLevel;
        }

        /// <summary>
        /// True only when the dictionary's radio device is BTS.
        /// </summary>
        public static bool IsBase(IDataDictionary data)
        {
            RadioDevice device = (RadioDevice)DDUtil.ExtractEnumVal(data, KeyStrings.RadioDevice);

            bool isBase = device == RadioDevice.BTS ? true : false;

            return isBase;
        }

        /// <summary>
        /// HSDPA counts as enabled only when the dictionary flag is set and the platform database
        /// holds a true license entry. A missing entry counts as unlicensed, and a null database is
        /// reported through the debug assert.
        /// </summary>
        public static bool IsHsdpaEnabled(IDataDictionary data)
        {
            Hashtable pdb = (Hashtable)data[KeyStrings.PlatformDatabase];
            if (pdb == null)
                AssertUtil.DebugAssert("SequenceAnalyzer", false, "Platform DB instance is null in method IsHsdpaEnabled");

            // The flag is read before the license, and the two are combined with a logical AND.
            bool enable = DDUtil.ExtractBoolVal(data, "Hsdpa Enable");
            bool license = false;
            if (pdb.Contains(InstrumentData.KeyNames.HSDPA_LICENSE_PDV_KEY))
                license = (bool)pdb[InstrumentData.KeyNames.HSDPA_LICENSE_PDV_KEY];
            enable &= license;

            return enable;
        }

        /// <summary>
        /// CPICH_A2 and STTD both map to SUPPORT_SPECIAL_PATTERN. PCPICH and any unlisted sync type
        /// map to PCPICH.
        /// </summary>
        public static NextBopSyncModeDownlinkType SyncTypeIdForMacDownlink(DemodSyncTypeBs syncType)
        {
            if (syncType == DemodSyncTypeBs.PCPICH)
                return NextBopSyncModeDownlinkType.PCPICH;
            else if (syncType == DemodSyncTypeBs.CPICH_A2 || syncType == DemodSyncTypeBs.STTD)
            {
                return NextBopSyncModeDownlinkType.SUPPORT_SPECIAL_PATTERN;
            }
            else if (syncType == DemodSyncTypeBs.SCH)
            {
                return NextBopSyncModeDownlinkType.SCH;
            }
            else if (syncType == DemodSyncTypeBs.SYMBOL_BASED)
            {
                return NextBopSyncModeDownlinkType.SYMBOL_BASED;
            }
            else if (syncType == DemodSyncTypeBs.TSTD_SCH_A1)
            {
                return NextBopSyncModeDownlinkType.TSTD_SCH_A1;
            }
            else if (syncType == DemodSyncTypeBs.TSTD_SCH_A2)
            {
                return NextBopSyncModeDownlinkType.TSTD_SCH_A2;
            }
            else
            {
                return NextBopSyncModeDownlinkType.PCPICH;
            }
        }

        /// <summary>
        /// <para>formated frequency (e.g 1.841750 GHz)</para>
        /// </summary>
        /// <returns></returns>
        public static String FormatFrequency(int acquisition, int decimalPlaces)
        {
            // acquisition is a zero-based index here, unlike GetRadioBand, which takes a one-based
            // number. The engineering formatter's A specifier takes decimalPlaces as its
            // precision, and "Hz" is appended. Example: 3 builds the format "{0:A3}Hz".
            IFormatProvider format = Agilent.TMFrameworkInternal.EngineeringFormatter.Default;
            string formatString = "{0:A" + decimalPlaces.ToString("0") + "}Hz";
            return String.Format(format, formatString, m_AcqFrequency[acquisition].Value);
        }

        /// <summary>
        /// <para>formated frequency (e.g 1.841750 GHz)</para>
        /// </summary>
        /// <returns></returns>
        public static String FormatFrequency(double freq, int decimalPlaces)
        {
            // Same formatting, for a frequency passed directly instead of read from an
            // acquisition.
            IFormatProvider format = Agilent.TMFrameworkInternal.EngineeringFormatter.Default;
            string formatString = "{0:A" + decimalPlaces.ToString("0") + "}Hz";
            return String.Format(format, formatString, freq);
        }


        /// <summary>
        /// To avoid potential error in read/write ListSequencerRadioBand to Dictionary.
        /// <para>the Dictionary.SaveToFile existing logic with not pass the enum value-name pairs to Xml fields. In this case read-back the Xml file to update Dictionary would failed</para>
        /// <para>Using RunSTell to save the list sequence to a file , so the get/set band parameter function is necessary for this workaround</para>
        /// </summary>
        /// <param name="currentAcquisition">current acquisition, note index+1</param>
        /// <returns>the active radio band of the acquisition</returns>
        public static ListSequencerRadioBand GetRadioBand(int currentAcquisition)
        {
            return (ListSequencerRadioBand)m_AcqBand[currentAcquisition - 1].Value;
        }

        /// <summary>
        /// To avoid potential error in read/write ListSequencerRadioBand to Dictionary.
        /// <para>the Dictionary.SaveToFile existing logic with not pass the enum value-name pairs to Xml fields. In this case read-back the Xml file to update Dictionary would failed</para>
        /// <para>Using RunSTell to save the list sequence to a file , so the get/set band parameter function is necessary for this workaround</para>
        /// </summary>
        /// <param name="currentAcquisition"> acquisition, note index+1</param>
        /// <param name="radioBand">set band for the specified acquisiiton</param>
        public static void SetRadioBand(int currentAcquisition, ListSequencerRadioBand radioBand)
        {
            m_AcqBand[currentAcquisition - 1].Value = radioBand;
        }

        /// <summary>
        /// For named bands, the channel is clamped to the channel plan's range for that band and
        /// device and then passed through CheckChannelNumberForBetweenRanges. For Custom the number
        /// is returned unchanged. Example: with a plan range of 100 to 200, 250 becomes 200 before
        /// the range check.
        /// </summary>
        public static int VerifyChannelNumber(int channelNum, ListSequencerRadioBand band, RadioDevice device)
        {
            if (band != ListSequencerRadioBand.Custom)
            {
                int min = ChannelPlan.Instance.MinChannelNumber(band.ToString(), device);
                int max = ChannelPlan.Instance.MaxChannelNumber(band.ToString(), device);

                if (channelNum > max)
                    channelNum = max;

                if (channelNum < min)
                    channelNum = min;

                // The band's name string is the key into the channel plan, so enum names must
                // match the plan's band names.
                channelNum = ChannelPlan.Instance.CheckChannelNumberForBetweenRanges(band.ToString(), channelNum, device);

            }

            return channelNum;
        }

        /// <summary>
        /// Builds the set of measurement bits a radio standard may use: the basic bits always,
        /// Basic EVM when ZigBee or Z-Wave is licensed, and the standard's own bits. Bits are
        /// combined by addition, so each enum value must be a distinct single bit. An unlisted
        /// standard throws ArgumentOutOfRangeException.
        /// </summary>
        private static int GetRadioStandardMeasBitMask(ListSequencerRadioStandard radioStandard)
        {
            int measBitMask = (int)ListSequencerMeasBitMap.BasicTransmitPower +
                              (int)ListSequencerMeasBitMap.BasicPhaseFreqError +
                              (int)ListSequencerMeasBitMap.BasicDiscretePAvT +
                              (int)ListSequencerMeasBitMap.BasicIqData +
                              (int)ListSequencerMeasBitMap.BasicPSD;

            // The licenses are checked on every call, so the mask follows the licenses installed
            // at that moment.
            if (isSeqAnZigBeeLicensed() ||
                isSeqAnZWaveLicensed())
            {
                measBitMask += (int)ListSequencerMeasBitMap.BasicEVM;
            }

            // DEFAULT stops at the basic bits and adds nothing standard-specific.
            // ContainsRadioStandardSpecificMeas relies on this.
            if (radioStandard == ListSequencerRadioStandard.DEFAULT)
                return measBitMask;

            if (radioStandard == ListSequencerRadioStandard.GSMEDGE ||
                radioStandard == ListSequencerRadioStandard.GSM)
            {
                measBitMask += (int)ListSequencerMeasBitMap.Pvt +
                                (int)ListSequencerMeasBitMap.Orfs +
                                (int)ListSequencerMeasBitMap.Pfer +
                                (int)ListSequencerMeasBitMap.EdgeEvm +
                                (int)ListSequencerMeasBitMap.LoopBackBER;
            }
            else if (radioStandard == ListSequencerRadioStandard.CDMA2K)
                measBitMask += (int)ListSequencerMeasBitMap.Acp +
                                (int)ListSequencerMeasBitMap.Sem +
                                (int)ListSequencerMeasBitMap.Obw +
                                (int)ListSequencerMeasBitMap.ModAcc +
                                (int)ListSequencerMeasBitMap.QpskEvm;
            else if (radioStandard == ListSequencerRadioStandard.EvDO)
                measBitMask += (int)ListSequencerMeasBitMap.Acp +
                                (int)ListSequencerMeasBitMap.Sem +
                                (int)ListSequencerMeasBitMap.Obw +
                                (int)ListSequencerMeasBitMap.ModAcc;
            else if (radioStandard == ListSequencerRadioStandard.WCDMA)
                measBitMask += (int)ListSequencerMeasBitMap.Acp +
                                (int)ListSequencerMeasBitMap.Sem +
                                (int)ListSequencerMeasBitMap.Obw +
                                (int)ListSequencerMeasBitMap.ModAcc +
                                (int)ListSequencerMeasBitMap.QpskEvm +
                                (int)ListSequencerMeasBitMap.Cdp +
                                (int)ListSequencerMeasBitMap.PhaseDiscon +
                                (int)ListSequencerMeasBitMap.LoopBackBER;
            else if (radioStandard == ListSequencerRadioStandard.LTE_FDD)
                measBitMask += (int)ListSequencerMeasBitMap.Acp +
                                (int)ListSequencerMeasBitMap.Sem +
                                (int)ListSequencerMeasBitMap.Obw +
                                (int)ListSequencerMeasBitMap.ModAcc;
            else if (radioStandard == ListSequencerRadioStandard.LTE_TDD)
                measBitMask += (int)ListSequencerMeasBitMap.Pvt +
                                (int)ListSequencerMeasBitMap.Acp +
                                (int)ListSequencerMeasBitMap.Sem +
                                (int)ListSequencerMeasBitMap.Obw +
                                (int)ListSequencerMeasBitMap.ModAcc;
            else if (radioStandard == ListSequencerRadioStandard.TDSCDMA)
                measBitMask += (int)ListSequencerMeasBitMap.Pvt +
                                (int)ListSequencerMeasBitMap.Acp +
                                (int)ListSequencerMeasBitMap.Sem +
                                (int)ListSequencerMeasBitMap.Obw +
                                (int)ListSequencerMeasBitMap.ModAcc +
                                (int)ListSequencerMeasBitMap.QpskEvm +
                                (int)ListSequencerMeasBitMap.Cdp +
                                (int)ListSequencerMeasBitMap.LoopBackBER;
            else if (radioStandard == ListSequencerRadioStandard.WLAN20)
            {
                measBitMask +=  (int)ListSequencerMeasBitMap.Sem +
                                (int)ListSequencerMeasBitMap.Obw +
                                (int)ListSequencerMeasBitMap.ModAcc;
                // MIMO EVM is allowed for WLAN only when both the input switch hardware and its
                // license are present. No error is posted from here.
                if (CheckSwitchMimoAvailable(false))
                {
                    measBitMask += (int)ListSequencerMeasBitMap.MimoEvm;
                }
            }
            else if (radioStandard == ListSequencerRadioStandard.BLUETOOTH)
                measBitMask +=  (int)ListSequencerMeasBitMap.Acp +
                                (int)ListSequencerMeasBitMap.Obw +
                                (int)ListSequencerMeasBitMap.ModAcc +
                                (int)ListSequencerMeasBitMap.BtIBSP +
                                (int)ListSequencerMeasBitMap.BtIBEM;
            else
                throw new ArgumentOutOfRangeException("The radio standard is out of range.");

            return measBitMask;
        }

        /// <summary>
        /// False when adding deltaAnalysisStepsCount to the current total would go past
        /// MAX_NUM_OF_ANALYSIS_STEPS. Reaching the maximum exactly is allowed, and a negative delta
        /// lowers the sum.
        /// </summary>
        public static bool CheckTotalAnalysisStepCount(int deltaAnalysisStepsCount)
        {
            bool withinMax = true;
            if (deltaAnalysisStepsCount + m_TotalAnalysisSteps.Value > FlexCapConstants.MAX_NUM_OF_ANALYSIS_STEPS)
            {
				withinMax = false;
			}

            return withinMax;
        }

        public static bool CheckMeasBitsAndRadioStandard(ListSequencerRadioStandard radioStandard,
                                                         int measBitMap)
        {
            bool correct = true;

            // check that there is no unexpected bit set in the meas bitmap
            int radioStandardMask = GetRadioStandardMeasBitMask(radioStandard);

            // Any bit outside the standard's mask fails. Example: a GSM acquisition with the ACP
            // bit fails, because ACP is not in the GSM mask. A zero bitmap always passes, and an
            // unlisted standard throws from the mask lookup.
            if ((measBitMap & (~radioStandardMask)) != 0)
                correct = false;

            return correct;
        }

        /// <summary>
        /// Lists the bands each standard accepts. Custom is accepted for every listed standard and
        /// is the only band allowed for DEFAULT, Bluetooth and WLAN20. An unlisted standard throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static bool CheckBandAndRadioStandard(ListSequencerRadioStandard radioStandard,
                                                     ListSequencerRadioBand radioBand)
        {
            bool correct = true;
            if (radioStandard == ListSequencerRadioStandard.EvDO ||
                radioStandard == ListSequencerRadioStandard.CDMA2K)
            {
                if (radioBand != ListSequencerRadioBand.CDMA_BC0 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC1 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC3 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC4 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC5 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC6 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC7 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC10 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC13 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC14 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC15 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC16 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC18 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC19 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC11 &&
                     radioBand != ListSequencerRadioBand.CDMA_BC12 &&
                     radioBand != ListSequencerRadioBand.Custom)
                    correct = false;
            }
            else if (radioStandard == ListSequencerRadioStandard.GSM ||
                     radioStandard == ListSequencerRadioStandard.GSMEDGE)
            {
                if (radioBand != ListSequencerRadioBand.PGSM &&
                    radioBand != ListSequencerRadioBand.EGSM &&
                    radioBand != ListSequencerRadioBand.DCS &&
                    radioBand != ListSequencerRadioBand.PCS &&
                    radioBand != ListSequencerRadioBand.RGSM &&
                    radioBand != ListSequencerRadioBand.GSM450 &&
                    radioBand != ListSequencerRadioBand.GSM480 &&
                    radioBand != ListSequencerRadioBand.GSM850 &&
                    radioBand != ListSequencerRadioBand.GSM750 &&
                    radioBand != ListSequencerRadioBand.TGSM810 &&
                    radioBand != ListSequencerRadioBand.Custom)
                    correct = false;
            }
            else if (radioStandard == ListSequencerRadioStandard.DEFAULT ||
                     radioStandard == ListSequencerRadioStandard.BLUETOOTH ||
                     radioStandard == ListSequencerRadioStandard.WLAN20)
            {
                // These standards are always entered as Custom frequencies.
                if (radioBand != ListSequencerRadioBand.Custom)
                    correct = false;
            }
            else if (radioStandard == ListSequencerRadioStandard.WCDMA)
            {
                if (radioBand != ListSequencerRadioBand.WCDMA_BandI &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandII &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandIII &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandIV &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandV &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandVI &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandVII &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandVIII &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandIX &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandX &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandXI &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandXII &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandXIII &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandXIV &&
                    radioBand != ListSequencerRadioBand.WCDMA_BandXIX &&
                    radioBand != ListSequencerRadioBand.Custom)
                    correct = false;
            }
            else if (radioStandard == ListSequencerRadioStandard.LTE_FDD)
            {
                if (radioBand != ListSequencerRadioBand.Custom &&
                    radioBand != ListSequencerRadioBand.LTE_Band1 &&
                    radioBand != ListSequencerRadioBand.LTE_Band2 &&
                    radioBand != ListSequencerRadioBand.LTE_Band3 &&
                    radioBand != ListSequencerRadioBand.LTE_Band4 &&
                    radioBand != ListSequencerRadioBand.LTE_Band5 &&
                    radioBand != ListSequencerRadioBand.LTE_Band6 &&
                    radioBand != ListSequencerRadioBand.LTE_Band7 &&
                    radioBand != ListSequencerRadioBand.LTE_Band8 &&
                    radioBand != ListSequencerRadioBand.LTE_Band9 &&
                    radioBand != ListSequencerRadioBand.LTE_Band10 &&
                    radioBand != ListSequencerRadioBand.LTE_Band11 &&
                    radioBand != ListSequencerRadioBand.LTE_Band12 &&
                    radioBand != ListSequencerRadioBand.LTE_Band13 &&
                    radioBand != ListSequencerRadioBand.LTE_Band14 &&
                    radioBand != ListSequencerRadioBand.LTE_Band17 &&
                    radioBand != ListSequencerRadioBand.LTE_Band18 &&
                    radioBand != ListSequencerRadioBand.LTE_Band19 &&
                    radioBand != ListSequencerRadioBand.LTE_Band20 &&
                    radioBand != ListSequencerRadioBand.LTE_Band21 &&
                    radioBand != ListSequencerRadioBand.LTE_Band22 &&
                    radioBand != ListSequencerRadioBand.LTE_Band23 &&
                    radioBand != ListSequencerRadioBand.LTE_Band24 &&
                    radioBand != ListSequencerRadioBand.LTE_Band25 &&
                    radioBand != ListSequencerRadioBand.LTE_Band26 &&
                    radioBand != ListSequencerRadioBand.LTE_Band28 &&
                    radioBand != ListSequencerRadioBand.LTE_Band29 &&
                    radioBand != ListSequencerRadioBand.LTE_Band30 &&
                    radioBand != ListSequencerRadioBand.LTE_Band31 &&
                    radioBand != ListSequencerRadioBand.LTE_Band65 &&
                    radioBand != ListSequencerRadioBand.LTE_Band66)
                    correct = false;
            }
            else if (radioStandard == ListSequencerRadioStandard.LTE_TDD)
            {
                if (radioBand != ListSequencerRadioBand.Custom &&
                    radioBand != ListSequencerRadioBand.LTE_Band33 &&
                    radioBand != ListSequencerRadioBand.LTE_Band34 &&
                    radioBand != ListSequencerRadioBand.LTE_Band35 &&
                    radioBand != ListSequencerRadioBand.LTE_Band36 &&
                    radioBand != ListSequencerRadioBand.LTE_Band37 &&
                    radioBand != ListSequencerRadioBand.LTE_Band38 &&
                    radioBand != ListSequencerRadioBand.LTE_Band39 &&
                    radioBand != ListSequencerRadioBand.LTE_Band40 &&
                    radioBand != ListSequencerRadioBand.LTE_Band41 &&
                    radioBand != ListSequencerRadioBand.LTE_Band42 &&
                    radioBand != ListSequencerRadioBand.LTE_Band43 &&
                    radioBand != ListSequencerRadioBand.LTE_Band44 &&
                    radioBand != ListSequencerRadioBand.LTE_Band45 &&
                    radioBand != ListSequencerRadioBand.LTE_Band46)
                    correct = false;
            }
            else if (radioStandard == ListSequencerRadioStandard.TDSCDMA)
            {
                if (radioBand != ListSequencerRadioBand.Custom &&
                    radioBand != ListSequencerRadioBand.TD_BandA &&
                    radioBand != ListSequencerRadioBand.TD_BandB &&
                    radioBand != ListSequencerRadioBand.TD_BandC &&
                    radioBand != ListSequencerRadioBand.TD_BandD &&
                    radioBand != ListSequencerRadioBand.TD_BandE &&
                    radioBand != ListSequencerRadioBand.TD_BandF)
                    correct = false;
            }
            else
            {
                throw new ArgumentOutOfRangeException("The radio standard is out of range.");
            }
            return correct;
        }

        /// <summary>
        /// Suffix appended to verification messages. Example: acquisition 2, step 3 gives ", Acq=2
        /// Step=3".
        /// </summary>
        public static string buildErrorString(int acqNumber, int analysisStep)
        {
            return ", Acq=" + acqNumber + " Step=" + analysisStep;
        }

        public static string buildErrorString(int acqNumber)
        {
            return ", Acq=" + acqNumber;
        }

        /// <summary>
        /// A Primary acquisition is returned as is. Any other type scans forward from sequence
        /// index currentAcq.AcquisitionNumber and returns the first acquisition flagged
        /// IsTheLastCooperatedAcquisition, or the last one scanned if none is flagged.
        /// </summary>
        public static AcquisitionDescriptor GetLastCooperatedAcquisition(SequenceDescriptor sequence, AcquisitionDescriptor currentAcq)
        {
            AcquisitionDescriptor returnAcq = null;

            if (currentAcq.CooperationType == ListSequencerCooperationType.Primary)
            {
                returnAcq = currentAcq;
            }
            else
            {
                // If the start index is already at or past the acquisition count, the loop does
                // not run and null is returned.
                for (int i = currentAcq.AcquisitionNumber; i < sequence.NumberOfAcquisitions; i++)
                {
                    returnAcq = sequence.Acquisition(i);
                    if (returnAcq.IsTheLastCooperatedAcquisition)
                        break;
                }
            }
            return returnAcq;
        }

        /// <summary>
        /// Checks the cooperation layout. Primary acquisitions stand alone; a Slave opens a group
        /// made of the acquisitions up to the next Slave or Primary; any other type found outside
        /// such a group is an error. The check stops at the first problem and posts one message.
        /// </summary>
        private static bool verifySequenceCooperations(SequenceDescriptor sequence)
        {
            bool ok = true;

            for (int i = 0; i < sequence.NumberOfAcquisitions && ok; i++)
            {
                AcquisitionDescriptor currentAcq = sequence.Acquisition(i);
                if (currentAcq.CooperationType != ListSequencerCooperationType.Primary)
                {
                    if (currentAcq.CooperationType == ListSequencerCooperationType.Slave)
                    {
                        int lowerCoopCount = 0;
                        int upperCoopCount = 0;
                        AcquisitionDescriptor lowerRangeAcq = null;
                        AcquisitionDescriptor upperRangeAcq = null;
                        AcquisitionDescriptor lowerSwitchMIMO = null;
                        AcquisitionDescriptor upperSwitchMIMO = null;

                        // j counts the group members scanned so far, so it is each member's
                        // zero-based position after the Slave.
                        int j = 0;
                        // The member scan ends at the next Slave or Primary, which is left for the
                        // outer loop.
                        for (int k = i + 1; k < sequence.NumberOfAcquisitions; k++)
                        {
                            AcquisitionDescriptor desc = sequence.Acquisition(k);
                            if (desc.CooperationType == ListSequencerCooperationType.Slave 
                                || desc.CooperationType == ListSequencerCooperationType.Primary)
                            {
                                break;
                            }
                            else if (desc.CooperationType == ListSequencerCooperationType.CooperatedSlave)
                            {
                                // Every CooperatedSlave member must come before the first
                                // CoolerationUpper member. Example: Slave, CooperatedSlave,
                                // CoolerationUpper passes; Slave, CoolerationUpper,
                                // CooperatedSlave fails.
                                if (upperCoopCount > 0)
                                {
                                    ok = false;
                                    m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify, "lower and upper cooperated acquisition is not in order." + buildErrorString(desc.AcquisitionNumber));
                                    break;

                                }
                                lowerCoopCount++;
                            }
                            else if (desc.CooperationType == ListSequencerCooperationType.CoolerationUpper)
                            {
                                upperCoopCount++;
                            }
                            else if (desc.CooperationType == ListSequencerCooperationType.CoolerationLowerFrequency)
                            {
                                // At most one CoolerationLowerFrequency member is allowed per
                                // group.
                                if (lowerRangeAcq != null)
                                {
                                    ok = false;
                                    m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify, "Redundant range acquisition is found." + buildErrorString(desc.AcquisitionNumber));
                                    break;
                                }
                                lowerRangeAcq = desc;
                            }
                            else if (desc.CooperationType == ListSequencerCooperationType.CooperatedSwitchMIMO)
                            {
                                // A CooperatedSwitchMIMO member is taken as the first one at
                                // position 0 and as the second at position 1. A second one without
                                // a first fails the later check, and any at position 2 or beyond
                                // fails here. Example: Slave, SwitchMIMO, SwitchMIMO passes;
                                // adding a third fails as redundant.
                                if (lowerSwitchMIMO == null && j == 0)
                                {
                                    lowerSwitchMIMO = desc;
                                }
                                else if (upperSwitchMIMO == null && j == 1)
                                {
                                    upperSwitchMIMO = desc;
                                }
                                else if (lowerSwitchMIMO != null && upperSwitchMIMO != null && j >= 2)
                                {
                                    ok = false;
                                    m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify, "Redundant SwitchMIMO acquisition is found." + buildErrorString(desc.AcquisitionNumber));
                                    break;
                                }
                                else
                                {
                                    ok = false;
                                    m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify, "Invalid SwitchMIMO cooperated acquisition configuration.");
                                    break;
                                }
                            }
                            j++;
                        }

                        if (!ok)
                            break;

                        // A Slave with no CooperatedSlave, CoolerationUpper,
                        // CoolerationLowerFrequency or first SwitchMIMO member after it fails.
                        if (lowerCoopCount == 0 && upperCoopCount == 0 && lowerRangeAcq == null && lowerSwitchMIMO == null)
                        {
                            ok = false;
                            m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify, "Cannot find any cooperated acquisition." + buildErrorString(currentAcq.AcquisitionNumber));
                            break;
                        }

                        // Lower and upper members must pair up in count. Example: 2
                        // CooperatedSlave members with 1 CoolerationUpper member fail.
                        if (lowerCoopCount != upperCoopCount)
                        {
                            ok = false;
                            m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify, "lower and upper cooperated acquisition are mismatched." + buildErrorString(currentAcq.AcquisitionNumber));
                            break;
                        }

                        // At most 11 acquisitions are allowed counting the Slave, which is five
                        // pairs plus the Slave. Example: 3 lower and 3 upper give 7 and pass; 6
                        // and 6 give 13 and fail.
                        if ((lowerCoopCount + upperCoopCount + 1) > 11)
                        {
                            ok = false;
                            m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify, "the count of lower and upper cooperated acquisition exceeds max limitation." + buildErrorString(currentAcq.AcquisitionNumber));
                            break;
                        }

                        // A SwitchMIMO at position 1 without one at position 0 is rejected here.
                        if ((lowerSwitchMIMO == null && (upperSwitchMIMO != null || upperRangeAcq != null))
                            || (upperSwitchMIMO == null && upperRangeAcq != null))
                        {
                            ok = false;
                            m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify, "Cannot find previous SwitchMIMO acquisition." + buildErrorString(currentAcq.AcquisitionNumber));
                            break;
                        }

                        // Skips the group's members. Together with the loop's own increment,
                        // scanning resumes at the Slave or Primary that ended the group. Example:
                        // a Slave at 2 with three members sets i to 5, and the next pass checks 6.
                        i += j;
                    }
                    else
                    {
                        // A member type reached here is not inside any group, because no Slave
                        // opened one before it.
                        ok = false;
                        m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify, "Cannot find Primary acquisition." + buildErrorString(currentAcq.AcquisitionNumber));
                        break;
                    }
                }
            }

            // A Video trigger is rejected on CooperatedSlave and CoolerationUpper acquisitions.
            // Primary, Slave, CoolerationLowerFrequency and SwitchMIMO acquisitions may use it.
            for (int i = 0; i < sequence.NumberOfAcquisitions && ok; i++ )
            {
                AcquisitionDescriptor acq = sequence.Acquisition(i);
                if (acq.TriggerSource == ListSequencerTriggerInput.Video && acq.CooperationType != ListSequencerCooperationType.Primary
                    && acq.CooperationType != ListSequencerCooperationType.Slave
                    && acq.CooperationType != ListSequencerCooperationType.CoolerationLowerFrequency
                    && acq.CooperationType != ListSequencerCooperationType.CooperatedSwitchMIMO)
                {
                    if (acq.CooperationType == ListSequencerCooperationType.CooperatedSlave
                        || acq.CooperationType == ListSequencerCooperationType.CoolerationUpper)
                    {
                        ok = false;
                        m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify, "Video trigger cannot work in Lower/Upper." + buildErrorString(acq.AcquisitionNumber));
                        break;
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// Compares a group member's settings with those of its lead acquisition, in a fixed order,
        /// and reports only the first field that differs. A null member passes.
        /// </summary>
        private static bool checkSettingsOfCooperations(AcquisitionDescriptor centerAcq, AcquisitionDescriptor cooperatedAcq)
        {
            bool corrected = true;
            if (cooperatedAcq != null)
            {
                string compError = null;

                // Doubles such as Peak Power and times are compared exactly, without tolerance.
                if (centerAcq.AverageCount != cooperatedAcq.AverageCount)
                {
                    corrected = false;
                    compError = "Average Number";
                }
                else if (centerAcq.RadioStandard != cooperatedAcq.RadioStandard)
                {
                    corrected = false;
                    compError = "Radio Standard";
                }
                else if (centerAcq.RadioBand != cooperatedAcq.RadioBand)
                {
                    corrected = false;
                    compError = "Radio Band";
                }
                else if (centerAcq.RadioDevice != cooperatedAcq.RadioDevice)
                {
                    corrected = false;
                    compError = "Radio Device";
                }
                else if (centerAcq.PeakPower != cooperatedAcq.PeakPower)
                {
                    corrected = false;
                    compError = "Peak Power";
                }
                else if (centerAcq.InputGain != cooperatedAcq.InputGain)
                {
                    corrected = false;
                    compError = "Instrument Gain";
                }
                else if (centerAcq.TransitionTime != cooperatedAcq.TransitionTime)
                {
                    corrected = false;
                    compError = "Transition Time";
                }
                else if (centerAcq.AcquisitionDuration != cooperatedAcq.AcquisitionDuration)
                {
                    corrected = false;
                    compError = "Acquisition Duration Time";
                }
                else if (centerAcq.TriggerLevel != cooperatedAcq.TriggerLevel)
                {
                    corrected = false;
                    compError = "Video Trigger Level";
                }
                else if (centerAcq.TriggerDelay != cooperatedAcq.TriggerDelay)
                {
                    corrected = false;
                    compError = "Input Trigger Delay";
                }
                else if (centerAcq.OutputTrigger != cooperatedAcq.OutputTrigger)
                {
                    corrected = false;
                    compError = "Output Trigger";
                }
                else if (centerAcq.MPAdapterInputPort != cooperatedAcq.MPAdapterInputPort)
                {
                    corrected = false;
                    compError = "MPA Input Port";
                }
                else if (centerAcq.MPAdapterPreamp != cooperatedAcq.MPAdapterPreamp)
                {
                    corrected = false;
                    compError = "MPA Pre-Amplifier";
                }

                if (compError != null)
                {
                    corrected = false;
                    m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                        compError + " is not the same as Primary acquisition" + buildErrorString(cooperatedAcq.AcquisitionNumber));
                }
            }

            return corrected;
        }
		
        /// <summary>
        /// Runs the blocking checks in order. Each one is guarded by the running result, so once
        /// one fails the rest are skipped and post no messages.
        /// </summary>
        public static bool verifyErrorsToAbort(SequenceDescriptor sequence)
        {
            bool allErrorsCleared = true;

            //  191 - verify that the acquisition duration time is not less than the offset plus the interval for any step
            allErrorsCleared = allErrorsCleared && verifyOffsetPlusIntervalLessThanAcqTime(sequence);

            //   79 - verify that the Discrete PAvT analysis step is all by itself
            allErrorsCleared = allErrorsCleared && verifyAnalysisOnlyHasBasicPAvT(sequence);

            //   136 - verify the PAvT (basic) measurement time does not exceed the analysis step time
            allErrorsCleared = allErrorsCleared && verifyBasicPAvTMeasTimeLessThanAnalysisTime(sequence);

            allErrorsCleared = allErrorsCleared && verifySequenceCooperations(sequence);

            //	700 - verify BlueTooth IBEM & IBSP measurements are only for BlueTooth
            allErrorsCleared = allErrorsCleared && verifyBluetoothOnlyHasSpectrumMeas(sequence);

            //	verify Basic EVM measurements are licensed
            allErrorsCleared = allErrorsCleared && verifyBasicEvmMeasAvailability(sequence);

            // The radio standard check is added only when the BTS license is present without the
            // MS license.
            bool btsLicensed = BriroDor.MAC.Utilities.CheckSequenceAnalyzerLicense(SequenceAnalyzerType.BTS);
            bool msLicensed = BriroDor.MAC.Utilities.CheckSequenceAnalyzerLicense(SequenceAnalyzerType.MS);
            if (btsLicensed && !msLicensed)
            {
                allErrorsCleared = allErrorsCleared && verifyBtsRadioStandard(sequence);
            }
            
            return allErrorsCleared;
		}

        /// <summary>
        /// Uses the same chained pattern for the device, averaging and RF envelope checks. An
        /// IQ-data averaging case posts only a warning and does not fail.
        /// </summary>
        public static bool verifyCommonErrors(SequenceDescriptor sequence)
        {
            bool allErrorsCleared = true;

            //   80 - verify that basic radio device type is valid
            allErrorsCleared = allErrorsCleared && verifyRadioDeviceType(sequence);

            //   82 - verify that the measurements with indicated measurement bits are not being averaged (basic discrete PAvT).
            allErrorsCleared = allErrorsCleared && verifyMeasurementsNotAveraged(sequence);

            //804 - Basic iq data is required for rf envelope
            allErrorsCleared = allErrorsCleared && verifyBasicIQDataRfEnvelope();

            return allErrorsCleared;
        }

        /// <summary>
        /// Reads each acquisition's radio standard from the dictionary array and takes the
        /// acquisition number for messages from the sequence descriptor at the same index. 1xEV-DO
        /// and CDMA2K post an error and set the measurement error status bit. WLAN20 is accepted.
        /// Bluetooth is accepted only for one particular instrument product family.
        /// </summary>
        static bool verifyBtsRadioStandard(SequenceDescriptor sequence)
        {
            bool noErrors = true;

            ISystemApplication sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            Keysight.SA.InstConfInterfaces.ProductFamilyEnum productFamily = sysApp.ProductFamily;

            for (int index = 0; index < m_NumberOfAcquisitions.Value; index++)
            {
                AcquisitionDescriptor acq = sequence.Acquisition(index);

                switch ((ListSequencerRadioStandard)m_AcqRadioStandard[index].Value)
                {
                    case ListSequencerRadioStandard.EvDO:
                        m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                           "Radio Standard 1xEV-DO not supported" + buildErrorString(acq.AcquisitionNumber));
                        PublishMeasurementErrorStatus();
                        noErrors = false;
                        break;
                    case ListSequencerRadioStandard.CDMA2K:
                        m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                            "Radio Standard CDMA2K not supported" + buildErrorString(acq.AcquisitionNumber));
                        PublishMeasurementErrorStatus();
                        noErrors = false;
                        break;
                    case ListSequencerRadioStandard.WLAN20:
                        noErrors = true;
                        break;
                    case ListSequencerRadioStandard.BLUETOOTH:
                        // Outside that product family, Bluetooth posts an error and sets the
                        // status bit, like the unsupported standards above.
                        if (LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.PXA)
                            noErrors = true;
                        else
                        {
                            m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                            "Radio Standard Bluetooth not supported" + buildErrorString(acq.AcquisitionNumber));
                            PublishMeasurementErrorStatus();
                            noErrors = false;
                        }

                        break;
                    // Unlisted standards, such as WCDMA and LTE, clear the message line and the
                    // measurement error bit.
                    default:
                        m_messageService.ClearMsgLine();
                        ClearMeasurementErrorStatus();
                        break;

                }
            }
            return noErrors;
        }

        /// <summary>
        /// Clears and then sets the Measurement Error bit of the questionable-integrity status.
        /// Every error branch of verifyBtsRadioStandard calls it.
        /// </summary>
        private static void PublishMeasurementErrorStatus()
        {
            //The flag to be clear before publishing it
            m_messageService.ClearStatusBit(StatusQuestionableIntegrity.MeasurementError);
            m_messageService.SetStatusBit(StatusQuestionableIntegrity.MeasurementError);
        }

        private static void ClearMeasurementErrorStatus()
        {
            m_messageService.ClearStatusBit(StatusQuestionableIntegrity.MeasurementError);
        }

        /// <summary>
        /// To verify the averagering acquisition time does not exceed the maximum value.
        /// </summary>
        /// <param name="sequence"></param>
        /// <returns></returns>
        static bool verityAveragedAcquisitionDurationTime(SequenceDescriptor sequence)
        {
            // The limit is the Active duration register's maximum, and the averaged time is the
            // average count times the duration. Example: 10 averages of 0.3 s make 3 s, which
            // fails against a 2 s maximum. Only the first failing acquisition is reported.
            bool ok = true;
            double maxValue = m_AcqActiveDuration.MaxValue; // upper limit
            for (int i = 0; i < sequence.NumberOfAcquisitions; i++)
            {
                AcquisitionDescriptor acq = sequence.Acquisition(i);
                if (acq.AverageCount * acq.AcquisitionDuration > maxValue)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                                    "Averaged acquisition duration time exceeds maximum value" + buildErrorString(acq.AcquisitionNumber));
                    ok = false;
                    break;
                }
            }
            return ok;
        }

        /// <summary>
        /// Check that all required application are preloaded.
        /// <para>Known Applications:  GSM, CDMA2K, CDMA1XEV, WCDMA, L5LTEFDDDL, L5LTEFDDUL, 
        ///                            L5LTETDDDL, L5LTETDDUL, T5TDSCDMADL, T5TDSCDMAUL, 
        ///                            WLAN, Bluetooth</para>
        /// </summary>
        /// <returns>true if all the needed applications are already loaded.
        ///          false if any are missing.</returns>
        public static bool CheckApplicationPreloaded()
        {
            // Each application is looked up once by name, and a null lookup means it is not
            // loaded.
            IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();

            IApplication app = appContainer.GetApplication("GSM") as IApplication;
            IApplication cdma2kApp = appContainer.GetApplication("Cdma2k") as IApplication;
            IApplication cdma1xEvApp = appContainer.GetApplication("Cdma1xev") as IApplication;
            IApplication wcdmaApp = appContainer.GetApplication("WCDMA") as IApplication;
            IApplication lteFddApp = appContainer.GetApplication(NameStrings.ModeLTE) as IApplication;
            IApplication lteTddApp = appContainer.GetApplication(NameStrings.ModeLTE_TDD) as IApplication;
            IApplication tdscdmaApp = appContainer.GetApplication("TD-SCDMA") as IApplication;
            IApplication wlanApp = appContainer.GetApplication("WLAN") as IApplication;
            IApplication bluetoothApp = appContainer.GetApplication("Bluetooth") as IApplication;

            // check all radio standards in the sequence
            for (int i = 0; i < m_NumberOfAcquisitions.Value; i++)
            {
                ListSequencerRadioStandard radioStd = (ListSequencerRadioStandard)m_AcqRadioStandard[i].Value;
                // The first acquisition whose standard needs a missing application returns false.
                // GSM and GSMEDGE both need the GSM application. DEFAULT needs none, and an empty
                // sequence returns true.
                if ((app == null && radioStd == ListSequencerRadioStandard.GSMEDGE) ||
                    (app == null && radioStd == ListSequencerRadioStandard.GSM) ||
                    (cdma2kApp == null && radioStd == ListSequencerRadioStandard.CDMA2K) ||
                    (cdma1xEvApp == null && radioStd == ListSequencerRadioStandard.EvDO) ||
                    (wcdmaApp == null && radioStd == ListSequencerRadioStandard.WCDMA) ||
                    (lteFddApp == null && radioStd == ListSequencerRadioStandard.LTE_FDD) ||
                    (lteTddApp == null && radioStd == ListSequencerRadioStandard.LTE_TDD) ||
                    (tdscdmaApp == null && radioStd == ListSequencerRadioStandard.TDSCDMA) ||
                    (wlanApp == null && radioStd == ListSequencerRadioStandard.WLAN20) ||
                    (bluetoothApp == null && radioStd == ListSequencerRadioStandard.BLUETOOTH))
                {
                    // if we did find an radio standard that is not preloaded, then we return false
                    return false;
                }
            }

            // if we got here that means all the radio standards that are needed are already preloaded
            return true;
        }

        /// <summary>
        /// Removes the DEFAULT mask's basic bits from the standard's mask, then reports whether any
        /// step uses one of the remaining standard-specific bits. Example: a WCDMA step with the
        /// ACP bit returns true; a step with only Basic Transmit Power returns false.
        /// </summary>
        private static bool ContainsRadioStandardSpecificMeas(int acqNum, ListSequencerRadioStandard radioStd, AcquisitionDescriptor ad)
        {
            bool name = false;

            int radioStdMask = GetRadioStandardMeasBitMask(radioStd);
            int basicMeasMask = GetRadioStandardMeasBitMask(ListSequencerRadioStandard.DEFAULT);

            // clear the basic meas bits to get a mask strictly with R-S specific meas bits
            radioStdMask &= ~basicMeasMask;

            // Logical steps come from the descriptor, so the dictionary arrays are not read here.
            for (int i = 0; i < ad.NumberOfLogicalAnalysisSteps; i++)
            {
                AnalysisStepDescriptor ad1 = ad.LogicalAnalysisStep(i);
                if ((ad1.MeasurementBitmap & radioStdMask) != 0)
                {
                    name = true;
                    break;
                }
            }
            return name;
        }

        /// <summary>
        /// Reads the radio device each standard's application is set to, and assumes BTS when the
        /// application is not loaded. With both BTS and MS licenses there is nothing to check.
        /// Otherwise an acquisition fails when its application's device equals correctDevice and
        /// its steps use standard-specific measurements. Only the first failure is reported.
        /// </summary>
        static bool verifyRadioDeviceType(SequenceDescriptor sequence)
        {
            bool noErrors = true;

            IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();

            IApplication app = appContainer.GetApplication("GSM") as IApplication;
            IApplication cdma2kApp = appContainer.GetApplication("Cdma2k") as IApplication;
            IApplication cdma1xEvApp = appContainer.GetApplication("Cdma1xev") as IApplication;
            IApplication wcdmaApp = appContainer.GetApplication("WCDMA") as IApplication;
            IApplication lteFddApp = appContainer.GetApplication(NameStrings.ModeLTE) as IApplication;
            IApplication lteTddApp = appContainer.GetApplication(NameStrings.ModeLTE_TDD) as IApplication;
            IApplication tdscdmaApp = appContainer.GetApplication("TD-SCDMA") as IApplication;
            
            RadioDevice gsmDevice = RadioDevice.BTS;
            RadioDevice cdma2kDevice = RadioDevice.BTS;
            RadioDevice cdma1xEvDevice = RadioDevice.BTS;
            RadioDevice wcdmaDevice = RadioDevice.BTS;
            RadioDevice lteFddDevice = RadioDevice.BTS;
            RadioDevice lteTddDevice = RadioDevice.BTS;
            RadioDevice tdscdmaDevice = RadioDevice.BTS;

            IEnumParameter<RadioDevice> deviceDictEnum = null;

            bool deviceError = false;

            ListSequencerRadioStandard stdForOutputError = ListSequencerRadioStandard.EvDO;

            if (app != null)
            {
                deviceDictEnum = (IEnumParameter<RadioDevice>)app.DataContainer.DataDictionary.NullCheck( KeyStrings.RadioDevice);
                gsmDevice = deviceDictEnum.Value;
            }
            if (cdma2kApp != null)
            {
                deviceDictEnum = (IEnumParameter<RadioDevice>)cdma2kApp.DataContainer.DataDictionary.NullCheck( KeyStrings.RadioDevice);
                cdma2kDevice = deviceDictEnum.Value;
            }
            if (cdma1xEvApp != null)
            {
                deviceDictEnum = (IEnumParameter<RadioDevice>)cdma1xEvApp.DataContainer.DataDictionary.NullCheck(KeyStrings.RadioDevice);
                cdma1xEvDevice = deviceDictEnum.Value;
            }
            if (wcdmaApp != null)
            {
                deviceDictEnum = (IEnumParameter<RadioDevice>)wcdmaApp.DataContainer.DataDictionary.NullCheck(KeyStrings.RadioDevice);
                wcdmaDevice = deviceDictEnum.Value;
            }
            if (lteFddApp != null)
            {
                deviceDictEnum = (IEnumParameter<RadioDevice>)lteFddApp.DataContainer.DataDictionary.NullCheck(KeyStrings.RadioDevice);
                lteFddDevice = deviceDictEnum.Value;
            }
            if (lteTddApp != null)
            {
                deviceDictEnum = (IEnumParameter<RadioDevice>)lteTddApp.DataContainer.DataDictionary.NullCheck(KeyStrings.RadioDevice);
                lteTddDevice = deviceDictEnum.Value;
            }
            if (tdscdmaApp != null)
            {
                deviceDictEnum = (IEnumParameter<RadioDevice>)tdscdmaApp.DataContainer.DataDictionary.NullCheck(KeyStrings.RadioDevice);
                tdscdmaDevice = deviceDictEnum.Value;
            }

            bool btsLicensed = BriroDor.MAC.Utilities.CheckSequenceAnalyzerLicense(SequenceAnalyzerType.BTS);
            bool msLicensed = BriroDor.MAC.Utilities.CheckSequenceAnalyzerLicense(SequenceAnalyzerType.MS);

            if (btsLicensed && msLicensed)
            {
                deviceError = false;
            }
            else
            {
                // correctDevice is BTS when only MS is licensed, and MS in every other case,
                // including when neither license is present. It is the device an acquisition's
                // application must not be set to.
                RadioDevice correctDevice = RadioDevice.MS;

                if (!btsLicensed && msLicensed)
                    correctDevice = RadioDevice.BTS;
                else if (btsLicensed && !msLicensed)
                    correctDevice = RadioDevice.MS;

                for (int i = 0; i < sequence.NumberOfAcquisitions; i++)
                {
                    AcquisitionDescriptor acqDesc = sequence.Acquisition(i);

                    // Standards without a branch here, such as WLAN20 and Bluetooth, never set
                    // deviceError.
                    stdForOutputError = acqDesc.RadioStandard;
                    bool specificMeaasContainedFlag = ContainsRadioStandardSpecificMeas(i+1, stdForOutputError, acqDesc);

                    if (stdForOutputError == ListSequencerRadioStandard.GSM || stdForOutputError == ListSequencerRadioStandard.GSMEDGE)
                    {
                        if ((gsmDevice == correctDevice) && specificMeaasContainedFlag)
                            deviceError = true;
                    }
                    else if (stdForOutputError == ListSequencerRadioStandard.EvDO)
                    {
                        if ((cdma1xEvDevice == correctDevice) && specificMeaasContainedFlag)
                            deviceError = true;
                    }
                    else if (stdForOutputError == ListSequencerRadioStandard.CDMA2K)
                    {
                        if ((cdma2kDevice == correctDevice) && specificMeaasContainedFlag)
                            deviceError = true;
                    }
                    else if (stdForOutputError == ListSequencerRadioStandard.WCDMA)
                    {
                        if ((wcdmaDevice == correctDevice) && specificMeaasContainedFlag)
                            deviceError = true;
                    }
                    else if (stdForOutputError == ListSequencerRadioStandard.LTE_FDD)
                    {
                        if ((lteFddDevice == correctDevice) && specificMeaasContainedFlag)
                            deviceError = true;
                    }
                    else if (stdForOutputError == ListSequencerRadioStandard.LTE_TDD)
                    {
                        if ((lteTddDevice == correctDevice) && specificMeaasContainedFlag)
                            deviceError = true;
                    }
                    else if (stdForOutputError == ListSequencerRadioStandard.TDSCDMA)
                    {
                        if ((tdscdmaDevice == correctDevice) && specificMeaasContainedFlag)
                            deviceError = true;
                    }

                    if (deviceError)
                    {
                        // LTE messages name the link direction: Uplink when the device's GUI name
                        // contains "MS", Downlink otherwise.
                        if (stdForOutputError == ListSequencerRadioStandard.LTE_FDD || stdForOutputError == ListSequencerRadioStandard.LTE_TDD)
                        {
                            String deviceName = "Downlink";
                            if (EnumUtils.GetGuiName(correctDevice).Contains("MS"))
                                deviceName = "Uplink";
                            else
                                deviceName = "Downlink";
                            m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                            "" + deviceName + " not supported" + buildErrorString(acqDesc.AcquisitionNumber));
                        }
                        else
                        {
                            m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                            "Radio Device " + EnumUtils.GetGuiName(correctDevice) + " not supported" + buildErrorString(acqDesc.AcquisitionNumber));
                        }
                        noErrors = false;
                        break;
                    }
                }
            }
            return noErrors;
        }

        /// <summary>
        /// If any step of an acquisition carries the Basic Discrete PAvT bit, every step of that
        /// acquisition must be exactly that bit or NOT_SELECTED. Example: a step with PAvT plus
        /// Basic Transmit Power fails, and so does a second step with only ACP.
        /// </summary>
        static bool verifyAnalysisOnlyHasBasicPAvT(SequenceDescriptor sequence)
        {
            bool correct = true;

            for (int acqIndex = 0; acqIndex < sequence.NumberOfAcquisitions && correct; acqIndex++)
            {
                AcquisitionDescriptor acqDesc = sequence.Acquisition(acqIndex);

                bool foundPAvT = false;

                for (int analysisStepIndex = 0; analysisStepIndex < acqDesc.NumberOfLogicalAnalysisSteps; analysisStepIndex++)
                {
                    AnalysisStepDescriptor analysisStepDesc = acqDesc.LogicalAnalysisStep(analysisStepIndex);

                    if ((analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.BasicDiscretePAvT) != 0)
                    {
                        foundPAvT = true;
                        break;
                    }
                }

                if (foundPAvT)
                {
                    for (int analysisStepIndex = 0; analysisStepIndex < acqDesc.NumberOfLogicalAnalysisSteps; analysisStepIndex++)
                    {
                        AnalysisStepDescriptor analysisStepDesc = acqDesc.LogicalAnalysisStep(analysisStepIndex);

                        // The comparison is for equality with the whole bitmap, so PAvT combined
                        // with any other bit fails.
                        if (analysisStepDesc.MeasurementBitmap != (int)ListSequencerMeasBitMap.NOT_SELECTED
                            &&
                            analysisStepDesc.MeasurementBitmap != (int)ListSequencerMeasBitMap.BasicDiscretePAvT)
                        {
                            m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                                "Basic Discret PAvT is exclusive with other measurements" + buildErrorString(acqDesc.AcquisitionNumber, analysisStepDesc.AnalysisStepNumber));
                            correct = false;
                            break;
                        }
                    }
                }
            }

            return correct;
        }

        /// <summary>
        /// The discrete PAvT intervals form one global set, checked against the interval of every
        /// step carrying the PAvT bit. Each interval must start at or after 0 and end at or before
        /// the step's interval. Example: an interval of 1 ms with center 0.9 ms and width 0.4 ms
        /// ends at 1.1 ms and fails.
        /// </summary>
        static bool verifyBasicPAvTMeasTimeLessThanAnalysisTime(SequenceDescriptor sequence)
        {
            bool correct = true;

            // iterate over all the acquisitions
            double analysisStepInterval = 0.0;
            double analysisStepOffset = 0.0;
            int discretePAvTStepCount = 0;
            double discretePAvTStepEndTime = 0.0;
            double discretePAvTStepWidth = 0.0;
            for (int acqIndex = 0; acqIndex < sequence.NumberOfAcquisitions && correct; acqIndex++)
            {
                // get the desired acquisition
                AcquisitionDescriptor acqDesc = sequence.Acquisition(acqIndex);

                //for each acquisition we iterate over the analysis steps
                for (int analysisStepIndex = 0; analysisStepIndex < acqDesc.NumberOfLogicalAnalysisSteps; analysisStepIndex++)
                {
                    // get the desired analysis step from the acquisition
                    AnalysisStepDescriptor analysisStepDesc = acqDesc.LogicalAnalysisStep(analysisStepIndex);

                    // get the analysis interval
                    analysisStepInterval = analysisStepDesc.MeasurementInterval;
                    analysisStepOffset = analysisStepDesc.MeasurementOffset;

                    //if we have basic PAvT in the analysis step then
                    // we check it
                    if ((analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.BasicDiscretePAvT) != 0)
                    {
                        // get the number of steps
                        discretePAvTStepCount = m_BasicDiscretePAvTStepCount.Value;
                        // The interval start and end are the center minus and plus half the width.
                        for (int discretePAvTStepIndex = 0; discretePAvTStepIndex < discretePAvTStepCount; discretePAvTStepIndex++)
                        {
                            discretePAvTStepEndTime = m_BasicDiscretePAvTIntervalCenterTime[discretePAvTStepIndex].Value;
                            discretePAvTStepWidth = m_BasicDiscretePAvTIntervalWidth[discretePAvTStepIndex].Value;
                            if (discretePAvTStepEndTime + discretePAvTStepWidth / 2 > analysisStepInterval)
                            {
                                m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                                    "PAvT step end time exceeds the analysis interval" + buildErrorString(acqDesc.AcquisitionNumber, analysisStepDesc.AnalysisStepNumber));
                                correct = false;
                                break;
                            }
                            if (discretePAvTStepEndTime - discretePAvTStepWidth / 2 < 0)
                            {
                                m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                                    "PAvT step start time is less than zero" + buildErrorString(acqDesc.AcquisitionNumber, analysisStepDesc.AnalysisStepNumber));
                                correct = false;
                                break;
                            }
                        } // discrete step loop

                    } // basic PAvT in analysis step
                } // each analysis step in acquisition
            } // each acquisition in sequence

            return correct;
        }

        /// <summary>
        /// Each step's offset plus interval must fit within the acquisition duration.
        /// </summary>
        static bool verifyOffsetPlusIntervalLessThanAcqTime(SequenceDescriptor sequence)
        {
            bool correct = true;

            // iterate over all the acquisitions
            double analysisStepIntervalAndOffset = 0.0;
            double acqDuration;
            for (int acqIndex = 0; acqIndex < sequence.NumberOfAcquisitions && correct; acqIndex++)
            {
                // get the desired acquisition
                AcquisitionDescriptor acqDesc = sequence.Acquisition(acqIndex);

                //for each acquisition we iterate over the analysis steps
                for (int analysisStepIndex = 0; analysisStepIndex < acqDesc.NumberOfLogicalAnalysisSteps; analysisStepIndex++)
                {
                    // get the desired analysis step from the acquisition
                    AnalysisStepDescriptor analysisStepDesc = acqDesc.LogicalAnalysisStep(analysisStepIndex);

                    // get the analysis interval
                    analysisStepIntervalAndOffset = analysisStepDesc.MeasurementInterval + analysisStepDesc.MeasurementOffset;
                    acqDuration = acqDesc.AcquisitionDuration;

                    // A step may exceed the duration by up to 1e-12, so floating rounding in the
                    // sum does not fail a step that ends exactly at the duration. Example: 0.3 ms
                    // plus 0.7 ms against 1 ms passes.
                    if (analysisStepIntervalAndOffset - acqDuration > 1e-12)
                    {
                        m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                            "Acquisition duration time too short" + buildErrorString(acqDesc.AcquisitionNumber));
                        correct = false;
                        break;
                    }
                }
            }

            return correct;
        }

        /// <summary>
        /// For Bluetooth acquisitions, once any step uses ACP, IBEM or IBSP, no step may carry a
        /// basic measurement or ModAcc. OBW is in neither list and may appear anywhere. Other
        /// standards are not checked.
        /// </summary>
        static bool verifyBluetoothOnlyHasSpectrumMeas(SequenceDescriptor sequence)
        {
            bool correct = true;

            for (int acqIndex = 0; acqIndex < sequence.NumberOfAcquisitions && correct; acqIndex++)
            {
                AcquisitionDescriptor acqDesc = sequence.Acquisition(acqIndex);

                bool foundBluetoothMeas = false;

                if (acqDesc.RadioStandard == ListSequencerRadioStandard.BLUETOOTH)
                {
                    for (int analysisStepIndex = 0; analysisStepIndex < acqDesc.NumberOfLogicalAnalysisSteps; analysisStepIndex++)
                    {
                        AnalysisStepDescriptor analysisStepDesc = acqDesc.LogicalAnalysisStep(analysisStepIndex);

                        if ((analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.Acp) != 0 ||                    // ACP
                            (analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.BtIBEM) != 0 ||                 //BluetoothIBEM
                            (analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.BtIBSP) != 0)                   //BluetoothIBSP
                        {
                            foundBluetoothMeas = true;
                            break;
                        }
                    }

                    if (foundBluetoothMeas)
                    {
                        for (int analysisStepIndex = 0; analysisStepIndex < acqDesc.NumberOfLogicalAnalysisSteps; analysisStepIndex++)
                        {
                            AnalysisStepDescriptor analysisStepDesc = acqDesc.LogicalAnalysisStep(analysisStepIndex);

                            // This second pass covers every step of the acquisition, including the
                            // step that carries the spectrum measurement itself.
                            if ((analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.BasicDiscretePAvT) != 0 ||
                                (analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.BasicIqData) != 0 ||
                                (analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.BasicPhaseFreqError) != 0 ||
                                (analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.BasicTransmitPower) != 0 ||
                                (analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.BasicEVM) != 0 ||
                                (analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.BasicPSD) != 0 ||
                                (analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.ModAcc) != 0)
                            {
                                m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                                    "Bluetooth Spectrum measurements are exclusive with other measurements" + buildErrorString(acqDesc.AcquisitionNumber, analysisStepDesc.AnalysisStepNumber));
                                correct = false;
                                break;
                            }
                        }
                    }

                }
            }

            return correct;
        }

        /// <summary>
        /// Ensures that a Basic EVM step is backed by the license its modulation format needs.
        /// </summary>
        static bool verifyBasicEvmMeasAvailability(SequenceDescriptor sequence)
        {
            bool correct = true;
            for (int acqIndex = 0; acqIndex < sequence.NumberOfAcquisitions && correct; acqIndex++)
            {
                AcquisitionDescriptor acqDesc = sequence.Acquisition(acqIndex);
                bool foundEvmMeas = false;
                for (int analysisStepIndex = 0; analysisStepIndex < acqDesc.NumberOfLogicalAnalysisSteps; analysisStepIndex++)
                {
                    AnalysisStepDescriptor analysisStepDesc = acqDesc.LogicalAnalysisStep(analysisStepIndex);
                    if ((analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.BasicEVM) != 0)  //BasicEVM
                    {
                        foundEvmMeas = true;
                        break;
                    }
                }

                if (foundEvmMeas)
                {
                    // The modulation format is one global setting, so the loop stops at the first
                    // acquisition holding a Basic EVM step. ZigBee and Z-Wave then need their
                    // license, and every other format passes.
                    ListSequencerBasicEvmModulationFormat modFormat = (ListSequencerBasicEvmModulationFormat)m_BasicEvmModFormatParam.Value;
                    if (modFormat == ListSequencerBasicEvmModulationFormat.Zigbee)
                    {
                        if (isSeqAnZigBeeLicensed())
                        {
                            break;
                        }
                        else
                        {
                            m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                                "Sequence analyzer ZigBee measurement is not licensed");
                            correct = false;
                            break;
                        }
                    }
                    else if (modFormat == ListSequencerBasicEvmModulationFormat.Z_wave)
                    {
                        if (isSeqAnZWaveLicensed())
                        {
                            break;
                        }
                        else
                        {
                            m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                                "Sequence analyzer Z-Wave measurement is not licensed");
                            correct = false;
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return correct;
        }

        /// <summary>
        /// Fails when the active step's bitmap lacks the Basic IQ Data bit while the RF envelope
        /// result is enabled. The message carries the active acquisition and step numbers. Needs
        /// m_Meas from UpdateObjectReference.
        /// </summary>
        public static bool checkBasicIQDataRfEnvelope()
        {
            bool correct = true;
            if ((m_AnalysisStepActiveMeasBitMap.Value & (int)ListSequencerMeasBitMap.BasicIqData) == 0 &&
                m_Meas.RFEnvelopeResultManager.Enabled)
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                    "RF Envelope trace is not available without Basic IQ data measurement" + buildErrorString(m_AcqActive.Value, m_AnalysisStepActive.Value));
                correct = false;
            }
            return correct;
        }

        /// <summary>
        /// Wraps the check above as a link in the verifyCommonErrors chain.
        /// </summary>
        static bool verifyBasicIQDataRfEnvelope()
        {
            bool correct = true;
            if (!checkBasicIQDataRfEnvelope())
                correct = false;

            return correct;
        }

        /// <summary>
        /// Only acquisitions with more than one average are checked. Basic Discrete PAvT or Phase
        /// Discontinuity fails and ends that acquisition's step loop, but later acquisitions are
        /// still checked, so several errors can be posted.
        /// </summary>
        static bool verifyMeasurementsNotAveraged(SequenceDescriptor sequence)
        {
            bool correct = true;

            for (int i = 0; i < sequence.NumberOfAcquisitions; i++)
            {
                AcquisitionDescriptor acqDesc = sequence.Acquisition(i);

                if (acqDesc.AverageCount > 1)
                {
                    for (int j = 0; j < acqDesc.NumberOfLogicalAnalysisSteps; j++)
                    {
                        AnalysisStepDescriptor analysisStepDesc = acqDesc.LogicalAnalysisStep(j);

                        // Basic IQ Data in average mode posts a GUI-only warning and does not
                        // change the result.
                        if ((analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.BasicIqData) != 0)  //BasicIQData
                        {
                            m_messageService.PostWarningMsgGuiOnly(ScpiStatusNumber.MainSequenceVerify,
                                "Basic IQ data trace not available in average mode  " + buildErrorString(acqDesc.AcquisitionNumber, analysisStepDesc.AnalysisStepNumber));
                        }
                        if ((analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.BasicDiscretePAvT) != 0)  //BasicDiscretePAvT
                        {
                            m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                                "Basic Discrete PAvT measurement cannot be averaged" + buildErrorString(acqDesc.AcquisitionNumber, analysisStepDesc.AnalysisStepNumber));
                            correct = false;
                            break;
                        }
                        if ((analysisStepDesc.MeasurementBitmap & (int)ListSequencerMeasBitMap.PhaseDiscon) != 0)  //PhaseDiscon
                        {
                            m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                                "Phase Discontinuity measurement cannot be averaged" + buildErrorString(acqDesc.AcquisitionNumber, analysisStepDesc.AnalysisStepNumber));
                            correct = false;
                            break;
                        }
                    }
                }
            }
            return correct;
        }

        static double calculateHighestSampleRate(int bitMap, double currentHighestSampleRate)
        {
            return 2e6;
        }

        /// <summary>
        /// Convert a primary channel number into an actual frequency.  Ported from PH.
        /// </summary>
        /// <param name="channelNumber">primary channel number to convert</param>
        /// <param name="radioBand">radio band of the primary channel number</param>
        /// <returns>the frequency in frequency units (MHz).</returns>
        static double convertChannelToFrequencyMs(double channelNumber, ListSequencerRadioBand radioBand)
        {
            double frequency = 0.0;

            ListSequencerRadioBand band = radioBand;
            switch (band)
            {
                case ListSequencerRadioBand.CDMA_BC0:
                    // Example: channel 1023 gives 825, and channel 1024 gives 815.04.
                    if (channelNumber < 800)
                        frequency = 825 + channelNumber * 0.03;
                    else if (channelNumber < 1024)
                        frequency = 825 + (channelNumber - 1023) * 0.03;
                    else
                        frequency = 815.04 + (channelNumber - 1024) * 0.03;
                    break;
                case ListSequencerRadioBand.CDMA_BC1:
                    frequency = 1850 + channelNumber * 0.05;
                    break;
                case ListSequencerRadioBand.CDMA_BC3:
                    // Example: channel 800 gives 898, and channel 1040 gives 887.
                    if (channelNumber < 800)
                        frequency = (channelNumber + 915) * 0.0125;
                    else if (channelNumber < 1040)
                        frequency = 898 + (channelNumber - 800) * 0.0125;
                    else if (channelNumber < 1200)
                        frequency = 887 + (channelNumber - 1040) * 0.0125;
                    else
                        frequency = 893 + (channelNumber - 1200) * 0.0125;
                    break;
                case ListSequencerRadioBand.CDMA_BC4:
                    frequency = 1750 + channelNumber * 0.05;
                    break;
                case ListSequencerRadioBand.CDMA_BC5:
                    // Example: channel 1 gives 450, and channel 472 gives 410.
                    if (channelNumber < 400)
                        frequency = 450 + (channelNumber - 1) * 0.025;
                    else if (channelNumber < 872)
                        frequency = 410 + (channelNumber - 472) * 0.025;
                    else if (channelNumber < 1474)
                        frequency = 451 + (channelNumber - 1024) * 0.02;
                    else if (channelNumber < 1716)
                        frequency = 479 + (channelNumber - 1536) * 0.025;
                    else
                        frequency = 479 + (channelNumber - 1792) * 0.02;
                    break;
                case ListSequencerRadioBand.CDMA_BC6:
                    frequency = 1920 + channelNumber * 0.05;
                    break;
                case ListSequencerRadioBand.CDMA_BC7:
                    frequency = 776 + channelNumber * 0.05;
                    break;
                case ListSequencerRadioBand.CDMA_BC10:
                    if (channelNumber < 720)
                        frequency = 806 + channelNumber * 0.025;
                    else
                        frequency = 896 + (channelNumber - 720) * 0.025;
                    break;
                case ListSequencerRadioBand.CDMA_BC13:
                    frequency = 2500.0 + channelNumber * 0.05;
                    break;
                case ListSequencerRadioBand.CDMA_BC14:
                    frequency = 1850.0 + channelNumber * 0.05;
                    break;
                case ListSequencerRadioBand.CDMA_BC15:
                    frequency = 1710.0 + channelNumber * 0.05;
                    break;
                case ListSequencerRadioBand.CDMA_BC16:
                    frequency = 2495.0 + channelNumber * 0.05;
                    break;
                case ListSequencerRadioBand.CDMA_BC18:
                    frequency = 787.0 + channelNumber * 0.05;
                    break;
                case ListSequencerRadioBand.CDMA_BC19:
                    frequency = 698.0 + channelNumber * 0.05;
                    break;
                case ListSequencerRadioBand.CDMA_BC11:
                    if (channelNumber < 401)
                        frequency = 450 + (channelNumber - 1) * 0.025;
                    else if (channelNumber < 872)
                        frequency = 410 + (channelNumber - 472) * 0.025;
                    else
                        frequency = 479 + (channelNumber - 1536) * 0.025;
                    break;
                case ListSequencerRadioBand.CDMA_BC12:
                    frequency = 870.0125 + channelNumber * 0.025;
                    break;
                case ListSequencerRadioBand.PGSM:
                    frequency = 890 + channelNumber * 0.2;
                    break;
                case ListSequencerRadioBand.EGSM:
                    if (channelNumber < 125)
                        frequency = channelNumber * 0.2 + 890;
                    else
                        frequency = (channelNumber - 1024) * 0.2 + 890;
                    break;
                case ListSequencerRadioBand.DCS:
                    frequency = 1710.2 + (channelNumber - 512) * 0.2;
                    break;
                case ListSequencerRadioBand.PCS:
                    frequency = 1850.2 + (channelNumber - 512) * 0.2;
                    break;
                case ListSequencerRadioBand.RGSM:
                    if (channelNumber < 125)
                        frequency = channelNumber * 0.2 + 890;
                    else
                        frequency = (channelNumber - 1024) * 0.2 + 890;
                    break;
                case ListSequencerRadioBand.GSM450:
                    frequency = 450.6 + (channelNumber - 259) * 0.2;
                    break;
                case ListSequencerRadioBand.GSM480:
                    frequency = 479.0 + (channelNumber - 306) * 0.2;
                    break;
                case ListSequencerRadioBand.GSM850:
                    frequency = 824.2 + (channelNumber - 128) * 0.2;
                    break;
                case ListSequencerRadioBand.GSM750:
                    frequency = 777.2 + (channelNumber - 438) * 0.2;
                    break;
                case ListSequencerRadioBand.TGSM810:
                    frequency = 806 + (channelNumber - 350) * 0.2;
                    break;
                case ListSequencerRadioBand.WCDMA_BandI:
                    // Example for Band II: channel 12 gives 1850.1 + 2.4 = 1852.5, and channel
                    // 9262 gives 1852.4.
                    frequency = channelNumber / 5.0;
                    break;
                case ListSequencerRadioBand.WCDMA_BandII:
                    if (channelNumber < 688)
                        frequency = 1850.1 + channelNumber / 5.0;
                    else
                        frequency = channelNumber / 5.0;
                    break;
                case ListSequencerRadioBand.WCDMA_BandIII:
                    frequency = 1575 + channelNumber / 5.0;
                    break;
                case ListSequencerRadioBand.WCDMA_BandIV:
                    if (channelNumber < 1739)
                        frequency = 1850 + channelNumber / 5.0;
                    else
                        frequency = 1735.1 + channelNumber / 5.0;
                    break;
                case ListSequencerRadioBand.WCDMA_BandV:
                    if (channelNumber < 1088)
                        frequency = 670.1 + channelNumber / 5.0;
                    else
                        frequency = channelNumber / 5.0;
                    break;
                case ListSequencerRadioBand.WCDMA_BandVI:
                    if (channelNumber < 1063)
                        frequency = 670.1 + channelNumber / 5.0;
                    else
                        frequency = channelNumber / 5.0;
                    break;
                case ListSequencerRadioBand.WCDMA_BandVII:
                    if (channelNumber < 2564)
                        frequency = 2175 + channelNumber / 5.0;
                    else
                        frequency = 2105.1 + channelNumber / 5.0;
                    break;
                case ListSequencerRadioBand.WCDMA_BandVIII:
                    frequency = 340 + channelNumber / 5.0;
                    break;
                case ListSequencerRadioBand.WCDMA_BandIX:
                    frequency = channelNumber / 5.0;
                    break;
                case ListSequencerRadioBand.WCDMA_BandX:
                    if (channelNumber < 3389)
                        frequency = 1490 + channelNumber / 5.0;
                    else
                        frequency = 1430.1 + channelNumber / 5.0;
                    break;
                case ListSequencerRadioBand.WCDMA_BandXI:
                    frequency = 736 + channelNumber / 5.0;
                    break;
                case ListSequencerRadioBand.WCDMA_BandXII:
                    // Example: channel 3700 gives 740 - 37 = 703, and channel 3904 gives 780.8 -
                    // 54.9 = 725.9.
                    if (channelNumber < 3904)
                        frequency = channelNumber / 5.0 - 37;
                    else
                        frequency = channelNumber / 5.0 - 54.9;
                    break;
                case ListSequencerRadioBand.WCDMA_BandXIII:
                    if (channelNumber < 4044)
                        frequency = channelNumber / 5.0 - 55;
                    else
                        frequency = channelNumber / 5.0 - 64.9;
                    break;
                case ListSequencerRadioBand.WCDMA_BandXIV:
                    if (channelNumber < 4144)
                        frequency = channelNumber / 5.0 - 63;
                    else
                        frequency = channelNumber / 5.0 - 72.9;
                    break;
                case ListSequencerRadioBand.WCDMA_BandXIX:
                    if (channelNumber < 764)
                        frequency = channelNumber / 5.0 + 735;
                    else
                        frequency = channelNumber / 5.0 + 720.1;
                    break;
                default:
                    break;
            }
            return frequency;
        }

        /// <summary>
        /// acqNumber is one-based. A number above the acquisition count posts an error and fails.
        /// </summary>
        public static bool CheckAcqExist(int acqNumber)
        {
            bool pass = true;
            if (acqNumber > m_NumberOfAcquisitions.Value)
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                        "Acquisition " + acqNumber + " not exist");
                pass = false;
            }
            return pass;
        }

        /// <summary>
        /// Fails with a message when the acquisition is missing or stepNumber exceeds its step
        /// count. Example: an acquisition with 3 steps fails for step 4.
        /// </summary>
        public static bool CheckAnalysisStepExist(int acqNumber, int stepNumber)
        {
            bool pass = true;
            if (CheckAcqExist(acqNumber))
            {
                if (stepNumber > m_NumberOfAnalysisSteps[acqNumber - 1].Value)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                        "Acquisition " + acqNumber + " Analysis step " 
                        + stepNumber + " not exist");
                    pass = false;
                }
            }
            else
                pass = false;
            return pass;
        }

        /// <summary>
        /// Checks every acquisition's signal input port without posting messages and stops at the
        /// first port the hardware lacks. The zero-based index passed along would appear only in a
        /// suppressed message.
        /// </summary>
        public static bool CheckAcqRfInputPort()
        {
            bool pass = true;
            for (int i = 0; i < m_NumberOfAcquisitions.Value; i++)
            {
                RfInputPort acqSignalInputPort = (RfInputPort)m_AcqSignalInputPort[i].Value;
                if (!CheckAcqRfInputType(i, acqSignalInputPort, false))
                {
                    pass = false;
                    break;
                }
            }

            return pass;
        }

        /// <summary>
        /// With four full-duplex RF ports, the plain RF input is unavailable. Without them, RFIO2_C
        /// and RFIO2_D are unavailable. An error naming the port and acquisition is posted only
        /// when reportError is true.
        /// </summary>
        public static bool CheckAcqRfInputType(int acqNumber, RfInputPort acqSignalInputPort, bool reportError = true)
        {
            bool noErrors = true;
            if (Check4FullDuplexPortAvailable())
            {
                if (acqSignalInputPort == RfInputPort.RFInput)                          //4x Full Duplex available
                    noErrors = false;
            }
            else
            {
                if (acqSignalInputPort == RfInputPort.RFIO2_C ||
                    acqSignalInputPort == RfInputPort.RFIO2_D)
                    noErrors = false;
            }

            if (!noErrors && reportError)
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.HardwareMissing, acqSignalInputPort + " not available." + buildErrorString(acqNumber));
            }

            return noErrors;
        }

        /// <summary>
        /// Passes when the step exists, its bitmap has the requested bit and, if standards are
        /// given, the acquisition's radio standard is among them. A missing bit fails without a
        /// message, while a standard outside the list posts one. Example: asking for ACP with WCDMA
        /// and LTE_FDD on a GSM acquisition whose step has ACP fails with a message.
        /// </summary>
        public static bool CheckMeasurementExist(int acqNumber, int stepNumber, ListSequencerMeasBitMap bitMap, params ListSequencerRadioStandard[] radioStandardList)
        {
            bool pass = true;
            if (CheckAnalysisStepExist(acqNumber, stepNumber))
            {
                int analysisReference = ComputeAnalysisStepReference(acqNumber, stepNumber);
                // The step's bitmap is found through the flat reference of the one-based
                // acquisition and step.
                if ((m_AnalysisStepMeasBitMap[analysisReference].Value & (int)bitMap) == 0)
                    pass = false;
                else if (radioStandardList.Length != 0)
                {
                    bool findFlag = false;
                    ListSequencerRadioStandard radioStd = (ListSequencerRadioStandard)m_AcqRadioStandard[acqNumber - 1].Value;
                    for (int i = 0; i < radioStandardList.Length; i++)
                    {
                        if (radioStd == radioStandardList[i])
                        {
                            findFlag = true;
                            break;
                        }
                    }

                    if (!findFlag)
                    {
                        m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                        "Measurement not exist" + buildErrorString(acqNumber, stepNumber));
                        pass = false;
                    }
                }
            }
            else
                pass = false;

            return pass;
        }

        /// <summary>
        /// Reads a hardware flag from the platform database, treating a missing key as false. The
        /// debug asserts flag a missing service or database.
        /// </summary>
        public static bool isAcqInputPortSwitchAvailable()
        {
            bool inputPortSwitchAvaiable = false;
            ISystemDataService systemDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            AssertUtil.DebugAssert("SystemDataService is null", systemDataService != null);
            Hashtable pdb = systemDataService.DataDictionary[KeyStrings.PlatformDatabase] as Hashtable;
            AssertUtil.DebugAssert("PlatformDatabase is null", pdb != null);
            inputPortSwitchAvaiable = pdb.SafeGet<bool>("AcquisitionInputPortSwitchAvailable", false);
            return inputPortSwitchAvaiable;
        }

        /// <summary>
        /// Check if ZigBee license is installed
        /// </summary>
        /// <returns></returns>
        public static bool isSeqAnZigBeeLicensed()
        {
            return LicenseUtil.IsFeatureLicensed("LicenseSeqAnZigBeeMeas");
        }

        /// <summary>
        /// Check if Z-Wave license is installed
        /// </summary>
        /// <returns></returns>
        public static bool isSeqAnZWaveLicensed()
        {
            return LicenseUtil.IsFeatureLicensed("LicenseSeqAnZWaveMeas");
        }

        /// <summary>
        /// Check if SwitchMIMO license is installed
        /// </summary>
        /// <returns></returns>
        public static bool isSwitchMimoLicensed()
        {
            return LicenseUtil.IsFeatureLicensed("LicenseSeqAnSwitchMimoMeas");
        }

        /// <summary>
        /// Switch MIMO needs both the input port switch hardware and its license. An error is
        /// posted only when popupErr is true.
        /// </summary>
        public static bool CheckSwitchMimoAvailable(bool popupErr = false)
        {
            bool ok = true;
            if (!isAcqInputPortSwitchAvailable() || !isSwitchMimoLicensed())
            {
                if (popupErr)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.MainSequenceVerify,
                                        "Switch MIMO is not available");
                }
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Same platform database lookup as above, for the four full-duplex RF port flag.
        /// CheckAcqRfInputType uses it to decide which ports are unavailable.
        /// </summary>
        public static bool Check4FullDuplexPortAvailable()
        {
            bool fourFullDuplexPortAvaiable = false;
            ISystemDataService systemDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            AssertUtil.DebugAssert("SystemDataService is null", systemDataService != null);
            Hashtable pdb = systemDataService.DataDictionary[KeyStrings.PlatformDatabase] as Hashtable;
            AssertUtil.DebugAssert("PlatformDatabase is null", pdb != null);
            fourFullDuplexPortAvaiable = pdb.SafeGet<bool>("FourFullDuplexRFIOAvailable", false);
            return fourFullDuplexPortAvaiable;
        }

        /// <summary>
        /// Same lookup, for the two half-duplex RF port flag. A missing key reads as false.
        /// </summary>
        public static bool CheckHalfDuplexPortAvailable()
        {
            bool twoHalfDuplexPortAvaiable = false;
            ISystemDataService systemDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            AssertUtil.DebugAssert("SystemDataService is null", systemDataService != null);
            Hashtable pdb = systemDataService.DataDictionary[KeyStrings.PlatformDatabase] as Hashtable;
            AssertUtil.DebugAssert("PlatformDatabase is null", pdb != null);
            twoHalfDuplexPortAvaiable = pdb.SafeGet<bool>("TwoHalfDuplexRFIOAvailable", false);
            return twoHalfDuplexPortAvaiable;
        }

        /// <summary>
        /// Same lookup, for the high-power half-duplex port flag.
        /// </summary>
        public static bool CheckHighPowerHDPortAvailable()
        {
            ISystemDataService systemDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            AssertUtil.DebugAssert("SystemDataService is null", systemDataService != null);
            Hashtable pdb = systemDataService.DataDictionary[KeyStrings.PlatformDatabase] as Hashtable;
            AssertUtil.DebugAssert("PlatformDatabase is null", pdb != null);
            return pdb.SafeGet<bool>("RFIOHDAvailable", false);
        }

        /// <summary>
        /// Same lookup, for the high-power full-duplex port flag.
        /// </summary>
        public static bool CheckHighPowerFDPortAvailable()
        {
            ISystemDataService systemDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            AssertUtil.DebugAssert("SystemDataService is null", systemDataService != null);
            Hashtable pdb = systemDataService.DataDictionary[KeyStrings.PlatformDatabase] as Hashtable;
            AssertUtil.DebugAssert("PlatformDatabase is null", pdb != null);
            return pdb.SafeGet<bool>("RFIOFDAvailable", false);
        }

        // support for parse into MAC analyzer sequence

        public static T[] SetParameterArrayToMac<T>(IParameterArray dictParamterArray, T[] macArray)
        {
            // Reuses macArray when its length matches the parameter array's count and allocates a
            // new array otherwise, so callers must keep the returned array. Each element is cast
            // to T, which throws InvalidCastException when the stored value is not a T.
            if (macArray == null || macArray.Length != dictParamterArray.Value.Count)
            {
                T[] newMacArray = (T[])Array.CreateInstance(typeof(T), dictParamterArray.Value.Count);
                macArray = newMacArray;
            }

            for (int i = 0; i < macArray.Length; i++)
            {
                macArray[i] = (T)dictParamterArray[i].Value;
            }
            return macArray;
        }

        public static T[] SetParameterArrayToMac<T>(IList sourceArray, T[] macArray)
        {
            // Same reuse rule. IList.CopyTo fills the array, so the source elements must be
            // assignable to T.
            if (macArray == null || macArray.Length != sourceArray.Count)
            {
                T[] newMacArray = (T[])Array.CreateInstance(typeof(T), sourceArray.Count);
                macArray = newMacArray;
            }
            sourceArray.CopyTo(macArray, 0);
            return macArray;
        }

        public static T[] SetParameterArrayToMac<T>(IListParameter listParameter, T[] macArray)
        {
            // Same reuse rule for a list parameter, sized by its Value length and filled element
            // by element with a cast to T.
            if (macArray == null || macArray.Length != listParameter.Value.Length)
            {
                T[] newMacArray = (T[])Array.CreateInstance(typeof(T), listParameter.Value.Length);
                macArray = newMacArray;
            }

            for (int i = 0; i < macArray.Length; i++)
            {
                macArray[i] = (T)listParameter.Value[i];
            }
            return macArray;
        }


        /// <summary>
        /// Wrap into variables, if exist, then update value, otherwise, add new one
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="key"></param>
        /// <param name="variables"></param>
        public static void SetObjectToVariables(object obj, string key, IVariables variables)
        {
            // Updates an existing entry's Value or adds a new entry, so repeated calls with one
            // key never add duplicates.
            if (variables.Contains(key))
            {
                variables[key].Value = obj;
            }
            else
                variables.Add(key, obj);
        }

        /// <summary>
        /// Copies each listed key found in the dictionary into variables as a plain value or array.
        /// Keys not in the dictionary are skipped. A null entry, or an entry that is neither a
        /// parameter nor a parameter array, is stored as null.
        /// </summary>
        public static void ConvertParamterToVariables(IDataDictionary dict, IVariables variables, string[] keys)
        {
            foreach (string key in keys)
            {
                object obj = null;
                object paramObj = null;
                if (dict.Contains(key))
                {
                    obj = dict[key];
                    if (obj != null)
                    {
                        if (obj is IParameter)
                        {
                            paramObj = GetMacParameterValue(obj as IParameter);
                        }
                        else if (obj is IParameterArray)
                        {
                            paramObj = GetMacParameterArrayValue(obj as IParameterArray);
                        }
                        else
                        {
                            // Unknown entry types trip the debug assert and leave paramObj null.
                            AssertUtil.DebugAssert("ConvertParamterToVariables", false, "Unkonwn type: " + obj.GetType().ToString());
                        }
                    }
                                            
                    // Stored even when paramObj is null, so a key can end up present in variables
                    // with a null value.
                    SetObjectToVariables(paramObj, key, variables);
                }
            }
        }

        /// <summary>
        /// List parameters are turned into arrays, and other parameters give their Value.
        /// </summary>
        public static object GetMacParameterValue(IParameter param)
        {
            object obj = null;
            if (param is IListParameter)
            {
                obj = GetListParameterValue(param as IListParameter);
            }
            else
            {
                obj = param.Value;
            }

            return obj;
        }

        public static IList GetMacParameterArrayValue(IParameterArray paramArray)
        {
            IList value = null;
            // An empty parameter array gives null.
            if (paramArray.Size > 0)
            {
                if (paramArray is IListParameterArray)//only for ListParameter as elelment of ParameterArray
                {
                    value = GetListParameterArrayValue(paramArray as IListParameterArray);
                }
                else
                {
                    // The element type comes from the first element's runtime value, so all
                    // elements must share it. Example: three integer parameters give an int array
                    // of length 3.
                    IList newArray = Array.CreateInstance(paramArray[0].Value.GetType(), paramArray.Size);
                    for (int i = 0; i < paramArray.Size; i++)
                    {
                        newArray[i] = paramArray[i].Value;
                    }
                    value = newArray;
                }
            }

            return value;
        }

        /// <summary>
        /// Builds an array of arrays, one per list parameter, each filled by GetListParameterValue.
        /// </summary>
        public static IList GetListParameterArrayValue(IListParameterArray listParamArray)
        {
            IList newArray = Array.CreateInstance(typeof(Array), listParamArray.Size);//here must convert into Array type, or Mixer report exception

            for (int i = 0; i < listParamArray.Size; i++)
            {
                IList list = GetListParameterValue(listParamArray[i]);
                newArray[i] = list;
            }

            return newArray;
        }

        public static IList GetListParameterValue(IListParameter listParam)
        {
            Array array = listParam.Value.ToArray();
            return array;
        }

        /// <summary>
        /// Uses the smaller of span and maximum IF bandwidth, counts whole 2 MHz steps beyond the
        /// first 1 MHz with truncation toward zero, and returns 2n + 1. Example: a 10 MHz span with
        /// a 40 MHz limit gives (10e6 - 1e6) / 2e6 = 4.5, truncated to 4, so 9 channels. Anything
        /// below 3 MHz gives 1.
        /// </summary>
        public static int CalculateBluetootchTotalChannel(double span, double maxIfbw)
        {
            int totalChannel = 0;
            double minSpanIfbw = Math.Min(span, maxIfbw);
            totalChannel = (int)((minSpanIfbw - 1e6) / 2e6);
            totalChannel = 2 * totalChannel + 1;
            return totalChannel;
        }

		/// <summary>
		/// Current total number of analysis steps across all acquisitions, read from the bound
		/// parameter.
		/// </summary>
		public static int GetTotalAnalysisSteps()
        {
            return m_TotalAnalysisSteps.Value;
        }
    }
}
