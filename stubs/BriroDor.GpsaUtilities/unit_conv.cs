// Stand-in for the host platform's services: unit_conv (BriroDor.GpsaUtilities).
namespace BriroDor.GpsaUtilities
{
    public class unit_conv
    {
    }
}
