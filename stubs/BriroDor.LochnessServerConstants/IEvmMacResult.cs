// Stand-in for the host platform's services: IEvmMacResult (BriroDor.LochnessServerConstants).
namespace BriroDor.LochnessServerConstants
{
    public interface IEvmMacResult
    {
    }
}
