// Stand-in for the host platform's services: ITimePlots (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public interface ITimePlots
    {
    }
}
