using BriroDor.Application;

namespace BriroDor.Measurements.Sem
{
    public partial class SemMeasurement
    {
        // The reference channel's slot in the per-channel arrays: the BTS one.
        protected const int RefChannelIndex = (int)UeRefChannelTypeEnum.BTS;
    }
}
