// Stand-in for the host platform's data model: MAMDetectorTypeDepInfo (BriroDor.Types).
namespace BriroDor.Types
{
    public class MAMDetectorTypeDepInfo
    {
    }
}
