/*
 * Turns the raw results held by a PowerStep MAC measurement into values on the shared measurement
 * parameter dictionary. The constructor resolves the parameters once through Initialize, and
 * PrepareResources reserves fixed-size float and double segments for display-sized copies of the
 * traces. GetMacResults copies the slot and PRACH counts and sets the stop time. GoSlotPower,
 * GoPRACHPower, GoSlotPhase and GoPostProcSlotPower each decimate their traces into the trace
 * array and publish their result lists, and the first three read counts that GetMacResults writes,
 * so without it they see stale values. DecimateTrace rewrites the acquisition-point and
 * sample-interval parameters on every call, so the last trace decimated sets them, and failed
 * synchronization or burst searches are recorded as messages in StatusBitsTable, keyed by status
 * bit.
 */
using System;
using System.Collections;
using Agilent.Common.MemoryManager;
using BriroDor.Types;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.MAC;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

namespace BriroDor.Measurements.PowerStep
{
    /// <summary>
    /// Keeps references to dictionary parameters and reusable trace buffers for one PowerStep
    /// measurement; it does no acquisition itself and only reads results from the MAC object passed
    /// in.
    /// </summary>
    public class ResultsGenerator
    {
        #region Constant Values

        /// <summary>
        /// Upper bound on points per displayed trace; it sizes every segment PrepareResources
        /// reserves and caps the output length in DecimateTrace, so a decimated trace never asks
        /// for more points than were reserved.
        /// </summary>
        private const int DECIMATED_LENGTH = 2000;

        #endregion

        #region Variables

        /// <summary>
        /// Source of every raw result and trace read here; GoPostProcSlotPower also calls into it
        /// to recompute slot power results.
        /// </summary>
        private BriroDor.MAC.PowerStep m_macMeas;
        /// <summary>
        /// The measurement parameters
        /// </summary>
        private IDataDictionary m_data;
        private IMessageService m_messageService;
        /// <summary>
        /// Five display traces addressed by index: 0 RF envelope, 1 slot average, 2 phase, 3 phase
        /// best fit, 4 phase discontinuity. ClearTrace and the Go methods rely on this layout.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        private IListParameter m_slotIndex;
        /// <summary>
        /// Slot absolute results.
        /// </summary>
        private IListParameter m_slotAbsResults;
        /// <summary>
        /// Slot converted results.
        /// </summary>
        private IListParameter m_slotDeltaResults;
        /// <summary>
        /// Slot related results.
        /// </summary>
        private IListParameter m_slotRelResults;
        /// <summary>
        /// PRACH results.
        /// </summary>
        private IListParameter m_prachPowerResults;
        /// <summary>
        /// Slot phase discontinuously results.
        /// </summary>
        private IListParameter m_slotPhaseDisconResults;
        /// <summary>
        /// Slot phase error results.
        /// </summary>
        private IListParameter m_slotPhaseErrResults;
        /// <summary>
        /// RMS EVM results.
        /// </summary>
        private IListParameter m_rmsEvmResults;
        /// <summary>
        /// RMS magnitude error results.
        /// </summary>
        private IListParameter m_rmsMagErrResults;
        /// <summary>
        /// RMS phase error results.
        /// </summary>
        private IListParameter m_rmsPhaseErrResults;
        /// <summary>
        /// IQ offset error results.
        /// </summary>
        private IListParameter m_iqOffsetResults;
        /// <summary>
        /// Frequency error results.
        /// </summary>
        private IListParameter m_freqErrResults;
        /// <summary>
        /// Active Channel List Results.
        /// </summary>
        private IListParameter m_activeChannelListResults;

        /// <summary>
        /// Per-slot active channel counts, written only by GoSlotPhase from the MAC results.
        /// </summary>
        private IListParameter m_numOfActiveChannelsInEachSlot;

        /// <summary>
        /// Decides whether GetMacResults copies the sync slot format and detected preamble
        /// signature from the MAC or writes -999, and whether GoPRACHPower may override the
        /// detected signature.
        /// </summary>
        private IEnumParameter<RadioDevice> m_device;
        private IEnumParameter m_measType;
        private IEnumParameter m_measMethod;
        private IFrequencyParameter m_centerFrequency;
        private ITimeParameter m_captureTime;
        /// <summary>
        /// Rewritten by every DecimateTrace call with the decimated point count, not the MAC trace
        /// length.
        /// </summary>
        private IIntParameter m_acqPoints;
        private ITimeParameter m_usedCaptureTime;
        private IFrequencyParameter m_ifBw;
        private ITimeParameter m_sampleInterval;
        private ITimeParameter m_startTime;
        /// <summary>
        /// Set from the capture time in GetMacResults; DecimateTrace divides the stop minus start
        /// span by the output length to get the sample interval.
        /// </summary>
        private ITimeParameter m_stopTime;
        private IAmplitudeParameter m_minPwr;
        private IAmplitudeParameter m_maxPwr;
        private IAmplitudeParameter m_meanPwr;
        private IAmplitudeParameter m_peakToMean;
        /// <summary>
        /// Largest absolute value over the three phase traces, set by GetMaxPhaseOfTrace; the scan
        /// starts from 0, so it is never negative.
        /// </summary>
        private IDoubleParameter m_maxPhase;

