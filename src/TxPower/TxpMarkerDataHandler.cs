/*
 * Moves TxPower time-domain markers, twelve in all, to the highest or lowest point of the trace
 * each marker is assigned to. Both public methods switch the marker on and read its one-based
 * trace number. They then search that result trace for the extreme sample and convert the sample
 * index to an absolute x value through the base class.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TxPower
{
	public class TxpMarkerDataHandler : MarkerDataHandlerTimeDomain
	{
        public const int MARKER_NUM = 12;

        public TxpMarkerDataHandler(IDataDictionary dataContainer)
			: base(MARKER_NUM, dataContainer)
		{
		}

		/// <summary>
		/// indexOneBase runs from 1 to MARKER_NUM, and marker 1 maps to array slot 0.
		/// </summary>
		public void DoMarkerMax(int indexOneBase)
		{
			int indexZeroBase = indexOneBase-1;
			this.MarkerStateDataArray[indexZeroBase].Value = true;
			int resultIndex = 0;
            int resultTraceIndex = Convert.ToInt32(this.MarkerTraceDataArray[indexZeroBase].Value);
            // The trace number stored on the marker is one-based, so trace 1 reads
            // m_resultTraceArray[0].
            Keysight.Ccl.Api.UI.ListValue tempResultTrace = m_resultTraceArray[resultTraceIndex - 1].Value;
			resultIndex = this.FindMaxMinIndex(tempResultTrace, true);
			this.MarkerXDataArray[indexZeroBase].Value = this.MarkerAbsXFromXIndex(indexZeroBase, resultIndex); 
		}

		public void DoMarkerMin(int indexOneBase)
		{
			int indexZeroBase = indexOneBase-1;
			this.MarkerStateDataArray[indexZeroBase].Value = true;
			int resultIndex = 0;
            int resultTraceIndex = Convert.ToInt32(this.MarkerTraceDataArray[indexZeroBase].Value);

            Keysight.Ccl.Api.UI.ListValue tempResultTrace = m_resultTraceArray[resultTraceIndex - 1].Value;
			resultIndex = this.FindMaxMinIndex(tempResultTrace,false);
			this.MarkerXDataArray[indexZeroBase].Value = this.MarkerAbsXFromXIndex(indexZeroBase, resultIndex);
		}

        /// <summary>
        /// The strict comparison keeps the first of equal extremes: for [1, 5, 5, 2] the max is at
        /// index 1 and the min at index 0. An empty trace returns index 0.
        /// </summary>
        private int FindMaxMinIndex(Keysight.Ccl.Api.UI.ListValue inputTrace, bool IsMax)
		{
			int traceSize = inputTrace.Length;
			double result = 0.0;
			int resultIndex = 0;
			if(IsMax == false)
			{
				result = Double.MaxValue;
				for(int i = 0 ;i < traceSize ;i ++)
				{
                    double temp = Convert.ToDouble(inputTrace[i]);
					if(temp<result)
					{
						result = temp;
						resultIndex = i;
					}
				}
			}
			else
			{
                result = Double.MinValue;
				for(int i = 0; i < traceSize ; i++)
				{
                    double temp = Convert.ToDouble(inputTrace[i]);
                    if (temp > result)
					{
						result = temp;
						resultIndex = i;
					}
				}
			}

			return resultIndex;


		}
	}
}
