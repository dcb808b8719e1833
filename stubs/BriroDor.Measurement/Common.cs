// Stand-in for the host platform's services: Common (BriroDor.Measurement).
namespace BriroDor.Measurement
{
    public class Common
    {
    }
}
