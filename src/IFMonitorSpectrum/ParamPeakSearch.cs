/*
 * Finds peak indices in a trace by excursion. A point counts as a peak when the trace first rises
 * more than the excursion above a running minimum, at or above the threshold, and then falls more
 * than the excursion below a running maximum. BuildPeakList resets the shared search state and
 * then calls FindRisingSlope and FindFallingSlope in turn. Each peak found moves the next search
 * start to the point where the fall was confirmed. Callers read Peaks together with PeakLength.
 */
using Keysight.SA.Data;
using System;
using System.Linq;
using Keysight.SA.Data;
using System.Windows;
using System.Windows.Controls;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.IFMonitorSpectrum
	{
	public class ParamPeakSearch
		{
		private SAListValue<float>	m_traceData;
		private int[] m_peaks;
		private int m_peakLength;
        private int m_maxPeaksLength;
		private int m_riseStart;
		private int m_riseEnd;
		private int m_fallEnd;
        private int m_pkIndex;
        private int m_currentPeaksIndex;
        private int m_endSearchIndex;
        private double m_excursion;
        private double m_threshold;
        private bool m_useThreshold = true;


        public ParamPeakSearch ()
			{
			}

       /// <summary>
       /// Locks on the trace while it is read. It always returns true, and the result is in Peaks
       /// and PeakLength.
       /// </summary>
       public bool BuildPeakList(SAListValue<float> trace, double excursion, double threshold, int traceLength)
        {
            lock (trace)
            {
                // Each peak needs at least a rise point, the peak itself and a fall point, and
                // peaks can share their edge points. This bounds the count, so 11 points allow
                // (11-3)/2+1 = 5 peaks. The array is reused when it is big enough.
                m_maxPeaksLength = Math.Max(0, (traceLength - 3) / 2 + 1);
                if (m_peaks == null || (m_peaks.Length < m_maxPeaksLength))
                {
                    m_peaks = new int[m_maxPeaksLength];
                }

                m_riseStart = 0;
                m_riseEnd = 0;
                m_fallEnd = traceLength - 1;
                m_pkIndex = 0;
                m_currentPeaksIndex = 0;
                m_endSearchIndex = traceLength - 1;
                m_threshold = threshold;
                m_excursion = excursion;
                m_traceData = trace;

                // Stops at the first failed slope search. A peak index at or beyond the last index
                // also ends the loop.
                while (m_pkIndex < m_endSearchIndex)
                {
                    if (FindRisingSlope() && FindFallingSlope())
                    {
                        m_peaks[m_currentPeaksIndex++] = m_pkIndex;
                        // The next rise search starts where this peak's fall was confirmed, so the
                        // same peak can't be found twice.
                        m_riseStart = m_fallEnd;
                    }
                    else
                    {
                        break;
                    }
                }                
            }
            m_peakLength = m_currentPeaksIndex;
            return true;
        }

        /// <summary>
        /// Skips points below the threshold and then looks for the first point that exceeds the
        /// baseline by more than the excursion. Each new low point lowers the baseline, but never
        /// below the threshold. For example, with threshold -80 and excursion 6, a start of -78
        /// gives a baseline of -78, so -71 ends the rise and -73 does not.
        /// </summary>
        private bool FindRisingSlope()
        {
            double tempMax;
            // Find the first point starting from  where the last peak was found. 
            if (m_useThreshold)
            {
                if (m_traceData[m_riseStart] >= m_threshold)
                {
                    tempMax = m_traceData[m_riseStart];
                }
                else
                {
                    while (m_traceData[m_riseStart] < m_threshold)
                    {
                        m_riseStart++;
                        if (m_riseStart >= m_endSearchIndex)
                            return false;
                    }
                    tempMax = m_threshold;
                }
            }
            else
            {
                tempMax = m_traceData[m_riseStart];
            }

            for (int riseIndex = m_riseStart; riseIndex <= m_endSearchIndex; riseIndex++)
            {
                if (m_traceData[riseIndex] > tempMax + m_excursion)
                {
                    m_riseEnd = riseIndex;
                    return true;
                }
                else
                {
                    // Reaching the last index without a rise that is big enough ends the whole
                    // search.
                    if (riseIndex >= m_endSearchIndex)
                    {
                        return false;
                    }
                    else
                    {
                        if (m_traceData[riseIndex] < m_traceData[m_riseStart])
                        {
                            m_riseStart = riseIndex;
                            tempMax = Math.Max(m_traceData[m_riseStart], m_threshold);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// m_riseEnd holds the running maximum. With a maximum of -60 and an excursion of 6, a
        /// later point of -67 confirms the peak at the maximum's index, but -65 does not.
        /// </summary>
        private bool FindFallingSlope()
        {
            m_fallEnd = m_riseEnd + 1;

            while (m_fallEnd <= m_endSearchIndex)
            {
                // Find the first spot such that the difference between the maximum seen so far minus the trace data at that point is greater than the excursion. 
                if (m_traceData[m_fallEnd] < m_traceData[m_riseEnd] - m_excursion)
                {
                    m_pkIndex = m_riseEnd;
                    return true;
                }

                if (m_traceData[m_fallEnd] > m_traceData[m_riseEnd])
                {
                    m_riseEnd = m_fallEnd;
                }
                m_fallEnd++;
            }
            return false;
        }

        /// <summary>
        /// The array may be longer than the result, and only the first PeakLength entries belong to
        /// the latest search.
        /// </summary>
        public int[] Peaks
        {
            get { return m_peaks; }
        }

        public int PeakLength
        {
            get { return m_peakLength; }
        }
        }

	}
