// Stand-in for the host platform's data model: ISNSData (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ISNSData
    {
    }
}
