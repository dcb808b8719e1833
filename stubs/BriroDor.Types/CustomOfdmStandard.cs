// Stand-in for the host platform's data model: CustomOfdmStandard (BriroDor.Types).
namespace BriroDor.Types
{
    public enum CustomOfdmStandard
    {
        Undefined,
        TF5G_xPUSCH_64QAM,
        TF5G_xPUSCH_QPSK,
    }
}
