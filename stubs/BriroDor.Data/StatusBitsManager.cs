// Stand-in for the host platform's data model: StatusBitsManager (BriroDor.Data).
namespace BriroDor.Data
{
    public class StatusBitsManager
    {
    }
}
