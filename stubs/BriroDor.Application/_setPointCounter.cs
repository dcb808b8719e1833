// Stand-in for the host platform's services: _setPointCounter (BriroDor.Application).
namespace BriroDor.Application
{
    public class _setPointCounter
    {
        public static string Key { get; set; }
        public static int SaveRecallType { get; set; }
        public static int Value { get; set; }
    }
}
