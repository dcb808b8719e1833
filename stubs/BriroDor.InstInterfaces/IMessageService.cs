// Stand-in for the host platform's data model: IMessageService (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IMessageService
    {
    }
}
