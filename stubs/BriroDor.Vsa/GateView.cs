// Stand-in for the host platform's VSA engine: GateView (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public enum GateView
    {
        GateViewSignal,
        Both,
        SweptMeasureSignal,
    }
}
