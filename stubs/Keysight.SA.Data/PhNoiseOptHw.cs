// Stand-in for the host platform's data model: PhNoiseOptHw (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class PhNoiseOptHw
    {
        public static int CloseIn { get; set; }
        public static int FastTuning { get; set; }
        public static int WideOffset { get; set; }
    }
}
