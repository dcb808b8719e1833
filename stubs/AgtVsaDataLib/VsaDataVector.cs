// Stand-in for the host platform's VSA engine: VsaDataVector (AgtVsaDataLib), the second name of TallalorVsaDataLib.VsaDataVector.
namespace AgtVsaDataLib
{
    public interface VsaDataVector : TallalorVsaDataLib.VsaDataVector
    {
    }
}
