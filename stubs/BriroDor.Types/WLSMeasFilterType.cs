// Stand-in for the host platform's data model: WLSMeasFilterType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WLSMeasFilterType
    {
        None,
    }
}
