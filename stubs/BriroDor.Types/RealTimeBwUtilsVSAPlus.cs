// Stand-in for the host platform's data model: RealTimeBwUtilsVSAPlus (BriroDor.Types).
namespace BriroDor.Types
{
    public class RealTimeBwUtilsVSAPlus
    {
    }
}
