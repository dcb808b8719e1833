// Stand-in for the host platform's physics and hardware layer: IMacSweptMeas (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public interface IMacSweptMeas
    {
        double CenterFrequency { get; }
        double Span { get; }
        int DataAmount { get; }
        BriroDor.MAC.SweptAcqHandler AcqHandler { get; }
    }
}
