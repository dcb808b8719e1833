// Stand-in for the host platform's physics and hardware layer: SaveRecallCategory (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class SaveRecallCategory
    {
        public static object Meas { get; set; }
        public static object None { get; set; }
    }
}
