// Stand-in for the host platform's data model: ITwoDimIndex (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface ITwoDimIndex
    {
    }
}
