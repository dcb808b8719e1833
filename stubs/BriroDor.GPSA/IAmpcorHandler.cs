// Stand-in for the host platform's services: IAmpcorHandler (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public interface IAmpcorHandler
    {
    }
}
