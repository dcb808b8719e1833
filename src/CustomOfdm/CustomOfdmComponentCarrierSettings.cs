/*
 * Per-carrier settings whose CarrierBw reads element _index of the ComponentCarrierBWArray
 * frequency array from the dictionary each time it is accessed.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements.Common;

namespace BriroDor.Measurements.CustomOfdm
{
    public class CustomOfdmComponentCarrierSettings : MccMeasCcSettings
    {
        public override double CarrierBw
        {
            get
            {
                return _dic.SafeGet<IFrequencyParameterArray>("ComponentCarrierBWArray")[_index].Value;
            }
        }

        public CustomOfdmComponentCarrierSettings(IDataDictionary dic, int index)
            : base(dic, index)
        {
        }
    }
}
