// Stand-in for the host platform's data model: ISaveRecallService (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface ISaveRecallService
    {
    }
}
