// Stand-in for the host platform's services: IEvmMacResult (BriroDor.LteAdv).
namespace BriroDor.LteAdv
{
    public interface IEvmMacResult
    {
    }
}
