/*
 * Provides marker readouts and peak searches for a spectral-flatness result. Each marker's X is a
 * subcarrier offset from the center, equal to the trace index minus half the subcarrier count.
 * Readouts turn that offset back into an index into the flatness, upper-limit or lower-limit trace
 * chosen for the marker, and give NaN outside the trace. Delta markers subtract the X or Y of
 * their 1-based reference marker. Peak searches copy the chosen trace, pick an index with
 * GetPeakIndex and store it back as an offset. InitializeLocal must run first, since every
 * conversion reads the cached subcarrier count.
 */
using System;
using System.Linq;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.WlanEvm;

namespace BriroDor.Measurements.SpectralFlatness
{
    public class SpectralFlatnessMarkerDataHandler : MarkerDataHandlerBase
    {

        /// <summary>
        /// The two whole-trace modes ignore the marker's current point. The Next modes look for the
        /// highest value not above the current point's value, over the whole trace, to its right,
        /// or to its left.
        /// </summary>
        public enum MarkerNextPeakSearchMode
        {
            AllMax = 0,
            AllMin = 1,
            NextAll = 2,
            NextRight = 3,
            NextLeft = 4
        };

        /// <summary>
        /// Subcarrier count. Half of it, by integer division, is the shift between a trace index
        /// and a marker X; for example 64 gives 32.
        /// </summary>
        private IIntParameter m_SubCarrierNumber;


        public SpectralFlatnessMarkerDataHandler(int markerCount, IDataDictionary dic)
            : base (markerCount, dic)
        {
        }

        override protected void InitializeLocal()
        {
            base.InitializeLocal();
            // Cached after the base initialization. Every index conversion in this class reads it,
            // so it must be set before markers are read or searched.
            m_SubCarrierNumber = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SubCarrierCount);
        }

