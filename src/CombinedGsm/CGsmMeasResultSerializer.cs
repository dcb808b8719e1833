/*
 * Serializes the combined GSM results: indices 1 through 9 come from the double trace array and 10
 * through 17 from the float array, each saved under its own array index.
 */
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CombinedGsm
{
    public class CGsmMeasResultSerializer : MeasResultSerializerBase
    {
        public CGsmMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName,
                                  string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
        }

        protected override void AddResults()
        {
            SAListParameterArray<double> traceArray = _dataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            SAListParameterArray<float> traceArrayFloat = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArrayFloat");

            // Index 0 of either array is never serialized.
            for (int i = 1; i < 10; i++)
            {
                AddMeasResult(i, traceArray[i].Value);
            }
            for (int i = 10; i < 18; i++)
            {
                AddMeasResult(i, traceArrayFloat[i].Value);
            }
        }
    }
}
