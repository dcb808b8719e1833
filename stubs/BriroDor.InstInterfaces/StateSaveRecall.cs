// Stand-in for the host platform's data model: StateSaveRecall (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class StateSaveRecall
    {
    }
}
