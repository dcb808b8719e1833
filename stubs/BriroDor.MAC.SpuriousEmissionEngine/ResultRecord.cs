// Stand-in for the host platform's measurement engines and signal processing: ResultRecord (BriroDor.MAC.SpuriousEmissionEngine).
namespace BriroDor.MAC.SpuriousEmissionEngine
{
    // The engine's record is the one the instrument configuration's spurious engine names, with its range's number.
    public class ResultRecord : global::Keysight.SA.InstConfInterfaces.SpuriousEmissionEngine.ResultRecord
    {
        public int RangeNumber { get; set; }
    }
}
