using Agilent.Common.MemoryManager;
using System;
using System.Collections;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Builds a per-point limit line from one of five fixed mask tables, judges a trace against it,
    /// and keeps up to DISPLAYNUM worst failing points for display.
    /// </summary>
    public class ChpMaskLineEngine
    {
        #region fields and constant


        /// <summary>
        /// This is the spectrum mask values corresponding to the trace data. 
        /// </summary>
        private double[] m_spectrumMaskArray = null;

        /// <summary>
        /// These are the data of failed points.
        /// </summary>
        private double[] m_failedPointsFreqArray = null;
        private double[] m_failedPointsPowerArray = null;
        private double[] m_failedPointsRelPWRArray = null;
        private int m_NumOfFailPoints;

        /// <summary>
        /// Caps the failed-point list; when more points fail, only the DISPLAYNUM largest excesses
        /// over the mask are kept.
        /// </summary>
        private const int DISPLAYNUM = 20;//The number of failed points to be displayed
        #endregion


        #region properties

        public double[] SpectrumMaskArray
        {
            get { return m_spectrumMaskArray; }
            set { m_spectrumMaskArray = value; }
        }

        public double[] FailedPointsFreqArray
        {
            get { return m_failedPointsFreqArray; }
        }

        public double[] FailedPointsPowerArray
        {
            get { return m_failedPointsPowerArray; }
        }

        public double[] FailedPointsRelPWRArray
        {
            get { return m_failedPointsRelPWRArray; }
        }

        public int NumOfFailPoints
        {
            get { return m_NumOfFailPoints; }
        }

        /// <summary>
        /// The start index of the lower side mask line, with number being double
        /// </summary>
        private double m_startIndexDouble = 0;
        public double LowerSideMaskStartIndex
        {
            get { return m_startIndexDouble; }
        }

        /// <summary>
        /// The stop index of the lower side mask line, with number being double
        /// </summary>
        private double m_indexUpperEndOfLowerMask = 0;
        public double LowerSideMaskStopIndex
        {
            get { return m_indexUpperEndOfLowerMask; }
        }

        /// <summary>
        /// The start index of the upper side mask line, with number being double
        /// </summary>
        private double m_indexLowerEndOfUpperMask = 0;
        public double UpperSideMaskStartIndex
        {
            get { return m_indexLowerEndOfUpperMask; }
        }

        /// <summary>
        /// The stop index of the upper side mask line, with number being double
        /// </summary>
        private double m_stopIndexDouble = 0;
        public double UpperSideMaskStopIndex
        {
            get { return m_stopIndexDouble; }
        }

        /// <summary>
        /// The Spectrum Mask values of each spectrum mask
        /// For L Secam/Nicam
        /// </summary>
        private double[,] m_maskLineArray_LSecamNicam = new double[,] { { -12000000.0, -100.0 }, { -10750000.0, -72.4 }, { -9750000.0, -72.4 }, { -4750000.0, -60.9 }, { -4185000.0, -79.9 }, { -3900000.0, -32.8 }, { 3900000.0, -32.8 }, { 4250000.0, -59.9 }, { 5250000.0, -69.9 }, { 6250000.0, -72.4 }, { 11250000.0, -72.4 }, { 12000000.0, -100.0 } };

        /// <summary>
        /// The Spectrum Mask values of each spectrum mask
        /// For G Pal/Nicam
        /// </summary>
        private double[,] m_maskLineArray_GPalNicam = new double[,] { { -12000000.0, -100.0 }, { -10750000.0, -76.9 }, { -9750000.0, -76.9 }, { -5750000.0, -74.2 }, { -5185000.0, -60.9 }, { -4650000.0, -56.9 }, { -3900000.0, -32.8 }, { 3900000.0, -32.8 }, { 4250000.0, -64.9 }, { 5250000.0, -76.9 }, { 6250000.0, -76.9 }, { 10250000.0, -76.9 }, { 12000000.0, -100.0 } };

        /// <summary>
        /// The Spectrum Mask values of each spectrum mask
        /// For I Pal/Nicam
        /// </summary>
        private double[,] m_maskLineArray_IPalNicam = new double[,] { { -12000000.0, -100.0 }, { -10750000.0, -76.9 }, { -9750000.0, -76.9 }, { -5750000.0, -70.9 }, { -4685000.0, -59.9 }, { -3925000.0, -56.9 }, { -3900000.0, -32.8 }, { 3900000.0, -32.8 }, { 4250000.0, -66.9 }, { 5250000.0, -76.2 }, { 6250000.0, -76.9 }, { 10250000.0, -76.9 }, { 12000000.0, -100.0 } };

        /// <summary>
        /// The Spectrum Mask values of each spectrum mask
        /// For G Pal/A2
        /// </summary>
        private double[,] m_maskLineArray_GPalA2 = new double[,] { { -12000000.0, -100.0 }, { -10750000.0, -76.9 }, { -9750000.0, -76.9 }, { -5750000.0, -74.2 }, { -4940000.0, -69.9 }, { -3900000.0, -32.8 }, { 3900000.0, -32.8 }, { 4250000.0, -64.9 }, { 5250000.0, -76.9 }, { 6250000.0, -76.9 }, { 10250000.0, -76.9 }, { 12000000.0, -100.0 } };

        /// <summary>
        /// The Spectrum Mask values of each spectrum mask
        /// For K Secam/K Pal
        /// </summary>
        private double[,] m_maskLineArray_KSecamKPal = new double[,] { { -12000000.0, -100.0 }, { -10750000.0, -78.7 }, { -9750000.0, -78.7 }, { -4750000.0, -73.6 }, { -4185000.0, -59.9 }, { -3900000.0, -32.8 }, { 3900000.0, -32.8 }, { 4250000.0, -66.1 }, { 5250000.0, -78.7 }, { 6250000.0, -78.7 }, { 11250000.0, -78.7 }, { 12000000.0, -100.0 } };

        /// <summary>
        /// Hash table containing the definition of Spectrum Masks
        /// </summary>
        private System.Collections.Hashtable m_chpMaskRuleHash = new System.Collections.Hashtable();
        #endregion

        private double[] m_lowerEndValueOfLowerMask = new double[2];
        private double[] m_upperEndValueOfLowerMask = new double[2];

        private double[] m_lowerEndValueOfUpperMask = new double[2];
        private double[] m_upperEndValueOfUpperMask = new double[2];

        //This hashtable links enumSpecMask with the SpectrumMaskDefinition (defines the shape of the 2D spectrum mask.)
        public ChpMaskLineEngine()
        {
            // Each table is a list of {offset from center in Hz, relative limit in dB} rows sorted
            // by ascending offset; AdjustLimitLineArray walks them in that order and relies on it.
            m_chpMaskRuleHash.Add(enumSpecMask.LSecam_Nicam, m_maskLineArray_LSecamNicam);
            m_chpMaskRuleHash.Add(enumSpecMask.GPal_Nicam, m_maskLineArray_GPalNicam);
            m_chpMaskRuleHash.Add(enumSpecMask.IPal_Nicam, m_maskLineArray_IPalNicam);
            m_chpMaskRuleHash.Add(enumSpecMask.GPal_A2, m_maskLineArray_GPalA2);
            m_chpMaskRuleHash.Add(enumSpecMask.KSecam_KPal, m_maskLineArray_KSecamKPal);
        }

        /// <summary>
        /// Perform spectrum mask process. 
        /// </summary>
        /// <param name="signalTrace">Data of the measured signal trace</param> 
        /// <param name="centerFreq">The current Center Frequency</param>
        /// <param name="span">The current Span</param>
        /// <param name="refPower">The reference power the mask is relative to</param>
        /// <param name="numDataPoints">The number of trace points</param>
        /// <param name="noiseBW">The noise bandwidth of the filter</param>
        /// <param name="mechAttenValue">The mechanical attenuation</param>
        /// <param name="isPreampOn">is the status of Preamp</param>
        /// <param name="spectrumMaskKindEnum">The kind of spectrum mask</param>
        /// <returns>value of pass/fail result</returns>
        public bool PerformSpectrumMask(ArraySegmentEx<float> signalTrace,
            double centerFreq, double span, double refPower,
            int numDataPoints, double noiseBW, double mechAttenValue,
            bool isPreampOn, enumSpecMask spectrumMaskKindEnum)
        {


            bool resultPass = false;

            // Any other mask kind leaves the limit array and failed-point data untouched and
            // reports fail.
            if (spectrumMaskKindEnum == enumSpecMask.LSecam_Nicam
                || spectrumMaskKindEnum == enumSpecMask.GPal_Nicam
                || spectrumMaskKindEnum == enumSpecMask.IPal_Nicam
                || spectrumMaskKindEnum == enumSpecMask.GPal_A2
                || spectrumMaskKindEnum == enumSpecMask.KSecam_KPal)
            {
                double[,] spectrumMaskDefinition = (double[,])m_chpMaskRuleHash[spectrumMaskKindEnum];
                AdjustLimitLineArray(centerFreq, span, refPower, numDataPoints,
                    noiseBW, mechAttenValue, isPreampOn, spectrumMaskDefinition);

                // Pass/fail and the failed-point list both compare against the same limit array,
                // so FindFailedPoint must run after AdjustLimitLineArray.
                resultPass = SpectrumMaskPassFail(signalTrace, m_spectrumMaskArray, numDataPoints);
                FindFailedPoint(resultPass, centerFreq, span, signalTrace, m_spectrumMaskArray, numDataPoints);
            }

            return resultPass;

        }


        /// <summary>
        /// Find the lower and upper edge of the mask definition and save the points of edges in to the variables defined above.
        /// </summary>
        /// <param name="spectrumMaskDefinition">The 2D array defininge the shape of the spectrum mask.</param>
        private void FindMaskEdges(double[,] spectrumMaskDefinition)
        {
            // Seeds chosen so the first negative offset replaces the lower-mask bounds and the
            // first non-negative offset replaces the upper-mask bounds; zero counts as upper side.
            m_lowerEndValueOfLowerMask[0] = 0;
            m_upperEndValueOfLowerMask[0] = -1e12;
            m_lowerEndValueOfUpperMask[0] = 1e12;
            m_upperEndValueOfUpperMask[0] = 0;
            int numOfEdges = spectrumMaskDefinition.Length / 2;
            for (int i = 0; i < numOfEdges; i++)
            {
                double freq = spectrumMaskDefinition[i, 0];
                if (freq < 0)
                {
                    if (freq < m_lowerEndValueOfLowerMask[0])
                    {
                        m_lowerEndValueOfLowerMask[0] = freq;
                        m_lowerEndValueOfLowerMask[1] = spectrumMaskDefinition[i, 1];
                    }
                    else if (freq == m_lowerEndValueOfLowerMask[0])
                    {
                        // When two rows share an offset, the lower of their limits is kept as the
                        // edge value.
                        if (spectrumMaskDefinition[i, 1] < m_lowerEndValueOfLowerMask[1])
                        {
                            m_lowerEndValueOfLowerMask[1] = spectrumMaskDefinition[i, 1];
                        }
                    }

                    if (freq > m_upperEndValueOfLowerMask[0])
                    {
                        m_upperEndValueOfLowerMask[0] = freq;
                        m_upperEndValueOfLowerMask[1] = spectrumMaskDefinition[i, 1];
                    }
                    else if (freq == m_upperEndValueOfLowerMask[0])
                    {
                        if (spectrumMaskDefinition[i, 1] < m_upperEndValueOfLowerMask[1])
                        {
                            m_upperEndValueOfLowerMask[1] = spectrumMaskDefinition[i, 1];
                        }
                    }
                }
                else
                {
                    if (freq < m_lowerEndValueOfUpperMask[0])
                    {
                        m_lowerEndValueOfUpperMask[0] = freq;
                        m_lowerEndValueOfUpperMask[1] = spectrumMaskDefinition[i, 1];
                    }
                    else if (freq == m_lowerEndValueOfUpperMask[0])
                    {
                        if (spectrumMaskDefinition[i, 1] < m_lowerEndValueOfUpperMask[1])
                        {
                            m_lowerEndValueOfUpperMask[1] = spectrumMaskDefinition[i, 1];
                        }
                    }

                    if (freq > m_upperEndValueOfUpperMask[0])
                    {
                        m_upperEndValueOfUpperMask[0] = freq;
                        m_upperEndValueOfUpperMask[1] = spectrumMaskDefinition[i, 1];
                    }
                    else if (freq == m_upperEndValueOfUpperMask[0])
                    {
                        if (spectrumMaskDefinition[i, 1] < m_upperEndValueOfUpperMask[1])
                        {
                            m_upperEndValueOfUpperMask[1] = spectrumMaskDefinition[i, 1];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adjust the limit line array according to current center frequency,
        /// current span and reference power.
        /// </summary>
        /// <param name="spectrumMaskDefinition">The spectrum mask definition referenced from enumSpectrumMask</param>
        private void AdjustLimitLineArray(double centerFreq,
            double span, double refPower, int numDataPoints,
            double noiseBW, double mechAttenValue, bool isPreampOn,
            double[,] spectrumMaskDefinition)
        {



            // The limit array is reused across calls and only reallocated when the point count
            // changes; callers holding SpectrumMaskArray see it overwritten.
            if ((m_spectrumMaskArray == null) || (m_spectrumMaskArray.Length != numDataPoints))
            {
                m_spectrumMaskArray = new double[numDataPoints];
            }

            // Initial the limit array =1e9
            for (int i = 0; i < numDataPoints; i++)
            {
                // Points outside the mask keep 1e9, so they can never fail the trace comparison.
                m_spectrumMaskArray[i] = 1e9;
            }

            // Frequency step between trace points; for example a 24 MHz span over 601 points gives
            // 40 kHz per point. numDataPoints must be at least 2.
            double resolution = span / (numDataPoints - 1);
            // Power Limit of masks should list by relative power vs frequency offset,
            double powerReference = refPower;

            double centerPoint = (numDataPoints - 1) / 2.0;
            double leftEdge = centerFreq - span / 2;
            FindMaskEdges(spectrumMaskDefinition);
            // Below 24 MHz span no limits are written, so every point stays at 1e9 and the edge
            // indices keep their previous values.
            if(span >=24e6)
            {
                // Calculate the index of the cut-off points in the lower, upper mask and save it to variable 
                // the cut-off points are the intersection of the lower mask and upper mask
                // they are the cut-off points of showing mask.
                this.m_startIndexDouble = centerPoint + m_lowerEndValueOfLowerMask[0] / resolution;
                // Edge indices are fractional; with 601 points and 40 kHz steps, an offset of -12
                // MHz gives 300 - 300 = index 0.
                m_indexUpperEndOfLowerMask = centerPoint + m_upperEndValueOfLowerMask[0] / resolution;
                m_indexLowerEndOfUpperMask = centerPoint + m_lowerEndValueOfUpperMask[0] / resolution;
                m_stopIndexDouble = centerPoint + m_upperEndValueOfUpperMask[0] / resolution;


                double leftfreq = 0;
                double lefLimit = 0;
                double rightfreq = 0;
                double rightLimit = 0;
                int pefrom = 1;
                // Rounds up so the first filled point is at or inside the outermost lower mask
                // row.
                int petill = (int)Math.Ceiling(this.m_startIndexDouble);
                int numOfEdges = spectrumMaskDefinition.Length / 2;
                double freqLimit;
                double powerLimit = 0;

                // Walks each lower-side segment between consecutive rows and linearly interpolates
                // the limit for every trace point that falls before the segment's right row.
                while (spectrumMaskDefinition[pefrom, 0] < 0 && pefrom < numOfEdges)
                {
                    leftfreq = spectrumMaskDefinition[pefrom - 1, 0];
                    lefLimit = spectrumMaskDefinition[pefrom - 1, 1];
                    rightfreq = spectrumMaskDefinition[pefrom, 0];
                    rightLimit = spectrumMaskDefinition[pefrom, 1];
                    while (leftEdge + petill * resolution < centerFreq + rightfreq)
                    {
                        freqLimit = leftEdge + petill * resolution;
                        powerLimit = lefLimit;
                        powerLimit = powerLimit + (rightLimit - lefLimit) / (rightfreq - leftfreq) * (freqLimit - centerFreq - leftfreq);
                        powerLimit = powerLimit + powerReference;
                        // The table limits are per 4 kHz; adding 10*log10(noiseBW/4000) scales
                        // them to the filter's noise bandwidth, e.g. a 40 kHz noise bandwidth adds
                        // 10 dB.
                        this.m_spectrumMaskArray[petill] = powerLimit + 10.0 * Math.Log10(noiseBW / 4000);

                        petill++;
                    }

                    pefrom++;
                }


                // Skips the segment that spans the gap between the last negative row and the first
                // non-negative row, so the carrier region between the side masks stays at 1e9.
                pefrom++;
                // The upper-side fill restarts at the first point at or above the upper mask's
                // lowest offset.
                petill = (int)Math.Ceiling(this.m_indexLowerEndOfUpperMask);
                while (pefrom < numOfEdges)
                {
                    leftfreq = spectrumMaskDefinition[pefrom - 1, 0];
                    lefLimit = spectrumMaskDefinition[pefrom - 1, 1];
                    rightfreq = spectrumMaskDefinition[pefrom, 0];
                    rightLimit = spectrumMaskDefinition[pefrom, 1];
                    while (leftEdge + petill * resolution < centerFreq + rightfreq)
                    {
                        freqLimit = leftEdge + petill * resolution;
                        powerLimit = lefLimit;
                        powerLimit = powerLimit + (rightLimit - lefLimit) / (rightfreq - leftfreq) * (freqLimit - centerFreq - leftfreq);
                        powerLimit = powerLimit + powerReference;

                        this.m_spectrumMaskArray[petill] = powerLimit + 10.0 * Math.Log10(noiseBW / 4000);

                        petill++;
                    }

                    pefrom++;

                }
            }

        }

        /// <summary>
        /// Fails when any point reaches or exceeds its limit; a null array or a length mismatch
        /// also counts as fail.
        /// </summary>
        private bool SpectrumMaskPassFail(ArraySegmentEx<float> signalTrace, double[] maskArray, int dataLength)
        {
            bool resultPass = true;

            if (maskArray == null || signalTrace == null || signalTrace.Length != dataLength || maskArray.Length != dataLength)
            {
                resultPass = false;
            }
            else
            {
                for (int i = 0; i < dataLength; i++)
                {
                    // Equality counts as a failure here and in FindFailedPoint, so both agree on
                    // which points fail.
                    if (signalTrace[i] >= maskArray[i])
                    {
                        resultPass = false;

                    }
                }

            }

            return resultPass;
        }

        /// <summary>
        /// judge the mask on the boundary, it may be in the middle of two points, so we need make one more interpolation
        /// before judge the relationship between the data and mask.
        /// function is :  
        ///         if the float index is integer, then use the data of integer index
        ///         let before float = floor(float index),
        ///         the data of float index = data[before index] + (data[before index + 1 ] - data[before index]) * (float point - before float)
        /// </summary>
        /// <param name="dataTrace"> the measurement results</param>
        /// <param name="realIndex"> the float point need to judge</param>
        /// <param name="limitValue"> the float point's mask value</param>
        /// <param name="refPower"> as said name</param>
        /// <param name="noiseBW"> as said name</param>
        /// <returns> boolean， true if pass</returns>
        private bool JudgeSpectrumMaskEdge(double[] dataTrace, double realIndex, double limitValue, double refPower, double noiseBW)
        {
            
            bool fPass = true;
            bool passFlag = true;

            double indexBeforeFloat_floor = Math.Floor(realIndex);
            double value = 0;
            double floatpart = realIndex - indexBeforeFloat_floor;

            // An index outside the trace is treated as passing.
            if (indexBeforeFloat_floor < 0 || indexBeforeFloat_floor > (dataTrace.Length - 1))
            {
                return fPass;
            }
            
            // At the first or last point there is no neighbour to interpolate with, so the raw
            // point is used.
            if(indexBeforeFloat_floor == dataTrace.Length - 1 || indexBeforeFloat_floor == 0)
            {
                value = dataTrace[(int)indexBeforeFloat_floor];
            }
            else
            {
                // Interpolates in linear power and converts back to dB, so the midpoint of -10 dB
                // and -20 dB gives about -12.6 dB rather than -15 dB.
                value = Math.Pow(10, dataTrace[(int)indexBeforeFloat_floor] / 10) + (Math.Pow(10, dataTrace[(int)indexBeforeFloat_floor + 1] / 10) - Math.Pow(10, dataTrace[(int)indexBeforeFloat_floor] / 10)) * floatpart;
                value = 10 * Math.Log10(value);
            }
            
            passFlag = true;
            value = value - refPower;
            // Brings the trace value back to the 4 kHz reference bandwidth used by the mask tables
            // before comparing.
            value = value + 10.0 * Math.Log10(4000 / noiseBW);
            if (value > limitValue)
            {
                passFlag = false;
            }
            fPass = fPass && passFlag;
            return fPass;
        }

        private void FindFailedPoint(bool resultPass, double centerFreq, double span, ArraySegmentEx<float> signalTrace, double[] corretedMaskArray, int dataLength)
        {
            if (signalTrace == null || corretedMaskArray == null || signalTrace.Length != dataLength || corretedMaskArray.Length != dataLength)
            {
                m_NumOfFailPoints = 0;
                return;
            }

            if (resultPass == false)
            {
                int count = 0;

                for (int i = 0; i < dataLength; i++)
                {
                    if (signalTrace[i] >= corretedMaskArray[i])
                    {
                        count++;
                    }
                }

                double[] freqArray = new double[count];
                double[] powerArray = new double[count];
                double[] relpwrArray = new double[count];
                double resolution = span / (dataLength - 1);
                double centerPoint = (dataLength - 1) / 2.0;
                // Frequencies are reported relative to the rounded-up center index; with an odd
                // point count this equals the exact center.
                int tmpcenterPoint = (int)Math.Ceiling(centerPoint);//force convert to int

                int n = 0;
                for (int i = 0; i < dataLength; i++)
                {
                    // The n < count guard keeps the second pass within the arrays sized by the
                    // first count.
                    if (n < count && signalTrace[i] >= corretedMaskArray[i])
                    {
                        freqArray[n] = centerFreq - (tmpcenterPoint - i) * resolution;
                        powerArray[n] = signalTrace[i];
                        relpwrArray[n] = signalTrace[i] - corretedMaskArray[i];
                        n++;
                    }

                }

                // Sorts all three arrays together by excess over the mask in ascending order, so
                // reading from the end yields the worst points first.
                BubbleSort(relpwrArray, powerArray, freqArray, count);

                if (count <= DISPLAYNUM)
                {
                    m_NumOfFailPoints = count;
                    m_failedPointsFreqArray = new double[count];
                    m_failedPointsPowerArray = new double[count];
                    m_failedPointsRelPWRArray = new double[count];
                    for (int j = 0; j < m_NumOfFailPoints; j++)
                    {
                        m_failedPointsFreqArray[j] = freqArray[count - 1 - j];
                        m_failedPointsPowerArray[j] = powerArray[count - 1 - j];
                        m_failedPointsRelPWRArray[j] = relpwrArray[count - 1 - j];

                    }
                }
                else
                {
                    m_NumOfFailPoints = DISPLAYNUM;
                    m_failedPointsFreqArray = new double[DISPLAYNUM];
                    m_failedPointsPowerArray = new double[DISPLAYNUM];
                    m_failedPointsRelPWRArray = new double[DISPLAYNUM];
                    for (int j = 0; j < m_NumOfFailPoints; j++)
                    {
                        m_failedPointsFreqArray[j] = freqArray[count - 1 - j];
                        m_failedPointsPowerArray[j] = powerArray[count - 1 - j];
                        m_failedPointsRelPWRArray[j] = relpwrArray[count - 1 - j];

                    }
                }
            }
            else
            {
                // Only the count is reset on pass; the failed-point arrays keep the previous
                // results.
                m_NumOfFailPoints = 0;
            }

        }

        /// <summary>
        /// Ascending bubble sort that shrinks its range to the last swap position; parallel arrays
        /// are swapped together so their rows stay aligned.
        /// </summary>
        private void BubbleSort(double[] relPower, double[] absPower, double[] freq, int length)
        {
            int j;
            int limit = length - 1;
            int changeValue;

            while (limit > 0)
            {
                changeValue = 0;
                for (j = 0; j < limit; j++)
                {
                    if (relPower[j] > relPower[j + 1])
                    {
                        double temp = relPower[j];
                        double tempPower = absPower[j];
                        double tempFreq = freq[j];
                        relPower[j] = relPower[j + 1];
                        absPower[j] = absPower[j + 1];
                        freq[j] = freq[j + 1];
                        relPower[j + 1] = temp;
                        absPower[j + 1] = tempPower;
                        freq[j + 1] = tempFreq;
                        changeValue = j;
                    }

                }
                limit = changeValue;

            }
        }
    }
}
