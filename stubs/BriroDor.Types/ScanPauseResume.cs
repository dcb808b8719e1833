// Stand-in for the host platform's data model: ScanPauseResume (BriroDor.Types).
namespace BriroDor.Types
{
    public class ScanPauseResume
    {
    }
}
