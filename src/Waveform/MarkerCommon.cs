using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Class for Marker related common method
    /// </summary>
    public class MarkerCommon
    {
        /// <summary>
        /// Return is it Waveform Engine Trace is RF Env
        /// </summary>
        public static bool IsTraceRfEnv(IDataDictionary data, int index)
        {
            // index is 0-based into WAV_MarkerTrace. Only the Waveform trace type counts as RF
            // envelope.
            bool isTraceRfEnv = false;
            IEnumParameterArray traceArray = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
            MarkerTraceType trace = (MarkerTraceType)traceArray[index].Value;
            if (trace == MarkerTraceType.RfEnvelope)
                isTraceRfEnv = true;

            return isTraceRfEnv;
        }

        /// <summary>
        /// Determine if the waveform marker at the given index is enabled
        /// </summary>
        public static bool IsMarkerOn(IDataDictionary data, int indexZero)
        {
            // Any mode other than Off counts as on.
            IEnumParameterArray markerModeParameters = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
            eMarkerMode markerValue = (eMarkerMode)(markerModeParameters[indexZero].Value);
            return (markerValue != eMarkerMode.Off);
        }

        /// <summary>
        /// Get selected mrker index
        /// </summary>
        public static int GetSelectMarkerIndex(IDataDictionary data)
        {
            // Returns the 1-based value as stored. Subtract 1 before using it to index marker
            // arrays.
            IIntParameter selectedParam = data.SafeGet<IIntParameter>("WAV_SelectedMarker");
            return selectedParam.Value;
        }
    }
}
