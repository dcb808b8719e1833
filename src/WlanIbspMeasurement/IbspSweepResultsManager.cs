/*
 * Turns the results of a WlanIbspSweep run into named data-dictionary parameters for display, and
 * runs an in-band spurious limit test per channel. The constructor binds every result field to its
 * dictionary entry. PrepareResources then sizes the local buffers and must run before any result
 * method. GetResultsOnMacComplete publishes the envelope trace, the spectrum converted to dBm, the
 * band powers, the trace array and the trigger level; GetResultsOnMacNewData refreshes only the
 * band powers. DoLimitTest then reads the copied band powers and dBm spectrum to build per-channel
 * limits, count failing channels and publish the adjacent-channel powers with their pass/fail
 * results.
 */
using System;
using BriroDor.InstInterfaces;
using ConfigNames = BriroDor.Instrument.Shared.InstrumentConfigNames;
using DataNames = BriroDor.Instrument.Shared.DataNames;
using Keysight.SA.Data;
using BriroDor.MAC.WlanIbsp;
using BriroDor.Types;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using Agilent.Common.MemoryManager;
using BriroDor.Utils;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    /// <summary>
    /// Each result list is built from one of the local ArraySegmentEx buffers, and those buffers
    /// are refilled on every sweep rather than reallocated.
    /// </summary>
    public class IbspSweepResultsManager
    {
        // Private data members
        private IDataDictionary m_data;
        private WlanIbspSweep m_mac;
        private IMessageService m_messageService;

        // Calculated
        private SAListParameter<Double> m_BandPowers;
        private SAListParameter<Double> m_DTTChanPowers;
        private SAListParameter<Double> m_AdjacentPowers;
        private IIntParameter m_channelNum;
        private IIntParameter m_TxRefIndex;
        private IAmplitudeParameter m_TxRefPower;
        private IAmplitudeParameter m_TotalPower;
        private IRelativeAmplitudeParameter m_Pos1TxPower;
        private IRelativeAmplitudeParameter m_Neg1TxPower;
        private IRelativeAmplitudeParameter m_Pos2TxPower;
        private IRelativeAmplitudeParameter m_Neg2TxPower;
		private IIntParameter m_NumOfExceptions;
		private IIntParameter m_PowerClass;
        private IRelativeAmplitudeParameter m_currAclr1;
        private IRelativeAmplitudeParameter m_currAclr2;
        private IRelativeAmplitudeParameter m_currAclr3;

        // Calculated Limits
        private SAListParameter<float> m_LimitBandPowers;

        /// <summary>
        /// Per-channel limit values in dBm that CalcLimits fills; the published m_LimitBandPowers
        /// list is built from it.
        /// </summary>
        private ArraySegmentEx<float> m_LimitBandPowers_Copy = new ArraySegmentEx<float>();
        private SAListParameter<float> m_BandPowerLimitTest;

        /// <summary>
        /// Per-channel test flags: 1 where a spectrum bin exceeded that channel's limit, otherwise
        /// 0.
        /// </summary>
        private ArraySegmentEx<float> m_BandPowerLimitTest_Copy = new ArraySegmentEx<float>();
        private IEnumParameter m_Pos1LimitTest;
        private IEnumParameter m_Neg1LimitTest;
        private IEnumParameter m_Pos2LimitTest;
        private IEnumParameter m_Neg2LimitTest;

        // Not mac data
        private IFrequencyParameter m_startFrequency;
        private IFrequencyParameter m_stopFrequency;
        private IFrequencyParameter m_rbw;

        // read only for display
        private IIntParameter m_FftPoints;

        /// <summary>
        /// Number of elements PrepareResources requests for each of the IQ and spectrum dBm
        /// buffers.
        /// </summary>
        private int m_MaxAcqPoints = 4194304;

        private IDoubleParameter m_detectedPeakPower;
        private IAmplitudeParameter m_MaxRFEnvPower;

        // For Manager validation
        private ArrayManager<float> m_ArrayManagerFloat;
        private ArrayManager<double> m_ArrayManagerDouble;

        /// <summary>
        /// After GetResultsOnMacComplete, slot 0 holds the RF envelope trace and slot 1 the
        /// spectrum trace.
        /// </summary>
        private SAListParameterArray<float> m_traceArray;
        private SAListParameter<float> m_SpectumTrace;
        private SAListParameter<float> m_RfEnvelopeTrace;
        private SAListParameter<float> m_IqRawDataTrace;

        private ArraySegmentEx<float> m_IQ_Data_dBm = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_Spec_Data_dBm = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_BandPowers_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_DTTChanPowers_Copy = new ArraySegmentEx<double>();

        /// <summary>
        /// Highest spectrum bin in the reference channel, found by the most recent CalcLimits call;
        /// it starts at -999 so that any real bin replaces it.
        /// </summary>
        private float max100kPSD;

        public SAListParameter<float> SpecTrace
        {
            get { return m_SpectumTrace; }
        }

        public SAListParameter<double> BandPowers
        {
            get { return m_BandPowers; }
        }

        public SAListParameter<double> DTTChanPowers
        {
            get { return m_DTTChanPowers; }
        }

        public SAListParameter<double> AdjacentPowers
        {
            get { return m_AdjacentPowers; }
        }

        /// <summary>
        /// Binds the result fields to the entries dd holds at this moment; no buffers exist until
        /// PrepareResources is called.
        /// </summary>
        public IbspSweepResultsManager(IDataDictionary dd, WlanIbspSweep mac, IMessageService messageService, ArrayManager<float> arrayMgrFloat, ArrayManager<double> arrayMgrDouble)
        {
            m_data = dd;
            m_mac = mac;
            m_messageService = messageService;
            m_ArrayManagerFloat = arrayMgrFloat;
            m_ArrayManagerDouble = arrayMgrDouble;

            InitializeDataObjects();
        }

        private void InitializeDataObjects()
        {
            m_traceArray = (SAListParameterArray<float>)m_data.SafeGet("ResultTraceArray");

            m_BandPowers = (SAListParameter<double>)m_data["BandPowers"];
            m_DTTChanPowers = (SAListParameter<double>)m_data.SafeGet("DTTChanPowers");
            m_AdjacentPowers = (SAListParameter<double>)m_data.SafeGet("AdjacentPowers");
            m_channelNum = (IIntParameter)m_data.SafeGet("ChannelNum");

            m_TxRefPower = (IAmplitudeParameter)m_data["TxRefPower"];
            m_TotalPower = (IAmplitudeParameter)m_data.SafeGet("TotalPower");
            m_Pos1TxPower = (IRelativeAmplitudeParameter)m_data["Pos1TxPower"];
            m_Neg1TxPower = (IRelativeAmplitudeParameter)m_data["Neg1TxPower"];
            m_Pos2TxPower = (IRelativeAmplitudeParameter)m_data["Pos2TxPower"];
            m_Neg2TxPower = (IRelativeAmplitudeParameter)m_data["Neg2TxPower"];
            m_TxRefIndex = (IIntParameter)m_data["TxRefIndex"];

			m_NumOfExceptions = (IIntParameter)m_data["NumOfExceptions"];
			m_PowerClass = (IIntParameter)m_data.SafeGet("PowerClass");

            m_currAclr1 = (IRelativeAmplitudeParameter)m_data.SafeGet("ACLRChannel1");
            m_currAclr2 = (IRelativeAmplitudeParameter)m_data.SafeGet("ACLRChannel2");
            m_currAclr3 = (IRelativeAmplitudeParameter)m_data.SafeGet("ACLRChannel3");

            m_LimitBandPowers = m_data.SafeGet<SAListParameter<float>>("LimitBandPowers");
            m_BandPowerLimitTest = m_data.SafeGet<SAListParameter<float>>("BandPowersLimitTest");
            m_Pos1LimitTest = (IEnumParameter)m_data.SafeGet("Pos1LimitTest");
            m_Neg1LimitTest = (IEnumParameter)m_data.SafeGet("Neg1LimitTest");
            m_Pos2LimitTest = (IEnumParameter)m_data.SafeGet("Pos2LimitTest");
            m_Neg2LimitTest = (IEnumParameter)m_data.SafeGet("Neg2LimitTest");
            //this data are not mac data , but were set by mac as global data:
            m_startFrequency = (IFrequencyParameter)m_data.SafeGet("StartFrequency");
            m_stopFrequency = (IFrequencyParameter)m_data.SafeGet("StopFrequency");
            m_rbw = (IFrequencyParameter)m_data.SafeGet("Resolution Band Width");

            m_FftPoints = m_data.SafeGet<IIntParameter>("FftPoints");

            m_detectedPeakPower = (IDoubleParameter)m_data.SafeGet("DetectedPeakPowerLevelRFBurstRel");
            m_MaxRFEnvPower = (IAmplitudeParameter)m_data.SafeGet("MaxRFEnvPower");

            m_SpectumTrace = m_data.SafeGet<SAListParameter<float>>("SpectrumTrace");
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");
            m_IqRawDataTrace = m_data.SafeGet<SAListParameter<float>>("IqRawDataTrace");
        }

        /// <summary>
        /// Must run before the result methods, which resize and index these buffers.
        /// </summary>
        public void PrepareResources()
        {
            m_ArrayManagerFloat.AllocSegment(m_IQ_Data_dBm, m_MaxAcqPoints);
            m_ArrayManagerFloat.AllocSegment(m_Spec_Data_dBm, m_MaxAcqPoints);

            // The DTT copy gets one more slot than the band-power copies because DoLimitTest puts
            // the total power in front of the channel powers.
            m_ArrayManagerDouble.AllocSegment(m_BandPowers_Copy, 42);
            m_ArrayManagerDouble.AllocSegment(m_DTTChanPowers_Copy, 43);
            m_ArrayManagerFloat.AllocSegment(m_LimitBandPowers_Copy, 42);
            m_ArrayManagerFloat.AllocSegment(m_BandPowerLimitTest_Copy, 42);

            // Starts every buffer at zero length, so each result method sets the length to match
            // the data it copies in.
            m_IQ_Data_dBm.Resize(0);
            m_Spec_Data_dBm.Resize(0);
            m_BandPowers_Copy.Resize(0);
            m_DTTChanPowers_Copy.Resize(0);
            m_LimitBandPowers_Copy.Resize(0);
            m_BandPowerLimitTest_Copy.Resize(0);
        }

        public void ReleaseResources()
        {
        }

        /// <summary>
        /// GetTraceArray must come after GetFFTData: GetFFTData writes the spectrum into every
        /// trace slot, and GetTraceArray then puts the envelope into slot 0.
        /// </summary>
        public void GetResultsOnMacComplete()
        {

            GetRFEnvelopeData();
            GetFFTData();
            GetIBSperiousResults();
            GetTraceArray();
            UpdateTriggerLevel();
        }

        /// <summary>
        /// Refreshes only the band and total powers; the spectrum, traces and limit test stay as
        /// they were.
        /// </summary>
        public void GetResultsOnMacNewData()
        {
            GetIBSperiousResults();
        }

        /// <summary>
        /// The envelope trace is built straight from the MAC's IQ data.
        /// </summary>
        private void GetRFEnvelopeData()
        {
            m_IQ_Data_dBm.Resize(m_mac.IQ_Data_dBm.Count);
            m_RfEnvelopeTrace.Value = ListValueUtil.GetSAListValue(m_mac.IQ_Data_dBm);
        }
        private void GetFFTData()
        {
            if (m_mac.SpecTraceOut != null)
            {
                int tracePoints = m_mac.SpecTraceOut.Count;
                // FftPoints reports the MAC's raw point count, including 0 or 1.
                m_FftPoints.Value = tracePoints;

                if (tracePoints > 0)
                {
                    m_Spec_Data_dBm.Resize(tracePoints);
                }

                // With fewer than two points the spectrum becomes a single 0 value, so the trace
                // is never left empty.
                if (tracePoints > 1)
                {
                    ConvertMagSqrTodBm(m_mac.SpecTraceOut, m_Spec_Data_dBm);
                }
                else
                {
                    m_Spec_Data_dBm.Resize(1);
                    m_Spec_Data_dBm.CopyFrom(new float[1]);
                }
                m_SpectumTrace.Value = ListValueUtil.GetSAListValue(m_Spec_Data_dBm);
                for (int i = 0; i < m_traceArray.Size; i++)
                {
                    m_traceArray[i].Value = m_SpectumTrace.Value;
                }
            }
        }

        private void GetTraceArray()
        {
            m_traceArray[0].Value = m_RfEnvelopeTrace.Value;
            m_traceArray[1].Value = m_SpectumTrace.Value;
        }
        private void GetIBSperiousResults()
        {
            // When the MAC has no band powers, the previous BandPowers and TotalPower values stay
            // published.
            if (m_mac.BandPowers != null)
            {
                m_BandPowers_Copy.Resize(m_mac.BandPowers.Length);
                for (int i = 0; i < m_mac.BandPowers.Length; i++)
                {
                    m_BandPowers_Copy[i] = m_mac.BandPowers[i];
                }
                m_BandPowers.Value = ListValueUtil.GetSAListValue(m_BandPowers_Copy);
                m_TotalPower.Value = m_mac.TotalPower;
            }
        }

        /// <summary>
        /// Publishes the envelope peak in dBm and moves the RF-burst trigger when the peak has
        /// changed by more than 0.5 dB.
        /// </summary>
        private void UpdateTriggerLevel()
        {
            // The negated test also rejects NaN, and it rules out zero or negative values, which
            // have no logarithm.
            if (!(m_mac.MaxRfEnvPower > 0))
            {
                return;
            }

            // Example: a MaxRfEnvPower of 0.01 gives -20 plus the volts-squared-to-dBm offset.
            m_MaxRFEnvPower.Value = 10.0 * Math.Log10(m_mac.MaxRfEnvPower) + ActiveInput.GetVoltsSqToDbm();

            double delta = 0.5;
            // The 0.5 dB hysteresis keeps small changes in the peak from retuning the trigger on
            // every sweep.
            if (Math.Abs(m_MaxRFEnvPower.Value - m_detectedPeakPower.Value) > delta)
            {
                m_detectedPeakPower.Value = m_MaxRFEnvPower.Value;

                if (TriggerUtils.IsRfBurstRel(m_data))
                {
                    TriggerUtils.AdjustRfBurstRel(m_mac, m_data, m_MaxRFEnvPower.Value);
                }
            }
        }

        /// <summary>
        /// Each further display conversions are expensive, so a local conversion is done.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        private void ConvertMagSqrTodBm(ArraySegmentEx<float> input, ArraySegmentEx<float> output)
        {
            // We may need to convert to the power when voltSqThreshold was set.
            double offset = IoUtils.GetVoltsSqToDbmForInput();

            // output must already hold input.Length elements; GetFFTData resizes it before calling
            // this.
            for (int i = 0; i < input.Length; i++)
            {
                // Example: a bin of 0.001 becomes -30 plus the offset; a bin of 0 becomes negative
                // infinity.
                output[i] = (float)(10.0 * Math.Log10(input[i]) + offset);
            }
        }

        /// <summary>
        /// Channel width, lowest channel number and lowest frequency all depend on the WLANRadioStd
        /// value: the defaults are 6 MHz, 14 and 470 MHz.
        /// </summary>
        public void DoLimitTest()
        {
            int channelBW = calcChanBW();
            int lowestChanIndex = calcLowestChanIndex();
            double lowestFreq = calcLowestFreq();
            // Without MAC band powers every result list is set to one NaN entry, and the method
            // stops before any limits are computed.
            if (m_mac.BandPowers == null)
            {                                         // if no powers are available, show NaN and clear limits/amplitudes from graph:
                m_BandPowerLimitTest.Value = new SAListValue<float>(new float[] { float.NaN });
                m_LimitBandPowers.Value = new SAListValue<float>(new float[] { float.NaN });
                m_BandPowers.Value = new SAListValue<double>(new double[] { double.NaN });
                m_SpectumTrace.Value = new SAListValue<float>(new float[] { float.NaN });
                m_DTTChanPowers.Value = new SAListValue<double>(new double[] { double.NaN });
                m_AdjacentPowers.Value = new SAListValue<double>(new double[] { double.NaN });
                return;
            }
            // Republishes the copies made by the earlier result methods, so the test and the
            // display use the same data.
            m_BandPowers.Value = ListValueUtil.GetSAListValue(m_BandPowers_Copy);
            m_SpectumTrace.Value = ListValueUtil.GetSAListValue(m_Spec_Data_dBm);

            //fill the DTT channel trace data block: start on the left with total power and fill up with channel powers:
            m_DTTChanPowers_Copy.Resize(m_mac.BandPowers.Length + 1);
            // Slots that are not filled below stay NaN.
            for (int i = 0; i < (m_mac.BandPowers.Length + 1); i++)
            {
                m_DTTChanPowers_Copy[i] = Double.NaN;
            }

            double startFrequency = m_startFrequency.Value;
            int startIndex = (int)((lowestFreq - startFrequency) / channelBW);
            // The number of whole channels between the lowest frequency and the sweep start, which
            // is the band index of the first measured channel. Example: start 482 MHz, lowest 470
            // MHz, width 6 MHz gives 2.
            int currTotalChanNumb = (int)((startFrequency - lowestFreq) / channelBW);
            // Band index of the last whole channel before the stop frequency. Continuing the
            // example with stop 530 MHz: 48/6 + 2 - 1 = 9.
            int stopIndex = (int)((m_stopFrequency.Value - m_startFrequency.Value) / channelBW) + currTotalChanNumb - 1;
            // The number of channels in the sweep; the example gives 9 - 2 + 1 = 8.
            int numOfChanPowers = stopIndex - currTotalChanNumb + 1;

            // Slot 0 holds the total power, and the channel powers follow from slot 1.
            m_DTTChanPowers_Copy[0] = m_TotalPower.Value;
            for (int j = 0; j < numOfChanPowers; j++)
            {
                m_DTTChanPowers_Copy[j + 1] = m_BandPowers_Copy[j];
            }
            m_DTTChanPowers.Value = ListValueUtil.GetSAListValue(m_DTTChanPowers_Copy);
            // fill the channel adjacent test band:
            if (m_LimitBandPowers_Copy.Length != m_mac.BandPowers.Length)
            {
                m_LimitBandPowers_Copy.Resize(m_mac.BandPowers.Length);
            }
            // Example: channel 17 with lowest index 14 gives band index 3.
            int currChan = m_channelNum.Value - lowestChanIndex;   // IBS current chan index in current chain

            int refIndex = 0;
            // When the requested channel lies in the sweep it becomes the reference; with the
            // example (3 within 2..9) refIndex is 3 - 2 = 1.
            if (currTotalChanNumb <= currChan && currChan <= stopIndex)
            {                                               // current chanel is Within the band
                refIndex = currChan - currTotalChanNumb;
                m_TxRefPower.Value = m_BandPowers_Copy[refIndex];
                CalcLimits(refIndex, m_TxRefPower.Value);
                m_TxRefIndex.Value = m_channelNum.Value;
            }
            else
            {                                                           // channel NOT in current band:
                // Otherwise the strongest channel becomes the reference. Because the search starts
                // at -999, index 0 with -999 is kept if no channel power is above that.
                double tempPower = -999;
                int maxPowerIndex = 0;
                for (int i = 0; i < m_mac.BandPowers.Length; i++)      // search for maximum power and the index
                {                                                        //for reference
                    if (tempPower < m_BandPowers_Copy[i])
                    {
                        tempPower = m_BandPowers_Copy[i];
                        maxPowerIndex = i;
                    }
                }
                refIndex = maxPowerIndex;
                m_TxRefPower.Value = tempPower;
                CalcLimits(maxPowerIndex, tempPower);
                // Converts the sweep index back to a channel number. Example: refIndex 4, start
                // 482 MHz, lowest 470 MHz, width 6 MHz gives (24 + 12) / 6 + 14 = 20.
                m_TxRefIndex.Value = (int)((refIndex * channelBW + startFrequency - lowestFreq) / channelBW) + lowestChanIndex;
            }
            //Perform the limit test:
            if (m_BandPowerLimitTest_Copy.Length != m_mac.BandPowers.Length)
            {
                m_BandPowerLimitTest_Copy.Resize(m_mac.BandPowers.Length);
            }
            // Clears flags left over from the previous test.
            for (int i = 0; i < m_mac.BandPowers.Length; i++)
            {
                m_BandPowerLimitTest_Copy[i] = 0;
            }
            int exceptions = 0;
            for (int i = 0; i < m_SpectumTrace.Value.Length; i++)
            {
                // Maps bin i to its channel. With a 100 kHz RBW and 6 MHz channels, bins 0 to 59
                // map to channel 0 and bin 60 to channel 1.
                int index = i * (int)m_rbw.Value / (int)channelBW;     //get the right index to for limits

                if (m_SpectumTrace.Value[i] > m_LimitBandPowers.Value[index])
                {                                                       // exception
                    m_BandPowerLimitTest_Copy[index] = 1;
                    exceptions++;
                    // Jumps to the last bin of the failing channel so the loop's i++ lands on the
                    // next channel's first bin. Each channel therefore counts at most one
                    // exception; with 60 bins per channel, index 0 gives i = 59.
                    i = ((index + 1) * (int)channelBW) / (int)m_rbw.Value - 1;      // go to next channel in the Limit test ->adjusting i to move the right channel's Index
                }
            }
            m_BandPowerLimitTest.Value = ListValueUtil.GetSAListValue(m_BandPowerLimitTest_Copy);
            m_NumOfExceptions.Value = exceptions;
            // Any exception at all sets this flag true.
            IBooleanParameter ibsFailFlag = (IBooleanParameter)m_data.SafeGet("Calculate Climits Fail");
            if (exceptions >= 1)
            {
                ibsFailFlag.Value = true;
            }
            else
            {
                ibsFailFlag.Value = false;
            }
            // write the adjacent values
            m_Neg1TxPower.Value = Double.NaN;
            m_Neg2TxPower.Value = Double.NaN;
            m_Pos1TxPower.Value = Double.NaN;
            m_Pos2TxPower.Value = Double.NaN;
            // Neighbours that fail the bounds checks below keep NaN power and Pass, not values
            // from an earlier run.
            m_Neg1LimitTest.Value = LimitTestResult.Pass;
            m_Neg2LimitTest.Value = LimitTestResult.Pass;
            m_Pos1LimitTest.Value = LimitTestResult.Pass;
            m_Pos2LimitTest.Value = LimitTestResult.Pass;


            // Each neighbour is reported only if it lies inside the measured channels; a flag
            // above 0.1 means the loop above set it to 1.
            if (refIndex - 1 >= 0)
            {
                m_Neg1TxPower.Value = m_BandPowers_Copy[refIndex - 1];
                if (m_BandPowerLimitTest_Copy[refIndex - 1] > 0.1)
                {
                    m_Neg1LimitTest.Value = LimitTestResult.Fail;
                }
            }
            if (refIndex + 1 < numOfChanPowers)
            {

                m_Pos1TxPower.Value = m_BandPowers_Copy[refIndex + 1];
                if (m_BandPowerLimitTest_Copy[refIndex + 1] > 0.1)
                {
                    m_Pos1LimitTest.Value = LimitTestResult.Fail;
                }
            }
            if (refIndex - 2 >= 0)
            {
                m_Neg2TxPower.Value = m_BandPowers_Copy[refIndex - 2];
                if (m_BandPowerLimitTest_Copy[refIndex - 2] > 0.1)
                {
                    m_Neg2LimitTest.Value = LimitTestResult.Fail;
                }
            }
            if (refIndex + 2 < numOfChanPowers)
            {
                m_Pos2TxPower.Value = m_BandPowers_Copy[refIndex + 2];
                if (m_BandPowerLimitTest_Copy[refIndex + 2] > 0.1)
                {
                    m_Pos2LimitTest.Value = LimitTestResult.Fail;
                }
            }
            // Order of the published list: channel number, reference power, +1, -1, +2 and -2
            // neighbour powers, then the exception count.
            double[] tempAdjPwrData = {m_channelNum.Value, m_TxRefPower.Value, m_Pos1TxPower.Value,
                                       m_Neg1TxPower.Value, m_Pos2TxPower.Value, m_Neg2TxPower.Value,exceptions};
            m_AdjacentPowers.Value = new SAListValue<double>(tempAdjPwrData);
        }

        /// <summary>
        /// Sets every channel's limit from the reference power minus an ACLR value, never below -84
        /// dBm, and sets the reference channel's limit from its own spectrum peak.
        /// </summary>
        private void CalcLimits(int refIndex, double refPower)
        {
            for (int i = 0; i < m_mac.BandPowers.Length; i++)
            {
                // Example: reference power -10 with ACLR3 60 gives -70; with ACLR3 80 the result
                // of -90 is raised to -84.
                m_LimitBandPowers_Copy[i] = (float)Math.Max((refPower - m_currAclr3.Value), (-84));   // all channels are set with -84 dBm as minimum
            }
            // The reference channel's bin range. With refIndex 1, a 6 MHz channel and a 100 kHz
            // RBW this is bins 60 to 119.
            int Chan_start_Index = ((refIndex) * calcChanBW()) / (int)m_rbw.Value;                       // start index of the utilized channel
            int Chan_stop_Index = Chan_start_Index + calcChanBW() / (int)m_rbw.Value;                  // stop index of the utilized channel

            max100kPSD = -999;
            for (int i = Chan_start_Index; i < Chan_stop_Index; i++)
            {
                if (max100kPSD < m_Spec_Data_dBm[i])                                                     // maximum reached so far?
                {
                    max100kPSD = m_Spec_Data_dBm[i];
                }
            }
            // The reference channel's limit sits 0.1 dB above its highest bin, so its own bins
            // stay below it. If the range holds no bins the limit becomes -998.9.
            m_LimitBandPowers_Copy[refIndex] = max100kPSD + (0.1F);                    // set utilized frequency +0.1 dB relative specden
            if (refIndex - 1 >= 0)
            {
                // The first neighbours on each side use ACLR1 and the second neighbours use ACLR2,
                // both with the same -84 dBm floor.
                m_LimitBandPowers_Copy[refIndex - 1] = (float)Math.Max((refPower - m_currAclr1.Value), (-84));    // lower adjascent channel
            }
            if (refIndex + 1 < m_mac.BandPowers.Length)
            {
                m_LimitBandPowers_Copy[refIndex + 1] = (float)Math.Max((refPower - m_currAclr1.Value), (-84));     // upper adjascent channel
            }
            if (refIndex - 2 >= 0)
            {
                m_LimitBandPowers_Copy[refIndex - 2] = (float)Math.Max((refPower - m_currAclr2.Value), (-84));    // second lower adjascent channel
            }
            if (refIndex + 2 < m_mac.BandPowers.Length)
            {
                m_LimitBandPowers_Copy[refIndex + 2] = (float)Math.Max((refPower - m_currAclr2.Value), (-84));    // second upper adjascent channel
            }
            m_LimitBandPowers.Value = ListValueUtil.GetSAListValue(m_LimitBandPowers_Copy);
        }

        /// <summary>
        /// Returns 7 MHz for the five-MHz legacy standard, 8 MHz for the ten-MHz legacy standard,
        /// and 6 MHz otherwise.
        /// </summary>
        private int calcChanBW()
        {
            int chanBW = 6000000;
            IEnumParameter wlanDeviceType = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            if ((WLANRadioStandard)wlanDeviceType.Value == WLANRadioStandard.UserDefined802_11_2007FiveMhzLegacy)
            {
                chanBW = 7000000;
            }
            else if ((WLANRadioStandard)wlanDeviceType.Value == WLANRadioStandard.UserDefined802_11_2007TenMhzLegacy)
            {
                chanBW = 8000000;
            }
            return chanBW;
        }

        /// <summary>
        /// Returns 28 for the five-MHz legacy standard, 21 for the ten-MHz legacy standard, and 14
        /// otherwise.
        /// </summary>
        private int calcLowestChanIndex()
        {
            int lowestChanIndex = 14;
            IEnumParameter wlanDeviceType = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            if ((WLANRadioStandard)wlanDeviceType.Value == WLANRadioStandard.UserDefined802_11_2007FiveMhzLegacy)
            {
                lowestChanIndex = 28;
            }
            else if ((WLANRadioStandard)wlanDeviceType.Value == WLANRadioStandard.UserDefined802_11_2007TenMhzLegacy)
            {
                lowestChanIndex = 21;
            }
            return lowestChanIndex;
        }

        /// <summary>
        /// Only the five-MHz legacy standard moves the lowest frequency, to 527.25 MHz; every other
        /// standard uses 470 MHz.
        /// </summary>
        private double calcLowestFreq()
        {
            double lowestFreq = 470000000;
            IEnumParameter wlanDeviceType = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            if ((WLANRadioStandard)wlanDeviceType.Value == WLANRadioStandard.UserDefined802_11_2007FiveMhzLegacy)
            {
                lowestFreq = 527250000;
            }
            return lowestFreq;
        }
    }
}
