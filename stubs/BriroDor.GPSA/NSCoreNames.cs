// Stand-in for the host platform's services: NSCoreNames (BriroDor.GPSA), the data dictionary
// keys of the swept analyzer core that other measurements read.
namespace BriroDor.GPSA
{
    public static class NSCoreNames
    {
        public static class NameStrings
        {
            public const string TraceX = "TraceX";
            public const string DataTrace = "DataTrace";
        }
    }
}
