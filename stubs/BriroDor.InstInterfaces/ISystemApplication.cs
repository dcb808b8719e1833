// Stand-in for the host platform's data model: ISystemApplication (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface ISystemApplication
    {
    }
}
