// Stand-in for the host platform's services: WLSRefFilterType (Agilent.MMDS.Adapters).
namespace Agilent.MMDS.Adapters
{
    public enum WLSRefFilterType
    {
        Root_Raised_Cosine,
    }
}