        /// <summary>
        /// Exposes the parameter itself; its value reflects the most recent GetMinMaxOfTrace call
        /// over the full, undecimated RF envelope.
        /// </summary>
        internal IAmplitudeParameter MinPwr
        {
            get { return m_minPwr; }
        }

        internal IAmplitudeParameter MaxPwr
        {
            get { return m_maxPwr; }
        }

        internal IDoubleParameter MaxPhase
        {
            get { return m_maxPhase; }
        }

        private IIntParameter m_preambleSignature;
        private IBooleanParameter m_preambleSignatureAuto;
        /// <summary>
        /// Compared by integer value against AbsRelEnum.Absolute in both slot power methods to
        /// choose how slot indices are numbered.
        /// </summary>
        private IEnumParameter m_slotNumber;
        private IIntParameter m_firstSlotNumber;
        private IIntParameter m_numberOfActiveChannels;
        private IIntParameter m_numberOfSlots;
        /// <summary>
        /// GoSlotPower and GoSlotPhase overwrite the PRACH counts with 0, so after those runs they
        /// no longer hold what GetMacResults copied.
        /// </summary>
        private IIntParameter m_numberOfPrachPreamble;
        private IIntParameter m_numberOfPrachMessage;
        private IIntParameter m_syncSlotFormatUsed;
        private IIntParameter m_detectedPreambleSignature;
        /// <summary>
        /// Filled by GoPRACHPower from the second sample of the MAC slot average trace.
        /// </summary>
        private IDoubleParameter m_prachThreshold;

        internal IIntParameter FirstSlotNumber
        {
            get { return m_firstSlotNumber; }
        }

        internal IIntParameter NumberOfSlots
        {
            get { return m_numberOfSlots; }
        }

        internal IIntParameter NumberOfPrachPreamble
        {
            get { return m_numberOfPrachPreamble; }
        }

        internal IIntParameter NumberOfPrachMessage
        {
            get { return m_numberOfPrachMessage; }
        }

        internal IIntParameter SyncSlotFormatUsed
        {
            get { return m_syncSlotFormatUsed; }
        }

        internal IIntParameter DetectedPreambleSignature
        {
            get { return m_detectedPreambleSignature; }
        }

        /// <summary>
        /// Receive decimated traces; reserved once in PrepareResources and reused on every update,
        /// with DecimateTrace changing their length.
        /// </summary>
        private ArraySegmentEx<float> m_RfEnvelopeTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_SlotAverageTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PhaseTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PhaseBestFitTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_PhaseDisconTrace = new ArraySegmentEx<float>();

        /// <summary>
        /// Double companions of the float segments above, passed with them to
        /// ListValueUtil.CopyAndGetSAListValue because the trace array holds double values.
        /// </summary>
        private ArraySegmentEx<double> m_RfEnvelopeTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_SlotAverageTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PhaseTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PhaseBestFitTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PhaseDisconTrace_Copy = new ArraySegmentEx<double>();

        /// <summary>
        /// Unlike the private segments, these properties pass through the MAC's own full-resolution
        /// data, so readers see undecimated samples.
        /// </summary>
        internal ArraySegmentEx<float> IqRawData
        {
            get { return m_macMeas.IqRawData; }
        }

        internal ArraySegmentEx<float> RfEnvelopeTrace
        {
            get { return m_macMeas.RfEnvelopeTrace; }
        }

        internal ArraySegmentEx<float> PhaseTrace
        {
            get { return m_macMeas.PhaseTrace; }
        }

        internal ArraySegmentEx<float> PhaseBestFitTrace
        {
            get { return m_macMeas.PhaseBestFitTrace; }
        }

        /// <summary>
        /// Index arrays for the result lists; each is reused across updates and reallocated only
        /// when the slot or burst count changes.
        /// </summary>
        private double[] m_slotPowerIndex;
        private double[] m_prachIndex;

        private ArrayManager<float> m_ArrayManagerFloat;
        private ArrayManager<double> m_ArrayManagerDouble;

        /// <summary>
        /// Maps a status bit to its message; CheckDpcchSync and CheckPrachBursts fill it, each key
        /// at most once because Hashtable.Add throws on a repeated key. Nothing here removes
        /// entries.
        /// </summary>
        private Hashtable _statusBitsTable;

