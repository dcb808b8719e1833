// Stand-in for the host platform's VSA engine: IMeasMessage (AgtVsaDataLib).
namespace AgtVsaDataLib
{
    public interface IMeasMessage
    {
    }
}
