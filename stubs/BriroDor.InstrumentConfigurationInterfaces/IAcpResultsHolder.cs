// Stand-in for the host platform's physics and hardware layer: IAcpResultsHolder (BriroDor.InstrumentConfigurationInterfaces).
namespace BriroDor.InstrumentConfigurationInterfaces
{
    public interface IAcpResultsHolder
    {
        global::Keysight.Ccl.Api.UI.Scpi.ICarrierResultsHolder[] CarrierResults { get; set; }
        global::Keysight.SA.Data.IOffsetResultsHolder[] InnerOffsetResults { get; set; }
        bool IsDataReady { get; set; }
        bool IsEntireDataReady { get; set; }
        global::Keysight.SA.Data.IOffsetResultsHolder[] OffsetResults { get; set; }
    }
}
