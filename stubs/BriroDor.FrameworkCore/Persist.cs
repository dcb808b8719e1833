// Stand-in for the host platform's services: Persist (BriroDor.FrameworkCore).
namespace BriroDor.FrameworkCore
{
    public class Persist
    {
        public enum SaveRecallType
        {
            ConfigurationFile,
            Persistence,
        }
    }
}
