// Stand-in for the host platform's VSA engine: IMultiScanStep (BriroDor.Vsa.Assets).
namespace BriroDor.Vsa.Assets
{
    public interface IMultiScanStep
    {
        bool Enable { get; set; }
    }
}
