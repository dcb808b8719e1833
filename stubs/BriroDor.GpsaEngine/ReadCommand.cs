// Stand-in for the host platform's measurement engines and signal processing: ReadCommand (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class ReadCommand
    {
        public static int FetchMeasureResults { get; set; }
    }
}
