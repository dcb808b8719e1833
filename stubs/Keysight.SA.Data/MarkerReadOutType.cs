// Stand-in for the host platform's data model: MarkerReadOutType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum MarkerReadOutType
    {
        AmplitudePointNumber,
        Count,
        Frequency,
        InverseDeltaFrequency,
        InverseDeltaTime,
        InverseFrequency,
        InverseTime,
        IsTime,
        Noise,
        Period,
        Time,
    }
}
