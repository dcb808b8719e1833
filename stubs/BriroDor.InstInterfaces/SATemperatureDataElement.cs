// Stand-in for the host platform's data model: SATemperatureDataElement (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class SATemperatureDataElement
    {
    }
}
