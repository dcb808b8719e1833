// Stand-in for the host platform's VSA engine: VsaDataVector (TallalorVsaDataLib), the creatable
// data vector's interface.
namespace TallalorVsaDataLib
{
    public interface VsaDataVector : AgtVsaDataLib.IDataVector, IMultiVector
    {
    }
}
