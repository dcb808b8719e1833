// Stand-in for the host platform's measurement engines and signal processing: InstrumentPlatformDatabaseKey (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class InstrumentPlatformDatabaseKey
    {
        public static object InstrumentNoiseFigureData { get; set; }
        public static object LOMapping { get; set; }
        public static object PreampMaxFreq { get; set; }
        public static object StopDefaultNominal { get; set; }
    }
}
