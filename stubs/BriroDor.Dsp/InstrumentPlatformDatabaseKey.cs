// Stand-in for the host platform's measurement engines and signal processing: InstrumentPlatformDatabaseKey (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class InstrumentPlatformDatabaseKey
    {
    }
}
