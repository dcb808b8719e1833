/*
 * Collects the channel power results that are returned to queries. Result 1 is a two-element array
 * holding channel power and then power spectral density. Result 2 is the value of the first entry
 * in "ResultTraceArray".
 */
using System;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    public class ChpMeasResultSerializer : MeasResultSerializerBase
    {
        public ChpMeasResultSerializer(object measSyncObject, string[] keys, DataDictionary dic,
            string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
        }

        /// <summary>
        /// Add measresult base Meas resultReady bit change event for FetchMeasurementResults(). 
        /// The first param 1 means results return a channel power value,
        /// 2 means results return a array.
        /// </summary>
        protected override void AddResults()
        {
            double[] resultsInDbm = new double[2];
            IDoubleParameter channelPower = _dataDictionary.SafeGet<IDoubleParameter>("ChannelPowerResult");
            IDoubleParameter psd = _dataDictionary.SafeGet<IDoubleParameter>("PowerSpecralDensityResult");
            // If a "Y Axis Unit" entry exists, both numbers are converted from dBm into that unit
            // using the "Impedance" entry. In that case resultsInDbm holds values in the selected
            // unit rather than dBm. Without the entry, the stored values pass through unchanged.
            if (_dataDictionary.Contains("Y Axis Unit"))    //Not all measurements have units.
            {
                resultsInDbm[0] = YAxisConversion.ConvertFromDbm(channelPower.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                                                                 _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                resultsInDbm[1] = YAxisConversion.ConvertFromDbm(psd.Value, _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"),
                                                                 _dataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
            }
            else
            {
                resultsInDbm[0] = channelPower.Value;
                resultsInDbm[1] = psd.Value;
            }
            


            SAListParameterArray<float> resultTraceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");

            AddMeasResult(1, resultsInDbm);

            // Only the first trace in the list is reported, and its Value is passed on as is.
            AddMeasResult(2, resultTraceArray[0].Value);
        }
    }
}
