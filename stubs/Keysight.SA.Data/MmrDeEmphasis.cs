// Stand-in for the host platform's data model: MmrDeEmphasis (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MmrDeEmphasis
    {
        public static object FiftyUs { get; set; }
        public static object None { get; set; }
        public static object Off { get; set; }
        public static object SeventyFiveUs { get; set; }
        public static object TwentyFiveUs { get; set; }
        public static object Us750 { get; set; }
    }
}
