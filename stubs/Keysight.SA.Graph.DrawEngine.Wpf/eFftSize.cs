// Stand-in for the host platform's services: eFftSize (Keysight.SA.Graph.DrawEngine.Wpf).
namespace Keysight.SA.Graph.DrawEngine.Wpf
{
    public enum eFftSize
    {
        FFT2048,
        FFT4096,
        FFT8192,
    }
}
