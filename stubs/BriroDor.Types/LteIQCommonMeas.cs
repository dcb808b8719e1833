// Stand-in for the host platform's data model: LteIQCommonMeas (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LteIQCommonMeas
    {
        TriggerSourceDataObjKey_IQ,
    }
}
