// Stand-in for the host platform's VSA engine: IFileRecord (AgtVsaAssetsLib).
namespace AgtVsaAssetsLib
{
    public interface IFileRecord
    {
        double RecordCenterFreq { get; set; }
        bool RecordIQ { get; set; }
        bool RecordZoom { get; set; }
        double UserSpan { get; set; }
    }
}
