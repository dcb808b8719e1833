// Stand-in for the host platform's VSA engine: IDispTable (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public interface IDispTable
    {
    }
}
