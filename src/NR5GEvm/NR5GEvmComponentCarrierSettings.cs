/*
 * Gives the bandwidth of one component carrier in hertz by mapping the enum stored at this
 * instance's index in MccMeasCcBWArray.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GEvm
{
    public class NR5GEvmComponentCarrierSettings : MccMeasCcSettings
    {
        public override double CarrierBw
        {
            get
            {
                // For example, BW50MHz gives 5E7; any value not listed here falls back to 100 MHz.
                switch ((NR5GBWType)_dic.SafeGet<IEnumParameterArray>("MccMeasCcBWArray")[_index].Value)
                {
                    case NR5GBWType.BW5MHz: return 5E6;
                    case NR5GBWType.BW20MHz: return 20E6;
                    case NR5GBWType.BW50MHz: return 50E6;
                    case NR5GBWType.BW100MHz: return 100E6;
                    case NR5GBWType.BW200MHz: return 200E6;
                    default: return 100E6;
                }
            }
        }
    
        public NR5GEvmComponentCarrierSettings(IDataDictionary dic, int index) : base(dic, index)
        {
            _dic = dic;
            _index = index;
        }
    }
}
