// Stand-in for the host platform's measurement engines and signal processing: MeasurementMethod (BriroDor.MAC.AclrEnum).
namespace BriroDor.MAC.AclrEnum
{
    public enum MeasurementMethod
    {
        FastPower,
        IBW,
        IBWRange,
        Fast,
        RBW,
        ConventionalFreqPower,
        FBW,
        Enhanced,
        Gpu,
        Cpu,
        Normal,
        WaitFastPower,
        LTESpan20MHz,
    }
}
