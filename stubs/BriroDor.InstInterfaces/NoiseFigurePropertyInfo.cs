// Stand-in for the host platform's data model: NoiseFigurePropertyInfo (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class NoiseFigurePropertyInfo
    {
    }
}
