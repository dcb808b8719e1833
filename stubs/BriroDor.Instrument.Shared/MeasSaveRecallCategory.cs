// Stand-in for the host platform's physics and hardware layer: MeasSaveRecallCategory (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class MeasSaveRecallCategory
    {
        public static object AcpSettings { get; set; }
        public static object MeasGlobal { get; set; }
        public static object None { get; set; }
    }
}
