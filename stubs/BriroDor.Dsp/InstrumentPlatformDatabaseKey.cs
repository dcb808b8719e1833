// Stand-in for the host platform's measurement engines and signal processing: InstrumentPlatformDatabaseKey (BriroDor.Dsp),
// the keys of the platform database's entries (SimulatedPlatformDatabase), each the entry's name.
namespace BriroDor.Dsp
{
    public class InstrumentPlatformDatabaseKey
    {
        public const string InstrumentNoiseFigureData = "InstrumentNoiseFigureData";
        public const string LOMapping = "LOMapping";
        public const string PreampMaxFreq = "PreampMaxFreq";
        public const string StopDefaultNominal = "StopDefaultNominal";
    }
}
