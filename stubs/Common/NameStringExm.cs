// Stand-in for the host platform's services: NameStringExm (Common).
namespace Common
{
    public class NameStringExm
    {
        public const string InpExmBias = "InpExmBias";
        public const string InpExmBiasEnabled = "InpExmBiasEnabled";
        public const string InpExmCableIFLoss = "InpExmCableIFLoss";
        public const string InpExmMixerSelection = "InpExmMixerSelection";
        public const string InpExmSubbandCount = "InpExmSubbandCount";
    }
}
