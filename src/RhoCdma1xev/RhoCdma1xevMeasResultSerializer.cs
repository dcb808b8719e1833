using Keysight.SA.Data;
using BriroDor.Vsa;
using BriroDor.Application;
using Agilent.TMFramework.DataAnalysis;


namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// NOTE: This class is used by the SCPI Recorder and only the SCPI Recorder.
    /// </summary>
    public class RhoCdma1xevMeasResultSerializer : MeasResultSerializerBase
    {
        // Cached necessary common result reference
        SAListParameterArray<double> m_resultsVectors;


        public RhoCdma1xevMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // The serializer keeps this list reference from construction on, so AddResults reads
            // whatever the list holds at that time.
            m_resultsVectors = dic.SafeGet<SAListParameterArray<double>>("MeasReadFetchResults");
        }

        /// <summary>
        /// Adds every result vector by its trace index except the acquired IQ trace, which the
        /// recorder output leaves out.
        /// </summary>
        protected override void AddResults()
        {
            for (int n = 0; n < m_resultsVectors.Size; n++)
            {
                // Skipping only this index leaves the other indexes unchanged, so every recorded
                // result keeps its RhoVectorResultId number.
                if (n != (int)ResultStateFactory.RhoVectorResultId.RHO_VRES_IQ)
                {
                    AddMeasResult(n, m_resultsVectors[n].Value);
                }
            }
        }

    }
}
