// Stand-in for the host platform's data model: IAlignmentService (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IAlignmentService
    {
    }
}
