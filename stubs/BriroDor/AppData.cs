// Stand-in for the host platform's services: AppData (BriroDor).
namespace BriroDor
{
    public class AppData
    {
    }
}
