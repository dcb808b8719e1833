/*
 * Publishes the entries of the stored result trace array as measurement results, each keyed by its
 * array index.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpectralFlatness
{
    public class SpectralFlatnessResultSerializer : MeasResultSerializerBase
    {
        public SpectralFlatnessResultSerializer(Object measSyncObject, string[] keys, Keysight.SA.Data.DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
        }

        protected override void AddResults()
        {
            IListParameterArray resultTraceArray = _dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");

            // Starts at 1, so entry 0 is never added and an array of size 1 adds nothing.
            for (int i = 1; i < resultTraceArray.Size; i++)
            {
                AddMeasResult(i, resultTraceArray[i].Value);
            }
        }
    }
}
