// Stand-in for the host platform's services: MeasMode (BriroDor.MeasCoreCommon).
namespace BriroDor.MeasCoreCommon
{
    public enum MeasMode
    {
    }
}
