// Stand-in for the host platform's services: DataAccessClient (BriroDor).
namespace BriroDor
{
    public class DataAccessClient
    {
    }
}
