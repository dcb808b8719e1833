// Stand-in for the host platform's VSA engine: IDataVector (AgtVsaDataLib), the second name of TallalorVsaDataLib.IDataVector.
namespace AgtVsaDataLib
{
    public interface IDataVector : TallalorVsaDataLib.IDataVector
    {
    }
}
