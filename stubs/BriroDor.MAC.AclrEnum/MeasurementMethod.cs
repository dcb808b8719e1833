// Stand-in for the host platform's measurement engines and signal processing: MeasurementMethod (BriroDor.MAC.AclrEnum).
namespace BriroDor.MAC.AclrEnum
{
    public enum MeasurementMethod
    {
        FastPower,
        Cpu,
        Gpu,
        Enhanced,
        Normal,
        ConventionalFreqPower,
        LTESpan20MHz,
        RBW,
        IBW,
        Fast,
        FBW,
        IBWRange,
        WaitFastPower,
    }
}
