// Stand-in for the host platform's data model: NameStringVsaEx (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NameStringVsaEx
    {
        public const string Idx = "Idx";
        public const string TraceHintYOnlySyms = "TraceHintYOnlySyms";
    }
}
