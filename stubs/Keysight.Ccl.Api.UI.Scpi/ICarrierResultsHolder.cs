// Stand-in for the host platform's command (SCPI) and UI layer: ICarrierResultsHolder (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public interface ICarrierResultsHolder
    {
        double CenterFrequency { get; set; }
        double IntegBW { get; set; }
        double PsdInDbmPerHz { get; }
        double PsdInDbmPerMHz { get; }
        double ResultPower { get; set; }
    }
}
