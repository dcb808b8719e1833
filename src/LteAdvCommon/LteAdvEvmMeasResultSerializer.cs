/*
 * Adds EVM measurement results to the base serializer in a fixed order: one scalar-result list for
 * each carrier flagged for measurement, then the error-status list. measureCarrier must hold at
 * least nCarriers entries.
 */
using BriroDor.Application;
using BriroDor.Application.Sa9020a;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class LteAdvEvmMeasResultSerializer : MeasResultSerializerBase
    {
        public LteAdvEvmMeasResultSerializer(object measSyncRoot, string[] keys, Keysight.SA.Data.DataDictionary dic,
            string appName, string measName)
            : base(measSyncRoot, keys, dic, appName, measName)
        {
        }

        protected override void AddResults()
        {
            int nCarriers = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>(
                ProfileKeys.lteFddEvmKeys.NUM_COMPONENT_CARRIERS_AT_SETUP).Value;

            Keysight.SA.Data.IBooleanParameterArray measureCarrier = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameterArray>(
                ProfileKeys.lteFddEvmKeys.MEASURE_CARRIER);

            // icc counts from 1 and advances only for measured carriers. With three carriers
            // flagged [true, false, true], SCALAR_RESULTS and SCALAR_RESULTS2 get 1 and 2, and the
            // error status gets 3.
            int icc = 1;
            string keySuffix = string.Empty;
            for (int ia = 0; ia < nCarriers; ia++)
            {
                // Carrier 0 keeps the empty suffix and every other carrier appends its index, so
                // key names follow the carrier index, not icc.
                if (ia != 0)
                {
                    keySuffix = ia.ToString();
                }

                if (measureCarrier[ia].Value)
                {
                    base.AddMeasResult(
                        icc++, _dataDictionary.SafeGet<Keysight.SA.Data.IListParameter>(
                            ProfileKeys.lteFddEvmKeys.SCALAR_RESULTS + keySuffix).Value);
                }
            }
            base.AddMeasResult(icc, _dataDictionary.SafeGet<Keysight.SA.Data.IListParameter>(
                ProfileKeys.lteFddEvmKeys.ERROR_STATUS).Value);
        }
    }

}
