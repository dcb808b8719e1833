/*
 * Publishes rho result vectors. The constructor looks up the float result array stored under the
 * "MEAS/READ/FETC Results" key. AddResults then passes each trace vector to the base class by its
 * index, skipping the IQ offset entry.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using BriroDor.Vsa;
using BriroDor.Types;
using Agilent.Physics;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdma2kRho
{
    public class RhoCdma2kMeasResultSerializer : MeasResultSerializerBase
    {
        private SAListParameterArray<float> m_resultsVectors;
        public RhoCdma2kMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // Fetched once here and reused by every AddResults call.
            m_resultsVectors = dic.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results");
        }
        protected override void AddResults()
        {
            // Each index from 0 to 7 is used directly on m_resultsVectors, so the array needs an
            // entry for every index that is not skipped.
            for (int kResult = 0; kResult < Constants.NUM_OF_MEAS_TRACES; kResult++)
            {
                // Identify result index for each trace in DataDictionary
                if (kResult == (int)ResultsKeys.RhoIqOffset)
                    continue;

                // Add result to DataDictionary for each trace
                base.AddMeasResult(kResult, m_resultsVectors[kResult].Value);
            }
        }
    };
}
