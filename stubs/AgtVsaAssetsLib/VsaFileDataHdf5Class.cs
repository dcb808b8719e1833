// Stand-in for the host platform's VSA engine: VsaFileDataHdf5Class (AgtVsaAssetsLib).
namespace AgtVsaAssetsLib
{
    public class VsaFileDataHdf5Class
    {
    }
}
