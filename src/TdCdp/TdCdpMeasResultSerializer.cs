/*
 * Publishes TD-SCDMA code domain power results: the constructor looks up the result vector array
 * in the data dictionary once. AddResults later passes each entry after the first to the base
 * class, together with its index.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.TdCdp
{
    /// <summary>
    /// A simple class which will publish measurement results to XML.
    /// </summary>
    public class TdCdpMeasResultSerializer : MeasResultSerializerBase
    {
        public TdCdpMeasResultSerializer(object measSyncObject,
            string[] keys,
            DataDictionary dic,
            string appName,
            string measName) :
            base(measSyncObject, keys, dic, appName, measName)
        {
            _resultsVectors = dic.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results");
        }

        protected override void AddResults()
        {
            for (var i = 0; i < _resultsVectors.Size; i++)
            {
                // Index 0 is skipped: with Size 4, entries 1, 2 and 3 are added, and a Size of 0
                // or 1 adds nothing.
                if (i != 0)
                {
                    AddMeasResult( i, _resultsVectors[i].Value );
                }
            }
            return;
        }

        private SAListParameterArray<double> _resultsVectors;
    }
}
