// Stand-in for the host platform's data model: VsaFileCanDo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class VsaFileCanDo
    {
        public static global::Keysight.SA.Data.VsaFileCanDo Save { get; set; }
        public static global::Keysight.SA.Data.VsaFileCanDo VsaFileCanRead { get; set; }
        public static global::Keysight.SA.Data.VsaFileCanDo VsaFileCanReadMultiChan { get; set; }
        public static global::Keysight.SA.Data.VsaFileCanDo VsaFileCanWrite { get; set; }
        public static global::Keysight.SA.Data.VsaFileCanDo VsaFileCanWriteMultiChan { get; set; }
        public static global::Keysight.SA.Data.VsaFileCanDo Write { get; set; }
        public static global::Keysight.SA.Data.VsaFileCanDo kTrace { get; set; }
    }
}
