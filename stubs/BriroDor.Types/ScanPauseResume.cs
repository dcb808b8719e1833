// Stand-in for the host platform's data model: ScanPauseResume (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ScanPauseResume
    {
        Immediate,
        Resume,
        Stop,
    }
}
