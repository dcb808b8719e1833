// Stand-in for the host platform's measurement engines and signal processing: ScpiStatusError (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class ScpiStatusError
    {
        public static object err_136 { get; set; }
        public static object err_misc_error { get; set; }
        public static object err_timeout { get; set; }
    }
}
