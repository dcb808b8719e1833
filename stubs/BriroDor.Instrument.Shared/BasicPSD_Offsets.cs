// Stand-in for the host platform's physics and hardware layer: BasicPSD_Offsets (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class BasicPSD_Offsets
    {
        public static int OffsetA { get; set; }
        public static int OffsetB { get; set; }
        public static int OffsetC { get; set; }
        public static int OffsetD { get; set; }
        public static int OffsetE { get; set; }
        public static int OffsetF { get; set; }
    }
}
