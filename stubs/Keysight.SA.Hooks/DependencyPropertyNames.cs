// Stand-in for the host platform's services: DependencyPropertyNames (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class DependencyPropertyNames
    {
        public static string FmtTqtAvailable => nameof(FmtTqtAvailable);
        public static string LevelTqtAvailable => nameof(LevelTqtAvailable);
    }
}
