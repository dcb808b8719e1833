/*
 * Places the SubBlockBandWidth parameter array under the carrier-count, carrier offset, carrier
 * reference and demodulation bandwidth nodes, plus two further superiors named by plain string:
 * AllocationBreakPoint and CarrierAllocation.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GCommon
{
    public class SubBlockDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Class-based entries use typeof(...).Name so the strings follow those class names; the
        /// last two are literal names.
        /// </summary>
        private static readonly string[] Superios = new string[]
        {
            typeof(NumberOfComponentCarriersDepInfo).Name,
            typeof(ComponentCarrierFreqOffsetDepInfo).Name,
            typeof(CarrierRefFrequencyDepInfo).Name,
            typeof(DemodBWDepInfo).Name,
            "AllocationBreakPoint",
            "CarrierAllocation"
        };

        public SubBlockDepInfo(IDataDictionary dict)
            : base(dict, "SubBlockBandWidth", Superios)
        {
        }

        public override void Adjust()
        {
            var subBlockArray = ExternalObject as IFrequencyParameterArray;
            if (null != subBlockArray)
            {
                for (var i = 0; i < subBlockArray.Size; i++)
                {
                }
            }
        }
    }
}
