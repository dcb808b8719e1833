/*
 * Checks a measured spectrum trace against a fixed mask of frequency offsets and relative limits,
 * and returns pass or fail along with up to 20 of the worst failing points. PerformSpectrumMask
 * runs the steps in order. It fetches the mask table from the hashtable. AdjustLimitLineArray
 * turns that table into one absolute limit per trace point, using FindMaskEdges to find where the
 * mask ends on each side of the carrier. SpectrumMaskPassFail then compares trace and limit point
 * by point, and FindFailedPoint collects, sorts and trims the failures. The edge values,
 * fractional edge indices, limit array and failure arrays are instance state that each call
 * overwrites, so whatever the properties return belongs to the most recent call.
 */
using System;
using System.Collections;

using Agilent.Common.MemoryManager;


namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Utility class to check the spectrum mask pass or fail
    /// </summary>
    public class DTMBChpMaskLineEngine
    {
        #region Private members

        /// <summary>
        /// stored the original limit line array values
        /// </summary>
        private double[,] m_maskLineArray_NonCritical = new double[,] 
		{ 
			{ -12e6, -100 },
			{ -10.75e6, -76.9 },
			{ -9.75e6, -76.9 },
			{ -5.75e6, -74.2 },
			{ -4.94e6, -69.9 },
			{ -3.9e6, -32.8 },
			{ 3.9e6, -32.8 },
			{ 4.25e6, -64.9 },
			{ 5.25e6, -76.9 },
			{ 6.25e6, -76.9 },
			{ 10.25e6, -76.9 },
			{ 12e6, -100 }
		};
        /// <summary>
        /// Tag the mask rule
        /// </summary>
        private Hashtable m_DTMBChpMaskRuleHash = new Hashtable();

        /// <summary>
        /// stored the failed points frequency in the private members
        /// </summary>
        private double[] m_failedPointsFreqArray = null;

        /// <summary>
        /// stored the failed points power in the private members
        /// </summary>
        private double[] m_failedPointsPowerArray = null;

        /// <summary>
        /// stored the failed points relative power in the private members
        /// </summary>
        private double[] m_failedPointsRelPWRArray = null;

        /// <summary>
        /// stored the failed points number in the private members
        /// </summary>
        private int m_NumOfFailPoints;

        /// <summary>
        /// stored the spectrum mask lines' edge values
        /// </summary>
        private double[] m_lowerEndValueOfLowerMask = new double[2];
        /// <summary>
        /// Each edge array holds the offset from center in Hz at index 0 and the limit at that
        /// offset at index 1. FindMaskEdges re-seeds index 0 on every call, but it only writes
        /// index 1 when a row matches.
        /// </summary>
        private double[] m_upperEndValueOfLowerMask = new double[2];
        private double[] m_lowerEndValueOfUpperMask = new double[2];
        private double[] m_upperEndValueOfUpperMask = new double[2];

        /// <summary>
        /// stored the spectrum mask limit values
        /// </summary>
        private double[] m_spectrumMaskArray = null;

        /// <summary>
        /// Upper bound on how many failing points FindFailedPoint keeps for display.
        /// </summary>
        private const int DISPLAYNUM = 20;
        /// <summary>
        /// These are fractional trace indices of the four mask ends. AdjustLimitLineArray sets them
        /// only when the span is at least 24 MHz; for narrower spans they keep the values from the
        /// previous call, or 0 before any call.
        /// </summary>
        private double m_startIndexDouble;
        private double m_indexUpperEndOfLowerMask;
        private double m_indexLowerEndOfUpperMask;
        private double m_stopIndexDouble;
        #endregion

        #region public properties

        /// <summary>
        /// public member to access the spectrum mask,
        /// used to viewer the display
        /// </summary>
        public double[] SpectrumMaskArray
        {
            get { return m_spectrumMaskArray; }
            // AdjustLimitLineArray reuses an array assigned here only if its length equals
            // numDataPoints; otherwise it allocates a new one.
            set { this.m_spectrumMaskArray = value; }
        }

        /// <summary>
        /// public member to access the failed points frequency,
        /// used to viewer the display
        /// </summary>
        public double[] FailedPointsFreqArray
        {
            get { return m_failedPointsFreqArray; }
        }

        /// <summary>
        /// public member to access the failed points power,
        /// used to viewer the display
        /// </summary>
        public double[] FailedPointsPowerArray
        {
            get { return m_failedPointsPowerArray; }
        }

        /// <summary>
        /// public member to access the failed points relative power,
        /// used to viewer the display
        /// </summary>
        public double[] FailedPointsRelPWRArray
        {
            get { return m_failedPointsRelPWRArray; }
        }

        /// <summary>
        /// public member to access the failed points number,
        /// used to viewer the display
        /// </summary>
        public int NumOfFailPoints
        {
            // This is zero after a passing or invalid check, while the failure arrays still hold
            // the data of the last failing run. Readers should therefore bound iteration by this
            // count rather than by the array lengths.
            get { return m_NumOfFailPoints; }
        }

        /// <summary>
        /// public member to access the lower side mask start index, 
        /// used to viewer the display
        /// </summary>
        public double LowerSideMaskStartIndex
        {
            get { return m_startIndexDouble; }
        }

        /// <summary>
        /// public member to access the lower side mask stop index,
        /// used to viewer the display
        /// </summary>
        public double LowerSideMaskStopIndex
        {
            // This is the index of the innermost negative offset (-3.9 MHz in the table), not the
            // outer edge. UpperSideMaskStartIndex likewise maps to +3.9 MHz.
            get { return m_indexUpperEndOfLowerMask; }
        }

        /// <summary>
        /// public member to access the upper side mask start index,
        /// used to viewer the display
        /// </summary>
        public double UpperSideMaskStartIndex
        {
            get { return m_indexLowerEndOfUpperMask; }
        }

        /// <summary>
        /// public member to access the upper side mask stop index,
        /// used to viewer the display
        /// </summary>
        public double UpperSideMaskStopIndex
        {
            get { return m_stopIndexDouble; }
        }
        #endregion

        #region constructor

        /// <summary>
        /// object constructor
        /// </summary>
        public DTMBChpMaskLineEngine()
        {
            // PerformSpectrumMask reads only this key, so this table is the one every check uses.
            // Hashtable.Add throws on a duplicate key, so the entry must be added only once.
            m_DTMBChpMaskRuleHash.Add(enumDTMBSpecMask.NonCriticalCase, m_maskLineArray_NonCritical);
        }

        #endregion

        #region public method

        /// <summary>
        /// Returns true only when every trace point lies strictly below its limit. The limits are
        /// built on refPower, so the trace must be in the same absolute units, and numDataPoints
        /// must equal the trace length or the check fails.
        /// </summary>
        public bool PerformSpectrumMask(ArraySegmentEx<float> signalTrace, double centerFreq, double span, double refPower, int numDataPoints, double noiseBW, double mechAttenValue, bool isPreampOn)
        {
            bool resultPass = false;

            double[,] spectrumMaskDefinition = (double[,])m_DTMBChpMaskRuleHash[enumDTMBSpecMask.NonCriticalCase];
            AdjustLimitLineArray(centerFreq, span, refPower, numDataPoints, noiseBW, mechAttenValue, isPreampOn, spectrumMaskDefinition);
            resultPass = SpectrumMaskPassFail(signalTrace, m_spectrumMaskArray, numDataPoints);
            // Also called on a pass, which is what resets NumOfFailPoints to zero.
            FindFailedPoint(resultPass, centerFreq, span, signalTrace, m_spectrumMaskArray, numDataPoints);
            return (resultPass);
        }
        #endregion

        #region private method

        /// <summary>
        /// Find the mask definition's low edge and high edge
        /// </summary>
        /// <param name="spectrumMaskDefinition"></param>
        private void FindMaskEdges(double[,] spectrumMaskDefinition)
        {
            // Index 0 is seeded so that any negative offset beats 0 and -1e12 on the lower side,
            // and any non-negative offset beats 1e12 and 0 on the upper side. An offset of exactly
            // 0 is treated as upper side.
            m_lowerEndValueOfLowerMask[0] = 0;
            m_upperEndValueOfLowerMask[0] = -1e12;
            m_lowerEndValueOfUpperMask[0] = 1e12;
            m_upperEndValueOfUpperMask[0] = 0;

            // Length of a two-column array counts both columns, so halving it gives the row count:
            // 12 for the table. With this table the edges come out as -12 MHz/-100, -3.9
            // MHz/-32.8, 3.9 MHz/-32.8 and 12 MHz/-100.
            for (int i = 0; i < spectrumMaskDefinition.Length / 2; i++)
            {
                double dbgtemp = spectrumMaskDefinition[i, 0];
                if (dbgtemp < 0)
                {
                    if (dbgtemp < m_lowerEndValueOfLowerMask[0])
                    {
                        m_lowerEndValueOfLowerMask[0] = dbgtemp;
                        m_lowerEndValueOfLowerMask[1] = spectrumMaskDefinition[i, 1];
                    }
                    else if (dbgtemp == m_lowerEndValueOfLowerMask[0] && spectrumMaskDefinition[i, 1] < m_lowerEndValueOfLowerMask[1])
                    {
                        // When two rows share the extreme offset, the lower (stricter) limit is
                        // kept. The three other edges below follow the same rule.
                        m_lowerEndValueOfLowerMask[1] = spectrumMaskDefinition[i, 1];
                    }
                    if (dbgtemp > m_upperEndValueOfLowerMask[0])
                    {
                        m_upperEndValueOfLowerMask[0] = dbgtemp;
                        m_upperEndValueOfLowerMask[1] = spectrumMaskDefinition[i, 1];
                    }
                    else if (dbgtemp == m_upperEndValueOfLowerMask[0] && spectrumMaskDefinition[i, 1] < m_upperEndValueOfLowerMask[1])
                    {
                        m_upperEndValueOfLowerMask[1] = spectrumMaskDefinition[i, 1];
                    }
                }
                else
                {
                    if (dbgtemp < m_lowerEndValueOfUpperMask[0])
                    {
                        m_lowerEndValueOfUpperMask[0] = dbgtemp;
                        m_lowerEndValueOfUpperMask[1] = spectrumMaskDefinition[i, 1];
                    }
                    else if (dbgtemp == m_lowerEndValueOfUpperMask[0] && spectrumMaskDefinition[i, 1] < m_lowerEndValueOfUpperMask[1])
                    {
                        m_lowerEndValueOfUpperMask[1] = spectrumMaskDefinition[i, 1];
                    }
                    if (dbgtemp > m_upperEndValueOfUpperMask[0])
                    {
                        m_upperEndValueOfUpperMask[0] = dbgtemp;
                        m_upperEndValueOfUpperMask[1] = spectrumMaskDefinition[i, 1];
                    }
                    else if (dbgtemp == m_upperEndValueOfUpperMask[0] && spectrumMaskDefinition[i, 1] < m_upperEndValueOfUpperMask[1])
                    {
                        m_upperEndValueOfUpperMask[1] = spectrumMaskDefinition[i, 1];
                    }
                }
            }
        }

        /// <summary>
        /// adjust the limit line array according to
        /// actual settings and the corresponding rule
        /// </summary>
        /// <param name="centerFreq"></param>
        /// <param name="span"></param>
        /// <param name="refPower"></param>
        /// <param name="numDataPoints"></param>
        /// <param name="noiseBW"></param>
        /// <param name="mechAttenValue"></param>
        /// <param name="isPreampOn"></param>
        /// <param name="spectrumMaskDefinition"></param>
        private void AdjustLimitLineArray(double centerFreq, double span, double refPower, int numDataPoints, double noiseBW, double mechAttenValue, bool isPreampOn, double[,] spectrumMaskDefinition)
        {
            // The array is allocated only on first use or when the point count changes, and reused
            // otherwise.
            if ((this.m_spectrumMaskArray == null) || (this.m_spectrumMaskArray.Length != numDataPoints))
            {
                this.m_spectrumMaskArray = new double[numDataPoints];

            }

            for (int i = 0; i < numDataPoints; i++)
            {
                // 1e9 acts as "no limit". Points outside the mask, in the gap around the carrier,
                // and at or past each side's last offset keep this value, so a finite trace cannot
                // fail there.
                m_spectrumMaskArray[i] = 1.0e9;
            }

            // Example: a span of 24 MHz with 1001 points gives a deltaF of 24 kHz and a center
            // index of 500.
            double temp_deltaF = span / (numDataPoints - 1);
            double temp_refPower = refPower;

            double temp_numAx = (numDataPoints - 1.0) / 2.0;
            double temp_lowestFreq = centerFreq - span / 2;

            FindMaskEdges(spectrumMaskDefinition);
            // The table spans -12 to +12 MHz, 24 MHz in total. For a narrower span nothing is
            // filled, every point stays at 1e9, and the check passes.
            if (span >= 24e6)
            {
                // Each index is the center index plus offset divided by bin width. In the example,
                // -12 MHz maps to 0, -3.9 MHz to 337.5, +3.9 MHz to 662.5 and +12 MHz to 1000.
                m_startIndexDouble = temp_numAx + m_lowerEndValueOfLowerMask[0] / temp_deltaF;

                m_indexUpperEndOfLowerMask = temp_numAx + m_upperEndValueOfLowerMask[0] / temp_deltaF;

                m_indexLowerEndOfUpperMask = temp_numAx + m_lowerEndValueOfUpperMask[0] / temp_deltaF;

                m_stopIndexDouble = temp_numAx + m_upperEndValueOfUpperMask[0] / temp_deltaF;

                //fill in the rule points
                double startPointFreq;
                double startPointPower;
                double stopPointFreq;
                double stopPointPower;

                int ii = 1;
                // Rounding up starts at the first grid point at or inside the outer lower edge:
                // index 0 in the example.
                int jj = (int)Math.Ceiling(m_startIndexDouble);
                int spectrumMaskDefinitionLength = spectrumMaskDefinition.Length / 2;
                double currentFreq = 0;
                double currentPower = 0;
                // Walks consecutive negative rows as segments from row ii-1 to row ii. With the
                // table this covers rows 0 to 5 and stops at row 6, the first non-negative offset.
                while (spectrumMaskDefinition[ii, 0] < 0 && ii < spectrumMaskDefinitionLength)
                {
                    startPointFreq = spectrumMaskDefinition[ii - 1, 0];
                    startPointPower = spectrumMaskDefinition[ii - 1, 1];
                    stopPointFreq = spectrumMaskDefinition[ii, 0];
                    stopPointPower = spectrumMaskDefinition[ii, 1];
                    // jj carries over between segments, so grid points are filled left to right.
                    // Each point below a segment's stop offset gets that segment's value exactly
                    // once.
                    while (temp_lowestFreq + jj * temp_deltaF < centerFreq + stopPointFreq)
                    {
                        currentFreq = temp_lowestFreq + jj * temp_deltaF;
                        currentPower = startPointPower;
                        // Linear interpolation in dB between the two rows. Example: at -11.375
                        // MHz, halfway between -12 MHz (-100) and -10.75 MHz (-76.9), the relative
                        // limit is -88.45 dB before refPower is added.
                        currentPower += (stopPointPower - startPointPower) / (stopPointFreq - startPointFreq) * (currentFreq - centerFreq - startPointFreq);
                        currentPower = currentPower + temp_refPower;
                        // Adds 10*log10(noiseBW/4000). For example, a noiseBW of 8000 raises every
                        // limit by about 3.01 dB, and a noiseBW of 4000 adds nothing.
                        m_spectrumMaskArray[jj] = currentPower + 10.0 * Math.Log10(noiseBW / 4000);
                        jj++;
                    }
                    ii++;
                }
                // Steps past the row pair that spans the carrier (-3.9 to +3.9 MHz), so no limit
                // is built there. ii now names the end of the first upper segment, rows 6 to 7.
                ii++;
                // Restarts at the first grid point at or above the inner upper edge: 663 in the
                // example.
                jj = (int)Math.Ceiling(m_indexLowerEndOfUpperMask);
                // Every row after the first non-negative one is treated as upper side, up to the
                // end of the table.
                while (ii < spectrumMaskDefinitionLength)
                {
                    startPointFreq = spectrumMaskDefinition[ii - 1, 0];
                    startPointPower = spectrumMaskDefinition[ii - 1, 1];
                    stopPointFreq = spectrumMaskDefinition[ii, 0];
                    stopPointPower = spectrumMaskDefinition[ii, 1];
                    while (temp_lowestFreq + jj * temp_deltaF < centerFreq + stopPointFreq)
                    {
                        currentFreq = temp_lowestFreq + jj * temp_deltaF;
                        currentPower = startPointPower;
                        currentPower += (stopPointPower - startPointPower) / (stopPointFreq - startPointFreq) * (currentFreq - centerFreq - startPointFreq);
                        currentPower = currentPower + temp_refPower;
                        m_spectrumMaskArray[jj] = currentPower + 10.0 * Math.Log10(noiseBW / 4000);
                        jj++;
                    }
                    ii++;
                }
            }
        }

        /// <summary>
        /// Perform the chp spectrum mask pass or fail judgment routine
        /// </summary>
        /// <param name="signalTrace"></param>
        /// <param name="maskArray"></param>
        /// <param name="dataLength"></param>
        /// <returns></returns>
        private bool SpectrumMaskPassFail(ArraySegmentEx<float> signalTrace, double[] maskArray, int dataLength)
        {
            bool resultPass = true;

            // Null inputs or any length mismatch are reported as a failure rather than thrown.
            if (maskArray == null || signalTrace == null || signalTrace.Length != dataLength || maskArray.Length != dataLength)
            {
                resultPass = false;
            }
            else
            {
                for (int i = 0; i < dataLength; i++)
                {
                    // Equality counts as a failure. FindFailedPoint uses the same >= test, so its
                    // count agrees with this result.
                    if (signalTrace[i] >= maskArray[i])
                    {
                        resultPass = false;
                    }
                }
            }
            return resultPass;
        }

        /// <summary>
        /// Judge whether the power at a mask edge passes the limit
        /// </summary>
        /// <param name="dataTrace"></param>
        /// <param name="realIndex"></param>
        /// <param name="limitValue"></param>
        /// <param name="refPower"></param>
        /// <param name="noiseBW"></param>
        /// <returns></returns>
        private bool JudgeSpectrumMaskEdge(double[] dataTrace, double realIndex, double limitValue, double refPower, double noiseBW)
        {
            bool resultPass = true;
            double i = Math.Floor(realIndex);
            double powerValue = 0;
            // frac lies in [0, 1) and weights the next sample in the interpolation.
            double frac = realIndex - i;
            // A realIndex outside the trace is reported as a pass, since nothing is compared.
            if (i >= 0 && i <= dataTrace.Length - 1)
            {
                // At the first or last sample the raw value is used, which also keeps index i+1
                // inside the array at the end.
                if (i == (dataTrace.Length - 1) || i == 0)
                {
                    powerValue = dataTrace[(int)i];
                }
                else
                {
                    // Interpolates in linear power rather than in dB. Samples of -40 and -30 dB at
                    // frac 0.5 give 1e-4 + 0.5*9e-4 = 5.5e-4, about -32.6 dB rather than -35 dB.
                    powerValue = (Math.Pow(10, dataTrace[(int)i] / 10) + (Math.Pow(10, dataTrace[(int)i + 1] / 10) - Math.Pow(10, dataTrace[(int)i] / 10)) * frac);

                    powerValue = 10 * Math.Log10(powerValue);
                }

                // Makes the value relative to refPower and applies 10*log10(4000/noiseBW), the
                // inverse of the offset AdjustLimitLineArray adds, so it can be compared with a
                // raw table limit.
                powerValue = powerValue - refPower;
                powerValue += 10.0 * Math.Log10(4000 / noiseBW);

                // Here only a strictly greater value fails, whereas SpectrumMaskPassFail also
                // fails on equality.
                if (powerValue > limitValue)
                {
                    resultPass = false;
                }
            }

            return resultPass;

        }

        /// <summary>
        /// if CHP SPECTRUM MASK TEST FAILS, find the failed point information
        /// </summary>
        /// <param name="resultPass"></param>
        /// <param name="centerFreq"></param>
        /// <param name="span"></param>
        /// <param name="signalTrace"></param>
        /// <param name="correctedMaskArray"></param>
        /// <param name="dataLength"></param>
        private void FindFailedPoint(bool resultPass, double centerFreq, double span, ArraySegmentEx<float> signalTrace, double[] correctedMaskArray, int dataLength)
        {
            // Runs only for a real failure with valid inputs. Otherwise the count is zeroed and
            // the failure arrays keep their previous contents.
            if (!resultPass && signalTrace != null && correctedMaskArray != null && signalTrace.Length == dataLength && correctedMaskArray.Length == dataLength)
            {
                int ii;
                int failedPointsNumber = 0;
                // The first pass counts failures with the same >= test so the arrays can be sized
                // exactly.
                for (ii = 0; ii < dataLength; ii++)
                {
                    if (signalTrace[ii] >= correctedMaskArray[ii])
                    {
                        failedPointsNumber++;
                    }
                }

                double[] failedPointsFreqArray = new double[failedPointsNumber];
                double[] failedPointsPowerArray = new double[failedPointsNumber];
                double[] failedPointsRelPWRArray = new double[failedPointsNumber];

                double temp_deltaF = span / (dataLength - 1);
                double temp_numAx = (dataLength - 1) / 2.0;

                // bias is the index reported at centerFreq. For 1001 points it is 500; for 4
                // points, ceil(1.5) gives 2.
                int bias = (int)Math.Ceiling(temp_numAx);

                int jj = 0;
                for (ii = 0; ii < dataLength; ii++)
                {
                    if ((jj < failedPointsNumber) && signalTrace[ii] >= correctedMaskArray[ii])
                    {
                        // Example: with 1001 points over 24 MHz, index 0 is reported at centerFreq
                        // - 12 MHz.
                        failedPointsFreqArray[jj] = (centerFreq - (bias - ii) * temp_deltaF);
                        failedPointsPowerArray[jj] = signalTrace[ii];
                        // Excess over the limit in dB, zero for a point exactly on it.
                        failedPointsRelPWRArray[jj] = signalTrace[ii] - correctedMaskArray[ii];
                        jj++;
                    }
                }

                // Sorts ascending by excess, moving power and frequency alongside, so the largest
                // excess ends up last.
                BubbleSort(failedPointsRelPWRArray, failedPointsPowerArray, failedPointsFreqArray, failedPointsNumber);

                // Both branches copy from the end backwards, so index 0 holds the worst point.
                // They differ only in how many are kept, at most DISPLAYNUM.
                if (failedPointsNumber <= DISPLAYNUM)
                {
                    m_NumOfFailPoints = failedPointsNumber;

                    m_failedPointsFreqArray = new double[failedPointsNumber];
                    m_failedPointsPowerArray = new double[failedPointsNumber];
                    m_failedPointsRelPWRArray = new double[failedPointsNumber];

                    for (ii = 0; ii < m_NumOfFailPoints; ii++)
                    {
                        m_failedPointsFreqArray[ii] = failedPointsFreqArray[failedPointsNumber - 1 - ii];
                        m_failedPointsPowerArray[ii] = failedPointsPowerArray[failedPointsNumber - 1 - ii];
                        m_failedPointsRelPWRArray[ii] = failedPointsRelPWRArray[failedPointsNumber - 1 - ii];
                    }
                }
                else
                {
                    m_NumOfFailPoints = DISPLAYNUM;

                    m_failedPointsFreqArray = new double[DISPLAYNUM];
                    m_failedPointsPowerArray = new double[DISPLAYNUM];
                    m_failedPointsRelPWRArray = new double[DISPLAYNUM];

                    for (ii = 0; ii < m_NumOfFailPoints; ii++)
                    {
                        m_failedPointsFreqArray[ii] = failedPointsFreqArray[failedPointsNumber - 1 - ii];
                        m_failedPointsPowerArray[ii] = failedPointsPowerArray[failedPointsNumber - 1 - ii];
                        m_failedPointsRelPWRArray[ii] = failedPointsRelPWRArray[failedPointsNumber - 1 - ii];
                    }
                }
            }
            else
            {
                m_NumOfFailPoints = 0;
            }
        }

        /// <summary>
        /// bubble sort
        /// </summary>
        /// <param name="relPower"></param>
        /// <param name="absPower"></param>
        /// <param name="freq"></param>
        /// <param name="length"></param>
        private void BubbleSort(double[] relPower, double[] absPower, double[] freq, int length)
        {

            int i, j;
            int newLength;
            // After each pass, i becomes the position of the last swap, because everything beyond
            // it is already in order. A pass with no swap sets i to 0 and ends the sort. A length
            // of 0 or 1 skips the loop.
            for (i = length - 1; i > 0; i = newLength)
            {
                newLength = 0;
                for (j = 0; j < i; j++)
                {
                    // Strict > leaves equal excesses in ascending index order. FindFailedPoint's
                    // reversed copy therefore lists tied points highest frequency first.
                    if (relPower[j] > relPower[j + 1])
                    {
                        double temp1 = relPower[j];
                        double temp2 = absPower[j];
                        double temp3 = freq[j];
                        relPower[j] = relPower[j + 1];
                        absPower[j] = absPower[j + 1];
                        freq[j] = freq[j + 1];
                        relPower[j + 1] = temp1;
                        absPower[j + 1] = temp2;
                        freq[j + 1] = temp3;
                        newLength = j;
                    }
                }
            }
        }
        #endregion

    }
}
