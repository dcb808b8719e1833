// Stand-in for the host platform's data model: TraceDo2ndHarmonicStateFactory (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TraceDo2ndHarmonicStateFactory
    {
    }
}
