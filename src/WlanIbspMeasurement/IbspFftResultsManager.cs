/*
 * Copies the spectrum trace and per-channel powers out of the WlanIbspFFT object into pooled
 * buffers, then publishes them to data-dictionary parameters and runs a per-channel limit test.
 * Calls must come in order: PrepareResources allocates and empties the buffers,
 * GetResultsOnMacComplete fills the trace and band-power copies, and DoLimitTest reads those
 * copies. DoLimitTest builds per-channel limits through CalcLimits, flags channels whose trace
 * rises above their limit, and fills the adjacent-channel summary. Channel width, lowest channel
 * number and lowest channel frequency come from the "WLANRadioStd" parameter, which is read again
 * on every call.
 */
using System;
using System.Linq;
using BriroDor.Instrument.Shared.Utils;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    /// <summary>
    /// Holds the buffers between GetResultsOnMacComplete and DoLimitTest, so both must run on the
    /// same instance for one result.
    /// </summary>
    public class IbspFftResultsManager
    {
        #region Fields
        private IDataDictionary m_data;
        /// <summary>
        /// Source of SpecTrace100kHz, ChanPowers, TotalPower, TotalSpan, ResolutionBW and
        /// AcquisitionNumber; only read here, never written.
        /// </summary>
        private WlanIbspFFT m_mac;
        private IMessageService m_messageService;

        IFrequencyParameter m_startFrequency;
        IFrequencyParameter m_stopFrequency;
        IFrequencyParameter m_rbw;
        protected IEnumParameter m_TraceType;

        /// <summary>
        /// Per-channel band powers in dBm, one entry per channel-width slice of the span, published
        /// from m_BandPowers_Copy.
        /// </summary>
        private SAListParameter<double> m_BandPowers;
        /// <summary>
        /// Total power followed by the band powers, so entry k+1 belongs to band k.
        /// </summary>
        private SAListParameter<double> m_DTTChanPowers;
        /// <summary>
        /// Seven-value summary written at the end of DoLimitTest.
        /// </summary>
        private SAListParameter<double> m_AdjacentPowers;

        private SAListParameter<float> m_FftSpectumTrace;

        IIntParameter m_channelNum;
        IIntParameter m_TxRefIndex;
        IAmplitudeParameter m_TxRefPower;
        IAmplitudeParameter m_TotalPower;

        IRelativeAmplitudeParameter m_Pos1TxPower;
        IRelativeAmplitudeParameter m_Neg1TxPower;
        IRelativeAmplitudeParameter m_Pos2TxPower;
        IRelativeAmplitudeParameter m_Neg2TxPower;
        IIntParameter m_NumOfExceptions;

        IIntParameter m_PowerClass;

        IRelativeAmplitudeParameter m_currAclr1;
        IRelativeAmplitudeParameter m_currAclr2;
        IRelativeAmplitudeParameter m_currAclr3;
        /// <summary>
        /// Per-channel limit levels that CalcLimits publishes and the trace test reads by channel
        /// index.
        /// </summary>
        SAListParameter<float>  m_LimitBandPowers;
        /// <summary>
        /// Per-channel flags: 1 where any trace point exceeded the channel limit, otherwise 0.
        /// </summary>
        SAListParameter<float> m_BandPowerLimitTest;

        IEnumParameter m_Pos1LimitTest;
        IEnumParameter m_Neg1LimitTest;
        IEnumParameter m_Pos2LimitTest;
        IEnumParameter m_Neg2LimitTest;

        ArraySegmentEx<float> m_LimitBandPowers_Copy = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_BandPowerLimitTest_Copy = new ArraySegmentEx<float>();


        // acquisition buffers
        private int m_MaxAcqPoints = 32009;
        /// <summary>
        /// Pools that back the ArraySegmentEx buffers; PrepareResources takes all five segments
        /// from them.
        /// </summary>
        ArrayManager<float> m_ArrayManagerFloat;
        ArrayManager<double> m_ArrayManagerDouble;
        /// <summary>
        /// Working copy of the spectrum trace; GetFFTData sets its length and CalcLimits reads the
        /// reference channel's points from it.
        /// </summary>
        ArraySegmentEx<float> m_FFT_Data_dBm = new ArraySegmentEx<float>();
        ArraySegmentEx<double> m_BandPowers_Copy = new ArraySegmentEx<double>();
        ArraySegmentEx<double> m_DTTChanPowers_Copy = new ArraySegmentEx<double>();

        public SAListParameter<float> SpecTrace
        {
            get
            {
                return m_FftSpectumTrace;
            }
        }

        public SAListParameter<double> BandPowers
        {
            get
            {
                return m_BandPowers;
            }
        }

        public SAListParameter<double> DTTChanPowers
        {
            get
            {
                return m_DTTChanPowers;
            }
        }

        public SAListParameter<double> AdjacentPowers
        {
            get
            {
                return m_AdjacentPowers;
            }
        }

        #endregion // Fields

        /// <summary>
        /// Highest trace value inside the reference channel; CalcLimits sets it and uses it for
        /// that channel's limit.
        /// </summary>
        float max100kPSD;

        #region Constructor
        /// <summary>
        /// Looks up every parameter once, at construction, so all later methods work on the same
        /// parameter objects.
        /// </summary>
        public IbspFftResultsManager(IDataDictionary dd,
                                    WlanIbspFFT mac,
                                    IMessageService messageService,
                                    ArrayManager<float> arrayMgrFloat,
                                    ArrayManager<double> arrayMgrDouble)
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
            m_startFrequency = (IFrequencyParameter)m_data.SafeGet("StartFrequency");
            m_stopFrequency = (IFrequencyParameter)m_data.SafeGet("StopFrequency");
            m_rbw = (IFrequencyParameter)m_data.SafeGet("Resolution Band Width");
            m_TraceType = (IEnumParameter)m_data["Trace Type"];
            m_FftSpectumTrace = (SAListParameter<float>)m_data.SafeGet("SpectrumTrace");

            m_BandPowers = (SAListParameter<double>)m_data.SafeGet("BandPowers");
            m_DTTChanPowers = (SAListParameter<double>)m_data.SafeGet("DTTChanPowers");
            m_AdjacentPowers = (SAListParameter<double>)m_data.SafeGet("AdjacentPowers");

            

            m_channelNum = (IIntParameter)m_data.SafeGet("ChannelNum");
            m_TxRefIndex = m_data.SafeGet<IIntParameter>("TxRefIndex");
            m_TxRefPower = (IAmplitudeParameter)m_data.SafeGet("TxRefPower");
            m_TotalPower = (IAmplitudeParameter)m_data.SafeGet("TotalPower");

            m_Pos1TxPower = (IRelativeAmplitudeParameter)m_data.SafeGet("Pos1TxPower");
            m_Neg1TxPower = (IRelativeAmplitudeParameter)m_data.SafeGet("Neg1TxPower");
            m_Pos2TxPower = (IRelativeAmplitudeParameter)m_data.SafeGet("Pos2TxPower");
            m_Neg2TxPower = (IRelativeAmplitudeParameter)m_data.SafeGet("Neg2TxPower");
            m_NumOfExceptions = (IIntParameter)m_data.SafeGet("NumOfExceptions");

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
        }
        #endregion // Constructor


        /// <summary>
        /// Capacities are fixed: 32009 trace points, 42 band powers, limits and flags, and 43
        /// combined powers, which is one slot for total power plus 42 bands. Each segment is then
        /// resized to zero so it reads as empty until filled.
        /// </summary>
        public void PrepareResources()
        {
            m_ArrayManagerFloat.AllocSegment(m_FFT_Data_dBm, m_MaxAcqPoints);

            m_ArrayManagerDouble.AllocSegment(m_BandPowers_Copy, 42);
            m_ArrayManagerDouble.AllocSegment(m_DTTChanPowers_Copy, 43);
            m_ArrayManagerFloat.AllocSegment(m_LimitBandPowers_Copy, 42);
            m_ArrayManagerFloat.AllocSegment(m_BandPowerLimitTest_Copy, 42);

            m_FFT_Data_dBm.Resize(0);
            m_DTTChanPowers_Copy.Resize(0);
            m_BandPowers_Copy.Resize(0);
            m_LimitBandPowers_Copy.Resize(0);
            m_BandPowerLimitTest_Copy.Resize(0);
        }

        public void ReleaseResources()
        {

        }

        /// <summary>
        /// Fills the buffers that DoLimitTest later publishes and tests.
        /// </summary>
        public void GetResultsOnMacComplete()
        {
            GetFFTData();
            GetPowerResults();
        }

        /// <summary>
        /// When SpecTrace100kHz is null the trace buffer keeps its previous length and contents.
        /// </summary>
        private void GetFFTData()
        {
            if (m_mac.SpecTrace100kHz != null)
            {
                int numPoints = 0;
                // An exact floating-point match on a 320.09 MHz span gives a fixed 32000 points.
                if (m_mac.TotalSpan == 320090000.0)
                {
                    numPoints = 32000;
                }
                else if (m_mac.AcquisitionNumber == 1)
                {
                    // A single acquisition drops 9 points from span/RBW; for example, 100 MHz at
                    // 100 kHz RBW gives 1000 - 9 = 991 points. Multiple acquisitions drop 200,
                    // giving 800 for the same span.
                    numPoints = (int)(m_mac.TotalSpan / m_mac.ResolutionBW) - 9;
                }
                else
                {
                    numPoints = (int)(m_mac.TotalSpan / m_mac.ResolutionBW) - 200;
                }
                m_FFT_Data_dBm.Resize(numPoints);
                for (int i = 0; i < numPoints; i++)
                {
                    m_FFT_Data_dBm[i] = m_mac.SpecTrace100kHz[i];
                }
            }
        }

        /// <summary>
        /// Runs only when ChanPowers is non-null; otherwise both the band-power copy and TotalPower
        /// stay as they were.
        /// </summary>
        private void GetPowerResults()
        {
            // channel power
            if (m_mac.ChanPowers != null)
            {
                m_BandPowers_Copy.Resize(m_mac.ChanPowers.Length);
                for (int i = 0; i < m_mac.ChanPowers.Length; i++)
                {
                    m_BandPowers_Copy[i] = m_mac.ChanPowers[i];
                }

                m_TotalPower.Value = m_mac.TotalPower;
            }

        }

        public void DoAverage()
        {

        }

        /// <summary>
        /// Publishes the trace and band powers, builds the combined power list, chooses a reference
        /// channel, sets limits, tests every channel, and reports the neighbours at ±1 and ±2 of
        /// the reference.
        /// </summary>
        public void DoLimitTest()
        {
            int channelBW = calcChanBW();
            int lowestChanNum = calcLowestChanIndex();
            double lowestChanIFFreq = calcLowestFreq();

            // With no channel powers, all six list results become a single NaN and nothing else is
            // updated, including TxRefPower and the limit-test flags.
            if (m_mac.ChanPowers == null)
            {
                m_BandPowerLimitTest.Value = new SAListValue<float>(new float[] { float.NaN });
                m_LimitBandPowers.Value = new SAListValue<float>(new float[] { float.NaN });
                m_BandPowers.Value = new SAListValue<double>(new double[] { float.NaN });
                m_FftSpectumTrace.Value = new SAListValue<float>(new float[] { float.NaN });
                m_DTTChanPowers.Value = new SAListValue<double>(new double[] { float.NaN });
                m_AdjacentPowers.Value = new SAListValue<double>(new double[] { float.NaN });
                return;
            }
            
            // band powers
            m_BandPowers.Value = ListValueUtil.GetSAListValue<double>(m_BandPowers_Copy);
            m_FftSpectumTrace.Value = ListValueUtil.GetSAListValue<float>(m_FFT_Data_dBm);

            // One slot more than there are channels, so total power can sit in front of the bands.
            // Prefilling with NaN leaves any slot past bwPoints as NaN.
            m_DTTChanPowers_Copy.Resize(m_mac.ChanPowers.Length + 1);
            for (int i = 0; i < m_mac.ChanPowers.Length + 1; i++)
            {
                m_DTTChanPowers_Copy[i] = float.NaN;
            }

            // The start frequency is compared directly with lowestChanIFFreq (470e6 and similar),
            // so both are in Hz despite the local name.
            double startfreqMHz = m_startFrequency.Value;
            int startIndex = (int)((lowestChanIFFreq - startfreqMHz) / channelBW);
            int lowestIndex = (int)((startfreqMHz - lowestChanIFFreq) / channelBW);
            // Example with the default standard (6 MHz, 470 MHz) and a span of 470–722 MHz:
            // lowestIndex = 0 and highestIndex = 252e6/6e6 + 0 - 1 = 41, so bwPoints = 42, which
            // matches the 42-entry buffers.
            int highestIndex = (int)((m_stopFrequency.Value - m_startFrequency.Value) / channelBW) + lowestIndex - 1;
            int bwPoints = highestIndex - lowestIndex + 1;

            m_DTTChanPowers_Copy[0] = m_TotalPower.Value;

            // bwPoints must not exceed the number of band powers copied from ChanPowers.
            for (int i = 0; i < bwPoints; i++)
            {
                m_DTTChanPowers_Copy[i+1] = m_BandPowers_Copy[i];
            }
            m_DTTChanPowers.Value = ListValueUtil.GetSAListValue<double>(m_DTTChanPowers_Copy);

            // acpr and limit test
            if (m_LimitBandPowers_Copy.Length != m_mac.ChanPowers.Length)
            {
                m_LimitBandPowers_Copy.Resize(m_mac.ChanPowers.Length);
            }
            // Converts the requested channel number to an offset from the lowest channel; channel
            // 20 with the default lowest channel 14 gives 6.
            int txRefIdx = m_channelNum.Value - lowestChanNum;
            int txBandRefIndex = 0; // table index


            // If the requested channel falls inside the measured span, its own band power becomes
            // the reference.
            if (txRefIdx >= lowestIndex && txRefIdx <= highestIndex)
            {
                txBandRefIndex = txRefIdx - lowestIndex; // table index
                m_TxRefPower.Value = m_BandPowers_Copy[txBandRefIndex];
                CalcLimits(txBandRefIndex, m_TxRefPower.Value);
                m_TxRefIndex.Value = m_channelNum.Value;
            }
            else
            {
                // Otherwise the strongest band becomes the reference. Ties keep the earlier index,
                // and if no band exceeds -999 the reference falls back to index 0 with power -999.
                double refPower = -999;
                int refIdx = 0;
                for (int i = 0; i < m_mac.ChanPowers.Length; i++)
                {
                    if (refPower < m_BandPowers_Copy[i])
                    {
                        refPower = m_BandPowers_Copy[i];
                        refIdx = i;
                    }
                }

                txBandRefIndex = refIdx; // table index
                m_TxRefPower.Value = refPower;
                CalcLimits(refIdx, refPower);
                // Maps the table index back to a channel number. With refIdx 5, 6 MHz channels,
                // start 476 MHz and lowest 470 MHz: (30e6 + 476e6 - 470e6)/6e6 = 6, plus 14 gives
                // channel 20.
                m_TxRefIndex.Value = (int)((refIdx * channelBW + startfreqMHz - lowestChanIFFreq) / channelBW) + lowestChanNum;
            }

            if (m_BandPowerLimitTest_Copy.Length != m_mac.ChanPowers.Length)
            {
                m_BandPowerLimitTest_Copy.Resize(m_mac.ChanPowers.Length);
            }

            // Clears the flags so that only channels failing in this pass are marked.
            for (int i = 0; i < m_mac.ChanPowers.Length; i++)
            {
                m_BandPowerLimitTest_Copy[i] = 0;
            }

            int exceedingPoints = 0;
            for (int i = 0; i < m_FftSpectumTrace.Value.Length; i++)
            {
                // Integer mapping from trace point to channel. At 100 kHz RBW and 6 MHz channels,
                // points 0–59 map to channel 0 and points 60–119 to channel 1.
                int chIndex = i * (int)m_rbw.Value / channelBW;

                if (m_FftSpectumTrace.Value[i] > m_LimitBandPowers.Value[chIndex])
                {
                    m_BandPowerLimitTest_Copy[chIndex] = 1;
                    exceedingPoints++;
                    // After the first exceedance, this jumps to the last point of that channel,
                    // and the loop's i++ moves on to the next channel. So exceedingPoints counts
                    // failing channels, not points. For chIndex 1 at 60 points per channel, i
                    // becomes 119, so the next point tested is 120.
                    i = ((chIndex + 1) * channelBW / (int)m_rbw.Value) - 1;
                }
            }

            m_BandPowerLimitTest.Value = ListValueUtil.GetSAListValue<float>(m_BandPowerLimitTest_Copy);

            m_NumOfExceptions.Value = exceedingPoints;

            // Set true when at least one channel failed, false otherwise.
            IBooleanParameter calcLimitFail = (IBooleanParameter)m_data.SafeGet("Calculate Climits Fail");

            if (exceedingPoints >= 1)
            {
                calcLimitFail.Value = true;
            }
            else
            {
                calcLimitFail.Value = false;
            }

            // These defaults remain for any neighbour that falls outside the table, so an edge
            // reference channel reports NaN and Pass for the missing sides.
            m_Neg1TxPower.Value = double.NaN;
            m_Neg2TxPower.Value = double.NaN;
            m_Pos1TxPower.Value = double.NaN;
            m_Pos2TxPower.Value = double.NaN;
            m_Neg1LimitTest.Value = LimitTestResult.Pass;
            m_Neg2LimitTest.Value = LimitTestResult.Pass;
            m_Pos1LimitTest.Value = LimitTestResult.Pass;
            m_Pos2LimitTest.Value = LimitTestResult.Pass;

            if ((txBandRefIndex - 1) >= 0)
            {
                m_Neg1TxPower.Value = m_BandPowers_Copy[txBandRefIndex - 1];

                // Flags hold only 0 or 1, so > 0.1 means the channel was marked as failing.
                if (m_BandPowerLimitTest_Copy[txBandRefIndex - 1] > 0.1)
                {
                    m_Neg1LimitTest.Value = LimitTestResult.Fail;
                }
            }
            // Upper neighbours are bounded by bwPoints, while CalcLimits bounds them by the
            // ChanPowers length.
            if ((txBandRefIndex + 1) < bwPoints)
            {
                m_Pos1TxPower.Value = m_BandPowers_Copy[txBandRefIndex + 1];

                if (m_BandPowerLimitTest_Copy[txBandRefIndex + 1] > 0.1)
                {
                    m_Pos1LimitTest.Value = LimitTestResult.Fail;
                }
            }
            if ((txBandRefIndex - 2) >= 0)
            {
                m_Neg2TxPower.Value = m_BandPowers_Copy[txBandRefIndex - 2];

                if (m_BandPowerLimitTest_Copy[txBandRefIndex - 2] > 0.1)
                {
                    m_Neg2LimitTest.Value = LimitTestResult.Fail;
                }
            }
            if ((txBandRefIndex + 2) < bwPoints)
            {
                m_Pos2TxPower.Value = m_BandPowers_Copy[txBandRefIndex + 2];

                if (m_BandPowerLimitTest_Copy[txBandRefIndex + 2] > 0.1)
                {
                    m_Pos2LimitTest.Value = LimitTestResult.Fail;
                }
            }

            // Order is: requested channel number, reference power, +1, -1, +2, -2, then the
            // failing-channel count. The first entry is m_channelNum, not the chosen m_TxRefIndex.
            double[] channelData = new double[] { (double)m_channelNum.Value,
                                            (double)m_TxRefPower.Value,
                                            (double)m_Pos1TxPower.Value,
                                            (double)m_Neg1TxPower.Value,                             
                                            (double)m_Pos2TxPower.Value,
                                            (double)m_Neg2TxPower.Value,
                                            (double)exceedingPoints
                                           };
            m_AdjacentPowers.Value = new SAListValue<double>(channelData);
        }

        /// <summary>
        /// Sets every channel's limit to refPower - ACLR3, then overrides the reference channel and
        /// its ±1 (ACLR1) and ±2 (ACLR2) neighbours, and publishes the result for DoLimitTest. For
        /// example, refPower -10 with ACLR1 30 gives -40, while ACLR3 80 gives -90, which is
        /// floored to -84.
        /// </summary>
        private void CalcLimits(int refIndex, double refPower)
        {
            for (int i = 0; i < m_mac.ChanPowers.Length; i++)
            {
                m_LimitBandPowers_Copy[i] = (float)Math.Max(refPower - m_currAclr3.Value, -84);
            }
            // The reference channel's span of trace points, one point per RBW step across the
            // channel.
            int start = (refIndex * calcChanBW()) / (int)m_rbw.Value;
            // One channel's worth of points; with 6 MHz channels at 100 kHz RBW, refIndex 2 covers
            // points 120 to 179.
            int stop = start + (calcChanBW()) / (int)m_rbw.Value;
            // Starts from -999, so an empty range leaves the reference limit at about -998.9.
            max100kPSD = -999;
            for (int i = start; i < stop; i++)
            {
                if (max100kPSD < m_FFT_Data_dBm[i])
                {
                    max100kPSD = m_FFT_Data_dBm[i];
                }
            }
            // The 0.1 margin keeps the reference channel's own peak below its limit under the
            // strict > test in DoLimitTest.
            m_LimitBandPowers_Copy[refIndex] = max100kPSD + 0.1f;

            if ((refIndex - 1) >= 0)
            {
                m_LimitBandPowers_Copy[refIndex - 1] = (float)Math.Max(refPower - m_currAclr1.Value, -84);
            }
            if ((refIndex + 1) < m_mac.ChanPowers.Length)
            {
                m_LimitBandPowers_Copy[refIndex + 1] = (float)Math.Max(refPower - m_currAclr1.Value, -84);
            }
            if ((refIndex - 2) >= 0)
            {
                m_LimitBandPowers_Copy[refIndex - 2] = (float)Math.Max(refPower - m_currAclr2.Value, -84);
            }
            if ((refIndex + 2) < m_mac.ChanPowers.Length)
            {
                m_LimitBandPowers_Copy[refIndex + 2] = (float)Math.Max(refPower - m_currAclr2.Value, -84);
            }
            m_LimitBandPowers.Value = ListValueUtil.GetSAListValue<float>(m_LimitBandPowers_Copy);
        }

        /// <summary>
        /// Channel width in Hz: 6 MHz by default, 7 MHz for dot11p and 8 MHz for dot11j.
        /// </summary>
        private int calcChanBW()
        {
            int channelBW = 6000000;
            IEnumParameter wlanRadStd = (IEnumParameter)m_data.SafeGet("WLANRadioStd");
            if ((WLANRadioStandard)wlanRadStd.Value == WLANRadioStandard.dot11p)
            {
                channelBW = 7000000;
            }
            else if ((WLANRadioStandard)wlanRadStd.Value == WLANRadioStandard.dot11j)
            {
                channelBW = 8000000;
            }

            return channelBW;
        }

        /// <summary>
        /// Lowest channel number for the selected standard: 14 by default, 28 for dot11p and 21 for
        /// dot11j.
        /// </summary>
        private int calcLowestChanIndex()
        {
            int lowestChanNum = 14;
            IEnumParameter wlanRadStd = (IEnumParameter)m_data.SafeGet("WLANRadioStd");
            if ((WLANRadioStandard)wlanRadStd.Value == WLANRadioStandard.dot11p)
            {
                lowestChanNum = 28;
            }
            else if ((WLANRadioStandard)wlanRadStd.Value == WLANRadioStandard.dot11j)
            {
                lowestChanNum = 21;
            }

            return lowestChanNum;
        }

        /// <summary>
        /// Frequency of the lowest channel in Hz; dot11j uses the same 470 MHz as the default, and
        /// only dot11p changes it, to 527.25 MHz.
        /// </summary>
        private double calcLowestFreq()
        {
            double lowestChanIFFreq = 470e6;
            IEnumParameter wlanRadStd = (IEnumParameter)m_data.SafeGet("WLANRadioStd");
            if ((WLANRadioStandard)wlanRadStd.Value == WLANRadioStandard.dot11p)
            {
                lowestChanIFFreq = 527.25e6;
            }

            return lowestChanIFFreq;
        }
    }
}
