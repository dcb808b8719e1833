using System;
using System.Collections;
using System.Windows.Forms;
using InstInterfaces = BriroDor.InstInterfaces;
using Visa = BriroDor.Vsa;
using Limits = BriroDor.Measurements.ComplexSpectrum.Limits;
using Measurement = BriroDor.Application.IMeasurement;
using BriroDor.InstInterfaces;
using BriroDor.Vsa;
using Agilent.Common.MemoryManager;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Data;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
	using Measurement = BriroDor.Application.IMeasurement;

	public class PeakSearchDataHandler
	{
		#region Data
		private InstInterfaces.IDataDictionary m_data;
		private FreqScanMeasurement m_freqScanMeas;
		private IRelativeAmplitudeParameter m_excursion;
		private IAmplitudeParameter m_threshold;
		private IBooleanParameter m_thresholdOn;
		private IBooleanParameter m_excursionOn;
		private SAListParameter<double> m_traceX;
		#endregion

		#region Constructor
		public PeakSearchDataHandler(Measurement theMeas, InstInterfaces.IDataDictionary dic)
		{
			m_freqScanMeas = theMeas as FreqScanMeasurement;
			m_data = dic;
		}

		public void InitializeDataObjects()
		{
			m_excursion = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion");
			m_threshold = m_data.SafeGet<IAmplitudeParameter>("PeakThreshold");
			m_excursionOn = m_data.SafeGet<IBooleanParameter>("PeakExcursionOn");
			m_thresholdOn = m_data.SafeGet<IBooleanParameter>("PeakThresholdOn");
			m_traceX = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
		}
		#endregion

		#region Peak Search Data Handling
		public void FindPeaks(ArrayList peaksXY, int traceNumber, int startIndex, bool zoom)
		{
			BuildPeakListBasedOnThresholdExc(startIndex);

			for (int i = 0; i < m_peaksLength; i++)
			{
				PSXYPair pair = new PSXYPair();
				if (zoom)
				{
					// The first index addresses the full X and RBW tables; the second addresses
					// the segment data.
					pair.X = GetZoomFrequency(m_peaks[i], m_peaks[i] - startIndex);
				}
				else
				{
					pair.X = GetTraceXValue(m_peaks[i]);
				}
				pair.Y = m_traceData[m_peaks[i] - startIndex];
				pair.Index = m_peaks[i];
				pair.Valid = true;
				pair.Rbw = GetRbw(m_peaks[i]);
				pair.Rbwx = GetRbwx(m_peaks[i]);
				pair.WhichTrace = traceNumber;
				peaksXY.Add(pair);
			}
		}

		public void BuildSubrangeArray(ArrayList peaksXY, int traceNumber, int startIndex)
		{
			// X values come from the decimated arrays for this trace, indexed by absolute position
			// startIndex + n.
			SAListParameter<double> xDecArrayPerTrace = m_data.SafeGet<SAListParameterArray<double>>(NameStrings.MaxDecimatedTraceX)[traceNumber];
			SAListParameter<int> xIndexDecArrayPerTrace = m_data.SafeGet<SAListParameterArray<int>>(NameStrings.MaxDecimatedTraceXIndex)[traceNumber];
			for (int n = 0, numReadings = m_traceData.Length; n < numReadings; n++)
			{
				PSXYPair pair = new PSXYPair();
				pair.X = xDecArrayPerTrace.Value[startIndex + n];
				pair.Y = m_traceData[n];
				pair.Index = startIndex + n;
				pair.Valid = true;
				// RBW lookup uses the undecimated point index stored for each decimated point,
				// since range boundaries are kept in undecimated points.
				pair.Rbw = GetRbw(xIndexDecArrayPerTrace.Value[startIndex + n]);
				pair.Rbwx = GetRbwx(xIndexDecArrayPerTrace.Value[startIndex + n]);
				pair.WhichTrace = traceNumber;
				peaksXY.Add(pair);
			}
		}

		// calculate using base on SA 1434 method. Calculate the dv/dx between left and right points.
		// If step size close to RBW, interpolate.  This provides higher accuracy in that case.
		private double GetZoomFrequency(int index, int yIndex)
		{
			double x = 0;
			double x1 = 0;
			double dv1 = 0;
			double x2 = 0;
			double dv2 = 0;

			// Interpolation is used only when the step is under 1.1 times the RBW. With a 9 kHz
			// RBW that means steps below 9.9 kHz; coarser steps keep the raw bin frequency.
			if (GetStepSize(index) < 1.1 * GetRbw(index))
			{
				// Both neighbours are needed, so the first and last trace points fall back to the
				// bin frequency.
				if ((index > 0) && (index < (GetTraceXLength() - 1)))
				{
					x = GetTraceXValue(index);
					x1 = GetTraceXValue(index) - GetTraceXValue(index - 1);
					// Negative differences are clamped to zero, so a neighbour above the peak adds
					// nothing to the shift.
					dv1 = Math.Max(0, m_traceData[yIndex] - m_traceData[yIndex - 1]);
					double rbwx1 = GetRbwx(index - 1);
					x2 = GetTraceXValue(index + 1) - GetTraceXValue(index);
					dv2 = Math.Max(0, m_traceData[yIndex] - m_traceData[yIndex + 1]);
					double rbwx2 = GetRbwx(index + 1);

					return EmiUtilities.PerformZoom(x, x1, rbwx1, dv1, x2, rbwx2, dv2);
				}
				else
				{
					return GetTraceXValue(index);
				}
			}
			else
			{
				return GetTraceXValue(index);
			}
		}

		private double GetTraceYValue(int pt)
		{
			return m_traceData[pt];
		}

		private double GetTraceXValue(int pt)
		{
			return m_traceX.Value[pt];
		}

		private double GetTraceXLength()
		{
			return m_traceX.Value.Length;
		}

		/// <summary>
		/// RangeAccPoints holds each range's first point; a point belongs to the last range whose
		/// start is at or below it. Points past every boundary, or a single range, use the last
		/// entry.
		/// </summary>
		private double GetRbw(int pt)
		{
			double[] rangeRBW = m_freqScanMeas.ResultTraceHolder.RangeRBW;
			int[] rangeAccPoints = m_freqScanMeas.ResultTraceHolder.RangeAccPoints;

			if (rangeAccPoints.Length > 1)
			{
				for (int n = 1; n < rangeAccPoints.Length; n++)
				{
					if (pt < rangeAccPoints[n])
					{
						return rangeRBW[n - 1];
					}
				}
			}
			return rangeRBW[rangeAccPoints.Length - 1];
		}

		private double GetRbwx(int pt)
		{
			double[] rangeRBW = m_freqScanMeas.ResultTraceHolder.RangeRBWX;
			int[] rangeAccPoints = m_freqScanMeas.ResultTraceHolder.RangeAccPoints;

			if (rangeAccPoints.Length > 1)
			{
				for (int n = 1; n < rangeAccPoints.Length; n++)
				{
					if (pt < rangeAccPoints[n])
					{
						return rangeRBW[n - 1];
					}
				}
			}
			return rangeRBW[rangeAccPoints.Length - 1];
		}

		private double GetStepSize(int pt) // check if point is within a range. if so, check if log or linear sweep. we need to know how to return the correct step size for analysis			
		{
			bool[] isRangeInLogScan = m_freqScanMeas.ResultTraceHolder.IsRangeInLogScan;
			double[] rangeLogPercentage = m_freqScanMeas.ResultTraceHolder.RangeLogPercentage;
			double[] rangeStepSize = m_freqScanMeas.ResultTraceHolder.RangeStepSize;
			int[] rangeAccPoints = m_freqScanMeas.ResultTraceHolder.RangeAccPoints;
			if (rangeAccPoints.Length > 1)
			{
				for (int n = 1; n < rangeAccPoints.Length; n++)
				{
					if (pt < rangeAccPoints[n])
					{
						if (isRangeInLogScan[n - 1])
						{
							// In log mode the step grows with frequency: 100 MHz at 0.5 % gives a
							// 500 kHz step.
							return m_traceX.Value[pt] * rangeLogPercentage[n - 1] / 100.0; // number * (percentage / 100) returns the stepsize if step is in log mode
						}
						else
						{
							return rangeStepSize[n - 1]; // return actual step size value if in linear mode
						}
					}
				}
			}
			if (isRangeInLogScan[rangeAccPoints.Length - 1])
			{
				return m_traceX.Value[pt] * rangeLogPercentage[rangeAccPoints.Length - 1] / 100.0;
			}
			else
			{
				return rangeStepSize[rangeAccPoints.Length - 1];
			}
		}
		#endregion

		public Agilent.Common.MemoryManager.ArraySegmentEx<float> TargetTrace
		{
			get
			{
				return m_traceData;
			}
			set
			{
				m_traceData = value;
			}
		}

		#region Peak Data Manipulation Functions
		private void BuildPeakListBasedOnThresholdExc(int startIndex)
		{
			if (m_thresholdOn.Value)
			{
				threshold = m_threshold.Value;
			}
			else
			{
				threshold = double.MinValue;
			}

			// Upper bound on peaks: peaks are at least two points apart and the first and last
			// points can be peaks, so at most one per two points, rounded up. A 4-point trace
			// gives 2, 11 points give 6.
			int maxNumOfPeaks = Math.Max(0, (m_traceData.Length + 1) / 2);
			// The buffer only grows and is reused across calls, so m_peaksLength, not
			// m_peaks.Length, gives the count of valid entries.
			if (m_peaks.Length < maxNumOfPeaks)
			{
				m_peaks = new int[maxNumOfPeaks];
			}

			m_riseStart = 0;
			m_riseEnd = 0;
			// All search indices are relative to the m_traceData segment; startIndex is added only
			// when comparing with the full trace or storing a peak.
			m_fallEnd = m_traceData.Length - 1;
			m_pkIndex = 0;
			m_endSearchIndex = m_traceData.Length - 1;
			// need the while loop to find successive peaks
			int j = 0;
			while (m_pkIndex < m_endSearchIndex)
			{
				// find slopes; leave while loop if we didnt find a valid rising slope, or no valid falling slope before the end of the trace
				if (!FindRisingSlope(startIndex) || (!FindFallingSlope(startIndex) && ((startIndex + m_riseEnd) != (GetTraceXLength() - 1))))
				{
					break;
				}

				// A rise that reaches the last point of the full trace has no falling side, so the
				// last point of the segment is taken as the peak.
				if ((startIndex + m_riseEnd) == (GetTraceXLength() - 1)) // if are the end of the trace
				{
					m_pkIndex = m_endSearchIndex; // add the peak to the array and leave loop
				}

				// Stored indices are absolute trace points, which is why FindPeaks subtracts
				// startIndex again before reading m_traceData.
				m_peaks[j++] = startIndex + m_pkIndex;

				// step riseStart index to the point after the last peak
				m_riseStart = m_fallEnd;
			}
			// keep the number of found peaks variable
			m_peaksLength = j;
		}

		private int[] m_peaks = new int[0];
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_traceData;
		private int m_riseStart;
		private int m_riseEnd;
		private int m_fallEnd;
		private int m_pkIndex;
		private int m_endSearchIndex;
		private double threshold;
		private int m_peaksLength;

		private bool FindRisingSlope(int startIndex)
		{
			// find starting point that is above threshold
			double targetValue;
			// If the search starts above threshold, the excursion is measured from the start
			// value; otherwise it is measured from the threshold itself.
			if (GetTraceYValue(m_riseStart) >= threshold)
			{
				targetValue = GetTraceYValue(m_riseStart);
			}
			else
			{
				while (GetTraceYValue(m_riseStart) < threshold)
				{
					m_riseStart++;
					if (m_riseStart >= m_endSearchIndex)
					{
						return false;
					}
				}
				targetValue = threshold;
			}

			// seek rising slope
			for (int i = m_riseStart; i < m_endSearchIndex; i++)
			{
				// Rise ends at the first point exceeding the reference by the excursion, or by
				// zero when excursion is off.
				if (GetTraceYValue(i) > ((((m_excursionOn.Value ? m_excursion.Value : 0)) + targetValue)))
				{
					m_riseEnd = i;
					return true;
				}
				else if (((startIndex + i) == 0) && (GetTraceYValue(i) > (((m_excursionOn.Value ? m_excursion.Value : 0)) + threshold)))
				{
					// this is for the case there is a slope 
					// that spans the edge of
					// the plot
					// for example, find peak has just the right end of
					// a peak in the screen** needs to respond below
					m_riseEnd = i;
					return true;
				}

				if (i >= m_endSearchIndex)
				{
					// didn't find a slope
					return false;
				}
				if (i > 0)
				{
					// if i dipped below the already set targetValue
					// *** Needs to respond below when are trying to find a
					// rising slope
					if (GetTraceYValue(i) < GetTraceYValue(i - 1))
					{
						m_riseStart = i;
						if (GetTraceYValue(m_riseStart) > threshold)
						{
							targetValue = GetTraceYValue(m_riseStart);
						}
						else
						{
							targetValue = threshold;
						}
					}
				}
			}
			return false;
		}

		private bool FindFallingSlope(int startIndex)
		{
			m_fallEnd = m_riseEnd + 1;
			// seek down slope
			while (m_fallEnd <= m_endSearchIndex)
			{
				// A peak is confirmed once a later point falls the excursion below the highest
				// point seen. That highest point is tracked in m_riseEnd by the update below.
				if (GetTraceYValue(m_fallEnd) < (GetTraceYValue(m_riseEnd) - (((m_excursionOn.Value ? m_excursion.Value : 0)))))
				{
					// find peak between riseEnd and fallEnd
					m_pkIndex = m_riseEnd;
					//'found point below threshold line
					return true;
				}
				if (GetTraceYValue(m_fallEnd) > GetTraceYValue(m_riseEnd))
				{
					// didn't find point below threshold line
					m_riseEnd = m_fallEnd;
				}
				m_fallEnd++;
			}
			return false;
		}

		#endregion
	}
	#region Local Classes

	public class PSXYPair : IComparable
	{
		// comparer to compare amplitude.  
		public class SortByY : IComparer
		{
			public int Compare(object a, object b)
			{
				if ((a != null) && (b != null))
				{
					PSXYPair pairA = (PSXYPair)a;
					PSXYPair pairB = (PSXYPair)b;
					// The comparison is negated, so sorting puts the highest amplitude first.
					return -pairA.Y.CompareTo(pairB.Y);
				}
				return 0;
			}
		}

		// comparer to compare frequency.  
		public class SortByX : IComparer
		{
			public int Compare(object a, object b)
			{
				if ((a != null) && (b != null))
				{
					PSXYPair pairA = (PSXYPair)a;
					PSXYPair pairB = (PSXYPair)b;
					// The comparison is negated, so frequencies sort in descending order.
					return -pairA.X.CompareTo(pairB.X);
				}
				return 0;
			}
		}

		public int CompareTo(object obj)
		{
			PSXYPair other = (PSXYPair)obj;
			// This default ordering is ascending, the opposite of SortByY.
			return this.Y.CompareTo(other.Y);
		}

		public double X;
		public double Y;
		public double Index;
		public bool Valid;
		public double Rbw;
		public double Rbwx;

		public int WhichTrace;
	}
	#endregion
}
