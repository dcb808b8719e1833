/*
 * Serializes this measurement's results by passing two list parameters from the data dictionary to
 * the base serializer.
 */
using BriroDor.InstInterfaces;
using BriroDor.Application;
using IListParameter = Keysight.SA.Data.IListParameter;
using ISpectrumParameter = Keysight.SA.Data.ISpectrumParameter;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CombinedWcdma
{
    class CwcdMeasResultSerializer : MeasResultSerializerBase
    {
        public CwcdMeasResultSerializer(
            object measSyncObject,
            string[] keys, Keysight.SA.Data.DataDictionary dic,
            string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
            
        {
        }

        /// <summary>
        /// Result 1 is the Scalar Results n=1 list and result 2 is the EVM Vector. Each Value is
        /// cast to ListValue, so both parameters must hold list values.
        /// </summary>
        protected override void AddResults() {
            base.AddMeasResult(1, ((ListValue)_dataDictionary.SafeGet<IListParameter>("Scalar Results n=1").Value));
            base.AddMeasResult(2, ((ListValue)_dataDictionary.SafeGet<IListParameter>("EVM Vector").Value));
        }

    }
}
