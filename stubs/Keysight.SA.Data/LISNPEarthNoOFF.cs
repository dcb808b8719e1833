// Stand-in for the host platform's data model: LISNPEarthNoOFF (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LISNPEarthNoOFF
    {
        NoOff,
        On,
    }
}
