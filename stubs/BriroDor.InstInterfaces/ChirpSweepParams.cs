// Stand-in for the host platform's data model: ChirpSweepParams (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ChirpSweepParams
    {
        public global::BriroDor.GPSA.RbwShape RbwShape { get; set; }
        public global::BriroDor.Types.AverageType VbwAverageType1 { get; set; }
        public global::BriroDor.Types.AverageType VbwAverageType2 { get; set; }
        public global::BriroDor.Types.AverageType VbwAverageType3 { get; set; }
    }
}
