// Stand-in for the host platform's services: eFftSize (BriroDor.GpsaDspTypes).
namespace BriroDor.GpsaDspTypes
{
    public class eFftSize
    {
    }
}
