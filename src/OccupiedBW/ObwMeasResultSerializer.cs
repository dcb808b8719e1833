/*
 * Serializes an occupied-bandwidth result. AddResults reads seven scalar results and the result
 * trace from the shared data dictionary and hands them to the base class as result 1 and result 2.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.OccupiedBW
{
    public class ObwMeasResultSerializer : MeasResultSerializerBase
    {
        public ObwMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
        }

        protected override void AddResults()
        {
            // Slot order is fixed: 0 OBW, 1 total power, 2 span, 3 trace length, 4 resolution
            // bandwidth, 5 transmit frequency error, 6 x dB bandwidth. Changing this order
            // reorders result 1.
            double[] results = new double[7];
            results[0] = _dataDictionary.SafeGet<IDoubleParameter>("OccupiedBWResult").Value;
            results[1] = _dataDictionary.SafeGet<IDoubleParameter>("TotalPowerResult").Value;
            results[2] = _dataDictionary.SafeGet<IDoubleParameter>("Span").Value;
            results[3] = _dataDictionary.SafeGet<IDoubleParameter>("TraceLength").Value;
            results[4] = _dataDictionary.SafeGet<IDoubleParameter>("Resolution Band Width").Value;
            results[5] = _dataDictionary.SafeGet<IDoubleParameter>("TransmitFrequencyErrorResult").Value;
            results[6] = _dataDictionary.SafeGet<IDoubleParameter>("XdbBandwidthResult").Value;
            SAListParameterArray<float> traceData = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");

            AddMeasResult(1, results);
            // Only the first trace of the array, index 0, is serialized as result 2.
            AddMeasResult(2, traceData[0].Value);
        }
    }
}
