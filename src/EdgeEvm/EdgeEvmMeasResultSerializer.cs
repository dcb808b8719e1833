/*
 * Publishes the numeric results of this measurement by reading the "TraceArray" list from the data
 * dictionary once, at construction, and handing its entries to the base class's result list
 * whenever the base calls AddResults.
 */
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Measurements.EdgeEvm;


namespace BriroDor.Measurements.EdgeEvm
{
    public class EdgeEvmMeasResultSerializer : MeasResultSerializerBase
    {
        SAListParameterArray<double> m_resultsVectors;

        public EdgeEvmMeasResultSerializer(object measSyncObject,
                                           string[] keys,
                                           DataDictionary dic,
                                           string appName,
                                           string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            m_resultsVectors = dic.SafeGet<SAListParameterArray<double>>("TraceArray");
        }

        protected override void AddResults()
        {
            // Index 0 is skipped, so each entry from 1 to Size - 1 is added under its own index;
            // when Size is 0 or 1 nothing is added.
            for (int i = 0; i < m_resultsVectors.Size; i++)
            {
                if (i != 0)
                {
                    AddMeasResult(i, m_resultsVectors[i].Value);
                }
            }
        }


    }
}
