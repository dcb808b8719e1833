using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.Types;
using Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// ChpLimitLineUtility encapsulates limit line calculations 
    /// </summary>
    public class ChpLimitLineUtility
    {
        #region Private/Protected Data

        /// <summary>
        /// Array containing mask
        /// </summary>
        private ArraySegmentEx<float> m_spectrumMaskArray; //mask in log 10

        /// <summary>
        /// U/D LOW limit line Array for LSecam
        /// </summary>
        private double[,] m_limitLineArray_LSecamNicam =
        {
                {-12000000, -100},
                {-10750000, -72.4},
                {  -9750000, -72.4},
                {  -4750000, -60.9},
                {  -4185000, -79.9},
                {  -3900000, -32.8},
                {   3900000, -32.8},
                {   4250000, -59.9},
                {   5250000, -69.9},
                {   6250000, -72.4},
                {  11250000, -72.4},
                {  12000000, -100},
        };

        /// <summary>
        ///  U/D LOW limit line Array for G/PAL NICAM
        /// </summary>
        private double[,] m_limitLineArray_GPalNicam =
        {
                { -12000000, -100},
                { -10750000, -76.9},
                {  -9750000, -76.9},
                {  -5750000, -74.2},
                {  -5185000, -60.9},
                {  -4650000, -56.9},
                {  -3900000, -32.8},
                {   3900000, -32.8},
                {   4250000, -64.9},
                {   5250000, -76.9},
                {   6250000, -76.9},
                {  10250000, -76.9},
                {  12000000, -100},
        };

        /// <summary>
        /// U/D LOW limit line Array for IPAL NICAM
        /// </summary>
        private double[,] m_limitLineArray_IPalNicam =
        {
                { -12000000, -100},
                { -10750000, -76.9},
                {  -9750000, -76.9},
                {  -5750000, -70.9},
                {  -4685000, -59.9},
                {  -3925000, -56.9},
                {  -3900000, -32.8},
                {   3900000, -32.8},
                {   4250000, -66.9},
                {   5250000, -76.2},
                {   6250000, -76.9},
                {  10250000, -76.9},
                {  12000000, -100},
        };

        /// <summary>
        /// Hash Chp Mask Standard and mask shape accordingly
        /// </summary>
        private Hashtable m_chpMaskRuleHash = new Hashtable();

        /// <summary>
        /// Value of lowerEndValueOfLowerMask; {Freq, Amp}
        /// </summary>
        private double[] m_lowerEndValueOfLowerMask = new double[2];

        /// <summary>
        /// Value of upperEndValueOfLowerMask; {Freq, Amp}
        /// </summary>
        private double[] m_upperEndValueOfLowerMask = new double[2];

        /// <summary>
        /// Value of lowerEndValueOfUpperMask; {Freq, Amp}
        /// </summary>
        private double[] m_lowerEndValueOfUpperMask = new double[2];

        /// <summary>
        /// Fractional trace indices of the four mask edges, computed in AdjustLimitLineArray and
        /// reused by the edge checks.
        /// </summary>
        private double m_startIndexDouble;
        private double m_indexUpperEndOfLowerMask;
        private double m_indexLowerEndOfUpperMask;
        private double m_stopIndexDouble;
        /// <summary>
        /// Value of upperEndValueOfUpperMask; {Freq, Amp}
        /// </summary>
        private double[] m_upperEndValueOfUpperMask = new double[2];

        #endregion

        #region Public Properties
        public ArraySegmentEx<float> SpectrumMaskArray
        {
            get { return m_spectrumMaskArray; }
        }

        /// <summary>
        /// Start of index value double for lower side mask lower end.
        /// Returned as a double so that the fractional part of the index is kept.
        /// </summary>
        public double LowerSideMaskStartIndex
        {
            get { return m_startIndexDouble; }
        }
        /// <summary>
        /// Start of index value double for lower side mask upper end.
        /// Returned as a double so that the fractional part of the index is kept.
        /// </summary>
        public double LowerSideMaskStopIndex
        {
            get { return m_indexUpperEndOfLowerMask; }
        }

        /// <summary>
        /// Start of index value double for upper side mask lower end.
        /// Returned as a double so that the fractional part of the index is kept.
        /// </summary>
        public double UpperSideMaskStartIndex
        {
            get { return m_indexLowerEndOfUpperMask; }
        }

        /// <summary>
        /// Start of index value double for upper side mask upper end.
        /// Returned as a double so that the fractional part of the index is kept.
        /// </summary>
        public double UpperSideMaskStopIndex
        {
            get { return m_stopIndexDouble; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The mask buffer passed in is resized and overwritten on every mask test, and it is
        /// shared through SpectrumMaskArray.
        /// </summary>
        public ChpLimitLineUtility(ArraySegmentEx<float> spectrumMaskArray)
        {
            this.m_spectrumMaskArray = spectrumMaskArray;

            this.m_chpMaskRuleHash.Add(RadioStandard.LSecamNicam, this.m_limitLineArray_LSecamNicam);
            this.m_chpMaskRuleHash.Add(RadioStandard.GPalNicam, this.m_limitLineArray_GPalNicam);
            this.m_chpMaskRuleHash.Add(RadioStandard.IPalNicam, this.m_limitLineArray_IPalNicam);
        }

        /// <summary>
        /// Judge result after input trace array with specific spectrum mask.
        /// </summary>
        /// <param name="signalTrace">Input Trace</param>
        /// <param name="numDataPoints">Length of input trace</param>
        /// <returns>true if mask judge pass, false otherwise</returns>
        public bool PerformSpectrumMask(ArraySegmentEx<float> signalTrace,
            double centerFreq, double span, double refPower, int numDataPoints,
            double noiseBW, RadioStandard spectrumMaskRuleEnum)
        {
            bool tempResult = false;

            // Any other standard skips the test and returns false.
            if (spectrumMaskRuleEnum == RadioStandard.LSecamNicam ||
                spectrumMaskRuleEnum == RadioStandard.GPalNicam ||
                spectrumMaskRuleEnum == RadioStandard.IPalNicam)
            {
                double[,] rule = (double[,])this.m_chpMaskRuleHash[spectrumMaskRuleEnum];

                // The mask must be rebuilt before the point-by-point comparison, because it
                // depends on center, span, reference and noise bandwidth.
                AdjustLimitLineArray(centerFreq, span, refPower, numDataPoints, noiseBW, rule);

                // The comparison covers only whole trace points. The four edge checks below catch
                // a signal that crosses a mask corner between two points.
                tempResult = SpectrumMaskPassFail(signalTrace, this.m_spectrumMaskArray, numDataPoints);
                //after judge whether it is out limit line, judge whether out left limit and right limit edge

                // Judge the mask edge point value.
                // If edge of signalTrace is outside the SpectrumMask, judge it to fail.
                // Method goes as: calculate the dBm value of the signalTrace index,
                // compare it with the corresponding edge of SpectrumMask and judge result.

                if (!JudgeSpectrumMaskEdge(signalTrace, this.m_startIndexDouble,
                    this.m_lowerEndValueOfLowerMask[1], refPower, noiseBW))
                {
                    tempResult = false;
                }

                if (!JudgeSpectrumMaskEdge(signalTrace, this.m_indexUpperEndOfLowerMask,
                    this.m_upperEndValueOfLowerMask[1], refPower, noiseBW))
                {
                    tempResult = false;
                }

                if (!JudgeSpectrumMaskEdge(signalTrace, this.m_indexLowerEndOfUpperMask,
                    this.m_lowerEndValueOfUpperMask[1], refPower, noiseBW))
                {
                    tempResult = false;
                }

                if (!JudgeSpectrumMaskEdge(signalTrace, this.m_stopIndexDouble,
                    this.m_upperEndValueOfUpperMask[1], refPower, noiseBW))
                {
                    tempResult = false;
                }
            }
            return tempResult;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// For offsets below zero, finds the lowest and highest offsets; it does the same for
        /// offsets of zero and above. When two rows share an offset, the lower (tighter) limit is
        /// kept. The seeds are set so that any table offset replaces them.
        /// </summary>
        private void FindMaskEdges(double[,] spectrumMaskDefinition)
        {
            this.m_lowerEndValueOfLowerMask[0] = 0;
            this.m_upperEndValueOfLowerMask[0] = -1000000000000;
            this.m_lowerEndValueOfUpperMask[0] = 1000000000000;
            this.m_upperEndValueOfUpperMask[0] = 0;

            // Length of a [n,2] array is 2n, so this loops over rows.
            for (int i = 0; i < spectrumMaskDefinition.Length / 2; i++)
            {
                double reliableCompareValue = spectrumMaskDefinition[i, 0];
                if (reliableCompareValue >= 0)
                {
                    if (reliableCompareValue < this.m_lowerEndValueOfUpperMask[0])
                    {
                        this.m_lowerEndValueOfUpperMask[0] = reliableCompareValue;
                        this.m_lowerEndValueOfUpperMask[1] =
                            spectrumMaskDefinition[i, 1];
                    }
                    else if (reliableCompareValue == this.m_lowerEndValueOfUpperMask[0])
                    {
                        if (spectrumMaskDefinition[i, 1] <
                            this.m_lowerEndValueOfUpperMask[1])
                        {
                            this.m_lowerEndValueOfUpperMask[1] =
                                spectrumMaskDefinition[i, 1];
                        }
                    }
                    if (reliableCompareValue > this.m_upperEndValueOfUpperMask[0])
                    {
                        this.m_upperEndValueOfUpperMask[0] = reliableCompareValue;
                        this.m_upperEndValueOfUpperMask[1] =
                            spectrumMaskDefinition[i, 1];
                    }
                    else if (reliableCompareValue == this.m_upperEndValueOfUpperMask[0])
                    {
                        if (spectrumMaskDefinition[i, 1] <
                            this.m_upperEndValueOfUpperMask[1])
                        {
                            this.m_upperEndValueOfUpperMask[1] =
                                spectrumMaskDefinition[i, 1];
                        }
                    }
                }
                else
                {
                    if (reliableCompareValue < this.m_lowerEndValueOfLowerMask[0])
                    {
                        this.m_lowerEndValueOfLowerMask[0] = reliableCompareValue;
                        this.m_lowerEndValueOfLowerMask[1] =
                            spectrumMaskDefinition[i, 1];
                    }
                    else if (reliableCompareValue ==
                        this.m_lowerEndValueOfLowerMask[0])
                    {
                        if (spectrumMaskDefinition[i, 1] <
                            this.m_lowerEndValueOfLowerMask[1])
                        {
                            this.m_lowerEndValueOfLowerMask[1] =
                                spectrumMaskDefinition[i, 1];
                        }
                    }
                    if (reliableCompareValue > this.m_upperEndValueOfLowerMask[0])
                    {
                        this.m_upperEndValueOfLowerMask[0] = reliableCompareValue;
                        this.m_upperEndValueOfLowerMask[1] =
                            spectrumMaskDefinition[i, 1];
                    }
                    else if (reliableCompareValue ==
                        this.m_upperEndValueOfLowerMask[0])
                    {
                        if (spectrumMaskDefinition[i, 1] <
                            this.m_upperEndValueOfLowerMask[1])
                        {
                            this.m_upperEndValueOfLowerMask[1] =
                                spectrumMaskDefinition[i, 1];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adjust limit line array so that it will fit current Sweep and refLevel
        /// </summary>
        /// <param name="centerFreq">Center Freq of the measurement</param>
        /// <param name="span">Span of the measurement</param>
        /// <param name="refPower">-Reference Power of the Analyzer</param>
        /// <param name="numDataPoints">Number of points in the trace</param>
        /// <param name="noiseBW">Noise BandWidth</param>
        /// <param name="spectrumMaskDefinition">input maskshape Array</param>
        private void AdjustLimitLineArray(double centerFreq,
            double span, double refPower, int numDataPoints, double noiseBW,
            double[,] spectrumMaskDefinition)
        {

            // resize mask array according to data length,
            // call resize to resize it
            if (m_spectrumMaskArray.Length != numDataPoints)
            {
                // The mask must be the same length as the trace, or SpectrumMaskPassFail fails the
                // test outright.
                m_spectrumMaskArray.Resize(numDataPoints);
            }

            // initialize it to 1000000000
            for (int i = 0; i < numDataPoints; i++)
            {
                // Points the mask doesn't reach get a huge limit, so they can never fail.
                m_spectrumMaskArray[i] = (float)1000000000;
            }

            // Set the initial variables.
            double spanPerPoint = span / (numDataPoints - 1);
            double adjustAmp = refPower;

            double sweepCentralPoint = (numDataPoints - 1) / 2.0;
            double sweepStartFreq = centerFreq - span / 2.0;

            // Prepare the mask edge values so that we can get the
            // point index accordlying.
            FindMaskEdges(spectrumMaskDefinition);

            // if span is less than 24e6, we won't show this mask
            if (span < 24e6)
            {
                // Below 24 MHz the full ±12 MHz mask can't fit, so the mask stays all-unlimited
                // and the point check passes.
                this.m_startIndexDouble = -1;
                this.m_indexUpperEndOfLowerMask = -1;
                this.m_indexLowerEndOfUpperMask = -1;
                this.m_stopIndexDouble = -1;
                return;
            }

            // we use 0 index for left bottom pt, numDataPoints - 1 for right bottom pt.
            // there are in total numOfPointOnePart points except for G spec (since NICAM has wider range)
            this.m_startIndexDouble = sweepCentralPoint +
                this.m_lowerEndValueOfLowerMask[0] / spanPerPoint;

            this.m_indexUpperEndOfLowerMask = sweepCentralPoint +
                this.m_upperEndValueOfLowerMask[0] / spanPerPoint;

            this.m_indexLowerEndOfUpperMask = sweepCentralPoint +
                this.m_lowerEndValueOfUpperMask[0] / spanPerPoint;

            this.m_stopIndexDouble = sweepCentralPoint +
                this.m_upperEndValueOfUpperMask[0] / spanPerPoint;

            double leftXVal = 0;
            double leftYVal = 0;
            double rightXVal = 0;
            double rightYVal = 0;
            int limitLineIndex = 1;
            // Ceiling starts at the first whole point at or above the mask edge, so no point left
            // of the edge is written.
            int index = (int)Math.Ceiling(this.m_startIndexDouble);
            int pointsInLimitLineArray = spectrumMaskDefinition.Length / 2;

            double indexFreq = 0;
            double indexVal = 0;

            //Compare the start freq with every lower freq(x0 in the array)
            while (spectrumMaskDefinition[limitLineIndex, 0] < 0 && limitLineIndex < pointsInLimitLineArray)
            {
                // get left(x0,y0) and right(x1, y1) of current limit line segment
                leftXVal = spectrumMaskDefinition[limitLineIndex - 1, 0];
                leftYVal = spectrumMaskDefinition[limitLineIndex - 1, 1];
                rightXVal = spectrumMaskDefinition[limitLineIndex, 0];
                rightYVal = spectrumMaskDefinition[limitLineIndex, 1];

                // break out of this segment if passed the right edge of the limit line segment
                // get real frequency from start index freq and current index.
                while (sweepStartFreq + index * spanPerPoint < centerFreq + rightXVal)
                {
                    // omit when i >= mLimitLineArray.Length, because it is supposed to
                    // never happen if no exception happens.
                    // get current frequency.
                    indexFreq = sweepStartFreq + index * spanPerPoint;
                    indexVal = leftYVal;
                    // Linear interpolation in dB along the segment. The reference power is then
                    // added to turn the relative limit into an absolute one.
                    indexVal += (rightYVal - leftYVal) / (rightXVal - leftXVal) *
                        (indexFreq - centerFreq - leftXVal);
                    indexVal += refPower;
                    // Limits are stated in a 4 kHz bandwidth. Example: noise bandwidth 40 kHz
                    // gives +10 dB, and 4 kHz gives 0 dB.
                    m_spectrumMaskArray[index] = (float)(indexVal +
                        10.0 * Math.Log10((double)noiseBW / 4000.0));
                    index++;
                }
                limitLineIndex++;
            }

            // skip the in-channel segment between the lower and the upper mask
            limitLineIndex++;

            // start from the point where the spectrum should be same for both part
            index = (int)Math.Ceiling(this.m_indexLowerEndOfUpperMask);

            // Walks the upper-side segments until the last row. The index keeps rising across
            // segments, so each point is written once.
            while (limitLineIndex < pointsInLimitLineArray)
            {
                // get left(x0,y0) and right(x1, y1) of current limit line segment
                leftXVal = spectrumMaskDefinition[limitLineIndex - 1, 0];
                leftYVal = spectrumMaskDefinition[limitLineIndex - 1, 1];
                rightXVal = spectrumMaskDefinition[limitLineIndex, 0];
                rightYVal = spectrumMaskDefinition[limitLineIndex, 1];

                //break out of this segment if passed the right edge of the limit line segment
                while (sweepStartFreq + index * spanPerPoint < centerFreq + rightXVal)
                {
                    // get current frequency.
                    indexFreq = sweepStartFreq + index * spanPerPoint;
                    indexVal = leftYVal;
                    indexVal += (rightYVal - leftYVal) / (rightXVal - leftXVal) *
                        (indexFreq - centerFreq - leftXVal);
                    indexVal += refPower;
                    m_spectrumMaskArray[index] = (float)(indexVal +
                        10.0 * Math.Log10((double)noiseBW / 4000.0));
                    index++;
                }
                limitLineIndex++;
            }
        }


        /// <summary>
        /// Compare signalTrace with maskArray to judge whether it pass or not
        /// </summary>
        /// <param name="signalTrace">signalTrace to be judged</param>
        /// <param name="maskArray">maskArray will be used as mask</param>
        /// <param name="dataLength">the length to be judged</param>
        /// <returns>if pass, return true, else return false</returns>
        private bool SpectrumMaskPassFail(ArraySegmentEx<float> signalTrace,
            ArraySegmentEx<float> maskArray, int dataLength)
        {
            bool tempResult = true;

            // Any length mismatch or missing array fails the test rather than throwing.
            if (maskArray == null || signalTrace == null || 
                signalTrace.Length != dataLength || maskArray.Length != dataLength)
            {
                tempResult = false;
            }
            else
            {
                for (int i = 0; i < dataLength; i++)
                {
                    // A point equal to the limit counts as a failure.
                    if (signalTrace[i] >= maskArray[i])
                    {
                        tempResult = false;
                    }
                }
            }
            return tempResult;
        }

        /// <summary>
        /// Judge the edge of data trace whether it exceeds mask edges or not.
        /// </summary>
        /// <param name="dataTrace"></param>
        /// <param name="realIndex"></param>
        /// <param name="limitValue"></param>
        /// <param name="refPower"></param>
        /// <param name="noiseBW"></param>
        /// <returns></returns>
        private bool JudgeSpectrumMaskEdge(ArraySegmentEx<float> dataTrace,
            double realIndex, double limitValue, double refPower, double noiseBW)
        {
            bool tempResult = true;
            double flooredRealIndex = System.Math.Floor(realIndex);
            double tempValue = 0;
            double subIndexValue = realIndex - flooredRealIndex;
            // the point doesn't exist, don't compare
            if (flooredRealIndex < 0 || flooredRealIndex > dataTrace.Length - 1)
            {
                return true;
            }

            // At the first and last points there is no neighbour pair to interpolate, so the raw
            // value is used.
            if (flooredRealIndex == dataTrace.Length - 1 || flooredRealIndex == 0)
            {
                tempValue = dataTrace[(int)flooredRealIndex];
            }
            else
            {
                // Interpolation is done in linear power, not dB. Example: neighbours -30 and -20
                // dBm at fraction 0.5 give 10 * log10((0.001 + 0.01) / 2), about -22.6 dBm, not
                // -25.
                tempValue = System.Math.Pow(10,
                    (double)(dataTrace[(int)flooredRealIndex] / 10f)) +
                    (System.Math.Pow(10,
                    (double)(dataTrace[(int)flooredRealIndex + 1] / 10f)) -
                    System.Math.Pow(10,
                    (double)(dataTrace[(int)flooredRealIndex] / 10f))) *
                    subIndexValue;

                tempValue = 10 * System.Math.Log10((double)tempValue);

            }

            // Converts to a level relative to the reference in a 4 kHz bandwidth, the same terms
            // as the table limits. This is the inverse of the scaling used to build the mask.
            tempValue = tempValue - refPower;
            tempValue = tempValue + 10 * System.Math.Log10((double)4000 / noiseBW);

            // Here only a value strictly above the limit fails, unlike the point check, where
            // equal also fails.
            if (tempValue > limitValue)
            {
                tempResult = false;
            }

            return tempResult;
        }
        #endregion
    }
}
