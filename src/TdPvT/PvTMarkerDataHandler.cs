/*
 * Places PvT time-domain markers on the highest or lowest point of their assigned result trace.
 * Each Do method switches the marker on, reads its one-based trace number, scans that trace for
 * the extreme sample index, and lets the base class turn that index into an absolute x position.
 */
using BriroDor.Vsa.Interfaces;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdPvT
{
	public class PvTMarkerDataHandler : MarkerDataHandlerTimeDomain
	{
		/// <summary>
		/// Number of markers handed to the base class.
		/// </summary>
		public const int MARKER_NUM = 12;

		#region Constructor
		public PvTMarkerDataHandler(IDataDictionary dataContainer)
			: base(MARKER_NUM, dataContainer)
		{
		}
		#endregion Constructor


		#region --- Marker Methods ---

		public void DoMarkerMax(int indexOneBase)
		{
			// Marker numbers arrive one-based, so 1 maps to array slot 0.
			int markerIndex = indexOneBase - 1;
			MarkerStateDataArray[markerIndex].Value = true;
			int traceIndexMax = 0;

			int traceNum = (int)MarkerTraceDataArray[markerIndex].Value;

			// Trace numbers are also one-based, so trace 1 reads m_resultTraceArray[0].
			ListValue traceData = m_resultTraceArray[traceNum - 1].Value;
			traceIndexMax = FindMaxMinIndex(traceData, true);

			MarkerXDataArray[markerIndex].Value = MarkerAbsXFromXIndex(markerIndex, traceIndexMax);
		}

		public void DoMarkerMin(int indexOneBase)
		{
			int markerIndex = indexOneBase - 1;
			MarkerStateDataArray[markerIndex].Value = true;
			int traceIndexMin = 0;

			int traceNum = (int)MarkerTraceDataArray[markerIndex].Value;

			ListValue traceData = m_resultTraceArray[traceNum - 1].Value;
			traceIndexMin = FindMaxMinIndex(traceData, false);

			MarkerXDataArray[markerIndex].Value = MarkerAbsXFromXIndex(markerIndex, traceIndexMin);
		}

		/// <summary>
		/// Scans linearly, and the strict comparison keeps the first index on ties. For example,
		/// [3,7,7,1] gives 1 for max and 3 for min. An empty trace returns 0.
		/// </summary>
		private static int FindMaxMinIndex(ListValue inputTrace, bool isMax)
		{
			int len = inputTrace.Length;

			double targetValue = 0.0;
			int targetIndex = 0;

			if (!isMax)
			{
				// The sentinel start value means the first sample always replaces it.
				targetValue = double.MaxValue;
				for (int index = 0; index < len; index++)
				{
					if ((double)inputTrace[index] < targetValue)
					{
						targetValue = (double)inputTrace[index];
						targetIndex = index;
					}
				}
			}
			else
			{
				targetValue = double.MinValue;
				for (int index = 0; index < len; index++)
				{
					if ((double)inputTrace[index] > targetValue)
					{
						targetValue = (double)inputTrace[index];
						targetIndex = index;
					}
				}
			}
			return targetIndex;
		}

		#endregion

	}

}
