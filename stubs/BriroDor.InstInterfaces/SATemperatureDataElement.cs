// Stand-in for the host platform's data model: SATemperatureDataElement (BriroDor.InstInterfaces),
// the data element of a temperature parameter.
namespace BriroDor.InstInterfaces
{
    public class SATemperatureDataElement : Keysight.SA.Data.SADoubleDataElement
    {
    }
}
