/*
 * Builds the result list for a code-domain power measurement from the trace array held in the
 * shared data dictionary.
 */
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class CdpMeasResultSerializer : MeasResultSerializerBase
    {
        SAListParameterArray<double> _resultsVectors;

        public CdpMeasResultSerializer(
            object measSyncObject,
            string[] keys,
            DataDictionary dic,
            string appName,
            string measName
        )
            : base(measSyncObject, keys, dic, appName, measName)
        {
            _resultsVectors = dic.SafeGet<SAListParameterArray<double>>(NameStringResults.TraceArray);
        }

        protected override void AddResults()
        {
            for (int i = 0; i < _resultsVectors.Size; i++)
            {
                // Index 0 is skipped, and the remaining vectors keep their array index as result
                // number, so results start at 1; with a Size of 1 or less nothing is added.
                if (i != 0)
                {
                    AddMeasResult(i, _resultsVectors[i].Value);
                }
            }
        }



    }
}
