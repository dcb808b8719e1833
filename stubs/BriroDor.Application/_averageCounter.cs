// Stand-in for the host platform's services: _averageCounter (BriroDor.Application).
namespace BriroDor.Application
{
    public class _averageCounter
    {
        public static string FormatString { get; set; }
        public static object MaxValue { get; set; }
        public static int SaveRecallType { get; set; }
        public static int Value { get; set; }
    }
}
