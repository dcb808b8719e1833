// Stand-in for the host platform's data model: AcquisitionTech (BriroDor.Types).
namespace BriroDor.Types
{
    public class AcquisitionTech
    {
    }
}
