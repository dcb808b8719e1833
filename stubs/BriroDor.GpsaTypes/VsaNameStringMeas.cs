// Stand-in for the host platform's services: VsaNameStringMeas (BriroDor.GpsaTypes).
namespace BriroDor.GpsaTypes
{
    public class VsaNameStringMeas
    {
    }
}
