// Stand-in for the host platform's services: UserUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class UserUtil
    {
        public static object GetProgramFilesPath() => default;
    }
}