        /// <summary>
        /// Normal markers report their truncated offset. Any other type reports the difference from
        /// its reference marker, whose number is 1-based: a marker at 10 referencing a marker at 4
        /// reports 6.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if (GetMarkerType(index) == MarkerType.Normal)
            {
                return GetMarkerAbsXPositionInInt(index);
            }
            else
            {
                int ref_index = GetMarkerReference(index) - 1;
                return (GetMarkerAbsXPositionInInt(index) - GetMarkerAbsXPositionInInt(ref_index));
            }
        }

        /// <summary>
        /// Computes the same value as GetMarkerScpiX.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if (GetMarkerType(index) == MarkerType.Normal)
            {
                return GetMarkerAbsXPositionInInt(index);
            }
            else
            {
                int ref_index = GetMarkerReference(index) - 1;

                return (GetMarkerAbsXPositionInInt(index) - GetMarkerAbsXPositionInInt(ref_index));
            }
        }

        /// <summary>
        /// Converts a trace index to a centered offset: index 40 with 64 subcarriers gives 40 - 32
        /// = 8. The marker index is not used.
        /// </summary>
        override protected double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            double absX;
            int halfCarrier = m_SubCarrierNumber.Value / 2;
            absX = xIndex - halfCarrier;
            return absX;
        }
        /// <summary>
        /// Markers move one subcarrier per step.
        /// </summary>
        public double GetMarkerXStep()
        {
            return 1;
        }
        public double GetMarkerXRpgStep()
        {
            return 1;
        }

        /// <summary>
        /// Reads the marker's Y from the trace its trace setting selects. Any other setting falls
        /// back to the flatness trace. The X is first truncated to a whole offset.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            IEnumParameter tmpParam = MarkerTraceDataArray[index];
            MarkerTrace type = (MarkerTrace)tmpParam.Value;

            SAListParameter<float> upperLimitTrace = _dataDictionary.SafeGet<SAListParameter<float>>("UpperLimitTrace");
            SAListParameter<float> lowerLimitTrace = _dataDictionary.SafeGet<SAListParameter<float>>("LowerLimitTrace");
            SAListParameter<float> flatnessTrace = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.SpectralFlatnessResult);
            double retVal = 0.0;
            int x_pos = (int)GetMarkerAbsXPosition(index);

            switch (type)
            {
                case MarkerTrace.FLATness:
                    retVal = CheckTraceLengthAndGetData(flatnessTrace, x_pos);
                    break;
                case MarkerTrace.ULIMit:
                    retVal = CheckTraceLengthAndGetData(upperLimitTrace, x_pos);
                    break;
                case MarkerTrace.LLIMit:
                    retVal = CheckTraceLengthAndGetData(lowerLimitTrace, x_pos);
                    break;
                default:
                    retVal = CheckTraceLengthAndGetData(flatnessTrace, x_pos);
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Shifts the offset back by half the subcarrier count. It gives NaN when the index is at
        /// or past the subcarrier count, past the trace end, or negative. With 64 subcarriers,
        /// offset 8 reads index 40, while offset -40 gives -8 and NaN.
        /// </summary>
        private double CheckTraceLengthAndGetData(SAListParameter<float> trace, int index)
        {
            double retVal = 0.0;
            int maxIndex = trace.Value.Length;
            index += m_SubCarrierNumber.Value / 2;
            if(index < m_SubCarrierNumber.Value)
            {
                //To prevent out-of-range access
                if (index < maxIndex && index>=0)
                {
                    retVal = trace.Value[index];
                }
                else
                {
                    retVal = double.NaN;
                }
            }
            else
            {
                retVal = double.NaN;
            }
            return retVal;
        }

        /// <summary>
        /// Subtracts the 1-based reference marker's Y from this marker's Y, each read from its own
        /// trace. NaN in either value gives NaN.
        /// </summary>
        public double GetMarkerDeltaYPos(int index)
        {
            int ref_index = GetMarkerReference(index) - 1;
            double value = GetMarkerAbsYPosition(index);
            double refValue = GetMarkerAbsYPosition(ref_index);
            double retVal = (value - refValue);
            return (retVal);
        }

        /// <summary>
        /// Types other than Normal and Delta yield NaN.
        /// </summary>
        public double GetMarkerY(int index)
        {
            if (GetMarkerType(index).Equals(MarkerType.Normal))
            {
                return GetMarkerAbsYPosition(index);
            }
            else if(GetMarkerType(index).Equals(MarkerType.Delta))
            {
                return GetMarkerDeltaYPos(index);

            }
            return double.NaN;
        }

        public override double GetMarkerScpiY(int index)
        {
            return GetMarkerY(index);

        }

        /// <summary>
        /// Turns the 1-based marker on if needed and moves it to the last occurrence of the trace
        /// maximum. The start position 0 only feeds the range checks in GetPeakIndex.
        /// </summary>
        public void PeakSearchMax(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            int index = 0;
            PeakSearch(markNum, index, MarkerNextPeakSearchMode.AllMax);
            return;
        }

        public void PeakSearchNext(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            // The current offset is truncated before rounding, so a position of 3.7 searches from
            // 3.
            double currPos = GetMarkerAbsXPositionInInt(markNum - 1);
            if (double.IsNaN(currPos))
            {
                return;
            }
            else
            {
                PeakSearch(markNum, (int)Math.Round(currPos), MarkerNextPeakSearchMode.NextAll);
                return;
            }
        }

        /// <summary>
        /// Like PeakSearchNext, but only subcarriers to the right of the marker are searched.
        /// </summary>
        public void PeakSearchNextRight(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            double currPos = GetMarkerAbsXPositionInInt(markNum - 1);
            if (double.IsNaN(currPos))
            {
                return;
            }
            else
            {
                PeakSearch(markNum, (int)Math.Round(currPos), MarkerNextPeakSearchMode.NextRight);
                return;
            }
        }

        /// <summary>
        /// Like PeakSearchNext, but only subcarriers to the left of the marker are searched.
        /// </summary>
        public void PeakSearchNextLeft(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            double currPos = GetMarkerAbsXPositionInInt(markNum - 1);
            if (double.IsNaN(currPos))
            {
                return;
            }
            else
            {
                PeakSearch(markNum, (int)Math.Round(currPos), MarkerNextPeakSearchMode.NextLeft);
                return;
            }
        }

        /// <summary>
        /// Moves the marker to the last occurrence of the trace minimum.
        /// </summary>
        public void PeakSearchMin(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            int index = 0;
            PeakSearch(markNum, index, MarkerNextPeakSearchMode.AllMin);
            return;
        }

        /// <summary>
        /// Puts this marker on the minimum, then puts its reference marker on the maximum; the
        /// reference is read after the first step. Finally it makes this marker a delta, so it
        /// reads the minimum minus the maximum.
        /// </summary>
        public void PeakSearchPkToPk(int markNum)
        {
            // get and set marker 2 as min
            PeakSearchMin(markNum);

            // get ref marker
            int refIndex = GetMarkerReference(markNum - 1);

            // Go to marker_ref's max
            PeakSearchMax(refIndex);
            MarkerTypeDataArray[markNum - 1].Value = MarkerType.Delta;
        }

        /// <summary>
        /// Works on a copy of the selected trace. The chosen index is converted back to an offset
        /// before it is stored as the marker X.
        /// </summary>
        private void PeakSearch(int markrNum,int markPos, MarkerNextPeakSearchMode searchMode)
        {
            IEnumParameter tmpParam = MarkerTraceDataArray[markrNum - 1];
            MarkerTrace type = (MarkerTrace)tmpParam.Value;

            SAListParameter<float> upperLimitTrace = _dataDictionary.SafeGet<SAListParameter<float>>("UpperLimitTrace");
            SAListParameter<float> lowerLimitTrace = _dataDictionary.SafeGet<SAListParameter<float>>("LowerLimitTrace");
            SAListParameter<float> flatnessTrace = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.SpectralFlatnessResult);
            float[] arrTrace;
            double peakIndex = 0.0;

            switch (type)
            {
                case MarkerTrace.FLATness:
                    arrTrace = (float[])flatnessTrace.Value.ToArray();
                    break;
                case MarkerTrace.ULIMit:
                    arrTrace = (float[])upperLimitTrace.Value.ToArray();
                    break;
                case MarkerTrace.LLIMit:
                    arrTrace = (float[])lowerLimitTrace.Value.ToArray();
                    break;
                default:
                    arrTrace = (float[])flatnessTrace.Value.ToArray();
                    break;
            }

            peakIndex = GetPeakIndex(markPos, searchMode, arrTrace);
            MarkerXDataArray[markrNum - 1].Value = MarkerAbsXFromXIndex(markrNum - 1, peakIndex);
        }

        /// <summary>
        /// Maps the trace setting to 0, 1 or 2 for flatness, upper limit and lower limit. Any other
        /// setting gives 0.
        /// </summary>
        private int GetResultTraceIndex(int index)
        {
            int retVal = 0;
            int type = GetMarkerTrace(index);

            switch ((MarkerTrace)type)
            {
                case MarkerTrace.FLATness:
                    retVal = 0;
                    break;
                case MarkerTrace.ULIMit:
                    retVal = 1;
                    break;
                case MarkerTrace.LLIMit:
                    retVal = 2;
                    break;
                default:
                    break;
            }
            return retVal;
        }
        /// <summary>
        /// Returns a trace index. A null or empty trace gives 0. Before any search, a shifted start
        /// at or past the trace end returns the trace length, and a negative start returns 0.
        /// </summary>
        private int GetPeakIndex(int index, MarkerNextPeakSearchMode mode, float[] trace)
        {
            if (trace == null || trace.Length == 0)
                return 0;
            index += m_SubCarrierNumber.Value / 2;

            if (index >= trace.Length)
                return trace.Length;

            if (index < 0)
                return 0;

            int start = 0;
            int end = 0;
            double currMax = 0;
            double targetValue = 0;
            bool bIsMinSearch = false;

            switch (mode)
            {
                case MarkerNextPeakSearchMode.AllMax:
                    start = 0;
                    // The search runs up to the subcarrier count, or to the trace length when the
                    // trace is shorter.
                    end = Math.Min(m_SubCarrierNumber.Value, trace.Length);
                    targetValue = Double.MaxValue;
                    break;

                case MarkerNextPeakSearchMode.AllMin:
                    bIsMinSearch = true;
                    start = 0;
                    end = Math.Min(m_SubCarrierNumber.Value, trace.Length);
                    targetValue = Double.MaxValue;
                    break;

                case MarkerNextPeakSearchMode.NextAll:
                    start = 0;
                    end = Math.Min(m_SubCarrierNumber.Value, trace.Length);
                    // The ceiling is the current value. Ties pass the test with >=; the current
                    // point itself is skipped.
                    targetValue = trace[index];
                    break;

                case MarkerNextPeakSearchMode.NextRight:
                    // Only indexes after the marker are searched.
                    start = index + 1;
                    end = Math.Min(m_SubCarrierNumber.Value, trace.Length);
                    targetValue = trace[index];
                    break;

                case MarkerNextPeakSearchMode.NextLeft:
                    start = 0;
                    // Only indexes before the marker are searched.
                    end = index;
                    targetValue = trace[index];
                    break;
                default:
                    break;
            }

            // If no point qualifies, the result stays at the marker's own index.
            int retVal = index;
            if (bIsMinSearch)
            {
                currMax = Double.MaxValue;
                for (int i = start; i < end; i++)
                {
                    double tmpTrace = (double)trace[i];
                    // Using <= lets a later equal minimum replace an earlier one, so the last
                    // minimum wins. NaN points never pass.
                    if (tmpTrace <= currMax)
                    {
                        retVal = i;
                        currMax = tmpTrace;
                    }
                }
            }
            else
            {
                currMax = Double.MinValue;
                for (int i = start; i < end; i++)
                {
                    double tmpTrace = (double)trace[i];
                    if (mode == MarkerNextPeakSearchMode.NextAll && i == index)
                        continue;
                    // A point qualifies when it is not above the target, and >= makes the last of
                    // equal values win. For trace [1,5,3,5], a next search from index 1 skips that
                    // point and lands on index 3, value 5. NaN points never qualify.
                    if (tmpTrace >= currMax && tmpTrace <= targetValue)
                    {
                        retVal = i;
                        currMax = tmpTrace;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Event handler that moves every marker to offset 0, which maps to the trace index at half
        /// the subcarrier count.
        /// </summary>
        public void ResetSubcarrierSymbol(object sender, EventArgs e)
        {
            for (int i = 0; i < _numOfMarkers; i++)
            {
                SetMarkerAbsXPosition(i, 0);
            }
        }

        /// <summary>
        /// True only when both markers use the same trace.
        /// </summary>
        private bool CheckXDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            bool retVal = false;
            if (traceType == refTraceType)
            {
                retVal = true;
            }
            return retVal;
        }

        private bool CheckYDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            bool retVal = false;
            if (traceType == refTraceType)
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Truncates toward zero, so 3.7 gives 3 and -3.7 gives -3. The whole number is returned as
        /// a double.
        /// </summary>
        public double GetMarkerAbsXPositionInInt(int index)
        {
            double pos = GetMarkerAbsXPosition(index);
            int intValue = (int)pos;
            double retVal = intValue;
            return retVal;
        }
    }
}
