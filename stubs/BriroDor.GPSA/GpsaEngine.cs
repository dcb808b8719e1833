// Stand-in for the host platform's services: GpsaEngine (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class GpsaEngine
    {
    }
}
