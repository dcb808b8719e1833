// Stand-in for the host platform's VSA engine: IPlayPosition (AgtVsaAssetsLib).
namespace AgtVsaAssetsLib
{
    public interface IPlayPosition
    {
        int Channels { get; set; }
        double DeltaSec { get; set; }
        int Length { get; set; }
        bool Loop { get; set; }
        int Position { get; set; }
        int StartPoint { get; set; }
        double StartSec { get; set; }
        int StopPoint { get; set; }
    }
}
