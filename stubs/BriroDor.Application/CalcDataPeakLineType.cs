// Stand-in for the host platform's services: CalcDataPeakLineType (BriroDor.Application).
namespace BriroDor.Application
{
    public enum CalcDataPeakLineType
    {
        Above,
        All,
        Below,
    }
}
