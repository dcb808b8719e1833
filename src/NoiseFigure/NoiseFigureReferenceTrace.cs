/*
 * Holds a snapshot of noise figure results as reference traces and clips it to the current display
 * span. Save copies every result array, corrected or uncorrected depending on ApplyCal and the
 * calibration type, together with the display frequency list, and marks the reference valid. A
 * change to either trace data selection or to the display frequency list rebuilds the display
 * arrays. A change of frequency context invalidates the snapshot when the 2FP license parameter is
 * true. The public frequency and trace getters return one shared empty array whenever the
 * reference is not valid.
 */
using BriroDor.Application;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.Utils;
using System;
using BriroDor.InstInterfaces;
using System.Windows;
using Keysight.Ccl.Api.UI;
using Microsoft.Win32;
using System.Collections.Generic;

namespace BriroDor.Measurements.NoiseFigure
{
    public class NoiseFigureReferenceTrace : INoiseFigureReferenceTrace
    {
        /// <summary>
        /// This shared zero-length array is returned in place of data whenever the reference is not
        /// valid or lies outside the display span.
        /// </summary>
        private readonly double[] m_InvalidRefTrace = new double[0];
        private double[] m_NfigRef;
        private double[] m_GainRef;
        private double[] m_NfacRef;
        private double[] m_PHotRef;
        private double[] m_PColdRef;
        private double[] m_TeffRef;
        private double[] m_YFacRef;

        /// <summary>
        /// m_RefTraceFreqList holds the frequencies captured by Save. The ForDisplay list and the
        /// two ToDisplay arrays are the clipped and interpolated copies that the getters return.
        /// </summary>
        private double[] m_RefTraceFreqList;
        private double[] m_RefTraceFreqListForDisplay;

        private INoiseFigureResults m_Results;

        private IEnumParameter m_CalType;
        private IOnOffParameter m_ApplyCal;
        private IEnumParameter m_Trace1Data;
        private IEnumParameter m_Trace2Data;
        private IEnumParameter m_FreqContext;
        private IListParameter m_DisplayFreqList;
        private IBooleanParameter m_Ready;
        private IBooleanParameter m_RefTraceValid;
        private IEnumParameter m_DataDisplay;
        private IBooleanParameter m_2FPLicense;

        private double[] m_RefTrace1ToDisplay;
        private double[] m_RefTrace2ToDisplay;

        public bool RefTracesOn
        {
            get
            {
                NoiseFigureEnums.DataDisplay display = (NoiseFigureEnums.DataDisplay)m_DataDisplay.Value;
                // Reference traces show only in the Memory or TraceMemory display modes, and only
                // after a Save has made the reference valid.
                bool refTraceDisplay = ((display == NoiseFigureEnums.DataDisplay.Memory) ||
                                        (display == NoiseFigureEnums.DataDisplay.TraceMemory));
                return (refTraceDisplay && m_RefTraceValid.Value);
            }
        }

