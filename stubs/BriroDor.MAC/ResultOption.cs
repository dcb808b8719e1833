// Stand-in for the host platform's measurement engines and signal processing: ResultOption (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum ResultOption
    {
        Result_PeakPower,
        Result_DemodVoltage,
        Result_DemodFrequency,
    }
}
