// Stand-in for the host platform's measurement engines and signal processing: FftMeasureMethod (BriroDor.MAC.BTAcpEnums),
// the Bluetooth engines' FFT method, numbered as the measurements' own FFT method setting that they cast to it.
namespace BriroDor.MAC.BTAcpEnums
{
    public enum FftMeasureMethod
    {
        Normal = 0,
        Fast = 1,
    }
}
