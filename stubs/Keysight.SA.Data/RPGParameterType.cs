// Stand-in for the host platform's data model: RPGParameterType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum RPGParameterType
    {
        MeasurementApp,
        SweepType,
    }
}
