// Stand-in for the host platform's services: _numSetPoints (BriroDor.Application).
namespace BriroDor.Application
{
    public class _numSetPoints
    {
        public static int DefaultValue { get; set; }
        public static string Key { get; set; }
        public static int MaxValue { get; set; }
        public static int MinValue { get; set; }
        public static int SaveRecallType { get; set; }
        public static int Value { get; set; }
    }
}
