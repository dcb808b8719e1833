using System.Diagnostics;
using BriroDor.Application;
using Keysight.SA.Data;


namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public class RLRhoCdma1xevMeasResultSerializer : MeasResultSerializerBase
    {
        private SAListParameterArray<double> m_resultsVectors;
        public RLRhoCdma1xevMeasResultSerializer(object measSyncObject, string[] keys,
                DataDictionary dic,
                string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            m_resultsVectors = dic.SafeGet<SAListParameterArray<double>>("MeasReadFetchResults");
            Debug.Assert(m_resultsVectors != null);
        }
        protected override void AddResults()
        {
            // Result index i is published under suffix i, so skipping index 0 leaves that suffix
            // unpublished rather than shifting the others down.
            for (int i = 0; i < m_resultsVectors.Size; i++)
            {
                if (i == 0) //this is 1st slot. Rho measurement don't use garbage 1st slot.
                {
                    continue;
                }
                AddMeasResult(i, m_resultsVectors[i].Value);
            }
        }

    }
}
