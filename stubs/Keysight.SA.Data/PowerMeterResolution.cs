// Stand-in for the host platform's data model: PowerMeterResolution (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum PowerMeterResolution
    {
        High,
        Normal,
    }
}
