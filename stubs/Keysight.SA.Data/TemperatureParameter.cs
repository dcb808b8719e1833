// Stand-in for the host platform's data model: TemperatureParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TemperatureParameter : DoubleParameter
    {
    }
}
