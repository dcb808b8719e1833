// Stand-in for the host platform's services: VsaMeasurement (BriroDor.Application).
namespace BriroDor.Application
{
    public class VsaMeasurement
    {
    }
}
