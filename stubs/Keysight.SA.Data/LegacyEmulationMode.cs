// Stand-in for the host platform's data model: LegacyEmulationMode (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LegacyEmulationMode
    {
        InstrumentE4440A,
    }
}
