// Stand-in for the host platform's data model: IGpibService (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IGpibService
    {
        bool IsRemote { get; set; }
    }
}
