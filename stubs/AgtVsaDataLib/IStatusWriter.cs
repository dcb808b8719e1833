// Stand-in for the host platform's VSA engine: IStatusWriter (AgtVsaDataLib).
namespace AgtVsaDataLib
{
    public interface IStatusWriter
    {
    }
}
