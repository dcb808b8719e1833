// Stand-in for the host platform's VSA engine: IMultiVector (TallalorVsaDataLib).
namespace TallalorVsaDataLib
{
    public interface IMultiVector
    {
    }
}
