using System;
using Agilent.Common.MemoryManager;
using BriroDor.Data;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Utils;
using BriroDor.MAC;
using BriroDor.Types;
using Keysight.SA.Data;
using InstrumentData = BriroDor.InstInterfaces.IDataDictionary;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// Result helper for LPS measurements
    /// </summary>
    public class LPSResultsGenerator
    {
        #region Construction & Initialization
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="macMeas">LPS MacMeas object that has results available</param>
        /// <param name="data">Instrument data dictionary</param>
        /// <param name="statusBitsMgr">instrument status bits manager</param>
        /// <param name="useExtGainBtsMs">indicates whether to use external gain for BTS</param>
        /// <param name="arrayManagerDouble">Provides limited access to allocated ArrayManager segments</param>
        /// <param name="arrayManagerFloat">Provides limited access to allocated ArrayManager segments</param>
        public LPSResultsGenerator(global::BriroDor.MAC.ListPowerStep macMeas, InstrumentData data, IMeasurementStatusBitsManager statusBitsMgr, bool useExtGainBtsMs, global::Agilent.Common.MemoryManager.ArrayManager<double> arrayManagerDouble, global::Agilent.Common.MemoryManager.ArrayManager<float> arrayManagerFloat)
        {
            m_MacMeas = macMeas;
            m_data = data;
            m_statusBitsManager = statusBitsMgr;
            m_useExtGainBtsMs = useExtGainBtsMs;

            m_ArrayManagerDouble = arrayManagerDouble;
            m_ArrayManagerFloat = arrayManagerFloat;

            Initialize();
        }

        /// <summary>
        /// Parameters are looked up once by name and cached; the dictionary entries must exist
        /// before this generator is constructed.
        /// </summary>
        private void Initialize()
        {
            m_RawIQDataTrace = m_data.SafeGet<SAListParameter<float>>("LPS_RawIQDataTrace");
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("LPS_RfEnvelopeTrace");
            m_RfEnvTraceLength = m_data.SafeGet<IIntParameter>("LPS_RfEnvTraceLength");
            m_DoYAutoScale_RfEnv = m_data.SafeGet<IBooleanParameter>("LPS_DoYAutoScale_RfEnv");
            m_AcqPoints = m_data.SafeGet<IIntParameter>("LPS_ActualAcqPoints");
            m_UsedCaptureTime = m_data.SafeGet<ITimeParameter>("LPS_Used_CaptureTime");
            m_SampleInterval = m_data.SafeGet<ITimeParameter>("LPS_SampleInterval");
            m_IFGain = m_data.SafeGet<IEnumParameter>("LPS_IFGain");
            m_IFGainHw = m_data.SafeGet<IBooleanParameter>("LPS_IFGainHW");
            m_StartTime = m_data.SafeGet<ITimeParameter>("LPS_StartTime");
            m_StopTime = m_data.SafeGet<ITimeParameter>("LPS_StopTime");
            m_MinCurrentRfEnvPwr = m_data.SafeGet<IAmplitudeParameter>("LPS_MinPwr");
            m_MaxCurrentRfEnvPwr = m_data.SafeGet<IAmplitudeParameter>("LPS_MaxPwr");
            m_MeanCurrentPwr = m_data.SafeGet<IAmplitudeParameter>("LPS_MeanCurrentPwr");
            m_MeanAveragedPwr = m_data.SafeGet<IAmplitudeParameter>("LPS_MeanPwr");
            m_PeakToMean = m_data.SafeGet<IRelativeAmplitudeParameter>("LPS_PeakToMean");

            m_averageState = m_data.SafeGet<IBooleanParameter>("Average State");
            m_averageCounter = m_data.SafeGet<IIntParameter>("Average Counter");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Request necessary memory resources
        /// </summary>
        public void PrepareResources()
        {
            m_ArrayManagerFloat.AllocSegment(m_RawIQDataTrace_Copy, 8388608);
            // Segments are allocated at full capacity then shrunk to zero so GetMacResults can
            // resize them without further allocation.
            m_RawIQDataTrace_Copy.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_RfEnvelopeTrace_Copy, 4194304);
            m_RfEnvelopeTrace_Copy.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_IQ_MagSqr_Avg, 4194304);
            m_IQ_MagSqr_Avg.Resize(0);

            // allocate enough space to hold the index 1 results -- there are (currently) 7 - results
            // sample interval, mean power, mean averaged power, actual # acq points, peak to mean, max power, min power
            // See the "short" measurement help for details on the Index1 results
            m_ArrayManagerDouble.AllocSegment(m_ScpiIndex1Result, 7);
            m_ScpiIndex1Result.Resize(0);

            // Fifty sweeps, each with room for 100 steps; DoCompress indexes both limits directly.
            for (int i = 0; i < 50; ++i)
            {
                m_ArrayManagerDouble.AllocSegment(m_RMS[i], 100);
                m_RMS[i].Resize(0);
                m_ArrayManagerDouble.AllocSegment(m_MAX[i], 100);
                m_MAX[i].Resize(0);
                m_ArrayManagerDouble.AllocSegment(m_MIN[i], 100);
                m_MIN[i].Resize(0);
            }
        }

        /// <summary>
        /// Release any memory resources
        /// </summary>
        public void ReleaseResources()
        {
            m_RawIQDataTrace_Copy.Resize(0);
            m_RfEnvelopeTrace_Copy.Resize(0);
            m_IQ_MagSqr_Avg.Resize(0);
            m_ScpiIndex1Result.Resize(0);

            for (int i = 0; i < 50; ++i)
            {
                m_RMS[i].Resize(0);
                m_MAX[i].Resize(0);
                m_MIN[i].Resize(0);
            }
        }

        /// <summary>
        /// Get results from the passed in ListPowerStep MAC Measurement
        /// </summary>
        /// <remarks>This is intended to copy the minimum section of MAC result memory -- up to the acquisition points.
        /// Our ParameterArray class allows us to specify what part of a MacArray to pull from.
        /// </remarks>
        public void GetMacResults()
        {
            m_AcqPoints.Value = m_MacMeas.Actual_AcquisitionPoints;
            m_UsedCaptureTime.Value = m_MacMeas.Actual_AcquisitionTime;
            m_StopTime.Value = m_MacMeas.Actual_AcquisitionTime;
            m_SampleInterval.Value = m_MacMeas.Actual_SampleInterval;
            m_MinCurrentRfEnvPwr.Value = m_MacMeas.MinCurRfEnvPwr;
            m_MaxCurrentRfEnvPwr.Value = m_MacMeas.MaxCurRfEnvPwr;
            m_MeanCurrentPwr.Value = m_MacMeas.MeanCurPwr;
            m_MeanAveragedPwr.Value = m_MacMeas.MeanAvgPwr;
            m_PeakToMean.Value = m_MacMeas.PeakToMeanRatio;
            // The envelope length comes from the MAC array itself, which can differ from the
            // acquisition point count used for the copies below.
            m_RfEnvTraceLength.Value = m_MacMeas.IQ_dBm_Avg.Length;

            // This will enable us to provide SCPI Query support for ReadIndex(1)
            m_ScpiIndex1Result.Resize(7);
            m_ScpiIndex1Result[0] = m_SampleInterval.Value;
            m_ScpiIndex1Result[1] = m_MeanCurrentPwr.Value;
            m_ScpiIndex1Result[2] = m_MeanAveragedPwr.Value;
            m_ScpiIndex1Result[3] = m_AcqPoints.Value;
            m_ScpiIndex1Result[4] = m_PeakToMean.Value;
            m_ScpiIndex1Result[5] = m_MaxCurrentRfEnvPwr.Value;
            m_ScpiIndex1Result[6] = m_MinCurrentRfEnvPwr.Value;

            m_RawIQDataTrace_Copy.Resize(2 * m_AcqPoints.Value);
            m_RfEnvelopeTrace_Copy.Resize(m_AcqPoints.Value);
            m_IQ_MagSqr_Avg.Resize(m_AcqPoints.Value);

            m_RawIQDataTrace_Copy.CopyFrom(m_MacMeas.IQ_Volts, 0, 0, 2 * m_AcqPoints.Value);
            m_RfEnvelopeTrace_Copy.CopyFrom(m_MacMeas.IQ_dBm_Avg, 0, 0, m_AcqPoints.Value);
            // The averaged dBm trace is copied again so Go can convert the copy to power without
            // changing the displayed trace.
            m_RfEnvelopeTrace_Copy.CopyTo(m_IQ_MagSqr_Avg, 0);

            for (int i = 0; i < 50; ++i)
            {
                m_RMS[i].Resize(100);
                m_MAX[i].Resize(100);
                m_MIN[i].Resize(100);
            }

            //Only run AutoRangeChecks if in AUTO mode
            if (m_IFGain.Value.Equals(eIFGain.Autorange))
            {
                IFGainAutoRangeCheck();
            }
        }

        /// <summary>
        /// Do work after copying in MAC results
        /// </summary>
        /// <remarks>
        /// Set display trace values.
        /// Convert the averaged dBm trace to volts squared.
        /// Compress the trace.
        /// Decide whether the RF envelope trace needs Y auto scaling.
        /// </remarks>
        public void Go()
        {
            m_RawIQDataTrace.Value = ListValueUtil.GetSAListValue(m_RawIQDataTrace_Copy);
            m_RfEnvelopeTrace.Value = ListValueUtil.GetSAListValue(m_RfEnvelopeTrace_Copy);

            double dBtoVSqOffset = Utils.IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < m_IQ_MagSqr_Avg.Length; ++i)
            {
                // Converts dBm to volts squared: with an offset of 10 dB, a 20 dBm sample becomes
                // 10^((20-10)/10) = 10.
                m_IQ_MagSqr_Avg[i] = (float)(Math.Pow(10, (m_IQ_MagSqr_Avg[i] - dBtoVSqOffset) / 10));
            }

            // Block statistics are taken on linear power so that the mean is a true power average,
            // not an average of dB values.
            DoCompress(m_IQ_MagSqr_Avg);

            DoYAutoScale();
        }
        #endregion

        #region private Methods
        /// <summary>
        /// Checks if the measurement has reported low signal many times and turns the IF gain on if
        /// the criteria is met, else turns the IF gain off on ADC overload.
        /// </summary>
        private void IFGainAutoRangeCheck()
        {
            // The threshold sits 40 dB below zero and moves with external gain: 10 dB of external
            // gain gives a limit of -50.
            double levelLimit = -40.0 - InputOutputUtility.GetExtGainValue(m_data, m_useExtGainBtsMs);

            // The counter stops at 100 so a long low-signal run cannot overflow it, and it is only
            // reset when gain is raised.
            if (m_MaxCurrentRfEnvPwr.Value < levelLimit && countLowSignal < 100)
            {
                countLowSignal++;
            }

            if (!m_IFGainHw.Value)
            {
                //First check for whether a gain increase is appropriate.
                //trigger a gain increase if we've identified several low-signal conditions
                if (countLowSignal > 10)
                {
                    //retrigger and gain increase the next measurement loop
                    countLowSignal = 0;
                    m_IFGainHw.Value = true;
                    return;
                }
            }
            else
            {
                //Next check for whether a gain decrease is needed
                if (m_statusBitsManager.AdcOverloadState)
                {
                    //retrigger and gain decrease the next measurement loop
                    m_IFGainHw.Value = false;
                    return;
                }
            }
        }

        private void DoYAutoScale()
        {
            //If the averaging is off, then we'll always do the autoscaling
            if (!m_averageState.Value)
            {
                m_DoYAutoScale_RfEnv.Value = true;
                return;
            }

            //If the averaging is on and the averaging counter is less than 2 than we're on the first
            //iteration of the averaging, so do the autoscaling 
            if (m_averageCounter.Value < 2)
            {
                m_DoYAutoScale_RfEnv.Value = true;
                return;
            }

            //If the averageing is on, and the average counter is >= 2 than we're in the post-first 
            //iteration of the average, so we shouldn't do the autoscaling.
            m_DoYAutoScale_RfEnv.Value = false;
        }

        /// <summary>
        /// Does the compression of the log and step power array
        /// </summary>
        /// <param name="input">Array to be used for the compression</param>
        private void DoCompress(ArraySegmentEx<float> input)
        {
            IIntParameterArray stepArray = (IIntParameterArray)m_data.SafeGet("NumOfStepsArray");
            ITimeParameter stepTime = (ITimeParameter)m_data.SafeGet("MeasStepTime");
            ITimeParameter calcTime = (ITimeParameter)m_data.SafeGet("MeasCalcTime");
            ITimeParameterArray calcTimeArray = (ITimeParameterArray)m_data.SafeGet("MeasCalcListOffset");
            ITimeParameterArray sweepTimeArray = (ITimeParameterArray)m_data.SafeGet("SweepTimeArray");
            IBooleanParameterArray sweepStateArray = (IBooleanParameterArray)m_data.SafeGet("SweepStateArray");
            IBooleanParameterArray measBarState = (IBooleanParameterArray)m_data.SafeGet("LPS_BarStateArray");
            ITimeParameterArray measBarXStart = (ITimeParameterArray)m_data.SafeGet("LPS_BarXStartArray");
            ITimeParameter measBarWidth = (ITimeParameter)m_data.SafeGet("LPS_BarWidth");

            // Each sweep's result array is sized to its step count; counts above 100 exceed the
            // allocated capacity.
            initParamArray(ref m_RMS, 50, stepArray);
            initParamArray(ref m_MAX, 50, stepArray);
            initParamArray(ref m_MIN, 50, stepArray);

            //clear barData
            for (int i = 0; i < measBarState.Size; i++)
            {
                measBarState[i].Value = false;
            }

            double sampleRate = 1 / m_SampleInterval.Value;
            // The calc time is rounded to whole samples: 100 us at 1 MHz gives 100 samples, and
            // the bar width is that sample count back in seconds.
            int minNumElementsPerCalcBlock = (int)Math.Floor((calcTime.Value * sampleRate) + 0.5);
            measBarWidth.Value = minNumElementsPerCalcBlock / sampleRate;
            int sweepCount = 0;
            double totalSweepTime = 0;

            // do the power-versus-time trace capture.
            // in compress mode, the output represents the RMS, MAX and MIN
            // values of samples in the selected "calc block". The series of blocks are
            // spaced out by the step period, which is longer than the calc blocks in order
            // to leave dead space between blocks to account for
            // frequency retunes, attenuator settling, gain switching, switch driver settling,
            // reception of the -NR- measurement command and switching of the signal routing, and other housekeeping
            // that is done internally on the instrument close to the acquisition. Normal MPS
            // captures require 115-1120 usec of overhead.
            for (int segment = 0; segment < 50; segment++)
            {
                // Skipped sweeps still leave their result arrays at zero and do not add their
                // sweep time, so the next sweep's start is computed without it.
                if (!sweepStateArray[segment].Value)
                {
                    // go to next sweep, we will not check this one since 
                    // user specify not to measure this sweep.
                    continue;
                }

                // Sample index where this sweep's first block starts: elapsed time of earlier
                // measured sweeps plus this sweep's calc offset.
                int n = (int)((totalSweepTime + calcTimeArray[segment].Value) * sampleRate);
                totalSweepTime += sweepTimeArray[segment].Value;

                if (n >= input.Length)
                {
                    break;
                }
                bool complete = false;
                // for each sweep, do multiple steps
                for (int i = 0; i < stepArray[segment].Value; i++)
                {
                    int offset = n + (int)(i * stepTime.Value * sampleRate);
                    // A block that would reach the end of the capture stops all further
                    // processing, leaving later steps and sweeps at zero.
                    if (offset + minNumElementsPerCalcBlock >= input.Length)
                    {
                        complete = true;
                        break;
                    }
                    double rms, max, min;
                    CalcBlock(input, offset, minNumElementsPerCalcBlock, out rms, out max, out min);
                    m_RMS[segment][i] = rms;
                    m_MAX[segment][i] = max;
                    m_MIN[segment][i] = min;

                    // Bar slots are laid out 50 per sweep, so sweep 2 step 3 is slot 103; more
                    // than 50 steps would overlap the next sweep's slots.
                    int measBarStateIndex = segment * 50 + i;
                    measBarState[measBarStateIndex].Value = true;
                    measBarXStart[measBarStateIndex].Value = offset / sampleRate;
                
                }
                //loop broken due to insufficent data
                if (complete)
                {
                    break;
                }
                ++sweepCount;
            }

            SAListParameterArray<double> outputRms = m_data.SafeGet<SAListParameterArray<double>>("ResultRMS");
            SAListParameterArray<double> outputMax = m_data.SafeGet<SAListParameterArray<double>>("ResultMAX");
            SAListParameterArray<double> outputMin = m_data.SafeGet<SAListParameterArray<double>>("ResultMIN");

            constructParamArray(ref outputRms, m_RMS);
            constructParamArray(ref outputMax, m_MAX);
            constructParamArray(ref outputMin, m_MIN);
        }
        private void initParamArray(ref ArraySegmentEx<double>[] input, int sweepSize, IIntParameterArray stepArray)
        {
            for (int i = 0; i < input.Length; ++i)
            {
                if (input[i].Length != stepArray[i].Value)
                {
                    input[i].Resize(stepArray[i].Value);
                }
                else
                {
                    input[i].Clear();
                }
            }
        }
        private void constructParamArray(ref SAListParameterArray<double> output, ArraySegmentEx<double>[] input)
        {
            double dBtoVSqOffset = Utils.IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < input.Length; ++i)
            {
                //Calculate the dBm without details
                for (int j = 0; j < input[i].Length; ++j)
                {
                    // Zero or negative power, including unmeasured steps, is reported as -999.9
                    // instead of taking the log of zero.
                    if (input[i][j] <= 0)
                    {
                        input[i][j] = -999.9;
                        continue;
                    }
                    // Back from volts squared to dBm with the same offset used in Go, so 10
                    // becomes 10 + offset.
                    input[i][j] = 10 * Math.Log10(input[i][j]) + dBtoVSqOffset;
                }

                output[i].Value = ListValueUtil.GetSAListValue(input[i]);
            }
        }

        /// <summary>
        /// The rms output is the arithmetic mean of linear power samples; length must be positive
        /// or the division gives NaN.
        /// </summary>
        private void CalcBlock(ArraySegmentEx<float> input, int offset, int length, out double rms, out double max, out double min)
        {
            rms = 0;
            max = double.MinValue;
            min = double.MaxValue;

            //Calculate Average
            for (int i = offset; i < offset + length; i++)
            {
                double value = input[i];
                rms += value;
                if (value > max)
                {
                    max = value;
                }
                if (value < min)
                {
                    min = value;
                }
            }
            rms = rms / length;
        }
        #endregion

        #region Data Members
        readonly ArrayManager<double> m_ArrayManagerDouble;
        readonly ArrayManager<float> m_ArrayManagerFloat;

        private readonly ArraySegmentEx<float> m_RawIQDataTrace_Copy = new ArraySegmentEx<float>();
        private readonly ArraySegmentEx<float> m_RfEnvelopeTrace_Copy = new ArraySegmentEx<float>();
        private readonly ArraySegmentEx<float> m_IQ_MagSqr_Avg = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_ScpiIndex1Result = new ArraySegmentEx<double>();

        ArraySegmentEx<double>[] m_RMS = new ArraySegmentEx<double>[50].Initialize(() => new ArraySegmentEx<double>());
        ArraySegmentEx<double>[] m_MAX = new ArraySegmentEx<double>[50].Initialize(() => new ArraySegmentEx<double>());
        ArraySegmentEx<double>[] m_MIN = new ArraySegmentEx<double>[50].Initialize(() => new ArraySegmentEx<double>());
        private readonly global::BriroDor.MAC.ListPowerStep m_MacMeas;
        private readonly InstrumentData m_data;
        private readonly IMeasurementStatusBitsManager m_statusBitsManager;

        private SAListParameter<float> m_RawIQDataTrace;
        private SAListParameter<float> m_RfEnvelopeTrace;
        private IIntParameter m_RfEnvTraceLength;
        private IBooleanParameter m_DoYAutoScale_RfEnv;
        private IIntParameter m_AcqPoints;
        private ITimeParameter m_UsedCaptureTime;
        private IEnumParameter m_IFGain;
        private IBooleanParameter m_IFGainHw;
        private ITimeParameter m_SampleInterval;
        private ITimeParameter m_StartTime;
        private ITimeParameter m_StopTime;
        private IAmplitudeParameter m_MinCurrentRfEnvPwr;
        private IAmplitudeParameter m_MaxCurrentRfEnvPwr;
        private IAmplitudeParameter m_MeanCurrentPwr;
        private IAmplitudeParameter m_MeanAveragedPwr;
        private IRelativeAmplitudeParameter m_PeakToMean;
        private IBooleanParameter m_averageState;
        private IIntParameter m_averageCounter;
        private bool m_useExtGainBtsMs;
        private int countLowSignal;
        #endregion

        /// <summary>
        /// Provides limited access to the Scpi Index1 results
        /// </summary>
        public ArraySegmentEx<double> ScpiIndex1Results
        {
            get
            {
                return m_ScpiIndex1Result;
            }
        }

        /// <summary>
        /// Provides limited access to the trace shown in the spectrum display
        /// </summary>
        public ArraySegmentEx<float> RfEnvelopeTrace_Copy
        {
            get { return m_RfEnvelopeTrace_Copy; }
        }
    }
}
