// Stand-in for the host platform's measurement engines and signal processing: SaveRecallPolicy (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class SaveRecallPolicy
    {
        public static Keysight.SA.Data.SaveRecallType SavedWithMeasurement { get; set; }
    }
}
