// Stand-in for the host platform's VSA engine: ICounter (AgtVsaStepsLib).
namespace AgtVsaStepsLib
{
    public interface ICounter
    {
        bool CounterEnable { get; set; }
        int CounterMarker { get; set; }
        void getFrequencyResults(out double p0, out bool p1, out string p2);
    }
}