        public NoiseFigureReferenceTrace(INoiseFigureResults noiseFigureResults,
                                         IDataDictionary data)
        {
            m_Results = noiseFigureResults;

            m_CalType =             data.SafeGet<IEnumParameter>(NameStrings.CalibrationType);
            m_ApplyCal =            data.SafeGet<IOnOffParameter>("ApplyCal");
            m_Trace1Data =          data.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);
            m_Trace2Data =          data.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);
            m_FreqContext =         data.SafeGet<IEnumParameter>("Context");
            m_Ready =               data.SafeGet<IBooleanParameter>(NameStrings.ResultsReady);
            m_RefTraceValid =       data.SafeGet<IBooleanParameter>(NameStrings.RefTraceValid);
            m_2FPLicense =          data.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense);
            m_DisplayFreqList =     data.SafeGet<IListParameter>(NameStrings.DisplayFreqList);
            m_DataDisplay =         data.SafeGet<IEnumParameter>(NameStrings.DataDisplay);

            ConnectEvents();
        }

        public bool Ready
        {
            get { return m_Ready.Value; }
            set { m_Ready.Value = value; }
        }


        public double[] FreqList
        {
            get
            {
                if (!m_RefTraceValid.Value)
                {
                    return m_InvalidRefTrace;
                }

                return m_RefTraceFreqListForDisplay;
            }
        }

        public double[] RefTrace1
        {
            get
            {
                if (!m_RefTraceValid.Value)
                {
                    return m_InvalidRefTrace;
                }

                return m_RefTrace1ToDisplay;
            }
        }

        public double[] RefTrace2
        {
            get
            {
                if (!m_RefTraceValid.Value)
                {
                    return m_InvalidRefTrace;
                }

                return m_RefTrace2ToDisplay;
            }
        }

        
        private void ConnectEvents()
        {
            // Trace 1 and trace 2 selections share one handler, because either change alters which
            // stored array feeds the display.
            m_FreqContext.ValueChanged += FreqContextValueChanged;
            m_DisplayFreqList.ValueChanged += DisplayFreqListValueChanged;
            m_Trace1Data.ValueChanged += TraceDataValueChanged;
            m_Trace2Data.ValueChanged += TraceDataValueChanged;
        }


        private void FreqContextValueChanged(object sender, EventArgs e)
        {
            InvalidateRefTrace();
        }

        private void TraceDataValueChanged(object sender, EventArgs e)
        {
            if (m_RefTraceValid.Value)
            {
                // The first and last display frequencies give the span to clip to. Nothing is
                // regenerated until a Save has made the reference valid.
                GenerateRefTracesForDisplay(m_DisplayFreqList.Value[0], m_DisplayFreqList.Value[m_DisplayFreqList.Value.Length - 1]);
            }
        }

        private void DisplayFreqListValueChanged(object sender, EventArgs e)
        {
            if (m_RefTraceValid.Value)
            {
                GenerateRefTracesForDisplay(m_DisplayFreqList.Value[0], m_DisplayFreqList.Value[m_DisplayFreqList.Value.Length - 1]);
            }
        }

        private void InvalidateRefTrace()
        {
            // Without the 2FP license parameter set, the valid and ready flags are left untouched.
            if (!m_2FPLicense.Value) return;

            m_RefTraceValid.Value = false;
            m_Ready.Value = false;
        }


        public void Save()
        {
            // Nothing is saved unless results are ready and the 2FP license parameter is true.
            if (!m_Ready.Value || !m_2FPLicense.Value) return;

            // Corrected arrays are used when calibration is applied or the calibration type is
            // ENR. In both branches the Y-factor comes from the uncorrected array.
            if (m_ApplyCal.Value == OnOffValue.On ||
                ((CalType)m_CalType.Value) == CalType.Enr)
            {
                // corrected
                m_NfigRef = m_Results.GetCorrectedNFIGArray().ToArray();
                m_GainRef = m_Results.GetCorrectedGAINArray().ToArray();
                m_NfacRef = m_Results.GetCorrectedNFACArray().ToArray();
                m_PHotRef = m_Results.GetCorrectedPHOTArray().ToArray();
                m_PColdRef = m_Results.GetCorrectedPCOLArray().ToArray();
                m_TeffRef = m_Results.GetCorrectedTEFFArray().ToArray();
                m_YFacRef = m_Results.GetUncorrectedYFACArray().ToArray();
            }
            else
            {
                // uncorrected
                m_NfigRef = m_Results.GetUncorrectedNFIGArray().ToArray();
                m_GainRef = m_Results.GetCorrectedGAINArray().ToArray();  // Gain can NOT be uncorrected
                m_NfacRef = m_Results.GetUncorrectedNFACArray().ToArray();
                m_PHotRef = m_Results.GetUncorrectedPHOTArray().ToArray();
                m_PColdRef = m_Results.GetUncorrectedPCOLArray().ToArray();
                m_TeffRef = m_Results.GetUncorrectedTEFFArray().ToArray();
                m_YFacRef = m_Results.GetUncorrectedYFACArray().ToArray();
            }

            m_RefTraceFreqList = m_DisplayFreqList.Value.ToArray();

            // Valid is set before the copies below, because GetReferenceTrace1 and
            // GetReferenceTrace2 return the empty array while it is false.
            m_RefTraceValid.Value = true;
            int measPointNum = m_RefTraceFreqList.Length;
            AssertUtil.DebugAssert("Noise Figure Reference Trace",
                                  measPointNum == m_NfigRef.Length,
                                  "Display frequency list length should equal to result length!");

            // Right after a Save the full captured trace is shown, whatever the current span,
            // until the display frequency list or a trace selection changes.
            m_RefTraceFreqListForDisplay = new double[measPointNum];
            m_RefTrace1ToDisplay = new double[measPointNum];
            m_RefTrace2ToDisplay = new double[measPointNum];

            m_RefTraceFreqList.CopyTo(m_RefTraceFreqListForDisplay, 0);
            GetReferenceTrace1().CopyTo(m_RefTrace1ToDisplay, 0);
            GetReferenceTrace2().CopyTo(m_RefTrace2ToDisplay, 0);
        }

        protected double[] GetReferenceTrace1()
        {
            if (!m_RefTraceValid.Value || !m_2FPLicense.Value)
            {
                return m_InvalidRefTrace;
            }

            // The trace 1 data selection picks which stored array is returned.
            NFTraceDataType dataType = (NFTraceDataType)m_Trace1Data.Value;

            return GetRefTrace(dataType);
        }

        protected double[] GetReferenceTrace2()
        {
            if (!m_RefTraceValid.Value || !m_2FPLicense.Value)
            {
                return m_InvalidRefTrace;
            }

            NFTraceDataType dataType = (NFTraceDataType)m_Trace2Data.Value;

            return GetRefTrace(dataType);
        }

        private double[] GetRefTrace(NFTraceDataType traceDataType)
        {
            // Any data type not listed falls back to the noise figure array.
            switch (traceDataType)
            {
                case NFTraceDataType.NF:
                    return m_NfigRef;
                case NFTraceDataType.Gain:
                    return m_GainRef;
                case NFTraceDataType.NFAC:
                    return m_NfacRef;
                case NFTraceDataType.YFACTOR:
                    return m_YFacRef;
                case NFTraceDataType.PHOT:
                    return m_PHotRef;
                case NFTraceDataType.PCOL:
                    return m_PColdRef;
                case NFTraceDataType.TEFF:
                    return m_TeffRef;
                default:
                    return m_NfigRef;
            }
        }

        private void GenerateRefTracesForDisplay(double currStartFreq, double currStopFreq)
        {
            double refTraceStartFreq = m_RefTraceFreqList[0];
            double refTraceStopFreq = m_RefTraceFreqList[m_RefTraceFreqList.Length - 1];

            // When the display span covers the whole reference range, the captured frequencies and
            // both selected traces are copied in full.
            if (currStartFreq <= refTraceStartFreq && currStopFreq >= refTraceStopFreq)
            {
                m_RefTraceFreqListForDisplay = new double[m_RefTraceFreqList.Length];
                var fullRefTrace1 = GetReferenceTrace1();
                var fullRefTrace2 = GetReferenceTrace2();
                m_RefTrace1ToDisplay = new double[fullRefTrace1.Length];
                m_RefTrace2ToDisplay = new double[fullRefTrace2.Length];

                for (int i = 0; i < m_RefTraceFreqListForDisplay.Length; i++)
                {
                    m_RefTraceFreqListForDisplay[i] = m_RefTraceFreqList[i];
                    m_RefTrace1ToDisplay[i] = fullRefTrace1[i];
                    m_RefTrace2ToDisplay[i] = fullRefTrace2[i];
                }

                return;
            }

            // When there is no overlap, including spans that only touch an end of the reference
            // range, all display arrays become the shared empty array.
            if (currStopFreq <= refTraceStartFreq || currStartFreq >= refTraceStopFreq)
            {
                m_RefTraceFreqListForDisplay = m_InvalidRefTrace;
                m_RefTrace1ToDisplay = m_InvalidRefTrace;
                m_RefTrace2ToDisplay = m_InvalidRefTrace;

                return;
            }

            double[] refTrace1 = GetReferenceTrace1();
            double[] refTrace2 = GetReferenceTrace2();

            // On partial overlap the span is clamped to the reference range. Any clamped end that
            // is not already a captured frequency is inserted and given an interpolated value. For
            // example, with captured 1, 2, 3 and 4 GHz and a span of 1.5 to 3 GHz, 1.5 GHz is
            // inserted to give 1, 1.5, 2, 3, 4. The start index is 1 and the stop index is 3, so
            // the three points 1.5, 2 and 3 GHz are copied.
            double actualStartFreq = currStartFreq <= refTraceStartFreq ? refTraceStartFreq : currStartFreq;
            double actualStopFreq = currStopFreq >= refTraceStopFreq ? refTraceStopFreq : currStopFreq;

            var actualFreqList = new List<double>(m_RefTraceFreqList);
            bool needAddStart = false;
            bool needAddStop = false;

            if (!actualFreqList.Contains(actualStartFreq))
            {
                actualFreqList.Add(actualStartFreq);
                needAddStart = true;
            }

            if (!actualFreqList.Contains(actualStopFreq))
            {
                actualFreqList.Add(actualStopFreq);
                needAddStop = true;
            }

            actualFreqList.Sort();
            int startIndex = actualFreqList.IndexOf(actualStartFreq);
            int stopIndex = actualFreqList.IndexOf(actualStopFreq);

            int newArraySize = stopIndex - startIndex + 1;
            var actualNfigRef = new List<double>(refTrace1);
            var actualGainRef = new List<double>(refTrace2);
            
            // The start point goes into the trace lists first. The stop index is read from the
            // sorted list that already holds both new points, so it matches the trace lists by the
            // time the stop point is inserted.
            if (needAddStart)
            {
                InterpolateTraces(actualStartFreq, actualFreqList, startIndex, actualNfigRef, actualGainRef);
            }
            if (needAddStop)
            {
                InterpolateTraces(actualStopFreq, actualFreqList, stopIndex, actualNfigRef, actualGainRef);
            }

            m_RefTraceFreqListForDisplay = new double[newArraySize];
            m_RefTrace1ToDisplay = new double[newArraySize];
            m_RefTrace2ToDisplay = new double[newArraySize];
            actualFreqList.CopyTo(startIndex, m_RefTraceFreqListForDisplay, 0, newArraySize);
            actualNfigRef.CopyTo(startIndex, m_RefTrace1ToDisplay, 0, newArraySize);
            actualGainRef.CopyTo(startIndex, m_RefTrace2ToDisplay, 0, newArraySize);
        }

        private void InterpolateTraces(double newStartFreq, List<double> freqList, int indexToInsert, List<double> newTrace1List, List<double> newTrace2List)
        {
            // A NaN placeholder keeps the trace lists index-aligned with freqList; it is then
            // overwritten with the interpolated value.
            newTrace1List.Insert(indexToInsert, double.NaN);
            newTrace2List.Insert(indexToInsert, double.NaN);

            double x1 = freqList[indexToInsert - 1];
            double x2 = freqList[indexToInsert + 1];
            // If the right neighbour is the other newly inserted end rather than a captured
            // frequency, the next point is used. For example, captured 1 and 2 GHz with a span of
            // 1.2 to 1.8 GHz gives 1, 1.2, 1.8, 2, so the start is placed between 1 and 2 GHz. The
            // trace list does not yet hold the stop point, so its value at indexToInsert + 1
            // belongs to 2 GHz.
            if (Array.IndexOf(m_RefTraceFreqList, x2) < 0)
            {
                x2 = freqList[indexToInsert + 2];
            }

            double y1 = newTrace1List[indexToInsert - 1];
            double y2 = newTrace1List[indexToInsert + 1];
            // Both traces use the same two x positions and are interpolated between their
            // neighbouring values at the new frequency.
            newTrace1List[indexToInsert] = NoiseFigureFunctions.Interpolate(x1, y1, x2, y2, newStartFreq);

            y1 = newTrace2List[indexToInsert - 1];
            y2 = newTrace2List[indexToInsert + 1];
            newTrace2List[indexToInsert] = NoiseFigureFunctions.Interpolate(x1, y1, x2, y2, newStartFreq);
        }
    }
}
