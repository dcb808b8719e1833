/*
 * Builds the measurement's displayed results by copying tables and the RF envelope from the MAC
 * measurement object into data-dictionary parameters and a result trace array. The constructor
 * binds every parameter by key, then sizes the float segments and resets values to -999
 * placeholders. Each Go call pulls Tx power, SEM and modulation tables and the envelope, packs
 * them into trace slots 1 to 6, and then retunes the RF burst trigger level from the newest
 * envelope peak. All fetch steps skip their copy when the capture did not succeed, so earlier or
 * placeholder values stay in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Measurements.Misc;
using BriroDor.Hooks;

using Keysight.SA.Data;
using Keysight.SA.Physics;
using Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.CombinedFixWimax
{
    /// <summary>
    /// Generates the final results that are to be displayed in the measurement
    /// window.
    /// </summary>
    internal class ResultsGenerator
    {
        #region Classwide declarations
        /// <summary>
        /// Write-only setter: the stored array is never read within this class.
        /// </summary>
        internal ArrayList[] RegionParameterList { set { m_RegionParameterList = value; } }
        #region Results declarations
        private IDataDictionary m_data;
        private BriroDor.MAC.CombinedFixWimax m_MacMeas;
        private IMeasurementStatusBitsManager m_statusBitsManager;
        #endregion
        #region Results declarations
        private ArrayManager<double> m_ArrayManagerDouble = null;
        private ArrayManager<float> m_ArrayManagerFloat = null;

        /// <summary>
        /// Two-point placeholder trace with both points at -999.
        /// </summary>
        private SAListValue<float> m_invalidTrace = new SAListValue<float>(new float[] { -999.0f, -999.0f });

        // rf envelope array updated by the measurement (when applicable)
        private SAListParameter<float> m_RfEnvelopeTrace = null;
        /// <summary>
        /// Last peak power used to place the trigger, compared against the new envelope peak in
        /// UpdateTriggerLevel with a 0.5 tolerance.
        /// </summary>
        private IDoubleParameter m_detectedPeakPower = null;
        /// <summary>
        /// Float segments that hold the data packed into trace array slots; PrepareResources gives
        /// each one its capacity, and ReadandFetchResults resizes it before filling.
        /// </summary>
        private ArraySegmentEx<float> m_AllOutputResults = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_TxPowerList = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_TxOutputPowerList = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DemodList = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_DemodSubFrameInforList = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_RfEnvelopeTraceall = new ArraySegmentEx<float>();

        private IAmplitudeParameter m_MaxCurrentRfEnvPwr = null;
        private SAListParameterArray<float> m_traceArray;


        private IBooleanParameter m_PassFail;
        
        private ITimeParameter m_ActualSampleInterval;
        private IFrequencyParameter m_ActualIFBW;
        private IIntParameter m_ActualNumOfSamples;
        private ITimeParameter m_ActualAcqTime;

        /// <summary>
        /// Thirteen pass/fail flags, reset to 1.0 by ClearResults.
        /// </summary>
        private double[] m_scalarResultsPassFail = new double[13];

        private ArrayList[] m_RegionParameterList;
        private IDoubleParameterArray m_OutputPwr = null;
        private IDoubleParameterArray m_OutputSemPwr = null;
        private IDoubleParameterArray m_ModScalerReslutsArray = null;

        private const int m_PvTMaskIndex = 0;
        #endregion
        #endregion

        #region Constructor
        /***************************************************************************
        *
        * Method Name: ResultsGenerator (Constructor)
        *
        * Description: Constructor for ResultsGenerator class
        * 
        ***************************************************************************/
        internal ResultsGenerator(BriroDor.MAC.CombinedFixWimax macMeas, IDataDictionary data, IMeasurementStatusBitsManager statusBitsMgr, ArrayManager<double> arrayManagerDouble, ArrayManager<float> arrayManagerFloat)
        {
            // The fields must be assigned before BindResultData runs, because binding ends in
            // PrepareResources and ClearResults, which use the array managers and the data
            // dictionary.
            m_MacMeas = macMeas;
            m_data = data;
            m_statusBitsManager = statusBitsMgr;
            m_ArrayManagerDouble = arrayManagerDouble;
            m_ArrayManagerFloat = arrayManagerFloat;

            BindResultData();
        }
        #endregion

        #region Initialization
        private void BindResultData()
        {
            // Every parameter is looked up once here by its dictionary key and cached, so later
            // methods touch only these fields.
            m_OutputPwr = (IDoubleParameterArray)m_data.SafeGet("TXP_OutputPwr");
            m_OutputSemPwr = (IDoubleParameterArray)m_data.SafeGet("TXP_OutputSemPwr");
            m_ModScalerReslutsArray = (IDoubleParameterArray)m_data.SafeGet("ModScalerReslutsArray");

            m_MaxCurrentRfEnvPwr = (IAmplitudeParameter)m_data.SafeGet("MaxCurrentRfEnvPwr");

            m_detectedPeakPower = (IDoubleParameter)m_data.SafeGet("DetectedPeakPowerLevelRFBurstRel");

            m_traceArray = m_data.SafeGet<SAListParameterArray<float>>("ResultTraceArray");
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace"); 

            //PassFail
            m_PassFail = (IBooleanParameter)m_data.SafeGet("PassFail");

            m_ActualSampleInterval = (ITimeParameter)m_data.SafeGet("ActualSampleInterval");
            m_ActualIFBW = (IFrequencyParameter)m_data.SafeGet("SampleInterval");
            m_ActualNumOfSamples = (IIntParameter)m_data.SafeGet("ActualNumOfSamples");     
            m_ActualAcqTime = (ITimeParameter)m_data.SafeGet("ActualAcqTime");
            
            PrepareResources();
        }
        #endregion

        internal void PrepareResources()
        {
            // Each segment gets its full capacity up front and is then resized to zero, so it
            // starts empty until a result pass gives it a real length. The capacities set the
            // upper limit of each pass: 1084 equals 76 Tx power values plus 1008 SEM values.
            m_ArrayManagerFloat.AllocSegment(m_RfEnvelopeTraceall, BriroDor.MAC.CombinedFixWimax.MaxIQPoints);

	        m_RfEnvelopeTraceall.Resize(0);
	        
            m_ArrayManagerFloat.AllocSegment(m_AllOutputResults, 1084);
            m_AllOutputResults.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_TxPowerList, 76);
            m_TxPowerList.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_TxOutputPowerList, 1008);
            m_TxOutputPowerList.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_DemodList, 468);
            m_DemodList.Resize(0);

            m_ArrayManagerFloat.AllocSegment(m_DemodSubFrameInforList, 302436);
            m_DemodSubFrameInforList.Resize(0);

            //whenever we reset the PrepareResources, we should resize it accordingy.
            ClearResults();
        }

        internal void ReleaseResources()
        {
        }

        #region Resolving
        /// <summary>
        /// Resets outputs to placeholders: a one-point envelope of zero, pass/fail flags of 1.0,
        /// and -999 in every Tx power, SEM and modulation slot. PrepareResources calls it, so
        /// re-preparing also clears old results.
        /// </summary>
        internal void ClearResults()
        {
        	m_RfEnvelopeTrace.Value = new SAListValue<float>(new float[1]);

            for (int j = 0; j < m_scalarResultsPassFail.Length; j++)
            {
                m_scalarResultsPassFail[j] = 1.0;
            }

            for (int j = 0; j < m_OutputPwr.Size; j++)
            {
                m_OutputPwr[j].Value = -999.0;
            }

            for (int j = 0; j < m_OutputSemPwr.Size; j++)
            {
                m_OutputSemPwr[j].Value = -999.0;
            }

            for (int i = 0; i < m_ModScalerReslutsArray.Size; i++)
            {
                m_ModScalerReslutsArray[i].Value = -999.0;
            }
        }

        /// <summary>
        /// Method Go
        /// 
        /// Description:  Fetching Results from MAC measurement and update/recompute
        /// for some results which are still pending as of now.
        /// </summary>
        internal void Go()
        {
            // The call order matters: the envelope fetch refreshes MaxCurrentRfEnvPwr and
            // m_RfEnvelopeTrace, which ReadandFetchResults and UpdateTriggerLevel then read.
            LogTimeToFile("GetIQMacResults: ");

            GetTxPowerMacResults();
            GetSemMacResults();
            GetDemodMacResults();
            GetRfEnvelopeMacResults();
            
            //Output Summary Setting
            ReadandFetchResults();
            UpdateTriggerLevel();

        }

        private void SetScalarResults()
        {
            List<double> passfailResult = new List<double>();
        }
        #endregion

        /// <summary>
        /// Updates the trigger absolute and relative when the auto updation is enabled
        /// In RfBurst trigger type (and RF envelope trace enabled), based on the current RF envelope
        /// peak power, the threshold level of the trigger can be adjusted.
        /// In RfBurst relative trigger type, based on the RF envelope peak power and 
        /// trigger listed in the above paragraph, the Relative trigger level can be 
        /// adjusted accordingly.
        /// </summary>
        private void UpdateTriggerLevel()
        {
            // With the envelope trace on, the trigger follows the envelope peak only when it moves
            // by more than 0.5. For example, a stored -10.0 and a new -10.3 leave it alone, but a
            // new -10.6 is stored and used. With the trace off, the relative level is derived from
            // the raw IQ data instead.
            if (DDUtil.ExtractBoolVal(m_data, "RFEnvelopeSelect"))
            {
                double currentRfEnvPwr = m_MaxCurrentRfEnvPwr.Value;
                if (Math.Abs(currentRfEnvPwr - m_detectedPeakPower.Value) > 0.5)
                {
                    m_detectedPeakPower.Value = currentRfEnvPwr;
                    if (TriggerUtils.IsRfBurstRel(m_data))
                        TriggerUtils.AdjustRfBurstRel(m_MacMeas, m_data, currentRfEnvPwr);
                }
            }
            else
            {
                if (TriggerUtils.IsRfBurstRel(m_data))
                    TriggerUtils.AdjustRfBurstRel<float>(m_MacMeas, m_data, m_MacMeas.IqRawDataAllVr, m_MacMeas.IqRawDataAllVr.Length, true);
            }
        }

        #region GetMacResults
        /// <summary>
        /// Method GetTxPowerMacResults
        /// 
        /// Description:  Fetching Tx power results from MAC measurement.
        /// </summary>
        private void GetTxPowerMacResults()
        {
            // On a failed capture the 76 Tx power slots keep their earlier or -999 values. The
            // loop count is fixed, so TxPowerResultsTable must hold at least 76 entries.
            if (!m_MacMeas.CaptureSuccess)
            {
                return;
            }           
            for (int i = 0; i < 76; i++)
            {
                m_OutputPwr[i].Value = m_MacMeas.TxPowerResultsTable[i];
            }
        }

        private void GetSemMacResults()
        {
            if (!m_MacMeas.CaptureSuccess)
            {
                return;
            }

            // The loop length comes from the MAC table, so m_OutputSemPwr must have at least that
            // many elements.
            for (int i = 0; i < m_MacMeas.SemResultsTable.Length; i++)
            {
                m_OutputSemPwr[i].Value = m_MacMeas.SemResultsTable[i];
            }
        }

        private void GetDemodMacResults()
        {
	        // If capture was aborted, then our buffers don't have valid pointers inside, do not attempt to do math
	        if (!m_MacMeas.CaptureSuccess)
	        {
		        return;
	        }
	        
	        // Like the SEM copy, this depends on ModScalerReslutsArray being at least as long as
	        // the MAC table.
	        for (int i = 0; i < m_MacMeas.ModScalerReslutsTable.Length; i++)
	        {
	            m_ModScalerReslutsArray[i].Value = m_MacMeas.ModScalerReslutsTable[i];
	        }
        }

        /// <summary>
        /// Fills the RF envelope segment in one of three ways. If the trace is off, it holds a
        /// single -999 point. For packet bursts, it takes the whole MAC trace. For other bursts, it
        /// is laid out burst by burst using the prefix, length and suffix times.
        /// </summary>
        private void GetRfEnvelopeMacResults()
        {
        	//Clear the RF Envelope Trace related result parameter
        	if (!m_MacMeas.CaptureSuccess)
            {
            	// A failed capture marks only the acquisition parameters as invalid and returns
            	// early. The envelope trace and the max-power parameter keep their previous
            	// values.
            	m_ActualSampleInterval.Value = -999.0;
                m_ActualNumOfSamples.Value = -999;
                m_ActualIFBW.Value = -999.0;
                m_ActualAcqTime.Value = -999.0;
                return;
            }
            
        	bool isRFEnvelopeTraceSelected = DDUtil.ExtractBoolVal(m_data, "RFEnvelopeSelect");
            if (!isRFEnvelopeTraceSelected)
            {
                // With the trace off, the acquisition parameters are left untouched and only the
                // single -999 point is published.
                m_RfEnvelopeTraceall.Resize(1);
                m_RfEnvelopeTraceall[0] = -999.0F;
            }
            else
            {
                IEnumParameter burstType = (IEnumParameter)m_data.SafeGet("BurstType");
                if ((int)((WlanModeParamFactory.BurstType)burstType.Value) == (int)WlanModeParamFactory.BurstType.Packet)
                {
                    m_ActualNumOfSamples.Value = m_MacMeas.RfEnvelopeTrace.Count;
                    m_ActualIFBW.Value = ((BriroDor.MAC.MacIQMeasBase)m_MacMeas).ActualIFBw;
                    m_ActualSampleInterval.Value = ((BriroDor.MAC.MacIQMeasBase)m_MacMeas).SampleInterval;
                    m_ActualAcqTime.Value = ((BriroDor.MAC.MacIQMeasBase)m_MacMeas).ActualAcqTime;

	                // In packet mode the output length equals the MAC trace's sample count, and
	                // the acquisition time is taken directly from the MAC measurement.
	                m_RfEnvelopeTraceall.Resize(m_ActualNumOfSamples.Value);
	                m_MacMeas.RfEnvelopeTrace.CopyTo<float>(m_RfEnvelopeTraceall); 
                }
                else
                {
	                ITimeParameterArray burstPrefixArray = (ITimeParameterArray)m_data.SafeGet("BurstPrefixArray");
                    ITimeParameterArray burstLengthArray = (ITimeParameterArray)m_data.SafeGet("BurstLengthArray");
                    ITimeParameterArray burstSuffixArray = (ITimeParameterArray)m_data.SafeGet("BurstSuffixArray");

                    double captureOffset = DDUtil.ExtractDoubleVal(m_data, "CaptureOffset");
	                double sampleRate = 1.0 / ((BriroDor.MAC.MacIQMeasBase)m_MacMeas).SampleInterval;
	                int rawTraceLength;
                    
                    int burstCount = DDUtil.ExtractIntVal(m_data, "BurstCount");

                    double timeOffset = captureOffset;
                    for (int burstIndex = 0; burstIndex < burstCount; burstIndex++)
                    {
	                    // Total span is the capture offset plus each burst's prefix, length and
	                    // suffix. For example, a 1 ms offset plus two 2 ms bursts at 1 MHz gives 5
	                    // ms, which is 5000 points, capped at MaxIQPoints.
	                    timeOffset += burstPrefixArray[burstIndex].Value + burstLengthArray[burstIndex].Value + burstSuffixArray[burstIndex].Value;
                    }
	                rawTraceLength = (int)(timeOffset * sampleRate);
	                
                    if (rawTraceLength > BriroDor.MAC.CombinedFixWimax.MaxIQPoints)
                    {
                        rawTraceLength = BriroDor.MAC.CombinedFixWimax.MaxIQPoints;
                    }
                    
                    m_RfEnvelopeTraceall.Resize(rawTraceLength);
                    int MacResultCopiedOffset = 0;
	                // The capture-offset span is copied first, starting at index 0 in both source
	                // and destination, with a count of ArrayOffset points.
	                int ArrayOffset  = (int)(captureOffset * sampleRate);
	                int index = 0;
                    m_MacMeas.RfEnvelopeTrace.CopyTo<float>(m_RfEnvelopeTraceall, MacResultCopiedOffset, index, ArrayOffset);
	                int ArrayProcessed = ArrayOffset;
	                // The source holds the bursts back to back without suffixes. Each pass moves
	                // the input index past the span copied last time. It copies prefix plus length
	                // into the output, then fills the suffix points in the output with a constant,
	                // so only the output index moves over the suffix.
	                for (int burstIndex = 0; burstIndex < burstCount; burstIndex++)
	                {
    		                MacResultCopiedOffset += ArrayOffset;  //Index of input
    		                index += ArrayProcessed;    			//Index of output
			                ArrayOffset = (int)((burstPrefixArray[burstIndex].Value + burstLengthArray[burstIndex].Value) * sampleRate);		
                            if ((MacResultCopiedOffset + ArrayOffset) > m_MacMeas.RfEnvelopeTrace.Count)
                            {
		                            // When the next burst would run past the MAC trace, the copy
		                            // count becomes Count minus the output index. The source
		                            // sample count becomes the trace length, and processing of
		                            // later bursts stops.
		                            m_MacMeas.RfEnvelopeTrace.CopyTo<float>(m_RfEnvelopeTraceall, MacResultCopiedOffset, index, m_MacMeas.RfEnvelopeTrace.Count - index);
                                    rawTraceLength = m_MacMeas.RfEnvelopeTrace.Count;
                                    break;
                            }
                            else
                            {
                                m_MacMeas.RfEnvelopeTrace.CopyTo<float>(m_RfEnvelopeTraceall, MacResultCopiedOffset, index, ArrayOffset);
                                index += ArrayOffset; //Index of output
                                ArrayProcessed = (int)(burstSuffixArray[burstIndex].Value * sampleRate); //Xsuffix correspond to the same number of points
                                // Suffix filler equals three times the absolute RF burst trigger
                                // level. For example, a level of -20 gives -60.
                                float MaxPower = (float)(DDUtil.ExtractDoubleVal(m_data, "RFBurst Trigger Level Abs") * 3);
                                // A suffix that would pass MaxIQPoints is filled only up to that
                                // limit, and the trace length is set to MaxIQPoints.
                                if ((index + ArrayProcessed) > BriroDor.MAC.CombinedFixWimax.MaxIQPoints)
                                {
                                for (int k = index; k < BriroDor.MAC.CombinedFixWimax.MaxIQPoints; k++)
                                    {
                                        m_RfEnvelopeTraceall[k] = MaxPower;
                                    }
                                    rawTraceLength = BriroDor.MAC.CombinedFixWimax.MaxIQPoints;
                                    break;
                                }
                                else
                                {
                                    for (int k = index; k < index + ArrayProcessed; k++)
                                    {
                                        m_RfEnvelopeTraceall[k] = MaxPower;
                                    }
                                }
                            }
	                }
					m_ActualNumOfSamples.Value = rawTraceLength;
                    m_ActualIFBW.Value = ((BriroDor.MAC.MacIQMeasBase)m_MacMeas).ActualIFBw;
                    m_ActualSampleInterval.Value = ((BriroDor.MAC.MacIQMeasBase)m_MacMeas).SampleInterval;
                    // In this mode the acquisition time is computed as sample count times sample
                    // interval, not read from the MAC measurement.
                    m_ActualAcqTime.Value = m_ActualNumOfSamples.Value * m_ActualSampleInterval.Value;
                }
            }
			
            // The segment is published as a list value, and the MAC peak is stored for
            // UpdateTriggerLevel to read.
            m_RfEnvelopeTrace.Value = ListValueUtil.GetSAListValue<float>(m_RfEnvelopeTraceall);
            m_MaxCurrentRfEnvPwr.Value = m_MacMeas.MaxRfEnvPower;
		}
		#endregion

        /// <summary>
        /// Read all output results from MAC measurement and Update the
        /// MeasResultArray.
        /// </summary>
        private void ReadandFetchResults()
        {
            // Fills trace slots 1 to 6. Slot 1 holds 76 Tx power values followed by 1008 SEM
            // values. Slot 2 is the envelope, slot 3 is Tx power, slot 4 is SEM, slot 5 holds the
            // modulation results, and slot 6 holds subframe info. Slot 0 is never written, and the
            // serializer's AddResults starts at index 1.
            m_traceArray[2].Value = m_RfEnvelopeTrace.Value;

            m_AllOutputResults.Resize(1084);

            int AllOutputResultsCopiedOffset = 0;

            for (int i = 0; i < 76; i++) //Table "TxPowerResults"
            {
                m_AllOutputResults[i] = (float)m_OutputPwr[i].Value;
            }

	        // SEM values start right after the 76 Tx power entries in the combined list.
	        AllOutputResultsCopiedOffset = 76;

            for (int offset = 0; offset < 1008; offset++) //Table "SemResults"
            {
                m_AllOutputResults[offset + AllOutputResultsCopiedOffset] = (float)m_OutputSemPwr[offset].Value;
            }
        
            m_traceArray[1].Value = ListValueUtil.GetSAListValue<float>(m_AllOutputResults);

            m_TxPowerList.Resize(76);
            for (int i = 0; i < 76; i++)
            {
                m_TxPowerList[i] = (float)m_OutputPwr[i].Value;
            }
            m_traceArray[3].Value = ListValueUtil.GetSAListValue(m_TxPowerList);

            m_TxOutputPowerList.Resize(1008);
            for (int i = 0; i < 1008; i++)
            {
                m_TxOutputPowerList[i] = (float)m_OutputSemPwr[i].Value;
            }
            m_traceArray[4].Value = ListValueUtil.GetSAListValue(m_TxOutputPowerList);

            m_DemodList.Resize(468);
            // Unlike the other slots, this copies straight from the MAC table into the 468-point
            // segment, not through the dictionary parameters.
            m_traceArray[5].Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.ModScalerReslutsTable, m_DemodList);

            int countDemod = 0;
            int countBurst = 0;
            IBooleanParameterArray modBurstStateResult = m_data.SafeGet<IBooleanParameterArray>("ModBurstStateArray");
            // The first pass over the 36 cells only sizes the segment: one count entry plus the
            // data for each active cell.
            for (int cell = 0; cell < 36; cell++)
            {
                if (modBurstStateResult[cell].Value)
                {
                    countDemod += m_MacMeas.SubframeInfoVrTable[cell].Length;
                    countBurst += 1;
                }
            }
            m_DemodSubFrameInforList.Resize(countDemod + countBurst);
            int countArray = 0;
            // Each active cell is written as its length followed by its values. For example,
            // active cells of length 3 and 2 give [3,a,b,c,2,d,e], which is 5 data values plus 2
            // counts, 7 in all.
            for (int cell = 0; cell < 36; cell++)
            {
                if (modBurstStateResult[cell].Value)
                {
                    m_DemodSubFrameInforList[countArray++] = m_MacMeas.SubframeInfoVrTable[cell].Length;
                    for (int j = 0; j < m_MacMeas.SubframeInfoVrTable[cell].Length; j++)
                    {
                        m_DemodSubFrameInforList[countArray] = m_MacMeas.SubframeInfoVrTable[cell][j];
                        countArray++;
                    }
                }
            }
            m_traceArray[6].Value = ListValueUtil.GetSAListValue(m_DemodSubFrameInforList);
        }
        #region Unit Conversions
        /// <summary>
        /// Computes 10·log10(x)+10 for each element, so an input of 1 gives 10. A zero input gives
        /// negative infinity.
        /// </summary>
        private void ConvertWattToDBm(double[] input, double[] output)
        {
            int count = input.Length;
            for (int i = 0; i < count; i++)
            {
                output[i] = 10 * Math.Log10(input[i]) + 10;
            }
        }

        /// <summary>
        /// The loop runs to output.Length, so the input must be at least as long as the output.
        /// </summary>
        private void ConvertToSqrRoot(double[] input, double[] output)
        {
            int count = output.Length;
            for (int i = 0; i < count; i++)
            {
                output[i] = Math.Sqrt(input[i]);
            }
        }

        /// <summary>
        /// Inverse of ConvertLinearToDbm, so an input of 20 gives 100.
        /// </summary>
        private double ConvertDbmToLinear(double input)
        {
            return Math.Pow(10, (input / 10));
        }

        private double ConvertLinearToDbm(double input)
        {
            return (10 * Math.Log10(input));
        }

        private double ConvertWattToDBm(double input)
        {
            return 10 * Math.Log10(input) + 10;
        }

        private double ConvertDbmToWatt(double input)
        {
            // Inverse of the single-value ConvertWattToDBm, so an input of 10 gives 1.
            return Math.Pow(10, ((input - 10) / 10));
        }
        #endregion

        #region Limit checking
        /// <summary>
        /// Passes when the magnitude is within the limit. For example, -3 against a limit of 2
        /// fails, and -1.5 passes.
        /// </summary>
        private bool PassedTheAbsResult(double result, double limitValue)
        {
            bool passed = false;
            if (Math.Abs(result) <= limitValue)
                passed = true;

            return passed;
        }

        private bool PassedTheResult(double result, double limitValue)
        {
            bool passed = false;
            if (result <= limitValue)
                passed = true;

            return passed;
        }

        /// <summary>
        /// Converts the error to parts per million of the reference frequency before comparing. For
        /// example, 50 Hz at 2.5e9 gives 0.02 ppm.
        /// </summary>
        private bool PassedFreqErrorResult(double result, double limitValue, double refFrequency)
        {
            double result_ppm = Math.Abs(result / refFrequency * 1000000);
            bool passed = false;
            if (result_ppm <= limitValue)
                passed = true;

            return passed;
        }
        #endregion
        #region Logging
        /// <summary>
        /// The logging methods have empty bodies, so calling them has no effect.
        /// </summary>
        private void LogTimeToFile(string title)
        {
        }

        internal void FlushLogFile()
        {
        }

        internal void CloseLogFile()
        {
        }
        #endregion

    }
}
