using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    /// <summary>
    /// Computes the bandwidth and center of each sub-block, and the gap after the first sub-block.
    /// </summary>
    public class SubBlockDepInfo : ParameterArrayDepInfo
    {
        public SubBlockDepInfo(IDataDictionary dict) :
            base(dict, "SubBlockBandWidth", new string[] {
                typeof(NumberOfComponentCarriersDepInfo).Name,
                typeof(ComponentCarrierFreqOffsetDepInfo).Name,
                typeof(CarrierRefFrequencyDepInfo).Name ,
                typeof(DemodLteBWDepInfo).Name,
                "AllocationBreakPoint",
                "CarrierAllocation" }, null)
        {
        }

        public override void Adjust()
        {
            IFrequencyParameterArray bw = ExternalObject as IFrequencyParameterArray;

            if (bw != null)
            {
                // Sub-block numbers used by the carrier info start at 1. For example, array index
                // 0 is sub-block 1.
                for (int i = 0; i < bw.Size; i++)
                {
                    _data.SafeGet<IFrequencyParameterArray>("SubBlockBandWidth")[i].Value = LteAdvEntireCarrierInfo.SubBlockBw(i + 1);
                    _data.SafeGet<IFrequencyParameterArray>("SubBlockCenterFreq")[i].Value = LteAdvEntireCarrierInfo.SubBlockCenterFreq(i + 1);
                }
                // Only the gap after sub-block 1 is published.
                _data.SafeGet<IFrequencyParameter>("SubBlockGap").Value = LteAdvEntireCarrierInfo.SubBlockGap(1);
            }
        }
    }
}
