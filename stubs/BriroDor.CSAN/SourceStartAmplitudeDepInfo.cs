// Stand-in for the host platform's services: SourceStartAmplitudeDepInfo (BriroDor.CSAN).
namespace BriroDor.CSAN
{
    public class SourceStartAmplitudeDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
