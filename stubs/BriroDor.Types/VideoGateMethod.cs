// Stand-in for the host platform's data model: VideoGateMethod (BriroDor.Types).
namespace BriroDor.Types
{
    public enum VideoGateMethod
    {
        Swept,
        Video,
        UseAnalogPort,
    }
}
