// Stand-in for the host platform's data model: FetchResultNameStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class FetchResultNameStrings
    {
        // The key of a measurement's MEASure/READ/FETCh results, as its result state factory names them.
        public const string Results = "MEAS/READ/FETC Results";
    }
}
