// Stand-in for the host platform's VSA engine: IDataVector (TallalorVsaDataLib), the second name of AgtVsaDataLib.IDataVector.
namespace TallalorVsaDataLib
{
    public interface IDataVector : AgtVsaDataLib.IDataVector
    {
    }
}
