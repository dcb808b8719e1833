// Stand-in for the host platform's services: MeasBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasBase
    {
        public static object DataDictionaryResultsIndex { get; set; }
    }
}
