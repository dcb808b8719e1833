// Stand-in for the host platform's measurement engines and signal processing: ReadCommand (BriroDor.GpsaEngine).
// FetchMeasureResults is the highest result number a FETCh query of the engine's measurements answers (results 0 to 20).
namespace BriroDor.GpsaEngine
{
    public class ReadCommand
    {
        public static int FetchMeasureResults { get; set; } = 20;
    }
}
