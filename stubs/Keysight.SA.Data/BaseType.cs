// Stand-in for the host platform's data model: BaseType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum BaseType
    {
        Power,
        Volt,
        Voltage,
        Watt,
    }
}
