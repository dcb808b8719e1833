// Stand-in for the host platform's physics and hardware layer: AudioGain (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class AudioGain
    {
        public static object High024 { get; set; }
        public static object High22 { get; set; }
        public static object High254 { get; set; }
        public static object High424 { get; set; }
        public static object Input { get; set; }
        public static object Low25 { get; set; }
    }
}
