// Stand-in for the host platform's services: SourceStopAmplitudeDepInfo (BriroDor.Plugins.Common).
namespace BriroDor.Plugins.Common
{
    public class SourceStopAmplitudeDepInfo
    {
    }
}
