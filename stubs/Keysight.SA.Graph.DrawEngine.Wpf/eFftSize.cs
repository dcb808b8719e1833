// Stand-in for the host platform's services: eFftSize (Keysight.SA.Graph.DrawEngine.Wpf).
namespace Keysight.SA.Graph.DrawEngine.Wpf
{
    public class eFftSize
    {
        public const string FFT2048 = "FFT2048";
        public const string FFT4096 = "FFT4096";
        public const string FFT8192 = "FFT8192";
    }
}
