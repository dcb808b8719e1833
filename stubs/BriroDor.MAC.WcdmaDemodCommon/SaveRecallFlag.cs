// Stand-in for the host platform's measurement engines and signal processing: SaveRecallFlag (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public class SaveRecallFlag
    {
        public static bool State { get; set; }
    }
}
