// Stand-in for the host platform's data model: LteIQCommonMeas (BriroDor.Types).
namespace BriroDor.Types
{
    public static class LteIQCommonMeas
    {
        public const string TriggerSourceDataObjKey_IQ = nameof(TriggerSourceDataObjKey_IQ);
    }
}
