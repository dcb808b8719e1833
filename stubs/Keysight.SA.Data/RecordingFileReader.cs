// Stand-in for the host platform's data model: RecordingFileReader (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RecordingFileReader
    {
        public static System.Collections.Generic.Dictionary<string, double> ReadMiscItems(global::System.IO.BinaryReader reader) { return default; }
        public static global::Agilent.SAPhysics.IQPairs.SegmentedCaptureTagBuffer[] ReadSegmentInfo(global::System.IO.BinaryReader reader) { return default(global::Agilent.SAPhysics.IQPairs.SegmentedCaptureTagBuffer[]); }
        public static void SkipHeader(global::System.IO.BinaryReader reader) { }
        public static void SkipMiscItems(global::System.IO.BinaryReader reader) { }
        public static void SkipSegmentInfos(global::System.IO.BinaryReader reader) { }
    }
}
