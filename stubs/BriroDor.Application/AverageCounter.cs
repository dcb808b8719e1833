// Stand-in for the host platform's services: AverageCounter (BriroDor.Application).
namespace BriroDor.Application
{
    public class AverageCounter
    {
        public static string FormatString { get; set; }
        public static int Value { get; set; }
    }
}
