// Stand-in for the host platform's VSA engine: IRoleTimeCaptureBufEx (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IRoleTimeCaptureBufEx
    {
    }
}
