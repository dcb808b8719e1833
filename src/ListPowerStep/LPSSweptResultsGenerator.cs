/*
 * Turns the results of one list-sweep power-step measurement into dictionary parameters: the
 * constructor looks up the shared parameters once, PrepareResources sets aside backing arrays,
 * GetMacResults copies scalars and traces from the measurement object, and Go publishes the
 * envelope trace, computes per-step block statistics and sets the Y auto-scale flag. Go depends on
 * the sample interval and the linear trace copy that GetMacResults writes, so GetMacResults must
 * run first on each pass. The per-step results are kept as 50 sweeps with up to 100 steps each.
 * They are converted to dB before being written to the ResultRMS, ResultMAX and ResultMIN
 * parameter arrays.
 */
using System;

using BriroDor.Measurements.ListPowerStep;
using Keysight.SA.Data;

using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Types;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.ListPowerStep
{
    //This LPSSweptResultsGenerator class is responsible for handling all the graphic outputs. 
    // Moreover, this class takes the ResultGenerator's calculated data and then moves the final data to the Database.
    public class LPSSweptResultsGenerator
    {
        /// <summary>
        /// These managers supply the backing storage for every segment field below. The storage is
        /// taken in PrepareResources.
        /// </summary>
        private ArrayManager<double> m_ArrayManagerDouble;
        private ArrayManager<float> m_ArrayManagerFloat;
        /// <summary>
        /// Seven values in a fixed order, filled by GetMacResults: sample interval, mean current
        /// power, mean averaged power, point count, peak-to-mean, max power and min power.
        /// </summary>
        private ArraySegmentEx<double> m_ScpiIndex1Result = new ArraySegmentEx<double>();
        private ArraySegmentEx<float> m_RfEnvelopeTrace_Copy = new ArraySegmentEx<float>();
        /// <summary>
        /// A linear-scale copy of the measurement's trace. DoCompress works on this copy rather
        /// than on the float trace.
        /// </summary>
        private ArraySegmentEx<double> m_linRfEnvelopeTrace = new ArraySegmentEx<double>();

        public ArraySegmentEx<double> ScpiIndex1Results
        {
            get { return m_ScpiIndex1Result; }
        }

        public ArraySegmentEx<float> RfEnvelopeTrace_Copy
        {
            get { return m_RfEnvelopeTrace_Copy; }
        }

        /// <summary>
        /// One segment per sweep, indexed by sweep then step, holding up to 100 steps each. Values
        /// are linear until constructParamArray rewrites them in dB.
        /// </summary>
        private ArraySegmentEx<double>[] m_RMS = new ArraySegmentEx<double>[50].Initialize(() => new ArraySegmentEx<double>());
        private ArraySegmentEx<double>[] m_MAX = new ArraySegmentEx<double>[50].Initialize(() => new ArraySegmentEx<double>());
        private ArraySegmentEx<double>[] m_MIN = new ArraySegmentEx<double>[50].Initialize(() => new ArraySegmentEx<double>());


        private MAC.ListSweepPowerStep m_MacMeas;
        private IDataDictionary m_data;
        private IMeasurementStatusBitsManager m_statusBitsManager;

        // parameters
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

        private Boolean m_useExtGainBtsMs;

        /// <summary>
        /// A running count of passes whose peak power fell below the low-signal threshold. It is
        /// capped at 100 and reset only when hardware IF gain is switched on.
        /// </summary>
        int countLowSignal;

        //**********************************
        #region constructor
        //**********************************
        
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="macMeas"></param>
        /// <param name="data"></param>
        /// <param name="statusBitsMgr"></param>
        public LPSSweptResultsGenerator(ListSweepPowerStep macMeas, IDataDictionary data, IMeasurementStatusBitsManager statusBitsMgr, bool useExtGainBtsMs, ArrayManager<double> arrayManagerDouble, ArrayManager<float> arrayManagerFloat)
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
        /// Initialize Setup
        /// </summary>
        private void Initialize( )
        {            
            // The looked-up parameter objects are kept for the object's lifetime, so every later
            // write lands in the shared dictionary.
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>(NameStrings.RfEnvelopeTrace);
            m_RfEnvTraceLength = m_data.SafeGet<IIntParameter>(NameStrings.RfEnvTraceLength);
            m_DoYAutoScale_RfEnv = m_data.SafeGet<IBooleanParameter>(NameStrings.DoYAutoScale_RfEnv);

            m_AcqPoints = m_data.SafeGet<IIntParameter>(NameStrings.AcqPoints);
            m_UsedCaptureTime = m_data.SafeGet<ITimeParameter>(NameStrings.Used_CaptureTime);
            m_SampleInterval = m_data.SafeGet<ITimeParameter>(NameStrings.SampleInterval);
            m_IFGain = m_data.SafeGet<IEnumParameter>(NameStrings.IFGain);
            m_IFGainHw = m_data.SafeGet<IBooleanParameter>(NameStrings.IFGainHW);

            m_StartTime = m_data.SafeGet<ITimeParameter>(NameStrings.StartTime);
            m_StopTime = m_data.SafeGet<ITimeParameter>(NameStrings.StopTime);

            m_MinCurrentRfEnvPwr = m_data.SafeGet<IAmplitudeParameter>(NameStrings.MinPwr);
            m_MaxCurrentRfEnvPwr = m_data.SafeGet<IAmplitudeParameter>(NameStrings.MaxPwr);
            m_MeanCurrentPwr = m_data.SafeGet<IAmplitudeParameter>(NameStrings.MeanCurrentPwr);
            m_MeanAveragedPwr = m_data.SafeGet<IAmplitudeParameter>(NameStrings.MeanPwr);
            m_PeakToMean = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.PeakToMean);

            // These two are looked up by literal key rather than through NameStrings.
            m_averageState = m_data.SafeGet<IBooleanParameter>("Average State");
            m_averageCounter = m_data.SafeGet<IIntParameter>("Average Counter");
        }

        public void PrepareResources()
        {
            // Each segment gets a fixed capacity (20001 trace points, 7 SCPI values, 100 steps per
            // sweep) and is then emptied. GetMacResults later sets the working lengths.
            m_ArrayManagerFloat.AllocSegment(m_RfEnvelopeTrace_Copy, 20001);
            m_RfEnvelopeTrace_Copy.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_linRfEnvelopeTrace, 20001);
            m_linRfEnvelopeTrace.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_ScpiIndex1Result, 7);
            m_ScpiIndex1Result.Resize(0);
            for (int j = 0; j < 50; j++ )
            {
                m_ArrayManagerDouble.AllocSegment(m_RMS[j], 100);
                m_RMS[j].Resize(0);
                m_ArrayManagerDouble.AllocSegment(m_MAX[j], 100);
                m_MAX[j].Resize(0);
                m_ArrayManagerDouble.AllocSegment(m_MIN[j], 100);
                m_MIN[j].Resize(0);
            }
        }

        /// <summary>
        /// Only the lengths are set back to zero here. Nothing is handed back to the array
        /// managers.
        /// </summary>
        public void ReleaseResources()
        {
            m_RfEnvelopeTrace_Copy.Resize(0);
            m_linRfEnvelopeTrace.Resize(0);
            m_ScpiIndex1Result.Resize(0);
            for (int j = 0; j < 50; j++)
            {
                m_RMS[j].Resize(0);
                m_MAX[j].Resize(0);
                m_MIN[j].Resize(0);
            }
        }

        #endregion
        //****************************
        #region Mac Data
        //****************************

        public void GetMacResults()
        {
            m_AcqPoints.Value = m_MacMeas.DataAmount;
            m_UsedCaptureTime.Value = m_MacMeas.SweepTime;
            m_StopTime.Value = m_MacMeas.SweepTime;
            // Sweep time is divided by the number of gaps between points, e.g. 1 ms over 1001
            // points gives 1 µs per sample. DoCompress inverts this value to get its sample rate.
            m_SampleInterval.Value = m_MacMeas.SweepTime / (m_MacMeas.DataAmount - 1);
            m_MinCurrentRfEnvPwr.Value = m_MacMeas.MinCurRfEnvPwr;
            m_MaxCurrentRfEnvPwr.Value = m_MacMeas.MaxCurRfEnvPwr;
            m_MeanCurrentPwr.Value = m_MacMeas.MeanCurPwr;
            m_MeanAveragedPwr.Value = m_MacMeas.MeanAvgPwr;
            m_PeakToMean.Value = m_MacMeas.PeakToMeanRatio;
            m_RfEnvTraceLength.Value = m_MacMeas.ResultTrace.Length;

            // The index order here fixes what each query position reports.
            m_ScpiIndex1Result.Resize(7);
            m_ScpiIndex1Result[0] = m_SampleInterval.Value;
            m_ScpiIndex1Result[1] = m_MeanCurrentPwr.Value;
            m_ScpiIndex1Result[2] = m_MeanAveragedPwr.Value;
            m_ScpiIndex1Result[3] = m_AcqPoints.Value;
            m_ScpiIndex1Result[4] = m_PeakToMean.Value;
            m_ScpiIndex1Result[5] = m_MaxCurrentRfEnvPwr.Value;
            m_ScpiIndex1Result[6] = m_MinCurrentRfEnvPwr.Value;

            // Both copies are sized from the acquired point count, and the measurement's traces
            // are copied in from index 0.
            m_RfEnvelopeTrace_Copy.Resize(m_AcqPoints.Value);
            m_linRfEnvelopeTrace.Resize(m_AcqPoints.Value);
            m_MacMeas.ResultTrace.CopyTo(m_RfEnvelopeTrace_Copy, 0);
            m_MacMeas.LinerResultTrace.CopyTo(m_linRfEnvelopeTrace, 0);

            // These lengths are provisional: DoCompress resizes each sweep's segment to its
            // configured step count.
            for (int j = 0; j < 50; j++)
            {
                m_RMS[j].Resize(100);
                m_MAX[j].Resize(100);
                m_MIN[j].Resize(100);
            }

            // The auto-range check runs only when the IF gain enum value is 0.
            if ((int)(eIFGain)m_IFGain.Value == 0)
            {
                IFGainAutoRangeCheck();
            }
        }
        #endregion

        #region method

        /// <summary>
        /// Call this after GetMacResults. It reads the trace copies and the sample interval that
        /// call writes.
        /// </summary>
        public void Go()
        {
            m_RfEnvelopeTrace.Value = ListValueUtil.GetSAListValue(m_RfEnvelopeTrace_Copy);
            DoCompress(m_linRfEnvelopeTrace);
            DoYAutoScale();            
        }

        private void IFGainAutoRangeCheck()
        {
            // The threshold moves down by the external gain, e.g. 10 dB of external gain gives
            // −50.
            double lowSignalThreshold = -40 - InputOutputUtility.GetExtGainValue(m_data, m_useExtGainBtsMs);
            if (m_MaxCurrentRfEnvPwr.Value < lowSignalThreshold && countLowSignal < 100)
            {
                countLowSignal++;
            }

            // With hardware gain on, an ADC overload turns it off. With it off, more than 10
            // counted low-signal passes turn it back on and restart the count.
            if (m_IFGainHw.Value)
            {
                if (m_statusBitsManager.AdcOverloadState)
                {
                    m_IFGainHw.Value = false;

                }
            }
            else if (countLowSignal > 10)
            {
                countLowSignal = 0;
                m_IFGainHw.Value = true;
            }

        }

        /// <summary>
        /// Y auto-scale stays on while averaging is off or fewer than two averages have
        /// accumulated. From the second average onward it is turned off so the scale holds steady.
        /// </summary>
        private void DoYAutoScale()
        {
            if (m_averageState.Value == false)
            {
                m_DoYAutoScale_RfEnv.Value = true;
                return;
            }

            if (m_averageCounter.Value >= 2)
            {
                m_DoYAutoScale_RfEnv.Value = false;
                return;
            }

            m_DoYAutoScale_RfEnv.Value = true; // if average count is not 2 or bigger
        }

        private void DoCompress(ArraySegmentEx<double> input) // index 0 ~ end
        {
            // These parameters are looked up on every call by literal key, using an "as" cast.
            var stepArray = m_data.SafeGet("NumOfStepsArray") as IIntParameterArray;
            var measStepTime = m_data.SafeGet("MeasStepTime") as ITimeParameter;
            var measCalcTime = m_data.SafeGet("MeasCalcTime") as ITimeParameter;
            var measCalcListOffset = m_data.SafeGet("MeasCalcListOffset") as ITimeParameterArray;
            var sweepTimeArray = m_data.SafeGet("SweepTimeArray") as ITimeParameterArray;
            var sweepStateArray = m_data.SafeGet("SweepStateArray") as IBooleanParameterArray;
            var barStateArray = m_data.SafeGet("LPS_BarStateArray") as IBooleanParameterArray;
            var barXStartArray = m_data.SafeGet("LPS_BarXStartArray") as ITimeParameterArray;
            var barWidth = m_data.SafeGet("LPS_BarWidth") as ITimeParameter;

            // init array
            initParamArray(ref m_RMS, 50, stepArray);
            initParamArray(ref m_MAX, 50, stepArray);
            initParamArray(ref m_MIN, 50, stepArray);

            // Every bar is hidden before the pass, so only steps computed in this pass end up
            // visible.
            for (int j = 0; j < barStateArray.Size; j++)
            {
                barStateArray[j].Value = false;
            }

            // process
            double sampleRate = 1 / m_SampleInterval.Value;
            // The calculation time is rounded to whole samples, e.g. 100 µs at 1 MHz gives 100
            // points. The bar width is then written back as that quantized time.
            int DataPoints = (int)Math.Floor(measCalcTime.Value * sampleRate + 0.5);
            barWidth.Value = DataPoints / sampleRate;
            // This sum holds the accumulated duration of the enabled sweeps only, so disabled
            // sweeps take up no time in the trace.
            double totalSweepTime = 0;
            for (int nn = 0; nn < 50; nn++ )
            {
                if (sweepStateArray[nn].Value == true)
                {
                    // A sweep starts after all earlier enabled sweeps plus its own list offset,
                    // rounded to a sample. For example, 2 ms earlier plus 50 µs at 1 MHz gives
                    // sample 2050.
                    int offSetStart = (int)Math.Floor((totalSweepTime + measCalcListOffset[nn].Value) * sampleRate + 0.5);
                    totalSweepTime += sweepTimeArray[nn].Value;
                    // Later sweeps can only start further in, so the whole loop stops once one
                    // starts past the data.
                    if (offSetStart >= input.Length)
                    {
                        break;
                    }

                    bool exitFlag = false;
                    for (int l = 0; l < stepArray[nn].Value; l++)
                    {
                        // Each step begins a whole number of step times after the sweep start. For
                        // example, a 500 µs step at 1 MHz puts step 2 at offset + 1000.
                        int startPoints = offSetStart + (int)Math.Floor(l * measStepTime.Value * sampleRate + 0.5);
                        // CalcBlock reads through startPoints + DataPoints inclusive, so that
                        // index must stay inside the trace. When a block doesn't fit, both loops
                        // end.
                        if ((startPoints + DataPoints) >= input.Length)
                        {
                            exitFlag = true;
                            break;
                        }

                        double rms, max, min;
                        CalcBlock(input, startPoints, DataPoints, out rms, out max, out min);
                        m_RMS[nn][l] = rms;
                        m_MAX[nn][l] = max;
                        m_MIN[nn][l] = min;
                        // Bars are laid out in slots of 100 per sweep, e.g. sweep 2, step 5 uses
                        // bar 205.
                        int barNum = nn * 100 + l;
                        barStateArray[barNum].Value = true;
                        barXStartArray[barNum].Value = startPoints / sampleRate;                        
                    }
                    if (exitFlag == true)
                    {
                        break;
                    }
                }
            }

            // These lists receive the dB form of the per-step statistics.
            var resultRMS = m_data.SafeGet<SAListParameterArray<double>>("ResultRMS");
            var resultMAX = m_data.SafeGet<SAListParameterArray<double>>("ResultMAX");
            var resultMIN = m_data.SafeGet<SAListParameterArray<double>>("ResultMIN");

            constructParamArray(ref resultRMS, m_RMS);
            constructParamArray(ref resultMAX, m_MAX);
            constructParamArray(ref resultMIN, m_MIN);
        }

        /// <summary>
        /// A segment is resized only when its step count changed. Otherwise it is cleared in place,
        /// so each step starts the pass from its cleared value.
        /// </summary>
        private void initParamArray(ref ArraySegmentEx<double>[] input, int sweepSize, IIntParameterArray stepArray)
        {
            for (int j = 0; j < input.Length; j++)
            {
                if (input[j].Length != stepArray[j].Value)
                {
                    input[j].Resize(stepArray[j].Value);
                }
                else
                {
                    input[j].Clear();
                }
            }
        }

        /// <summary>
        /// The input segments are rewritten in place from linear to dB, e.g. 100 becomes 20.
        /// Non-positive values become −999.9, since their logarithm is undefined. Each sweep's
        /// segment is then published as a list value.
        /// </summary>
        private void constructParamArray(ref SAListParameterArray<double> output, ArraySegmentEx<double>[] input)
        {

            for (int j = 0; j < input.Length; j++)
            {
                for (int l = 0; l < input[j].Length; l++)
                {
                    if (input[j][l] <= 0)
                        input[j][l] = -999.9;
                    else
                        input[j][l] = 10 * Math.Log10(input[j][l]);
                }                
                output[j].Value = ListValueUtil.GetSAListValue(input[j]);
            }
        }

        /// <summary>
        /// The loop covers length + 1 samples, offset through offset + length inclusive. For
        /// example, offset 10 and length 3 reads indices 10 to 13 and divides their sum by 4. The
        /// result returned in rms is the arithmetic mean of the samples. Max and min start at the
        /// opposite extremes, so the first sample sets both.
        /// </summary>
        private void CalcBlock(ArraySegmentEx<double> input, int offset, int length, out double rms, out double max, out double min)
        {
            rms = 0;
            max = double.MinValue;
            min = double.MaxValue;

            for (int i = offset; i <= (offset + length); i++)
            {
                double tempValue = input[i]; // micro watt or micro volt
                rms += tempValue;
                if (tempValue > max)
                    max = tempValue;
                if (tempValue < min)
                    min = tempValue;
            }
            rms = rms / (length + 1);
        }
        #endregion
    }
}
