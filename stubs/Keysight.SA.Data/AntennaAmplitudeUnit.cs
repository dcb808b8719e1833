// Stand-in for the host platform's data model: AntennaAmplitudeUnit (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum AntennaAmplitudeUnit
    {
    }
}
