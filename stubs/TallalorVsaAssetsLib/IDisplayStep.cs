// Stand-in for the host platform's VSA engine: IDisplayStep (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IDisplayStep
    {
        bool RangeTrack { get; set; }
        double RefLinePos { get; set; }
        void CheckRangeTracking();
    }
}
