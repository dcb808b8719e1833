// Stand-in for the host platform's VSA engine: IDataVector (AgtVsaDataLib).
namespace AgtVsaDataLib
{
    public interface IDataVector
    {
    }
}