        internal Hashtable StatusBitsTable
        {
            get { return _statusBitsTable; }
            // Replacing the table drops whatever was collected so far; later checks add to the new
            // table.
            set { _statusBitsTable = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Parameters are looked up once through Initialize and kept in fields; apart from the
        /// interval GoSlotPhase reads on each call, no later lookups happen.
        /// </summary>
        internal ResultsGenerator(BriroDor.MAC.PowerStep macMeas, IDataDictionary data, ArrayManager<float> arrayManagerFloat, ArrayManager<double> arrayManagerDouble)
        {
            m_macMeas = macMeas;
            m_data = data;
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            m_ArrayManagerFloat = arrayManagerFloat;
            m_ArrayManagerDouble = arrayManagerDouble;
            //Initialize the parameters
            Initialize();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes the measurement parameters.
        /// </summary>
        private void Initialize()
        {
            //Initialize the relative parameters
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(NameStringTrace.TraceArray);
            // Each key is matched against the dictionary exactly as written here.
            m_slotIndex = m_data.SafeGet<IListParameter>("Slot Index");
            m_slotAbsResults = m_data.SafeGet<IListParameter>("Slot Abs Results");
            m_slotDeltaResults = m_data.SafeGet<IListParameter>("Slot Delta Results");
            m_slotRelResults = m_data.SafeGet<IListParameter>("Slot Rel Results");
            m_prachPowerResults = m_data.SafeGet<IListParameter>("PRACH Power Results");
            m_slotPhaseDisconResults = m_data.SafeGet<IListParameter>("Slot Phase Disconinuous Results");
            m_slotPhaseErrResults = m_data.SafeGet<IListParameter>("Slot Phase Error Results");
            m_rmsEvmResults = m_data.SafeGet<IListParameter>("RMS EVM Results");
            m_rmsMagErrResults = m_data.SafeGet<IListParameter>("RMS Magnitude Error Results");
            m_rmsPhaseErrResults = m_data.SafeGet<IListParameter>("RMS Phase Error Results");
            m_iqOffsetResults = m_data.SafeGet<IListParameter>("IQ Offset Results");
            m_freqErrResults = m_data.SafeGet<IListParameter>("Frequency Error Results");
            m_activeChannelListResults = m_data.SafeGet<IListParameter>("ActiveChannelListResults");
            m_numOfActiveChannelsInEachSlot = m_data.SafeGet<IListParameter>("NumOfActiveChannelsInEachSlot");

            // Read through the indexer and cast directly instead of through SafeGet; the cast
            // throws if the entry holds a different parameter type.
            m_device = (IEnumParameter<RadioDevice>)m_data["Radio Device"];
            m_measType = m_data.SafeGet<IEnumParameter>("Meas Type");
            m_measMethod = m_data.SafeGet<IEnumParameter>("Meas Method");
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_captureTime = m_data.SafeGet<ITimeParameter>(NameStringTimeFreq.CaptureTime);
            m_acqPoints = m_data.SafeGet<IIntParameter>(NameStringDataAcq.AcqPoints);
            m_usedCaptureTime = m_data.SafeGet<ITimeParameter>(NameStringTimeFreq.CaptureTime);
            m_ifBw = m_data.SafeGet<IFrequencyParameter>("Info BW");
            m_sampleInterval = m_data.SafeGet<ITimeParameter>(NameStringTimeFreq.SampleInterval);
            m_startTime = m_data.SafeGet<ITimeParameter>(NameStringTimeFreq.StartTime);
            m_stopTime = m_data.SafeGet<ITimeParameter>(NameStringTimeFreq.StopTime);
            m_maxPwr = m_data.SafeGet<IAmplitudeParameter>(NameStringDataAcq.MaxPwr);
            m_minPwr = m_data.SafeGet<IAmplitudeParameter>(NameStringDataAcq.MinPwr);
            m_meanPwr = m_data.SafeGet<IAmplitudeParameter>(NameStringDataAcq.MeanPwr);
            m_peakToMean = m_data.SafeGet<IAmplitudeParameter>(NameStringDataAcq.PeakToMean);
            m_maxPhase = m_data.SafeGet<IDoubleParameter>(NameStringDataAcq.MaxPhase);
            m_preambleSignature = m_data.SafeGet<IIntParameter>("Preamble Sig");
            m_preambleSignatureAuto = m_data.SafeGet<IBooleanParameter>("Preamble Sig Auto");
            m_slotNumber = m_data.SafeGet<IEnumParameter>("Slot Number");
            m_firstSlotNumber = m_data.SafeGet<IIntParameter>("First Slot Number");
            m_numberOfActiveChannels = m_data.SafeGet<IIntParameter>("Number Of Active Channels");
            m_numberOfSlots = m_data.SafeGet<IIntParameter>("Number Of Slots");
            m_numberOfPrachPreamble = m_data.SafeGet<IIntParameter>("Number Of PRACH Preamble");
            m_numberOfPrachMessage = m_data.SafeGet<IIntParameter>("Number Of PRACH Message");
            m_syncSlotFormatUsed = m_data.SafeGet<IIntParameter>("Sync Slot Format Used");
            m_detectedPreambleSignature = m_data.SafeGet<IIntParameter>("Detected Preamble Sig");
            m_prachThreshold = m_data.SafeGet<IAmplitudeParameter>("PRACH Threshold");

            // One empty table per instance; PrepareResources does not clear it, so entries remain
            // from one measurement cycle to the next unless the caller replaces the table.
            _statusBitsTable = new Hashtable();
        }

        /// <summary>
        /// Reserves DECIMATED_LENGTH elements for each of the ten decimation buffers and then sets
        /// every length to 0, so no trace shows stale points before a Go method fills it.
        /// DecimateTrace resizes these segments within that reserved size, so the Go methods expect
        /// this call to have run.
        /// </summary>
        internal void PrepareResources()
        {
            //Prepare for decimated RF envelope
            m_ArrayManagerFloat.AllocSegment(m_RfEnvelopeTrace, DECIMATED_LENGTH);
            m_RfEnvelopeTrace.Resize(0);

            //Prepare for decimated Slot Average Result
            m_ArrayManagerFloat.AllocSegment(m_SlotAverageTrace, DECIMATED_LENGTH);
            m_SlotAverageTrace.Resize(0);

            //Prepare for decimated Relative trace
            m_ArrayManagerFloat.AllocSegment(m_PhaseTrace, DECIMATED_LENGTH);
            m_PhaseTrace.Resize(0);

            //Prepare for decimated Error trace
            m_ArrayManagerFloat.AllocSegment(m_PhaseBestFitTrace, DECIMATED_LENGTH);
            m_PhaseBestFitTrace.Resize(0);

            //Prepare for decimated Phase Discontinuously trace
            m_ArrayManagerFloat.AllocSegment(m_PhaseDisconTrace, DECIMATED_LENGTH);
            m_PhaseDisconTrace.Resize(0);

            //Prepare for decimated RF envelope
            m_ArrayManagerDouble.AllocSegment(m_RfEnvelopeTrace_Copy, DECIMATED_LENGTH);
            m_RfEnvelopeTrace_Copy.Resize(0);

            //Prepare for decimated Slot Average Result
            m_ArrayManagerDouble.AllocSegment(m_SlotAverageTrace_Copy, DECIMATED_LENGTH);
            m_SlotAverageTrace_Copy.Resize(0);

            //Prepare for decimated Relative trace
            m_ArrayManagerDouble.AllocSegment(m_PhaseTrace_Copy, DECIMATED_LENGTH);
            m_PhaseTrace_Copy.Resize(0);

            //Prepare for decimated Error trace
            m_ArrayManagerDouble.AllocSegment(m_PhaseBestFitTrace_Copy, DECIMATED_LENGTH);
            m_PhaseBestFitTrace_Copy.Resize(0);

            //Prepare for decimated Phase Discontinuously trace
            m_ArrayManagerDouble.AllocSegment(m_PhaseDisconTrace_Copy, DECIMATED_LENGTH);
            m_PhaseDisconTrace_Copy.Resize(0);
        }

        internal void ReleaseResources()
        {
        }

        /// <summary>
        /// Empties each of the five trace entries that exists and leaves a missing entry alone; the
        /// bound of 5 matches the trace indices the Go methods write.
        /// </summary>
        internal void ClearTrace()
        {
            for (int i = 0; i < 5; i++)
            {
                if (m_traceArray[i] != null)
                {
                    // A zero-length list value rather than null, so readers see an empty trace.
                    m_traceArray[i].Value = new SAListValue<double>(new double[0]);
                }
            }
        }

        /// <summary>
        /// Copies the MAC counts into their parameters and sets the stop time to the capture time,
        /// which DecimateTrace later divides by the point count.
        /// </summary>
        internal void GetMacResults()
        {
            m_stopTime.Value = m_captureTime.Value;
            m_numberOfActiveChannels.Value = m_macMeas.NumActiveChannels;
            m_numberOfSlots.Value = m_macMeas.NumOfSlots;
            m_numberOfPrachPreamble.Value = m_macMeas.NumOfPrachPreamble;
            m_numberOfPrachMessage.Value = m_macMeas.NumOfPrachMessage;
            m_firstSlotNumber.Value = m_macMeas.FirstSlotNumber;
            // Every device other than X_Series gets -999 in both fields; GoPRACHPower may later
            // replace the detected signature.
            if (m_device.Value == RadioDevice.X_Series)
            {
                m_syncSlotFormatUsed.Value = m_macMeas.SyncSlotFormatUsed;
                m_detectedPreambleSignature.Value = m_macMeas.DetectedPreambleSignature;
            }
            else
            {
                m_syncSlotFormatUsed.Value = -999;
                m_detectedPreambleSignature.Value = -999;
            }
        }

        /// <summary>
        /// Builds one index per slot, then, only when the MAC has an RF envelope, decimates the
        /// envelope and slot average into trace entries 0 and 1, publishes the indices and slot
        /// result lists and updates the power range. With a null envelope the indices are built but
        /// not published.
        /// </summary>
        internal void GoSlotPower()
        {
            // Reads the active channel count that GetMacResults wrote; zero records a demodulation
            // error message but does not stop the update.
            CheckDpcchSync();
            int numOfSlots = m_numberOfSlots.Value;
            if (m_slotPowerIndex == null || m_slotPowerIndex.Length != numOfSlots)
            {
                m_slotPowerIndex = new double[numOfSlots];
            }
            // A local copy: Absolute numbering forces it to 1 here without touching the First Slot
            // Number parameter, unlike GoPostProcSlotPower.
            int firstSlot = m_firstSlotNumber.Value;
            if ((int)m_slotNumber.Value == (int)AbsRelEnum.Absolute)
            {
                firstSlot = 1;
            }
            for (int j = 0; j < numOfSlots; j++)
            {
                if ((int)m_slotNumber.Value == (int)AbsRelEnum.Absolute)
                {
                    if ((BriroDor.MAC.PowerStep.MeasMethodEnum)m_measMethod.Value == BriroDor.MAC.PowerStep.MeasMethodEnum.AmplifiedSignalSlot ||
                        (BriroDor.MAC.PowerStep.MeasTypeEnum)m_measType.Value == BriroDor.MAC.PowerStep.MeasTypeEnum.RelativePowerStep)
                    {
                        // Indices wrap after 14: with firstSlot 1 and 20 slots this gives 1 to 14,
                        // then 0 to 5.
                        m_slotPowerIndex[j] = (double)((j + firstSlot) % 15);
                    }
                    else
                    {
                        m_slotPowerIndex[j] = (double)(j + firstSlot);
                    }
                }
                else
                {
                    // Relative numbering counts up from the MAC first slot; a first slot of 7 with
                    // 3 slots gives 7, 8, 9.
                    m_slotPowerIndex[j] = (double)(j + firstSlot);
                }
            }
            if (m_macMeas.RfEnvelopeTrace != null)
            {
                //Decimate the RF envelope for plot
                this.DecimateTrace(this.m_macMeas.RfEnvelopeTrace, m_RfEnvelopeTrace, true);
                //Decimate the Slot Average for plot
                this.DecimateTrace(this.m_macMeas.SlotAverageTrace, m_SlotAverageTrace, true);
                
                // Both DecimateTrace calls above rewrite the acquisition points and sample
                // interval, so the slot average call, made second, decides their final values.
                m_traceArray[0].Value = ListValueUtil.CopyAndGetSAListValue<float, double>(m_RfEnvelopeTrace, m_RfEnvelopeTrace_Copy);
                m_traceArray[1].Value = ListValueUtil.CopyAndGetSAListValue<float, double>(m_SlotAverageTrace, m_SlotAverageTrace_Copy);
                // Clears the PRACH counts and detected signature so PRACH values from
                // GetMacResults do not sit beside slot results.
                m_numberOfPrachPreamble.Value = 0;
                m_numberOfPrachMessage.Value = 0;
                m_detectedPreambleSignature.Value = -999;
                m_slotIndex.Value = new ListValue(m_slotPowerIndex);
                // Each result list is replaced only when the MAC supplies it; a null list leaves
                // the previous value in place.
                if (m_macMeas.SlotAbsResults != null)
                {
                    m_slotAbsResults.Value = new ListValue(m_macMeas.SlotAbsResults);
                }
                if (m_macMeas.SlotDeltaResults != null)
                {
                    m_slotDeltaResults.Value = new ListValue(m_macMeas.SlotDeltaResults);
                }
                if (m_macMeas.SlotRelResults != null)
                {
                    m_slotRelResults.Value = new ListValue(m_macMeas.SlotRelResults);
                }
                // Scans the full envelope rather than the decimated copy, so the range covers
                // every sample.
                GetMinMaxOfTrace(m_macMeas.RfEnvelopeTrace);
            }
        }

        /// <summary>
        /// Numbers the preamble and message bursts from 1, and when an RF envelope exists publishes
        /// the decimated envelope and slot average, the threshold, the burst indices and the
        /// per-burst powers while zeroing the slot counts. The threshold reads index 1 of the MAC
        /// slot average, so that trace needs at least two samples whenever an envelope is present.
        /// </summary>
        internal void GoPRACHPower()
        {
            // For example, 2 preambles and 1 message give 3 bursts indexed 1, 2, 3; zero bursts
            // records a burst-not-found message and leaves an empty index array.
            int numOfBusts = m_numberOfPrachPreamble.Value + m_numberOfPrachMessage.Value;
            CheckPrachBursts(numOfBusts);
            if ((m_prachIndex == null) || (m_prachIndex.Length != numOfBusts))
            {
                m_prachIndex = new double[numOfBusts];
            }

            for (int j = 0; j < numOfBusts; j++)
            {
                m_prachIndex[j] = (double)(j + 1);
            }

            if (m_macMeas.RfEnvelopeTrace != null)
            {
                //Decimate the RF envelope
                this.DecimateTrace(this.m_macMeas.RfEnvelopeTrace, m_RfEnvelopeTrace, true);
                //Decimate the Slot Average
                this.DecimateTrace(this.m_macMeas.SlotAverageTrace, m_SlotAverageTrace, true);
                //Assign these arrays to the array parameters
                m_traceArray[0].Value = ListValueUtil.CopyAndGetSAListValue<float, double>(m_RfEnvelopeTrace, m_RfEnvelopeTrace_Copy);
                m_traceArray[1].Value = ListValueUtil.CopyAndGetSAListValue<float, double>(m_SlotAverageTrace, m_SlotAverageTrace_Copy);
                //Set the prach threshold.
                m_prachThreshold.Value = m_macMeas.SlotAverageTrace[1];
                //Set the numbe of slots and the first slot number to zero.
                m_numberOfSlots.Value = 0;
                m_firstSlotNumber.Value = 0;
                m_syncSlotFormatUsed.Value = -999; // Default for Prach.
                //Assign the slot numbers to the parameter
                m_slotIndex.Value = new ListValue(m_prachIndex);
                //Assign the results to the parameter.
                if (m_macMeas.PrachPowerResults != null)
                {
                    m_prachPowerResults.Value = new ListValue(m_macMeas.PrachPowerResults);
                }
                GetMinMaxOfTrace(m_macMeas.RfEnvelopeTrace);
                // With the signature set manually on an X_Series device, the detected signature
                // reports the configured value instead of the one GetMacResults copied.
                if (!m_preambleSignatureAuto.Value && m_device.Value == RadioDevice.X_Series)
                {
                    m_detectedPreambleSignature.Value = m_preambleSignature.Value;
                }
            }
        }

        /// <summary>
        /// Publishes phase traces into entries 2 to 4 and the per-slot modulation result lists only
        /// when the MAC reports at least one active channel; with none, only the sync check runs
        /// and every phase parameter keeps its previous value.
        /// </summary>
        internal void GoSlotPhase()
        {
            CheckDpcchSync();
            //Check if measurement interval is half slot mode.
            IDoubleParameter slotPhaseInterval = m_data.SafeGet<IDoubleParameter>("Meas Intvl Slot Phase");
            bool halfSlotMode = PowerStepMeasUtils.IsHalfslotMode(slotPhaseInterval.Value);

            int numOfSlots = m_numberOfSlots.Value;

            // Gated on the MAC count directly, not on the Number Of Active Channels parameter that
            // CheckDpcchSync reads.
            if (m_macMeas.NumActiveChannels != 0)
            {
                //Decimate the arrays for plotting
                this.DecimateTrace(this.m_macMeas.PhaseTrace, m_PhaseTrace, false);
                // With isPower false each output point is the first sample of its window, so a
                // 10000-point trace keeps samples 0, 5, 10 and so on.
                this.DecimateTrace(this.m_macMeas.PhaseBestFitTrace, m_PhaseBestFitTrace, false);
                this.DecimateTrace(this.m_macMeas.PhaseDisconTrace, m_PhaseDisconTrace, false);

                // The phase discontinuity decimation ran last, so it set the acquisition points
                // and sample interval; equal-length phase traces give all three the same length.
                m_traceArray[2].Value = ListValueUtil.CopyAndGetSAListValue<float, double>(m_PhaseTrace, m_PhaseTrace_Copy);
                m_traceArray[3].Value = ListValueUtil.CopyAndGetSAListValue<float, double>(m_PhaseBestFitTrace, m_PhaseBestFitTrace_Copy);
                m_traceArray[4].Value = ListValueUtil.CopyAndGetSAListValue<float, double>(m_PhaseDisconTrace, m_PhaseDisconTrace_Copy);

                m_numberOfPrachPreamble.Value = 0;
                m_numberOfPrachMessage.Value = 0;
                m_detectedPreambleSignature.Value = -999;

                // As with slot power, a null MAC list leaves the earlier parameter value.
                if (m_macMeas.PhaseDisconResults != null)
                {
                    m_slotPhaseDisconResults.Value = new ListValue(m_macMeas.PhaseDisconResults);
                }
                if (m_macMeas.AbsPhaseResults != null)
                {
                    m_slotPhaseErrResults.Value = new ListValue(m_macMeas.AbsPhaseResults);
                }
                if (m_macMeas.RmsEvmResults != null)
                {
                    m_rmsEvmResults.Value = new ListValue(m_macMeas.RmsEvmResults);
                }
                if (m_macMeas.RmsMagErrorResults != null)
                {
                    m_rmsMagErrResults.Value = new ListValue(m_macMeas.RmsMagErrorResults);
                }
                if (m_macMeas.RmsPhaseErrorResults != null)
                {
                    m_rmsPhaseErrResults.Value = new ListValue(m_macMeas.RmsPhaseErrorResults);
                }
                if (m_macMeas.IqOffsetResults != null)
                {
                    m_iqOffsetResults.Value = new ListValue(m_macMeas.IqOffsetResults);
                }
                if (m_macMeas.RmsFreqErrorResults != null)
                {
                    m_freqErrResults.Value = new ListValue(m_macMeas.RmsFreqErrorResults);
                }
                if (m_macMeas.ActiveChannelListResults != null)
                {
                    m_activeChannelListResults.Value = new ListValue(m_macMeas.ActiveChannelListResults);
                }
                if (m_macMeas.NumOfActiveChannelsInEachSlot != null)
                {
                    m_numOfActiveChannelsInEachSlot.Value = new ListValue(m_macMeas.NumOfActiveChannelsInEachSlot);
                }
                //Find the maximum phase of the traces
                GetMaxPhaseOfTrace(m_macMeas.PhaseTrace, m_macMeas.PhaseBestFitTrace, m_macMeas.PhaseDisconTrace);
            }
        }

        /// <summary>
        /// Asks the MAC to recompute slot power results, then rebuilds the slot indices from the
        /// refreshed slot count and republishes only the slot average trace and slot result lists;
        /// the RF envelope trace and power range stay as they were.
        /// </summary>
        internal void GoPostProcSlotPower()
        {
            m_macMeas.PostCalcSlotPowerResult();
            // Taken from the MAC after recomputation, not from the value GetMacResults copied.
            m_numberOfSlots.Value = m_macMeas.NumOfSlots;

            if (m_slotPowerIndex == null || m_slotPowerIndex.Length != m_numberOfSlots.Value)
            {
                m_slotPowerIndex = new double[m_numberOfSlots.Value];
            }

            // Set the first slot to 1 when "Absolute" is selected.
            if ((int)m_slotNumber.Value == (int)AbsRelEnum.Absolute)
            {
                // Unlike GoSlotPower, Absolute numbering writes 1 into the First Slot Number
                // parameter itself, so readers see 1 afterward.
                m_firstSlotNumber.Value = 1;
            }

            for (int j = 0; j < m_numberOfSlots.Value; j++)
            {
                if ((int)m_slotNumber.Value == (int)AbsRelEnum.Absolute)
                {
                    if ((BriroDor.MAC.PowerStep.MeasMethodEnum)m_measMethod.Value == BriroDor.MAC.PowerStep.MeasMethodEnum.AmplifiedSignalSlot ||
                        (BriroDor.MAC.PowerStep.MeasTypeEnum)m_measType.Value == BriroDor.MAC.PowerStep.MeasTypeEnum.RelativePowerStep)
                    {
                        // Same wrap as GoSlotPower: first slot 1 with 16 slots gives 1 to 14, then
                        // 0, 1.
                        m_slotPowerIndex[j] = (double)((j + m_firstSlotNumber.Value) % 15);
                    }
                    else
                    {
                        m_slotPowerIndex[j] = (double)(j + m_firstSlotNumber.Value);
                    }
                }
                else
                {
                    m_slotPowerIndex[j] = (double)(j + m_firstSlotNumber.Value);
                }
            }

            //If post-process
            if ((m_macMeas.SlotAverageTrace != null) && (m_macMeas.SlotAverageTrace.Length > 0))
            {
                // A null or empty slot average skips this block, leaving the earlier index and
                // result lists even though the slot count parameter has already changed.
                this.DecimateTrace(this.m_macMeas.SlotAverageTrace, m_SlotAverageTrace, true);
                m_traceArray[1].Value = ListValueUtil.CopyAndGetSAListValue<float, double>(m_SlotAverageTrace, m_SlotAverageTrace_Copy);
                m_slotIndex.Value = new ListValue(m_slotPowerIndex);
                if (m_macMeas.SlotAbsResults != null)
                {
                    m_slotAbsResults.Value = new ListValue(m_macMeas.SlotAbsResults);
                }
                if (m_macMeas.SlotDeltaResults != null)
                {
                    m_slotDeltaResults.Value = new ListValue(m_macMeas.SlotDeltaResults);
                }
                if (m_macMeas.SlotRelResults != null)
                {
                    m_slotRelResults.Value = new ListValue(m_macMeas.SlotRelResults);
                }
            }
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Reduces a MAC trace into a display segment of at most DECIMATED_LENGTH points and
        /// records the resulting point count and sample interval in shared parameters, so each call
        /// changes what those parameters report.
        /// </summary>
        private void DecimateTrace(ArraySegmentEx<float> trace, ArraySegmentEx<float> decimatedTrace, bool isPower)
        {
            int traceLength = trace.Length;
            // Integer division: a 10000-point trace gives step 5, so each of the 2000 output
            // points covers 5 input samples. A trace shorter than 2000 points is kept whole at step 1.
            int length = Math.Min(traceLength, DECIMATED_LENGTH);
            int step = Math.Max(1, traceLength / DECIMATED_LENGTH);
            // The output holds DECIMATED_LENGTH points, or the input length when the input is
            // shorter.
            decimatedTrace.Resize(length);

            if (isPower)
            {
                // Power traces alternate window maximum and window minimum so both peaks and dips
                // of the envelope survive; with step 5, output 0 is the maximum of samples 0 to 4
                // and output 1 the minimum of samples 5 to 9.
                int switchRowsCol = 0;

                for (int i = 0; i < length; i++)
                {
                    switchRowsCol = i % 2;
                    if (switchRowsCol == 0)
                    {
                        // With a step that does not divide the length, up to step-1 trailing
                        // samples are never looked at. For example, 10003 points at step 5 leave
                        // the last 3 samples out.
                        decimatedTrace[i] = PickupMax(trace, i * step, i * step + step);
                    }
                    else
                    {
                        decimatedTrace[i] = PickupMin(trace, i * step, i * step + step);
                    }
                }
            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    // Takes the first sample of each window.
                    decimatedTrace[i] = trace[i * step];
                }
            }

            // Reports the decimated length, not the MAC trace length.
            m_acqPoints.Value = length;
            // The interval spans start to stop over the output points. For example, a 10 ms span
            // over 2000 points gives 5 µs per display point.
            m_sampleInterval.Value = (m_stopTime.Value - m_startTime.Value) / (double)Math.Max(length, 1);
        }

        /// <summary>
        /// Scans the half-open window from start up to stop; because of the -999 seed the result is
        /// never below -999, and an empty window returns -999.
        /// </summary>
        private float PickupMax(ArraySegmentEx<float> trace, int start, int stop)
        {
            float max = -999F;

            for (int i = start; i < stop; i++)
            {
                if (max < trace[i])
                {
                    max = trace[i];
                }
            }
            return max;
        }

        /// <summary>
        /// Mirror of PickupMax over the same half-open window; the 999 seed keeps the result at or
        /// below 999, and an empty window returns 999.
        /// </summary>
        private float PickupMin(ArraySegmentEx<float> trace, int start, int stop)
        {
            float min = 999F;

            for (int i = start; i < stop; i++)
            {
                if (min > trace[i])
                {
                    min = trace[i];
                }
            }
            return min;
        }

        /// <summary>
        /// Adds a demodulation error message when the active channel count parameter is zero; while
        /// that key is present a repeat failure adds nothing, so the first message stays.
        /// </summary>
        private void CheckDpcchSync()
        {
            if (m_numberOfActiveChannels.Value == 0)
            {
                if (!_statusBitsTable.ContainsKey(StatusQuestionableIntegritySignal.DemodError))
                {
                    _statusBitsTable.Add(StatusQuestionableIntegritySignal.DemodError,
                                     ApplicationResourceHelper.GetMessage(CommonResources.DpcchSynSearchFailed));
                }
            }
        }

        /// <summary>
        /// Same pattern for PRACH: zero bursts adds the burst-not-found message once.
        /// </summary>
        private void CheckPrachBursts(int numOfBursts)
        {
            if (numOfBursts == 0)
            {
                if (!_statusBitsTable.ContainsKey(StatusQuestionableIntegritySignal.BurstNotFound))
                {
                    _statusBitsTable.Add(StatusQuestionableIntegritySignal.BurstNotFound,
                                     ApplicationResourceHelper.GetMessage(CommonResources.PrachBurstSearchFailed));
                }
            }
        }

        /// <summary>
        /// One pass over every sample; an empty trace leaves the seeds, so the minimum reads
        /// 1000000 and the maximum -1000000.
        /// </summary>
        private void GetMinMaxOfTrace(ArraySegmentEx<float> trace)
        {
            double min = 1000000.0;
            double max = -1000000.0;
            for (int i = 0; i < trace.Length; i++)
            {
                if (trace[i] < min)
                {
                    min = trace[i];
                }
                if (trace[i] > max)
                {
                    max = trace[i];
                }
            }
            m_minPwr.Value = min;
            m_maxPwr.Value = max;
        }

        /// <summary>
        /// Walks the three traces together up to the length of the first, so the second and third
        /// need at least that many samples. The result is the largest absolute value among them,
        /// and an empty first trace leaves it at 0.
        /// </summary>
        private void GetMaxPhaseOfTrace(ArraySegmentEx<float> trace1, ArraySegmentEx<float> trace2,
            ArraySegmentEx<float> trace3)
        {
            double max = 0;
            for (int i = 0; i < trace1.Length; i++)
            {
                if (Math.Abs(trace1[i]) > max)
                {
                    max = Math.Abs(trace1[i]);
                }
                if (Math.Abs(trace2[i]) > max)
                {
                    max = Math.Abs(trace2[i]);
                }
                if (Math.Abs(trace3[i]) > max)
                {
                    max = Math.Abs(trace3[i]);
                }
            }
            m_maxPhase.Value = max;
        }

        #endregion
    }
}
