// Stand-in for the host platform's physics and hardware layer: IMonitorSpectrumResultTrace (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public interface IMonitorSpectrumResultTrace
    {
    }
}
