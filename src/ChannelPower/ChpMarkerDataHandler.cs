using System;
using System.Globalization;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.ChannelPower;
using BriroDor.Measurements;
using Keysight.SA.Data; 

namespace BriroDor.Measurements.ChannelPower
{
    public class ChpMarkerDataHandler : MarkerDataHandlerSpectrum
    {
        public ChpMarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic)
        {

        }

        /// <summary>
        /// Performs and peak search in the selected marker and move the marker to the peak point.
        /// </summary>
        public void PeakSearch()
        {
            // The selected marker value is passed as a 1-based SCPI index.
            PeakSearch(SelectedMarker.Value);
        }

        /// <summary>
        /// Performs and peak search in the scpi specified marker.  This may or may not be the selected marker. 
        /// </summary>
        public void PeakSearch(int scpiIndex)
        {
            // Markers are 1 based in UI, we reduce to align with our indexes.
            int sIndex = scpiIndex - 1;

            // A marker that is off is switched on, so the search always leaves a visible marker.
            if (!GetMarkerState(sIndex))
            {
                //Turn on the marker that calls PeakSearch
                MarkerStateDataArray[sIndex].Value = true;
            }

            //get marker trace and peak value of the trace
            int traceNum = GetMarkerTrace(sIndex) - 1;
            ListValue data;
            double peakValue = double.MinValue;
            int peakIndex = -1;

            data = m_resultTraceArray[traceNum].Value;

            // An empty trace leaves the marker position unchanged, though the marker may have been
            // switched on above.
            if (data.Length == 0)
                return;

            for (int i = 0; i < data.Length; ++i)
            {
                // Only a strictly greater value replaces the peak, so when values tie the first,
                // lowest index wins; for example, 3, 7, 7 gives index 1.
                if (Convert.ToDouble(data[i], CultureInfo.InvariantCulture) > peakValue)
                {
                    peakValue = Convert.ToDouble(data[i], CultureInfo.InvariantCulture);
                    peakIndex = i;
                }
            }

            MarkerXIndexDataArray[sIndex].Value = peakIndex;
        }

        

    }
}
