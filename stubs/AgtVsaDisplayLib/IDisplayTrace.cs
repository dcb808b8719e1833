// Stand-in for the host platform's VSA engine: IDisplayTrace (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public interface IDisplayTrace
    {
    }
}
