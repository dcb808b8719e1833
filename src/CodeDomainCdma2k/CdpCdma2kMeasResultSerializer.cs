using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// This class serializes Meas Results.
    /// </summary>
    public class CdpCdma2kMeasResultSerializer : MeasResultSerializerBase
    {
        // Add for Meas Result Serializer
        #region Measurement Results
        SAListParameterArray<float> _resultsVectors;
        #endregion Measurement Results

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="measSyncObject">the meas sync object</param>
        /// <param name="keys">the keys to be present in the data dictionary</param>
        /// <param name="dic">the data dictionary</param>
        /// <param name="appName">the app name</param>
        /// <param name="measName">the meas name</param>
        public CdpCdma2kMeasResultSerializer(object measSyncObject,
            string[] keys, DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // The trace array is looked up once here, so AddResults reads the same array on every
            // call.
            _resultsVectors = dic.SafeGet<SAListParameterArray<float>>(NameStrings.TraceArray);
        }

        /// <summary>
        /// Overrides the default method to add measurement results after
        /// the trace names have been added.
        /// </summary>
        protected override void AddResults()
        {
            for (int traceNum = 0; traceNum < _resultsVectors.Size; traceNum++)
            {
                // Trace 0 is skipped, and each result is added under its own trace index, so
                // results start at index 1.
                if (traceNum != 0)
                {
                    AddMeasResult(traceNum, _resultsVectors[traceNum].Value);
                }
            }
        }
    }
}
