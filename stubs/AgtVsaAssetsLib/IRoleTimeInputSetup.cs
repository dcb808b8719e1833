// Stand-in for the host platform's VSA engine: IRoleTimeInputSetup (AgtVsaAssetsLib).
namespace AgtVsaAssetsLib
{
    public interface IRoleTimeInputSetup
    {
        double Bandwidth { get; set; }
        double CenterFreq { get; set; }
        double DataSampleRate { get; }
        short TrigType { get; set; }
        bool Zoom { get; set; }
    }
}
